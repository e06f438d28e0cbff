/*
 * Builds the cumulated transfer invoice for a period. One query sums transferred quantities per
 * receiving shop, model and price, with optional sender, receiver and filter conditions. The rows
 * come back ordered by receiving shop, and a control break starts a new table, with its own total
 * row, each time the receiver changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Filters;
using LienSGBDM;
using LoadResources;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.FactureTraCumulee
{
    /// <summary>
    /// Facture récapitulative des transferts de la période : pour chaque magasin receveur, les quantités
    /// transférées cumulées par modèle et prix (d'achat ou de vente du magasin émetteur), et leur montant.
    /// </summary>
    public class FactureTransfertCumulee : VReport.IVReportBuilder, LienSGBDM.Impressions.IReportPreview
    {
        protected ISqlConnectionsPool _Pool = SGBDM.ListeConnexions;

        public readonly IParamsValues UserParams;
        public readonly FactureTransfertCumuleeOptions Options;
        public FilterComponent Filter;

        public FactureTransfertCumulee(IParamsValues UserParam, FactureTransfertCumuleeOptions Options, FilterComponent Filter)
        {
            UserParams = UserParam;
            // Null options and a null filter are replaced by defaults, so Build can use both
            // without checks.
            this.Options = Options ?? new FactureTransfertCumuleeOptions();
            this.Filter = Filter ?? new FilterComponent();
        }

        public VReport.VReport Build(CultureInfo Culture)
        {
            VReport.VReport rep = new VReport.VReport(LoadPack.Translate(Culture, "Facture de transferts cumulés"), Culture);
            rep.Filtres.Add(new VReport.FilterShowData(LoadPack.Translate(Culture, "Période"), Options.DateDebut.ToString("d", Culture) + " - " + Options.DateFin.ToString("d", Culture)));

            // Chooses the unit price column, sale price or purchase price, taken from the transfer
            // line.
            string prix = Options.PrixVente ? "l.pvd" : "l.pad";
            string sql = "SELECT l.no_magasinc, coalesce(mc.code_magasin::text, ''), coalesce(mc.nom, ''), coalesce(mo.code_modele, ''), trim(coalesce(mo.libelle, '') || ' ' || coalesce(c.libelle, '')), "
                         + "sum(l.qt_t), coalesce(" + prix + ", 0)"
                         + " FROM ligtra AS l JOIN enttra AS e ON (e.no_enttra = l.no_enttra)"
                         + " LEFT JOIN magasin AS mc ON (mc.no_magasin = l.no_magasinc)"
                         + " LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) LEFT JOIN modele AS mo ON (mo.no_modele = c.no_modele)"
                         + " WHERE e.quarantaine = 0 AND l.quarantaine = 0 AND e.date_ent >= @p0 AND e.date_ent < @p1";
            // The end bound is the day after DateFin at midnight, with <, so transfers made at any
            // time on DateFin are included.
            List<object> valeurs = new List<object> { Options.DateDebut.Date, Options.DateFin.Date.AddDays(1) };
            // An empty shop number means no condition. Each added parameter takes the next @p
            // index.
            if (Options.NoMagasinEmetteur != "")
            {
                sql += " AND l.no_magasind = @p" + valeurs.Count;
                valeurs.Add(Convert.ToInt64(Options.NoMagasinEmetteur));
            }
            if (Options.NoMagasinReceveur != "")
            {
                sql += " AND l.no_magasinc = @p" + valeurs.Count;
                valeurs.Add(Convert.ToInt64(Options.NoMagasinReceveur));
            }
            // The filter receives the query it will extend; its condition is ANDed in parentheses.
            Filter.FilterQuery(sql);
            string where = Filter.SQLFilter;
            if (where != "")
                sql += " AND (" + where + ")";
            // The price (column 7) is part of the grouping, so one model sent at two prices gives
            // two rows. Rows are sorted by receiver code and name, so each receiver's rows arrive
            // together.
            sql += " GROUP BY 1, 2, 3, 4, 5, 7 ORDER BY 2, 3, 4, 7";

            VReport.VReportTable t = null;
            object magasin = null;
            long qte = 0;
            decimal montant = 0;
            foreach (object[] l in SQLDirectReader.Lignes(_Pool, sql, valeurs.ToArray()))
            {
                // t is null on the first row, which forces the first table even when the shop id
                // is null.
                if (t == null || !Equals(l[0], magasin))
                {
                    // Closes the previous receiver's table with its totals; on the first row t is
                    // null and nothing is written.
                    Totaliser(t, Culture, qte, montant);
                    magasin = l[0];
                    qte = 0;
                    montant = 0;
                    t = rep.AddTable(LoadPack.StringFormat(Culture, "Facture {0} {1}", l[1], l[2]).Trim(),
                                     LoadPack.Translate(Culture, "Modèle"), LoadPack.Translate(Culture, "Libellé"), LoadPack.Translate(Culture, "Quantité"),
                                     LoadPack.Translate(Culture, "Prix"), LoadPack.Translate(Culture, "Montant"));
                }
                // A null quantity counts as 0. Amounts are quantity times price, for example 4 ×
                // 12.50 = 50.00.
                long q = l[5] == null ? 0 : Convert.ToInt64(l[5]);
                decimal p = Convert.ToDecimal(l[6]);
                t.AddLigne(l[3], l[4], q, p, q * p);
                qte += q;
                montant += q * p;
            }
            // The last receiver's table is closed after the loop; if no rows came back, t is still
            // null and the report has no tables.
            Totaliser(t, Culture, qte, montant);
            return rep;
        }

        private static void Totaliser(VReport.VReportTable t, CultureInfo Culture, long Qte, decimal Montant)
        {
            // One value per column: quantity and amount are totalled, and model, label and price
            // are left empty.
            if (t != null)
                t.SetTotal(LoadPack.Translate(Culture, "Total"), null, Qte, null, Montant);
        }

        /// <summary>
        /// L'état construit, dans sa fenêtre d'aperçu.
        /// </summary>
        public System.Windows.Forms.Form CreatePreview(CultureInfo Culture)
        {
            return new VReport.VReportPreview(Build(Culture));
        }
    }
}
