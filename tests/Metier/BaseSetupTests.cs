using System;
using System.Linq;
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
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long grille = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", s));
            long autre = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", s + "b"));
            long choisie = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle) VALUES (@p0, 'a ' || @p1) RETURNING no_grille_qte", grille, s));
            BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle) VALUES (@p0, 'b ' || @p1)", grille, s);
            BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle) VALUES (@p0, 'autre ' || @p1)", autre, s);
            BaseEssai.Sql("INSERT INTO grille_qte (no_grille_taille, libelle, quarantaine) VALUES (@p0, 'ecartee ' || @p1, 1)", grille, s);

            using (ParamGestionQtes f = new ParamGestionQtes())
            {
                object retenue = null;
                f.OnSelect += (o, e) => retenue = e.ChampDeSelection;
                f.Filtre(grille.ToString());
                Browse.Browse liste = f.Controls.OfType<Browse.Browse>().Single();
                Assert.Equal(new[] { "a " + s, "b " + s }, liste.Items.Cast<Listes.BListViewItem>().Select(i => Convert.ToString(i.data[0].donnee)).ToArray());
                liste.Selected = 0;
                f.Choisir();
                Assert.Equal(choisie.ToString(), Convert.ToString(retenue));
            }
        }
    }
}
