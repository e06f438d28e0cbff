/*
 * Builds an SQL list control. ConstruitRequete assembles one SELECT: each column's ChampSQL, then
 * the reference field, then the SqlAddColSelect expressions, followed by the optional WHERE, GROUP
 * BY, HAVING and ORDER BY parts. Construction, the default build routine, takes _MutexSQL and
 * calls ConstructionSQL. That method runs the query through Lit and turns each record into a
 * BListViewItem with LigneLue. It then filters the row, puts it in a tree or a flat list, calls
 * procGT, tracks the selection and adds to the totals. ColonnesLues and LigneLue read fields by
 * position, so they depend on the SELECT keeping that exact field order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using Listes;
using RepCommon;
using RepGestionSQL;

namespace Browse
{
    /// <summary>Mise en forme d'une ligne lue : appelée après l'ajout de la ligne à la liste.</summary>
    public delegate void PTransformeGT(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item);

    /// <summary>
    /// Liste SQL : SELECT des colonnes (ChampSQL), de la référence (SqlChampDeReference) et des
    /// colonnes ajoutées (SqlAddColSelect) FROM SqlAddTable WHERE SqlAddWhere ORDER BY SqlAddOrder ;
    /// GeneListe lance la requête par RepGestionSQL.SQLDirectReader et remplit les lignes.
    /// </summary>
    public partial class Browse : ListeAvecBouton
    {
        /// <summary>Mise en forme de chaque ligne lue.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PTransformeGT procGT = null;

        /// <summary>
        /// Null means the Connexions getter falls back to the program-wide pool.
        /// </summary>
        private ISqlConnectionsPool _Connexions = null;
        /// <summary>
        /// Overwritten with the query text on every build, before the query runs.
        /// </summary>
        private string _DerniereRequete = "";

        public Browse()
        {
            // The CreeGT setter swaps this for ConstructionGT, or back to Construction.
            ThreadStart = new ListDelegateOrder(Construction);
        }

        public string SqlAddTable { get; set; } = "";
        public string SqlAddWhere { get; set; } = "";
        public string SqlAddWhereAvancer { get; set; } = "";
        public string SqlHavingFiltre { get; set; } = "";
        public string SqlAddColSelect { get; set; } = "";
        public string SqlAddOrder { get; set; } = "";
        public string SqlChampDeReference { get; set; } = "";
        public string SQLLien { get; set; } = "";
        public string GuildBrowse { get; set; } = "";
        public string GuidBrowse { get { return GuildBrowse; } set { GuildBrowse = value; } }
        /// <summary>Regroupe les lignes sur les expressions lues qui ne sont pas des agrégats (colonnes, référence, colonnes ajoutées).</summary>
        public bool ActiveGroupeBy { get; set; }

        /// <summary>Connexions de la requête ; par défaut celles du programme (SGBDM.ListeConnexions).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISqlConnectionsPool Connexions
        {
            get { return _Connexions ?? LienSGBDM.SGBDM.ListeConnexions; }
            set { _Connexions = value; }
        }

        /// <summary>Dernière requête lancée.</summary>
        [Browsable(false)]
        public string DerniereRequete { get { return _DerniereRequete; } }

        /// <summary>Valeur de la colonne ajoutée n° Index (SqlAddColSelect) pour la ligne sélectionnée.</summary>
        public object GetCustomData(int Index)
        {
            // Selected is a row index, so the int overload checks it; no selection (a negative
            // value) gives null.
            return GetCustomData(Selected, Index);
        }

        public object GetCustomData(int Ligne, int Index)
        {
            // A row or field index out of range returns null instead of throwing.
            if (Ligne < 0 || Ligne >= Items.Count) return null;
            object[] c = Items[Ligne].CustomData;
            return (c != null && Index >= 0 && Index < c.Length) ? c[Index] : null;
        }

        /// <summary>La requête qui remplit la liste.</summary>
        public string ConstruitRequete()
        {
            List<string> select = new List<string>();
            List<string> groupe = new List<string>();
            foreach (BColumnHeader c in Columns)
            {
                // Columns without ChampSQL are not read. ColonnesLues skips the same columns,
                // which keeps the reader's field offsets aligned with LigneLue.
                if (string.IsNullOrEmpty(c.ChampSQL)) continue;
                select.Add(c.ChampSQL);
                // A column whose ChampSQL lists several fields puts each field in the GROUP BY on
                // its own.
                foreach (string s in DecoupeColonnes(c.ChampSQL)) AjouteGroupe(groupe, s);
            }
            // Without a reference field, the literal NULL keeps a field in that slot, so the
            // reference always follows the columns. Being a constant, it stays out of the GROUP
            // BY.
            string reference = string.IsNullOrEmpty(SqlChampDeReference) ? "NULL" : SqlChampDeReference;
            select.Add(reference);
            if (reference != "NULL") AjouteGroupe(groupe, reference);
            // The extra expressions come right after the reference; LigneLue reads them at offset
            // o + 1 + k into CustomData.
            foreach (string s in DecoupeColonnes(SqlAddColSelect))
            {
                select.Add(s);
                AjouteGroupe(groupe, s);
            }
            StringBuilder sql = new StringBuilder("SELECT ");
            sql.Append(string.Join(", ", select.ToArray()));
            if (!string.IsNullOrEmpty(SqlAddTable)) sql.Append(" FROM ").Append(SqlAddTable);
            List<string> where = new List<string>();
            // Each condition is wrapped in parentheses so an OR inside it cannot bind across the
            // ANDs. For example, "a = 1 OR b = 2" plus SQLLien "c = 3" gives "(a = 1 OR b = 2) AND
            // (c = 3)".
            if (!string.IsNullOrEmpty(SqlAddWhere) && SqlAddWhere.Trim() != "") where.Add("(" + SqlAddWhere + ")");
            if (!string.IsNullOrEmpty(SqlAddWhereAvancer) && SqlAddWhereAvancer.Trim() != "") where.Add("(" + SqlAddWhereAvancer + ")");
            if (!string.IsNullOrEmpty(SQLLien) && SQLLien.Trim() != "") where.Add("(" + SQLLien + ")");
            string filtre = ConditionFiltre();
            if (filtre != "") where.Add(filtre);
            if (where.Count > 0) sql.Append(" WHERE ").Append(string.Join(" AND ", where.ToArray()));
            // GROUP BY is written only when ActiveGroupeBy is set and at least one non-aggregate,
            // non-constant expression was collected.
            if (ActiveGroupeBy && groupe.Count > 0) sql.Append(" GROUP BY ").Append(string.Join(", ", groupe.ToArray()));
            // HAVING is appended whenever SqlHavingFiltre has text, even when no GROUP BY was
            // written.
            if (!string.IsNullOrEmpty(SqlHavingFiltre) && SqlHavingFiltre.Trim() != "") sql.Append(" HAVING ").Append(SqlHavingFiltre);
            if (!string.IsNullOrEmpty(SqlAddOrder) && SqlAddOrder.Trim() != "") sql.Append(" ORDER BY ").Append(SqlAddOrder);
            return sql.ToString();
        }

        /// <summary>
        /// Met dans le GROUP BY une expression lue qui n'est ni un agrégat (SUM, MIN, ARRAY_ACCUM ...)
        /// ni une constante, sans son alias (AS x).
        /// </summary>
        private static void AjouteGroupe(List<string> Groupe, string Expression)
        {
            // Strips a trailing alias: "SUM(qte) AS total" becomes "SUM(qte)", and "nom AS n"
            // becomes "nom".
            string e = System.Text.RegularExpressions.Regex.Replace(Expression.Trim(), @"\s+AS\s+\w+$", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // An aggregate call anywhere in the expression excludes it, so "coalesce(sum(x), 0)"
            // is not grouped either.
            if (System.Text.RegularExpressions.Regex.IsMatch(e, @"\b(sum|count|min|max|avg|array_accum|array_agg|string_agg|bool_and|bool_or|every)\s*\(", System.Text.RegularExpressions.RegexOptions.IgnoreCase)) return;
            // Constants are excluded: quoted strings (with doubled quotes), numbers, true, false
            // and null, with an optional cast such as "'A'::text".
            if (System.Text.RegularExpressions.Regex.IsMatch(e, @"^('([^']|'')*'|-?[0-9.]+|true|false|null)(\s*::\s*\w+)?$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)) return;
            // An expression already present, such as a column repeated in SqlAddColSelect, is
            // added only once.
            if (!Groupe.Contains(e)) Groupe.Add(e);
        }

        /// <summary>Découpe une liste de colonnes SQL sur les virgules hors parenthèses et hors chaînes.</summary>
        public static List<string> DecoupeColonnes(string Colonnes)
        {
            List<string> r = new List<string>();
            if (string.IsNullOrEmpty(Colonnes)) return r;
            int niveau = 0, debut = 0;
            bool chaine = false;
            for (int i = 0; i < Colonnes.Length; i++)
            {
                char ch = Colonnes[i];
                // A doubled quote toggles the flag twice, so it stays inside the string. For
                // example, "a, f(b, c), 'x,y'" splits into "a", "f(b, c)" and "'x,y'".
                if (ch == '\'') chaine = !chaine;
                else if (!chaine && ch == '(') niveau++;
                else if (!chaine && ch == ')') niveau--;
                else if (!chaine && niveau == 0 && ch == ',')
                {
                    // Pieces are trimmed; an empty piece between two commas is kept as "".
                    r.Add(Colonnes.Substring(debut, i - debut).Trim());
                    debut = i + 1;
                }
            }
            // A trailing empty piece is dropped, so "a," gives just "a". Null or empty input gives
            // an empty list.
            string fin = Colonnes.Substring(debut).Trim();
            if (fin != "") r.Add(fin);
            return r;
        }

        private void Construction(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            lock (_MutexSQL)
            {
                // ForceRefrechLigne swaps SqlAddWhereAvancer under this same lock, so a build
                // never sees its temporary condition.
                ConstructionSQL(ref IndexDeSelection, ItemsTrie);
            }
        }

        private void ConstructionSQL(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            string requete = ConstruitRequete();
            _DerniereRequete = requete;
            // Une colonne dont ChampSQL liste plusieurs champs reçoit leurs valeurs en tableau.
            List<BColumnHeader> lues = new List<BColumnHeader>();
            List<int> largeurs = new List<int>();
            ColonnesLues(lues, largeurs);
            int nbAjout = DecoupeColonnes(SqlAddColSelect).Count;
            // Cells per row: one per column, one for the reference at index Columns.Count, and one
            // more for the quarantine flag when _Quarantaine is set.
            int nbCases = Columns.Count + (_Quarantaine ? 2 : 1);
            List<BrowseColumnHeader> tmp = new List<BrowseColumnHeader>();
            // procGT receives only the BrowseColumnHeader columns, in Columns order.
            foreach (BColumnHeader c in Columns) if (c is BrowseColumnHeader) tmp.Add((BrowseColumnHeader)c);
            BrowseColumnHeader[] tmpCols = tmp.ToArray();
            // Totals are indexed by column Index, matching the cells of donneeTotal.
            double[] totaux = new double[Columns.Count];
            // The total row is created once and reused on later builds.
            if (LigneTotal && donneeTotal == null) donneeTotal = new BListViewItem(Columns.Count);
            BListViewItem selection = null;
            object reference = _SelectReference;
            bool arbre = TreeFormat != null && TreeColumn != null && Columns.Contains(TreeColumn);
            BListViewItem[] chemin = new BListViewItem[32];

            Lit(requete, delegate(SQLDirectReader Reader, SQLReaderResult Resultat)
            {
                IDataReader rd = Resultat.DataReader;
                int l = 0;
                while (rd.Read())
                {
                    BListViewItem item = LigneLue(rd, lues, largeurs, nbCases, nbAjout);
                    object refLigne = item.data[Columns.Count].donnee;
                    if (_Quarantaine) item.data[Columns.Count + 1].donnee = "0";
                    // A rejected row is skipped before placement, so it gets no procGT call, no
                    // totals and no increment of l.
                    if (!Correspond(item)) continue;
                    if (arbre) PlaceDansArbre(item, chemin, ItemsTrie, nbCases);
                    else ItemsTrie.Add(item);
                    // l counts only the rows kept so far, starting at 0.
                    if (procGT != null) procGT(rd, l, tmpCols, ItemsTrie, item);
                    // The check runs on every kept row, so if several share the reference, the
                    // last one becomes the selection.
                    if (MemeReference(refLigne, reference)) selection = item;
                    if (LigneTotal) Cumule(item, totaux);
                    l++;
                }
            });
            // Totals are written once, after all records are read.
            if (LigneTotal) EcritTotaux(totaux);
            // If no row has the requested reference, the caller's IndexDeSelection is left
            // unchanged.
            if (selection != null) IndexDeSelection = selection;
        }

        /// <summary>
        /// Les colonnes que la requête lit et le nombre de champs de chacune (une colonne dont ChampSQL
        /// liste plusieurs champs reçoit leurs valeurs en tableau) ; rend le nombre de champs lus.
        /// </summary>
        private int ColonnesLues(List<BColumnHeader> Lues, List<int> Largeurs)
        {
            // Example: columns "nom" and "prix, devise" give Largeurs [1, 2] and return 3.
            // Math.Max keeps a column whose ChampSQL is only blanks at one field.
            int nbLues = 0;
            foreach (BColumnHeader c in Columns)
            {
                if (string.IsNullOrEmpty(c.ChampSQL)) continue;
                Lues.Add(c);
                Largeurs.Add(Math.Max(1, DecoupeColonnes(c.ChampSQL).Count));
                nbLues += Largeurs[Largeurs.Count - 1];
            }
            return nbLues;
        }

        /// <summary>La ligne lue : ses colonnes, sa référence (case Columns.Count) et les champs ajoutés (CustomData).</summary>
        private BListViewItem LigneLue(IDataReader rd, List<BColumnHeader> lues, List<int> largeurs, int nbCases, int nbAjout)
        {
            // o walks the reader's fields. Following the ColonnesLues example, nom is field 0,
            // prix and devise form an array from fields 1 and 2, the reference is field 3, and the
            // extras start at field 4.
            BListViewItem item = new BListViewItem(nbCases);
            int o = 0;
            for (int i = 0; i < lues.Count; i++)
            {
                if (largeurs[i] == 1) item.data[lues[i].Index].donnee = Valeur(rd, o);
                else
                {
                    object[] parts = new object[largeurs[i]];
                    for (int k = 0; k < parts.Length; k++) parts[k] = Valeur(rd, o + k);
                    item.data[lues[i].Index].donnee = parts;
                }
                o += largeurs[i];
            }
            object refLigne = Valeur(rd, o);
            // Les fiches lisent la référence en texte ((string)ChampDeReference).
            if (refLigne != null && !(refLigne is string)) refLigne = Convert.ToString(refLigne, System.Globalization.CultureInfo.InvariantCulture);
            item.data[Columns.Count].donnee = refLigne;
            if (nbAjout > 0)
            {
                item.CustomData = new object[nbAjout];
                for (int k = 0; k < nbAjout; k++) item.CustomData[k] = Valeur(rd, o + 1 + k);
            }
            return item;
        }

        private static object Valeur(IDataReader Rd, int i)
        {
            // DBNull becomes null, so empty cells can be tested with == null.
            object v = Rd.GetValue(i);
            return (v is DBNull) ? null : v;
        }

        private void Cumule(BListViewItem Ligne, double[] Totaux)
        {
            // Numeric formats add the cell's Double to that column's total. CustomMonetaire cells
            // holding an array are handed to AddMonnaies with the column index; other formats are
            // not totalled.
            foreach (BColumnHeader c in Columns)
            {
                object v = Ligne.data[c.Index].donnee;
                if (v == null) continue;
                switch (c.FormatChamp)
                {
                    case ColumnCasing.Decimal:
                    case ColumnCasing.Nombre:
                    case ColumnCasing.Quantite:
                    case ColumnCasing.Monetaire:
                    case ColumnCasing.Entier:
                        Totaux[c.Index] += Ligne.data[c.Index].Double;
                        break;
                    case ColumnCasing.CustomMonetaire:
                        if (v is object[]) AddMonnaies((object[])v, c.Index);
                        break;
                }
            }
        }

        /// <summary>
        /// Only AutoTotal columns are written. Nombre and Entier totals go through Convert.ToInt64,
        /// which rounds to nearest even (2.5 gives 2); the decimal formats keep the double, and
        /// CustomMonetaire cells are set to null.
        /// </summary>
        private void EcritTotaux(double[] Totaux)
        {
            foreach (BColumnHeader c in Columns)
            {
                if (!c.AutoTotal) continue;
                switch (c.FormatChamp)
                {
                    case ColumnCasing.Nombre:
                    case ColumnCasing.Entier:
                        donneeTotal.data[c.Index].donnee = Convert.ToInt64(Totaux[c.Index]);
                        break;
                    case ColumnCasing.Decimal:
                    case ColumnCasing.Quantite:
                    case ColumnCasing.Monetaire:
                        donneeTotal.data[c.Index].donnee = Totaux[c.Index];
                        break;
                    case ColumnCasing.CustomMonetaire:
                        donneeTotal.data[c.Index].donnee = null;
                        break;
                }
            }
        }
    }
}
