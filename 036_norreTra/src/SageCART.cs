/*
 * Describes the CART record, one article per row, drawn from article and its joined model,
 * category, level, sub-family and size tables. The SageFile base turns the numbered _Fields
 * entries into the SELECT list. For each row it writes "#CART" and then one line per key, with an
 * empty line for each null key. SetDesignation can swap the designation columns before Load builds
 * the query. There is no reference field and no child, so every row becomes its own record.
 */
using System.Text;
using System.Collections.Generic;
using LoadResources;

namespace norreTra
{
    /// <summary>
    /// Représente le fichier "CART"
    /// </summary>
    public class SageCART : SageFile
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public SageCART() : base("CART")
        {
            // Upper-cased hex form of the article number; as a single column, its trimmed read
            // value is the whole line.
            _Fields.Add(1, new SageSqlField("upper(to_hex(a.no_article))"));
            // Three columns are read as separate values, trimmed, and joined by single spaces,
            // with nulls skipped; the result is then cut to 69 characters. For example, "Pull",
            // "Col V" and "XL" give "Pull Col V XL".
            _Fields.Add(2, new SageSqlField("c.libelle", "mod.libelle", "lt.libelle") { MaxLength = 69 });
            _Fields.Add(3, new SageSqlField("upper(sf.code_rfs)"));
            _Fields.Add(4, null);
            _Fields.Add(5, null);
            _Fields.Add(6, null);
            _Fields.Add(7, null);
            _Fields.Add(8, null);
            _Fields.Add(9, null);
            // Plain strings go into the SELECT list as SQL expressions, so this selects the
            // literal 1 and writes its read-back value.
            _Fields.Add(10, "1");
            _Fields.Add(11, new SageSqlField("a.pa"));
            _Fields.Add(12, null);
            _Fields.Add(13, null);
            _Fields.Add(14, null);
            _Fields.Add(15, null);
            _Fields.Add(16, null);
            _Fields.Add(17, null);
            _Fields.Add(18, "0");
            _Fields.Add(19, null);
            _Fields.Add(20, null);
            _Fields.Add(21, null);
            _Fields.Add(22, null);
            _Fields.Add(23, null);
            _Fields.Add(24, null);
            _Fields.Add(25, null);
            _Fields.Add(26, null);
            _Fields.Add(27, null);
            _Fields.Add(28, null);
            _Fields.Add(29, null);
            _Fields.Add(30, null);
            _Fields.Add(31, null);
            _Fields.Add(32, null);
            _Fields.Add(33, null);
            _Fields.Add(34, null);
            _Fields.Add(35, null);
            _Fields.Add(36, null);
            _Fields.Add(37, null);
            _Fields.Add(38, null);
            _Fields.Add(39, null);
            _Fields.Add(40, null);
            _Fields.Add(41, null);
            _Fields.Add(42, null);
            _Fields.Add(43, null);
            _Fields.Add(44, null);
            _Fields.Add(45, null);
            _Fields.Add(46, null);
            // Both keys read a.t_lastmodif; SageDateSqlField keeps the date part and writes it as
            // six ddMMyy digits.
            _Fields.Add(47, new SageDateSqlField("a.t_lastmodif"));
            _Fields.Add(48, new SageDateSqlField("a.t_lastmodif"));
            _Fields.Add(49, null);
            _Fields.Add(50, null);
            _Fields.Add(51, null);
            _Fields.Add(52, null);
            _Fields.Add(53, null);
            _Fields.Add(54, null);
            _Fields.Add(55, null);
            _Fields.Add(56, null);
            _Fields.Add(57, null);
            _Fields.Add(58, null);
            _Fields.Add(59, null);
            _Fields.Add(60, null);
            _Fields.Add(61, null);
            _Fields.Add(62, null);
            _Fields.Add(63, null);
            // Last key, so each CART record is its header line plus 64 lines.
            _Fields.Add(64, "0");
        }

        /// <summary>
        /// Met en place les champs pour les désignations articles
        /// </summary>
        /// <param name="Design">Désignations articles à prendre en compte</param>
        public void SetDesignation(SageArtDesign[] Design)
        {
            List<string> Fields = new List<string>();

            // Contenu des désignations
            foreach (SageArtDesign Element in Design)
            {
                // Each enum value adds its attribute's columns in order; a value without
                // SageArtDesignAttribute makes ReturnAttribute return null, and the next line then
                // throws.
                SageArtDesignAttribute Attr = SageArtDesignAttribute.ReturnAttribute(Element);
                Fields.AddRange(Attr.SQLFieldToSort);
            }

            // Replaces key 2 for the next query, so it must be called before Load. An empty array
            // leaves key 2 without a column and writes an empty line, because _GetFields removes
            // the separator it had just appended.
            _Fields[2] = new SageSqlField(Fields.ToArray()) { MaxLength = 69 };
        }

        /// <summary>
        /// Retourne la partie FROM de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected override string _GetFrom()
        {
            StringBuilder Request = new StringBuilder();
            // Every join is a LEFT JOIN, so an article with no matching model, category or size
            // still yields a row; its null columns are skipped by WriteField.
            Request.Append("FROM article AS a LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) LEFT JOIN modele AS mod ON (c.no_modele = mod.no_modele) ");
            Request.Append("LEFT JOIN marque AS mar ON (mod.no_marque = mar.no_marque) ");
            Request.Append("LEFT JOIN categorie1 AS cat1 ON (mod.no_categorie1 = cat1.no_categorie1) LEFT JOIN categorie2 AS cat2 ON (mod.no_categorie2 = cat2.no_categorie2) ");
            Request.Append("LEFT JOIN categorie3 AS cat3 ON (mod.no_categorie3 = cat3.no_categorie3) LEFT JOIN categorie4 AS cat4 ON (mod.no_categorie4 = cat4.no_categorie4) ");
            Request.Append("LEFT JOIN niveau1 AS niv1 ON (c.no_niveau1 = niv1.no_niveau1) LEFT JOIN niveau2 AS niv2 ON (c.no_niveau2 = niv2.no_niveau2) ");
            Request.Append("LEFT JOIN niveau3 AS niv3 ON (c.no_niveau3 = niv3.no_niveau3) LEFT JOIN niveau4 AS niv4 ON (c.no_niveau4 = niv4.no_niveau4) ");
            Request.Append("LEFT JOIN sous_famille AS sf ON (mod.no_sous_famille = sf.no_sous_famille) ");
            Request.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
            return Request.ToString();
        }

        /// <summary>
        /// Retourne la partie ORDER BY de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected override string _GetOrderBy()
        {
            // An empty string makes _GetQuery omit ORDER BY.
            return "";
        }
    }
}
