using System;
using System.Linq;
using System.Windows.Forms;
using GestionBase.ClassWrite;
using Tests.Screens;
using Ventes;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// The sale-modification window (Ventes.ModificationVte), as the detail button of the list of
    /// sales days opens it on a saved ticket; the till of OVentesTests writes that ticket.
    /// </summary>
    public partial class OVentesTests
    {
        /// <summary>
        /// A ticket saved at the till, chosen in the list of sales days: its detail opens the
        /// modification window on it, showing its line; Tab on its number reopens it, a second
        /// unit is typed on the line, paid in cash and validated by the window's button, which
        /// closes it; the ticket saved again carries the new quantity and total (no ticket added).
        /// The same for the last of the day's tickets when it is not the first.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void ModificationVteShowsTheSavedTicketFromTheListAndSavesItsChange(int Debits)
        {
            Caisse c = Ouvrir();
            Form principale = new Form { IsMdiContainer = true };
            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            ModificationVte fenetre = null;
            try
            {
                long article;
                string code = Article(c, "Pantalon", 30m, out article);
                for (int i = 0; i < Debits; i++)
                {
                    if (i > 0) Suivant(c, c.Vendeur);
                    Lire(c, code);
                    Payer(c);
                }
                string ligvte = Convert.ToString(Valeur("SELECT no_ligvte FROM ligvte WHERE no_entvte = @p0 ORDER BY n_debit DESC LIMIT 1", c.EntVte));
                c.Fenetre.GetForm().Dispose();

                _Attendues.Add(principale);
                // The user's settings as the front end loads them (ListeVentesTests).
                using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                    Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
                _TypesAttendus.Add(typeof(global::Ventes.ListeVentes));
                Form liste = ListeVentesTests.Ouvrir(principale, "&Journées de ventes");
                // The program's main window (the front end's), on which the till's loader calls back.
                AvForm.WindowsManager.Manager.MainWindow = principale;
                Browse.Browse jours = (Browse.Browse)Essai.Champ(liste, "browse1");
                Browse.Browse debits = (Browse.Browse)Essai.Champ(liste, "browse2");
                jours.Selected = ListeVentesTests.Rang(jours, c.EntVte.ToString());
                debits.Selected = ListeVentesTests.Rang(debits, ligvte);
                _TypesAttendus.Add(typeof(ModificationVte));
                ((Button)Essai.Champ(liste, "vDetailDebit")).PerformClick();

                fenetre = Fenetre<ModificationVte>("modification window");
                OVentes vente = (OVentes)typeof(StandardVentes).GetField("_OVentes", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(fenetre);
                Assert.True(vente.EnModif);
                Attendre(() => fenetre.ListDetvte.Items.Count == 1, "ticket line shown");
                TDetVte ligne = (TDetVte)fenetre.ListDetvte.GetChampDeReference(0);
                Assert.Equal(article.ToString(), ligne.Article.No_Interne);
                Assert.Equal(30m, ligne.PVT);
                Assert.StartsWith("Modification d'une vente", fenetre.Text);

                // The ticket's number is shown; Tab on it asks for the cashier's code, which
                // reopens the ticket for change.
                c.Vente = vente;
                c.Fenetre = fenetre;
                Assert.True(fenetre.ControlNDebit.Enabled);
                Assert.Equal(Convert.ToInt64(Valeur("SELECT n_debit FROM ligvte WHERE no_ligvte = @p0", long.Parse(ligvte))), fenetre.ValeurNDebit);
                typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(fenetre.ControlNDebit, new object[] { Keys.Tab });
                Attendre(() => fenetre.ControlCaissier.Enabled, "cashier's code asked");
                fenetre.ValeurCaissier = c.Vendeur.ToString();
                fenetre.Activate();
                fenetre.ControlCaissier.Select();
                fenetre.ControlNDebit.Select();
                Attendre(() => Champ<OVentes.PhaseDeVente>(vente, "_PhaseDeVente") == OVentes.PhaseDeVente.Vente, "ticket reopened");
                Assert.Same(ligne, c.Debit.DetVtes[0]);
                Saisir(c, 0, fenetre.Qte, 2);
                Assert.Equal(60m, c.Debit.DetVtes[0].PVT);
                Assert.Equal(30m, Champ<decimal>(vente, "_TotalDebit"));
                int n = c.Debit.ModRegs.Count;
                vente.AddReglement(c.Especes.ToString(), 30m);
                Attendre(() => c.Debit.ModRegs.Count == n + 1, "cash payment");
                // The window's Valider button validates the change, then the window closes.
                ((Button)Essai.Champ(fenetre, "vValider")).PerformClick();
                Attendre(() => fenetre.IsDisposed, "modification window closed");

                Attendre(() => Convert.ToInt32(Valeur("SELECT coalesce(sum(d.qt_vte), 0) FROM detvte d WHERE d.no_ligvte = @p0 AND d.quarantaine = 0", long.Parse(ligvte))) == 2, "change saved");
                Assert.Equal(60m, Convert.ToDecimal(Valeur("SELECT sum(d.pvt) FROM detvte d WHERE d.no_ligvte = @p0 AND d.quarantaine = 0", long.Parse(ligvte))));
                Assert.Equal(60m, Convert.ToDecimal(Valeur("SELECT sum(m.rg) FROM modreg m WHERE m.no_ligvte = @p0 AND m.quarantaine = 0", long.Parse(ligvte))));
                Assert.Equal((long)Debits, Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
            }
            finally
            {
                if (fenetre != null && !fenetre.IsDisposed) fenetre.Dispose();
                Fermer(c);
                principale.Dispose();
                AvForm.WindowsManager.Manager.MainWindow = null;
                Parametre.CurrentUser.Params = avant;
            }
        }
    }
}
