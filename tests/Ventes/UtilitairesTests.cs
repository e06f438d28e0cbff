using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ImpressionDirect;
using LoadResources;
using Tests.Screens;
using Ventes.Statistiques;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// The till statistics and utilities window (Statistiques.Utilitaires), opened as the list of
    /// sales days opens it on the selected day ("Statistiques et utilitaires"): Z, cash journal,
    /// daily sheet, turnover, return labels, end of ticket and the sales update (MAJVTE).
    /// </summary>
    [Collection("UiLists")]
    public class UtilitairesTests : IDisposable
    {
        private readonly Form _Principale = new Form { IsMdiContainer = true };
        private readonly Form[] _Ouvertes = Application.OpenForms.Cast<Form>().ToArray();
        private readonly TemplateObjet.ParamsControl.IParamsValues _Avant = Parametre.CurrentUser.Params;
        private readonly string _Dossier = Path.Combine(Path.GetTempPath(), "d3-" + Guid.NewGuid().ToString("N"));
        private readonly OptionsIDirect _AvantPorts = ParamIDirect.OptionIDirect;

        public UtilitairesTests()
        {
            using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
            OptionsIDirect o = new OptionsIDirect();
            o.PortTicket.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortTiroir.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortBand.SetFichier(Path.Combine(_Dossier, "bande.prn"));
            o.PortEltron.SetFichier(Path.Combine(_Dossier, "etiquettes.prn"));
            ParamIDirect.OptionIDirect = o;
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Except(_Ouvertes).Where(x => x != _Principale).ToArray())
                f.Dispose();
            _Principale.Dispose();
            Parametre.CurrentUser.Params = _Avant;
            ParamIDirect.OptionIDirect = _AvantPorts;
            if (Directory.Exists(_Dossier))
                Directory.Delete(_Dossier, true);
        }

        private string Fichier(string Nom)
        {
            string f = Path.Combine(_Dossier, Nom);
            return File.Exists(f) ? Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(f)) : "";
        }

        private static string Montant(decimal m)
        {
            return m.ToString("n2", LoadPack.CurrentCulture);
        }

        /// <summary>
        /// A day of till 2 of a new shop: ticket 1 (10:15, 2 articles of family A for 20 and 1 of
        /// family B for 5, paid 25 in cash), ticket 2 (15:05, 1 of A for 12, paid 12 in cash) and a
        /// cancelled ticket (11:00, 1 of A for 100).
        /// </summary>
        private static string Journee(DateTime Jour, int Code, out string Magasin, out string RfsA, out string RfsB)
        {
            Magasin = Ligne("magasin", "nom, code_magasin", Unique("UT"), Code);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(Magasin), Jour, 2);
            RfsA = Unique("A").Substring(0, 10);
            RfsB = Unique("B").Substring(0, 10);
            string sfA = Ligne("sous_famille", "code_rfs, libelle", RfsA, "Pulls");
            string sfB = Ligne("sous_famille", "code_rfs, libelle", RfsB, "Gants");
            string especes = Ligne("reglement", "type_reg, libelle, flag", Unique("ES").Substring(0, 8), "Especes", (int)RepCommon.ComportementReglement.Espece);
            string t1 = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 1L);
            string t2 = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 2L);
            string t3 = Ligne("ligvte", "no_entvte, n_debit, flag", long.Parse(entvte), 3L, 2);
            Ligne("detvte", "no_ligvte, no_sous_famille, qt_vte, pv, pvt, heure, maj", long.Parse(t1), long.Parse(sfA), 2, 10m, 20m, Jour.AddHours(10.25), 1);
            Ligne("detvte", "no_ligvte, no_sous_famille, qt_vte, pv, pvt, heure, maj", long.Parse(t1), long.Parse(sfB), 1, 5m, 5m, Jour.AddHours(10.33), 1);
            Ligne("detvte", "no_ligvte, no_sous_famille, qt_vte, pv, pvt, heure", long.Parse(t2), long.Parse(sfA), 1, 12m, 12m, Jour.AddHours(15.08));
            Ligne("detvte", "no_ligvte, no_sous_famille, qt_vte, pv, pvt, heure", long.Parse(t3), long.Parse(sfA), 1, 100m, 100m, Jour.AddHours(11));
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(t1), long.Parse(especes), 25m);
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(t2), long.Parse(especes), 12m);
            return entvte;
        }

        /// <summary>
        /// Opens the list of sales days from the menu, selects the day and clicks "Statistiques et
        /// utilitaires": the window, on that day, shop and till, with the action chosen.
        /// </summary>
        private Utilitaires Ouvrir(string EntVte, ListAction Action)
        {
            Form liste = ListeVentesTests.Ouvrir(_Principale, "&Journées de ventes");
            Browse.Browse jours = (Browse.Browse)Essai.Champ(liste, "browse1");
            jours.Selected = ListeVentesTests.Rang(jours, EntVte);
            Essai.Appeler(liste, "vStat_Click", liste, EventArgs.Empty);
            Utilitaires u = null;
            Assert.True(Essai.Attendre(() => (u = Application.OpenForms.OfType<Utilitaires>().FirstOrDefault()) != null && u.Visible));
            LanveTo.AvMultiMag mags = (LanveTo.AvMultiMag)Essai.Champ(u, "avMagasin");
            Assert.True(Essai.Attendre(() => mags.GetListMags().Count == 1));
            ((AvTextBox.AvListEnum)Essai.Champ(u, "avAction")).SelectedItem = Action;
            return u;
        }

        /// <summary>Clicks "Valider".</summary>
        private static void Valider(Utilitaires U)
        {
            ((Button)Essai.Champ(U, "vOk")).PerformClick();
        }

        /// <summary>The analysis window that opens, its rows as text.</summary>
        private static string[][] Analyse<T>() where T : AnalyseVentes
        {
            T a = null;
            Assert.True(Essai.Attendre(() => (a = Application.OpenForms.OfType<T>().FirstOrDefault()) != null));
            return a.Liste.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        /// <summary>
        /// Turnover by family (RFS): tickets, articles, turnover, average basket and share per
        /// family of the day's tickets (the cancelled one left out), then the total.
        /// </summary>
        [Fact]
        public void TurnoverByFamilyOfTheDaysValidatedTickets()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 11), 71, out mag, out a, out b);
            Valider(Ouvrir(entvte, ListAction.CA));

            string[][] l = Analyse<AnalyseRFS>();
            Assert.Equal(3, l.Length);
            Assert.Equal(new[] { a, "Pulls", "2", "3", Montant(32m), Montant(16m) }, l[0].Take(6).ToArray());
            Assert.Equal(new[] { b, "Gants", "1", "1", Montant(5m), Montant(5m) }, l[1].Take(6).ToArray());
            Assert.Equal(new[] { LoadPack.Translate("Total"), "", "2", "4", Montant(37m) }, l[2].Take(5).ToArray());
        }

        /// <summary>Turnover by hour range: the lines of each hour of the day, in order.</summary>
        [Fact]
        public void TurnoverByHourRange()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 12), 72, out mag, out a, out b);
            Valider(Ouvrir(entvte, ListAction.CAHoraire));

            string[][] l = Analyse<AnalyseCaTrancheHoraire>();
            Assert.Equal(new[] { "10h - 11h", "1", "3", Montant(25m) }, l[0].Take(4).ToArray());
            Assert.Equal(new[] { "15h - 16h", "1", "1", Montant(12m) }, l[1].Take(4).ToArray());
            Assert.Equal(3, l.Length);
        }

        /// <summary>The Z ticket of the day's till is printed on the ticket printer and the window closes.</summary>
        [Fact]
        public void ZTicketOfTheDayIsPrinted()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 13), 73, out mag, out a, out b);
            Utilitaires u = Ouvrir(entvte, ListAction.Z);
            Valider(u);

            Assert.True(Essai.Attendre(() => u.IsDisposed));
            string z = Fichier("ticket.prn");
            Assert.Contains("Ticket Z", z);
            Assert.Matches(@"Especes \(2\) +" + 37m.ToString("0.00", LoadPack.CurrentCulture.NumberFormat), z);
        }

        /// <summary>The cash journal of the day opens in its preview with the day's payments.</summary>
        [Fact]
        public void CashJournalOfTheDayOpensInItsPreview()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 14), 74, out mag, out a, out b);
            Valider(Ouvrir(entvte, ListAction.Brouillard));

            VReport.VReportPreview p = null;
            Assert.True(Essai.Attendre(() => (p = Application.OpenForms.OfType<VReport.VReportPreview>().FirstOrDefault(f => f.Text == "Brouillard de caisse")) != null));
            string[] especes = p.Report["Règlements"].Lignes.Single(x => x.Contains("Especes"));
            Assert.Equal("37.00", especes.Last());
        }

        /// <summary>The daily sheet of the day opens in its preview with its tickets and turnover.</summary>
        [Fact]
        public void DailySheetOfTheDayOpensInItsPreview()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 17), 75, out mag, out a, out b);
            Valider(Ouvrir(entvte, ListAction.FeuilleJournee));

            VReport.VReportPreview p = null;
            Assert.True(Essai.Attendre(() => (p = Application.OpenForms.OfType<VReport.VReportPreview>().FirstOrDefault(f => f.Report.Tables.Any(t => t.Titre == "Journées"))) != null));
            string[] jour = Assert.Single(p.Report["Journées"].Lignes);
            Assert.Equal("2", jour[2]);
        }

        /// <summary>
        /// Return labels on the label printer: one label per returned piece of the day's returns
        /// of the chosen label format.
        /// </summary>
        [Fact]
        public void ReturnLabelsArePrintedOnePerReturnedPiece()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 18), 76, out mag, out a, out b);
            string format = Ligne("etiquette", "code, libelle", Unique("ET").Substring(0, 10), "Retours");
            string modele = Ligne("modele", "code_modele, libelle, no_etiquette", Unique("M").Substring(0, 10), "Pull retour", long.Parse(format));
            string critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), "Bleu");
            string article = Ligne("article", "no_critmod, pva", long.Parse(critmod), 19.9m);
            string retour = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 4L);
            Ligne("detvte", "no_ligvte, no_article, no_critmod, qt_vte, pv, pvt", long.Parse(retour), long.Parse(article), long.Parse(critmod), -2, 19.9m, -39.8m);
            ParamIDirect.OptionIDirect.EltronBon = true;

            Utilitaires u = Ouvrir(entvte, ListAction.EtiquetteRetour);
            CronDesigner.EtiqSelecteur etiq = (CronDesigner.EtiqSelecteur)Essai.Champ(u, "etiqSelecteur1");
            etiq.ToutesEtiquettes = false;
            etiq.NoEtiquetteSpecial = format;
            Valider(u);

            string barre = "B20,70,0,1,2,4,60,B,\"" + article + "\"";
            Assert.True(Essai.Attendre(() => Fichier("etiquettes.prn").Split(new[] { barre }, StringSplitOptions.None).Length == 3));
            Assert.Contains("Pull retour", Fichier("etiquettes.prn"));
        }

        /// <summary>"Début de ticket" ends the ticket on the printer: its footer, then the window closes.</summary>
        [Fact]
        public void FirstTicketPrintsTheTicketFooter()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 19), 77, out mag, out a, out b);
            string pied = Unique("Merci");
            ParamIDirect.OptionIDirect.MessageDeFinDeTicket = pied;
            Utilitaires u = Ouvrir(entvte, ListAction.DebutTicket);
            Valider(u);

            Assert.True(Essai.Attendre(() => Fichier("ticket.prn").Contains(pied)));
            Assert.True(Essai.Attendre(() => u.IsDisposed));
        }

        /// <summary>
        /// The sales update sends the MAJVTE packet for the day: the details not yet posted are,
        /// and the day counts its details and the posted ones.
        /// </summary>
        [Fact]
        public void SalesUpdateRepostsTheDayAndCountsItsDetails()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 20), 78, out mag, out a, out b);
            Utilitaires u = Ouvrir(entvte, ListAction.Maj);
            ControlCorrection correction = (ControlCorrection)Essai.Champ(u, "controlCorrection1");
            foreach (LanveTo.AvMagOrdre.DonneeMag d in correction.ListMagasin)
                d.Check = d.Code_Magasin == 78;
            // The update ends with its log offered for reading: declined.
            Timer non = Essai.Repondre(DialogResult.No);
            Valider(u);

            Assert.True(Essai.Attendre(() => Convert.ToInt32(BaseEssai.Sql("SELECT n_maj FROM entvte WHERE no_entvte = @p0", long.Parse(entvte))) == 4));
            Assert.Equal(4, Convert.ToInt32(BaseEssai.Sql("SELECT n_detail FROM entvte WHERE no_entvte = @p0", long.Parse(entvte))));
            Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0 AND d.maj <> 0", long.Parse(entvte))));
            Assert.True(Essai.Attendre(() => !non.Enabled));
        }

        /// <summary>
        /// A range of tills ending before its start (the window opened on till 2, the end set to 1)
        /// is refused: the window stays open and no Z ticket is printed.
        /// </summary>
        [Fact]
        public void TillRangeEndingBeforeItsStartIsRefused()
        {
            string mag, a, b;
            DateTime jour = new DateTime(2023, 4, 21);
            string entvte = Journee(jour, 79, out mag, out a, out b);
            Utilitaires u = Ouvrir(entvte, ListAction.Z);
            ((LienSGBDM.UIs.SchemaNumericUpDown)Essai.Champ(u, "vCaisseFin")).ValueInt = 1;
            Valider(u);

            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            Essai.Attendre(() => u.IsDisposed || Fichier("ticket.prn") != "" || sw.ElapsedMilliseconds > 3000);
            Assert.False(u.IsDisposed);
            Assert.Equal("", Fichier("ticket.prn"));
        }

        /// <summary>
        /// "Valider" leaves the window open: the cash journal's preview, then the daily sheet's, open
        /// from it one after the other.
        /// </summary>
        [Fact]
        public void WindowStaysOpenForTheCashJournalThenTheDailySheet()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 24), 80, out mag, out a, out b);
            Utilitaires u = Ouvrir(entvte, ListAction.Brouillard);
            Valider(u);
            Assert.True(Essai.Attendre(() => Application.OpenForms.OfType<VReport.VReportPreview>().Any(f => f.Text == "Brouillard de caisse" && f.Visible)));
            Assert.True(u.Visible);

            ((AvTextBox.AvListEnum)Essai.Champ(u, "avAction")).SelectedItem = ListAction.FeuilleJournee;
            Valider(u);
            Assert.True(Essai.Attendre(() => Application.OpenForms.OfType<VReport.VReportPreview>().Any(f => f.Report.Tables.Any(t => t.Titre == "Journées") && f.Visible)));
            Assert.True(u.Visible);
        }

        /// <summary>
        /// The sales update ends with its log offered for reading: accepted, the log viewer opens on
        /// the update's log, listed and selected, its page showing its lines.
        /// </summary>
        [Fact]
        public void SalesUpdateOffersItsLogWhichListsItsLines()
        {
            string mag, a, b;
            string entvte = Journee(new DateTime(2023, 4, 25), 81, out mag, out a, out b);
            Utilitaires u = Ouvrir(entvte, ListAction.Maj);
            foreach (LanveTo.AvMagOrdre.DonneeMag d in ((ControlCorrection)Essai.Champ(u, "controlCorrection1")).ListMagasin)
                d.Check = d.Code_Magasin == 81;
            Timer oui = Essai.Repondre(DialogResult.Yes);
            Valider(u);

            LogApplicatif.ListeLog log = null;
            Assert.True(Essai.Attendre(() => (log = Application.OpenForms.OfType<LogApplicatif.ListeLog>().FirstOrDefault()) != null && Essai.Champ(log, "_LogWriter") != null));
            oui.Dispose();
            Browse.Browse liste = (Browse.Browse)Essai.Champ(log, "browse1");
            Assert.True(liste.SelectValide());
            Assert.Equal("Mise à jour des ventes", BaseEssai.Sql("SELECT titre FROM logapplicatif WHERE no_logapplicatif = @p0", Convert.ToInt64(liste.ChampDeReference)));
            RepGestionBase.Utilitaire.LogWriter lw = (RepGestionBase.Utilitaire.LogWriter)Essai.Champ(log, "_LogWriter");
            string page = ((RepGestionBase.Utilitaire.FilterBalise)Essai.Champ(log, "_FilterBalise")).Changement(lw.GenerationHtml(null));
            Assert.Contains(LoadPack.StringFormat("Journée du {0:d}", new DateTime(2023, 4, 25)), page);
            Assert.Contains("Mise à jour terminée", page);
        }
    }
}
