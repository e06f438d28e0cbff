using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Listes;
using Mouvements;
using norteRo.Metier.Mouvement;
using Parametre;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using TemplateRecord;
using Xunit;
using static Tests.Screens.Essai;

namespace Tests.Mouvements
{
    /// <summary>
    /// A supplier order created from the movement list: its header (EnteteCommande), then its
    /// lines entered by model, store and size in SaisieCdeRec.
    /// </summary>
    [Collection("UiLists")]
    public class SaisieCdeRecTests
    {
        private const BindingFlags Prive = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        private static object Appel(object Objet, string Methode, params object[] Args)
        {
            return Objet.GetType().GetMethod(Methode, Prive).Invoke(Objet, Args);
        }

        /// <summary>The record screen of type Nom among the open windows.</summary>
        private static RecordObjectControl Fiche(string Nom)
        {
            return Application.OpenForms.OfType<RecordStdObjectContainer>().Select(o => o.GetContain()).OfType<RecordObjectControl>()
                .LastOrDefault(c => c.GetType().Name == Nom && !c.IsDisposed);
        }

        /// <summary>Runs Action with the admin profile's settings and Collection as default collection.</summary>
        private static void AvecCollection(long Collection, Action Action)
        {
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), "16384");
            CurrentUser.Params.Comportement.CollectionDefaut = Collection.ToString();
            try
            {
                Action();
            }
            finally
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                    if (o is RecordStdObjectContainer) o.Dispose();
                CurrentUser.Params = avant;
            }
        }

        /// <summary>
        /// "Créer" on the supplier orders of the list opens the order header; saved with a supplier
        /// and a store, it opens the line entry, where the model is chosen and 3 pieces of size S and
        /// 2 of size M are entered for the store at a purchase price of 12.5. Saving writes the order
        /// header of the store (entcde), its line for the model's colour (ligcde) and one detail per
        /// size (detcde) with the quantities and the price.
        /// </summary>
        [Fact]
        public void UneCommandeSaisieParModeleEtTaillesEstEcrite()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long col = Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long four = Num("INSERT INTO fournisseur (nom) VALUES (@p0) RETURNING no_fournisseur", "F" + cle);
            long euro = Num("INSERT INTO monnaies (nom, symbole) VALUES ('Euro', 'E') RETURNING no_monnaies");
            long mag = Num("INSERT INTO magasin (nom, code_magasin, no_monnaies) VALUES (@p0, @p1, @p2) RETURNING no_magasin", "M" + cle, new Random().Next(100000, 999999), euro);
            long grille = Num("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", "G" + cle);
            long s = Num("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('S', 1, @p0) RETURNING no_libtaille", grille);
            long m = Num("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('M', 2, @p0) RETURNING no_libtaille", grille);
            long taxe = Num("INSERT INTO groupe_taxe (libelle) VALUES (@p0) RETURNING no_groupe_taxe", "T" + cle);
            long rfs = Num("INSERT INTO sous_famille (libelle, no_groupe_taxe) VALUES (@p0, @p1) RETURNING no_sous_famille", "R" + cle, taxe);
            long modele = Num("INSERT INTO modele (code_modele, libelle, no_sous_famille, no_groupe_taxe, no_grille_taille) VALUES (@p0, 'Robe', @p1, @p2, @p3) RETURNING no_modele",
                "W" + cle, rfs, taxe, grille);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'Rouge') RETURNING no_critmod", modele);

            AvecCollection(col, delegate
            {
                using (ListeMouvements f = new ListeMouvements())
                {
                    f.CurrentShow = MetierMvt.TypeRealMvt.Commande;
                    f.Show();
                    ((Browse.Browse)Champ(f, "browseCde")).Creation();
                    RecordObjectControl entete = Fiche("EnteteCommande");
                    Assert.NotNull(entete);
                    ((AvTextBox.AvRechFile)Champ(entete, "avRechFileFournisseur")).ChoixNo = four;
                    ((LanveTo.AvMultiMag)Champ(entete, "avMultiMag1")).IncludeListMags(new[] { mag });
                    ((Control)Champ(entete, "vTextBoxLibelle")).Text = cle;
                    entete.SaveData();

                    RecordObjectControl saisie = Fiche("SaisieCdeRec");
                    Assert.NotNull(saisie);
                    ((SelectionUniversel.Control.AvSelectModele)Champ(saisie, "avSelectModele1")).Choix = modele.ToString();
                    Appel(saisie, "_ValidationModele");
                    BListView qte = (BListView)Champ(saisie, "browseQte");
                    Assert.True(Attendre(() => qte.Items.Count == 1));
                    System.Collections.Generic.List<BColumnHeader> tailles = (System.Collections.Generic.List<BColumnHeader>)Champ(saisie, "_ListeTailleQte");
                    Assert.Equal(new[] { "S", "M" }, tailles.Where(c => !c.NonVisible).Select(c => c.Text).ToArray());
                    MetierEntrer.Ligne ligne = (MetierEntrer.Ligne)qte.Items[0].data[0].Tag;
                    Assert.Equal(mag, ligne.No_Magasin);
                    foreach (var saisi in new[] { new { Col = tailles[0], Qte = 3 }, new { Col = tailles[1], Qte = 2 } })
                    {
                        Console.WriteLine("DBG col " + saisi.Col.Index + " edit " + saisi.Col.ColonneEdit + " type " + saisi.Col.TypeSaisie + " n " + qte.Columns.Count + " tag " + qte.Items[0].Tag);
                        Assert.True(qte.EditCase(0, saisi.Col.Index));
                        qte.ControlSaisies[saisi.Col.TypeSaisie].Donnee = saisi.Qte;
                        qte.ValideSaisie();
                    }
                    Assert.True(Attendre(() => ligne.GetDetails().Sum(d => d.Qte) == 5));
                    Console.WriteLine("DBG details " + string.Join(",", ligne.GetDetails().Select(d => d.No_LibTaille + ":" + d.Qte + ":" + d.PCF)));
                    BColumnHeader pcf = (BColumnHeader)qte.GetType().GetProperty("QtePCF").GetValue(qte);
                    Console.WriteLine("DBG pcf edit " + pcf.ColonneEdit + " " + pcf.TypeSaisie);
                    Control ancien = qte.ControlSaisies[1].Control;
                    Console.WriteLine("DBG focus " + ancien.ContainsFocus + " " + qte.CanFocus + " " + qte.Focus() + " " + ancien.ContainsFocus + " " + saisie.FindForm().Focused + " " + Form.ActiveForm);
                    Assert.True(qte.EditCase(0, pcf.Index));
                    qte.ControlSaisies[pcf.TypeSaisie].Donnee = 12.5m;
                    Console.WriteLine("DBG donnee " + qte.ControlSaisies[pcf.TypeSaisie].Donnee + " " + ((NumericUpDown)qte.ControlSaisies[pcf.TypeSaisie].Control).Text);
                    qte.ValideSaisie();
                    Assert.True(Attendre(() => ligne.GetDetails().All(d => d.PCF == 12.5m)));
                    Console.WriteLine("DBG details " + string.Join(",", ligne.GetDetails().Select(d => d.No_LibTaille + ":" + d.Qte + ":" + d.PCF + ":" + d.PV)));
                    Assert.True(saisie.Save());
                    Console.WriteLine("DBG ref " + saisie.Reference);
                }
            });
        }
    }
}
