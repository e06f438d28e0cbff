using System;
using System.Linq;
using System.Windows.Forms;
using Listes;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// A ticket's detail: the window that the list of tickets of ListeVentes opens by its type name
    /// ("Ventes.DetailVente,Ventes") on the selected ticket.
    /// </summary>
    public class DetailVenteTests
    {
        /// <summary>
        /// A ticket with two lines (one of them in quarantine) and one payment: the detail shows the
        /// live line with its article and prices, and the payment.
        /// </summary>
        [Fact]
        public void TicketDetailShowsItsLiveLinesAndPayments()
        {
            DateTime jour = new DateTime(2024, 5, 14);
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 3);
            string ligvte = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), 17L);
            string modele = Ligne("modele", "libelle", Unique("modele"));
            string article = Unique("Pull");
            string critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), article);
            Ligne("detvte", "no_ligvte, code, no_critmod, qt_vte, pv, pvt", long.Parse(ligvte), "2001234", long.Parse(critmod), 2, 12.5m, 25m);
            Ligne("detvte", "no_ligvte, code, qt_vte, pv, pvt, quarantaine", long.Parse(ligvte), "2009999", 1, 4m, 4m, 1);
            string reglement = Ligne("reglement", "type_reg, libelle", Unique("ES"), Unique("Espèces"));
            Ligne("modreg", "no_ligvte, no_reglement, rg", long.Parse(ligvte), long.Parse(reglement), 25m);

            IBrowseRecordFormTemplate fiche = (IBrowseRecordFormTemplate)Activator.CreateInstance(Type.GetType("Ventes.DetailVente,Ventes", true));
            AvForm.VForm fenetre = fiche.CreateRecordWindow(null);
            try
            {
                fiche.LoadData(ligvte);
                global::Ventes.DetailVente detail = (global::Ventes.DetailVente)fiche;

                ListViewItem l = Assert.Single(detail.Lignes.Items.Cast<ListViewItem>());
                Assert.Equal("2001234", l.SubItems[0].Text);
                Assert.Equal(article, l.SubItems[1].Text);
                Assert.Equal("2", l.SubItems[2].Text);
                Assert.Equal(25m, decimal.Parse(l.SubItems[4].Text));
                ListViewItem r = Assert.Single(detail.Reglements.Items.Cast<ListViewItem>());
                Assert.Equal(25m, decimal.Parse(r.SubItems[1].Text));
                Assert.Contains("17", detail.Controls.OfType<Label>().Single().Text);
            }
            finally
            {
                fenetre.Kill();
            }
        }
    }
}
