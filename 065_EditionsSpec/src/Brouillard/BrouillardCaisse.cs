/*
 * Builds the cash-register draft report from the sales days that the filter keeps. It always
 * produces a payments table grouped by day, shop and payment type, with an extra caisse level when
 * Bdd_Caisse is set. The options flags can add up to three more tables: the customer on each
 * debit, the totals per seller and a single-row Z summary. Every table is read through the
 * inherited Lire over FromReglements or FromJournees, so each one gets the same filter conditions.
 */
using System.Collections.Generic;
using System.Globalization;
using Filters;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Brouillard
{
    /// <summary>
    /// Brouillard de caisse : les règlements des journées retenues par jour et magasin (et par caisse
    /// avec Bdd_Caisse), avec en option le client de chaque débit, les totaux par vendeur et le récapitulatif Z.
    /// </summary>
    public class BrouillardCaisse : EtatVentes
    {
        private readonly IParamsValues _Params;

        /// <summary>
        /// Combination of flags that chooses the optional tables and the per-caisse grouping; it
        /// must be set before Build is called.
        /// </summary>
        public CronArgsBrouillard.BrouillardOptions BrouillardOptions;

        public FilterComponent Filters;

        public BrouillardCaisse(IParamsValues Params)
        {
            _Params = Params;
        }

        /// <summary>
        /// True only when every bit of o is set. For example, with Bdd_Caisse|DetailVendeur,
        /// Option(Bdd_Caisse) is true and Option(HasZA4) is false.
        /// </summary>
        private bool Option(CronArgsBrouillard.BrouillardOptions o)
        {
            return (BrouillardOptions & o) == o;
        }

        public override VReport.VReport Build(CultureInfo Culture)
        {
            VReport.VReport rep = new VReport.VReport(LoadPack.Translate(Culture, "Brouillard de caisse"), Culture);
            bool parCaisse = Option(CronArgsBrouillard.BrouillardOptions.Bdd_Caisse);

            // One string serves as the SELECT columns, the GROUP BY and the ORDER BY, so those
            // three always match. Adding caisse moves the payment label from l[3] to l[4] and the
            // count and sum one place to the right.
            string groupe = "e.date_vte::date, m.code_magasin, m.nom" + (parCaisse ? ", e.caisse" : "") + ", r.libelle";
            VReport.VReportTable t = parCaisse
                ? rep.AddTable(LoadPack.Translate(Culture, "Règlements"), LoadPack.Translate(Culture, "Date"), LoadPack.Translate(Culture, "Magasin"), LoadPack.Translate(Culture, "Caisse"), LoadPack.Translate(Culture, "Règlement"), LoadPack.Translate(Culture, "Nombre"), LoadPack.Translate(Culture, "Montant"))
                : rep.AddTable(LoadPack.Translate(Culture, "Règlements"), LoadPack.Translate(Culture, "Date"), LoadPack.Translate(Culture, "Magasin"), LoadPack.Translate(Culture, "Règlement"), LoadPack.Translate(Culture, "Nombre"), LoadPack.Translate(Culture, "Montant"));
            decimal total = 0;
            // With caisse, a row is date, code, name, caisse, label, count, sum (7 values);
            // without it, the row has 6 values. count(*) counts payment rows, not tickets.
            foreach (object[] l in Lire(Filters, groupe + ", count(*), sum(mr.rg)", FromReglements, "GROUP BY " + groupe + " ORDER BY " + groupe))
            {
                // The shop code and the shop name are shown together in a single column.
                string mag = l[1] + " " + l[2];
                if (parCaisse)
                    t.AddLigne(l[0], mag, l[3], l[4], l[5], Montant(l[6]));
                else
                    t.AddLigne(l[0], mag, l[3], l[4], Montant(l[5]));
                // The amount is always the last column, so l[l.Length - 1] reads l[6] or l[5] for
                // either layout.
                total += Montant(l[l.Length - 1]);
            }
            // The total row needs one value per column: nulls for the columns that are not summed,
            // then the amount.
            if (parCaisse)
                t.SetTotal(LoadPack.Translate(Culture, "Total"), null, null, null, null, total);
            else
                t.SetTotal(LoadPack.Translate(Culture, "Total"), null, null, null, total);

            if (Option(CronArgsBrouillard.BrouillardOptions.Bdd_CodeClient))
            {
                VReport.VReportTable c = rep.AddTable(LoadPack.Translate(Culture, "Clients"), LoadPack.Translate(Culture, "Date"), LoadPack.Translate(Culture, "Caisse"), LoadPack.Translate(Culture, "Débit"), LoadPack.Translate(Culture, "Client"), LoadPack.Translate(Culture, "Montant"));
                // Debits whose card or member is missing still appear, with an empty customer
                // ident, because the joins are LEFT and the ident is coalesced to ''.
                foreach (object[] l in Lire(Filters, "e.date_vte::date, e.caisse, l.n_debit, coalesce(me.ident, ''), sum(mr.rg)",
                                            FromReglements + " LEFT JOIN carte AS ca ON (ca.no_carte = l.no_carte) LEFT JOIN membre AS me ON (me.no_membre = ca.no_membre)",
                                            "GROUP BY e.date_vte::date, e.caisse, l.n_debit, me.ident ORDER BY 1, 2, 3"))
                    c.AddLigne(l[0], l[1], l[2], l[3], Montant(l[4]));
            }

            if (Option(CronArgsBrouillard.BrouillardOptions.DetailVendeur))
            {
                VReport.VReportTable v = rep.AddTable(LoadPack.Translate(Culture, "Vendeurs"), LoadPack.Translate(Culture, "Vendeur"), LoadPack.Translate(Culture, "Tickets"), LoadPack.Translate(Culture, "Montant"));
                // Payments with no seller are grouped under an empty name. Tickets are counted as
                // distinct no_ligvte, because a ticket with several payment rows must count once.
                foreach (object[] l in Lire(Filters, "coalesce(ve.nom, ''), count(DISTINCT l.no_ligvte), sum(mr.rg)",
                                            FromReglements + " LEFT JOIN vendeur AS ve ON (ve.no_vendeur = l.no_vendeur)",
                                            "GROUP BY ve.nom ORDER BY ve.nom"))
                    v.AddLigne(l[0], l[1], Montant(l[2]));
            }

            if (Option(CronArgsBrouillard.BrouillardOptions.HasZA4))
            {
                VReport.VReportTable z = rep.AddTable(LoadPack.Translate(Culture, "Z"), LoadPack.Translate(Culture, "Tickets"), LoadPack.Translate(Culture, "Articles"), LoadPack.Translate(Culture, "Chiffre d'affaires"));
                // The query has no GROUP BY, so it returns exactly one row for the whole filtered
                // period. Detail lines in quarantine are excluded in the join, not in the WHERE
                // clause, so tickets without any kept detail still count.
                foreach (object[] l in Lire(Filters, "count(DISTINCT l.no_ligvte), coalesce(sum(d.qt_vte), 0), coalesce(sum(d.pvt), 0)",
                                            FromJournees + " JOIN ligvte AS l ON (l.no_entvte = e.no_entvte) LEFT JOIN detvte AS d ON (d.no_ligvte = l.no_ligvte AND d.quarantaine = 0)", ""))
                    z.AddLigne(System.Convert.ToInt64(l[0]), System.Convert.ToInt64(l[1]), Montant(l[2]));
            }
            return rep;
        }
    }
}
