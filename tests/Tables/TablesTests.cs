/*
 * Tests for the table classes, with helpers that the sale tests reuse. Each test seeds its own
 * rows with plain SQL through Ligne and Scalaire, then writes table objects through Envoie, which
 * sends their instructions to the replicator. It reads them back through Lire, which runs a read
 * inside a SQLDirectReader's RawTraitement event, and checks stored columns directly with
 * Scalaire. Labels come from Unique, so reruns on the same database do not collide. Row numbers
 * travel as strings, as the table classes hold them, and are parsed to long only when bound as SQL
 * parameters.
 */
using System;
using GestionBase.ClassRead;
using GestionBase.ClassWrite;
using LienSGBDM;
using Npgsql;
using RepClient;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Tables
{
    /// <summary>
    /// The table classes (GestionBase.ClassWrite): read through SQLDirectReader, written through the
    /// replicator, on rows the tests write themselves.
    /// </summary>
    public class TablesTests
    {
        /// <summary>
        /// Adds the first ten hex digits of a new GUID. The "N" format has no hyphens, so
        /// Unique("CB") gives "CB-" followed by ten hex characters.
        /// </summary>
        internal static string Unique(string prefixe)
        {
            return prefixe + "-" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        internal static object Scalaire(string sql, params object[] valeurs)
        {
            // Opens a new connection on every call, so each statement runs and commits on its own,
            // outside any replicator transaction.
            using (NpgsqlConnection c = new NpgsqlConnection(SqlSettings.Current.ConnectionString))
            {
                c.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
                {
                    // Parameters are named p0, p1, … in the order of valeurs, so the SQL text must
                    // refer to them as @p0, @p1, ….
                    for (int i = 0; i < valeurs.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, valeurs[i]);
                    // Gives the first column of the first row with PostgreSQL's type mapped to
                    // .NET, for example bigint to long and numeric to decimal. That is why the
                    // tests compare with 0L, 1L or 30m rather than plain ints.
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Inserts a row with plain SQL and gives back its number.
        /// </summary>
        internal static string Ligne(string table, string colonnes, params object[] valeurs)
        {
            // Builds one placeholder per value. Three values give "@p0, @p1, @p2", which Scalaire
            // binds in the same order.
            string[] p = new string[valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            // RETURNING no_ plus the table name relies on each table's key column being named that
            // way. The number is turned into a string, the form the table classes use.
            return Convert.ToString(Scalaire("INSERT INTO " + table + " (" + colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + table, valeurs));
        }

        internal static NoReturns Envoie(Instructions ins)
        {
            // On failure, the message's text becomes the assertion message. On success, StrErr
            // carries the XML from which NoReturns gets the numbers given to inserted rows, looked
            // up by table name.
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), ins);
            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            return NoReturns.LoadFromXML(m.StrErr);
        }

        /// <summary>
        /// Runs the reads as the program does: inside the scope of a reader on the settings' pool.
        /// </summary>
        internal static T Lire<T>(Func<SQLDirectReader, T> lecture)
        {
            T r = default(T);
            SQLDirectReader source = new SQLDirectReader(SGBDM.ListeConnexions);
            // The result is captured by the handler. If Execute never raises RawTraitement, Lire
            // returns default(T).
            source.RawTraitement += delegate (SQLDirectReader Reader) { r = lecture(Reader); };
            source.Execute(null);
            return r;
        }

        /// <summary>
        /// A payment type written as a new row (insert with its own number), read back with its
        /// currency and the currency's parity at the given date (joined), changed and rewritten (update).
        /// </summary>
        [Fact]
        public void PaymentTypeWrittenReadWithItsCurrencyAndRewritten()
        {
            // One currency with two parities at different start dates. A read dated between them
            // must pick the first rate, 0.9, and a read dated after both must pick 0.8.
            string monnaie = Ligne("monnaies", "nom, symbole", Unique("dollar"), "$");
            Ligne("parites", "no_monnaies, date_parite, taux", long.Parse(monnaie), new DateTime(2020, 1, 1), 0.9m);
            Ligne("parites", "no_monnaies, date_parite, taux", long.Parse(monnaie), new DateTime(2024, 1, 1), 0.8m);
            string type = Unique("CB");

            TReglement nouveau = new TReglement();
            nouveau.Type_Reg = type;
            nouveau.Libelle = "Carte bancaire";
            nouveau.No_Monnaies = monnaie;
            nouveau.ComportementReglement = ComportementReglement.CarteBleu;
            // The replicator numbers the new row, and that number must equal the one the read
            // gives back.
            string no = Envoie(nouveau.InstructionWrite()).ReturnNo_Interne("reglement");

            TReglement lu = Lire(s => TReglement.CreateOnTypeReg(type, new DateTime(2022, 6, 1), s));
            Assert.True(lu.ReadOk());
            Assert.Equal(no, lu.No_Interne);
            Assert.Equal("Carte bancaire", lu.Libelle);
            Assert.Equal(ComportementReglement.CarteBleu, lu.ComportementReglement);
            Assert.Equal("$", lu.Monnaies.Symbole);
            Assert.Equal(0.9m, lu.Monnaies.Parites.Taux);
            // An object read and left unchanged must produce no instructions, so reading alone
            // does not mark it for writing.
            Assert.Empty(lu.InstructionWrite());

            // Changing one field must give exactly one instruction, an update, not a new insert.
            lu.LibelleCourt = "CB";
            Instructions maj = lu.InstructionWrite();
            Assert.IsType<InstructionUpdate>(Assert.Single(maj));
            Envoie(maj);
            // Checked in the table itself, not through the class, so the update really reached the
            // database.
            Assert.Equal("CB", Scalaire("SELECT libellecourt FROM reglement WHERE no_reglement = @p0", long.Parse(no)));
            // Read again by number at today's date, which is after both start dates, so the later
            // parity, 0.8, applies.
            Assert.Equal(0.8m, Lire(s => TReglement.CreateOnReglement(no, DateTime.Today, s)).Monnaies.Parites.Taux);
        }

        /// <summary>
        /// A sub-family's taxes are those of the given country in force at the sale date: the later
        /// rate replaces the earlier one from its start date, another country's rate is not read.
        /// </summary>
        [Fact]
        public void SubFamilyTaxesFollowCountryAndDate()
        {
            string groupe = Ligne("groupe_taxe", "libelle", Unique("tva"));
            string pays = Ligne("pays", "pays", Unique("fr"));
            string autre = Ligne("pays", "pays", Unique("be"));
            string t196 = Ligne("tauxtaxe", "taux", 0.196m);
            string t20 = Ligne("tauxtaxe", "taux", 0.2m);
            string t21 = Ligne("tauxtaxe", "taux", 0.21m);
            // Two rates of the same tax group for the tested country with different start dates,
            // plus a rate for the other country only.
            Ligne("taxe", "no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe", long.Parse(groupe), long.Parse(pays), (int)TypeTaxe.TTC, new DateTime(2000, 1, 1), long.Parse(t196));
            Ligne("taxe", "no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe", long.Parse(groupe), long.Parse(pays), (int)TypeTaxe.TTC, new DateTime(2014, 1, 1), long.Parse(t20));
            Ligne("taxe", "no_groupe_taxe, no_pays, typetaxe, date_debut, no_tauxtaxe", long.Parse(groupe), long.Parse(autre), (int)TypeTaxe.TTC, new DateTime(2000, 1, 1), long.Parse(t21));
            string sf = Ligne("sous_famille", "code_rfs, libelle, no_groupe_taxe", "R1", Unique("rayon"), long.Parse(groupe));

            // One read dated between the two start dates and one after the later start.
            VSous_Famille avant = Lire(s => VSous_Famille.CreateToSousFamille(sf, pays, new DateTime(2010, 5, 1), s));
            VSous_Famille apres = Lire(s => VSous_Famille.CreateToSousFamille(sf, pays, new DateTime(2020, 5, 1), s));

            Assert.Equal("R1", avant.Code_Rfs);
            // Assert.Single checks that neither the superseded rate nor the other country's rate
            // is also read.
            Assert.Equal(0.196m, Assert.Single(avant.Groupe_Taxe.Taxes).TauxTaxe.Taux);
            Assert.Equal(0.2m, Assert.Single(apres.Groupe_Taxe.Taxes).TauxTaxe.Taux);
        }

        /// <summary>
        /// An article's price is its sale markdown or its promotion price, the lower one, from the
        /// operations running in its shop at the date; with none the article is in season.
        /// </summary>
        [Fact]
        public void ArticlePriceTakesTheLowerOfSaleAndPromotion()
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            string critmod = Ligne("critmod", "libelle", Unique("rouge"));
            string taille = Ligne("libtaille", "libelle", "M");
            // Article list price 20. The sale has markdowns 40 and 30, and the promotion price is
            // 35. The two operations overlap in time, and both are linked to the article's shop.
            string article = Ligne("article", "no_critmod, no_libtaille, no_magasin, pva", long.Parse(critmod), long.Parse(taille), long.Parse(magasin), 20m);
            string solde = Ligne("soldeentete", "libelle, date_debut, date_fin, promo", "soldes", new DateTime(2024, 1, 10), new DateTime(2024, 2, 10), false);
            string promo = Ligne("soldeentete", "libelle, date_debut, date_fin, promo", "promo", new DateTime(2024, 2, 1), new DateTime(2024, 2, 20), true);
            string smS = Ligne("soldemagasin", "no_soldeentete, no_magasin", long.Parse(solde), long.Parse(magasin));
            string smP = Ligne("soldemagasin", "no_soldeentete, no_magasin", long.Parse(promo), long.Parse(magasin));
            Ligne("soldeprix", "no_article, no_soldemagasin, pvs1, pvs2", long.Parse(article), long.Parse(smS), 40m, 30m);
            Ligne("soldeprix", "no_article, no_soldemagasin, pvs1", long.Parse(article), long.Parse(smP), 35m);

            // Dates fall, in order, in the sale only, in both operations, in the promotion only,
            // and in neither. The first two reads find the article by its attributes, the last two
            // by its number.
            TarificationArticle enSolde = Lire(s => TarificationArticle.CreateOnArticle(critmod, taille, magasin, new DateTime(2024, 1, 20), s));
            TarificationArticle lesDeux = Lire(s => TarificationArticle.CreateOnArticle(critmod, taille, magasin, new DateTime(2024, 2, 5), s));
            TarificationArticle enPromo = Lire(s => TarificationArticle.CreateOnNo_article(article, new DateTime(2024, 2, 15), s));
            TarificationArticle saison = Lire(s => TarificationArticle.CreateOnNo_article(article, new DateTime(2024, 3, 1), s));

            Assert.Equal(article, enSolde.No_Interne);
            Assert.Equal(StatutVte.Solde1, enSolde.StatutSolde);
            // Takes 30, from the second markdown column, not the 40 of the first.
            Assert.Equal(30m, enSolde.PVS);
            // With both running, the sale's 30 is below the promotion's 35, so the sale status is
            // kept.
            Assert.Equal(StatutVte.Solde1, lesDeux.StatutSolde);
            Assert.Equal(StatutVte.Solde2, enPromo.StatutSolde);
            Assert.Equal(35m, enPromo.PVS);
            Assert.Equal(StatutVte.Saison, saison.StatutSolde);
            // With no operation running, PVS is read as 0, not as the list price of 20.
            Assert.Equal(0m, saison.PVS);
        }
    }
}
