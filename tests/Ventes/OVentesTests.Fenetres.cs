using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImpressionDirect;
using Tests.Screens;
using Ventes;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// The till as the user reaches it: from the Ventes menu, the seller's code typed, the payments'
    /// amounts left by Tab, the ticket on the ticket printer.
    /// </summary>
    public partial class OVentesTests
    {
        /// <summary>
        /// "Caisse du jour" opens today's till of this shop on the screen, its total label inside
        /// the window; the seller's code typed in the cashier's field (AutoCaissier off) starts a
        /// ticket under that seller.
        /// </summary>
        [Fact]
        public void TillFromTheMenuOpensOnTheScreenAndTheSellersCodeStartsATicket()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            long mag = Ligne("magasin", "nom, ville, code_magasin, no_monnaies, no_pays", "Mag " + cle, "Lyon", 72, monnaie, Ligne("pays", "pays", "France"));
            Ligne("entvte", "no_magasin, date_vte, caisse", mag, DateTime.Today, LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse);
            int code = 10000 + new Random().Next(80000);
            long vendeur = Ligne("vendeur", "code_vendeur, nom, prenom", code, "Martin", "Léa");
            Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.NumTicket | RepCommon.ComportementReglement.IndexeConfirm), monnaie, "FT" + cle, "Fin de transaction");
            quaveZa.ParamVente.OptionVente.TaxeVenteDefaut = Ligne("groupe_taxe", "libelle", "TVA " + cle).ToString();
            Assert.False(quaveZa.ParamVente.OptionVente.AutoCaissier);

            Form principale = new Form { IsMdiContainer = true };
            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            string magasinAvant = LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin;
            IVentes fenetre = null;
            try
            {
                using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                    Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
                LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin = mag.ToString();
                _Attendues.Add(principale);
                _TypesAttendus.Add(typeof(AutoVente));
                _TypesAttendus.Add(typeof(StandardVentes));
                _Surveille = Surveille();
                ListeVentesTests.Ouvrir(principale, "&Caisse du jour");
                Attendre(() => (fenetre = Application.OpenForms.OfType<IVentes>().FirstOrDefault(f => f.GetForm().Visible)) != null && fenetre.ControlCaissier.Enabled, "till window ready for the cashier's code");
                Form forme = fenetre.GetForm();
                Assert.True(Screen.FromControl(forme).WorkingArea.Contains(forme.Bounds), forme.Bounds.ToString());
                Label total = (Label)Essai.Champ(forme, "vTotal");
                Assert.True(total.Left >= 0 && total.Right <= total.Parent.ClientSize.Width && total.Parent.Width <= forme.ClientSize.Width, total.Bounds.ToString());

                // The cashier types the seller's code and leaves the field.
                fenetre.ControlCaissier.Text = code.ToString();
                forme.Activate();
                fenetre.ControlCaissier.Select();
                fenetre.ControlNDebit.Select();
                OVentes vente = (OVentes)Essai.Champ(forme, "_OVentes");
                Attendre(() => Champ<object>(vente, "_DebitEncours") != null && fenetre.ControlRecherche.Enabled, "ticket started by the seller's code");
                Assert.Equal(vendeur.ToString(), vente.InfoVente.Vendeur.No_Interne);
            }
            finally
            {
                if (_Surveille != null) _Surveille.Stop();
                if (fenetre != null && !fenetre.IsDisposed) fenetre.GetForm().Dispose();
                principale.Dispose();
                LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin = magasinAvant;
                Parametre.CurrentUser.Params = avant;
            }
        }

        /// <summary>
        /// Opening the till reads the service articles on a connection that it gives back: three tills
        /// opened one after the other leave fewer than three connections whose last query is that read.
        /// </summary>
        [Fact]
        public void TillOpeningsGiveBackTheConnectionOfTheServiceArticles()
        {
            const string lecture = "SELECT count(*) FROM pg_stat_activity WHERE datname = current_database() AND query = 'SELECT no_critmod, titre, texte FROM ticketservice'";
            long avant = Convert.ToInt64(Valeur(lecture));
            for (int i = 0; i < 3; i++)
                Fermer(Ouvrir());
            Assert.True(Convert.ToInt64(Valeur(lecture)) - avant < 3);
        }

        /// <summary>Tab in the cell editor open in the payments (what the keyboard sends to its text box).</summary>
        private static void TabMontant(Caisse c)
        {
            Control editeur = c.Fenetre.ListReglement.ControlSaisies[c.Fenetre.Montant.TypeSaisie].Control;
            editeur = editeur.Controls.OfType<TextBox>().FirstOrDefault() ?? editeur;
            typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(editeur, new object[] { Keys.Tab });
        }

        /// <summary>
        /// Two articles paid half in cash, half by card: each payment's code opens its amount, Tab
        /// leaving the card's amount asks the card terminal for it, the end-of-transaction code saves
        /// the ticket and the ticket printer prints it with both payments.
        /// </summary>
        [Fact]
        public void TwoArticlesPaidHalfInCashHalfByCardAskTheTerminalAndPrintTheTicket()
        {
            Caisse c = Ouvrir(x => Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.EspèceSeul | RepCommon.ComportementReglement.CommerçantCarte), x.Monnaie, "CB" + x.Cle, "Carte " + x.Cle));
            OptionsIDirect avant = ParamIDirect.OptionIDirect;
            string dossier = Path.Combine(Path.GetTempPath(), "ticket-" + c.Cle);
            Directory.CreateDirectory(dossier);
            string ticket = Path.Combine(dossier, "ticket.prn");
            OptionsIDirect o = new OptionsIDirect();
            o.PortTicket.SetFichier(ticket);
            ParamIDirect.OptionIDirect = o;
            try
            {
                long a1, a2;
                Lire(c, Article(c, "Pull", 10m, out a1));
                Lire(c, Article(c, "Jean", 20m, out a2));

                Scanner(c, "ES" + c.Cle);
                Attendre(() => c.Debit.ModRegs.Count == 1 && c.Fenetre.ListReglement.EnSaisie, "cash amount open");
                c.Fenetre.ListReglement.ControlSaisies[c.Fenetre.Montant.TypeSaisie].Donnee = 15m;
                TabMontant(c);
                Attendre(() => !c.Fenetre.ListReglement.EnSaisie && c.Debit.ModRegs[0].Rg == 15m, "cash amount");

                Scanner(c, "CB" + c.Cle);
                Attendre(() => c.Debit.ModRegs.Count == 2 && c.Fenetre.ListReglement.EnSaisie, "card amount open");
                Assert.Equal(15m, c.Debit.ModRegs[1].Rg);
                TabMontant(c);
                Message("TPE (stand-in) caisse 3 : 15");

                Scanner(c, "FT" + c.Cle);
                Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0", c.EntVte)) == 2, "ticket saved");
                Attendre(() => File.Exists(ticket) && File.ReadAllText(ticket).Contains("Carte " + c.Cle), "ticket printed");
                string texte = File.ReadAllText(ticket);
                Assert.Contains("Pull " + c.Cle, texte);
                Assert.Contains("Jean " + c.Cle, texte);
                Assert.Contains("Esp", texte);
            }
            finally
            {
                ParamIDirect.OptionIDirect = avant;
                Fermer(c);
                Directory.Delete(dossier, true);
            }
        }
    }
}
