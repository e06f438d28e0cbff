using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Listes;
using RepGestionSQL;

namespace Browse
{
    /// <summary>
    /// Grille de tailles (CreeGT) : une colonne par taille lue dans SqlTableGT (libellé SqlChampGT,
    /// numéro SqlNoGT, position SqlPosGT, ordre SqlOrderGT, filtre SqlWhereGT), ajoutée après les
    /// colonnes. Les lignes lues qui se suivent avec les mêmes colonnes et la même référence font
    /// une seule ligne ; procGT reçoit chaque ligne lue avec les colonnes de taille rangées par
    /// position (position 1 à l'index 0, null pour une position sans taille).
    /// </summary>
    public partial class Browse
    {
        private bool _CreeGT = false;
        private readonly List<BrowseColumnHeader> _ColonnesTaille = new List<BrowseColumnHeader>();

        /// <summary>Avant l'ajout de chaque colonne de taille, pour la mettre en forme.</summary>
        public event PEventAddColonneTaille AvantAddColonneTaille;

        /// <summary>La liste est une grille de tailles.</summary>
        public bool CreeGT
        {
            get { return _CreeGT; }
            set
            {
                _CreeGT = value;
                ThreadStart = value ? new ListDelegateOrder(ConstructionGT) : new ListDelegateOrder(Construction);
            }
        }

        /// <summary>Format des colonnes de taille.</summary>
        public RepCommon.ColumnCasing FormatChamp { get; set; }

        public string SqlTableGT { get; set; } = "";
        public string SqlWhereGT { get; set; } = "";
        public string SqlChampGT { get; set; } = "";
        public string SqlNoGT { get; set; } = "";
        public string SqlPosGT { get; set; } = "";
        public string SqlOrderGT { get; set; } = "";
        /// <summary>Disponibilité des tailles (gardée pour le concepteur ; toutes les tailles de la grille sont montrées).</summary>
        public string SqlDispoGT { get; set; } = "";
        public string SqlADispoGT { get; set; } = "";

        /// <summary>Les colonnes de taille de la dernière construction, dans l'ordre de la grille.</summary>
        public BrowseColumnHeader[] ColonnesTaille
        {
            get { return _ColonnesTaille.ToArray(); }
        }

        /// <summary>Remplace les colonnes de taille par celles de la grille ; rend les colonnes rangées par position.</summary>
        private BrowseColumnHeader[] ChargeColonnesTaille()
        {
            foreach (BrowseColumnHeader c in _ColonnesTaille)
                Columns.Remove(c);
            _ColonnesTaille.Clear();
            if (string.IsNullOrEmpty(SqlTableGT) || string.IsNullOrEmpty(SqlChampGT))
                return new BrowseColumnHeader[0];
            string ordre = string.IsNullOrEmpty(SqlOrderGT) ? SqlPosGT : SqlOrderGT;
            StringBuilder sql = new StringBuilder("SELECT DISTINCT ");
            sql.AppendFormat("{0}, {1}, {2}, {3} FROM {4}", SqlChampGT, SqlNoGT, SqlPosGT, ordre, SqlTableGT);
            if (!string.IsNullOrEmpty(SqlWhereGT) && SqlWhereGT.Trim() != "") sql.Append(" WHERE ").Append(SqlWhereGT);
            sql.Append(" ORDER BY ").Append(ordre);
            List<object[]> tailles = new List<object[]>();
            SQLDirectReader lecteur = new SQLDirectReader(Connexions, sql.ToString());
            lecteur.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Resultat)
            {
                while (Resultat.DataReader.Read())
                    tailles.Add(new object[] { Valeur(Resultat.DataReader, 0), Valeur(Resultat.DataReader, 1), Valeur(Resultat.DataReader, 2) });
            };
            lecteur.Execute(null);
            int max = 0;
            foreach (object[] t in tailles) max = Math.Max(max, t[2] == null ? 0 : Convert.ToInt32(t[2]));
            BrowseColumnHeader[] parPosition = new BrowseColumnHeader[max];
            foreach (object[] t in tailles)
            {
                BrowseColumnHeader c = new BrowseColumnHeader();
                c.Text = Convert.ToString(t[0]);
                c.Width = 45;
                c.AutoGt = true;
                c.ListView = this;
                c.FormatChamp = FormatChamp;
                if (AvantAddColonneTaille != null) AvantAddColonneTaille(this, new BrowseEventColonnneTaille(c, t[1]));
                Columns.Add(c);
                _ColonnesTaille.Add(c);
                int pos = t[2] == null ? 0 : Convert.ToInt32(t[2]);
                if (pos > 0 && parPosition[pos - 1] == null) parPosition[pos - 1] = c;
            }
            return parPosition;
        }

        private void ConstructionGT(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            lock (_MutexSQL)
            {
                BrowseColumnHeader[] tailles = ChargeColonnesTaille();
                string requete = ConstruitRequete();
                _DerniereRequete = requete;
                List<BColumnHeader> lues = new List<BColumnHeader>();
                List<int> largeurs = new List<int>();
                int nbLues = ColonnesLues(lues, largeurs);
                int nbAjout = DecoupeColonnes(SqlAddColSelect).Count;
                // La case qui suit la référence (quarantaine) est toujours là : les lignes ajoutées par procGT l'écrivent.
                int nbCases = Columns.Count + 2;
                bool arbre = TreeFormat != null && TreeColumn != null && Columns.Contains(TreeColumn);
                BListViewItem[] chemin = new BListViewItem[32];
                BListViewItem selection = null;
                object reference = _SelectReference;
                string cleCourante = null;
                BListViewItem ligneCourante = null;

                Lit(requete, delegate(SQLDirectReader Reader, SQLReaderResult Resultat)
                {
                    IDataReader rd = Resultat.DataReader;
                    int l = 0;
                    while (rd.Read())
                    {
                        StringBuilder cle = new StringBuilder();
                        for (int i = 0; i <= nbLues; i++) cle.Append(Convert.ToString(Valeur(rd, i))).Append('\u0001');
                        if (ligneCourante == null || cle.ToString() != cleCourante)
                        {
                            BListViewItem item = LigneLue(rd, lues, largeurs, nbCases, nbAjout);
                            object refLigne = item.data[Columns.Count].donnee;
                            item.data[Columns.Count + 1].donnee = 0;
                            if (arbre) PlaceDansArbre(item, chemin, ItemsTrie, nbCases);
                            else ItemsTrie.Add(item);
                            if (MemeReference(refLigne, reference)) selection = item;
                            ligneCourante = item;
                            cleCourante = cle.ToString();
                        }
                        if (procGT != null) procGT(rd, l, tailles, ItemsTrie, ligneCourante);
                        l++;
                    }
                });
                if (selection != null) IndexDeSelection = selection;
            }
        }
    }
}
