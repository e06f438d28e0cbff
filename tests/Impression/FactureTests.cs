using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using Factures.Facturation;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Impression
{
    /// <summary>
    /// The professional invoice (015): entered in its window, saved, then printed through the report preview.
    /// </summary>
    public class FactureTests
    {
        private static IEnumerable<Control> Tous(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control d in Tous(c))
                    yield return d;
            }
        }

        private static void Choisir(ComboBox c, string Texte)
        {
            for (int i = 0; i < c.Items.Count; i++)
                if (c.Items[i].ToString().Contains(Texte))
                    c.SelectedIndex = i;
        }

        /// <summary>
        /// An invoice to a company: its issuing shop, the company and the note are saved on table
        /// facture, the window closes and the invoice's preview shows them with the shop's address.
        /// </summary>
        [Fact]
        public void InvoiceToACompanyIsSavedThenPrinted()
        {
            string nomMag = Unique("Emetteur");
            string mag = Ligne("magasin", "nom, code_magasin, adresse1, code_postal, ville", nomMag, 51, "1 place Bellecour", "69002", "Lyon");
            string nomSoc = Unique("Societe");
            string soc = Ligne("societe", "nom", nomSoc);
            VForm proprietaire = new VForm();
            proprietaire.Show();
            try
            {
                FactureForm f = new FactureForm();
                f.Show(proprietaire);
                Choisir((ComboBox)Tous(f).Single(c => c.Name == "vEmetteur"), nomMag);
                Tous(f).OfType<RadioButton>().Single(r => r.Text == "Société").Checked = true;
                Choisir((ComboBox)Tous(f).Single(c => c.Name == "vRecepteur"), nomSoc);
                Tous(f).OfType<TextBox>().Single(t => t.Multiline).Text = "Livraison du 12";

                Assert.True(f.Enregistrer());

                object no = Scalaire("SELECT no_facture FROM facture WHERE no_societe = @p0", long.Parse(soc));
                Assert.Equal(long.Parse(mag), Scalaire("SELECT no_magasin FROM facture WHERE no_facture = @p0", no));
                Assert.Equal(2, Scalaire("SELECT typerecepteur FROM facture WHERE no_facture = @p0", no));
                Assert.Equal("Livraison du 12", Scalaire("SELECT note FROM facture WHERE no_facture = @p0", no));
                Assert.True(f.IsDisposed || !f.Visible);
                VReport.VReportPreview apercu = Application.OpenForms.OfType<VReport.VReportPreview>().Last();
                Assert.Contains("Facture n° " + no, apercu.Contenu);
                Assert.Contains(nomMag, apercu.Contenu);
                Assert.Contains("1 place Bellecour 69002 Lyon", apercu.Contenu);
                Assert.Contains(nomSoc, apercu.Contenu);
                apercu.Close();
            }
            finally
            {
                proprietaire.Dispose();
            }
        }

        /// <summary>
        /// An invoice without a recipient is refused: nothing is written and the window stays open.
        /// </summary>
        [Fact]
        public void InvoiceWithoutRecipientIsRefused()
        {
            string nomMag = Unique("Emetteur");
            string mag = Ligne("magasin", "nom, code_magasin", nomMag, 52);
            VForm proprietaire = new VForm();
            proprietaire.Show();
            try
            {
                FactureForm f = new FactureForm();
                f.Show(proprietaire);
                Choisir((ComboBox)Tous(f).Single(c => c.Name == "vEmetteur"), nomMag);

                Assert.False(f.Enregistrer());

                Assert.Equal(0L, Scalaire("SELECT count(*) FROM facture WHERE no_magasin = @p0", long.Parse(mag)));
                Assert.True(f.Visible);
                f.Dispose();
            }
            finally
            {
                proprietaire.Dispose();
            }
        }
    }
}
