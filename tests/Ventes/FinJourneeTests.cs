/*
 * Tests the end of a sales day and its bank deposits, checking both the database and what the
 * printer receives. Each test instance sends the ticket, journal tape and drawer ports to files in
 * its own temporary folder, and Dispose puts the previous print options back. Each test inserts
 * its rows through Ligne and drives RemiseBanque, RBAvengle or FinJournee on them. It then reads
 * the rows back with BaseEssai.Sql and the printed bytes with Fichier. The constructor must run
 * before any printing, because the redirected options are only swapped in there.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using quaveZa;
using Tests.Screens;
using System.Reflection;
using System.Text;
using ImpressionDirect;
using RepGestionBase.Utilitaire.MessageLog;
using Ventes;
using Ventes.GestionVente;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// End of day and bank deposit of a sales day (045 GestionVente): what lands in the database and on the journal tape.
    /// </summary>
    public class FinJourneeTests : IDisposable
    {
        /// <summary>
        /// A fresh folder name per instance ("a8-" plus 32 hex digits). Dispose deletes the folder
        /// only if it exists, so a test that prints nothing leaves nothing to clean.
        /// </summary>
        private readonly string _Dossier = Path.Combine(Path.GetTempPath(), "a8-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The print options that were in force before this instance replaced them; Dispose
        /// restores them.
        /// </summary>
        private readonly OptionsIDirect _Avant;

        /// <summary>
        /// Runs VenteTests' static constructor first; the runtime runs a static constructor at most
        /// once, so repeating the call is harmless.
        /// </summary>
        public FinJourneeTests()
        {
            // The user's settings as the till tests set them (VenteTests' static constructor).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
            _Avant = ParamIDirect.OptionIDirect;
            OptionsIDirect o = new OptionsIDirect();
            o.PortTicket.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortBand.SetFichier(Path.Combine(_Dossier, "bande.prn"));
            // The drawer port writes into the same file as the ticket, so the drawer command lands
            // after the ticket text and can be checked by the end of ticket.prn.
            o.PortTiroir.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            ParamIDirect.OptionIDirect = o;
        }

        public void Dispose()
        {
            // The print options are restored before the folder is deleted.
            ParamIDirect.OptionIDirect = _Avant;
            if (Directory.Exists(_Dossier))
                Directory.Delete(_Dossier, true);
        }

        private string Fichier(string nom)
        {
            string f = Path.Combine(_Dossier, nom);
            // Reads the bytes as ISO-8859-1 (code page 28591), which maps each byte to exactly one
            // character, so control bytes and accented letters survive for comparison. A file that
            // was never written gives an empty string, so an assertion then fails on its content
            // rather than throwing on a missing file.
            return File.Exists(f) ? Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(f)) : "";
        }

        /// <summary>
        /// Inserts one row and returns its new key as a string; the key column is taken to be "no_"
        /// plus the table name.
        /// </summary>
        private static string Ligne(string table, string colonnes, params object[] valeurs)
        {
            // Builds one parameter name per value: for ("magasin", "nom, code_magasin", "RB", 41)
            // it runs INSERT INTO magasin (nom, code_magasin) VALUES (@p0, @p1) RETURNING
            // no_magasin.
            string[] p = new string[valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToString(BaseEssai.Sql("INSERT INTO " + table + " (" + colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + table, valeurs));
        }

        /// <summary>
        /// The bank deposit of a day: the cash deposit typed for the shop's currency is written on
        /// the day's till line (its float kept), and printed on the journal tape.
        /// </summary>
        [Fact]
        public void BankDepositLandsOnTheTillLineAndOnTheJournalTape()
        {
            DateTime jour = new DateTime(2024, 10, 9);
            string monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            string mag = Ligne("magasin", "nom, code_magasin, no_monnaies", "RB", 41, long.Parse(monnaie));
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 1);
            // A float of 100 and a deposit of 0, so the test can see the deposit change to 250
            // while the float stays at 100.
            BaseEssai.Sql("INSERT INTO gestioncaisse (no_entvte, no_monnaies, fondcaisse, remiseespece) VALUES (@p0, @p1, 100, 0)", long.Parse(entvte), long.Parse(monnaie));
            InfoVente info = new InfoVente { No_EntVte = entvte, Caisse = 1, Code_Magasin = 41, Date_Vte = jour, No_Monnaies = monnaie, No_Magasin = mag, NomMonnaies = "Euro" };

            RemiseBanque rb = new RemiseBanque();
            rb.CreateRecordWindow(null);
            rb.SetBrowseContext(info, new MsgLogin());
            rb.LoadData(entvte);
            // The list of currencies is the window's private browse1 field, read by reflection;
            // the shop has one currency, so there is one row.
            Browse.Browse liste = (Browse.Browse)typeof(RemiseBanque).GetField("browse1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rb);
            Assert.Equal(1, liste.Items.Count);
            Assert.Equal("Euro", liste.Items[0].data[0].Text);
            // Setting Donnees on the second cell stands for the cashier typing 250 as the cash
            // deposit.
            liste.Items[0].data[1].Donnees = new object[] { 250m };
            Assert.True(rb.Save());

            Assert.Equal(250m, BaseEssai.Sql("SELECT remiseespece FROM gestioncaisse WHERE no_entvte = @p0", long.Parse(entvte)));
            Assert.Equal(100m, BaseEssai.Sql("SELECT fondcaisse FROM gestioncaisse WHERE no_entvte = @p0", long.Parse(entvte)));
            // Newlines become spaces so that expected text still matches wherever the tape broke
            // its lines.
            string bande = Fichier("bande.prn").Replace("\n", " ");
            // Both expectations go through LoadPack.StringFormat, so they use the same text and
            // formatting as the printed tape; "M41C1" carries shop code 41 and till 1.
            Assert.Contains(LoadResources.LoadPack.StringFormat("M41C1 {0:d}", jour), bande);
            Assert.Contains(LoadResources.LoadPack.StringFormat("La remise en banque en Euro est de : {0:f}", 250m), bande);
        }

        /// <summary>
        /// The blind bank deposit: a cheque total typed wrong is refused and nothing is written; typed
        /// right, it lands as the day's blind deposit for that payment type and prints on the journal tape.
        /// </summary>
        [Fact]
        public void BlindDepositRefusesAWrongTotalThenRecordsTheRightOne()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
            DateTime jour = new DateTime(2024, 10, 11);
            string monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            string mag = Ligne("magasin", "nom, code_magasin, no_monnaies", "RBA", 43, long.Parse(monnaie));
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 1);
            // The payment type is flagged for blind deposit, which puts it in RBAvengle's list.
            string cheque = Ligne("reglement", "libelle, flag, remiseaveugle", "cheque", (int)RepCommon.ComportementReglement.Marque_Cheque, true);
            string l = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 1L);
            // One cheque payment of 40 on the day's ticket, so 40 is the only total accepted.
            BaseEssai.Sql("INSERT INTO modreg (no_ligvte, no_reglement, rg) VALUES (@p0, @p1, 40)", long.Parse(l), long.Parse(cheque));
            InfoVente info = new InfoVente { No_EntVte = entvte, Caisse = 1, Code_Magasin = 43, Date_Vte = jour, No_Monnaies = monnaie, No_Magasin = mag, NomMonnaies = "Euro" };

            RBAvengle rb = new RBAvengle();
            rb.CreateRecordWindow(null);
            rb.SetBrowseContext(info, new MsgLogin());
            rb.LoadData(entvte);
            Browse.Browse liste = (Browse.Browse)typeof(RBAvengle).GetField("browse1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rb);
            // Finds the cheque's row by its reference field; Single fails if there is not exactly
            // one such row.
            int i = Enumerable.Range(0, liste.Items.Count).Single(n => Convert.ToString(liste.GetChampDeReference(n)) == cheque);

            liste.Items[i].data[1].Donnees = new object[] { 35m };
            // A total of 35 against the 40 taken is refused, and the count that follows shows that
            // no row was written.
            Assert.False(rb.Save());
            Assert.Equal(0L, BaseEssai.Sql("SELECT count(*) FROM remiseaveugle WHERE no_entvte = @p0", long.Parse(entvte)));

            // The same window and row are retyped with the right total.
            liste.Items[i].data[1].Donnees = new object[] { 40m };
            Assert.True(rb.Save());
            Assert.Equal(40m, BaseEssai.Sql("SELECT montant FROM remiseaveugle WHERE no_entvte = @p0 AND no_reglement = @p1", long.Parse(entvte), long.Parse(cheque)));
            string bande = Fichier("bande.prn").Replace("\n", " ");
            Assert.Contains(LoadResources.LoadPack.StringFormat("La remise en banque du règlement Cheque est de : {0:f}", 40m), bande);
        }

        /// <summary>
        /// With no tries allowed (ErreurAveugle 0), the blind bank deposit typed right is recorded.
        /// </summary>
        [Fact]
        public void BlindDepositWithNoTriesAllowedRecordsTheRightTotal()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
            DateTime jour = new DateTime(2024, 10, 12);
            string monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            string mag = Ligne("magasin", "nom, code_magasin, no_monnaies", "RBZ", 44, long.Parse(monnaie));
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 1);
            string cheque = Ligne("reglement", "libelle, flag, remiseaveugle", "cheque", (int)RepCommon.ComportementReglement.Marque_Cheque, true);
            string l = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 1L);
            BaseEssai.Sql("INSERT INTO modreg (no_ligvte, no_reglement, rg) VALUES (@p0, @p1, 40)", long.Parse(l), long.Parse(cheque));
            InfoVente info = new InfoVente { No_EntVte = entvte, Caisse = 1, Code_Magasin = 44, Date_Vte = jour, No_Monnaies = monnaie, No_Magasin = mag, NomMonnaies = "Euro" };

            // ErreurAveugle is a shared static option, so its value is kept and put back in the
            // finally block even when an assertion fails.
            int essais = ParamVente.OptionVente.ErreurAveugle;
            ParamVente.OptionVente.ErreurAveugle = 0;
            try
            {
                RBAvengle rb = new RBAvengle();
                rb.CreateRecordWindow(null);
                rb.SetBrowseContext(info, new MsgLogin());
                rb.LoadData(entvte);
                Browse.Browse liste = (Browse.Browse)typeof(RBAvengle).GetField("browse1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rb);
                int i = Enumerable.Range(0, liste.Items.Count).Single(n => Convert.ToString(liste.GetChampDeReference(n)) == cheque);
                liste.Items[i].data[1].Donnees = new object[] { 40m };
                Assert.True(rb.Save());
                Assert.Equal(40m, BaseEssai.Sql("SELECT montant FROM remiseaveugle WHERE no_entvte = @p0 AND no_reglement = @p1", long.Parse(entvte), long.Parse(cheque)));
            }
            finally
            {
                ParamVente.OptionVente.ErreurAveugle = essais;
            }
        }

        /// <summary>
        /// End of day without bank-deposit handling: once confirmed, the day is closed through the
        /// replicator with the result of controlevente(), the Z ticket is printed, the cash journal
        /// opens in its preview, the drawer opens last and the sale window is closed.
        /// </summary>
        [Fact]
        public void EndOfDayClosesTheDayWithItsCheckPrintsTheZAndOpensTheDrawer()
        {
            DateTime jour = new DateTime(2024, 10, 10);
            string mag = Ligne("magasin", "nom, code_magasin", "FJ-" + Guid.NewGuid().ToString("N").Substring(0, 6), 42);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 1);
            string especes = Ligne("reglement", "libelle", "Especes");
            string l = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 1L);
            // One ticket with a line of quantity 2 totalling 30, paid 30 in cash.
            BaseEssai.Sql("INSERT INTO detvte (no_ligvte, qt_vte, pvt) VALUES (@p0, 2, 30)", long.Parse(l));
            BaseEssai.Sql("INSERT INTO modreg (no_ligvte, no_reglement, rg) VALUES (@p0, @p1, 30)", long.Parse(l), long.Parse(especes));

            ParamVente avant = ParamVente.OptionVente;
            // No bank-deposit step, Z ticket and cash journal printed, no day sheet, and the
            // drawer opened at the end.
            ParamVente.OptionVente = new ParamVente { GestionRemiseBanque = false, SortieZ = true, SortieBouillard = true, SortieFeuilleJournee = false, OpenTiroirFin = true };
            VForm vente = new VForm();
            try
            {
                vente.Show();
                // The till window is made the main window, and the test later expects end of day
                // to close or hide it.
                WindowsManager.Manager.MainWindow = vente;
                InfoVente info = new InfoVente { No_EntVte = entvte, No_Magasin = mag, Date_Vte = jour, Caisse = 1, Code_Magasin = 42 };
                // Essai.Repondre gives a timer that answers with OK, standing for the cashier's
                // confirmation; it is stopped as soon as Run returns.
                Timer ok = Essai.Repondre(DialogResult.OK);
                new FinJournee().Run(vente, info);
                ok.Stop();
                Assert.True(Essai.Attendre(() => vente.IsDisposed || !vente.Visible));
                Assert.True(Essai.Attendre(() => Application.OpenForms.OfType<VReport.VReportPreview>().Any()));

                Assert.Equal(true, BaseEssai.Sql("SELECT findejournee FROM entvte WHERE no_entvte = @p0", long.Parse(entvte)));
                // The check string as controlevente() builds it for this day: one ticket, sales of
                // 30 and payments of 30.
                Assert.Equal("tickets=1;ventes=30;reglements=30;ecarts=", BaseEssai.Sql("SELECT controle FROM entvte WHERE no_entvte = @p0", long.Parse(entvte)));
                string ticket = Fichier("ticket.prn");
                Assert.Contains("Ticket Z", ticket);
                // The Z ticket shows "Nombre de tickets", one or more spaces, then 1 at the end of
                // a line.
                Assert.Matches("Nombre de tickets +1\n", ticket);
                // Because the drawer shares the ticket file, ending with the drawer command shows
                // that the drawer opened after the Z ticket was printed.
                Assert.EndsWith("\x1Bp\0\x19\xFA", ticket);
                // The last preview opened is taken, since earlier tests may have left other
                // previews open.
                VReport.VReportPreview apercu = Application.OpenForms.OfType<VReport.VReportPreview>().Last();
                Assert.Equal("Brouillard de caisse", apercu.Text);
                Assert.Contains("Especes", apercu.Contenu);
                apercu.Close();
            }
            finally
            {
                // The sale options are restored, and the window is disposed only if end of day did
                // not already dispose it.
                ParamVente.OptionVente = avant;
                if (!vente.IsDisposed)
                    vente.Dispose();
            }
        }
    }
}
