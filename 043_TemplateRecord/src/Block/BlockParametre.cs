using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DesignProgress;

namespace TemplateRecord.Block
{
    /// <summary>Ce que fait le bouton d'action de la page d'un bloc.</summary>
    public enum BoutonAction
    {
        Aucun,
        Enregistrer,
        Valider,
        Ajouter,
        Supprimer,
        Duplication,
        Annuler
    }

    /// <summary>Argument d'EvBoutonAction : le bloc y donne l'action de son bouton.</summary>
    public class EventArgBoutonAction : EventArgs
    {
        public BoutonAction BoutonAction = BoutonAction.Enregistrer;
    }

    /// <summary>Argument d'EvMetierInit : les données passées à la fenêtre (SetBrowseContext).</summary>
    public class EventArgData : EventArgs
    {
        public readonly object Data;

        public EventArgData(object Data)
        {
            this.Data = Data;
        }
    }

    /// <summary>Volet de fiche de stock posé à côté d'une liste de modèles.</summary>
    public interface ITabFicheStock
    {
        /// <summary>Liste dont la sélection donne le modèle montré.</summary>
        Listes.ListeAvecBouton BrowseCritmod { get; set; }
        /// <summary>Colonne ajoutée (GetCustomData) qui porte les modèles de la ligne.</summary>
        int PosCustomNoCritmods { get; set; }
    }

    /// <summary>Bloc de liste (les lignes de l'objet métier), posé à côté des pages.</summary>
    public partial class BlockListe : VBlockSaisie
    {
    }

    /// <summary>
    /// Bloc d'action : son bouton lève EvActionBouton, sur l'objet métier T de la fenêtre.
    /// </summary>
    public class ActionSimple<T> : VBlockSaisie
    {
        /// <summary>Le bouton de l'action est cliqué.</summary>
        public event EventHandler EvActionBouton;

        protected T Metier
        {
            get { return _GetMetier == null ? default(T) : (T)_GetMetier.Metier; }
        }

        /// <summary>Lance l'action.</summary>
        public void Action()
        {
            if (EvActionBouton != null) EvActionBouton(this, EventArgs.Empty);
        }
    }

    public partial class VBlockSaisie
    {
        /// <summary>Le bloc donne l'action du bouton de sa page.</summary>
        public event EventHandler<EventArgBoutonAction> EvBoutonAction;

        /// <summary>L'objet métier de la fenêtre vient d'être créé ou lu.</summary>
        public event EventHandler<EventArgData> EvMetierInit;

        /// <summary>L'action du bouton de la page du bloc.</summary>
        public BoutonAction GetBoutonAction()
        {
            EventArgBoutonAction e = new EventArgBoutonAction();
            if (EvBoutonAction != null) EvBoutonAction(this, e);
            return e.BoutonAction;
        }

        /// <summary>Le titre de la page du bloc (Text du bloc, repris par sa fenêtre).</summary>
        public void SetTitre(string Titre)
        {
            Text = Titre ?? "";
            Form f = FindForm();
            if (f != null && !string.IsNullOrEmpty(Titre)) f.Text = LoadResources.LoadPack.Translate(Titre.Replace("&", ""));
        }

        /// <summary>Avant l'écriture : false l'arrête ; Options passe aux blocs (ActionEnregistrement).</summary>
        public virtual bool AvantEnregistrement(out object[] Options)
        {
            Options = null;
            return true;
        }

        internal void OnMetierInit(object Data)
        {
            if (EvMetierInit != null) EvMetierInit(this, new EventArgData(Data));
        }
    }
}

namespace TemplateRecord.Block.BlockParametre
{
    /// <summary>
    /// Une page (ou une action) d'un FormBlock : son bloc, son titre et sa description, son icône ;
    /// ses blocs d'option (boutons de la page) et le bloc de liste posé à côté.
    /// </summary>
    public class ParametreIBlock
    {
        public VBlockSaisie Block;
        public string Titre = "";
        public string Description = "";
        public string Icone = "";
        public int TailleIcone;
        /// <summary>La page est une étape de la saisie (dans la liste des étapes).</summary>
        public bool Etape = true;
        /// <summary>La page peut être ouverte (son bouton est montré).</summary>
        public bool Actif
        {
            get { return _Actif; }
            set
            {
                _Actif = value;
                if (ChangementActif != null) ChangementActif(this);
            }
        }
        private bool _Actif = true;
        internal Action<ParametreIBlock> ChangementActif;
        /// <summary>La page montre le bloc de liste.</summary>
        public bool AvecListe;
        /// <summary>Quitter la page enregistre son bloc.</summary>
        public bool Enregistre = true;
        /// <summary>Texte du bouton de la page (Titre s'il est vide).</summary>
        public string TitreBouton = "";
        public readonly List<ParametreIBlock> OptionBlock = new List<ParametreIBlock>();
        public ParametreIBlock BlockListe;

        /// <summary>La fenêtre qui montre la page.</summary>
        internal Action<ParametreIBlock> Montrer;

        public ParametreIBlock()
        {
        }

        public ParametreIBlock(VBlockSaisie Block, string Titre, string Description, string Icone, int TailleIcone, bool Etape, bool Actif, bool AvecListe, bool Enregistre)
        {
            this.Block = Block;
            this.Titre = Titre ?? "";
            this.Description = Description ?? "";
            this.Icone = Icone ?? "";
            this.TailleIcone = TailleIcone;
            this.Etape = Etape;
            _Actif = Actif;
            this.AvecListe = AvecListe;
            this.Enregistre = Enregistre;
        }

        /// <summary>Montre la page, ou lance l'action de son bloc.</summary>
        public void PerformClick()
        {
            Type t = Block == null ? null : Block.GetType();
            while (t != null && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ActionSimple<>))) t = t.BaseType;
            if (t != null)
            {
                t.GetMethod("Action").Invoke(Block, null);
                return;
            }
            if (Montrer != null) Montrer(this);
        }
    }

    /// <summary>Description d'un FormBlock : titres, pages (ListBlock), bloc de liste, aide.</summary>
    public class BlockParametre
    {
        public string TitreEnCreation = "";
        public string TytreEnModification = "";
        public string TitreAction = "";
        public string DocumentDAide = "";
        public readonly List<global::TemplateRecord.Block.BlockParametre.ParametreIBlock> ListBlock = new List<global::TemplateRecord.Block.BlockParametre.ParametreIBlock>();
        public readonly global::TemplateRecord.Block.BlockParametre.ParametreIBlock BlockListe = new global::TemplateRecord.Block.BlockParametre.ParametreIBlock();

        /// <summary>Page d'un FormBlock (même chose que BlockParametre.ParametreIBlock de l'espace de noms).</summary>
        public class ParametreIBlock : global::TemplateRecord.Block.BlockParametre.ParametreIBlock
        {
            public ParametreIBlock()
            {
            }

            public ParametreIBlock(VBlockSaisie Block, string Titre, string Description, string Icone, int TailleIcone, bool Etape, bool Actif, bool AvecListe, bool Enregistre)
                : base(Block, Titre, Description, Icone, TailleIcone, Etape, Actif, AvecListe, Enregistre)
            {
            }
        }
    }
}
