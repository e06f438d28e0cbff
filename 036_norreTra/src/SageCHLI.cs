/*
 * Describes the CHLI line record, written after a SageCHEN header for every row of that header's
 * query. It has no query of its own. SageCHEN registers it as a child, so these expressions are
 * appended to the header's SELECT and rely on aliases defined in SageCHEN's FROM: md, a, c, mod,
 * lt, mag, mm and cptR. Each row gives one movement detail line of the invoice.
 */
using System.Text;
using System.Collections.Generic;
using RepGestionSQL;
using RepCommon;
using LoadResources;

namespace norreTra
{
    /// <summary>
    /// Représente le fichier "CHLI"
    /// </summary>
    public class SageCHLI : SageFile
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public SageCHLI()
            : base("CHLI")
        {
            // The movement detail number; as a plain string, its read value is written as is.
            _Fields.Add(1, "md.no_mvtdet");
            _Fields.Add(2, "to_hex(a.no_article)");
            // Same designation columns as in SageCART, joined with spaces and cut to 69
            // characters.
            _Fields.Add(3, new SageSqlField("c.libelle", "mod.libelle", "lt.libelle") { MaxLength = 69 });
            _Fields.Add(4, null);
            _Fields.Add(5, null);
            _Fields.Add(6, null);
            _Fields.Add(7, null);
            _Fields.Add(8, null);
            _Fields.Add(9, null);
            _Fields.Add(10, null);
            _Fields.Add(11, "0");
            _Fields.Add(12, null);
            _Fields.Add(13, null);
            // Keys 14 and 15 each select md.qt_mvt as their own column, so the same quantity is
            // written on two lines.
            _Fields.Add(14, "md.qt_mvt");
            _Fields.Add(15, "md.qt_mvt");
            _Fields.Add(16, null);
            _Fields.Add(17, null);
            _Fields.Add(18, null);
            _Fields.Add(19, null);
            _Fields.Add(20, "0");
            _Fields.Add(21, "md.pvht");
            _Fields.Add(22, null);
            _Fields.Add(23, null);
            _Fields.Add(24, "0");
            _Fields.Add(25, null);
            _Fields.Add(26, null);
            _Fields.Add(27, null);
            _Fields.Add(28, null);
            StringBuilder Request = new StringBuilder();
            // Same four-step account lookup as SageCHEN's key 25, evaluated for this row's model
            // and store.
            Request.AppendFormat("COALESCE((SELECT cc1.compte FROM cpt_liencomptarfs AS lc "
                                     + "LEFT JOIN cpt_compte AS cc1 "
                                         + "ON(lc.no_cpt_compte = cc1.no_cpt_compte AND cc1.no_magasin = mag.no_magasinc AND cc1.sens = {0} AND cc1.quarantaine = 0) "
                                     + "WHERE cc1.compte IS NOT NULL AND lc.no_sous_famille = mod.no_sous_famille), ", 0);
            Request.AppendFormat("COALESCE((SELECT cc2.compte FROM cpt_liencomptarfs AS lc "
                                     + "LEFT JOIN cpt_compte AS cc2 "
                                         + "ON(lc.no_cpt_compte = cc2.no_cpt_compte AND cc2.no_societe = mag.no_societe AND cc2.sens = {0} AND cc2.quarantaine = 0) "
                                     + "WHERE cc2.compte IS NOT NULL AND lc.no_sous_famille = mod.no_sous_famille), ", 0);
            Request.AppendFormat("COALESCE((SELECT cc3.compte FROM cpt_compte AS cc3 "
                                               + "WHERE cc3.no_cpt_compte IN(SELECT lc2.no_cpt_compte FROM cpt_liencomptarfs AS lc2 WHERE lc2.no_sous_famille IS null) "
                                                 + "AND cc3.lien = {0} AND cc3.no_magasin = mag.no_magasinc AND cc3.sens = {1} AND cc3.quarantaine = 0), ", 6, 0);
            Request.AppendFormat("COALESCE((SELECT cc4.compte FROM cpt_compte AS cc4 "
                                               + "WHERE cc4.no_cpt_compte IN(SELECT lc2.no_cpt_compte FROM cpt_liencomptarfs AS lc2 WHERE lc2.no_sous_famille IS null) "
                                                 + "AND cc4.lien = {0} AND cc4.no_societe = mag.no_societe AND cc4.sens = {1} AND cc4.quarantaine = 0), '')))) ", 6, 0);
            _Fields.Add(29, Request.ToString());
            _Fields.Add(30, "1");
            _Fields.Add(31, null);
            _Fields.Add(32, "0");
            // Turns md.t_taxe1 into a percentage; for example, 1.2 gives (1.2 - 1) * 100 = 20.
            _Fields.Add(33, "(md.t_taxe1 - 1) * 100");
            _Fields.Add(34, "0");
            _Fields.Add(35, "0");
            _Fields.Add(36, null);
            _Fields.Add(37, null);
            _Fields.Add(38, null);
            _Fields.Add(39, null);
            _Fields.Add(40, null);
            _Fields.Add(41, null);
            // Receiving store's account, taken from the cptR join in SageCHEN's FROM.
            _Fields.Add(42, "cptR.compte");
            _Fields.Add(43, null);
            _Fields.Add(44, null);
            _Fields.Add(45, "0");
            _Fields.Add(46, "0");
            _Fields.Add(47, null);
            _Fields.Add(48, null);
            _Fields.Add(49, null);
            _Fields.Add(50, null);
            _Fields.Add(51, null);
            _Fields.Add(52, null);
            // Date part of the movement's value date, written as ddMMyy.
            _Fields.Add(53, new SageDateSqlField("mm.datevaleur"));
            _Fields.Add(54, null);
            // Last key, so each CHLI record is its header line plus 55 lines.
            _Fields.Add(55, null);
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
                // A value without SageArtDesignAttribute makes ReturnAttribute return null, and
                // the next line then throws.
                SageArtDesignAttribute Attr = SageArtDesignAttribute.ReturnAttribute(Element);
                Fields.AddRange(Attr.SQLFieldToSort);
            }

            // Unlike the constructor's entry, this one sets no MaxLength, so the joined
            // designation is written untruncated. It must run before Load builds the query.
            _Fields[3] = new SageSqlField(Fields.ToArray());
        }

        /// <summary>
        /// Retourne la partie FROM de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected override string _GetFrom()
        {
            // Left empty because a child's columns are read through the parent's FROM; _GetQuery
            // never asks a child for its FROM, WHERE or ORDER BY.
            return "";
        }

        /// <summary>
        /// Retourne la partie ORDER BY de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected override string _GetOrderBy()
        {
            return "";
        }
    }
}
