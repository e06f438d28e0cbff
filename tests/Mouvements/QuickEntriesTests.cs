/*
 * Checks that the two transfer quick entries of the PlugInfos3 plug-in each open a movement list
 * of their kind and, at once, an entry screen on a new movement of that kind. The current user's
 * settings are loaded from the profile the replicator reports, and a new collection is set as the
 * default. Each entry is then opened through PluginMenus.Ouvrir, and its business object gets a
 * label and a store before it is closed and saved. Once every window is disposed, the written row
 * is read back from mvtmagasin by that label. The replicator and the user's settings are global
 * state, so the outer finally puts them back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LienSGBDM;
using Mouvements;
using Mouvements.Mvt;
using norteRo.Metier.Mouvement;
using Xunit;
using static Tests.Screens.Essai;
using static Tests.Tables.TablesTests;

namespace Tests.Mouvements
{
    /// <summary>
    /// The quick entries of PlugInfos3, "Saisie des transferts" (TransfertDirect) and "Saisie des
    /// commandes internes" (TransfertCdeInterne), run as the front end runs a plug-in entry
    /// (PluginMenus.Ouvrir).
    /// </summary>
    [Collection("UiLists")]
    public class QuickEntriesTests
    {
        /// <summary>
        /// Shared by all runs of this class; gives the random number passed to Profil.
        /// </summary>
        private static readonly Random _Hasard = new Random();

        /// <summary>
        /// Each quick entry opens its list and at once the movement entry on a new movement of the
        /// list's kind in the user's default collection; closed, that movement is written with this
        /// kind, collection and label.
        /// </summary>
        [Fact]
        public void QuickEntriesOpenTheEntryOfANewMovementOfTheirKind()
        {
            // Ten hex characters keep the profile, store and collection names of this run apart
            // from earlier runs.
            string g = Guid.NewGuid().ToString("N").Substring(0, 10);
            string mag = Profil("qe-" + g, "x", "EmissionTransfertServiceMag", _Hasard.Next(100000, 999999), "Emet " + g);
            string collection = Ligne("collection", "libelle", "Col " + g);
            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            // Set before the settings load, because LoadFromProfil reads the profile number from
            // SGBDM.Replicateur.CurrentUser.
            SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "qe-" + g);
            try
            {
                using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                    Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), SGBDM.Replicateur.CurrentUser.No_Profil);
                // Set only after loading, because the load replaces Params and would drop this
                // default.
                Parametre.CurrentUser.Params.Comportement.CollectionDefaut = collection;

                PlugIns.Plugin p3 = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(ListeMouvements).Assembly }).Plugins.Find(p => p is PlugInfos3);
                foreach (PlugIns.PluginEntry entree in p3.Entries.Where(e => e is PlugIns.TransfertDirect || e is PlugIns.TransfertCdeInterne))
                {
                    // TransfertDirect is expected to give TRANSFERT, and TransfertCdeInterne to
                    // give C_TRANSF.
                    MetierMvt.TypeRealMvt genre = entree is PlugIns.TransfertDirect ? MetierMvt.TypeRealMvt.TRANSFERT : MetierMvt.TypeRealMvt.C_TRANSF;
                    // A unique label lets the query after the loop find exactly this movement.
                    string libelle = Unique("QE");
                    Form liste = PlugIns.PluginMenus.Ouvrir(entree, null);
                    try
                    {
                        Assert.Equal(genre, ((ListeMouvements)liste).CurrentShow);
                        SaisieMvt saisie = null;
                        // The entry screen appears after the list opens, so the test waits until
                        // both the form and its Metier exist; the entry name labels a failure.
                        Assert.True(Attendre(() => (saisie = Application.OpenForms.OfType<SaisieMvt>().FirstOrDefault()) != null && saisie.Metier != null), entree.Name);
                        Assert.Equal(genre, saisie.Metier.GetMvtEntTypeEntConfiguration());

                        // What lands: the new movement, closed as the wizard's "Clôture" does.
                        saisie.Metier.SetMvtEntLibelle(libelle);
                        saisie.Metier.SetMvtEntNoMagasin(long.Parse(mag));
                        saisie.Metier.Cloture();
                        saisie.Metier.Sauvegarde(new ContexteFrontEnd(new TemplateObjet.ProgressTraitment()), true);
                    }
                    finally
                    {
                        // Copied with ToArray, since disposing forms changes Application.OpenForms
                        // while it is being walked.
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                            f.Dispose();
                        liste.Dispose();
                    }
                    long no = Convert.ToInt64(Scalaire("SELECT no_mvtmagasin FROM mvtmagasin WHERE libelle = @p0", libelle));
                    Assert.Equal((long)genre, Convert.ToInt64(Scalaire("SELECT typeent FROM mvtmagasin WHERE no_mvtmagasin = @p0", no)));
                    Assert.Equal(long.Parse(collection), Convert.ToInt64(Scalaire("SELECT no_collection FROM mvtmagasin WHERE no_mvtmagasin = @p0", no)));
                    // The closed and saved movement is expected to have maj equal to 1.
                    Assert.Equal(1L, Convert.ToInt64(Scalaire("SELECT maj FROM mvtmagasin WHERE no_mvtmagasin = @p0", no)));
                }
            }
            finally
            {
                SGBDM.Replicateur = null;
                Parametre.CurrentUser.Params = avant;
            }
        }
    }
}
