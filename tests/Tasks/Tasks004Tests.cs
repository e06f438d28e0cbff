using System;
using System.IO;
using System.Linq;
using System.Text;
using logger;
using NetworkLayer.Utilitaires;
using System.Drawing;
using System.Globalization;
using TemplateObjet.ParamsControl;
using norroZo.Utilitaire;
using obraVel;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using Tests.Cron;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>The Pririfen customer import, created directly: its plug-in needs the "Pririfen" specific, which the licence refuses.</summary>
    public class TachePririfenClientEssai : TachePririfenClient
    {
        protected override bool CanExecute(ContexteReplicateur ctx) { return true; }
    }

    /// <summary>The Pririfen export, created directly for the same reason.</summary>
    public class TachePririfenEssai : TachePririfen
    {
        protected override bool CanExecute(ContexteReplicateur ctx) { return true; }
    }

    /// <summary>The Pririfen sales import, created directly for the same reason.</summary>
    public class TacheVteEssai : TacheVte
    {
        protected override bool CanExecute(ContexteReplicateur ctx) { return true; }
    }

    /// <summary>The settings of the task's profile, as far as the tasks read them (the default country, numbers by key).</summary>
    public class ParamsEssai : IParamsValues
    {
        private readonly PreParamsComportement _Comportement = new PreParamsComportement();
        public readonly System.Collections.Generic.Dictionary<string, int> Nombres = new System.Collections.Generic.Dictionary<string, int>();
        public CultureInfo ProfilCulture { get { return CultureInfo.InvariantCulture; } }
        public ParamsSet Set { get { return null; } }
        public PreParamsTheme Theme { get { return null; } }
        public PreParamsComportement Comportement { get { return _Comportement; } }
        public PreParamsGraphs Graphs { get { return null; } }
        public LocalComportement LocalComportement { get { return null; } }
        public string No_Profil { get { return ""; } }
        public string No_Magasin { get; set; }
        public string XmlFilter { get { return ""; } }
        public string Username { get { return "essai"; } }
        public IOLicence.IOLicence Licence { get { return null; } }
        public bool Drafting { get; set; }
        public DateTime ValidityDate { get { return DateTime.MaxValue; } }
        public object GetValue(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public Color GetColor(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public string GetString(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public Font GetFont(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public int GetInt32(string Params_Key) { return Nombres[Params_Key]; }
        public long GetInt64(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public decimal GetDecimal(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public bool GetBool(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public DateTime GetDateTime(string Params_Key) { throw new NotSupportedException(Params_Key); }
        public void SetValue(string Params_Key, object Params_Value) { throw new NotSupportedException(Params_Key); }
        public void Sauvegarde(IContexteMetier IContexteMetier) { throw new NotSupportedException(); }
    }

    /// <summary>004's Pririfen tasks on files and rows the tests make.</summary>
    public class Tasks004Tests
    {
        private static ContexteReplicateur Contexte(string Pays)
        {
            ParamsEssai p = new ParamsEssai();
            p.Comportement.PaysDefaut = Pays;
            return new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = new DaemonEssai(), UserParams = p };
        }

        [Fact]
        public void PririfenClientCreatesThenUpdatesTheCustomerOfACard()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string map = new Random().Next(10000, 99999).ToString();
            string carte = "7" + new Random().Next(10000000, 99999999);
            // The files are fetched from an FTP server.
            ServeurEssai ftp = ServeurEssai.Ftp();
            string dossier = Path.Combine(ftp.Dossier, "new");
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "mag " + cle));
            string pays = Convert.ToString(BaseEssai.Sql("INSERT INTO pays (pays) VALUES (@p0) RETURNING no_pays", "pays " + cle));
            try
            {
                // Header, then the same card twice: the first line creates the customer, the second updates it.
                File.WriteAllText(Path.Combine(dossier, "client" + map + "-" + cle + ".csv"),
                    "x;carte;civ;nom;prenom;naissance;adr1;adr2;cp;ville;a;b;c;points\n" +
                    "1;000" + carte + ";mme;Durand" + cle + ";Anne;12/05/85;1 rue A;;69001;Lyon;;;;40\n" +
                    "2;" + carte + ";mr;Martin" + cle + ";Paul;03/02/1970;2 rue B;bat C;69002;Villeurbanne;;;;55\n", Encoding.UTF8);
                // A file of another mapping is not read.
                File.WriteAllText(Path.Combine(dossier, "client00000.csv"), "entete\n1;" + carte + "9;mme;Autre;X;;;;;;;;;1\n");
                CronArgsPririfenClient args = new CronArgsPririfenClient { URL = new VNWURL { Protocol = "pftp", Host = "127.0.0.1", Port = (ushort)ftp.Port, User = "essai", Password = "secret" } };
                args.MappingMagasin.Add(new CronArgsPririfen.MapMagasin { No_Magasin = mag, Mapping = map });
                TachePririfenClientEssai t = new TachePririfenClientEssai { Config = args.ToXml() };
                string res;
                ContexteReplicateur ctx = Contexte(pays);
                using (ctx)
                    res = t.Run(ctx, "essai");
                Assert.Equal("", res);

                Assert.Equal(1L, Convert.ToInt64(BaseEssai.Sql("SELECT count(DISTINCT c.no_membre) FROM code AS co JOIN codecarte AS cc USING (no_code) JOIN carte AS c USING (no_carte) WHERE co.code = @p0", carte)));
                string membre = Convert.ToString(BaseEssai.Sql("SELECT c.no_membre FROM code AS co JOIN codecarte AS cc USING (no_code) JOIN carte AS c USING (no_carte) WHERE co.code = @p0", carte));
                Assert.Equal("martin" + cle + "|paul|mr|1|3|2|1970", BaseEssai.Sql("SELECT nom || '|' || prenom || '|' || ident || '|' || sexe || '|' || jj1 || '|' || mm1 || '|' || aa1 FROM membre WHERE no_membre = @p0::bigint", membre));
                Assert.Equal("2 rue B|bat C|69002|villeurbanne|" + pays, BaseEssai.Sql("SELECT a.adresse1 || '|' || a.adresse2 || '|' || a.code_postal || '|' || a.ville || '|' || a.no_pays FROM membre AS m JOIN familleclient AS f USING (no_familleclient) JOIN adresses AS a ON (a.no_adresses = f.no_adresses) WHERE m.no_membre = @p0::bigint", membre));
                Assert.Equal(mag, Convert.ToString(BaseEssai.Sql("SELECT f.no_magasin FROM membre AS m JOIN familleclient AS f USING (no_familleclient) WHERE m.no_membre = @p0::bigint", membre)));
                Assert.Equal(55, Convert.ToInt32(BaseEssai.Sql("SELECT n_point FROM carte WHERE no_membre = @p0::bigint", membre)));
                Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM code WHERE code = @p0", carte + "9")));
                // Each file read is written to the fiscal audit log.
                Assert.Contains(ctx.ProgressTraitment.Logs.Lines, l => l.Level == LogLevel.AUDIT && l.Text.Contains("client" + map + "-" + cle + ".csv"));
            }
            finally
            {
                ftp.Dispose();
                BaseEssai.Sql("DELETE FROM familleclient WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM pays WHERE no_pays = @p0::bigint", pays);
            }
        }

        [Fact]
        public void PririfenClientStopsOnAShortLine()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string map = new Random().Next(10000, 99999).ToString();
            string dossier = Path.Combine(Path.GetTempPath(), "pririfen-" + cle);
            Directory.CreateDirectory(dossier);
            try
            {
                File.WriteAllText(Path.Combine(dossier, "client" + map + ".csv"), "entete\n1;42;mme;Court\n");
                CronArgsPririfenClient args = new CronArgsPririfenClient { URL = new VNWURL { Path = dossier } };
                args.MappingMagasin.Add(new CronArgsPririfen.MapMagasin { No_Magasin = "1", Mapping = map });
                TachePririfenClientEssai t = new TachePririfenClientEssai { Config = args.ToXml() };
                using (ContexteReplicateur ctx = Contexte("1"))
                {
                    string res = t.Run(ctx, "essai");
                    // The error names the line being read.
                    Assert.Contains("ArgumentOutOfRangeException", res);
                    Assert.EndsWith("1;42;mme;Court", res.TrimEnd());
                }
            }
            finally
            {
                Directory.Delete(dossier, true);
            }
        }

        [Fact]
        public void PririfenExportsShopsArticlesAndSalesToAFolder()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            int code = new Random().Next(1000, 9999);
            string dossier = Path.Combine(Path.GetTempPath(), "pririfen-" + cle);
            Directory.CreateDirectory(dossier);
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, ville) VALUES (@p0, @p1, 'Lyon') RETURNING no_magasin", code, "mag " + cle));
            string four = Convert.ToString(BaseEssai.Sql("INSERT INTO fournisseur (nom) VALUES (@p0) RETURNING no_fournisseur", "four " + cle));
            string marque = Convert.ToString(BaseEssai.Sql("INSERT INTO marque (libelle, no_fournisseur) VALUES (@p0, @p1::bigint) RETURNING no_marque", "marque " + cle, four));
            BaseEssai.Sql("INSERT INTO lienfourmarque (no_marque, no_fournisseur) VALUES (@p0::bigint, @p1::bigint)", marque, four);
            string modele = Convert.ToString(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, no_marque) VALUES (@p0, 'Pull', @p1::bigint) RETURNING no_modele", "M" + cle, marque));
            string critmod = Convert.ToString(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0::bigint, 'Rouge') RETURNING no_critmod", modele));
            string ean = "20" + new Random().Next(10000000, 99999999) + "123";
            string nocode = Convert.ToString(BaseEssai.Sql("INSERT INTO code (code, type) VALUES (@p0, 1) RETURNING no_code", ean));
            BaseEssai.Sql("INSERT INTO critcode (no_code, no_critmod) VALUES (@p0::bigint, @p1::bigint)", nocode, critmod);
            string ent = Convert.ToString(BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte, caisse) VALUES (@p0::bigint, @p1, 3) RETURNING no_entvte", mag, DateTime.Today.AddDays(-2)));
            string lig = Convert.ToString(BaseEssai.Sql("INSERT INTO ligvte (no_entvte, n_debit) VALUES (@p0::bigint, 49152) RETURNING no_ligvte", ent));
            BaseEssai.Sql("INSERT INTO detvte (no_ligvte, code, qt_vte, pv, pvt, remise, quarantaine) VALUES (@p0::bigint, @p1, 2, 12.5, 24, 1, 0)", lig, ean);
            try
            {
                CronArgsPririfen args = new CronArgsPririfen { URL = new VNWURL { Protocol = "file", Path = dossier }, ExportArticle = true, ExportMagasin = true, ExportVente = true, No_Fournisseur = four, NbJours = 5 };
                args.ListeMagasin.Add(mag);
                args.MappingMagasin.Add(new CronArgsPririfen.MapMagasin { No_Magasin = mag, Mapping = "P" + cle });
                TachePririfenEssai t = new TachePririfenEssai { Config = args.ToXml() };
                using (ContexteReplicateur ctx = new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = new DaemonEssai() })
                    Assert.Contains("3 fichier(s) exporté(s)", t.Run(ctx, "essai"));
                string jour = DateTime.Today.ToString("yyyyMMdd");
                Assert.Contains("P" + cle + ";" + code + ";mag " + cle + ";Lyon", File.ReadAllText(Path.Combine(dossier, "magasin" + jour + ".csv")));
                Assert.Equal(new[] { "code;code_modele;modele;declinaison;taille", ean + ";M" + cle + ";Pull;Rouge;" }, File.ReadAllLines(Path.Combine(dossier, "article" + jour + ".csv")));
                // The sales file reads as TacheVte reads it: a sale of 2 is a movement of -2.
                string[] vente = File.ReadAllLines(Path.Combine(dossier, "mvtstyleco" + "P" + cle + "-" + jour + ".txt")).Single().Split('|');
                Assert.Equal(new[] { "P" + cle, "3", "VTE", "49152", DateTime.Today.AddDays(-2).ToString("yyyyMMdd") }, vente.Skip(1).Take(5).ToArray());
                Assert.Equal(new[] { ean, "-2", "12.50", "1.00" }, vente.Skip(7).ToArray());
            }
            finally
            {
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM detvte WHERE no_ligvte = @p0::bigint", lig);
                BaseEssai.Sql("DELETE FROM ligvte WHERE no_ligvte = @p0::bigint", lig);
                BaseEssai.Sql("DELETE FROM entvte WHERE no_entvte = @p0::bigint", ent);
                BaseEssai.Sql("DELETE FROM critcode WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM code WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM critmod WHERE no_critmod = @p0::bigint", critmod);
                BaseEssai.Sql("DELETE FROM modele WHERE no_modele = @p0::bigint", modele);
                BaseEssai.Sql("DELETE FROM lienfourmarque WHERE no_marque = @p0::bigint", marque);
                BaseEssai.Sql("DELETE FROM marque WHERE no_marque = @p0::bigint", marque);
                BaseEssai.Sql("DELETE FROM fournisseur WHERE no_fournisseur = @p0::bigint", four);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
            }
        }

        [Fact]
        public void VteImportsPlainAndZippedSalesFilesIntoSalesDays()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string map = "v" + cle;
            string dossier = Path.Combine(Path.GetTempPath(), "vte-" + cle);
            Directory.CreateDirectory(dossier);
            string pays = Convert.ToString(BaseEssai.Sql("INSERT INTO pays (pays) VALUES (@p0) RETURNING no_pays", "pays " + cle));
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, no_pays) VALUES (@p0, @p1, @p2::bigint) RETURNING no_magasin", new Random().Next(1000, 9999), "mag " + cle, pays));
            string groupe = Convert.ToString(BaseEssai.Sql("INSERT INTO groupe_taxe (libelle) VALUES (@p0) RETURNING no_groupe_taxe", "tva " + cle));
            string taux = Convert.ToString(BaseEssai.Sql("INSERT INTO tauxtaxe (libelle, taux) VALUES (@p0, 20) RETURNING no_tauxtaxe", "20 " + cle));
            BaseEssai.Sql("INSERT INTO taxe (no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe) VALUES (@p0::bigint, @p1::bigint, 1, '2000-01-01', @p2::bigint)", groupe, pays, taux);
            string sf = Convert.ToString(BaseEssai.Sql("INSERT INTO sous_famille (code_rfs, libelle, no_groupe_taxe) VALUES (@p0, 'divers', @p1::bigint) RETURNING no_sous_famille", "SF" + cle, groupe));
            string modele = Convert.ToString(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, no_groupe_taxe) VALUES (@p0, 'Pull', @p1::bigint) RETURNING no_modele", "M" + cle, groupe));
            string critmod = Convert.ToString(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0::bigint, 'Rouge') RETURNING no_critmod", modele));
            string ean = "21" + new Random().Next(10000000, 99999999) + "456";
            string nocode = Convert.ToString(BaseEssai.Sql("INSERT INTO code (code, type) VALUES (@p0, 1) RETURNING no_code", ean));
            BaseEssai.Sql("INSERT INTO critcode (no_code, no_critmod) VALUES (@p0::bigint, @p1::bigint)", nocode, critmod);
            string reg = Convert.ToString(BaseEssai.Sql("INSERT INTO reglement (type_reg, libelle) VALUES ('rg', @p0) RETURNING no_reglement", "especes " + cle));
            try
            {
                // Day 1 in a plain file: ticket T1 of two lines (a known code, an unknown one with a discount);
                // day 2 in a zip. Quantities are stock movements: -2 is a sale of 2.
                File.WriteAllText(Path.Combine(dossier, "mvtstyleco-" + cle + ".txt"),
                    "1|" + map + "|x|VTE|T1|20260301|x|" + ean + "|-2|10.00|.00\n" +
                    "2|" + map + "|x|VTE|T1|20260301|x|99999|-1|5.00|1.00\n" +
                    "3|" + map + "|x|STK|T1|20260301|x|" + ean + "|4|0|0\n");
                using (FileStream fs = File.Create(Path.Combine(dossier, "mvtstyleco-" + cle + "b.zip")))
                using (ZipSecurizedArchive zip = new ZipSecurizedArchive(fs))
                {
                    string tmp = Path.Combine(dossier, "jour2.tmp");
                    File.WriteAllText(tmp, "1|" + map + "|x|VTE|T9|20260302|x|" + ean + "|-1|10.00|.00\n");
                    zip.AddFile(tmp, "mvtstyleco-" + cle + "c.txt");
                    File.Delete(tmp);
                }
                CronArgsVte args = new CronArgsVte { URL = new VNWURL { Path = dossier }, No_Sous_Famille = sf, Suppression = true };
                args.MappingMagasin.Add(new CronArgsPririfen.MapMagasin { No_Magasin = mag, Mapping = map });
                TacheVteEssai t = new TacheVteEssai { Config = args.ToXml() };
                string res;
                // The sale lines read the rounding of the service's user, as RepDaemon sets it at its start.
                TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
                using (ContexteReplicateur ctx = Contexte(pays))
                    try
                    {
                        Parametre.CurrentUser.Params = ctx.UserParams;
                        res = t.Run(ctx, "essai");
                    }
                    finally
                    {
                        Parametre.CurrentUser.Params = avant;
                    }
                Assert.True(!res.Contains("Exception"), res);

                Assert.Equal("2026-03-01|2026-03-02", BaseEssai.Sql("SELECT string_agg(to_char(date_vte, 'YYYY-MM-DD'), '|' ORDER BY date_vte) FROM entvte WHERE no_magasin = @p0::bigint", mag));
                string ent1 = Convert.ToString(BaseEssai.Sql("SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint AND date_vte = '2026-03-01'", mag));
                Assert.Equal(1L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM ligvte WHERE no_entvte = @p0::bigint", ent1)));
                Assert.Equal(ean + "|2|20.00;|1|4.00", BaseEssai.Sql("SELECT string_agg(COALESCE(d.code, '') || '|' || d.qt_vte || '|' || to_char(d.pvt, 'FM990.00'), ';' ORDER BY d.pvt DESC) FROM detvte AS d JOIN ligvte AS l USING (no_ligvte) WHERE l.no_entvte = @p0::bigint", ent1));
                Assert.Equal(sf, Convert.ToString(BaseEssai.Sql("SELECT d.no_sous_famille FROM detvte AS d JOIN ligvte AS l USING (no_ligvte) WHERE l.no_entvte = @p0::bigint AND d.qt_vte = 1", ent1)));
                // One cash payment balances the ticket.
                Assert.Equal(24m, Convert.ToDecimal(BaseEssai.Sql("SELECT sum(m.rg) FROM modreg AS m JOIN ligvte AS l USING (no_ligvte) WHERE l.no_entvte = @p0::bigint AND m.no_reglement = @p1::bigint", ent1, reg)));
                // The days were reposted and the plain file read deleted.
                Assert.Equal("3/3", BaseEssai.Sql("SELECT sum(n_detail) || '/' || sum(n_maj) FROM entvte WHERE no_magasin = @p0::bigint", mag));
                Assert.False(File.Exists(Path.Combine(dossier, "mvtstyleco-" + cle + ".txt")));
            }
            finally
            {
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM modreg WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM detvte WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM ligvte WHERE no_entvte IN (SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM entvte WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM reglement WHERE no_reglement = @p0::bigint", reg);
                BaseEssai.Sql("DELETE FROM critcode WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM code WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM critmod WHERE no_critmod = @p0::bigint", critmod);
                BaseEssai.Sql("DELETE FROM modele WHERE no_modele = @p0::bigint", modele);
                BaseEssai.Sql("DELETE FROM sous_famille WHERE no_sous_famille = @p0::bigint", sf);
                BaseEssai.Sql("DELETE FROM taxe WHERE no_groupe_taxe = @p0::bigint", groupe);
                BaseEssai.Sql("DELETE FROM tauxtaxe WHERE no_tauxtaxe = @p0::bigint", taux);
                BaseEssai.Sql("DELETE FROM groupe_taxe WHERE no_groupe_taxe = @p0::bigint", groupe);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM pays WHERE no_pays = @p0::bigint", pays);
            }
        }

        [Fact]
        public void VteReimportsAZippedTicketOfAnUpperCaseStoreCode()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string dossier = Path.Combine(Path.GetTempPath(), "vte-" + cle);
            Directory.CreateDirectory(dossier);
            string pays = Convert.ToString(BaseEssai.Sql("INSERT INTO pays (pays) VALUES (@p0) RETURNING no_pays", "pays " + cle));
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, no_pays) VALUES (@p0, @p1, @p2::bigint) RETURNING no_magasin", new Random().Next(1000, 9999), "mag " + cle, pays));
            string groupe = Convert.ToString(BaseEssai.Sql("INSERT INTO groupe_taxe (libelle) VALUES (@p0) RETURNING no_groupe_taxe", "tva " + cle));
            string sf = Convert.ToString(BaseEssai.Sql("INSERT INTO sous_famille (code_rfs, libelle, no_groupe_taxe) VALUES (@p0, 'divers', @p1::bigint) RETURNING no_sous_famille", "SF" + cle, groupe));
            // A code known to the base but linked to no model.
            string ean = "22" + new Random().Next(10000000, 99999999) + "789";
            string nocode = Convert.ToString(BaseEssai.Sql("INSERT INTO code (code, type) VALUES (@p0, 1) RETURNING no_code", ean));
            string reg = Convert.ToString(BaseEssai.Sql("INSERT INTO reglement (type_reg, libelle) VALUES ('rg', @p0) RETURNING no_reglement", "especes " + cle));
            try
            {
                // The store is mapped as "p<cle>" and the file writes it in capitals, as the Pririfen export does.
                CronArgsVte args = new CronArgsVte { URL = new VNWURL { Path = dossier }, No_Sous_Famille = sf, Suppression = true, ModifVte = true };
                args.MappingMagasin.Add(new CronArgsPririfen.MapMagasin { No_Magasin = mag, Mapping = "p" + cle });
                string zip = Path.Combine(dossier, "mvtstyleco-" + cle + ".zip");
                // The same ticket twice: the second run rewrites it.
                for (int i = 0; i < 2; i++)
                {
                    using (FileStream fs = File.Create(zip))
                    using (ZipSecurizedArchive z = new ZipSecurizedArchive(fs))
                    {
                        string tmp = Path.Combine(dossier, "jour.tmp");
                        File.WriteAllText(tmp, "1|P" + cle.ToUpper() + "|x|VTE|T1|20260305|x|" + ean + "|-3|10.00|.00\n");
                        z.AddFile(tmp, "mvtstyleco-" + cle + "a.txt");
                        File.Delete(tmp);
                    }
                    string res;
                    TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
                    using (ContexteReplicateur ctx = Contexte(pays))
                        try
                        {
                            Parametre.CurrentUser.Params = ctx.UserParams;
                            res = new TacheVteEssai { Config = args.ToXml() }.Run(ctx, "essai");
                        }
                        finally
                        {
                            Parametre.CurrentUser.Params = avant;
                        }
                    Assert.True(res.Trim() == "", res);
                    // The zip read is deleted from the source folder.
                    Assert.False(File.Exists(zip));
                }

                string ent = Convert.ToString(BaseEssai.Sql("SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint AND date_vte = '2026-03-05'", mag));
                Assert.Equal("|3|30.00|" + sf, BaseEssai.Sql("SELECT string_agg(COALESCE(d.code, '') || '|' || d.qt_vte || '|' || to_char(d.pvt, 'FM990.00') || '|' || d.no_sous_famille, ';') FROM detvte AS d JOIN ligvte AS l USING (no_ligvte) WHERE l.no_entvte = @p0::bigint", ent));
                // The rewritten ticket keeps one payment of its total.
                Assert.Equal("1|30.00", BaseEssai.Sql("SELECT count(*) || '|' || to_char(sum(m.rg), 'FM990.00') FROM modreg AS m JOIN ligvte AS l USING (no_ligvte) WHERE l.no_entvte = @p0::bigint AND m.quarantaine = 0", ent));
            }
            finally
            {
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM modreg WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM detvte WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM ligvte WHERE no_entvte IN (SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM entvte WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM reglement WHERE no_reglement = @p0::bigint", reg);
                BaseEssai.Sql("DELETE FROM code WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM sous_famille WHERE no_sous_famille = @p0::bigint", sf);
                BaseEssai.Sql("DELETE FROM groupe_taxe WHERE no_groupe_taxe = @p0::bigint", groupe);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM pays WHERE no_pays = @p0::bigint", pays);
            }
        }
    }
}
