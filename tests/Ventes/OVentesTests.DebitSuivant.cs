using System;
using Ventes;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>The till's next ticket, once one is saved.</summary>
    public partial class OVentesTests
    {
        /// <summary>Once the ticket is saved, the next one is started by this seller's code.</summary>
        private void Suivant(Caisse c, long Vendeur)
        {
            Attendre(() => Champ<OVentes.PhaseDeVente>(c.Vente, "_PhaseDeVente") == OVentes.PhaseDeVente.CodeCassier && c.Fenetre.ControlCaissier.Enabled, "till ready for the next ticket");
            c.Fenetre.ValeurCaissier = Vendeur.ToString();
            c.Fenetre.GetForm().Activate();
            c.Fenetre.ControlCaissier.Select();
            c.Fenetre.ControlNDebit.Select();
            Attendre(() => Champ<OVentes.PhaseDeVente>(c.Vente, "_PhaseDeVente") == OVentes.PhaseDeVente.Vente && c.Fenetre.ControlRecherche.Enabled, "next ticket open");
        }

        /// <summary>
        /// A ticket saved with a customer's card; the next ticket, another seller's, without a
        /// customer chosen, is saved without the card.
        /// </summary>
        [Fact]
        public void NextTicketWithoutCustomerIsSavedWithoutThePreviousCard()
        {
            Caisse c = Ouvrir();
            try
            {
                string carte, membre;
                string code = CarteAvecCode(c, out carte, out membre);
                long a;
                string article = Article(c, "Polo", 25m, out a);
                Lire(c, article);
                Scanner(c, code);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Payer(c);

                Suivant(c, Ligne("vendeur", "code_vendeur, nom, prenom", 4000 + new Random().Next(5000), "Martin", "Luc"));
                Lire(c, article);
                Payer(c);
                Assert.Equal(carte + "|", Convert.ToString(Valeur("SELECT string_agg(coalesce(no_carte::text, ''), '|' ORDER BY n_debit) FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
            }
            finally
            {
                Fermer(c);
            }
        }
    }
}
