/*
 * Drives the stock revaluation window, Valorisation, against the test database by reading its
 * private fields and calling its private handlers through reflection. Each test inserts its own
 * rows, tagged with a fresh GUID. Each test also loads the parameters of a new profile into
 * CurrentUser.Params and restores the previous ones in a finally block. The first test follows a
 * receipt's model through an entered price, the timer's save and the apply step, and answers the
 * modal dialogs with a WinForms timer. The second test opens the window through the plug-in
 * manager and a card linker, then checks that only the chosen model is listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Listes;
using Mouvements;
using norteRo.Metier.Mouvement.Entrer;
using Parametre;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>Stock revaluation (Valorisation): prices entered per model, saved as you go, then applied.</summary>
    [Collection("UiLists")]
    public class ValorisationTests
    {
        /// <summary>
        /// Reads a non-public instance field declared on Valorisation by its exact name; a mistyped
        /// name makes GetField return null and the call fail with a NullReferenceException.
        /// </summary>
        private static T Champ<T>(object Objet, string Nom)
        {
            return (T)typeof(Valorisation).GetField(Nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Objet);
        }

        /// <summary>
        /// Invokes a non-public handler with the given arguments, which must match its parameters
        /// in count and type; an exception thrown by the handler arrives wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static void Appelle(Valorisation F, string Methode, params object[] Arguments)
        {
            typeof(Valorisation).GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(F, Arguments);
        }

        /// <summary>
        /// Opened on a receipt, the window lists its model and checks the receipt's line; a new
        /// buying price typed in the model row is saved by the timer in valorisation (with the
        /// line in valorisationlien) for the user's profile; "Appliquer", confirmed, writes it on
        /// the receipt's detail and empties the entries.
        /// </summary>
        [Fact]
        public void PriceEnteredOnAReceiptModelIsSavedThenApplied()
        {
            // The dash-free GUID makes the user name, model code and labels unique, so reruns on
            // the same database do not collide.
            string cle = Guid.NewGuid().ToString("N");
            // Each RETURNING key feeds the next insert: profile, then model, critmod under the
            // model, article on the critmod, receipt header, a line on that header for the
            // critmod, and a detail with quantity 3, buying price 10 and selling price 25.
            long profil = Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur) VALUES (@p0) RETURNING no_profil", "essai-" + cle));
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle));
            long critmod = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle));
            long article = Convert.ToInt64(BaseEssai.Sql("INSERT INTO article (no_critmod) VALUES (@p0) RETURNING no_article", critmod));
            long entete = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entmvt (libelle, date_ent) VALUES (@p0, now()) RETURNING no_entmvt", cle));
            long ligne = Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligmvt (no_entmvt, no_critmod) VALUES (@p0, @p1) RETURNING no_ligmvt", entete, critmod));
            long detail = Convert.ToInt64(BaseEssai.Sql("INSERT INTO detmvt (no_ligmvt, no_article, qt_liv, pa, pv) VALUES (@p0, @p1, 3, 10, 25) RETURNING no_detmvt", ligne, article));

            // The current parameters are kept so that the finally block can put them back for
            // later tests in the collection.
            IParamsValues avant = CurrentUser.Params;
            // The context only serves to load the new profile's parameters, so the window works
            // and saves under that profile.
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), profil.ToString());
            try
            {
                using (Valorisation f = new Valorisation())
                {
                    // Receipt numbers are passed as strings; one header with one line gives
                    // exactly one model row.
                    f.Setbon(new[] { entete.ToString() });
                    Browse.Browse modeles = Champ<Browse.Browse>(f, "bModeleV");
                    Assert.Equal(1, modeles.Items.Count);
                    // The row is selected before the receipt's lines are read, and the assertion
                    // then expects the single inserted line to be checked.
                    modeles.Selected = 0;
                    BrowseMouvement mouvements = Champ<BrowseMouvement>(f, "bMouvement");
                    Assert.Single(mouvements.GetMultiSelectCheck());

                    // The new price, 8, is wrapped in a ControlSaisie on a standalone TextBox; the
                    // event arguments point at row 0 and the bPa column.
                    ControlSaisie saisie = new ControlSaisie(new TextBox()) { Donnee = 8m };
                    Appelle(f, "bModeleV_ValideChampSaisie", modeles, new EventArgsEdit(0, Champ<Browse.BrowseColumnHeader>(f, "bPa"), saisie));
                    // The timer's tick is called directly, so the save happens at once and the
                    // rows can be checked on the next lines: one valorisation row with
                    // no_dispotaille NULL, and one valorisationlien row for the line.
                    Appelle(f, "timer1_Tick", f, EventArgs.Empty);
                    Assert.Equal(8m, Convert.ToDecimal(BaseEssai.Sql("SELECT pa FROM valorisation WHERE no_profil = @p0 AND no_critmod = @p1 AND no_dispotaille IS NULL", profil, critmod)));
                    Assert.Equal(1L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM valorisationlien WHERE no_profil = @p0 AND no_ligmvt = @p1", profil, ligne)));

                    // The confirmation is answered Yes; the log window that follows is closed.
                    Timer t = new Timer { Interval = 200 };
                    // OpenForms is copied into a list because clicking or closing a form changes
                    // that collection during the loop. The Valorisation window itself is skipped,
                    // a Yes button is clicked wherever one exists, and any other form is closed.
                    t.Tick += delegate
                    {
                        foreach (Form o in new List<Form>(Application.OpenForms.Cast()))
                        {
                            if (o == f) continue;
                            Button oui = Bouton(o, DialogResult.Yes);
                            if (oui != null) oui.PerformClick();
                            else o.Close();
                        }
                    };
                    // The timer is started before the click, because the apply handler blocks in
                    // its modal dialogs; the ticks run inside their message loops.
                    t.Start();
                    try
                    {
                        Appelle(f, "vButtonApplique_Click", f, EventArgs.Empty);
                    }
                    finally
                    {
                        // Stopping in finally keeps the timer from closing forms opened by later
                        // tests.
                        t.Stop();
                    }
                }
            }
            finally
            {
                CurrentUser.Params = avant;
            }
            // Checked after the window is disposed: the detail's buying price went from 10 to 8,
            // the selling price stays 25, and the profile's valorisation entries were emptied.
            Assert.Equal(8m, Convert.ToDecimal(BaseEssai.Sql("SELECT pa FROM detmvt WHERE no_detmvt = @p0", detail)));
            Assert.Equal(25m, Convert.ToDecimal(BaseEssai.Sql("SELECT pv FROM detmvt WHERE no_detmvt = @p0", detail)));
            Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM valorisation WHERE no_profil = @p0", profil)));
        }

        /// <summary>
        /// PlugInfos4's model-selection entry, opened by the stock-card linker on a model
        /// (LieurFiche.Ouvrir), lists only that model's rows, not those of another model.
        /// </summary>
        [Fact]
        public void TheModelSelectionEntryOpensTheWindowOnThatModel()
        {
            string cle = Guid.NewGuid().ToString("N");
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle));
            long choisi = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, "A" + cle));
            BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1)", modele, "B" + cle);

            long profil = Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur) VALUES (@p0) RETURNING no_profil", "essai-" + cle));

            PlugIns.PluginManager m = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(Valorisation).Assembly });
            PlugIns.PluginEntry entree = m.Plugins.Find(p => p is PlugInfos4).Entries.First(e => e is PlugIns.PluginSelectModele);
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), profil.ToString());
            try
            {
                using (Browse.Browse liste = new Browse.Browse())
                {
                    TelleLio.Lieur.LieurFiche lieur = TelleLio.Lieur.GenericLieurFiche.CreateForAddCol(liste, 0);
                    using (Valorisation f = (Valorisation)lieur.Ouvrir(entree.CallEntry, choisi.ToString()))
                    {
                        Browse.Browse modeles = Champ<Browse.Browse>(f, "bModeleV");
                        Assert.Equal(1, modeles.Items.Count);
                        Assert.Equal(choisi, Convert.ToInt64(modeles.GetCustomData(0, 1)));
                    }
                }
            }
            finally
            {
                CurrentUser.Params = avant;
            }
        }

        /// <summary>
        /// Depth-first search through nested controls; returns the first button carrying the given
        /// DialogResult, or null when none exists.
        /// </summary>
        private static Button Bouton(Control Parent, DialogResult Resultat)
        {
            foreach (Control c in Parent.Controls)
            {
                Button b = c as Button;
                if (b != null && b.DialogResult == Resultat) return b;
                Button d = Bouton(c, Resultat);
                if (d != null) return d;
            }
            return null;
        }
    }
}
