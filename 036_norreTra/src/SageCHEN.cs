/*
 * Builds the CHEN invoice header record and owns a SageCHLI child for the invoice lines. One query
 * selects both sets of columns over invoices joined to stock movements, stores, movement lines and
 * articles, ordered by invoice. Because _FieldRef is 7, Load writes "#CHEN" and the header fields
 * only when the invoice number differs from the previous row's. "#CHLI" and the line fields are
 * written for every row. The caller's Where is combined with this file's own filter.
 */
using System.Text;
using RepGestionSQL;
using RepCommon;
using LoadResources;

namespace norreTra
{
    /// <summary>
    /// Représente le fichier "CHEN"
    /// </summary>
    public class SageCHEN : SageFile
    {
        /// <summary>
        /// Fichier CHLI de le fichier CHEN
        /// </summary>
        public SageCHLI Lines = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        public SageCHEN()
            : base("CHEN")
        {
            Lines = new SageCHLI();
            // Registering the child makes _GetQuery append CHLI's columns after CHEN's, so CHLI's
            // column indices continue from where CHEN's end.
            _Childs.Add(Lines);
            // The first column of key 7 is the grouping value: keys 1 to 4 and 6 take indices 0 to
            // 4, so it is read at index 5.
            _FieldRef = 7;
            _Fields.Add(1, "1");
            _Fields.Add(2, "7");
            _Fields.Add(3, "1");
            _Fields.Add(4, "1");
            _Fields.Add(5, null);
            _Fields.Add(6, new SageDateSqlField("f.datecreation"));
            _Fields.Add(7, new SageSqlField("upper(to_hex(f.no_facture))"));
            _Fields.Add(8, new SageDateSqlField("ml.datevaleur"));
            // SageMandatorySqlField throws ArgumentException with this translated message when
            // every value read is null or empty. A whitespace-only value passes, because emptiness
            // is tested before trimming.
            _Fields.Add(9, new SageMandatorySqlField(LoadPack.Translate("Le code comptabilité du magasin émetteur n'est pas paramétré !"), "cptE.compte"));
            _Fields.Add(10, null);
            _Fields.Add(11, null);
            _Fields.Add(12, "1");
            _Fields.Add(13, "0");
            _Fields.Add(14, null);
            _Fields.Add(15, new SageMandatorySqlField(LoadPack.Translate("Le code comptabilité du magasin récepteur n'est pas paramétré !"), "cptR.compte"));
            _Fields.Add(16, null);
            _Fields.Add(17, null);
            _Fields.Add(18, "0");
            _Fields.Add(19, null);
            _Fields.Add(20, null);
            _Fields.Add(21, null);
            _Fields.Add(22, null);
            _Fields.Add(23, null);
            _Fields.Add(24, null);
            StringBuilder Request = new StringBuilder();
            // Four nested COALESCE lookups, where the first match wins. They try an account linked
            // to the model's sub-family for the store, then the same for the company. Next come an
            // account with lien 6 linked with no sub-family, for the store and then the company,
            // and finally ''. Every step requires sens 0 and quarantaine 0.
            Request.AppendFormat("COALESCE((SELECT cc1.compte FROM cpt_liencomptarfs AS lc "
                                     + "LEFT JOIN cpt_compte AS cc1 "
                                         + "ON(lc.no_cpt_compte = cc1.no_cpt_compte AND cc1.no_magasin = mag.no_magasinc AND cc1.sens = {0} AND cc1.quarantaine = 0) "
                                     + "WHERE cc1.compte IS NOT NULL AND lc.no_sous_famille = mod.no_sous_famille), ", 0);
            // Each subquery is used as a scalar value, so it must return at most one row.
            Request.AppendFormat("COALESCE((SELECT cc2.compte FROM cpt_liencomptarfs AS lc "
                                     + "LEFT JOIN cpt_compte AS cc2 "
                                         + "ON(lc.no_cpt_compte = cc2.no_cpt_compte AND cc2.no_societe = mag.no_societe AND cc2.sens = {0} AND cc2.quarantaine = 0) "
                                     + "WHERE cc2.compte IS NOT NULL AND lc.no_sous_famille = mod.no_sous_famille), ", 0);
            Request.AppendFormat("COALESCE((SELECT cc3.compte FROM cpt_compte AS cc3 "
                                               + "WHERE cc3.no_cpt_compte IN(SELECT lc2.no_cpt_compte FROM cpt_liencomptarfs AS lc2 WHERE lc2.no_sous_famille IS null) "
                                                 + "AND cc3.lien = {0} AND cc3.no_magasin = mag.no_magasinc AND cc3.sens = {1} AND cc3.quarantaine = 0), ", 6, 0);
            // This fragment closes all four COALESCE calls, so the pieces must stay in this order
            // for the parentheses to balance.
            Request.AppendFormat("COALESCE((SELECT cc4.compte FROM cpt_compte AS cc4 "
                                               + "WHERE cc4.no_cpt_compte IN(SELECT lc2.no_cpt_compte FROM cpt_liencomptarfs AS lc2 WHERE lc2.no_sous_famille IS null) "
                                                 + "AND cc4.lien = {0} AND cc4.no_societe = mag.no_societe AND cc4.sens = {1} AND cc4.quarantaine = 0), '')))) ", 6, 0);
            // Stored as a plain string, so the whole expression is a single column.
            _Fields.Add(25, Request.ToString());
            _Fields.Add(26, "1");
            _Fields.Add(27, null);
            _Fields.Add(28, null);
            _Fields.Add(29, null);
            _Fields.Add(30, null);
            _Fields.Add(31, null);
            _Fields.Add(32, null);
            _Fields.Add(33, null);
            _Fields.Add(34, null);
            _Fields.Add(35, "1");
            _Fields.Add(36, null);
            _Fields.Add(37, null);
            _Fields.Add(38, "411000");
            _Fields.Add(39, null);
            _Fields.Add(40, null);
            _Fields.Add(41, null);
            _Fields.Add(42, null);
            _Fields.Add(43, null);
            _Fields.Add(44, null);
            _Fields.Add(45, null);
            _Fields.Add(46, null);
            _Fields.Add(47, null);
            _Fields.Add(48, null);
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
            // Keys 64 to 67 complete the record, so the output has 67 lines.
            _Fields.Add(64, null);
            _Fields.Add(65, null);
            _Fields.Add(66, null);
            _Fields.Add(67, null);
        }

        /// <summary>
        /// Retourne la partie FROM de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected override string _GetFrom()
        {
            StringBuilder Request = new StringBuilder();
            // Invoices reach their articles through mvtmagasinfacture, mvtmagasin, mvtlig and
            // mvtdet, giving one row per movement detail. cptE and cptR are the emitting and
            // receiving stores' accounts with lien 0.
            Request.Append("FROM facture AS f LEFT JOIN mvtmagasinfacture AS mmf ON (f.no_facture = mmf.no_facture) LEFT JOIN mvtmagasin AS mm ON (mmf.no_mvtmagasin = mm.no_mvtmagasin) ");
            Request.Append("LEFT JOIN _view_magasinc AS mag ON (mm.no_magasin = mag.no_magasinc) LEFT JOIN _view_magasind AS mag2 ON (mm.no_magasinlien = mag2.no_magasind) ");
            Request.Append("LEFT JOIN mvtlig AS ml ON (mm.no_mvtmagasin = ml.no_mvtmagasin) LEFT JOIN mvtdet AS md ON (ml.no_mvtlig = md.no_mvtlig) ");
            Request.Append("LEFT JOIN article AS a ON (md.no_article = a.no_article) LEFT JOIN critmod AS c ON (a.no_critmod = c.no_critmod) LEFT JOIN modele AS mod ON (c.no_modele = mod.no_modele) ");
            Request.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
            Request.Append("LEFT JOIN cpt_compte AS cptE ON (mm.no_magasin = cptE.no_magasin AND cptE.lien = 0) ");
            Request.Append("LEFT JOIN cpt_compte AS cptR ON (mm.no_magasinlien = cptR.no_magasin AND cptR.lien = 0) ");
            return Request.ToString();
        }

        /// <summary>
        /// Retourne la partie ORDER BY de la requête
        /// </summary>
        /// <returns>Requête incomplète</returns>
        protected override string _GetOrderBy()
        {
            // Ordering by invoice keeps each invoice's rows adjacent. Load only compares each row
            // with the previous one, so without this an invoice's header would be written again
            // wherever its rows were split.
            return "f.no_facture";
        }

        protected override string _GetWhere()
        {
            // The cptE and cptR quarantaine tests also drop rows where either LEFT JOIN found no
            // account, since comparing null to 0 is not true.
            string OwnWhere = "f.quarantaine = 0 AND cptE.quarantaine = 0 AND cptR.quarantaine = 0 AND (f.no_magasin IS NOT NULL OR f.no_societe IS NOT NULL)";
            if (Where == "") return OwnWhere; else return Where + " AND " + OwnWhere;
        }

        /// <summary>
        /// A FROM clause using the aliases f, mag and mag2; unlike _GetFrom, it joins the stores
        /// straight from the invoice's no_magasin and no_magasine.
        /// </summary>
        public static string FilterQuery = "FROM facture AS f LEFT JOIN _view_magasinc AS mag ON (f.no_magasin = mag.no_magasinc) LEFT JOIN _view_magasind AS mag2 ON (f.no_magasine = mag2.no_magasind)";

    }
}
