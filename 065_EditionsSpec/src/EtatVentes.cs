using System;
using System.Collections.Generic;
using System.Globalization;
using Filters;
using LienSGBDM;
using RepGestionSQL;

namespace EditionsSpec
{
    /// <summary>
    /// Base des états des ventes : lectures sur les journées de ventes que retient le filtre.
    /// </summary>
    public abstract class EtatVentes : VReport.IVReportBuilder, LienSGBDM.Impressions.IReportPreview
    {
        protected ISqlConnectionsPool _Pool = SGBDM.ListeConnexions;

        public abstract VReport.VReport Build(CultureInfo Culture);

        /// <summary>
        /// L'état construit, dans sa fenêtre d'aperçu.
        /// </summary>
        public System.Windows.Forms.Form CreatePreview(CultureInfo Culture)
        {
            return new VReport.VReportPreview(Build(Culture));
        }

        /// <summary>
        /// Lignes de "SELECT Colonnes From WHERE filtre [Suite]" : le filtre reçoit la requête et y ajoute ses conditions.
        /// </summary>
        protected List<object[]> Lire(FilterComponent Filtre, string Colonnes, string From, string Suite)
        {
            string where = "";
            if (Filtre != null)
            {
                Filtre.FilterQuery(From);
                where = Filtre.SQLFilter;
            }
            string sql = "SELECT " + Colonnes + " " + From + (where != "" ? " WHERE " + where : "") + " " + (Suite ?? "");
            return SQLDirectReader.Lignes(_Pool, sql);
        }

        protected static decimal Montant(object o)
        {
            return o == null ? 0 : Convert.ToDecimal(o);
        }

        /// <summary>
        /// Journées de ventes avec leur magasin.
        /// </summary>
        protected const string FromJournees = "FROM entvte AS e JOIN magasin AS m ON (m.no_magasin = e.no_magasin)";

        /// <summary>
        /// Journées, tickets et règlements vivants.
        /// </summary>
        protected const string FromReglements = FromJournees + " JOIN ligvte AS l ON (l.no_entvte = e.no_entvte)"
                                                + " JOIN modreg AS mr ON (mr.no_ligvte = l.no_ligvte AND mr.quarantaine = 0)"
                                                + " LEFT JOIN reglement AS r ON (r.no_reglement = mr.no_reglement)";
    }
}
