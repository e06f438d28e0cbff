using System;
using System.ComponentModel;
using Listes;
using RepGestionSQL;

namespace Browse
{
    /// <summary>
    /// Découpe les valeurs de la colonne en arbre (TreeColumn) en niveaux : un libellé par niveau,
    /// avec la référence (Reftree) et la marque de quarantaine de chacun.
    /// </summary>
    public delegate object[] TTreeFormat(object sender, object[] Champ, out object[] Reftree, out object[] Quarantaine);

    public partial class Browse
    {
        /// <summary>Les réglages de la liste (colonnes, filtre) viennent d'être relus.</summary>
        public event EventHandler EventApresLectureXml;

        private readonly object _Mutex = new object();
        private SQLDirectReader _LecteurEnCours;

        /// <summary>Verrou de la requête : pris pendant sa construction et sa lecture.</summary>
        [Browsable(false)]
        public object _MutexSQL
        {
            get { return _Mutex; }
        }

        /// <summary>Le filtre de la liste est gardé et repris avec la disposition des colonnes.</summary>
        public bool SauveFiltre { get; set; } = true;

        /// <summary>Arbre : découpe chaque ligne lue en niveaux sur la colonne TreeColumn (null : liste à plat).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TTreeFormat TreeFormat { get; set; }

        /// <summary>Texte cherché : seules les lignes dont une case visible le contient sont gardées ("" : toutes).</summary>
        public string ChampRecherche { get; set; } = "";

        /// <summary>Arrête la lecture de la construction en cours (une nouvelle va suivre).</summary>
        public void CancelClose()
        {
            SQLDirectReader l = _LecteurEnCours;
            if (l != null) l.Cancel();
        }

        /// <summary>Lit Requete en passant ses résultats à Traitement ; CancelClose l'arrête pendant ce temps.</summary>
        private void Lit(string Requete, SQLDirectReader.DataTraitmentEventHandler Traitement)
        {
            SQLDirectReader lecteur = new SQLDirectReader(Connexions, Requete);
            lecteur.DatasTraitment += Traitement;
            _LecteurEnCours = lecteur;
            try
            {
                lecteur.Execute(null);
            }
            finally
            {
                _LecteurEnCours = null;
            }
        }

        private string CleFiltre
        {
            get { return CleSauvegarde + ".Filtre"; }
        }

        /// <summary>Reprend colonnes et filtre gardés, puis lève EventApresLectureXml.</summary>
        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            base.UpdateIU(UserConfort);
            if (UserConfort != null && SauveFiltre) CurrentFilter.XMLFilter = Convert.ToString(UserConfort.LoadParam(CleFiltre, ""));
            if (EventApresLectureXml != null) EventApresLectureXml(this, EventArgs.Empty);
        }

        /// <summary>Garde les largeurs des colonnes, et le filtre si SauveFiltre.</summary>
        public override void SauveColonnes(TemplateObjet.UserConfort UserConfort)
        {
            base.SauveColonnes(UserConfort);
            if (UserConfort != null && SauveFiltre) UserConfort.SauvParam(CleFiltre, CurrentFilter.XMLFilter);
        }

        /// <summary>La ligne a une case visible dont le texte contient ChampRecherche.</summary>
        private bool Correspond(BListViewItem Item)
        {
            if (string.IsNullOrEmpty(ChampRecherche)) return true;
            foreach (BColumnHeader c in Columns)
            {
                if (c.NonVisible || c.Index >= Item.data.Length) continue;
                string t = c.FormatCase(Item.data[c.Index]);
                if (t != null && t.IndexOf(ChampRecherche, StringComparison.CurrentCultureIgnoreCase) >= 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Place la ligne lue dans l'arbre : les niveaux au-dessus d'elle sont repris de la ligne
        /// précédente tant que leurs libellés sont les mêmes, sinon créés ; la ligne est le dernier niveau.
        /// </summary>
        private void PlaceDansArbre(BListViewItem Item, BListViewItem[] Chemin, BListViewItemCollection Items, int NbCases)
        {
            int col = TreeColumn.Index;
            object v = Item.data[col].donnee;
            object[] champ = v as object[] ?? new object[] { v };
            object[] refs, quarantaine;
            object[] niveaux = TreeFormat(this, champ, out refs, out quarantaine) ?? new object[] { v };
            BListViewItem mere = null;
            bool repris = true;
            for (int k = 0; k < niveaux.Length; k++)
            {
                BListViewItem n;
                bool dernier = k == niveaux.Length - 1;
                if (!dernier && repris && Chemin.Length > k && Chemin[k] != null && Equals(Chemin[k].data[col].donnee, niveaux[k]))
                    n = Chemin[k];
                else
                {
                    repris = false;
                    n = dernier ? Item : new BListViewItem(NbCases);
                    if (!dernier) n.CustomData = Item.CustomData;
                    n.data[col].donnee = niveaux[k];
                    if (refs != null && k < refs.Length) n.data[Columns.Count].donnee = refs[k];
                    if (_Quarantaine && quarantaine != null && k < quarantaine.Length) n.data[Columns.Count + 1].donnee = quarantaine[k];
                    if (mere != null) mere.AddTree(n);
                    else n.NiveauAbs = 1;
                    Items.Add(n);
                }
                if (k < Chemin.Length) Chemin[k] = n;
                mere = n;
            }
            for (int k = niveaux.Length; k < Chemin.Length; k++) Chemin[k] = null;
        }
    }
}
