using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ventes.GestionVente;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// The pending sales of a sales day (Ventes.GestionVente.ListeDebitAttente, opened by the sale
    /// window to resume one).
    /// </summary>
    public class ListeDebitAttenteTests
    {
        /// <summary>
        /// Of a day's tickets only the pending one is listed, with its total; choosing it hands back
        /// its number, and closing without a choice hands back "".
        /// </summary>
        [Fact]
        public void PendingTicketsOfTheDayListedAndChosenOneHandedBack()
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            string jour = Ligne("entvte", "no_magasin, date_vte", long.Parse(magasin), new DateTime(2024, 4, 2));
            string autreJour = Ligne("entvte", "no_magasin, date_vte", long.Parse(magasin), new DateTime(2024, 4, 3));
            string enAttente = Ligne("ligvte", "no_entvte, n_debit, flag, libelle", long.Parse(jour), 5L, 1, "Mme Martin");
            Ligne("detvte", "no_ligvte, qt_vte, pv, pvt", long.Parse(enAttente), 2, 9m, 18m);
            Ligne("ligvte", "no_entvte, n_debit, flag", long.Parse(jour), 6L, 0);
            Ligne("ligvte", "no_entvte, n_debit, flag", long.Parse(autreJour), 1L, 1);

            ListeDebitAttente liste = new ListeDebitAttente();
            liste.No_EntVte = jour;
            liste.ShowOwned(null);
            try
            {
                ListView l = liste.Controls.OfType<ListView>().Single();
                ListViewItem item = Assert.Single(l.Items.Cast<ListViewItem>());
                Assert.Equal("5", item.SubItems[0].Text);
                Assert.Equal("Mme Martin", item.SubItems[1].Text);
                Assert.Equal(18m, decimal.Parse(item.SubItems[2].Text));
                Assert.Equal("", liste.No_LigVte);

                item.Selected = true;
                typeof(ListView).GetMethod("OnItemActivate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(l, new object[] { EventArgs.Empty });
                Assert.Equal(enAttente, liste.No_LigVte);
                Assert.Equal(DialogResult.OK, liste.DialogResult);
            }
            finally
            {
                liste.Kill();
            }
        }
    }
}
