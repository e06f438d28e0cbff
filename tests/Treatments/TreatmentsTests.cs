using System;
using System.Collections.Generic;
using LienSGBDM;
using NetworkLayer.Comm;
using RepClient;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using TemplateObjet;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Treatments
{
    /// <summary>
    /// The server-side treatments the front end asks the replicator for by packet (TRAITMENT, MAJVTE)
    /// or by instruction (InstructionTache), on rows the tests write themselves.
    /// </summary>
    public class TreatmentsTests
    {
        private static readonly Random _Hasard = new Random();

        static TreatmentsTests()
        {
            // The user's settings as the sales tests set them (behaviour settings, 2 decimals).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
        }

        private static RepMessage Envoie(string Commande, string Args)
        {
            return SGBDM.Replicateur.Send(new ProgressTraitment(), VNWPacket.BuildQuery(Commande, Args));
        }

        /// <summary>
        /// A store, a model (single price) with one size, its barcode and the store's article.
        /// </summary>
        private static void Article(out string Magasin, out string Critmod, out string Article, out string Code, decimal Pva, int Stock)
        {
            Magasin = Ligne("magasin", "code_magasin, nom, ville", _Hasard.Next(100000, 999999), Unique("Mag"), "Lyon");
            Critmod = Ligne("critmod", "libelle, pm", Unique("Modele"), false);
            string taille = Ligne("libtaille", "libelle, ordre", "M", 2);
            Code = Unique("CB");
            string noCode = Ligne("code", "code, type", Code, 0);
            Ligne("critcode", "no_code, no_critmod, no_libtaille", long.Parse(noCode), long.Parse(Critmod), long.Parse(taille));
            Article = Ligne("article", "no_critmod, no_libtaille, no_magasin, stock, pa, pa_hc, pamp, pva",
                long.Parse(Critmod), long.Parse(taille), long.Parse(Magasin), Stock, 10m, 10m, 10m, Pva);
        }

        /// <summary>
        /// A price-change file (entprixbar and its prixcode line) goes through "TRAITMENT MAJChgPrixBar":
        /// the article takes the new selling price (its model's other size keeps its own), a price-change slip (entmvt of type Prix) records the
        /// article's stock at the new price, the file and its line are marked done, and the answer names
        /// the treatment's log.
        /// </summary>
        [Fact]
        public void PriceChangeFileGivesNewPricesAndAPriceChangeSlip()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 3);
            string collection = Ligne("collection", "libelle", Unique("Ete"));
            string libelle = Unique("Prix");
            string ent = Ligne("entprixbar", "date, no_magasin, no_collection, libelle, flag, ndemarque, maj",
                DateTime.Today, long.Parse(mag), long.Parse(collection), libelle, (int)OpRec.Prix, 1, 0);
            string ligne = Ligne("prixcode", "no_entprixbar, code, pv, maj", long.Parse(ent), code, 15m, 0);
            string artL = Ligne("article", "no_critmod, no_libtaille, no_magasin, pva", long.Parse(critmod), long.Parse(Ligne("libtaille", "libelle, ordre", "L", 3)), long.Parse(mag), 50m);

            RepMessage m = Envoie("TRAITMENT", "MAJChgPrixBar " + ent + " off");

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(15m, Scalaire("SELECT pva FROM article WHERE no_article = @p0", long.Parse(art)));
            // Prices per size: the other size of the model keeps its own.
            Assert.Equal(50m, Scalaire("SELECT pva FROM article WHERE no_article = @p0", long.Parse(artL)));
            Assert.Equal(1, Scalaire("SELECT maj FROM prixcode WHERE no_prixcode = @p0", long.Parse(ligne)));
            Assert.Equal(1, Scalaire("SELECT maj FROM entprixbar WHERE no_entprixbar = @p0", long.Parse(ent)));
            Assert.Equal((int)TypeMvt.Prix, Scalaire("SELECT flag_type FROM entmvt WHERE libelle = @p0", libelle));
            Assert.Equal(3, Scalaire("SELECT d.qt_liv FROM detmvt AS d JOIN ligmvt AS l ON l.no_ligmvt = d.no_ligmvt JOIN entmvt AS e ON e.no_entmvt = l.no_entmvt WHERE e.libelle = @p0 AND d.no_article = @p1 AND d.pv = 15", libelle, long.Parse(art)));
            NoReturns r = NoReturns.LoadFromXML(m.StrErr);
            Assert.Equal("Mise à jour de fichier de changement de prix", Scalaire("SELECT titre FROM logapplicatif WHERE no_logapplicatif = @p0", long.Parse(r.ReturnNo_Interne("logapplicatif"))));
        }

        /// <summary>
        /// A price-change file for a store where the barcode's size has no article yet creates that
        /// article at the new price and marks the line done.
        /// </summary>
        [Fact]
        public void PriceChangeCreatesTheArticleMissingInTheFilesStore()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 3);
            string autreMag = Ligne("magasin", "code_magasin, nom, ville", _Hasard.Next(100000, 999999), Unique("Mag"), "Lyon");
            string collection = Ligne("collection", "libelle", Unique("Ete"));
            string ent = Ligne("entprixbar", "date, no_magasin, no_collection, libelle, flag, ndemarque, maj",
                DateTime.Today, long.Parse(autreMag), long.Parse(collection), Unique("Prix"), (int)OpRec.Prix, 1, 0);
            string ligne = Ligne("prixcode", "no_entprixbar, code, pv, maj", long.Parse(ent), code, 15m, 0);

            RepMessage m = Envoie("TRAITMENT", "MAJChgPrixBar " + ent + " off");

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(15m, Scalaire("SELECT pva FROM article WHERE no_critmod = @p0 AND no_magasin = @p1", long.Parse(critmod), long.Parse(autreMag)));
            Assert.Equal(20m, Scalaire("SELECT pva FROM article WHERE no_article = @p0", long.Parse(art)));
            Assert.Equal(1, Scalaire("SELECT maj FROM prixcode WHERE no_prixcode = @p0", long.Parse(ligne)));
        }

        /// <summary>
        /// A receipt file (entrecbar and its reccode lines) goes through "TRAITMENT MAJRecBar": one
        /// receipt slip for the brand's supplier, the size missing in the store gets its article, the
        /// stock grows by the quantities, the single-price model takes the file's prices and its weighted
        /// average cost ((3 x 10 + 6 x 12) / 9), and the lines are marked moved.
        /// </summary>
        [Fact]
        public void ReceiptFileGivesASupplierSlipNewArticleAndAverageCost()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 3);
            string fournisseur = Ligne("fournisseur", "nom", Unique("Fourn"));
            string marque = Ligne("marque", "libelle", Unique("Marque"));
            Scalaire("INSERT INTO lienfourmarque (no_marque, no_fournisseur) VALUES (@p0, @p1)", long.Parse(marque), long.Parse(fournisseur));
            string modele = Ligne("modele", "code_modele, no_marque", Unique("M"), long.Parse(marque));
            Scalaire("UPDATE critmod SET no_modele = @p0 WHERE no_critmod = @p1", long.Parse(modele), long.Parse(critmod));
            string tailleL = Ligne("libtaille", "libelle, ordre", "L", 3);
            string codeL = Unique("CB");
            Ligne("critcode", "no_code, no_critmod, no_libtaille", long.Parse(Ligne("code", "code, type", codeL, 0)), long.Parse(critmod), long.Parse(tailleL));
            string collection = Ligne("collection", "libelle", Unique("Ete"));
            string libelle = Unique("Rec");
            string ent = Ligne("entrecbar", "date, no_magasin, no_collection, libelle, coef_pa, flag, maj",
                DateTime.Today, long.Parse(mag), long.Parse(collection), libelle, 1m, (int)OpRec.Reception, 0);
            string ligne = Ligne("reccode", "no_entrecbar, code, qte_d, qte_m, pa, pv, maj", long.Parse(ent), code, 4, 0, 12m, 25m, 0);
            Ligne("reccode", "no_entrecbar, code, qte_d, qte_m, pa, pv, maj", long.Parse(ent), codeL, 2, 0, 12m, 25m, 0);

            RepMessage m = Envoie("TRAITMENT", "MAJRecBar " + ent + " off");

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(long.Parse(fournisseur), Scalaire("SELECT no_fournisseur FROM entmvt WHERE libelle = @p0 AND flag_type = @p1", libelle, (int)TypeMvt.Achat));
            object nouveau = Scalaire("SELECT no_article FROM article WHERE no_critmod = @p0 AND no_magasin = @p1 AND no_libtaille = @p2", long.Parse(critmod), long.Parse(mag), long.Parse(tailleL));
            Assert.NotNull(nouveau);
            Assert.Equal(2, Scalaire("SELECT stock FROM article WHERE no_article = @p0", nouveau));
            Assert.Equal(7, Scalaire("SELECT stock FROM article WHERE no_article = @p0", long.Parse(art)));
            Assert.Equal(25m, Scalaire("SELECT pva FROM article WHERE no_article = @p0", long.Parse(art)));
            Assert.Equal(11.3333m, Scalaire("SELECT pamp FROM article WHERE no_article = @p0", long.Parse(art)));
            Assert.Equal(6L, Scalaire("SELECT sum(d.qt_liv) FROM detmvt AS d JOIN ligmvt AS l ON l.no_ligmvt = d.no_ligmvt JOIN entmvt AS e ON e.no_entmvt = l.no_entmvt WHERE e.libelle = @p0", libelle));
            Assert.Equal(4, Scalaire("SELECT qte_m FROM reccode WHERE no_reccode = @p0", long.Parse(ligne)));
            Assert.Equal(1, Scalaire("SELECT maj FROM entrecbar WHERE no_entrecbar = @p0", long.Parse(ent)));
        }

        /// <summary>
        /// A brand linked to no supplier in lienfourmarque gets its receipt slip for the brand's own
        /// supplier.
        /// </summary>
        [Fact]
        public void ReceiptFileOfABrandWithoutSupplierLinkUsesTheBrandsSupplier()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 3);
            string fournisseur = Ligne("fournisseur", "nom", Unique("Fourn"));
            string marque = Ligne("marque", "libelle, no_fournisseur", Unique("Marque"), long.Parse(fournisseur));
            string modele = Ligne("modele", "code_modele, no_marque", Unique("M"), long.Parse(marque));
            Scalaire("UPDATE critmod SET no_modele = @p0 WHERE no_critmod = @p1", long.Parse(modele), long.Parse(critmod));
            string collection = Ligne("collection", "libelle", Unique("Ete"));
            string libelle = Unique("Rec");
            string ent = Ligne("entrecbar", "date, no_magasin, no_collection, libelle, coef_pa, flag, maj",
                DateTime.Today, long.Parse(mag), long.Parse(collection), libelle, 1m, (int)OpRec.Reception, 0);
            Ligne("reccode", "no_entrecbar, code, qte_d, qte_m, pa, pv, maj", long.Parse(ent), code, 4, 0, 12m, 25m, 0);

            RepMessage m = Envoie("TRAITMENT", "MAJRecBar " + ent + " off");

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(long.Parse(fournisseur), Scalaire("SELECT no_fournisseur FROM entmvt WHERE libelle = @p0 AND flag_type = @p1", libelle, (int)TypeMvt.Achat));
            Assert.Equal(7, Scalaire("SELECT stock FROM article WHERE no_article = @p0", long.Parse(art)));
        }

        /// <summary>
        /// A receipt file linked to a supplier order goes through "TRAITMENT MAJRecCdeBar": the scanned
        /// quantity is delivered against the order's detail, a receipt-on-order slip records it, and the
        /// article's stock grows. A line already partly used by an earlier run (2 of 5) delivers the
        /// rest and keeps the earlier part in its used quantity.
        /// </summary>
        [Theory]
        [InlineData(3, 0, 0)]
        [InlineData(5, 2, 1)]
        public void ReceiptAgainstOrderDeliversTheOrderDetail(int lu, int dejaUtilise, int maj)
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 3);
            string fournisseur = Ligne("fournisseur", "nom", Unique("Fourn"));
            string collection = Ligne("collection", "libelle", Unique("Ete"));
            string entcde = Ligne("entcde", "no_fournisseur, no_magasin, no_collection, libelle, date_ent, code_ent",
                long.Parse(fournisseur), long.Parse(mag), long.Parse(collection), Unique("Cde"), DateTime.Today.AddDays(-5), 1L);
            string ligcde = Ligne("ligcde", "no_entcde, no_critmod, date_liv", long.Parse(entcde), long.Parse(critmod), DateTime.Today);
            string detcde = Ligne("detcde", "no_ligcde, no_article, qt_cde, pa, pa_hc, pv", long.Parse(ligcde), long.Parse(art), 5, 12m, 12m, 25m);
            string ent = Ligne("entrecbar", "date, no_magasin, no_collection, libelle, coef_pa, flag, maj",
                DateTime.Today, long.Parse(mag), long.Parse(collection), Unique("RecCde"), 1m, (int)OpRec.Reception, 0);
            Scalaire("INSERT INTO lienrecbar (no_entrecbar, no_entcde) VALUES (@p0, @p1)", long.Parse(ent), long.Parse(entcde));
            string ligne = Ligne("reccode", "no_entrecbar, code, qte_d, qte_m, pa, pv, maj", long.Parse(ent), code, lu, dejaUtilise, 0m, 0m, maj);

            RepMessage m = Envoie("TRAITMENT", "MAJRecCdeBar " + ent + " off");

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(3, Scalaire("SELECT qt_liv FROM detcde WHERE no_detcde = @p0", long.Parse(detcde)));
            Assert.Equal(3, Scalaire("SELECT d.qt_liv FROM detmvt AS d JOIN ligmvt AS l ON l.no_ligmvt = d.no_ligmvt JOIN entmvt AS e ON e.no_entmvt = l.no_entmvt WHERE d.no_article = @p0 AND e.flag_type = @p1", long.Parse(art), (int)TypeMvt.Reception_Sur_Commande));
            Assert.Equal(6, Scalaire("SELECT stock FROM article WHERE no_article = @p0", long.Parse(art)));
            Assert.Equal(lu, Scalaire("SELECT qte_m FROM reccode WHERE no_reccode = @p0", long.Parse(ligne)));
        }

        /// <summary>
        /// A file line whose barcode nothing knows changes nothing: the treatment still answers 250, its
        /// log is flagged with a warning that names the code, and the line stays to do (maj 0).
        /// </summary>
        [Fact]
        public void PriceChangeLineWithUnknownBarcodeIsOnlyLogged()
        {
            string mag = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), Unique("Mag"));
            string code = Unique("Inconnu");
            string collection = Ligne("collection", "libelle", Unique("Ete"));
            string ent = Ligne("entprixbar", "date, no_magasin, no_collection, libelle, flag, ndemarque, maj", DateTime.Today, long.Parse(mag), long.Parse(collection), Unique("Prix"), (int)OpRec.Prix, 1, 0);
            string ligne = Ligne("prixcode", "no_entprixbar, code, pv, maj", long.Parse(ent), code, 15m, 0);

            RepMessage m = Envoie("TRAITMENT", "MAJChgPrixBar " + ent + " off");

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            long log = long.Parse(NoReturns.LoadFromXML(m.StrErr).ReturnNo_Interne("logapplicatif"));
            Assert.Equal((int)Typeligne.Avertissement, Scalaire("SELECT flag FROM logapplicatif WHERE no_logapplicatif = @p0", log));
            Assert.Equal(1L, Scalaire("SELECT count(*) FROM detlog WHERE no_logapplicatif = @p0 AND type = 1 AND message LIKE 'Le code barres%' || @p1 || '%inexistant%'", log, code));
            Assert.Equal(0, Scalaire("SELECT maj FROM prixcode WHERE no_prixcode = @p0", long.Parse(ligne)));
        }

        /// <summary>
        /// A treatment name that no MAJGeneric subclass bears is refused with 500 and writes nothing.
        /// </summary>
        [Fact]
        public void UnknownTreatmentNameIsRefused()
        {
            object avant = Scalaire("SELECT count(*) FROM logapplicatif");
            RepMessage m = Envoie("TRAITMENT", "MAJInexistant 1 off");
            Assert.Equal(RepAnswerStatus.SyntaxError, m.AnswerCode);
            Assert.Contains("MAJInexistant", m.StrErr);
            Assert.Equal(avant, Scalaire("SELECT count(*) FROM logapplicatif"));
        }

        /// <summary>
        /// "MAJVTE" with a ParameCaisse naming a store and a day reposts the day's sales: each detail
        /// not yet posted adds its quantity to the article's sold quantity and is marked posted, and the
        /// day counts its details as all posted. A posted detail is not counted twice.
        /// </summary>
        [Fact]
        public void SalesDayRepostAddsUnpostedDetailsToArticles()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 5);
            DateTime jour = DateTime.Today.AddDays(-3);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(mag), jour, 1);
            string ligvte = Ligne("ligvte", "no_entvte", long.Parse(entvte));
            string aReporter = Ligne("detvte", "no_ligvte, no_article, qt_vte, maj", long.Parse(ligvte), long.Parse(art), 2, 1);
            Ligne("detvte", "no_ligvte, no_article, qt_vte, maj", long.Parse(ligvte), long.Parse(art), 4, 0);

            ParameCaisse p = new ParameCaisse { DateDeb = jour, DateFin = jour, ListMagasin = new List<string> { mag }, AllCaisse = true };
            RepMessage m = Envoie("MAJVTE", p.ToXml());

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(2, Scalaire("SELECT qvt FROM article WHERE no_article = @p0", long.Parse(art)));
            Assert.Equal(0, Scalaire("SELECT maj FROM detvte WHERE no_detvte = @p0", long.Parse(aReporter)));
            Assert.Equal(2, Scalaire("SELECT n_maj FROM entvte WHERE no_entvte = @p0", long.Parse(entvte)));
            Assert.Equal(2, Scalaire("SELECT n_detail FROM entvte WHERE no_entvte = @p0", long.Parse(entvte)));
        }

        /// <summary>
        /// "LAUNCHCRON new" with the CronTacheLaunchArgs of a plug-in's task runs that task now, with the
        /// label and settings the arguments give, and answers with the task's log.
        /// </summary>
        [Fact]
        public void LaunchCronRunsTheTaskNow()
        {
            string libelle = Unique("Lancement");
            norroZo.Utilitaire.CronTacheLaunchArgs a = new norroZo.Utilitaire.CronTacheLaunchArgs(libelle, "Tests", typeof(TacheLancee), 0, "");

            RepMessage m = SGBDM.Replicateur.Send(new ProgressTraitment(), a.GetQuery());

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(libelle, TacheLancee.Lancee);
            Assert.NotNull(NoReturns.LoadFromXML(m.StrErr).ReturnNo_Interne("logapplicatif"));
        }

        /// <summary>
        /// A supplier back-rebate sent as RemiseArriereFrom sends it (InstructionTache
        /// "quaveZa.RemiseArriere.InsRemise") spreads over the period's receipts: 10 off 100 of purchases
        /// gives the coefficient 0.9, so the receipt's purchase price 10 becomes 9 and the article's
        /// weighted average cost follows.
        /// </summary>
        [Fact]
        public void BackRebateLowersReceiptPricesAndAverageCost()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 20m, 10);
            string fournisseur = Ligne("fournisseur", "nom", Unique("Fourn"));
            DateTime jour = DateTime.Today.AddDays(-10);
            string entmvt = Ligne("entmvt", "no_fournisseur, no_magasin, date_ent, flag_type, pa", long.Parse(fournisseur), long.Parse(mag), jour, (int)TypeMvt.Achat, 100m);
            string ligmvt = Ligne("ligmvt", "no_entmvt, no_critmod", long.Parse(entmvt), long.Parse(critmod));
            string detmvt = Ligne("detmvt", "no_ligmvt, no_article, qt_liv, pa, flag_type", long.Parse(ligmvt), long.Parse(art), 10, 10m, (int)TypeMvt.Achat);

            InstructionTache ct = new InstructionTache("quaveZa.RemiseArriere.InsRemise, piu-ChangePrices",
                new object[] { fournisseur, jour.AddDays(-1).Date, DateTime.Today, 10m });
            ct.InitialisationTable(new[] { "article", "detmvt", "mvtdet", "detvte" });
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), ct);

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(9m, Scalaire("SELECT pa FROM detmvt WHERE no_detmvt = @p0", long.Parse(detmvt)));
            Assert.Equal(9m, Scalaire("SELECT pamp FROM article WHERE no_article = @p0", long.Parse(art)));
        }

        /// <summary>
        /// The back rebate replays the group's movements in date order: an exit between the rebated
        /// receipt (10 at 10, now 9) and a later receipt (5 at 30) is valued at 9, and the average cost
        /// ends at (45 + 150) / 10.
        /// </summary>
        [Fact]
        public void BackRebateValuesAnExitAtTheAverageCostOfItsDate()
        {
            string mag, critmod, art, code;
            Article(out mag, out critmod, out art, out code, 40m, 10);
            Scalaire("UPDATE article SET pamp = 20 WHERE no_article = @p0", long.Parse(art));
            string fournisseur = Ligne("fournisseur", "nom", Unique("Fourn"));
            DateTime jour = DateTime.Today.AddDays(-10);
            string entmvt = Ligne("entmvt", "no_fournisseur, no_magasin, date_ent, flag_type, pa", long.Parse(fournisseur), long.Parse(mag), jour, (int)TypeMvt.Achat, 100m);
            string ligmvt = Ligne("ligmvt", "no_entmvt, no_critmod", long.Parse(entmvt), long.Parse(critmod));
            Ligne("detmvt", "no_ligmvt, no_article, qt_liv, pa, flag_type", long.Parse(ligmvt), long.Parse(art), 10, 10m, (int)TypeMvt.Achat);
            string mvt = Ligne("mvtmagasin", "no_magasin, datevaleur, sens", long.Parse(mag), jour.AddDays(2), -1);
            string mvtlig = Ligne("mvtlig", "no_mvtmagasin, no_critmod", long.Parse(mvt), long.Parse(critmod));
            string sortie = Ligne("mvtdet", "no_mvtlig, no_article, qt_mvt, paht, t_sens", long.Parse(mvtlig), long.Parse(art), 5, 10m, -1);
            // A receipt after the rebate's period.
            string entmvt2 = Ligne("entmvt", "no_fournisseur, no_magasin, date_ent, flag_type, pa", long.Parse(fournisseur), long.Parse(mag), jour.AddDays(5), (int)TypeMvt.Achat, 150m);
            string ligmvt2 = Ligne("ligmvt", "no_entmvt, no_critmod", long.Parse(entmvt2), long.Parse(critmod));
            Ligne("detmvt", "no_ligmvt, no_article, qt_liv, pa, flag_type", long.Parse(ligmvt2), long.Parse(art), 5, 30m, (int)TypeMvt.Achat);

            InstructionTache ct = new InstructionTache("quaveZa.RemiseArriere.InsRemise, piu-ChangePrices",
                new object[] { fournisseur, jour.AddDays(-1).Date, jour.AddDays(3).Date, 10m });
            ct.InitialisationTable(new[] { "article", "detmvt", "mvtdet", "detvte" });
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), ct);

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(9m, Scalaire("SELECT paht FROM mvtdet WHERE no_mvtdet = @p0", long.Parse(sortie)));
            Assert.Equal(19.5m, Scalaire("SELECT pamp FROM article WHERE no_article = @p0", long.Parse(art)));
        }
    }

    /// <summary>A scheduled task that a test plug-in registers; it keeps the label it ran with.</summary>
    public class TacheLancee : norroZo.Utilitaire.CronTache
    {
        public static string Lancee;

        protected override void Run(RepGestionBase.ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            Lancee = Libelle;
            OutArgs.Message = "fait";
        }
    }

    public class PluginTacheLancee : PlugIns.Plugin
    {
        protected override PlugIns.PluginEntry[] GetEntries()
        {
            return new PlugIns.PluginEntry[] { new PlugIns.PluginCronTache("Tâche lancée", typeof(TacheLancee), "", "Essai", IOLicence.CSTRights.Aucun) };
        }
    }
}
