using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Listes;
using quaveZa;
using Ventes;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// The point of sale (Ventes.OVentes driving its window Ventes.StandardVentes).
    /// </summary>
    public partial class OVentesTests
    {
        static OVentesTests()
        {
            // The user's settings as the till tests set them (VenteTests' static constructor).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
        }

        private static long Ligne(string table, string colonnes, params object[] valeurs)
        {
            string[] p = new string[valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO " + table + " (" + colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + table, valeurs));
        }

        /// <summary>The 12 digits followed by their EAN-13 check digit.</summary>
        private static string Ean13(string Douze)
        {
            int somme = 0;
            for (int i = 0; i < 12; i++)
                somme += (Douze[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return Douze + ((10 - somme % 10) % 10);
        }

        private static object Valeur(string requete, params object[] valeurs)
        {
            return BaseEssai.Sql(requete, valeurs);
        }

        private readonly System.Collections.Generic.List<string> _Messages = new System.Collections.Generic.List<string>();
        private readonly System.Collections.Generic.List<Form> _Attendues = new System.Collections.Generic.List<Form>();
        /// <summary>The dialogs a test opens on purpose.</summary>
        private readonly System.Collections.Generic.List<Type> _TypesAttendus = new System.Collections.Generic.List<Type>();
        private readonly System.Collections.Generic.List<string> _NomsAttendus = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Closes any other window that opens (a message box shown by a failed background step) and
        /// keeps its text, so that the test fails with it instead of waiting on it.
        /// </summary>
        private System.Windows.Forms.Timer Surveille()
        {
            System.Diagnostics.Trace.Listeners.Add(new Journal(_Messages));
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 200;
            t.Tick += delegate
            {
                foreach (Form f in new System.Collections.Generic.List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (_Attendues.Contains(f) || _TypesAttendus.Any(x => x.IsInstanceOfType(f)) || _NomsAttendus.Any(x => f.GetType().Name.Contains(x)) || !f.Visible || f.GetType().Name == "ProgressWindow") continue;
                    string texte = f.GetType().Name + ": " + f.Text;
                    foreach (Control c in f.Controls) texte += " | " + c.Text;
                    _Messages.Add(texte);
                    f.Close();
                }
            };
            t.Start();
            return t;
        }

        /// <summary>Keeps the errors the background steps trace.</summary>
        private sealed class Journal : System.Diagnostics.TraceListener
        {
            private readonly System.Collections.Generic.List<string> _Liste;
            public Journal(System.Collections.Generic.List<string> Liste) { _Liste = Liste; }
            private string _Debut = "";
            public override void Write(string message) { _Debut += message; }
            public override void WriteLine(string message) { lock (_Liste) _Liste.Add(_Debut + message); _Debut = ""; }
            // The application log's lines (category = level) are not failures of a background step.
            public override void WriteLine(string message, string category) { }
        }

        /// <summary>Pumps the window's messages until Condition holds (or fails after 30 s).</summary>
        private void Attendre(Func<bool> Condition, string Quoi)
        {
            DateTime fin = DateTime.Now.AddSeconds(30);
            while (!Condition())
            {
                if (_Messages.Count > 0) throw new InvalidOperationException(Quoi + ": " + string.Join(" // ", _Messages));
                if (DateTime.Now > fin) throw new TimeoutException(Quoi);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private static T Champ<T>(object o, string nom)
        {
            return (T)o.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static object Appel(object o, string nom, params object[] args)
        {
            return o.GetType().GetMethod(nom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// A sale at the till: the cashier's code opens a ticket, an article read by its barcode
        /// adds its line at the article's price, 50 in cash pays it and, when the cash amount is
        /// confirmed, the change is given back as a negative cash line, leaving nothing to pay;
        /// validating the ticket then writes it with its line and both cash rows.
        /// </summary>
        [Fact]
        public void SaleByBarcodePaidInCashGivesTheChangeBack()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime jour = DateTime.Today;
            long monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            long mag = Ligne("magasin", "nom, ville, code_magasin, no_monnaies", "Mag " + cle, "Lyon", 70, monnaie);
            long entvte = Ligne("entvte", "no_magasin, date_vte, caisse", mag, jour, 3);
            long vendeur = Ligne("vendeur", "code_vendeur, nom, prenom", 4000 + new Random().Next(5000), "Durand", "Paul");
            int codeVendeur = Convert.ToInt32(Valeur("SELECT code_vendeur FROM vendeur WHERE no_vendeur = @p0", vendeur));
            long especes = Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.EspeceLocale | RepCommon.ComportementReglement.EspèceSeul), monnaie, "ES" + cle, "Espèces");
            Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.NumTicket | RepCommon.ComportementReglement.IndexeConfirm), monnaie, "FT" + cle, "Fin de transaction");
            long modele = Ligne("modele", "code_modele, libelle", "M" + cle, "Pull " + cle);
            long critmod = Ligne("critmod", "no_modele, libelle", modele, "Rouge");
            long taille = Ligne("libtaille", "libelle", "XL");
            long article = Ligne("article", "no_critmod, no_libtaille, no_magasin, pva, stock", critmod, taille, mag, 32.5m, 5);
            string code = Ean13("29" + (1000000000L + new Random().Next(999999999)).ToString().Substring(0, 10));
            long nocode = Ligne("code", "code, type", code, 0);
            Ligne("critcode", "no_code, no_critmod, no_libtaille", nocode, critmod, taille);

            long pays = Ligne("pays", "pays", "France");
            long devise = Ligne("monnaies", "nom, symbole", "Dollar", "$");
            BaseEssai.Sql("UPDATE magasin SET no_pays = @p0, no_double_monnaie = @p2 WHERE no_magasin = @p1", pays, mag, devise);
            long taxe = Ligne("groupe_taxe", "libelle", "TVA " + cle);
            ParamVente.OptionVente.TaxeVenteDefaut = taxe.ToString();

            Form owner = new Form();
            owner.Show();
            _Attendues.Add(owner);
            System.Windows.Forms.Timer surveille = Surveille();
            OVentes vente = new OVentes();
            try
            {
                vente.Run(entvte.ToString(), owner, jour, 70, mag.ToString(), 3);
                IVentes fenetre = Champ<IVentes>(vente, "_FenetreVente");
                _Attendues.Add(fenetre.GetForm());
                Attendre(() => fenetre.GetForm().Visible && fenetre.ControlCaissier.Enabled, "window ready for the cashier's code");
                Assert.Equal(OVentes.PhaseDeVente.CodeCassier, Champ<OVentes.PhaseDeVente>(vente, "_PhaseDeVente"));

                // The cashier types the seller's code and leaves the field: the sale starts.
                fenetre.ValeurCaissier = vendeur.ToString();
                fenetre.GetForm().Activate();
                fenetre.ControlCaissier.Select();
                fenetre.ControlNDebit.Select();
                Attendre(() => Champ<object>(vente, "_DebitEncours") != null && fenetre.ControlRecherche.Enabled, "ticket open");

                vente.Add(code, fenetre.ControlRecherche);
                GestionBase.ClassWrite.TLigVte debit = Champ<GestionBase.ClassWrite.TLigVte>(vente, "_DebitEncours");
                Attendre(() => debit.DetVtes.Count == 1, "article line");
                Assert.Equal(32.5m, debit.DetVtes[0].PVT);
                Assert.Equal(32.5m, Champ<decimal>(vente, "_TotalDebit"));

                vente.AddReglement(especes.ToString(), 50m);
                Attendre(() => debit.ModRegs.Count == 1 && debit.ModRegs[0].Rg == 50m, "cash payment");

                Attendre(() => fenetre.ListReglement.Items.Count == 1, "payment shown");
                // The cashier confirms the cash amount (Tab in its cell): the change is given back.
                var reglements = fenetre.ListReglement;
                reglements.Selected = 0;
                reglements.ControlSaisies[fenetre.Montant.TypeSaisie].Donnee = 50m;
                Appel(vente, "ListReglement_ValideEdit", reglements, new EventArgsEdit(0, fenetre.Montant, reglements.ControlSaisies[fenetre.Montant.TypeSaisie]));
                Attendre(() => debit.ModRegs.Count == 2, "change line");

                Assert.Equal(-17.5m, debit.ModRegs[1].Rg);
                Assert.Equal(0m, Champ<decimal>(vente, "_TotalDebit"));

                // Validation saves the ticket, its article line and both cash rows.
                Assert.False(vente.FinDeDebit());
                Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0", entvte)) == 2, "ticket saved");
                Assert.Equal(1L, Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", entvte)));
                Assert.Equal(32.5m, Convert.ToDecimal(Valeur("SELECT d.pvt FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0 AND d.no_article = @p1 AND d.qt_vte = 1", entvte, article)));
                Assert.Equal("-17.5 50", Convert.ToString(Valeur("SELECT string_agg(m.rg::text, ' ' ORDER BY m.rg) FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0 AND m.no_reglement = @p1", entvte, especes)));
                // Then the till waits for the next cashier's code.
                Attendre(() => Champ<OVentes.PhaseDeVente>(vente, "_PhaseDeVente") == OVentes.PhaseDeVente.CodeCassier && fenetre.ControlCaissier.Enabled, "till ready for the next ticket");
            }
            finally
            {
                surveille.Stop();
                if (Champ<IVentes>(vente, "_FenetreVente") != null && !Champ<IVentes>(vente, "_FenetreVente").IsDisposed)
                    Champ<IVentes>(vente, "_FenetreVente").GetForm().Dispose();
                owner.Dispose();
            }
        }
    }
}
