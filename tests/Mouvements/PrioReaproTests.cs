using System;
using System.Linq;
using System.Windows.Forms;
using Listes;
using Mouvements.TransfertsAuto;
using Tests.Screens;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>Restocking priorities (SaisiePrioReapro): a code per variant, proposed from the statistics, saved in prioreappro.</summary>
    public class PrioReaproTests
    {
        private sealed class Jeu
        {
            public string Cle = Guid.NewGuid().ToString("N");
            public int Code;
            public long CritA, CritB;
        }

        /// <summary>A model with two variants; variant A sold in a shop of code Code.</summary>
        private static Jeu Donnees()
        {
            Jeu j = new Jeu();
            j.Code = Convert.ToInt32(BaseEssai.Sql("SELECT COALESCE(MAX(code_magasin), 0) + 1 FROM magasin"));
            long mag = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, quarantaine) VALUES (@p0, @p1, 0) RETURNING no_magasin", j.Code, "M" + j.Cle));
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle) VALUES (@p0, 'Pull') RETURNING no_modele", j.Cle));
            j.CritA = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'A') RETURNING no_critmod", modele));
            j.CritB = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'B') RETURNING no_critmod", modele));
            BaseEssai.Sql("INSERT INTO article (no_critmod, no_magasin, stock) VALUES (@p0, @p1, 2)", j.CritA, mag);
            long ent = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte) VALUES (@p0, now()) RETURNING no_entvte", mag));
            long lig = Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligvte (no_entvte) VALUES (@p0) RETURNING no_ligvte", ent));
            BaseEssai.Sql("INSERT INTO detvte (no_ligvte, no_critmod, qt_vte, pv, pvt) VALUES (@p0, @p1, 3, 10, 30)", lig, j.CritA);
            return j;
        }

        /// <summary>Opens the window on the model and waits until its variants are listed and their codes computed.</summary>
        private static Browse.Browse Ouvre(SaisiePrioReapro F, Jeu J)
        {
            F.Show();
            ((SelectionUniversel.Control.AvListeRecherModeles)Essai.Champ(F, "avListeRecherModeles1")).Recherche(J.Cle);
            Browse.Browse b = (Browse.Browse)Essai.Champ(F, "browseReapro");
            Assert.True(Essai.Attendre(() => b.Items.Count == 2 && Essai.Champ(F, "_CurrentCalculReaproTraitment") is DesignProgress.Traitment t
                && t.Result != TemplateObjet.ProgressStats.TEndResult.EnCours && "P".Equals(Ligne(b, J.CritA).data[8].donnee)));
            return b;
        }

        private static BListViewItem Ligne(Browse.Browse B, long Critmod)
        {
            foreach (BListViewItem i in B.Items)
                if (Convert.ToString(i.data[0].donnee) == Critmod.ToString()) return i;
            return null;
        }

        /// <summary>
        /// The sold variant is proposed the shop's code and marked "P"; "Appliquer" saves that code
        /// in prioreappro for it alone (the unsold variant, with no code, sends nothing), and the
        /// row then shows it as saved ("E").
        /// </summary>
        [Fact]
        public void ProposedCodeIsSavedForTheSoldVariant()
        {
            Jeu j = Donnees();
            using (SaisiePrioReapro f = new SaisiePrioReapro())
            {
                Browse.Browse b = Ouvre(f, j);
                Assert.Equal(j.Code.ToString(), Ligne(b, j.CritA).data[7].donnee);
                Essai.Appeler(f, "vButtonApply_Click", f, EventArgs.Empty);
                Assert.True(Essai.Attendre(() => BaseEssai.Sql("SELECT code_reappro FROM prioreappro WHERE no_critmod = @p0", j.CritA) != null));
                Assert.Equal(j.Code.ToString(), BaseEssai.Sql("SELECT code_reappro FROM prioreappro WHERE no_critmod = @p0", j.CritA));
                Assert.Null(BaseEssai.Sql("SELECT code_reappro FROM prioreappro WHERE no_critmod = @p0", j.CritB));
                Assert.True(Essai.Attendre(() => "E".Equals(Ligne(b, j.CritA).data[8].donnee)));
                Assert.Equal(j.Code.ToString(), Ligne(b, j.CritA).data[6].donnee);
            }
        }

        /// <summary>
        /// "Appliquer à tous les modèles" from a variant kept as it is ("E") that has no saved code
        /// has no code to apply: nothing is saved, and the letter E is not stored as a code.
        /// </summary>
        [Fact]
        public void KeptVariantWithoutSavedCodeAppliesNothingToAllModels()
        {
            Jeu j = Donnees();
            using (SaisiePrioReapro f = new SaisiePrioReapro())
            {
                Browse.Browse b = Ouvre(f, j);
                BListViewItem l = Ligne(b, j.CritB);
                l.data[8].donnee = "E";
                b.Selected = b.Items.IndexOf(l);
                Timer ok = Essai.Repondre(DialogResult.OK);
                try
                {
                    Essai.Appeler(f, "vButtonApplySelectedToAll_Click", f, EventArgs.Empty);
                }
                finally
                {
                    ok.Stop();
                }
                Essai.Attendre(() => !Application.OpenForms.Cast<Form>().Any(x => x.GetType().Name == "ProgressWindow"));
                Assert.Null(BaseEssai.Sql("SELECT code_reappro FROM prioreappro WHERE no_critmod IN (@p0, @p1)", j.CritA, j.CritB));
            }
        }

        /// <summary>
        /// A typed code is store codes joined by dots: an unknown store, a store given twice or a
        /// trailing dot is refused; "P" is refused where nothing was proposed.
        /// </summary>
        [Fact]
        public void TypedCodeMustListKnownStoresOnce()
        {
            Jeu j = Donnees();
            using (SaisiePrioReapro f = new SaisiePrioReapro())
            {
                Browse.Browse b = Ouvre(f, j);
                Func<long, string, bool> verifie = (crit, code) =>
                {
                    BListViewItem l = Ligne(b, crit);
                    l.data[8].donnee = code;
                    return (bool)typeof(SaisiePrioReapro).GetMethod("CheckCodeReappro", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { l });
                };
                Assert.True(verifie(j.CritA, j.Code.ToString()));
                Assert.False(verifie(j.CritA, j.Code + "." + j.Code));
                Assert.False(verifie(j.CritA, j.Code + "."));
                Assert.False(verifie(j.CritA, (j.Code + 1).ToString()));
                Assert.False(verifie(j.CritB, "P"));
                Assert.True(verifie(j.CritA, "p"));
            }
        }

        /// <summary>
        /// The entry of PlugInfos3 opened as the menu does: Enter in the model search searches and
        /// leaves the window open (its OK button is not pressed); choosing a variant lists its
        /// shops, and double-clicking it opens the stock card on it.
        /// </summary>
        [Fact]
        public void EnterKeepsTheWindowAndAVariantOpensItsStockCard()
        {
            Jeu j = Donnees();
            TemplateObjet.ParamsControl.IParamsValues avant = global::Parametre.CurrentUser.Params;
            using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                global::Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
            PlugIns.Plugin p3 = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(SaisiePrioReapro).Assembly }).Plugins.Find(p => p is global::Mouvements.PlugInfos3);
            using (SaisiePrioReapro f = (SaisiePrioReapro)PlugIns.PluginMenus.Ouvrir(p3.Entries.First(e => e.CallEntry == typeof(SaisiePrioReapro)), null))
            {
                Browse.Browse b = Ouvre(f, j);
                TextBox recherche = (TextBox)Essai.Champ(Essai.Champ(f, "avListeRecherModeles1"), "_Recherche");
                Assert.False((bool)typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(recherche, new object[] { Keys.Enter }));
                Assert.False(f.IsDisposed);
                Assert.True(f.Visible);

                b.Selected = b.Items.IndexOf(Ligne(b, j.CritA));
                Essai.Appeler(f, "browseReapro_SelectedIndexChanged", b, EventArgs.Empty);
                Assert.Equal(1, ((ListeAvecBouton)Essai.Champ(f, "browseInfos")).Items.Count);
                Essai.Appeler(f, "browseReapro_DoubleClick", b, EventArgs.Empty);
                Form fiche = null;
                Assert.True(Essai.Attendre(() => (fiche = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "FSMere" && x.Visible)) != null));
                fiche.Dispose();
            }
            global::Parametre.CurrentUser.Params = avant;
        }
    }
}
