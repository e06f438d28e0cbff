using System;
using System.Collections.Generic;
using System.Globalization;
using EditionsSpec.Brouillard;
using EditionsSpec.FeuilleJournee;
using Filters;
using LienSGBDM;
using RepGestionBase.Utilitaire.TacheCron;
using Xunit;

namespace Tests.Impression
{
    /// <summary>
    /// The till's reports (EditionsSpec, rendered by VReport): the cash journal and the daily sheet
    /// of the sales days a filter keeps.
    /// </summary>
    public class EtatsVentesTests
    {
        private static string Ligne(string table, string colonnes, params object[] valeurs)
        {
            string[] p = new string[valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToString(BaseEssai.Sql("INSERT INTO " + table + " (" + colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + table, valeurs));
        }

        /// <summary>
        /// A shop with two tills on one day: till 1 sells twice (cash and card), till 2 once;
        /// till 1 has a float and a blind deposit.
        /// </summary>
        private static string Journee(DateTime Jour, out string Especes)
        {
            string mag = Ligne("magasin", "nom, code_magasin", "Etats-" + Guid.NewGuid().ToString("N").Substring(0, 6), 31);
            string e1 = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), Jour, 1);
            string e2 = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), Jour, 2);
            Especes = Ligne("reglement", "libelle", "Especes");
            string cb = Ligne("reglement", "libelle", "Carte");
            foreach (object[] v in new[] { new object[] { e1, 1L, 40m, Especes }, new object[] { e1, 2L, 15m, cb }, new object[] { e2, 1L, 7m, Especes } })
            {
                string l = Ligne("ligvte", "no_entvte, n_debit", long.Parse((string)v[0]), v[1]);
                BaseEssai.Sql("INSERT INTO detvte (no_ligvte, qt_vte, pvt) VALUES (@p0, 1, @p1)", long.Parse(l), v[2]);
                BaseEssai.Sql("INSERT INTO modreg (no_ligvte, no_reglement, rg) VALUES (@p0, @p1, @p2)", long.Parse(l), long.Parse((string)v[3]), v[2]);
            }
            BaseEssai.Sql("INSERT INTO gestioncaisse (no_entvte, fondcaisse, remiseespece) VALUES (@p0, 100, 30)", long.Parse(e1));
            BaseEssai.Sql("INSERT INTO remiseaveugle (no_entvte, no_reglement, montant) VALUES (@p0, @p1, 35)", long.Parse(e1), long.Parse(Especes));
            return mag;
        }

        /// <summary>
        /// The cash journal of one till: payment totals per type, the Z summary, nothing of the other till.
        /// </summary>
        [Fact]
        public void CashJournalTotalsThePaymentsOfTheTillsTheFilterKeeps()
        {
            DateTime jour = new DateTime(2024, 10, 7);
            string especes;
            string mag = Journee(jour, out especes);
            BrouillardCaisse b = new BrouillardCaisse(null);
            b.BrouillardOptions = CronArgsBrouillard.BrouillardOptions.HasZA4;
            b.Filters = new FilterEntVte(SGBDM.ListeConnexions, null, jour, jour, false, 1, 1, new List<string> { mag });

            VReport.VReport r = b.Build(CultureInfo.InvariantCulture);

            VReport.VReportTable reg = r["Règlements"];
            Assert.Equal(new[] { "10/07/2024", "31 " + Champ(mag), "Carte", "1", "15.00" }, reg.Lignes[0]);
            Assert.Equal(new[] { "10/07/2024", "31 " + Champ(mag), "Especes", "1", "40.00" }, reg.Lignes[1]);
            Assert.Equal(2, reg.Lignes.Count);
            Assert.Equal("55.00", reg.Total[4]);
            Assert.Equal(new[] { "2", "2", "55.00" }, Assert.Single(r["Z"].Lignes));
            Assert.Contains("Brouillard de caisse", r.ToText());
        }

        /// <summary>
        /// The daily sheet of both tills: tickets, articles, turnover, float and cash deposit per
        /// day and till, then the blind deposits.
        /// </summary>
        [Fact]
        public void DailySheetShowsEachTillDayAndItsDeposits()
        {
            DateTime jour = new DateTime(2024, 10, 8);
            string especes;
            string mag = Journee(jour, out especes);
            FeuilleJournee f = new FeuilleJournee(null);
            f.Filter = new FilterEntVte(SGBDM.ListeConnexions, null, jour, jour, true, 0, 0, new List<string> { mag });

            VReport.VReport r = f.Build(CultureInfo.InvariantCulture);

            VReport.VReportTable j = r["Journées"];
            Assert.Equal(new[] { "10/08/2024", "31 " + Champ(mag), "1", "2", "2", "55.00", "100.00", "30.00" }, j.Lignes[0]);
            Assert.Equal(new[] { "10/08/2024", "31 " + Champ(mag), "2", "1", "1", "7.00", "0.00", "0.00" }, j.Lignes[1]);
            Assert.Equal("62.00", j.Total[5]);
            Assert.Equal(new[] { "10/08/2024", "1", "Especes", "35.00" }, Assert.Single(r["Remises en banque"].Lignes));
        }

        private static string Champ(string mag)
        {
            return Convert.ToString(BaseEssai.Sql("SELECT nom FROM magasin WHERE no_magasin = @p0", long.Parse(mag)));
        }
    }
}
