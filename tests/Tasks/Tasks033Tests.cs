/*
 * Runs the Ralvemex tasks from their "assembly|type" plug-in entry, each with an XML config and a
 * ContexteReplicateur built by Contexte. Each test makes its rows and a temporary folder under a
 * random 8-character key, and the finally block removes them again. ImportClient reads a customer
 * file into members, cards, codes and vouchers. Client turns card points into vouchers and writes
 * the customers back to a file. ImportVente writes sale headers, lines, details and payments from
 * a shop's file. Vente exports the shop's recent tickets. Files are checked with the same
 * LecteurFile.AvSplit on semicolons that the imports use, so an export can be read back field by
 * field.
 */
using System;
using System.IO;
using System.Linq;
using evleNex;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using Tests.Cron;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>033's Ralvemex tasks, created from their plug-in entry as RepDaemon does, on files and rows the tests make.</summary>
    public class Tasks033Tests
    {
        /// <summary>
        /// The context every task runs in, with a test daemon and empty rights;
        /// ParamsBonscadeauxJour is set to 30, which is the voucher lifetime the points test
        /// checks.
        /// </summary>
        private static ContexteReplicateur Contexte()
        {
            ParamsEssai p = new ParamsEssai();
            p.Nombres["ParamsBonscadeauxJour"] = 30;
            return new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = new DaemonEssai(), Rights = new IOLicence.Rights(), UserParams = p };
        }

        /// <summary>
        /// Returns n random decimal digits; each call uses a new Random, and the tests use it for
        /// codes unlikely to be in the database already.
        /// </summary>
        private static string Chiffres(int n)
        {
            Random r = new Random();
            return string.Concat(Enumerable.Range(0, n).Select(i => r.Next(0, 10).ToString()));
        }

        [Fact]
        public void ImportClientCreatesCustomersAndTheirVouchers()
        {
            // The key goes into the folder name and into every name the test inserts, so the rows
            // can be found and deleted afterwards.
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string dossier = Path.Combine(Path.GetTempPath(), "ralvemex-" + cle);
            Directory.CreateDirectory(dossier);
            // Every code is 12 digits; the privilege and the other code go on the second
            // customer's card, the third is the voucher's own code, and the last goes on the first
            // customer's card.
            string privilege = "99" + Chiffres(10), autre = "7" + Chiffres(11), bon = "98" + Chiffres(10), ailleurs = "7" + Chiffres(11);
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "mag " + cle));
            string typecarte = Convert.ToString(BaseEssai.Sql("INSERT INTO typecarte (libelle) VALUES (@p0) RETURNING no_typecarte", "privilege " + cle));
            // The stored country and province are lower case while the file writes them
            // capitalised, so the country match below only passes if the import ignores case.
            string pays = Convert.ToString(BaseEssai.Sql("INSERT INTO pays (pays, province) VALUES (@p0, 'rhone') RETURNING no_pays", "france" + cle));
            try
            {
                // A country and province that the pays table doesn't hold leave the customer without a country.
                File.WriteAllText(Path.Combine(dossier, "Clients.csv"),
                    "1;mme;Martin" + cle + ";Paul;;;1;;1;2;1990;2020-01-15 00:00:00;;;;;;;;Atlantide;Nord;" + ailleurs + ";2020-01-15 00:00:00;1800-01-01 00:00:00;0;;\n" +
                    "1;mme;Durand" + cle + ";Anne;0401;0602;2;;12;5;1985;2020-01-15 00:00:00;1 rue A;;;69001;Lyon;0478;0479;France" + cle + ";Rhone;" + privilege + "," + autre + ";2020-01-15 00:00:00;2027-01-01 00:00:00;120;anne@example.test;secret\n" +
                    "2;2026-01-10 00:00:00;;15,50;0;Avoir;2026-12-31 00:00:00;0;" + bon + ";" + privilege + "\n");
                // Only clients.csv is read.
                File.WriteAllText(Path.Combine(dossier, "autres.csv"), "1;x\n");
                // Gives the task only a folder path, plus the shop and the card type applied to
                // imported customers.
                CronArgsRalvemexImportClient args = new CronArgsRalvemexImportClient { URL = new VNWURL { Path = dossier }, No_Magasin = mag, No_Type_Carte = typecarte };
                CronTache t = CronTache.CreateFromOperation("evleNex|evleNex.TacheRalvemexImportClient");
                // The task reads its settings from this XML, so Config has to be set before Run.
                t.Config = args.ToXml();
                using (ContexteReplicateur ctx = Contexte())
                    Assert.Equal("", t.Run(ctx, "essai"));

                // Finds the second customer through the privilege code on its card.
                string membre = Convert.ToString(BaseEssai.Sql("SELECT c.no_membre FROM code AS co JOIN codecarte AS cc USING (no_code) JOIN carte AS c USING (no_carte) WHERE co.code = @p0", privilege));
                // Name and first name come back lower case, and the birth day, month and year come
                // from three separate fields (12, 5, 1985).
                Assert.Equal("durand" + cle + "|anne|2|12/5/1985|anne@example.test", BaseEssai.Sql("SELECT nom || '|' || prenom || '|' || sexe || '|' || jj1 || '/' || mm1 || '/' || aa1 || '|' || mail FROM membre WHERE no_membre = @p0::bigint", membre));
                // The address keeps postcode and city (lower cased), gets the pays row inserted
                // above, and the household belongs to the configured shop.
                Assert.Equal("69001|lyon|" + pays + "|" + mag, BaseEssai.Sql("SELECT a.code_postal || '|' || a.ville || '|' || a.no_pays || '|' || f.no_magasin FROM membre AS m JOIN familleclient AS f USING (no_familleclient) JOIN adresses AS a ON (a.no_adresses = f.no_adresses) WHERE m.no_membre = @p0::bigint", membre));
                // A card with a privilege code takes the configured type, its points and validity.
                Assert.Equal(typecarte + "|120|2027-01-01", BaseEssai.Sql("SELECT no_typecarte || '|' || n_point || '|' || to_char(date_validite, 'YYYY-MM-DD') FROM carte WHERE no_membre = @p0::bigint", membre));
                // Both comma-separated codes end up on the same card; sorting both sides makes the
                // comparison independent of insertion order.
                Assert.Equal(string.Join(",", new[] { autre, privilege }.OrderBy(s => s)), BaseEssai.Sql("SELECT string_agg(co.code, ',' ORDER BY co.code) FROM carte AS c JOIN codecarte AS cc USING (no_carte) JOIN code AS co USING (no_code) WHERE c.no_membre = @p0::bigint", membre));
                // COALESCE turns the missing country of the first customer into an empty text, so
                // the expected value ends with the separator.
                Assert.Equal("martin" + cle + "|", BaseEssai.Sql("SELECT m.nom || '|' || COALESCE(a.no_pays::text, '') FROM code AS co JOIN codecarte AS cc USING (no_code) JOIN carte AS c USING (no_carte) JOIN membre AS m USING (no_membre) JOIN familleclient AS f USING (no_familleclient) JOIN adresses AS a ON (a.no_adresses = f.no_adresses) WHERE co.code = @p0", ailleurs));
                // The voucher belongs to the member of the card codes given with it.
                Assert.Equal("15.50|" + membre, BaseEssai.Sql("SELECT to_char(b.montant, 'FM990.00') || '|' || b.no_membre FROM bon AS b JOIN code AS co ON (co.no_code = b.no_code) WHERE co.code = @p0", bon));
            }
            finally
            {
                // Children are deleted before the rows they point to: vouchers, then households of
                // the shop, then shop, card type and country.
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM bon WHERE no_code IN (SELECT no_code FROM code WHERE code = @p0)", bon);
                BaseEssai.Sql("DELETE FROM familleclient WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM typecarte WHERE no_typecarte = @p0::bigint", typecarte);
                BaseEssai.Sql("DELETE FROM pays WHERE no_pays = @p0::bigint", pays);
            }
        }

        [Fact]
        public void ClientTurnsPointsIntoVouchersAndExportsTheCustomers()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string dossier = Path.Combine(Path.GetTempPath(), "ralvemex-" + cle);
            Directory.CreateDirectory(dossier);
            string privilege = "99" + Chiffres(10);
            // Both members start with an empty mail and password, so the task has to fill them in.
            string membre = Convert.ToString(BaseEssai.Sql("INSERT INTO membre (nom, prenom, mail, motdepasse) VALUES (@p0, 'anne', '', '') RETURNING no_membre", "durand" + cle));
            string autre = Convert.ToString(BaseEssai.Sql("INSERT INTO membre (nom, prenom, mail, motdepasse) VALUES (@p0, 'paul', '', '') RETURNING no_membre", "martin" + cle));
            // The card holds 120 points and has no validity date.
            string carte = Convert.ToString(BaseEssai.Sql("INSERT INTO carte (no_membre, n_point, date_emit) VALUES (@p0::bigint, 120, '2020-01-15') RETURNING no_carte", membre));
            // Code type 3 is what the task reads as a privilege code here, so the mail and the
            // export line both use this code.
            string code = Convert.ToString(BaseEssai.Sql("INSERT INTO code (code, type) VALUES (@p0, 3) RETURNING no_code", privilege));
            BaseEssai.Sql("INSERT INTO codecarte (no_carte, no_code) VALUES (@p0::bigint, @p1::bigint)", carte, code);
            try
            {
                // A file-protocol URL makes the task write its export into the local folder.
                CronArgsRalvemexClient args = new CronArgsRalvemexClient { URL = new VNWURL { Protocol = "file", Path = dossier } };
                CronTache t = CronTache.CreateFromOperation("evleNex|evleNex.TacheRalvemexClient");
                t.Config = args.ToXml();
                using (ContexteReplicateur ctx = Contexte())
                    Assert.Equal("", t.Run(ctx, "essai"));

                // 120 points make two vouchers of 50, valid 30 days; 20 points stay on the card.
                Assert.Equal(20, Convert.ToInt32(BaseEssai.Sql("SELECT n_point FROM carte WHERE no_carte = @p0::bigint", carte)));
                // Both vouchers are 50.00, so the order string_agg returns them in does not
                // matter.
                Assert.Equal("50.00|50.00", BaseEssai.Sql("SELECT string_agg(to_char(montant, 'FM990.00'), '|') FROM bon WHERE no_membre = @p0::bigint", membre));
                // The lifetime matches the 30 days set in Contexte.
                Assert.Equal(30, Convert.ToInt32(BaseEssai.Sql("SELECT max(date_validite::date - date_emis::date) FROM bon WHERE no_membre = @p0::bigint", membre)));
                // A member without mail gets one made of the privilege code, and a password of its own.
                Assert.Equal(privilege + "@client-mail.example", BaseEssai.Sql("SELECT mail FROM membre WHERE no_membre = @p0::bigint", membre));
                // Two distinct non-empty values prove that both members got a password and that
                // the two passwords differ.
                Assert.Equal(2L, BaseEssai.Sql("SELECT count(DISTINCT motdepasse) FROM membre WHERE no_membre IN (@p0::bigint, @p1::bigint) AND motdepasse <> ''", membre, autre));
                string mdp = Convert.ToString(BaseEssai.Sql("SELECT motdepasse FROM membre WHERE no_membre = @p0::bigint", membre));
                // The customer file is written as Clients.Csv with every field quoted.
                string[] lignes = File.ReadAllLines(Path.Combine(dossier, "Clients.Csv"));
                string client = lignes.Single(l => l.Contains("\"durand" + cle + "\""));
                // The customer line is read back as the import reads it: codes, card dates, points, mail, password.
                string[] champs = ralrifen_Referencier.EDI.LecteurFile.AvSplit(client, ralrifen_Referencier.Common.TSeparateur.POINT_VIRGULE).ToArray();
                Assert.Equal("1", champs[0]);
                // Field 21 holds the card codes, 24 the remaining points, 25 the mail and 26 the
                // password.
                Assert.Equal(new[] { privilege, "20", privilege + "@client-mail.example", mdp }, new[] { champs[21], champs[24], champs[25], champs[26] });
                Assert.Equal(new DateTime(2020, 1, 15), RepCommon.StringSQL.FromSQLDateTime(champs[22]));
                // The card had no validity date; the export writes 1800-01-01 in its place, the
                // same value the import file of the first test uses.
                Assert.Equal(new DateTime(1800, 1, 1), RepCommon.StringSQL.FromSQLDateTime(champs[23]));
                // Each voucher is a type 2 line ending with the card code and a trailing
                // separator; two vouchers give two such lines.
                Assert.Equal(2, lignes.Count(l => l.StartsWith("\"2\";") && l.EndsWith("\"" + privilege + "\";")));
            }
            finally
            {
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM bon WHERE no_membre = @p0::bigint", membre);
                BaseEssai.Sql("DELETE FROM codecarte WHERE no_carte = @p0::bigint", carte);
                BaseEssai.Sql("DELETE FROM code WHERE no_code = @p0::bigint", code);
                BaseEssai.Sql("DELETE FROM carte WHERE no_carte = @p0::bigint", carte);
                BaseEssai.Sql("DELETE FROM membre WHERE no_membre IN (@p0::bigint, @p1::bigint)", membre, autre);
            }
        }

        [Fact]
        public void ImportVenteWritesTheShopsSalesFromItsFile()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string dossier = Path.Combine(Path.GetTempPath(), "ralvemex-" + cle);
            Directory.CreateDirectory(dossier);
            int code = 0;
            // The loop runs at least once (code starts at 0) and draws 4-digit shop codes until
            // one is not used by any shop.
            for (Random r = new Random(); code == 0 || Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM magasin WHERE code_magasin = @p0", code)) > 0; ) code = r.Next(1000, 9999);
            string pays = Convert.ToString(BaseEssai.Sql("INSERT INTO pays (pays) VALUES (@p0) RETURNING no_pays", "pays " + cle));
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, no_pays) VALUES (@p0, @p1, @p2::bigint) RETURNING no_magasin", code, "mag " + cle, pays));
            string groupe = Convert.ToString(BaseEssai.Sql("INSERT INTO groupe_taxe (libelle) VALUES (@p0) RETURNING no_groupe_taxe", "tva " + cle));
            // The sub-family carries a tax group; the model, its criterion and the code below link
            // the 13-digit item code to this sub-family.
            string sf = Convert.ToString(BaseEssai.Sql("INSERT INTO sous_famille (code_rfs, libelle, no_groupe_taxe) VALUES (@p0, 'divers', @p1::bigint) RETURNING no_sous_famille", "sf" + cle, groupe));
            string modele = Convert.ToString(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, no_groupe_taxe, no_sous_famille) VALUES (@p0, 'Pull', @p1::bigint, @p2::bigint) RETURNING no_modele", "M" + cle, groupe, sf));
            string critmod = Convert.ToString(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0::bigint, 'Rouge') RETURNING no_critmod", modele));
            string ean = "88" + Chiffres(11);
            string nocode = Convert.ToString(BaseEssai.Sql("INSERT INTO code (code, type) VALUES (@p0, 1) RETURNING no_code", ean));
            BaseEssai.Sql("INSERT INTO critcode (no_code, no_critmod) VALUES (@p0::bigint, @p1::bigint)", nocode, critmod);
            string reg = Convert.ToString(BaseEssai.Sql("INSERT INTO reglement (type_reg, libelle) VALUES (@p0, 'cheque') RETURNING no_reglement", "c" + cle));
            string[] debits = { "99" + Chiffres(10), "99" + Chiffres(10) };
            string typecarte = Convert.ToString(BaseEssai.Sql("INSERT INTO typecarte (libelle) VALUES (@p0) RETURNING no_typecarte", "debit " + cle));
            try
            {
                // A ticket of the rows TacheRalvemexVente exports: header, two items (a code, a sub-family), a payment.
                // Then two empty tickets of another till whose unknown debit cards each make a member.
                File.WriteAllText(Path.Combine(dossier, "Ventes" + code.ToString("0000") + ".Csv"),
                    "\"1\";\"" + mag + "\";\"4\";\"2026-04-02 00:00:00\";\"65536\";\"\";\"\";\"\";\"0\";\"0.0\";\"0.0\";\"0.0\";\"0\";\"false\";\"1800-01-01 00:00:00\";\"1\";\n" +
                    "\"2\";\"" + mag + "\";\"4\";\"2026-04-02 00:00:00\";\"65536\";\"\";\"\";\"" + ean + "\";\"2\";\"30,00\";\"15,00\";\"7,00\";\"0\";\"false\";\"\";\"2\";\n" +
                    "\"2\";\"" + mag + "\";\"4\";\"2026-04-02 00:00:00\";\"65536\";\"\";\"sf" + cle + "\";\"\";\"1\";\"4.50\";\"4.50\";\"0\";\"0\";\"true\";\"\";\"3\";\n" +
                    "\"3\";\"" + mag + "\";\"4\";\"2026-04-02 00:00:00\";\"65536\";\"\";\"C" + cle + "\";\"\";\"0\";\"34.50\";\"\";\"0.0\";\"0\";\"false\";\"\";\"4\";\n" +
                    string.Concat(debits.Select((d, i) => "\"1\";\"" + mag + "\";\"5\";\"2026-04-02 00:00:00\";\"" + (i + 1) + "\";\"Nouveau\";\"Client\";\"" + d + "\";\"0\";\"0.0\";\"0.0\";\"0.0\";\"0\";\"false\";\"2027-01-01 00:00:00\";\"1\";\n")));
                // No shop is configured here; the file's lines name the shop, and the card type is
                // used for cards the import creates.
                CronArgsRalvemexImportVente args = new CronArgsRalvemexImportVente { URL = new VNWURL { Path = dossier }, No_Type_Carte = typecarte };
                CronTache t = CronTache.CreateFromOperation("evleNex|evleNex.TacheRalvemexImportVente");
                t.Config = args.ToXml();
                string res;
                // The sale lines read the rounding of the service's user, as RepDaemon sets it at its start.
                TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
                using (ContexteReplicateur ctx = Contexte())
                    try
                    {
                        Parametre.CurrentUser.Params = ctx.UserParams;
                        res = t.Run(ctx, "essai");
                    }
                    finally
                    {
                        Parametre.CurrentUser.Params = avant;
                    }
                // Passing res as the message shows the task's error text when the test fails.
                Assert.True(res == "", res);

                // The header is found by shop, till 4 and sale date, the values the ticket lines
                // carry.
                string ent = Convert.ToString(BaseEssai.Sql("SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint AND caisse = 4 AND date_vte = '2026-04-02'", mag));
                string lig = Convert.ToString(BaseEssai.Sql("SELECT no_ligvte FROM ligvte WHERE no_entvte = @p0::bigint", ent));
                // Ordered by pvt descending, the 30.00 item comes first; it has a code and reaches
                // the sub-family through code, criterion and model, while the 4.50 line has no
                // code (COALESCE gives '') and names the sub-family directly.
                Assert.Equal(ean + "|2|30.00|" + sf + "|false;|1|4.50|" + sf + "|true", BaseEssai.Sql("SELECT string_agg(COALESCE(code, '') || '|' || qt_vte || '|' || to_char(pvt, 'FM990.00') || '|' || no_sous_famille || '|' || defectueux, ';' ORDER BY pvt DESC) FROM detvte WHERE no_ligvte = @p0::bigint", lig));
                // The file's payment type is upper case and the stored one lower case, so the
                // match ignores case; the amount is 34.50.
                Assert.Equal("34.50|" + reg, BaseEssai.Sql("SELECT to_char(rg, 'FM990.00') || '|' || no_reglement FROM modreg WHERE no_ligvte = @p0::bigint", lig));
                // Each member made for an unknown debit card gets a password of its own.
                Assert.Equal(2L, BaseEssai.Sql("SELECT count(DISTINCT motdepasse) FROM membre WHERE mail IN (@p0, @p1) AND motdepasse <> ''", debits[0] + "@clients.example", debits[1] + "@clients.example"));
            }
            finally
            {
                // Deletion runs from payments and details up to the shop and country, so no row is
                // removed while another still points to it.
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM modreg WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM detvte WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM ligvte WHERE no_entvte IN (SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM entvte WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM reglement WHERE no_reglement = @p0::bigint", reg);
                BaseEssai.Sql("DELETE FROM familleclient WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM codecarte WHERE no_code IN (SELECT no_code FROM code WHERE code IN (@p0, @p1))", debits[0], debits[1]);
                BaseEssai.Sql("DELETE FROM code WHERE code IN (@p0, @p1)", debits[0], debits[1]);
                // The members made by the import are found by the mail built from their debit
                // code.
                BaseEssai.Sql("DELETE FROM carte WHERE no_membre IN (SELECT no_membre FROM membre WHERE mail IN (@p0, @p1))", debits[0] + "@clients.example", debits[1] + "@clients.example");
                BaseEssai.Sql("DELETE FROM membre WHERE mail IN (@p0, @p1)", debits[0] + "@clients.example", debits[1] + "@clients.example");
                BaseEssai.Sql("DELETE FROM typecarte WHERE no_typecarte = @p0::bigint", typecarte);
                BaseEssai.Sql("DELETE FROM critcode WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM code WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM critmod WHERE no_critmod = @p0::bigint", critmod);
                BaseEssai.Sql("DELETE FROM modele WHERE no_modele = @p0::bigint", modele);
                BaseEssai.Sql("DELETE FROM sous_famille WHERE no_sous_famille = @p0::bigint", sf);
                BaseEssai.Sql("DELETE FROM groupe_taxe WHERE no_groupe_taxe = @p0::bigint", groupe);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM pays WHERE no_pays = @p0::bigint", pays);
            }
        }

        [Fact]
        public void VenteExportsTheShopsRecentTickets()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            string dossier = Path.Combine(Path.GetTempPath(), "ralvemex-" + cle);
            Directory.CreateDirectory(dossier);
            string carte = "99" + Chiffres(10);
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "mag " + cle));
            string membre = Convert.ToString(BaseEssai.Sql("INSERT INTO membre (nom, prenom) VALUES (@p0, 'anne') RETURNING no_membre", "durand" + cle));
            string nocarte = Convert.ToString(BaseEssai.Sql("INSERT INTO carte (no_membre, date_validite) VALUES (@p0::bigint, '2027-01-01') RETURNING no_carte", membre));
            string nocode = Convert.ToString(BaseEssai.Sql("INSERT INTO code (code, type) VALUES (@p0, 3) RETURNING no_code", carte));
            BaseEssai.Sql("INSERT INTO codecarte (no_carte, no_code) VALUES (@p0::bigint, @p1::bigint)", nocarte, nocode);
            string sf = Convert.ToString(BaseEssai.Sql("INSERT INTO sous_famille (code_rfs, libelle) VALUES (@p0, 'divers') RETURNING no_sous_famille", "sf" + cle));
            string reg = Convert.ToString(BaseEssai.Sql("INSERT INTO reglement (type_reg, libelle) VALUES (@p0, 'cheque') RETURNING no_reglement", "c" + cle));
            // A ticket of today (card, item, payment) and one of twenty days ago, older than NbJour.
            string lig = null;
            // One ticket today and one 20 days ago; n_debit is 7 and 27, and only today's ticket
            // is expected in the export.
            foreach (int jours in new[] { 0, 20 })
            {
                string ent = Convert.ToString(BaseEssai.Sql("INSERT INTO entvte (no_magasin, caisse, date_vte) VALUES (@p0::bigint, 4, current_date - @p1) RETURNING no_entvte", mag, jours));
                string l = Convert.ToString(BaseEssai.Sql("INSERT INTO ligvte (no_entvte, n_debit, no_carte) VALUES (@p0::bigint, @p1, @p2::bigint) RETURNING no_ligvte", ent, 7 + jours, nocarte));
                BaseEssai.Sql("INSERT INTO detvte (no_ligvte, no_sous_famille, qt_vte, pvt, pv, defectueux) VALUES (@p0::bigint, @p1::bigint, 2, 30, 15, true)", l, sf);
                BaseEssai.Sql("INSERT INTO modreg (no_ligvte, no_reglement, rg, date_dif) VALUES (@p0::bigint, @p1::bigint, 30, '2027-02-03')", l, reg);
                // Keeps the line number of the first pass, today's ticket, which the card line of
                // the export must carry.
                lig = lig ?? l;
            }
            try
            {
                // NbJour 10 leaves out the 20-day-old ticket; CodeMagasin 42 names the file
                // Ventes0042.Csv.
                CronArgsRalvemexVente args = new CronArgsRalvemexVente { URL = new VNWURL { Protocol = "file", Path = dossier }, No_Magasin = mag, CodeMagasin = 42, NbJour = 10 };
                CronTache t = CronTache.CreateFromOperation("evleNex|evleNex.TacheRalvemexVente");
                t.Config = args.ToXml();
                using (ContexteReplicateur ctx = Contexte())
                    Assert.Equal("", t.Run(ctx, "essai"));

                // Dates are exported as "yyyy-MM-dd HH:mm:ss", so a date-only sale shows midnight.
                string jour = DateTime.Today.ToString("yyyy-MM-dd") + " 00:00:00";
                // Every line repeats the shop number, till 4, today's date and n_debit 7 after its
                // own line type.
                string debut = "\"" + mag + "\";\"4\";\"" + jour + "\";\"7\";";
                string[] lignes = File.ReadAllLines(Path.Combine(dossier, "Ventes0042.Csv"));
                // Only today's ticket, its card line first, then its item, then its payment.
                Assert.Equal(new[] { "1", "2", "3" }, lignes.Select(l => l.Substring(1, 1)).ToArray());
                Assert.All(lignes, l => Assert.StartsWith("\"" + l.Substring(1, 1) + "\";" + debut, l));
                string[][] champs = lignes.Select(l => ralrifen_Referencier.EDI.LecteurFile.AvSplit(l, ralrifen_Referencier.Common.TSeparateur.POINT_VIRGULE).ToArray()).ToArray();
                // The card line carries the member's name and first name, the card code, the
                // card's validity date and the ticket line number.
                Assert.Equal(new[] { "durand" + cle, "anne", carte, "2027-01-01 00:00:00", lig }, new[] { champs[0][5], champs[0][6], champs[0][7], champs[0][14], champs[0][15] });
                // The item line carries the sub-family code, quantity 2, total 30, unit price 15,
                // and the defective flag written as "True".
                Assert.Equal(new[] { "sf" + cle, "2", "30", "15", "True" }, new[] { champs[1][6], champs[1][8], champs[1][9], champs[1][10], champs[1][13] });
                // The payment line carries its deferred date, the payment type and the amount 30.
                Assert.Equal(new[] { "2027-02-03 00:00:00", "c" + cle, "30" }, new[] { champs[2][5], champs[2][6], champs[2][9] });
            }
            finally
            {
                // Rows are deleted from payments down to shop and member, so each delete comes
                // after the rows that point to it.
                Directory.Delete(dossier, true);
                BaseEssai.Sql("DELETE FROM modreg WHERE no_reglement = @p0::bigint", reg);
                BaseEssai.Sql("DELETE FROM detvte WHERE no_sous_famille = @p0::bigint", sf);
                BaseEssai.Sql("DELETE FROM ligvte WHERE no_carte = @p0::bigint", nocarte);
                BaseEssai.Sql("DELETE FROM entvte WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM reglement WHERE no_reglement = @p0::bigint", reg);
                BaseEssai.Sql("DELETE FROM sous_famille WHERE no_sous_famille = @p0::bigint", sf);
                BaseEssai.Sql("DELETE FROM codecarte WHERE no_carte = @p0::bigint", nocarte);
                BaseEssai.Sql("DELETE FROM code WHERE no_code = @p0::bigint", nocode);
                BaseEssai.Sql("DELETE FROM carte WHERE no_carte = @p0::bigint", nocarte);
                BaseEssai.Sql("DELETE FROM membre WHERE no_membre = @p0::bigint", membre);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
            }
        }
    }
}
