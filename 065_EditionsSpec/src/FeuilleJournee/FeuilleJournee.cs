/*
 * Builds the daily sheet for the sales days the filter keeps. The first table gives one row per
 * day and caisse, with ticket count, articles sold, turnover, cash float and cash deposit,
 * computed by correlated subqueries; its total row sums the turnover only. The second table lists
 * blind bank deposits, summed per day, caisse and payment type.
 */
using System.Globalization;
using Filters;
using LienSGBDM;
using LoadResources;

namespace EditionsSpec.FeuilleJournee
{
    /// <summary>
    /// Feuille de journée : pour chaque journée de ventes retenue, ses tickets, articles, chiffre
    /// d'affaires, fond de caisse et remise espèces, puis ses remises en banque par règlement.
    /// </summary>
    public class FeuilleJournee : EtatVentes
    {
        private readonly ContexteFrontEnd _Contexte;

        /// <summary>
        /// A null filter means no WHERE clause, so every sales day is read.
        /// </summary>
        public FilterComponent Filter;

        public FeuilleJournee(ContexteFrontEnd Contexte)
        {
            _Contexte = Contexte;
        }

        public override VReport.VReport Build(CultureInfo Culture)
        {
            VReport.VReport rep = new VReport.VReport(LoadPack.Translate(Culture, "Feuille de journée"), Culture);

            VReport.VReportTable j = rep.AddTable(LoadPack.Translate(Culture, "Journées"), LoadPack.Translate(Culture, "Date"), LoadPack.Translate(Culture, "Magasin"), LoadPack.Translate(Culture, "Caisse"),
                                                  LoadPack.Translate(Culture, "Tickets"), LoadPack.Translate(Culture, "Articles"), LoadPack.Translate(Culture, "Chiffre d'affaires"),
                                                  LoadPack.Translate(Culture, "Fond de caisse"), LoadPack.Translate(Culture, "Remise espèces"));
            decimal ca = 0;
            // Each value is a subquery on the same sales day. Tickets are counted over all ligvte
            // rows, while articles and turnover only sum detail lines not in quarantine; coalesce
            // turns days without rows into 0.
            foreach (object[] l in Lire(Filter, "e.date_vte::date, m.code_magasin, m.nom, e.caisse, "
                                        + "(SELECT count(*) FROM ligvte AS l WHERE l.no_entvte = e.no_entvte), "
                                        + "(SELECT coalesce(sum(d.qt_vte), 0) FROM ligvte AS l JOIN detvte AS d ON (d.no_ligvte = l.no_ligvte AND d.quarantaine = 0) WHERE l.no_entvte = e.no_entvte), "
                                        + "(SELECT coalesce(sum(d.pvt), 0) FROM ligvte AS l JOIN detvte AS d ON (d.no_ligvte = l.no_ligvte AND d.quarantaine = 0) WHERE l.no_entvte = e.no_entvte), "
                                        + "(SELECT coalesce(sum(g.fondcaisse), 0) FROM gestioncaisse AS g WHERE g.no_entvte = e.no_entvte), "
                                        + "(SELECT coalesce(sum(g.remiseespece), 0) FROM gestioncaisse AS g WHERE g.no_entvte = e.no_entvte)",
                                        FromJournees, "ORDER BY e.date_vte, m.code_magasin, e.caisse"))
            {
                // Caisse, tickets and articles are converted to integers, and the amounts go
                // through Montant, which turns null into 0.
                j.AddLigne(l[0], l[1] + " " + l[2], System.Convert.ToInt64(l[3]), System.Convert.ToInt64(l[4]), System.Convert.ToInt64(l[5]), Montant(l[6]), Montant(l[7]), Montant(l[8]));
                ca += Montant(l[6]);
            }
            // Only the turnover column is totalled; the float and the deposits stay empty.
            j.SetTotal(LoadPack.Translate(Culture, "Total"), null, null, null, null, ca, null, null);

            VReport.VReportTable b = rep.AddTable(LoadPack.Translate(Culture, "Remises en banque"), LoadPack.Translate(Culture, "Date"), LoadPack.Translate(Culture, "Caisse"), LoadPack.Translate(Culture, "Règlement"), LoadPack.Translate(Culture, "Montant"));
            // Deposits without a known payment type are grouped under a null label, because the
            // reglement join is LEFT.
            foreach (object[] l in Lire(Filter, "e.date_vte::date, e.caisse, r.libelle, sum(a.montant)",
                                        FromJournees + " JOIN remiseaveugle AS a ON (a.no_entvte = e.no_entvte) LEFT JOIN reglement AS r ON (r.no_reglement = a.no_reglement)",
                                        "GROUP BY e.date_vte::date, e.caisse, r.libelle ORDER BY 1, 2, 3"))
                b.AddLigne(l[0], System.Convert.ToInt64(l[1]), l[2], Montant(l[3]));
            return rep;
        }
    }
}
