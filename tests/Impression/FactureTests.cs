/*
 * Drives the invoice window from a test: Tous walks the window's control tree so controls are
 * found by name, text or type, and Choisir picks combo box entries by part of their text. After
 * Enregistrer saves, the facture row is read back with Scalaire and the report preview is looked
 * up among the open forms. Imprime then clicks "Imprimer" and polls the PDF folder, reading each
 * new PDF with pdftotext until one holds the expected text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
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
        /// <summary>
        /// Depth first, each control before its children, so controls nested in panels or group
        /// boxes are reached; the Single lookups count every match at any depth.
        /// </summary>
        private static IEnumerable<Control> Tous(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control d in Tous(c))
                    yield return d;
            }
        }

        /// <summary>
        /// Every item whose text contains Texte is selected in turn, so the last match wins; with
        /// no match the selection is left as it was.
        /// </summary>
        private static void Choisir(ComboBox c, string Texte)
        {
            for (int i = 0; i < c.Items.Count; i++)
                if (c.Items[i].ToString().Contains(Texte))
                    c.SelectedIndex = i;
        }

        /// <summary>
        /// Clicks the preview's "Imprimer" and gives the text of the PDF that CUPS-PDF writes for it (the new PDF that
        /// holds Texte), then removes the PDF.
        /// </summary>
        private static string Imprime(Form Apercu, string Texte)
        {
            DirectoryInfo dossier = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"));
            // One second back, so a PDF stamped in the same second as the click still counts.
            DateTime avant = DateTime.Now.AddSeconds(-1);
            Tous(Apercu).OfType<Button>().Single(b => b.Text == "Imprimer").PerformClick();
            // 300 passes with a 200 ms sleep after each give about 60 seconds before giving up.
            for (int i = 0; i < 300; i++, System.Threading.Thread.Sleep(200))
                foreach (FileInfo f in Directory.Exists(dossier.FullName) ? dossier.GetFiles("*.pdf") : new FileInfo[0])
                    if (f.LastWriteTime >= avant && f.Length > 0 && f.LastWriteTime < DateTime.Now.AddSeconds(-1))
                    {
                        // A PDF is only read once it was written since the click, is not empty and
                        // is over a second old, so a file still being written is skipped; "-"
                        // sends pdftotext's text to standard output.
                        ProcessStartInfo psi = new ProcessStartInfo("pdftotext", "\"" + f.FullName + "\" -");
                        psi.UseShellExecute = false;
                        psi.RedirectStandardOutput = true;
                        using (Process p = Process.Start(psi))
                        {
                            string texte = p.StandardOutput.ReadToEnd();
                            // A new PDF without Texte is left in place and read again on the next
                            // pass.
                            if (texte.Contains(Texte))
                            {
                                // Deleted so a later run does not read this invoice again.
                                f.Delete();
                                return texte;
                            }
                        }
                    }
            // Empty on timeout, so the caller's Contains assertion fails.
            return "";
        }

        /// <summary>
        /// An invoice to a company: its issuing shop, the company, the note and its date are saved on table
        /// facture, the window closes and the invoice's preview shows them with the shop's address;
        /// "Imprimer" prints them on the default printer (setup.sh's CUPS-PDF: a PDF in ~/PDF).
        /// </summary>
        [Fact]
        public void InvoiceToACompanyIsSavedThenPrinted()
        {
            // Unique names keep rows left by earlier runs from matching the combo box text.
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
                // The test expects this choice to be saved as typerecepteur 2.
                Tous(f).OfType<RadioButton>().Single(r => r.Text == "Société").Checked = true;
                Choisir((ComboBox)Tous(f).Single(c => c.Name == "vRecepteur"), nomSoc);
                // The note box is taken as the only multiline TextBox; a second one would make
                // Single throw.
                Tous(f).OfType<TextBox>().Single(t => t.Multiline).Text = "Livraison du 12";

                Assert.True(f.Enregistrer());

                // The company row is new, so at most one invoice refers to it.
                object no = Scalaire("SELECT no_facture FROM facture WHERE no_societe = @p0", long.Parse(soc));
                Assert.Equal(long.Parse(mag), Scalaire("SELECT no_magasin FROM facture WHERE no_facture = @p0", no));
                Assert.Equal(2, Scalaire("SELECT typerecepteur FROM facture WHERE no_facture = @p0", no));
                Assert.Equal("Livraison du 12", Scalaire("SELECT note FROM facture WHERE no_facture = @p0", no));
                // Compared with the database clock, not the test machine's.
                Assert.True((bool)Scalaire("SELECT datecreation > now() - interval '1 minute' FROM facture WHERE no_facture = @p0", no));
                Assert.True(f.IsDisposed || !f.Visible);
                // Last gives the most recently opened preview.
                VReport.VReportPreview apercu = Application.OpenForms.OfType<VReport.VReportPreview>().Last();
                Assert.Contains("Facture n° " + no, apercu.Contenu);
                Assert.Contains(nomMag, apercu.Contenu);
                Assert.Contains("1 place Bellecour 69002 Lyon", apercu.Contenu);
                Assert.Contains(nomSoc, apercu.Contenu);

                // The trailing "\n" keeps invoice 1 from matching the PDF of invoice 12.
                string pdf = Imprime(apercu, "Facture n° " + no + "\n");
                Assert.Contains(nomSoc, pdf);
                // Printing leaves the preview open, so the test closes it itself.
                Assert.True(apercu.Visible);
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

                // count(*) comes back as a long, hence 0L.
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
