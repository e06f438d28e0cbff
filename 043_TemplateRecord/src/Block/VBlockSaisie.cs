using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using LoadResources;
using TemplateObjet;

namespace TemplateRecord.Block
{
    /// <summary>Ce qu'un bloc voit de sa fenêtre : l'objet métier saisi et sa référence.</summary>
    public interface IGetMetier
    {
        object Metier { get; }
        /// <summary>Donne à la fenêtre la référence de l'objet enregistré.</summary>
        void SetNo(object No);
        /// <summary>Montre ou cache le panneau d'information de la fenêtre.</summary>
        bool PanelOnOff { get; set; }
        /// <summary>Recrée l'objet métier (création) en arrière-plan, puis appelle Termine.</summary>
        void NewMetier(Traitment.TraitmentCompleteEventHandler Termine);
    }

    /// <summary>Bloc de saisie.</summary>
    public interface IBlockSaisie
    {
    }

    /// <summary>Bloc de saisie d'un objet métier T.</summary>
    public interface IBlockSaisie<T> : IBlockSaisie
    {
    }

    /// <summary>
    /// Bloc de saisie posé dans un FormBlock : contrôle (CheckData), écrit (ActionEnregistrement)
    /// puis termine (ApresEnregistrement) ; EvReAffectation quand la fenêtre lui donne l'objet métier.
    /// </summary>
    public partial class VBlockSaisie : VegaControl.VUserControl, IBlockSaisie
    {
        public event EventHandler EvReAffectation;

        protected IGetMetier _GetMetier = null;

        /// <summary>Donne au bloc l'accès à l'objet métier de sa fenêtre.</summary>
        public void Affectation(IGetMetier GetMetier)
        {
            _GetMetier = GetMetier;
            if (EvReAffectation != null) EvReAffectation(this, EventArgs.Empty);
        }

        public virtual bool CheckData()
        {
            return true;
        }

        public virtual bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            return true;
        }

        public virtual bool ApresEnregistrement(object[] Options)
        {
            return true;
        }

        /// <summary>Touche reçue par la fenêtre ; true si le bloc l'a traitée.</summary>
        public virtual bool OnProcessCmdKeyInterne(ref Message msg, Keys keyData)
        {
            return false;
        }
    }

    /// <summary>
    /// Fenêtre de saisie d'un objet métier T par blocs : Enregistrer contrôle tous les blocs, les
    /// fait écrire dans un même traitement, puis leur fait terminer.
    /// </summary>
    public partial class FormBlock<T> : AvForm.VForm, IGetMetier
    {
        private readonly List<VBlockSaisie> _Blocks = new List<VBlockSaisie>();
        private readonly FlowLayoutPanel _Corps = new FlowLayoutPanel();
        private T _Metier;
        private object _No = null;

        public FormBlock()
        {
            _Corps.Dock = DockStyle.Fill;
            _Corps.FlowDirection = FlowDirection.TopDown;
            _Corps.AutoScroll = true;
            _Corps.WrapContents = false;
            Panel bas = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            Button enregistrer = new Button { Name = "vEnregistrer", Text = LoadPack.Translate("&Enregistrer"), Size = new Size(90, 24), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            Button fermer = new Button { Name = "vFermer", Text = LoadPack.Translate("&Fermer"), Size = new Size(90, 24), Anchor = AnchorStyles.Right | AnchorStyles.Top };
            bas.Controls.Add(enregistrer);
            bas.Controls.Add(fermer);
            fermer.Location = new Point(bas.Width - 96, 5);
            enregistrer.Location = new Point(bas.Width - 192, 5);
            enregistrer.Click += delegate { Enregistrer(); };
            fermer.Click += delegate { Close(); };
            vSplitContainerInfo = new VegaControl.VSplitContainer();
            vSplitContainerInfo.Dock = DockStyle.Fill;
            vSplitContainerInfo.Panel2Collapsed = true;
            vSplitContainerInfo.Panel1.Controls.Add(_Corps);
            Controls.Add(vSplitContainerInfo);
            Controls.Add(_Etapes);
            Controls.Add(bas);
            _Bas = bas;
        }

        public FormBlock(T Metier) : this()
        {
            this.Metier = Metier;
        }

        /// <summary>L'objet métier saisi ; le changer réaffecte les blocs.</summary>
        public T Metier
        {
            get { return _Metier; }
            set
            {
                _Metier = value;
                foreach (VBlockSaisie b in _Blocks) b.Affectation(this);
            }
        }

        object IGetMetier.Metier { get { return _Metier; } }

        /// <summary>Le panneau d'information (Panel2 de vSplitContainerInfo) est montré.</summary>
        public bool PanelOnOff
        {
            get { return !vSplitContainerInfo.Panel2Collapsed; }
            set { vSplitContainerInfo.Panel2Collapsed = !value; }
        }

        public object No { get { return _No; } }

        public void SetNo(object No)
        {
            _No = No;
        }

        public IList<VBlockSaisie> Blocks { get { return _Blocks.AsReadOnly(); } }

        /// <summary>Ajoute un bloc à la fenêtre.</summary>
        public void AddBlock(VBlockSaisie Block)
        {
            _Blocks.Add(Block);
            _Corps.Controls.Add(Block);
            Block.Affectation(this);
        }

        /// <summary>Contrôle puis enregistre par tous les blocs ; false si un bloc refuse.</summary>
        public bool Enregistrer(params object[] Options)
        {
            foreach (VBlockSaisie b in _Blocks)
                if (!b.CheckData()) return false;
            foreach (VBlockSaisie b in _Blocks)
            {
                object[] o;
                if (!b.AvantEnregistrement(out o)) return false;
                if ((Options == null || Options.Length == 0) && o != null) Options = o;
            }
            bool ok = true;
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    foreach (VBlockSaisie b in _Blocks)
                        if (!b.ActionEnregistrement((ProgressTraitment)Source, Options)) { ok = false; break; }
                };
                t.Execute(null);
            }
            if (!ok) return false;
            foreach (VBlockSaisie b in new List<VBlockSaisie>(_Blocks))
                if (!b.ApresEnregistrement(Options)) return false;
            return true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (VBlockSaisie b in _Blocks)
                if (b.OnProcessCmdKeyInterne(ref msg, keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
