/*
 * Checks MetierReferencier through a front-end context: CheckData validates, Sauvegarde writes
 * through the replicator, and LoadReferencier reads back. Scalaire reads the table over its own
 * Npgsql connection, so the assertions see the stored rows independently of the business objects.
 */
using System;
using System.Collections.Generic;
using LienSGBDM;
using norteRo.Metier;
using Npgsql;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Metier
{
    public class MetierTests
    {
        private static object Scalaire(string sql, params object[] valeurs)
        {
            using (NpgsqlConnection c = new NpgsqlConnection(SqlSettings.Current.ConnectionString))
            {
                c.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
                {
                    for (int i = 0; i < valeurs.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, valeurs[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// A referencer setting made with MetierReferencier is written through the replicator and
        /// gets its number; LoadReferencier reads it back, and a changed label saved again updates
        /// the same row.
        /// </summary>
        [Fact]
        public void ReferencierIsCreatedLoadedAndChangedThroughTheReplicator()
        {
            string libelle = "ref-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierReferencier cree = new MetierReferencier();
                cree.NoFournisseur = 4242;
                // The label is padded and upper-cased, but the stored value is expected trimmed
                // and lower-case, so "  REF-ABC " becomes "ref-abc".
                cree.Libelle = "  " + libelle.ToUpper() + " ";
                cree.DonneeXml = "<p/>";
                Assert.True(cree.CheckData(ctx, (s, e) => { }));
                cree.Sauvegarde(ctx, true);
                // After the save the object is no longer a creation, and RetourRef returns its new
                // number as text.
                Assert.False(cree.IsCreation());
                long no = long.Parse(cree.RetourRef());
                Assert.Equal(no, cree.NoParamReferencier);
                Assert.Equal(libelle, Scalaire("SELECT libelle FROM param_referencier WHERE no_param_referencier = @p0", no));

                MetierReferencier lu = MetierReferencier.LoadReferencier(ctx, no);
                Assert.Equal(4242L, lu.NoFournisseur);
                Assert.Equal(libelle, lu.Libelle);
                Assert.Equal("<p/>", lu.DonneeXml);

                lu.Libelle = libelle + "-bis";
                lu.Sauvegarde(ctx);
                Assert.Equal(libelle + "-bis", Scalaire("SELECT libelle FROM param_referencier WHERE no_param_referencier = @p0", no));
                // Only one row starting with the label proves the second save updated the row
                // instead of adding one.
                Assert.Equal(1L, Scalaire("SELECT count(*) FROM param_referencier WHERE libelle LIKE @p0", libelle + "%"));
            }
        }

        /// <summary>
        /// CheckData refuses a setting without a supplier (error 1) unless the handler forces it,
        /// and a setting never written loads as a new, empty one.
        /// </summary>
        [Fact]
        public void CheckDataRefusesAReferencierWithoutSupplier()
        {
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierReferencier m = new MetierReferencier();
                m.Libelle = "sans fournisseur";
                List<int> erreurs = new List<int>();
                // The handler receives each error, and only code 1 is raised here.
                Assert.False(m.CheckData(ctx, (s, e) => erreurs.Add(e.Erreur)));
                Assert.Equal(new List<int> { 1 }, erreurs);
                // Setting ForceValidation in the handler overrides the error, so CheckData returns
                // true.
                Assert.True(m.CheckData(ctx, (s, e) => e.ForceValidation = true));

                // -1 matches no row, so the result is a new object with a null number.
                MetierReferencier absent = MetierReferencier.LoadReferencier(ctx, -1);
                Assert.True(absent.IsCreation());
                Assert.Null(absent.NoParamReferencier);
            }
        }
    }
}
