/*
 * Drives two Windows Forms screens against the test database. Each test seeds rows with
 * BaseEssai.Sql, opens the form, sets its controls, and then checks the result from the form's own
 * output or by reading the tables back. Each test adds a fresh Guid fragment to its labels or
 * codes, so rows left by other runs never match its assertions.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BaseSetup;
using Xunit;

namespace Tests.Metier
{
    public class BaseSetupTests
    {
        /// <summary>
        /// The quantity-grid chooser lists only the grids of the size grid it is given; choosing
        /// one raises OnSelect with that grid's number.
        /// </summary>
        [Fact]
        public void QuantityGridChooserListsTheSizeGridsGridsAndReturnsTheChoice()
        {
            // These eight hex characters are added to every label below, so the label comparisons
            // at the end can only match rows created by this run.
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long grille = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", s));
            long autre = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", s + "b"));
            long choisie = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle) VALUES (@p0, 'a ' || @p1) RETURNING no_grille_qte", grille, s));
            BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle) VALUES (@p0, 'b ' || @p1)", grille, s);
            // Two rows that must not be listed: one belongs to the other size grid, and the next
            // is flagged quarantaine = 1.
            BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle) VALUES (@p0, 'autre ' || @p1)", autre, s);
            BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle, quarantaine) VALUES (@p0, 'ecartee ' || @p1, 1)", grille, s);

            using (ParamGestionQtes f = new ParamGestionQtes())
            {
                object retenue = null;
                // retenue stays null unless OnSelect fires, so the final assertion also proves the
                // event was raised.
                f.OnSelect += (o, e) => retenue = e.ChampDeSelection;
                f.Filtre(grille.ToString());
                Browse.Browse liste = f.Controls.OfType<Browse.Browse>().Single();
                // Only the "a" and "b" rows are expected, in that order, which leaves out the
                // other grid's row and the quarantined one.
                Assert.Equal(new[] { "a " + s, "b " + s }, liste.Items.Cast<Listes.BListViewItem>().Select(i => Convert.ToString(i.data[0].donnee)).ToArray());
                // Index 0 is the "a" row, whose number was kept in choisie.
                liste.Selected = 0;
                f.Choisir();
                Assert.Equal(choisie.ToString(), Convert.ToString(retenue));
            }
        }

        /// <summary>
        /// Searches all nested controls by name and returns the first match. If no control has that
        /// name, the found array is empty and indexing it throws IndexOutOfRangeException.
        /// </summary>
        private static Control Champ(Control Fiche, string Nom)
        {
            return Fiche.Controls.Find(Nom, true)[0];
        }

        /// <summary>
        /// A department is created in its record form (code, label, customs code), lands in rayon,
        /// reopens by its "R" reference with the code locked, and a changed label is saved; without
        /// a label the form refuses to save.
        /// </summary>
        [Fact]
        public void RayonIsCreatedAndChangedThroughItsRecordForm()
        {
            string code = "C" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            string reference;
            using (ParamRFSRayonModif f = new ParamRFSRayonModif())
            {
                f.LoadData("");
                Champ(f, "vTextBoxCodeR").Text = code;
                Assert.False(f.Save());
                Champ(f, "vTextBoxRayon").Text = "Chaussures";
                Champ(f, "schemaTextBoxCodeDouane").Text = "6403";
                Assert.True(f.Save());
                // The reference is "R" followed by the row number, so "R42" gives no = 42 below.
                reference = Convert.ToString(f.Reference);
                f.GetWindow().Dispose();
            }
            Assert.StartsWith("R", reference);
            long no = long.Parse(reference.Substring(1));
            Assert.Equal("Chaussures", BaseEssai.Sql("SELECT libelle FROM rayon WHERE no_rayon = @p0 AND coderayon = @p1 AND hscode = '6403'", no, code));

            using (ParamRFSRayonModif f = new ParamRFSRayonModif())
            {
                f.LoadData(reference);
                Assert.Equal(code, Champ(f, "vTextBoxCodeR").Text);
                // Reopened with an existing reference, the code field is disabled and only the
                // label is changed.
                Assert.False(Champ(f, "vTextBoxCodeR").Enabled);
                Champ(f, "vTextBoxRayon").Text = "Bottes";
                Assert.True(f.Save());
                f.GetWindow().Dispose();
            }
            Assert.Equal("Bottes", BaseEssai.Sql("SELECT libelle FROM rayon WHERE no_rayon = @p0", no));
            // A single row with this code proves the second Save updated the existing department
            // instead of inserting another. count(*) comes back as a long, hence 1L.
            Assert.Equal(1L, BaseEssai.Sql("SELECT count(*) FROM rayon WHERE coderayon = @p0", code));
        }
    }
}
