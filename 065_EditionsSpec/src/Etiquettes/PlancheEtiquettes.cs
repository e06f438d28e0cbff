/*
 * Lays out article labels on a text report grid. Build leaves blank cells for the part of the
 * sheet that is already used, then fills the following cells in reading order with one formatted
 * label per article number. LireArticles loads each article's model, size, price and last movement
 * date, and then applies the requested sort keys. ArticlesDesBons produces the article numbers
 * from order, receipt or transfer lines, repeating each number once per unit of quantity.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Filters;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using RepGestionSQL;

namespace EditionsSpec.Etiquettes
{
    /// <summary>
    /// Ce qu'une étiquette d'article porte : n° d'article, modèle, code modèle, taille, prix de vente.
    /// </summary>
    public class EtiquetteArticle
    {
        public string No_Article = "";
        public string Libelle = "";
        public string Code_Modele = "";
        public string Taille = "";
        public decimal Prix;
        /// <summary>
        /// MinValue means no movement was found, so in MaxLastDate order such articles come last.
        /// </summary>
        public DateTime DernierMvt = DateTime.MinValue;
    }

    /// <summary>
    /// Planche d'étiquettes : une étiquette par entrée d'Articles, rangées par Colonnes,
    /// après les DecalageLine lignes et DecalageColumn cases déjà utilisées de la planche.
    /// </summary>
    public partial class PlancheEtiquettes : VReport.VReport, VReport.IVReportBuilder, LienSGBDM.Impressions.IReportPreview
    {
        private readonly ISqlConnectionsPool _Pool;

        /// <summary>N° d'articles, une entrée par étiquette.</summary>
        public List<string> Articles;
        /// <summary>
        /// Cells per row; Build uses at least 1, even when the value is zero or negative.
        /// </summary>
        public int Colonnes = 3;
        /// <summary>
        /// DecalageLine is the number of full rows to skip and DecalageColumn the number of cells
        /// to skip after them, before the first label.
        /// </summary>
        public int DecalageLine;
        public int DecalageColumn;
        public SortEtiquettesStock[] SortingStock = new SortEtiquettesStock[0];

        public PlancheEtiquettes(ISqlConnectionsPool Pool, IEnumerable<string> Articles)
            : base(LoadPack.Translate("Planche d'étiquettes"), CultureInfo.CurrentCulture)
        {
            _Pool = Pool;
            // The sequence is copied, so later changes to the caller's collection do not affect
            // the sheet.
            this.Articles = new List<string>(Articles);
        }

        public void SetName(string Nom)
        {
            Titre = Nom ?? "";
        }

        public VReport.VReport Build(CultureInfo Culture)
        {
            // The sheet is itself the report. Tables are cleared first, so calling Build again
            // replaces the grid instead of adding a second one.
            this.Culture = Culture ?? CultureInfo.CurrentCulture;
            Tables.Clear();
            string[] cols = new string[Math.Max(Colonnes, 1)];
            for (int i = 0; i < cols.Length; i++)
                cols[i] = (i + 1).ToString();
            VReport.VReportTable t = AddTable(LoadPack.Translate(this.Culture, "Etiquettes"), cols);
            List<string> cases = new List<string>();
            // Blank cells that stand for used positions. For example, with 3 columns, DecalageLine
            // 2 and DecalageColumn 1, 7 blanks are added and the first label lands in row 3,
            // column 2.
            for (int i = 0; i < DecalageLine * cols.Length + DecalageColumn; i++)
                cases.Add("");
            foreach (EtiquetteArticle a in LireArticles(_Pool, Articles, SortingStock))
                cases.Add(string.Format(this.Culture, "{0} {1} {2} {3:0.00} #{4}", a.Libelle, a.Code_Modele, a.Taille, a.Prix, a.No_Article).Trim());
            // Cells are cut into rows of cols.Length, and the last row is padded with "" so every
            // row has the same width.
            for (int i = 0; i < cases.Count; i += cols.Length)
            {
                object[] ligne = new object[cols.Length];
                for (int j = 0; j < cols.Length; j++)
                    ligne[j] = i + j < cases.Count ? cases[i + j] : "";
                t.AddLigne(ligne);
            }
            return this;
        }

        public System.Windows.Forms.Form CreatePreview(CultureInfo Culture)
        {
            return new VReport.VReportPreview(Build(Culture));
        }

        /// <summary>
        /// Les étiquettes des n° d'articles donnés (une par entrée, les n° inconnus écartés), triées
        /// par les clés données (la première l'emporte ; NoContener garde l'ordre donné).
        /// </summary>
        public static List<EtiquetteArticle> LireArticles(ISqlConnectionsPool Pool, IEnumerable<string> NoArticles, SortEtiquettesStock[] Tris)
        {
            // Each entry must parse as a number, otherwise Convert.ToInt64 throws before any query
            // runs.
            List<long> nos = new List<long>();
            foreach (string s in NoArticles)
                nos.Add(Convert.ToInt64(s));
            Dictionary<long, EtiquetteArticle> infos = new Dictionary<long, EtiquetteArticle>();
            // With no numbers the query is skipped and the result is an empty list.
            if (nos.Count > 0)
                foreach (object[] l in SQLDirectReader.Lignes(Pool, "SELECT a.no_article, COALESCE(m.libelle, ''), COALESCE(m.code_modele, ''), COALESCE(t.libelle, ''), COALESCE(a.pva, 0), "
                    + "(SELECT MAX(e.date_ent) FROM detmvt AS d JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) JOIN entmvt AS e ON (e.no_entmvt = l.no_entmvt) WHERE d.no_article = a.no_article) "
                    + "FROM article AS a LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) "
                    + "LEFT JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) WHERE a.no_article = ANY(@p0)", nos.ToArray()))
                {
                    EtiquetteArticle a = new EtiquetteArticle();
                    a.No_Article = Convert.ToString(l[0]);
                    a.Libelle = Convert.ToString(l[1]).Trim();
                    a.Code_Modele = Convert.ToString(l[2]).Trim();
                    a.Taille = Convert.ToString(l[3]).Trim();
                    a.Prix = Convert.ToDecimal(l[4]);
                    if (l[5] != null)
                        a.DernierMvt = Convert.ToDateTime(l[5]);
                    // Keyed by article number, so a number that appears several times in the input
                    // maps to the same object.
                    infos[Convert.ToInt64(l[0])] = a;
                }
            List<EtiquetteArticle> res = new List<EtiquetteArticle>();
            // Rebuilt in input order: unknown numbers are dropped and repeated numbers give
            // repeated entries.
            foreach (long no in nos)
                if (infos.ContainsKey(no))
                    res.Add(infos[no]);
            Tris = Tris ?? new SortEtiquettesStock[0];
            // Keys are applied from the last to the first, with a stable sort each time, so the
            // first key decides and the later keys only break its ties.
            for (int i = Tris.Length - 1; i >= 0; i--)
            {
                SortEtiquettesStock tri = Tris[i];
                List<KeyValuePair<int, EtiquetteArticle>> rangs = new List<KeyValuePair<int, EtiquetteArticle>>();
                for (int j = 0; j < res.Count; j++)
                    rangs.Add(new KeyValuePair<int, EtiquetteArticle>(j, res[j]));
                // List.Sort is not stable, so ties fall back to the previous position x.Key.
                // NoContener compares equal everywhere and therefore keeps the current order.
                rangs.Sort(delegate(KeyValuePair<int, EtiquetteArticle> x, KeyValuePair<int, EtiquetteArticle> y)
                {
                    int c = 0;
                    if (tri == SortEtiquettesStock.NoArticle)
                        c = Convert.ToInt64(x.Value.No_Article).CompareTo(Convert.ToInt64(y.Value.No_Article));
                    else if (tri == SortEtiquettesStock.MaxLastDate)
                        c = y.Value.DernierMvt.CompareTo(x.Value.DernierMvt);
                    return c != 0 ? c : x.Key.CompareTo(y.Key);
                });
                res = rangs.ConvertAll(r => r.Value);
            }
            return res;
        }

        /// <summary>
        /// Les n° d'articles à étiqueter des bons (no_ent) ou des lignes (no_lig) d'un type
        /// ("cde" : quantités commandées, "mvt" : reçues, "tra" : transférées, article du magasin
        /// qui reçoit), une entrée par pièce ; Plages (code_ent), Filtre (marques, modèles, articles) et NoMagasin
        /// restreignent les lignes.
        /// </summary>
        public static List<string> ArticlesDesBons(ISqlConnectionsPool Pool, string Table, string[] Bons, string[] Lignes, CronArgsBon.PlageBon[] Plages, FilterComponent Filtre, string NoMagasin)
        {
            string qte, article, detail, magasin;
            // Each type maps to its detail table, quantity column, article column and shop column.
            // Transfers use the receiving article and shop; any other value throws.
            switch (Table)
            {
                case "cde": qte = "d.qt_cde"; article = "d.no_article"; detail = "detcde"; magasin = "e.no_magasin"; break;
                case "mvt": qte = "d.qt_liv"; article = "d.no_article"; detail = "detmvt"; magasin = "e.no_magasin"; break;
                case "tra": qte = "d.qt_t"; article = "d.no_articlec"; detail = "dettra"; magasin = "l.no_magasinc"; break;
                default: throw new ArgumentException("Table");
            }
            // Table names are built from the type suffix, for example ligtra, enttra and no_enttra
            // for "tra". Lines in quarantine and detail rows without an article are left out.
            StringBuilder sql = new StringBuilder("SELECT " + article + ", SUM(" + qte + ") FROM lig" + Table + " AS l JOIN ent" + Table + " AS e ON (e.no_ent" + Table + " = l.no_ent" + Table + ") "
                + "JOIN " + detail + " AS d ON (d.no_lig" + Table + " = l.no_lig" + Table + ") LEFT JOIN article AS a ON (a.no_article = " + article + ") "
                + "LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN marque AS mar ON (mar.no_marque = m.no_marque) "
                + "WHERE l.quarantaine = 0 AND " + article + " IS NOT NULL");
            List<object> valeurs = new List<object>();
            if (Bons != null)
            {
                // Parameter names follow valeurs.Count, so @p0, @p1 and so on always match the
                // order in which values are added.
                sql.Append(" AND e.no_ent" + Table + " = ANY(@p" + valeurs.Count + ")");
                valeurs.Add(Array.ConvertAll(Bons, b => Convert.ToInt64(b)));
            }
            if (Lignes != null)
            {
                sql.Append(" AND l.no_lig" + Table + " = ANY(@p" + valeurs.Count + ")");
                valeurs.Add(Array.ConvertAll(Lignes, b => Convert.ToInt64(b)));
            }
            // Ranges on code_ent are joined with OR, so a bon matching any one range is kept.
            if (Plages != null && Plages.Length > 0)
                sql.Append(" AND (" + string.Join(" OR ", Array.ConvertAll(Plages, p => p.GetSQL("e.code_ent"))) + ")");
            if (!string.IsNullOrEmpty(NoMagasin))
            {
                sql.Append(" AND " + magasin + " = @p" + valeurs.Count);
                valeurs.Add(Convert.ToInt64(NoMagasin));
            }
            if (Filtre != null)
            {
                // The filter first receives the query it will extend, and its condition is then
                // ANDed in parentheses.
                Filtre.FilterQuery(sql.ToString());
                if (Filtre.SQLFilter != "")
                    sql.Append(" AND (" + Filtre.SQLFilter + ")");
            }
            // One row per article, ordered by its first bon code and first line code, so labels
            // follow the order of the bons.
            sql.Append(" GROUP BY " + article + " ORDER BY MIN(e.code_ent), MIN(l.code_ligne), " + article);
            List<string> res = new List<string>();
            foreach (object[] l in SQLDirectReader.Lignes(Pool, sql.ToString(), valeurs.ToArray()))
                for (long i = 0; i < (l[1] == null ? 0 : Convert.ToInt64(l[1])); i++)
                    res.Add(Convert.ToString(l[0]));
            return res;
        }
    }
}
