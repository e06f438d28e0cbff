using System;
using System.Linq;
using System.Windows.Forms;
using GestionBase.ClassWrite;
using Listes;
using quaveZa;
using Ventes;

namespace Tests.Ventes
{
    /// <summary>
    /// The till of the point-of-sale tests: a shop and its sales day, a seller, cash and the end of
    /// transaction, the window opened by OVentes.Run and a ticket started by the seller's code.
    /// </summary>
    public partial class OVentesTests
    {
        private sealed class Caisse
        {
            public string Cle;
            public DateTime Jour = DateTime.Today;
            public long Monnaie, Mag, EntVte, Vendeur, Especes;
            public OVentes Vente;
            public IVentes Fenetre;
            public Form Owner;
            public TLigVte Debit { get { return Champ<TLigVte>(Vente, "_DebitEncours"); } }
        }

        /// <summary>An article of the shop at this price, with its own barcode; gives the barcode.</summary>
        private static string Article(Caisse c, string Libelle, decimal Prix, out long NoArticle, string Prefixe = "29")
        {
            long modele = Ligne("modele", "code_modele, libelle", "M" + Guid.NewGuid().ToString("N").Substring(0, 10), Libelle + " " + c.Cle);
            long critmod = Ligne("critmod", "no_modele, libelle", modele, "Bleu");
            long taille = Ligne("libtaille", "libelle", "M");
            NoArticle = Ligne("article", "no_critmod, no_libtaille, no_magasin, pva, stock", critmod, taille, c.Mag, Prix, 5);
            string code = Ean13(Prefixe + (1000000000L + new Random().Next(999999999)).ToString().Substring(0, 10));
            long nocode = Ligne("code", "code, type", code, 0);
            Ligne("critcode", "no_code, no_critmod, no_libtaille", nocode, critmod, taille);
            return code;
        }

        /// <summary>
        /// The till open on today's sales day of a new shop, a ticket started by the seller's code.
        /// </summary>
        private Caisse Ouvrir(Action<Caisse> Avant = null)
        {
            Caisse c = new Caisse();
            c.Cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            c.Monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            c.Mag = Ligne("magasin", "nom, ville, code_magasin, no_monnaies", "Mag " + c.Cle, "Lyon", 70, c.Monnaie);
            c.EntVte = Ligne("entvte", "no_magasin, date_vte, caisse", c.Mag, c.Jour, 3);
            c.Vendeur = Ligne("vendeur", "code_vendeur, nom, prenom", 4000 + new Random().Next(5000), "Durand", "Paul");
            c.Especes = Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.EspeceLocale | RepCommon.ComportementReglement.EspèceSeul), c.Monnaie, "ES" + c.Cle, "Espèces");
            Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.NumTicket | RepCommon.ComportementReglement.IndexeConfirm), c.Monnaie, "FT" + c.Cle, "Fin de transaction");
            long pays = Ligne("pays", "pays", "France");
            long devise = Ligne("monnaies", "nom, symbole", "Dollar", "$");
            BaseEssai.Sql("UPDATE magasin SET no_pays = @p0, no_double_monnaie = @p2 WHERE no_magasin = @p1", pays, c.Mag, devise);
            ParamVente.OptionVente.TaxeVenteDefaut = Ligne("groupe_taxe", "libelle", "TVA " + c.Cle).ToString();

            if (Avant != null) Avant(c);
            c.Owner = new Form();
            c.Owner.Show();
            _Attendues.Add(c.Owner);
            _Surveille = Surveille();
            try
            {
                c.Vente = new OVentes();
                c.Vente.Run(c.EntVte.ToString(), c.Owner, c.Jour, 70, c.Mag.ToString(), 3);
                c.Fenetre = Champ<IVentes>(c.Vente, "_FenetreVente");
                _Attendues.Add(c.Fenetre.GetForm());
                Attendre(() => c.Fenetre.GetForm().Visible && c.Fenetre.ControlCaissier.Enabled, "window ready for the cashier's code");
                c.Fenetre.ValeurCaissier = c.Vendeur.ToString();
                c.Fenetre.GetForm().Activate();
                c.Fenetre.ControlCaissier.Select();
                c.Fenetre.ControlNDebit.Select();
                Attendre(() => c.Debit != null && c.Fenetre.ControlRecherche.Enabled, "ticket open");
            }
            catch
            {
                // A till that fails to open leaves no window behind for the next tests.
                if (c.Vente != null && c.Fenetre == null) c.Fenetre = Champ<IVentes>(c.Vente, "_FenetreVente");
                Fermer(c);
                throw;
            }
            return c;
        }

        private System.Windows.Forms.Timer _Surveille;

        private void Fermer(Caisse c)
        {
            if (_Surveille != null) _Surveille.Stop();
            if (c.Fenetre != null && !c.Fenetre.IsDisposed) c.Fenetre.GetForm().Dispose();
            c.Owner.Dispose();
        }

        /// <summary>A code read in the search field, then Tab (what the scanner sends).</summary>
        private static void Scanner(Caisse c, string Code)
        {
            c.Fenetre.ValeurRecherche = Code;
            typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c.Fenetre.ControlRecherche, new object[] { Keys.Tab });
        }

        /// <summary>An article's barcode read in the search field: its line is added.</summary>
        private void Lire(Caisse c, string Code)
        {
            int avant = c.Debit.DetVtes.Count;
            Scanner(c, Code);
            Attendre(() => c.Debit.DetVtes.Count == avant + 1, "article line");
        }

        /// <summary>The cashier types Valeur in a cell of a ticket line and confirms it.</summary>
        private static void Saisir(Caisse c, int Ligne, BColumnHeader Colonne, object Valeur)
        {
            var lignes = c.Fenetre.ListDetvte;
            lignes.Selected = Ligne;
            lignes.ControlSaisies[Colonne.TypeSaisie].Donnee = Valeur;
            EventArgsEdit e = new EventArgsEdit(Ligne, Colonne, lignes.ControlSaisies[Colonne.TypeSaisie]);
            Appel(c.Vente, "ListDetvte_ValideEdit", lignes, e);
        }

        /// <summary>Waits for a window of this type to open and gives it (it is then expected).</summary>
        private T Fenetre<T>(string Quoi) where T : Form
        {
            T f = null;
            _TypesAttendus.Add(typeof(T));
            Attendre(() => (f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible)) != null, Quoi);
            _Attendues.Add(f);
            return f;
        }

        /// <summary>A key pressed in the sale window (its ProcessCmdKey hands it to OVentes); true if handled.</summary>
        private static bool Touche(Caisse c, Keys Touche)
        {
            object[] args = { new Message(), Touche };
            return (bool)typeof(global::Ventes.StandardVentes).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c.Fenetre.GetForm(), args);
        }

        /// <summary>Waits for a message containing this text (the window closed) and forgets it.</summary>
        private void Message(string Contenu)
        {
            DateTime fin = DateTime.Now.AddSeconds(30);
            while (!_Messages.Any(m => m.Contains(Contenu)))
            {
                if (DateTime.Now > fin) throw new TimeoutException(Contenu + ": " + string.Join(" // ", _Messages));
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            _Messages.Clear();
        }

        /// <summary>The row of the ticket's list that shows this line.</summary>
        private static int Rang(Caisse c, TDetVte Ligne)
        {
            for (int i = 0; i < c.Fenetre.ListDetvte.Items.Count; i++)
                if (c.Fenetre.ListDetvte.GetChampDeReference(i) == Ligne) return i;
            throw new InvalidOperationException("line not shown");
        }

        /// <summary>Pays the rest in cash and validates: the ticket is saved (one more of the day).</summary>
        private void Payer(Caisse c)
        {
            decimal reste = Champ<decimal>(c.Vente, "_TotalDebit");
            int n = c.Debit.ModRegs.Count;
            long debits = Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte));
            c.Vente.AddReglement(c.Especes.ToString(), reste);
            Attendre(() => c.Debit.ModRegs.Count == n + 1, "cash payment");
            Xunit.Assert.False(c.Vente.FinDeDebit());
            Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte)) == debits + 1, "ticket saved");
        }

        /// <summary>Once the ticket is saved, the next one is started by this seller's code.</summary>
        private void Suivant(Caisse c, long Vendeur)
        {
            Attendre(() => Champ<global::Ventes.OVentes.PhaseDeVente>(c.Vente, "_PhaseDeVente") == global::Ventes.OVentes.PhaseDeVente.CodeCassier && c.Fenetre.ControlCaissier.Enabled, "till ready for the next ticket");
            c.Fenetre.ValeurCaissier = Vendeur.ToString();
            c.Fenetre.GetForm().Activate();
            c.Fenetre.ControlCaissier.Select();
            c.Fenetre.ControlNDebit.Select();
            Attendre(() => Champ<global::Ventes.OVentes.PhaseDeVente>(c.Vente, "_PhaseDeVente") == global::Ventes.OVentes.PhaseDeVente.Vente && c.Fenetre.ControlRecherche.Enabled, "next ticket open");
        }
    }
}
