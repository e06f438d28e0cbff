/*
 * Integration tests for the sales-day business object, run against a live test database through
 * BaseEssai.Sql. Each test first inserts its own currency, store, sales days, tickets and
 * payments, then drives MetierVente through a ContexteFrontEnd and checks both the object's
 * getters and the rows its save writes. The nested settings class gives CreateVente and
 * CalCulFondDeCaisse fixed sale options, so the float rule under test depends only on the two
 * flags passed to it.
 */
using System;
using System.Linq;
using evroBex;
using LienSGBDM;
using TemplateObjet;
using Xunit;

namespace Tests.Metier
{
    public class VenteMetierTests
    {
        /// <summary>A currency and a store of its own (store code from the Guid), so that each test reads only its rows.</summary>
        private static long[] MagasinEtMonnaie(string Suffixe)
        {
            // The symbol is "E" plus the suffix's first two characters, so each test's currency
            // differs from every other test's.
            long monnaie = Convert.ToInt64(BaseEssai.Sql("INSERT INTO monnaies (nom, symbole) VALUES (@p0, @p1) RETURNING no_monnaies", "euro " + Suffixe, "E" + Suffixe.Substring(0, 2)));
            // The hash is reduced modulo 100000, made non-negative and shifted by 100000, so the
            // store code always falls in 100000..199999.
            long magasin = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, no_monnaies) VALUES (@p0, @p1, @p2) RETURNING no_magasin",
                Math.Abs(Suffixe.GetHashCode() % 100000) + 100000, "mag " + Suffixe, monnaie));
            // Callers rely on this order: index 0 is the store, index 1 its currency.
            return new[] { magasin, monnaie };
        }

        private static long Journee(long Magasin, DateTime Date, int Caisse)
        {
            // Only the date part is stored, so a day written with DateTime.Today matches the day
            // lookups by date.
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte, caisse) VALUES (@p0, @p1, @p2) RETURNING no_entvte", Magasin, Date.Date, Caisse));
        }

        /// <summary>
        /// A sales day written by the test, with its float and two tickets, is loaded; a ticket is
        /// loaded with its lines, its label, a line's edit group and the day's float are changed, and
        /// the save lands in ligvte, detvte and gestioncaisse (the float adds to the one already held).
        /// </summary>
        [Fact]
        public void SalesDayLoadsWithItsTicketsAndSavesAChange()
        {
            // Eight hex characters from a fresh Guid make the names unique and let the label check
            // below match only this test's row.
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long[] mm = MagasinEtMonnaie(s);
            long entvte = Journee(mm[0], new DateTime(2026, 3, 2), 3);
            // Float 150 and remittance 20 for the store's currency, read back through the day's
            // getters below.
            BaseEssai.Sql("INSERT INTO gestioncaisse (no_entvte, no_monnaies, fondcaisse, remiseespece) VALUES (@p0, @p1, 150, 20)", entvte, mm[1]);
            // Only this ticket's key is kept; the second ticket just gives the day two tickets.
            long ticket1 = Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligvte (no_entvte, libelle, n_debit) VALUES (@p0, 'premier', 1) RETURNING no_ligvte", entvte));
            BaseEssai.Sql("INSERT INTO ligvte (no_entvte, libelle, n_debit) VALUES (@p0, 'second', 2)", entvte);
            // Flag 0x0305: edit group 3 over the line's own bits 0 and 2.
            long detail = Convert.ToInt64(BaseEssai.Sql("INSERT INTO detvte (no_ligvte, qt_vte, pv, pvt, flag) VALUES (@p0, 2, 10, 20, 773) RETURNING no_detvte", ticket1));
            BaseEssai.Sql("INSERT INTO detvte (no_ligvte, qt_vte, pv, pvt) VALUES (@p0, 1, 5, 5)", ticket1);
            // A payment row of 25 with no payment method, loaded together with the ticket.
            BaseEssai.Sql("INSERT INTO modreg (no_ligvte, rg) VALUES (@p0, 25)", ticket1);

            // The context is disposed at the end of the block; the database checks after it run
            // once the save is done.
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierVente jour = MetierVente.LoadEntVte(ctx, entvte.ToString());
                Assert.False(jour.IsCreation());
                Assert.Equal(mm[0], jour.GetEntVteNoMagasin());
                Assert.Equal(3, jour.GetEntVteCaisse());
                Assert.Equal(150m, jour.GetEntVteFondCaisse());
                Assert.Equal(20m, jour.GetEntVteRemiseEspece());

                MetierVente vente = MetierVente.LoadFromLigVte(ctx, ticket1.ToString());
                Assert.Equal("premier", vente.GetLigVteLibelle());
                // Details are sorted before comparing, so the test does not depend on their load
                // order.
                Assert.Equal(new[] { 2, 1 }, vente.GetDetVtes().Select(d => d.QT_Vte).OrderByDescending(q => q).ToArray());

                // Single throws unless exactly one detail has quantity 2, which is the flagged
                // one.
                vente.GetDetVtes().Single(d => d.QT_Vte == 2).GroupeEdit = 4;
                // Spaces and a capital letter are added on purpose: the stored label is expected
                // trimmed and in lower case.
                vente.SetLigVteLibelle("  Modifie " + s + " ");
                // This 50 is added to the 150 already stored, so the row should hold 200 rather
                // than a second row.
                vente.SetEntVteFondCaisse(50m);
                vente.Sauvegarde(ctx);
            }
            Assert.Equal("modifie " + s, BaseEssai.Sql("SELECT libelle FROM ligvte WHERE no_ligvte = @p0", ticket1));
            Assert.Equal(200m, BaseEssai.Sql("SELECT fondcaisse FROM gestioncaisse WHERE no_entvte = @p0", entvte));
            // One row shows the save updated the existing cash row instead of inserting another.
            Assert.Equal(1L, BaseEssai.Sql("SELECT count(*) FROM gestioncaisse WHERE no_entvte = @p0", entvte));
            Assert.Equal(2L, BaseEssai.Sql("SELECT count(*) FROM detvte WHERE no_ligvte = @p0", ticket1));
            // Only the edit group changes from 3 to 4 in the high byte; the low byte 0x05 stays,
            // so 0x0305 (773) becomes 0x0405 (1029).
            Assert.Equal(0x0405, BaseEssai.Sql("SELECT flag FROM detvte WHERE no_detvte = @p0", detail));
        }
            /// <summary>
        /// AutoCreateVente reopens today's day of the context's store and till; for another till it
        /// makes a new day, which the save writes with its float only (the empty cash rows that
        /// GetGestionCaisses adds for the other currencies are dropped).
        /// </summary>
        [Fact]
        public void AutoCreateVenteReopensTodaysDayOrCreatesOne()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long[] mm = MagasinEtMonnaie(s);
            // A second active currency: the new day lists a float row for each.
            BaseEssai.Sql("INSERT INTO monnaies (nom, symbole) VALUES (@p0, @p1)", "dollar " + s, "D" + s.Substring(0, 2));
            // An open day for till 1 today, which AutoCreateVente must find again.
            long existante = Journee(mm[0], DateTime.Today, 1);

            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                ctx.RepNoMagasin = mm[0].ToString();
                ctx.RepCaisse = 1;
                MetierVente jour = MetierVente.AutoCreateVente(ctx);
                Assert.False(jour.IsCreation());
                // RetourRef gives the day's key as a string, so it is compared with the inserted
                // key in that form.
                Assert.Equal(existante.ToString(), jour.RetourRef());

                // Till 2 has no day today, so the same call must build a new one.
                ctx.RepCaisse = 2;
                MetierVente nouvelle = MetierVente.AutoCreateVente(ctx);
                Assert.True(nouvelle.IsCreation());
                // At least the store's currency and the dollar each get a row, hence more than
                // one.
                Assert.True(nouvelle.GetGestionCaisses().Count > 1);
                nouvelle.SetEntVteFondCaisse(80m);
                nouvelle.Sauvegarde(ctx);
                // After the save the object holds its new key, which RetourRef returns.
                Assert.False(nouvelle.IsCreation());
                long no = long.Parse(nouvelle.RetourRef());
                Assert.Equal(2, BaseEssai.Sql("SELECT caisse FROM entvte WHERE no_entvte = @p0 AND no_magasin = @p1 AND date_vte = @p2", no, mm[0], DateTime.Today));
                // Only the row with a float survives; the empty row for the dollar is not written.
                Assert.Equal(1L, BaseEssai.Sql("SELECT count(*) FROM gestioncaisse WHERE no_entvte = @p0", no));
                // The float row is the store's own currency, mm[1].
                Assert.Equal(80m, BaseEssai.Sql("SELECT fondcaisse FROM gestioncaisse WHERE no_entvte = @p0 AND no_monnaies = @p1", no, mm[1]));
                // Setting the float once leaves a single log entry.
                Assert.Single(nouvelle.GetLogFondCaisse());
            }
        }
            /// <summary>Settings of a till that counts its float: only the sale options are read.</summary>
        private class ParamsCaisse : TemplateObjet.ParamsControl.IParamsValues
        {
            /// <summary>
            /// The only settings content: returned by GetValue for the "optionvente" key.
            /// </summary>
            private readonly TemplateObjet.ParamsControl.TypeParametre.OptionsVente _Options;

            public ParamsCaisse(bool GestionFondCaisse, bool IdentFondCaisse)
            {
                _Options = new TemplateObjet.ParamsControl.TypeParametre.OptionsVente { GestionFondCaisse = GestionFondCaisse, IdentFondCaisse = IdentFondCaisse };
            }

            /// <summary>
            /// Every other member returns a fixed default or an empty object, so the code under
            /// test sees a neutral profile.
            /// </summary>
            public System.Globalization.CultureInfo ProfilCulture { get { return System.Globalization.CultureInfo.InvariantCulture; } }
            public TemplateObjet.ParamsControl.ParamsSet Set { get { return new TemplateObjet.ParamsControl.ParamsSet(); } }
            public TemplateObjet.ParamsControl.PreParamsTheme Theme { get { return new TemplateObjet.ParamsControl.PreParamsTheme(); } }
            public TemplateObjet.ParamsControl.PreParamsComportement Comportement { get { return new TemplateObjet.ParamsControl.PreParamsComportement(); } }
            public TemplateObjet.ParamsControl.PreParamsGraphs Graphs { get { return new TemplateObjet.ParamsControl.PreParamsGraphs(); } }
            /// <summary>
            /// The local behaviour object is built around this same settings instance.
            /// </summary>
            public TemplateObjet.ParamsControl.LocalComportement LocalComportement { get { return new TemplateObjet.ParamsControl.LocalComportement(this); } }
            public string No_Profil { get { return ""; } }
            public string No_Magasin { get; set; }
            public string XmlFilter { get { return ""; } }
            public string Username { get { return ""; } }
            public IOLicence.IOLicence Licence { get { return null; } }
            public bool Drafting { get; set; }
            public DateTime ValidityDate { get { return DateTime.Now; } }
            /// <summary>
            /// Any other key gets null, so only the sale options are visible to the code under
            /// test.
            /// </summary>
            public object GetValue(string Cle) { return Cle == "optionvente" ? _Options : null; }
            public System.Drawing.Color GetColor(string Cle) { return System.Drawing.Color.Empty; }
            public string GetString(string Cle) { return ""; }
            public System.Drawing.Font GetFont(string Cle) { return null; }
            public int GetInt32(string Cle) { return 0; }
            public long GetInt64(string Cle) { return 0; }
            public decimal GetDecimal(string Cle) { return 0; }
            public bool GetBool(string Cle) { return false; }
            public DateTime GetDateTime(string Cle) { return DateTime.MinValue; }
            public void SetValue(string Cle, object Valeur) { }
            public void Sauvegarde(TemplateObjet.ParamsControl.IContexteMetier Contexte) { }
        }

        /// <summary>
        /// A new day's float comes from the till's previous day: with float management, the cash
        /// taken that day plus its float less its bank remittance (300 + 100 - 250); with a fixed
        /// float only, the previous float as it was.
        /// </summary>
        [Fact]
        public void NewDaysFloatComesFromThePreviousDay()
        {
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long[] mm = MagasinEtMonnaie(s);
            // The till's previous day, three days back, for till 4.
            long veille = Journee(mm[0], DateTime.Today.AddDays(-3), 4);
            // Previous float 100 and bank remittance 250.
            BaseEssai.Sql("INSERT INTO gestioncaisse (no_entvte, no_monnaies, fondcaisse, remiseespece) VALUES (@p0, @p1, 100, 250)", veille, mm[1]);
            // The payment type is marked as local cash, so its amounts count as cash taken.
            long especes = Convert.ToInt64(BaseEssai.Sql("INSERT INTO reglement (flag, libelle) VALUES (@p0, 'especes') RETURNING no_reglement", (int)RepCommon.ComportementReglement.EspeceLocale));
            long ticket = Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligvte (no_entvte) VALUES (@p0) RETURNING no_ligvte", veille));
            // Two cash payments, 120 and 180, for 300 taken that day.
            BaseEssai.Sql("INSERT INTO modreg (no_ligvte, no_reglement, rg) VALUES (@p0, @p1, 120), (@p0, @p1, 180)", ticket, especes);

            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                ctx.RepNoMagasin = mm[0].ToString();
                ctx.RepCaisse = 4;
                // Float management on, fixed float off.
                ctx.UserParams = new ParamsCaisse(true, false);
                MetierVente jour = MetierVente.CreateVente(ctx);
                jour.CalCulFondDeCaisse(ctx);
                // Cash 300 plus previous float 100 minus remittance 250 gives 150.
                Assert.Equal(150m, jour.GetEntVteFondCaisse());

                // Flags reversed: only the fixed float option is set.
                ctx.UserParams = new ParamsCaisse(false, true);
                MetierVente fixe = MetierVente.CreateVente(ctx);
                fixe.CalCulFondDeCaisse(ctx);
                // With a fixed float the cash and remittance are ignored and the previous 100 is
                // kept.
                Assert.Equal(100m, fixe.GetEntVteFondCaisse());
            }
        }
    }
}
