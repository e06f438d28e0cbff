/*
 * Turns a label-sheet configuration into an ordered list of printable cells. The configuration is
 * filled in one of two ways: from document lines, where the document type picks the table and the
 * quantity expression, or from a given list of articles, where Table is left empty. LireArticles
 * expands either source into one article number per label. CreatePlanche wraps the configuration
 * in a PlancheEtiquettesFormat, whose Cases method pads the cells already used on the sheet,
 * handles model changes and renders each label. Build lays those cells into table rows, and
 * GetTravailPrepare stores them in a prepared print job.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Filters;
using LienSGBDM;
using RepCommon;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Etiquettes
{
    /// <summary>
    /// Ce qu'une planche d'étiquettes imprime : le format d'étiquette, les articles (lignes de bons
    /// ou articles donnés), la quantité par ligne (QtyString), le tri, les cases déjà utilisées et
    /// les options.
    /// </summary>
    public class ConfigurationPlanche
    {
        /// <summary>
        /// Copied onto the sheet by CreatePlanche, and passed by Cases to the article loading; an
        /// empty array gives no sort criteria.
        /// </summary>
        public SortEtiquettesStock[] SortingStock = new SortEtiquettesStock[0];
        /// <summary>
        /// Flags read by Cases (separators, row breaks) and by Donnees (barcode removal).
        /// </summary>
        public PlancheEtiquettesOptions CalculOptions = PlancheEtiquettesOptions.None;
        /// <summary>
        /// Cases emits DecalageLine * columns + DecalageColumn blank cells first; for example, 1
        /// line and 2 columns on a 3-column sheet give 5 blanks.
        /// </summary>
        public int DecalageColumn;
        public int DecalageLine;
        public int Colonnes = 3;
        /// <summary>Expression SQL du nombre d'étiquettes d'une ligne de détail (alias d).</summary>
        public string QtyString = "";
        /// <summary>
        /// Kept as text; LoadEtiquetteFormat converts it with Convert.ToInt64, so it must be
        /// numeric.
        /// </summary>
        public string NoEtiquette = "";
        public VReport.Etiquette.Etiquette Etiquette = new VReport.Etiquette.Etiquette();
        /// <summary>Table des bons ("cde", "mvt", "tra"), "" pour des articles donnés.</summary>
        public string Table = "";
        public List<string> Lignes = new List<string>();
        public List<string> Articles = new List<string>();
        /// <summary>Filtre des lignes (marques, modèles, articles), propre à cette planche.</summary>
        public FilterComponent Filtre = new FilterComponent();
        public string NoMagasin = "";

        /// <summary>La table des lignes d'un type de bon.</summary>
        public static string TableDuType(TypeBon Type)
        {
            switch (Type)
            {
                // Only these three types map to a table; any other value reaches the
                // NotSupportedException below.
                case TypeBon.Commande: return "cde";
                case TypeBon.Mouvement: return "mvt";
                case TypeBon.Transfert: return "tra";
            }
            throw new NotSupportedException(Type.ToString());
        }

        /// <summary>La quantité d'une ligne de détail d'une table de bons.</summary>
        public static string QteDuType(string Table)
        {
            switch (Table)
            {
                // The quantity column of each table's detail rows, under the alias d used by
                // LireArticles.
                case "cde": return "d.qt_cde";
                case "mvt": return "d.qt_liv";
                case "tra": return "d.qt_t";
            }
            throw new NotSupportedException(Table);
        }

        /// <summary>Une planche des lignes de bons données (no_lig), au format eti.</summary>
        public void ConstructPlancheLigneBons(IParamsValues Params, ISqlConnectionsPool Pool, VReport.Etiquette.Etiquette eti, TypeBon Type, FilterComponent Filtre, string[] NosLignes)
        {
            // A null format falls back to an empty Etiquette, so Cases can always call Rendre on
            // it.
            Etiquette = eti ?? new VReport.Etiquette.Etiquette();
            Table = TableDuType(Type);
            // For example, Mouvement gives "mvt", which gives "d.qt_liv".
            QtyString = QteDuType(Table);
            Lignes = new List<string>(NosLignes ?? new string[0]);
            // A fresh component receives only the XML, so FilterQuery calls made later on this one
            // never touch the caller's object.
            this.Filtre = new FilterComponent();
            this.Filtre.XMLFilter = Filtre == null ? "" : Filtre.XMLFilter;
        }

        /// <summary>
        /// Le format d'étiquettes NoEtiquette (table etiquette) ; UEG_Exception s'il n'existe pas.
        /// </summary>
        public static VReport.Etiquette.Etiquettes LoadEtiquetteFormat(DesignProgress.Traitment Source, ISqlConnectionsPool Pool, string NoEtiquette, bool SoldeParDefaut)
        {
            // The connection goes back to the pool in finally, even when the format is missing and
            // the exception is thrown.
            IDbConnection c = Pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT " + VReport.Etiquette.Etiquettes.SqlFields("e") + " FROM etiquette AS e WHERE e.no_etiquette = @p0";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "p0";
                    // A non-numeric NoEtiquette throws FormatException here, before the query
                    // runs.
                    p.Value = Convert.ToInt64(NoEtiquette);
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        // Only the first row is used; no row gives null, which becomes
                        // UEG_Exception.
                        VReport.Etiquette.Etiquettes e = r.Read() ? VReport.Etiquette.Etiquettes.CreateFromSQLResult(r, SoldeParDefaut) : null;
                        if (e == null)
                            throw new logger.UEG_Exception(33554594);
                        return e;
                    }
                }
            }
            finally
            {
                Pool.ReleaseConnection(c);
            }
        }

        /// <summary>
        /// Une planche des articles rendus (une entrée par étiquette), au format eti, format NoEtiquette.
        /// </summary>
        public void ConstructPlancheRetourMarchandise(DesignProgress.Traitment Source, IParamsValues Params, ISqlConnectionsPool Pool, VReport.Etiquette.Etiquette eti, List<string> NosArticles, string XmlFilter, string NoMagasin, string NoEtiquette)
        {
            Etiquette = eti ?? new VReport.Etiquette.Etiquette();
            // An empty Table sends LireArticles down the given-articles branch.
            Table = "";
            Articles = new List<string>(NosArticles ?? new List<string>());
            this.Filtre = new FilterComponent();
            this.Filtre.XMLFilter = XmlFilter ?? "";
            this.NoMagasin = NoMagasin ?? "";
            this.NoEtiquette = NoEtiquette ?? "";
        }

        /// <summary>
        /// Les n° d'articles à étiqueter, une entrée par étiquette : ceux donnés, ou ceux des lignes
        /// (QtyString étiquettes par ligne de détail, article du magasin qui reçoit pour un transfert).
        /// </summary>
        public List<string> LireArticles(ISqlConnectionsPool Pool)
        {
            // Given articles come back as a copy, one label per entry, with no filter and no
            // quantity applied.
            if (Table == "")
                return new List<string>(Articles);
            List<string> res = new List<string>();
            // With no lines, the result is an empty list and no query is sent.
            if (Lignes.Count == 0)
                return res;
            // For a transfer, the article is d.no_articlec instead of d.no_article.
            string article = Table == "tra" ? "d.no_articlec" : "d.no_article";
            // The quantity is QtyString, or the table's default when QtyString is empty, summed
            // per article. The joins to article, critmod, modele and marque let the filter's SQL
            // name those tables.
            StringBuilder sql = new StringBuilder("SELECT " + article + ", SUM(" + (QtyString == "" ? QteDuType(Table) : QtyString) + ") FROM lig" + Table + " AS l "
                + "JOIN det" + Table + " AS d ON (d.no_lig" + Table + " = l.no_lig" + Table + ") LEFT JOIN ent" + Table + " AS e ON (e.no_ent" + Table + " = l.no_ent" + Table + ") "
                + "LEFT JOIN article AS a ON (a.no_article = " + article + ") LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) "
                + "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN marque AS mar ON (mar.no_marque = m.no_marque) "
                + "WHERE " + article + " IS NOT NULL AND l.no_lig" + Table + " = ANY(@p0)");
            if (Filtre != null)
            {
                // FilterQuery receives the query built so far before SQLFilter is read; an empty
                // SQLFilter adds no condition.
                Filtre.FilterQuery(sql.ToString());
                if (Filtre.SQLFilter != "")
                    sql.Append(" AND (" + Filtre.SQLFilter + ")");
            }
            // Grouping merges the same article across lines. Ordering is by the first document
            // code, then the first line code, then the article number.
            sql.Append(" GROUP BY " + article + " ORDER BY MIN(e.code_ent), MIN(l.code_ligne), " + article);
            IDbConnection c = Pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = sql.ToString();
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "p0";
                    // The line numbers are bound as one long array for the ANY(@p0) test.
                    p.Value = Lignes.ConvertAll(l => Convert.ToInt64(l)).ToArray();
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            for (long i = 0; i < (r.IsDBNull(1) ? 0 : Convert.ToInt64(r.GetValue(1))); i++)
                                res.Add(Convert.ToString(r.GetValue(0)));
                }
            }
            finally
            {
                Pool.ReleaseConnection(c);
            }
            return res;
        }

        /// <summary>
        /// Le travail préparé de ces étiquettes sur une planche de Colonnes colonnes (0 : Colonnes de
        /// la configuration) ; null s'il n'y a aucune étiquette.
        /// </summary>
        public EditionsSpec.TravailPrepare.TravailImpressionPreparee GetTravailPrepare(DesignProgress.Traitment Source, ISqlConnectionsPool Pool, out int NbEtiquettes, out int NbIntercalaires, int Colonnes)
        {
            // The cast holds because CreatePlanche(Pool) constructs a PlancheEtiquettesFormat.
            PlancheEtiquettesFormat p = (PlancheEtiquettesFormat)CreatePlanche(Pool);
            EditionsSpec.TravailPrepare.TravailImpressionPreparee t = new EditionsSpec.TravailPrepare.TravailImpressionPreparee();
            // A zero or negative argument falls back to the configuration's Colonnes.
            t.Colonnes = Colonnes > 0 ? Colonnes : this.Colonnes;
            t.Cases = p.Cases(t.Colonnes, out NbEtiquettes, out NbIntercalaires);
            // Blank offset cells and separators alone still give null, since only article labels
            // are counted here.
            if (NbEtiquettes == 0)
                return null;
            t.Titre = p.Titre;
            return t;
        }

        /// <summary>La planche de ces étiquettes, rendues par les champs du format.</summary>
        public PlancheEtiquettes CreatePlanche(ContexteFrontEnd Contexte)
        {
            return CreatePlanche(Contexte.Pool);
        }

        public PlancheEtiquettes CreatePlanche(ISqlConnectionsPool Pool)
        {
            // Cases reads the offsets and the sort order from Configuration, not from these copied
            // values.
            PlancheEtiquettesFormat p = new PlancheEtiquettesFormat(Pool, this);
            p.Colonnes = Colonnes;
            p.DecalageLine = DecalageLine;
            p.DecalageColumn = DecalageColumn;
            p.SortingStock = SortingStock;
            return p;
        }
    }

    /// <summary>
    /// Planche dont chaque étiquette est rendue par les champs du format de sa configuration.
    /// </summary>
    public class PlancheEtiquettesFormat : PlancheEtiquettes, VReport.IVReportBuilder, LienSGBDM.Impressions.IReportPreview
    {
        /// <summary>
        /// Kept for the article reads done in Cases.
        /// </summary>
        private readonly ISqlConnectionsPool _PoolFormat;
        public readonly ConfigurationPlanche Configuration;

        public PlancheEtiquettesFormat(ISqlConnectionsPool Pool, ConfigurationPlanche Configuration)
            : base(Pool, new string[0])
        {
            _PoolFormat = Pool;
            this.Configuration = Configuration;
        }

        /// <summary>Les données d'un article que les champs nomment.</summary>
        public static Dictionary<string, string> Donnees(EtiquetteArticle a, PlancheEtiquettesOptions Options, CultureInfo Culture)
        {
            // The keys are the field names passed to Etiquette.Rendre. The price uses two decimals
            // in the given culture; for example, 12.5 gives "12,50" in French.
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["Libelle"] = a.Libelle;
            d["Code modele"] = a.Code_Modele;
            d["Taille"] = a.Taille;
            d["Prix"] = a.Prix.ToString("0.00", Culture);
            // With SuppressionCodeBarre set, the key is absent instead of empty.
            if ((Options & PlancheEtiquettesOptions.SuppressionCodeBarre) == 0)
                d["Code barre"] = a.No_Article;
            return d;
        }

        /// <summary>
        /// Les cases de la planche dans l'ordre (cases déjà utilisées vides, intercalaires et sauts
        /// compris) ; NbEtiquettes et NbIntercalaires comptent les étiquettes d'articles et les intercalaires.
        /// </summary>
        public List<string> Cases(int Colonnes, out int NbEtiquettes, out int NbIntercalaires)
        {
            // At least one column, so the modulo in the row-break loop never divides by zero.
            int nbCols = Math.Max(Colonnes, 1);
            List<string> cases = new List<string>();
            for (int i = 0; i < Configuration.DecalageLine * nbCols + Configuration.DecalageColumn; i++)
                cases.Add("");
            NbEtiquettes = NbIntercalaires = 0;
            PlancheEtiquettesOptions o = Configuration.CalculOptions;
            CultureInfo culture = Culture ?? CultureInfo.CurrentCulture;
            // It stays null until the first article, so no row break comes before the first label;
            // a separator still does.
            string modele = null;
            foreach (EtiquetteArticle a in LireArticles(_PoolFormat, Configuration.LireArticles(_PoolFormat), Configuration.SortingStock))
            {
                // SautPage pads to the end of the current row before the next model's cells. For
                // example, 4 cells on 3 columns get 2 blanks.
                if (modele != null && modele != a.Code_Modele && (o & PlancheEtiquettesOptions.SautPage) != 0)
                    while (cases.Count % nbCols != 0)
                        cases.Add("");
                // This runs after the padding, so with both options set the separator opens the
                // new row. It also fires for the first model, and is counted in NbIntercalaires,
                // not NbEtiquettes.
                if (modele != a.Code_Modele && (o & PlancheEtiquettesOptions.EtiquettesIntercalaires) != 0)
                {
                    cases.Add(("* " + a.Libelle + " " + a.Code_Modele).Trim());
                    NbIntercalaires++;
                }
                modele = a.Code_Modele;
                cases.Add(Configuration.Etiquette.Rendre(Donnees(a, o, culture)));
                NbEtiquettes++;
            }
            return cases;
        }

        public new VReport.VReport Build(CultureInfo Culture)
        {
            // Stored because Cases reads Culture to format prices.
            this.Culture = Culture ?? CultureInfo.CurrentCulture;
            // Clearing the tables keeps repeated Build calls from stacking tables.
            Tables.Clear();
            // Column headers are "1" to "n", with at least one column.
            string[] cols = new string[Math.Max(Configuration.Colonnes, 1)];
            for (int i = 0; i < cols.Length; i++)
                cols[i] = (i + 1).ToString();
            VReport.VReportTable t = AddTable(LoadResources.LoadPack.Translate(this.Culture, "Etiquettes"), cols);
            int nbEtiquettes, nbIntercalaires;
            List<string> cases = Cases(cols.Length, out nbEtiquettes, out nbIntercalaires);
            // Cells are cut into rows of cols.Length, and the last row is padded with blanks. For
            // example, 7 cells on 3 columns give 3 rows, the last with 2 blanks.
            for (int i = 0; i < cases.Count; i += cols.Length)
            {
                object[] ligne = new object[cols.Length];
                for (int j = 0; j < cols.Length; j++)
                    ligne[j] = i + j < cases.Count ? cases[i + j] : "";
                t.AddLigne(ligne);
            }
            return this;
        }

        public new System.Windows.Forms.Form CreatePreview(CultureInfo Culture)
        {
            // Each preview runs a fresh Build, which rereads the articles.
            return new VReport.VReportPreview(Build(Culture));
        }
    }
}
