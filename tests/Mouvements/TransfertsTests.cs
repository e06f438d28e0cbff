using System;
using InfosReaders;
using LienSGBDM;
using NetworkLayer.Comm;
using piu_Transferts;
using RepClient;
using RepCommon;
using RepGestionBase.Utilitaire;
using TemplateObjet;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Mouvements
{
    /// <summary>
    /// Transfers between stores: a transfer keyed line by line as the transfer screens do it (piu_Transferts
    /// ManageTransfert, WorkEnvironment) and saved through the replicator, then updated by the server
    /// treatment that MAJTransfert's automatic mode asks for ("TRAITMENT MAJTransfert &lt;args&gt;").
    /// </summary>
    public class TransfertsTests
    {
        private static readonly Random _Hasard = new Random();

        /// <summary>
        /// Two stores, a model of a brand with sizes M and L: the sender holds StockM and StockL, the
        /// receiver has only the M article (empty).
        /// </summary>
        private class Jeu
        {
            public string MagE, MagR, Critmod, Marque, TailleM, TailleL, ArtEM, ArtEL, ArtRM;

            public Jeu(int StockM, int StockL)
            {
                MagE = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), Unique("Emet"));
                MagR = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), Unique("Rec"));
                Marque = Ligne("marque", "libelle", Unique("Marque"));
                string modele = Ligne("modele", "code_modele, libelle, no_marque", Unique("M"), "Veste", long.Parse(Marque));
                Critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), Unique("Bleu"));
                TailleM = Ligne("libtaille", "libelle, ordre", "M", 2);
                TailleL = Ligne("libtaille", "libelle, ordre", "L", 3);
                ArtEM = Article(MagE, TailleM, StockM);
                ArtEL = Article(MagE, TailleL, StockL);
                ArtRM = Article(MagR, TailleM, 0);
            }

            private string Article(string Mag, string Taille, int Stock)
            {
                return Ligne("article", "no_critmod, no_libtaille, no_magasin, stock", long.Parse(Critmod), long.Parse(Taille), long.Parse(Mag), Stock);
            }

            /// <summary>
            /// A store-to-store transfer of QteM pieces of M and QteL of L, keyed and saved as the
            /// screens do; returns its number.
            /// </summary>
            public string Transfert(string Libelle, int QteM, int QteL)
            {
                ProgressTraitment t = new ProgressTraitment();
                OptionTra opt = new OptionTra(Parametre.CurrentUser.Params);
                opt.Lecture(t, SGBDM.ListeConnexions);
                ManageTransfert tra = new ManageTransfert(Parametre.CurrentUser.Params, InfosCollection.Empty, opt)
                {
                    Libelle = Libelle, MethodeSaisie = TypeTra.MagToMag, TypeTransfert = OpTra.Emission, DateTransfert = DateTime.Today
                };
                InfosMagasins mags = InfosMagasin.CreateFromBase(t, SGBDM.ListeConnexions, null);
                WorkEnvironment env = WorkEnvironment.CreateForNoCritmod(t, SGBDM.ListeConnexions, mags, tra, Critmod);
                Assert.True(env.IsSanitized);
                ManageTransfertLigne l = tra.CreerNouvelleLigne(env.GetMagasin(MagE), env.GetMagasin(MagR), env.CritMod);
                InfosArticle em = env.GetArticleForMagasinAndTaille(MagE, TailleM), el = env.GetArticleForMagasinAndTaille(MagE, TailleL);
                Assert.True(l.ModifierQteATransferer(em, env.AssumeExistsArticleR(null, em, env.GetMagasin(MagR)), QteM));
                Assert.True(l.ModifierQteATransferer(el, env.AssumeExistsArticleR(null, el, env.GetMagasin(MagR)), QteL));
                RepMessage m = SGBDM.SendToReplicateur(t, tra.Enregistrer(t, SGBDM.ListeConnexions));
                Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
                return tra.NoTransfert;
            }
        }

        private static RepMessage MiseAJour(MiseAJourArgs Args)
        {
            return SGBDM.Replicateur.Send(new ProgressTraitment(), VNWPacket.BuildQuery("TRAITMENT", "MAJTransfert " + Args.ToXml()));
        }

        private static object Stock(string Critmod, string Mag, string Taille)
        {
            return Scalaire("SELECT stock FROM article WHERE no_critmod = @p0 AND no_magasin = @p1 AND no_libtaille = @p2",
                long.Parse(Critmod), long.Parse(Mag), long.Parse(Taille));
        }

        /// <summary>
        /// Keying a transfer: the header, the model line and one detail per size land; the receiver gets
        /// the L article it lacked; a quantity above the sender's stock (after the transfers in progress)
        /// is refused; the transfer reloads with its quantities.
        /// </summary>
        [Fact]
        public void SaisieTransfertEnregistreEnteteLigneEtTailles()
        {
            Jeu j = new Jeu(5, 2);
            string libelle = Unique("Tra");
            string no = j.Transfert(libelle, 3, 2);

            Assert.Equal(libelle, Scalaire("SELECT libelle FROM enttra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal(5, Scalaire("SELECT qt_d FROM ligtra WHERE no_enttra = @p0 AND no_magasind = @p1 AND no_magasinc = @p2", long.Parse(no), long.Parse(j.MagE), long.Parse(j.MagR)));
            Assert.Equal(3, Scalaire("SELECT d.qt_d FROM dettra AS d JOIN ligtra AS l ON l.no_ligtra = d.no_ligtra WHERE l.no_enttra = @p0 AND d.no_articled = @p1 AND d.no_articlec = @p2",
                long.Parse(no), long.Parse(j.ArtEM), long.Parse(j.ArtRM)));
            Assert.Equal(0, Stock(j.Critmod, j.MagR, j.TailleL));
            // The header, its line and the receiver's new L article carry this base's NUR in their 14 low bits.
            long nur = logger.ULog.AppLog.NUR;
            Assert.Equal(nur, long.Parse(no) & 16383);
            Assert.Equal(nur, (long)Scalaire("SELECT no_ligtra FROM ligtra WHERE no_enttra = @p0", long.Parse(no)) & 16383);
            Assert.Equal(nur, (long)Scalaire("SELECT no_article FROM article WHERE no_critmod = @p0 AND no_magasin = @p1 AND no_libtaille = @p2",
                long.Parse(j.Critmod), long.Parse(j.MagR), long.Parse(j.TailleL)) & 16383);

            ProgressTraitment t = new ProgressTraitment();
            ManageTransfert tra = new ManageTransfert(Parametre.CurrentUser.Params, InfosCollection.Empty, new OptionTra(Parametre.CurrentUser.Params));
            tra.ChargerTransfert(t, SGBDM.ListeConnexions, no);
            ManageTransfertLigne l = tra.Lignes[0];
            Assert.True(l.bIsModification);
            Assert.Equal(5, l.CalculTotalQuantiteEnTransfert());
            WorkEnvironment env = WorkEnvironment.CreateForNoCritmod(t, SGBDM.ListeConnexions, InfosMagasin.CreateFromBase(t, SGBDM.ListeConnexions, null), tra, j.Critmod);
            InfosArticle em = env.GetArticleForMagasinAndTaille(j.MagE, j.TailleM);
            Assert.Equal(2, tra.GetQteEnStockApresTransfert(em));
            Assert.False(l.ModifierQteATransferer(em, env.GetArticleForMagasinAndTaille(j.MagR, j.TailleM), 6));
            Assert.True(l.ModifierQteATransferer(em, env.GetArticleForMagasinAndTaille(j.MagR, j.TailleM), 5));
        }

        /// <summary>
        /// Automatic update: the sizes in stock move from the sender to the receiver, the part missing
        /// from the sender's stock is cancelled, the lines are marked updated and the transfer finished;
        /// the answer names the treatment's log.
        /// </summary>
        [Fact]
        public void MiseAJourAutoTransfereLeStockEtAnnuleLeReste()
        {
            Jeu j = new Jeu(5, 2);
            string no = j.Transfert(Unique("Tra"), 3, 2);
            Scalaire("UPDATE article SET stock = 1 WHERE no_article = @p0", long.Parse(j.ArtEL));
            // The L size comes without its receiving article (no_articlec empty): the update creates it.
            object artRL = Scalaire("SELECT no_articlec FROM dettra WHERE no_articled = @p0", long.Parse(j.ArtEL));
            Scalaire("UPDATE dettra SET no_articlec = NULL WHERE no_articled = @p0; DELETE FROM article WHERE no_article = @p1", long.Parse(j.ArtEL), artRL);

            RepMessage m = MiseAJour(new MiseAJourArgs { NoEntTra = no });

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(2, Stock(j.Critmod, j.MagE, j.TailleM));
            Assert.Equal(3, Stock(j.Critmod, j.MagR, j.TailleM));
            Assert.Equal(0, Stock(j.Critmod, j.MagE, j.TailleL));
            Assert.Equal(1, Stock(j.Critmod, j.MagR, j.TailleL));
            Assert.Equal((long)logger.ULog.AppLog.NUR, (long)Scalaire("SELECT no_articlec FROM dettra WHERE no_articled = @p0", long.Parse(j.ArtEL)) & 16383);
            Assert.Equal(4, Scalaire("SELECT qt_t FROM ligtra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal(1, Scalaire("SELECT qt_a FROM ligtra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal(2, Scalaire("SELECT maj FROM ligtra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal((int)OpMaj.Terminee, Scalaire("SELECT maj FROM enttra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal("Mise à jour des demandes de transferts", Scalaire("SELECT titre FROM logapplicatif WHERE no_logapplicatif = @p0",
                long.Parse(RepGestionBase.Replication.NoReturns.LoadFromXML(m.StrErr).ReturnNo_Interne("logapplicatif"))));
        }

        /// <summary>
        /// Keeping remainders and generating orders: what the sender lacks stays requested (line not
        /// updated) and becomes an order of the receiving store to the first supplier of the brand in
        /// the priority order given, not to a supplier listed after it.
        /// </summary>
        [Fact]
        public void MiseAJourAvecReliquatsCommandeAuFournisseurPrioritaire()
        {
            Jeu j = new Jeu(5, 2);
            string no = j.Transfert(Unique("Tra"), 3, 2);
            Scalaire("UPDATE article SET stock = 0 WHERE no_article = @p0", long.Parse(j.ArtEL));
            string premier = Ligne("fournisseur", "nom", Unique("F1"));
            string second = Ligne("fournisseur", "nom", Unique("F2"));
            string autre = Ligne("fournisseur", "nom", Unique("F0"));
            BaseEssai.Sql("INSERT INTO lienfourmarque (no_marque, no_fournisseur) VALUES (@p0, @p1), (@p0, @p2)", long.Parse(j.Marque), long.Parse(premier), long.Parse(second));

            RepMessage m = MiseAJour(new MiseAJourArgs
            {
                NoEntTra = no,
                Options = OptionsMiseAJour.ConserverLesReliquats | OptionsMiseAJour.GenererLesCommandesInternes,
                PrioriteFournisseurs = new[] { autre, premier, second }
            });

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(3, Stock(j.Critmod, j.MagR, j.TailleM));
            Assert.Equal(0, Scalaire("SELECT maj FROM ligtra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal(0, Scalaire("SELECT qt_a FROM ligtra WHERE no_enttra = @p0", long.Parse(no)));
            Assert.Equal(2, Scalaire("SELECT d.qt_cde FROM detcde AS d JOIN ligcde AS l ON l.no_ligcde = d.no_ligcde JOIN entcde AS e ON e.no_entcde = l.no_entcde"
                + " WHERE e.no_fournisseur = @p0 AND e.no_magasin = @p1 AND l.no_critmod = @p2", long.Parse(premier), long.Parse(j.MagR), long.Parse(j.Critmod)));
            Assert.Equal(0L, Scalaire("SELECT count(*) FROM entcde WHERE no_fournisseur = @p0 OR no_fournisseur = @p1", long.Parse(second), long.Parse(autre)));
            Assert.Equal((int)OpMaj.MiseAJourPartielle, Scalaire("SELECT maj FROM enttra WHERE no_enttra = @p0", long.Parse(no)));
        }
            /// <summary>
        /// Cancelling a line as the lines list does (AnnulerQuantitesLigne then save): the line is
        /// marked as a cancellation request with its rest cancelled, and the update then moves no stock
        /// and closes the line.
        /// </summary>
        [Fact]
        public void LigneAnnuleeNeTransfereRien()
        {
            Jeu j = new Jeu(5, 2);
            string no = j.Transfert(Unique("Tra"), 3, 2);
            ProgressTraitment t = new ProgressTraitment();
            ManageTransfert tra = new ManageTransfert(Parametre.CurrentUser.Params, InfosCollection.Empty, new OptionTra(Parametre.CurrentUser.Params));
            tra.ChargerTransfert(t, SGBDM.ListeConnexions, no);
            string noLig = tra.Lignes[0].NoLigneTransfert;
            tra.AnnulerQuantitesLigne(t, SGBDM.ListeConnexions, noLig);
            Assert.True(SGBDM.SendToReplicateur(t, tra.Enregistrer(t, SGBDM.ListeConnexions)).AnswerCode == RepAnswerStatus.Succeed);
            Assert.Equal((int)ManageTransfertLigne.TypeOperation.AnnulationDemande, Scalaire("SELECT maj FROM ligtra WHERE no_ligtra = @p0", long.Parse(noLig)));
            Assert.Equal(5, Scalaire("SELECT qt_a FROM ligtra WHERE no_ligtra = @p0", long.Parse(noLig)));

            RepMessage m = MiseAJour(new MiseAJourArgs { NoEntTra = no, NoLigTras = new[] { noLig } });

            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            Assert.Equal(5, Stock(j.Critmod, j.MagE, j.TailleM));
            Assert.Equal(0, Stock(j.Critmod, j.MagR, j.TailleM));
            Assert.Equal(2, Scalaire("SELECT maj FROM ligtra WHERE no_ligtra = @p0", long.Parse(noLig)));
        }
    }
}
