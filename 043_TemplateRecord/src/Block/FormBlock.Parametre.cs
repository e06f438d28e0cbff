using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using LoadResources;
using RepGestionBase;
using TemplateObjet;
using TemplateRecord.Block.BlockParametre;

namespace TemplateRecord.Block
{
    /// <summary>
    /// FormBlock décrit par un BlockParametre : une page par bloc de ListBlock (boutons des étapes à
    /// gauche), les blocs d'option en boutons de la page, le bloc de liste à côté des pages qui le
    /// demandent ; l'objet métier est créé (EvCreationMetierTraitement) ou lu (EvLoadMetier) par LoadData.
    /// </summary>
    public partial class FormBlock<T>
    {
        /// <summary>Création de l'objet métier dans un traitement : le gestionnaire donne Metier.</summary>
        public class EventArtMetierTraitement : EventArgs
        {
            public T Metier;
            public readonly ContexteMetier ContexteMetier;

            public EventArtMetierTraitement(ContexteMetier ContexteMetier)
            {
                this.ContexteMetier = ContexteMetier;
            }
        }

        /// <summary>Création directe (sans base) de l'objet métier.</summary>
        public class EventArgMetier : EventArgs
        {
            public T Metier;
        }

        /// <summary>Lecture de l'objet métier de référence No_Reference.</summary>
        public class EventArtMetierLoad : EventArtMetierTraitement
        {
            public readonly string No_Reference;

            public EventArtMetierLoad(ContexteMetier ContexteMetier, string No_Reference)
                : base(ContexteMetier)
            {
                this.No_Reference = No_Reference;
            }
        }

        public event EventHandler<EventArtMetierTraitement> EvCreationMetierTraitement;
        public event EventHandler<EventArgMetier> EvCreationMetierDirect;
        public event EventHandler<EventArtMetierLoad> EvLoadMetier;

        /// <summary>Panneau d'information à droite (Panel2, caché par défaut).</summary>
        protected VegaControl.VSplitContainer vSplitContainerInfo;

        private readonly FlowLayoutPanel _Etapes = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 190, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Visible = false };
        private Panel _Bas;
        private BlockParametre.BlockParametre _Parametre;
        private ParametreIBlock _Defaut;
        private ParametreIBlock _Courante;
        private object _Data;

        /// <summary>Les données passées par SetBrowseContext.</summary>
        public object Data
        {
            get { return _Data; }
        }

        /// <summary>La page montrée.</summary>
        public ParametreIBlock PageCourante
        {
            get { return _Courante; }
        }

        public virtual void SetBrowseContext(object Data)
        {
            _Data = Data;
        }

        /// <summary>Pose les pages de Parametre.</summary>
        public void SetBlockParametre(BlockParametre.BlockParametre Parametre)
        {
            _Parametre = Parametre;
            _Etapes.Controls.Clear();
            foreach (ParametreIBlock p in Tous())
            {
                ParametreIBlock page = p;
                page.Montrer = Montre;
                page.ChangementActif = ActiveBouton;
                if (page.Block != null && !_Blocks.Contains(page.Block)) _Blocks.Add(page.Block);
                if (page.Block != null) page.Block.Visible = false;
            }
            int n = 1;
            foreach (ParametreIBlock p in Parametre.ListBlock)
            {
                ParametreIBlock page = p;
                Button b = new Button { Text = (page.Etape ? n++ + ". " : "") + LoadPack.Translate(page.TitreBouton != "" ? page.TitreBouton : page.Titre), Width = 180, Height = 30, Visible = page.Actif, Tag = page };
                b.Click += delegate { Montre(page); };
                _Etapes.Controls.Add(b);
            }
            _Etapes.Visible = Parametre.ListBlock.Count > 1;
            if (Parametre.ListBlock.Count > 0 && _Defaut == null) _Defaut = Parametre.ListBlock[0];
        }

        /// <summary>Toutes les pages : étapes, leurs options et leurs listes, la liste de la fenêtre.</summary>
        private IEnumerable<ParametreIBlock> Tous()
        {
            if (_Parametre == null) yield break;
            List<ParametreIBlock> vues = new List<ParametreIBlock>();
            Queue<ParametreIBlock> file = new Queue<ParametreIBlock>(_Parametre.ListBlock);
            file.Enqueue(_Parametre.BlockListe);
            while (file.Count > 0)
            {
                ParametreIBlock p = file.Dequeue();
                if (p == null || vues.Contains(p)) continue;
                vues.Add(p);
                yield return p;
                foreach (ParametreIBlock o in p.OptionBlock) file.Enqueue(o);
                if (p.BlockListe != null) file.Enqueue(p.BlockListe);
            }
        }

        /// <summary>Montre ou cache le bouton d'une page selon qu'elle est active.</summary>
        private void ActiveBouton(ParametreIBlock Page)
        {
            foreach (Control c in _Etapes.Controls)
                if (c.Tag == Page) c.Visible = Page.Actif;
        }

        /// <summary>La page montrée à l'ouverture.</summary>
        public void SetDefaultBlock(ParametreIBlock Page)
        {
            _Defaut = Page;
            if (Visible && Page != null) Montre(Page);
        }

        /// <summary>
        /// Montre la page : son bloc, ses options en boutons, sa liste (ou celle de la fenêtre). Une page
        /// montrée après l'ouverture reprend l'objet métier (Affectation), tel que les autres pages l'ont fait ;
        /// sa liste le reprend une fois visible.
        /// </summary>
        private void Montre(ParametreIBlock Page)
        {
            if (Page == null || Page.Block == null) return;
            if (_Courante != null && Page != _Courante) Page.Block.Affectation(this);
            _Courante = Page;
            _Corps.SuspendLayout();
            foreach (Control c in _Corps.Controls) c.Visible = false;
            _Corps.Controls.Clear();
            if (Page.Description != "")
                _Corps.Controls.Add(new Label { Text = LoadPack.Translate(Page.Description), AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            _Corps.Controls.Add(Page.Block);
            Page.Block.Visible = true;
            if (Page.OptionBlock.Count > 0)
            {
                FlowLayoutPanel options = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.LeftToRight };
                foreach (ParametreIBlock o in Page.OptionBlock)
                {
                    ParametreIBlock option = o;
                    Button b = new Button { Text = LoadPack.Translate(option.Titre), AutoSize = true, Enabled = option.Actif, Tag = option };
                    b.Click += delegate { option.PerformClick(); };
                    options.Controls.Add(b);
                }
                _Corps.Controls.Add(options);
            }
            ParametreIBlock liste = Page.AvecListe ? (Page.BlockListe ?? (_Parametre == null ? null : _Parametre.BlockListe)) : null;
            if (liste != null && liste.Block != null)
            {
                _Corps.Controls.Add(liste.Block);
                liste.Block.Visible = true;
            }
            _Corps.ResumeLayout(true);
            // La liste ne se génère que visible : montrée avec la page, elle reprend l'objet métier.
            if (liste != null && liste.Block != null && liste.Block.Visible) liste.Block.Affectation(this);
        }

        /// <summary>
        /// Ouvre la fenêtre : crée l'objet métier (No_Reference vide) ou le lit, le donne aux blocs
        /// puis montre la page par défaut.
        /// </summary>
        public void LoadData(string No_Reference, bool Clone, string NamePluginsAddons)
        {
            T metier = default(T);
            Exception erreur = null;
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    using (ContexteMetier c = new LienSGBDM.ContexteFrontEnd(Source))
                    {
                        if (string.IsNullOrEmpty(No_Reference))
                        {
                            EventArtMetierTraitement e = new EventArtMetierTraitement(c);
                            if (EvCreationMetierTraitement != null) EvCreationMetierTraitement(this, e);
                            metier = e.Metier;
                        }
                        else
                        {
                            EventArtMetierLoad e = new EventArtMetierLoad(c, No_Reference);
                            if (EvLoadMetier != null) EvLoadMetier(this, e);
                            metier = e.Metier;
                        }
                    }
                };
                t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool Handled)
                {
                    erreur = Error;
                };
                t.Execute(null);
            }
            if (erreur != null) throw erreur;
            if (metier == null && EvCreationMetierDirect != null)
            {
                EventArgMetier e = new EventArgMetier();
                EvCreationMetierDirect(this, e);
                metier = e.Metier;
            }
            if (_Parametre != null)
                Text = LoadPack.Translate(string.IsNullOrEmpty(No_Reference) ? _Parametre.TitreEnCreation : _Parametre.TytreEnModification);
            SetNo(string.IsNullOrEmpty(No_Reference) || Clone ? null : No_Reference);
            Metier = metier;
            foreach (VBlockSaisie b in _Blocks) b.OnMetierInit(_Data);
            Montre(_Defaut);
            if (!Visible && !IsDisposed)
            {
                if (Owner != null) ShowOwned(Owner);
                else Show();
            }
        }

        /// <summary>Recrée l'objet métier en création en arrière-plan, le donne aux blocs, puis appelle Termine.</summary>
        public void NewMetier(Traitment.TraitmentCompleteEventHandler Termine)
        {
            T metier = default(T);
            ProgressTraitment t = new ProgressTraitment();
            t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                using (ContexteMetier c = new LienSGBDM.ContexteFrontEnd(Source))
                {
                    EventArtMetierTraitement e = new EventArtMetierTraitement(c);
                    if (EvCreationMetierTraitement != null) EvCreationMetierTraitement(this, e);
                    metier = e.Metier;
                }
            };
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool Handled)
            {
                if (Error == null)
                {
                    SetNo(null);
                    Metier = metier;
                    foreach (VBlockSaisie b in _Blocks) b.OnMetierInit(_Data);
                }
                if (Termine != null) Termine(Source, Error, ref Handled);
            };
            if (Visible && IsHandleCreated) t.BeginExecute(this);
            else t.Execute(null);
        }
    }
}
