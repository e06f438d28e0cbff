/*
 * Tests of how MetierParametre reads and saves settings against the params tables. NouveauProfil
 * inserts a fresh profile for each test, with a GUID-suffixed user name, so rows from other runs
 * cannot affect the counts. The first test saves through SetValue and Sauvegarde, then reloads to
 * check values and row counts. The second seeds rows at several levels directly and checks which
 * value LoadFromRepMagasinProfil picks for each key.
 */
using System;
using norroZo.Parametre;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.Metier
{
    public class ParametreTests
    {
        private static long NouveauProfil()
        {
            // Returns the new no_profil; the GUID keeps the user name distinct across runs.
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur) VALUES (@p0) RETURNING no_profil", "essai-" + Guid.NewGuid().ToString("N")));
        }

        /// <summary>
        /// A profile's setting changed with SetValue lands in params_profil when saved and is read back;
        /// set back to its default it is rewritten in the same row. A store setting is not the
        /// profile's to change: nothing is written for it.
        /// </summary>
        [Fact]
        public void SettingSavedByMetierParametreLandsAndIsReadBack()
        {
            long profil = NouveauProfil();
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
            {
                // Loaded with an empty ParamsSet, paramsunelignesur2 still reads true before any
                // row exists for the profile.
                MetierParametre p = MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), profil.ToString());
                Assert.True(p.GetBool("paramsunelignesur2"));
                p.SetValue("paramsunelignesur2", false);
                // The row count of 1 and TailleDecimal still at 2 below show that this value was
                // neither stored nor applied.
                p.SetValue("tailledecimal", 5);
                p.Sauvegarde((IContexteMetier)ctx);
                // Values are stored as text, so a bool is written as "False".
                Assert.Equal("False", BaseEssai.Sql("SELECT params_value FROM params_profil WHERE no_profil = @p0 AND params_key = 'paramsunelignesur2'", profil));
                // The row's key is kept to show that the later save rewrites this same row instead
                // of adding another.
                long no = Convert.ToInt64(BaseEssai.Sql("SELECT no_params_profil FROM params_profil WHERE no_profil = @p0", profil));
                Assert.Equal(1L, BaseEssai.Sql("SELECT count(*) FROM params_profil WHERE no_profil = @p0", profil));
                Assert.Equal(2, p.Comportement.TailleDecimal);

                // A second load from the database, rather than the first object, proves that the
                // value was persisted; Theme reflects it as well.
                MetierParametre lu = MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), profil.ToString());
                Assert.False(lu.GetBool("paramsunelignesur2"));
                Assert.False(lu.Theme.ParamsUneligneSur2);

                lu.SetValue("paramsunelignesur2", true);
                lu.Sauvegarde(ctx);
                // Set back to true, the row remains and holds "True" rather than being deleted.
                Assert.Equal("True", BaseEssai.Sql("SELECT params_value FROM params_profil WHERE no_params_profil = @p0", no));
                Assert.Equal(1L, BaseEssai.Sql("SELECT count(*) FROM params_profil WHERE no_profil = @p0", profil));
            }
        }

        /// <summary>
        /// Levels are read from general to specific: a profile's row wins over the shared one, a row
        /// kept at another level than its parameter's is ignored, and a quarantined row is skipped.
        /// </summary>
        [Fact]
        public void MostSpecificLevelWinsAndOtherLevelsOrQuarantineAreIgnored()
        {
            // A GUID-based key prefix keeps these parameters apart from real ones and from other
            // runs.
            string cle = "essai" + Guid.NewGuid().ToString("N").Substring(0, 12);
            long profil = NouveauProfil();
            long magasin = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", cle));
            ParamsSet set = new ParamsSet();
            // Keys a and b are declared at profile level, and key c at All.
            set.Add(new Param(cle + "a", "defaut", ParamLocation.Profil));
            set.Add(new Param(cle + "b", "defaut", ParamLocation.Profil));
            set.Add(new Param(cle + "c", "defaut", ParamLocation.All));
            // Key a has a store row, which sits at a level other than its parameter's, and a
            // profile row, which is the one read.
            BaseEssai.Sql("INSERT INTO params_magasin (no_magasin, params_key, params_value) VALUES (@p0, @p1, 'magasin')", magasin, cle + "a");
            BaseEssai.Sql("INSERT INTO params_profil (no_profil, params_key, params_value) VALUES (@p0, @p1, 'profil')", profil, cle + "a");
            // Key b's only row is quarantined (quarantaine 1), so its default is read.
            BaseEssai.Sql("INSERT INTO params_profil (no_profil, params_key, params_value, quarantaine) VALUES (@p0, @p1, 'retire', 1)", profil, cle + "b");
            // Key c has a shared base row and a store-and-profile row, and the more specific row
            // wins.
            BaseEssai.Sql("INSERT INTO params_base (params_key, params_value) VALUES (@p0, 'commun')", cle + "c");
            BaseEssai.Sql("INSERT INTO params_magasin_profil (no_magasin, no_profil, params_key, params_value) VALUES (@p0, @p1, @p2, 'magasin et profil')", magasin, profil, cle + "c");
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
            {
                // Loaded for both the store and the profile, so every level is consulted.
                MetierParametre p = MetierParametre.LoadFromRepMagasinProfil(ctx, new IOLicence.IOLicence(), set, magasin.ToString(), profil.ToString());
                Assert.Equal("profil", p.GetString(cle + "a"));
                Assert.Equal("defaut", p.GetString(cle + "b"));
                Assert.Equal("magasin et profil", p.GetString(cle + "c"));
            }
            // Only the shared row is removed afterward; the other rows hang off this test's own
            // store and profile.
            BaseEssai.Sql("DELETE FROM params_base WHERE params_key = @p0", cle + "c");
        }
    }
}
