/*
 * Tests of the reception and movement-list screens run against the test database. Each test
 * inserts its own rows, tagged with a fresh GUID fragment, then opens the forms either directly or
 * through the plugin menu. It drives them by setting controls and calling their private handlers
 * through reflection, then checks the rows and stock written. Two tests replace
 * Parametre.CurrentUser.Params through OuvrirListe, and in a finally block they dispose every open
 * form and restore the saved params before the database checks run.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using RepCommon;
using TemplateObjet;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// Reception against a supplier order (the business part of RecepCommande's automatic
    /// reception) and the closing of the reception on its lines screen (LignesReception).
    /// </summary>
    [Collection("UiLists")]
    public class ReceptionTests
    {
        /// <summary>
        /// Without Instance and NonPublic, GetField and GetMethod return null for the forms'
        /// private controls and handlers, and the next cast or Invoke fails.
        /// </summary>
        private const BindingFlags Prive = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Convert.ToInt64 turns a null scalar into 0, so a query with no value reads as 0 rather
        /// than throwing; a DBNull value would throw instead.
        /// </summary>
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>
        /// "Réception sur commande" on an order of the list (PlugInfos' list as the menu opens it,
        /// switched to the supplier orders) opens the reception on order: its header (EntRC) takes
        /// the chosen order, the automatic reception (RecepCommande) takes what remains of each of
        /// its lines (7 - 2 delivered - 1 cancelled = 4 of size S, 3 of size M) into a new reception
        /// of the store, linked to the order and its supplier, at the order's prices. Closing it from its lines
        /// (LignesRepCde) puts the pieces in stock and delivers the order's details.
        /// </summary>
        [Fact]
        public void UneReceptionSurCommandePrendSesLignes()
        {
            // The 12 hex characters make every code, name and label unique, so the lookups below
            // match only this run's rows.
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long col = Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            // Random.Next excludes its upper bound, so the store code lies in 100000..999998.
            long mag = Num("INSERT INTO magasin (nom, code_magasin) VALUES (@p0, @p1) RETURNING no_magasin", "M" + cle, new Random().Next(100000, 999999));
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long s = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle);
            long m = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 2) RETURNING no_libtaille", "M" + cle);
            long aS = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 1) RETURNING no_article", critmod, s, mag);
            long aM = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 0) RETURNING no_article", critmod, m, mag);
            long fourn = Num("INSERT INTO fournisseur (nom) VALUES (@p0) RETURNING no_fournisseur", "F" + cle);
            // The code is set 1000 above the highest existing one to stay clear of other orders,
            // and @p3 also fills entmulti. maj 2 marks the order as closed, which the order picker
            // requires (see the last test).
            long cde = Num("INSERT INTO entcde (no_collection, no_magasin, libelle, code_ent, entmulti, date_ent, maj, annulation, no_fournisseur) VALUES (@p0, @p1, @p2, @p3, @p3, now(), 2, false, @p4) RETURNING no_entcde",
                col, mag, cle, Num("SELECT COALESCE(MAX(code_ent), 0) + 1000 FROM entcde"), fourn);
            long lig = Num("INSERT INTO ligcde (no_entcde, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_ligcde", cde, critmod);
            // For size S, 7 ordered - 2 delivered - 1 cancelled leaves 4 to receive on a stock of
            // 1. Size M has 3 ordered and nothing delivered on a stock of 0.
            long dS = Num("INSERT INTO detcde (no_ligcde, no_article, qt_cde, qt_liv, qt_ann, pa, pv) VALUES (@p0, @p1, 7, 2, 1, 12.5, 30) RETURNING no_detcde", lig, aS);
            long dM = Num("INSERT INTO detcde (no_ligcde, no_article, qt_cde, pa, pv) VALUES (@p0, @p1, 3, 12.5, 30) RETURNING no_detcde", lig, aM);

            // OuvrirListe overwrites the current user's params, so they are saved here and put
            // back in the finally block.
            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            Form liste = OuvrirListe(col);
            try
            {
                ((RadioButton)Liste(liste, "vrCommandeFournisseur")).Checked = true;
                AvTextBox.AvCollection collection = (AvTextBox.AvCollection)Liste(liste, "avCollection1");
                // The collection box is set to this test's collection, so the list is expected to
                // show the new order first; the assertion below checks that row 0 is it.
                collection.Checked = false;
                collection.Choix = col.ToString();
                Browse.Browse commandes = (Browse.Browse)Liste(liste, "browseCde");
                commandes.Selected = 0;
                Assert.Equal(cde, Convert.ToInt64(commandes.ChampDeReference));
                // The handler is private and is called with a null sender; it opens the EntRC
                // header on the selected order.
                typeof(global::Mouvements.ListeMouvements).GetMethod("_ReceptCommande_Click", Prive).Invoke(liste, new object[] { null, EventArgs.Empty });

                Form entete = null;
                // Attendre polls until the form appears; Ouverte returns the latest undisposed
                // form of that type name.
                Assert.True(Screens.Essai.Attendre(() => (entete = Ouverte("EntRC")) != null));
                // The header holds the order number as a string, so the comparison uses
                // cde.ToString().
                Assert.Equal(cde.ToString(), Screens.Essai.Champ(entete, "No_EntCde"));
                Screens.Essai.Appeler(entete, "vOk_Click", null, EventArgs.Empty);
                Form recep = null;
                Assert.True(Screens.Essai.Attendre(() => (recep = Ouverte("RecepCommande")) != null && recep.Visible));
                ((RadioButton)Screens.Essai.Champ(recep, "vRadioAllcde")).Checked = true;
                ((RadioButton)Screens.Essai.Champ(recep, "vRadioAuto")).Checked = true;
                // Once "all the order" and "automatic" are chosen, OK fills the reception with
                // what remains of each order line: 4 of S and 3 of M.
                Screens.Essai.Appeler(recep, "vBOk_Click", null, EventArgs.Empty);
                // Closing RecepCommande leaves the LignesRepCde lines screen, which is looked up
                // without waiting.
                recep.Close();
                Form lignes = Ouverte("LignesRepCde");
                // Closing from the lines screen is the step that writes the stock and the order's
                // delivered quantities.
                Screens.Essai.Appeler(lignes, "vButtonCloturer_Click", null, EventArgs.Empty);
            }
            finally
            {
                // ToArray takes a copy because disposing a form removes it from
                // Application.OpenForms, and changing that collection while enumerating it throws.
                foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                    o.Dispose();
                Parametre.CurrentUser.Params = avant;
            }
            // The reception is found through its link to the order.
            long entmvt = Num("SELECT no_entmvt FROM entmvt WHERE no_entcde = @p0", cde);
            Assert.Equal(fourn.ToString(), Convert.ToString(BaseEssai.Sql("SELECT no_fournisseur FROM entmvt WHERE no_entmvt = @p0", entmvt)));
            // 7 - 2 - 1 = 4 pieces of S received against the S detail of the order.
            Assert.Equal(4, Num("SELECT d.qt_liv FROM detmvt AS d JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) WHERE l.no_entmvt = @p0 AND d.no_detcde = @p1", entmvt, dS));
            Assert.Equal(12.5m, Convert.ToDecimal(BaseEssai.Sql("SELECT d.pa FROM detmvt AS d JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) WHERE l.no_entmvt = @p0 AND d.no_detcde = @p1", entmvt, dM)));
            // The reception header must be marked as already updated once closed.
            Assert.Equal((int)OpMaj.ADejaMisAjour, Num("SELECT maj FROM entmvt WHERE no_entmvt = @p0", entmvt));
            // 1 in stock + 4 received = 5.
            Assert.Equal(5, Num("SELECT stock FROM article WHERE no_article = @p0", aS));
            // 0 in stock + 3 received = 3.
            Assert.Equal(3, Num("SELECT stock FROM article WHERE no_article = @p0", aM));
            // 2 already delivered + 4 now = 6.
            Assert.Equal(6, Num("SELECT qt_liv FROM detcde WHERE no_detcde = @p0", dS));
            // The order header's totals must leave nothing to receive.
            Assert.Equal(0, Num("SELECT qt_cde - qt_liv - qt_ann FROM entcde WHERE no_entcde = @p0", cde));
        }

        /// <summary>
        /// "Changement de collection, de magasins ou type d'un bon" on a validated receipt of the list:
        /// in ChangementDeX the coefficient box is ticked, then the new collection chosen; the receipt's
        /// store stays in the dialog, which accepts the change, and the receipt is copied into the new
        /// collection.
        /// </summary>
        [Fact]
        public void UnChangementDeCollectionDeReceptionGardeSonMagasin()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long col = Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long nouvelle = Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "N" + cle);
            long mag = Num("INSERT INTO magasin (nom, code_magasin) VALUES (@p0, @p1) RETURNING no_magasin", "M" + cle, new Random().Next(100000, 999999));
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long s = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle);
            long article = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 3) RETURNING no_article", critmod, s, mag);
            // The highest entmulti plus 1000 serves as both the multi-store number and the code of
            // the receipt.
            long multi = Num("SELECT COALESCE(MAX(entmulti), 0) + 1000 FROM entmvt");
            // maj 2 makes the receipt a validated one, which the collection change acts on.
            long rec = Num("INSERT INTO entmvt (no_collection, no_magasin, libelle, code_ent, entmulti, date_ent, flag_type, maj, annulation) VALUES (@p0, @p1, @p2, @p3, @p3, now(), @p4, 2, false) RETURNING no_entmvt",
                col, mag, cle, multi, (int)TypeMvt.ReceptionStd);
            long lig = Num("INSERT INTO ligmvt (no_entmvt, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_ligmvt", rec, critmod);
            Num("INSERT INTO detmvt (no_ligmvt, no_article, qt_liv, pa) VALUES (@p0, @p1, 3, 10) RETURNING no_detmvt", lig, article);

            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            Form liste = OuvrirListe(col);
            // -1 means the dialog has not been seen yet. The first tick that finds it stores the
            // store the dialog shows, and any later tick closes it.
            long vuMagasin = -1;
            try
            {
                ((RadioButton)Liste(liste, "vrReceptionFournisseur")).Checked = true;
                AvTextBox.AvCollection collection = (AvTextBox.AvCollection)Liste(liste, "avCollection1");
                collection.Checked = false;
                collection.Choix = col.ToString();
                Browse.Browse receptions = (Browse.Browse)Liste(liste, "browseRec");
                receptions.Selected = 0;
                Assert.Equal(rec, Convert.ToInt64(receptions.ChampDeReference));
                // _ColRec_Click does not return while ChangementDeX is up, so a WinForms timer
                // fills the dialog in from the message loop while the handler is still running.
                Timer t = new Timer { Interval = 200 };
                t.Tick += delegate
                {
                    Form dialogue = Ouverte("ChangementDeX");
                    if (dialogue == null) return;
                    // Still open after OK: the dialog refused the entry.
                    if (vuMagasin != -1) { dialogue.Close(); return; }
                    ((CheckBox)Screens.Essai.Champ(dialogue, "vCheckCoef")).Checked = true;
                    // The store is read after ticking the coefficient box and before changing the
                    // collection; the test expects it to still be the receipt's store.
                    vuMagasin = ((AvTextBox.AvRechFile)Screens.Essai.Champ(dialogue, "avMag")).ChoixNo;
                    ((CheckBox)Screens.Essai.Champ(dialogue, "vCheckCollection")).Checked = true;
                    ((AvTextBox.AvRechFile)Screens.Essai.Champ(dialogue, "avCollection")).ChoixNo = nouvelle;
                    // If OK is refused, the dialog stays open and the next tick closes it, so the
                    // handler returns and the count check below fails.
                    Screens.Essai.Appeler(dialogue, "vOk_Click", dialogue, EventArgs.Empty);
                };
                t.Start();
                try
                {
                    typeof(global::Mouvements.ListeMouvements).GetMethod("_ColRec_Click", Prive).Invoke(liste, new object[] { null, EventArgs.Empty });
                }
                finally
                {
                    // Stopping in finally keeps stray ticks from acting on forms opened later.
                    t.Stop();
                }
                // The receipt copied into the new collection is its only movement header there.
                Assert.True(Screens.Essai.Attendre(() => Num("SELECT count(*) FROM entmvt WHERE no_collection = @p0", nouvelle) == 1));
            }
            finally
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                    o.Dispose();
                Parametre.CurrentUser.Params = avant;
            }
            // The store shown in the dialog and the copy's store must both be the original
            // receipt's store.
            Assert.Equal(mag, vuMagasin);
            Assert.Equal(mag, Num("SELECT no_magasin FROM entmvt WHERE no_collection = @p0", nouvelle));
        }

        /// <summary>
        /// Opens the movement list as the Stock menu does, with the administrators' params and the given
        /// collection as default; the caller puts its params back.
        /// </summary>
        private static Form OuvrirListe(long col)
        {
            // The context only serves to load the profile's params and is disposed as soon as they
            // are loaded.
            using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
            // The list starts on this collection because it is the user's default collection.
            Parametre.CurrentUser.Params.Comportement.CollectionDefaut = col.ToString();
            // The list is the first VFormPluginEntry of the PlugInfos plugin; First throws if the
            // plugin has none.
            PlugIns.PluginEntry entree = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(global::Mouvements.PlugInfos).Assembly })
                .Plugins.Find(p => p is global::Mouvements.PlugInfos).Entries.First(e => e is PlugIns.VFormPluginEntry);
            return PlugIns.PluginMenus.Ouvrir(entree, null);
        }

        private static object Liste(Form F, string Nom)
        {
            // F must be a ListeMouvements, otherwise GetValue throws because the field belongs to
            // that type.
            return typeof(global::Mouvements.ListeMouvements).GetField(Nom, Prive).GetValue(F);
        }

        private static Form Ouverte(string Nom)
        {
            // LastOrDefault picks the most recently opened matching form and skips disposed ones;
            // it returns null when none is open.
            return Application.OpenForms.Cast<Form>().LastOrDefault(o => o.GetType().Name == Nom && !o.IsDisposed);
        }

        /// <summary>
        /// A supplier return closed from its lines screen takes its pieces out of stock; a price
        /// change slip closed the same way leaves the stock alone. Both are then validated.
        /// </summary>
        [Fact]
        public void UnRetourFournisseurSortDuStockUnChangementDePrixNon()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long mag = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "M" + cle);
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long s = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle);
            // Both slips draw on this single article, which starts with 10 pieces.
            long article = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 10) RETURNING no_article", critmod, s, mag);
            long multi = Num("SELECT COALESCE(MAX(entmulti), 0) + 1000 FROM entmvt");
            // The return runs first and takes 3 pieces (10 → 7). The price change then has to
            // leave 7, so both passes check the same figure.
            foreach (TypeMvt type in new[] { TypeMvt.RetourFournisseur, TypeMvt.ChangementPrix })
            {
                // maj -1 leaves the slip not yet updated, so closing it is what applies it.
                // multi++ gives each slip its own entmulti.
                long ent = Num("INSERT INTO entmvt (no_magasin, libelle, entmulti, flag_type, maj, annulation) VALUES (@p0, @p1, @p2, @p3, -1, false) RETURNING no_entmvt",
                    mag, cle, multi++, (int)type);
                long lig = Num("INSERT INTO ligmvt (no_entmvt, no_critmod) VALUES (@p0, @p1) RETURNING no_ligmvt", ent, critmod);
                Num("INSERT INTO detmvt (no_ligmvt, no_article, qt_liv) VALUES (@p0, @p1, 3) RETURNING no_detmvt", lig, article);
                object datas;
                using (ContexteFrontEnd c = new ContexteFrontEnd(new ProgressTraitment()))
                {
                    // DatasCdeRec is reached by type name, and the flag makes a missing type
                    // throw. LoadEntete loads the slip's header data, which the lines screen is
                    // built on, before the context is disposed.
                    datas = Type.GetType("Mouvements.DatasCdeRec, Mouvements", true).GetMethod("LoadEntete")
                        .Invoke(null, new object[] { c, MetierMvt.TypeRealMvt.Reception, ent, false, false });
                }
                // LignesReception is built from the loaded data; the screen is disposed when the
                // using block ends, after its closing handler has run.
                using (Form f = (Form)Activator.CreateInstance(Type.GetType("Mouvements.LignesReception, Mouvements", true), datas, false))
                {
                    f.GetType().GetMethod("vButtonCloturer_Click", Prive).Invoke(f, new object[] { null, EventArgs.Empty });
                }
                // Each slip, whatever its type, is marked as updated once closed.
                Assert.Equal((int)OpMaj.ADejaMisAjour, Num("SELECT maj FROM entmvt WHERE no_entmvt = @p0", ent));
                Assert.Equal(7, Num("SELECT stock FROM article WHERE no_article = @p0", article));
            }
        }

        /// <summary>
        /// The order picker of the reception on order (SelectionCde) lists, in the chosen
        /// collection, the closed orders (maj = 2) that still have pieces to receive; choosing one
        /// hands back its number, multi-store number and code.
        /// </summary>
        [Fact]
        public void LaSelectionDeCommandeNeProposeQueLesCommandesAReceptionner()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long col = Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            // Code 41 is closed with 5 - 1 - 1 = 3 pieces left, so it is the one order expected in
            // the list.
            long ouverte = Num("INSERT INTO entcde (no_collection, libelle, code_ent, entmulti, maj, annulation, qt_cde, qt_liv, qt_ann) VALUES (@p0, @p1, 41, 9041, 2, false, 5, 1, 1) RETURNING no_entcde", col, cle);
            // Code 42 is closed with 5 - 4 - 1 = 0 left, code 43 is not closed (maj -1) and code
            // 44 is cancelled; none of them may appear.
            Num("INSERT INTO entcde (no_collection, libelle, code_ent, entmulti, maj, annulation, qt_cde, qt_liv, qt_ann) VALUES (@p0, @p1, 42, 9042, 2, false, 5, 4, 1) RETURNING no_entcde", col, cle);
            Num("INSERT INTO entcde (no_collection, libelle, code_ent, entmulti, maj, annulation, qt_cde) VALUES (@p0, @p1, 43, 9043, -1, false, 5) RETURNING no_entcde", col, cle);
            Num("INSERT INTO entcde (no_collection, libelle, code_ent, entmulti, maj, annulation, qt_cde) VALUES (@p0, @p1, 44, 9044, 2, true, 5) RETURNING no_entcde", col, cle);

            using (global::Mouvements.ReceptionSurCommande.SelectionCde f = new global::Mouvements.ReceptionSurCommande.SelectionCde(false, col))
            {
                Browse.Browse liste = (Browse.Browse)f.GetType().GetField("browseCde", Prive).GetValue(f);
                // The list is only filled once GeneListe is called.
                liste.GeneListe();
                Assert.Single(liste.Items);
                liste.Selected = 0;
                // Choosing the selected row sets DialogResult to OK and exposes the order's
                // number, multi-store number and code.
                f.GetType().GetMethod("vSelect_Click", Prive).Invoke(f, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(ouverte.ToString(), f.No_EntCde);
                // The multi-store number comes back as a string and the code as a number.
                Assert.Equal("9041", f.Entmulti);
                Assert.Equal(41, f.Code_Ent);
                // A single chosen order gives a one-item list holding its number.
                Assert.Equal(new System.Collections.Generic.List<string> { ouverte.ToString() }, f.GetMultiCde());
            }
        }
    }
}
