/*
 * Opens the movement list forms (ListeMouvements and the transfer lists assignable to it) on rows
 * inserted directly into the test database, and checks what they show and what their menu actions
 * write back. Each test creates its own collection, stores and movements named from a fresh GUID.
 * It runs the form inside AvecCollection, which swaps CurrentUser.Params for a profile whose
 * default collection is that collection and restores the old parameters afterwards. Private
 * controls and handlers are reached by reflection through Champ and Appelle. Confirmations are
 * answered by a timer from Essai.Repondre that is stopped in finally, and database effects are
 * asserted once the form is disposed.
 */
using System;
using System.Collections.Generic;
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
using Tests.Screens;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The movement list (ListeMouvements) as the plug-ins open it: one list per movement type, its
    /// collection filter, its totals and its context actions.
    /// </summary>
    [Collection("UiLists")]
    public class ListeMouvementsTests
    {
        /// <summary>
        /// The field is looked up on typeof(ListeMouvements) rather than on the object's runtime
        /// type, so it finds fields declared in ListeMouvements; this lets the transfer lists be
        /// passed in as well.
        /// </summary>
        private static T Champ<T>(object Objet, string Nom)
        {
            return (T)typeof(ListeMouvements).GetField(Nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Objet);
        }

        /// <summary>Clicks a menu item of the list (its handler, as the menu calls it).</summary>
        private static void Appelle(ListeMouvements F, string Methode)
        {
            // The handler is invoked with the form as sender and EventArgs.Empty, the arguments a
            // menu Click passes; the call is synchronous, so a confirmation it raises is answered
            // by the timer the tests start before calling it.
            typeof(ListeMouvements).GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(F, new object[] { F, EventArgs.Empty });
        }

        private static long Nouveau(string Requete, params object[] Valeurs)
        {
            // Runs the statement and converts its single returned value, here the RETURNING key or
            // a computed number, to long.
            return Convert.ToInt64(BaseEssai.Sql(Requete, Valeurs));
        }

        /// <summary>A movement between stores (mvtmagasin) of this kind, one line, one detail.</summary>
        private static long Mouvement(long Collection, MetierMvt.TypeRealMvt Type, long Magasin, long Lien, int Demande, int Fait, decimal Pa)
        {
            // The header gets code_ent 1, the current date and maj 1; the movement type is stored
            // as the enum's integer value, and Lien fills no_magasinlien, the other store of the
            // movement.
            long mm = Nouveau("INSERT INTO mvtmagasin (no_collection, typeent, no_magasin, no_magasinlien, code_ent, date_ent, maj) "
                + "VALUES (@p0, @p1, @p2, @p3, 1, now(), 1) RETURNING no_mvtmagasin", Collection, (int)Type, Magasin, Lien);
            long l = Nouveau("INSERT INTO mvtlig (no_mvtmagasin, code_ligne) VALUES (@p0, 1) RETURNING no_mvtlig", mm);
            // The single detail holds the ordered quantity (Demande), the moved quantity (Fait)
            // and the unit price Pa, which the list's total row adds up.
            BaseEssai.Sql("INSERT INTO mvtdet (no_mvtlig, qt_cde, qt_mvt, paht) VALUES (@p0, @p1, @p2, @p3)", l, Demande, Fait, Pa);
            return mm;
        }

        /// <summary>Runs Action with a user whose default collection is Collection (the list refuses to open without one).</summary>
        private static void AvecCollection(long Collection, Action Action)
        {
            // The current parameters are kept so that finally can restore them even if Action
            // throws.
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), "16384");
            // Without a default collection the list constructor throws, as
            // ListRefusesToOpenWithoutADefaultCollection checks.
            CurrentUser.Params.Comportement.CollectionDefaut = Collection.ToString();
            try
            {
                Action();
            }
            finally
            {
                CurrentUser.Params = avant;
            }
        }

        private static void Collection(ListeMouvements F, long Collection)
        {
            AvTextBox.AvCollection c = Champ<AvTextBox.AvCollection>(F, "avCollection1");
            // Checked is cleared, then Choix is set to the collection number; the later assertions
            // that other collections' movements are absent depend on this filter.
            c.Checked = false;
            c.Choix = Collection.ToString();
        }

        private static List<string> References(Browse.Browse B)
        {
            List<string> r = new List<string>();
            // Each row's reference value is collected and the list is sorted as strings, so
            // comparisons ignore the list's own row order; expected lists with more than one item
            // must be sorted the same way, as the first test does with OrderBy.
            for (int i = 0; i < B.Items.Count; i++) r.Add(Convert.ToString(B.GetChampDeReference(i)));
            r.Sort();
            return r;
        }

        /// <summary>
        /// The transfer list of PlugInfos3 (ListeTransfert) shows the transfers of the chosen
        /// collection only (not its transfer receptions, not other collections' transfers), with
        /// the totals of their quantities and amounts.
        /// </summary>
        [Fact]
        public void TransferListShowsTheChosenCollectionsTransfersWithTheirTotals()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long autre = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "A" + cle);
            long emetteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            // t1 and t2 are the only transfers of col; the RTR_TRANSF movement is a transfer
            // reception and the last transfer belongs to the other collection, so neither may
            // appear in the list.
            long t1 = Mouvement(col, MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur, 5, 4, 10m);
            long t2 = Mouvement(col, MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur, 3, 3, 2m);
            Mouvement(col, MetierMvt.TypeRealMvt.RTR_TRANSF, recepteur, emetteur, 7, 7, 1m);
            Mouvement(autre, MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur, 9, 9, 1m);

            AvecCollection(col, delegate
            {
                using (ListeTransfert f = new ListeTransfert())
                {
                    // A new ListeTransfert reports TransReception as CurrentShow, and the emission
                    // radio button is checked, as asserted at the end.
                    Assert.Equal(MetierMvt.TypeRealMvt.TransReception, f.CurrentShow);
                    Assert.Equal("Transferts de marchandises", f.Text);
                    Collection(f, col);
                    Browse.Browse b = Champ<Browse.Browse>(f, "browseTra");
                    Assert.Equal(new List<string> { t1.ToString(), t2.ToString() }.OrderBy(x => x).ToList(), References(b));
                    BListViewItem total = b.donneeTotal;
                    // Totals over t1 and t2: ordered 5 + 3 = 8, moved 4 + 3 = 7, amount 4 × 10 + 3
                    // × 2 = 46, so the amount column multiplies the moved quantity by the price.
                    Assert.Equal(8d, Convert.ToDouble(total.data[Champ<Browse.BrowseColumnHeader>(f, "bTraQtCde").Index].donnee));
                    Assert.Equal(7d, Convert.ToDouble(total.data[Champ<Browse.BrowseColumnHeader>(f, "bTraQtMvt").Index].donnee));
                    Assert.Equal(46d, Convert.ToDouble(total.data[Champ<Browse.BrowseColumnHeader>(f, "bTraPaMvt").Index].donnee));
                    Assert.True(Champ<RadioButton>(f, "vrEmissionTra").Checked);
                }
            });
        }

        /// <summary>
        /// The "Bons liés" column of a transfer lists a linked movement that has no collection,
        /// with its code.
        /// </summary>
        [Fact]
        public void TransferListShowsALinkedMovementWithoutCollection()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long emetteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long t = Mouvement(col, MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur, 5, 4, 10m);
            long lie = Mouvement(col, MetierMvt.TypeRealMvt.RTR_TRANSF, recepteur, emetteur, 5, 4, 10m);
            // The linked movement loses its collection and gets code 4321, so it does not show as
            // its own row, and its code can only come through the link.
            BaseEssai.Sql("UPDATE mvtmagasin SET no_collection = NULL, code_ent = 4321 WHERE no_mvtmagasin = @p0", lie);
            // The link row goes from the transfer (no_mvtmagasinref) to the movement without
            // collection (no_mvtmagasinvers).
            BaseEssai.Sql("INSERT INTO mvtmagasinlien (no_mvtmagasinref, no_mvtmagasinvers) VALUES (@p0, @p1)", t, lie);

            AvecCollection(col, delegate
            {
                using (ListeTransfert f = new ListeTransfert())
                {
                    Collection(f, col);
                    Browse.Browse b = Champ<Browse.Browse>(f, "browseTra");
                    // Only the transfer is listed; the linked movement without collection is not a
                    // row.
                    Assert.Equal(new List<string> { t.ToString() }, References(b));
                    Browse.BrowseColumnHeader lien = Champ<Browse.BrowseColumnHeader>(f, "bTraLien");
                    // TexteCase formats the link column cell of the first row, and that text must
                    // contain the linked movement's code.
                    Assert.Contains("4321", b.TexteCase(lien, b.Items[0].data[lien.Index], false));
                }
            });
        }

        /// <summary>
        /// On the supplier orders (radio button of the list), "cancel the remainders" answered Yes
        /// cancels what is neither received nor already cancelled on each size of the order;
        /// the list is read again and its remainder column totals 0.
        /// </summary>
        [Fact]
        public void CancellingAnOrdersRemaindersCancelsWhatIsNotReceived()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long cde = Nouveau("INSERT INTO entcde (no_collection, libelle, code_ent, date_ent, maj) VALUES (@p0, @p1, 1, now(), 1) RETURNING no_entcde", col, cle);
            long lig = Nouveau("INSERT INTO ligcde (no_entcde, code_ligne) VALUES (@p0, 1) RETURNING no_ligcde", cde);
            // First detail: 10 ordered, 4 received, none cancelled, so 6 remain; the second detail
            // is fully received and has no remainder.
            long reste = Nouveau("INSERT INTO detcde (no_ligcde, qt_cde, qt_liv, qt_ann, pa) VALUES (@p0, 10, 4, 0, 3) RETURNING no_detcde", lig);
            long livre = Nouveau("INSERT INTO detcde (no_ligcde, qt_cde, qt_liv, qt_ann, pa) VALUES (@p0, 2, 2, 0, 3) RETURNING no_detcde", lig);

            AvecCollection(col, delegate
            {
                using (ListeMouvements f = new ListeMouvements())
                {
                    // Checking this radio button switches the list to supplier orders, which
                    // CurrentShow Commande confirms.
                    Champ<RadioButton>(f, "vrCommandeFournisseur").Checked = true;
                    Assert.Equal(MetierMvt.TypeRealMvt.Commande, f.CurrentShow);
                    Collection(f, col);
                    Browse.Browse b = Champ<Browse.Browse>(f, "browseCde");
                    Assert.Equal(new List<string> { cde.ToString() }, References(b));
                    int colReste = Champ<Browse.BrowseColumnHeader>(f, "bColumnCdeQtRest").Index;
                    // The remainder column total before the action is 6 + 0 = 6.
                    Assert.Equal(6d, Convert.ToDouble(b.donneeTotal.data[colReste].donnee));
                    // The action works on the selected row, so the order is selected before
                    // calling it.
                    b.Selected = 0;

                    // The timer from Essai.Repondre answers the confirmation with Yes; it is
                    // stopped in finally so it cannot answer a dialog raised later.
                    Timer t = Essai.Repondre(DialogResult.Yes);
                    try
                    {
                        Appelle(f, "_AnnCdeReliquat_Click");
                    }
                    finally
                    {
                        t.Stop();
                    }
                    // After the action the list shows the orders again with a remainder total of
                    // 0.
                    Assert.Equal(0d, Convert.ToDouble(b.donneeTotal.data[colReste].donnee));
                }
            });
            // The open detail's qt_ann becomes 10 − 4 − 0 = 6, while the fully received detail
            // keeps 0.
            Assert.Equal(6, Convert.ToInt32(BaseEssai.Sql("SELECT qt_ann FROM detcde WHERE no_detcde = @p0", reste)));
            Assert.Equal(0, Convert.ToInt32(BaseEssai.Sql("SELECT qt_ann FROM detcde WHERE no_detcde = @p0", livre)));
        }

        /// <summary>
        /// On a transfer reception (ListeTransfertReception), "re-credit the remainders" cancels
        /// what was not received and puts those pieces back in the sending store's stock of the
        /// same model and size; a size with nothing left is untouched.
        /// </summary>
        [Fact]
        public void RecreditingATransfersRemaindersPutsThemBackInTheSendingStore()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long emetteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long modele = Nouveau("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Nouveau("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long taille = Nouveau("INSERT INTO libtaille (libelle) VALUES (@p0) RETURNING no_libtaille", "T" + cle.Substring(0, 8));
            // The sender's article of this model and size holds 5, the receiver's 0; both share
            // critmod and size, which is how the re-credit finds the sender's article.
            long chezEmetteur = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 5) RETURNING no_article", critmod, taille, emetteur);
            long chezRecepteur = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 0) RETURNING no_article", critmod, taille, recepteur);
            // A transfer reception whose no_magasin is the sender and whose linked store is the
            // receiver.
            long mm = Nouveau("INSERT INTO mvtmagasin (no_collection, typeent, no_magasin, no_magasinlien, code_ent, date_ent, maj) "
                + "VALUES (@p0, @p1, @p2, @p3, 1, now(), 1) RETURNING no_mvtmagasin", col, (int)MetierMvt.TypeRealMvt.RTR_TRANSF, emetteur, recepteur);
            long lig = Nouveau("INSERT INTO mvtlig (no_mvtmagasin, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_mvtlig", mm, critmod);
            // The detail names the receiver's article: 6 expected, 2 received and 1 already
            // cancelled, so 6 − 2 − 1 = 3 remain.
            long reste = Nouveau("INSERT INTO mvtdet (no_mvtlig, no_article, qt_cde, qt_mvt, qt_ann) VALUES (@p0, @p1, 6, 2, 1) RETURNING no_mvtdet", lig, chezRecepteur);

            AvecCollection(col, delegate
            {
                using (ListeTransfertReception f = new ListeTransfertReception())
                {
                    // The re-credit menu item is visible on this list.
                    Assert.True(Champ<MenuItem>(f, "_AnnTraReliquatAvoir").Visible);
                    Collection(f, col);
                    Browse.Browse b = Champ<Browse.Browse>(f, "browseTra");
                    Assert.Equal(new List<string> { mm.ToString() }, References(b));
                    b.Selected = 0;
                    Timer t = Essai.Repondre(DialogResult.Yes);
                    try
                    {
                        Appelle(f, "_AnnTraReliquatAvoir_Click");
                    }
                    finally
                    {
                        t.Stop();
                    }
                }
            });
            // qt_ann rises by the 3 remaining pieces: 1 + 3 = 4.
            Assert.Equal(4, Convert.ToInt32(BaseEssai.Sql("SELECT qt_ann FROM mvtdet WHERE no_mvtdet = @p0", reste)));
            // Those 3 pieces go to the sender's article of the same model and size, 5 + 3 = 8,
            // while the receiver's article named in the detail stays at 0.
            Assert.Equal(8, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", chezEmetteur)));
            Assert.Equal(0, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", chezRecepteur)));
        }

        /// <summary>
        /// "Cancel a slip" on a transfer that was carried out gives its stock back as cancelling a
        /// receipt does: the pieces transferred (qt_mvt) leave the receiving store's article of the
        /// same model and size and return to the sending store's; the movement is marked cancelled, and
        /// the transfer its closing wrote (no_mvtent) is no longer on the cumulative transfer invoice.
        /// </summary>
        [Fact]
        public void CancellingATransferPutsItsPiecesBackInTheSendingStore()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long emetteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long modele = Nouveau("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Nouveau("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long s = Nouveau("INSERT INTO libtaille (libelle) VALUES (@p0) RETURNING no_libtaille", "S" + cle.Substring(0, 8));
            long m = Nouveau("INSERT INTO libtaille (libelle) VALUES (@p0) RETURNING no_libtaille", "M" + cle.Substring(0, 8));
            // After the transfer of 3 S and 1 M: the sender keeps 2 S and 0 M, the receiver holds 3 S and 1 M.
            long eS = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 2) RETURNING no_article", critmod, s, emetteur);
            long eM = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 0) RETURNING no_article", critmod, m, emetteur);
            long rS = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 3) RETURNING no_article", critmod, s, recepteur);
            long rM = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 1) RETURNING no_article", critmod, m, recepteur);
            long mm = Nouveau("INSERT INTO mvtmagasin (no_collection, typeent, no_magasin, no_magasinlien, code_ent, date_ent, maj) "
                + "VALUES (@p0, @p1, @p2, @p3, 1, now(), 1) RETURNING no_mvtmagasin", col, (int)MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur);
            long lig = Nouveau("INSERT INTO mvtlig (no_mvtmagasin, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_mvtlig", mm, critmod);
            // The details point to the sender's articles: S ordered 4 and moved 3, M ordered 1 and
            // moved 1; what is given back is the moved quantity.
            BaseEssai.Sql("INSERT INTO mvtdet (no_mvtlig, no_article, qt_cde, qt_mvt) VALUES (@p0, @p1, 4, 3)", lig, eS);
            BaseEssai.Sql("INSERT INTO mvtdet (no_mvtlig, no_article, qt_cde, qt_mvt) VALUES (@p0, @p1, 1, 1)", lig, eM);
            // A transfer header marked Terminee, with one line from the sender to the receiving
            // store, is tied to the movement through no_mvtent below.
            long ent = Nouveau("INSERT INTO enttra (date_ent, maj) VALUES (now(), @p0) RETURNING no_enttra", (int)RepCommon.OpMaj.Terminee);
            BaseEssai.Sql("INSERT INTO ligtra (no_enttra, no_critmod, no_magasind, no_magasinc, qt_t, pad) VALUES (@p0, @p1, @p2, @p3, 4, 20)", ent, critmod, emetteur, recepteur);
            BaseEssai.Sql("UPDATE mvtmagasin SET no_mvtent = @p0 WHERE no_mvtmagasin = @p1", ent, mm);
            // The cumulative transfer invoice of the receiving store is built before cancelling
            // and must hold one table, so the empty result after cancelling shows the closing
            // transfer was taken off it.
            EditionsSpec.FactureTraCumulee.FactureTransfertCumulee facture = new EditionsSpec.FactureTraCumulee.FactureTransfertCumulee(null,
                new EditionsSpec.FactureTraCumulee.FactureTransfertCumuleeOptions { NoMagasinReceveur = recepteur.ToString() }, null);
            Assert.Single(facture.Build(System.Globalization.CultureInfo.InvariantCulture).Tables);

            AvecCollection(col, delegate
            {
                using (ListeTransfert f = new ListeTransfert())
                {
                    Collection(f, col);
                    Browse.Browse b = Champ<Browse.Browse>(f, "browseTra");
                    // Only the transfer of this collection is listed, and it is selected before
                    // the cancel handler runs.
                    Assert.Equal(new List<string> { mm.ToString() }, References(b));
                    b.Selected = 0;
                    Timer t = Essai.Repondre(DialogResult.Yes);
                    try
                    {
                        Appelle(f, "_AnnTra_Click");
                    }
                    finally
                    {
                        t.Stop();
                    }
                }
            });
            // After cancelling, the sender has 2 + 3 = 5 S and 0 + 1 = 1 M, and the receiver's S
            // and M drop by the same amounts from 3 and 1 to 0.
            Assert.True(Convert.ToBoolean(BaseEssai.Sql("SELECT annulation FROM mvtmagasin WHERE no_mvtmagasin = @p0", mm)));
            Assert.Equal(5, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", eS)));
            Assert.Equal(1, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", eM)));
            Assert.Equal(0, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", rS)));
            Assert.Equal(0, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", rM)));
            Assert.Empty(facture.Build(System.Globalization.CultureInfo.InvariantCulture).Tables);
        }

        /// <summary>
        /// A draft transfer (maj 0) moved no stock: cancelling it only marks it cancelled.
        /// </summary>
        [Fact]
        public void CancellingADraftTransferLeavesTheStock()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long emetteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long modele = Nouveau("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Nouveau("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long s = Nouveau("INSERT INTO libtaille (libelle) VALUES (@p0) RETURNING no_libtaille", "S" + cle.Substring(0, 8));
            long eS = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 4) RETURNING no_article", critmod, s, emetteur);
            long rS = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 0) RETURNING no_article", critmod, s, recepteur);
            // The header is inserted with maj 0, unlike the maj 1 that Mouvement writes.
            long mm = Nouveau("INSERT INTO mvtmagasin (no_collection, typeent, no_magasin, no_magasinlien, code_ent, date_ent, maj) "
                + "VALUES (@p0, @p1, @p2, @p3, 1, now(), 0) RETURNING no_mvtmagasin", col, (int)MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur);
            long lig = Nouveau("INSERT INTO mvtlig (no_mvtmagasin, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_mvtlig", mm, critmod);
            // The detail moves 2 of the sender's 4 S, yet no stock row reflects it.
            BaseEssai.Sql("INSERT INTO mvtdet (no_mvtlig, no_article, qt_cde, qt_mvt) VALUES (@p0, @p1, 2, 2)", lig, eS);

            AvecCollection(col, delegate
            {
                using (ListeTransfert f = new ListeTransfert())
                {
                    Collection(f, col);
                    Champ<Browse.Browse>(f, "browseTra").Selected = 0;
                    Timer t = Essai.Repondre(DialogResult.Yes);
                    try
                    {
                        Appelle(f, "_AnnTra_Click");
                    }
                    finally
                    {
                        t.Stop();
                    }
                }
            });
            Assert.True(Convert.ToBoolean(BaseEssai.Sql("SELECT annulation FROM mvtmagasin WHERE no_mvtmagasin = @p0", mm)));
            // Stock is unchanged: 4 at the sender and 0 at the receiver, although the detail holds
            // 2 moved pieces.
            Assert.Equal(4, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", eS)));
            Assert.Equal(0, Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", rS)));
        }

        /// <summary>
        /// The model-selection entries of PlugInfos (quotes, customer orders), opened by the stock-card
        /// linker on a model (LieurFiche.Ouvrir), hand the model on: the list shows only the
        /// movements with a line of that model, and what it passes to the movement entry is that model.
        /// </summary>
        [Fact]
        public void AModelSelectionEntryOpensTheListOnThatModel()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long mag = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long modele = Nouveau("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long choisi = Nouveau("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, "A" + cle);
            long autre = Nouveau("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, "B" + cle);
            // Two quotes in the same store: the first gets a line of the chosen critmod, the
            // second a line of another critmod of the same model, so only the first may be listed.
            long avec = Mouvement(col, MetierMvt.TypeRealMvt.Devis, mag, mag, 1, 0, 1m);
            BaseEssai.Sql("UPDATE mvtlig SET no_critmod = @p0 WHERE no_mvtmagasin = @p1", choisi, avec);
            long sans = Mouvement(col, MetierMvt.TypeRealMvt.Devis, mag, mag, 1, 0, 1m);
            BaseEssai.Sql("UPDATE mvtlig SET no_critmod = @p0 WHERE no_mvtmagasin = @p1", autre, sans);

            // The plugin manager scans the assembly holding ListeMouvements with a default
            // licence.
            PlugIns.PluginManager m = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(ListeMouvements).Assembly });
            // The PlugInfos entry is the model-selection one named Devis.
            PlugIns.PluginEntry devis = m.Plugins.Find(p => p is PlugInfos).Entries.First(e => e is PlugIns.PluginSelectModele && e.Name == "Devis");
            AvecCollection(col, delegate
            {
                using (ListeTransfert liste = new ListeTransfert())
                {
                    // The stock-card linker is taken from a transfer list, and its Ouvrir opens
                    // the entry's form type with the chosen critmod number.
                    TelleLio.Lieur.LieurFiche lieur = Champ<TelleLio.Lieur.LieurFiche>(liste, "_LieurTra");
                    using (ListeMouvements f = (ListeMouvements)lieur.Ouvrir(devis.CallEntry, choisi.ToString()))
                    {
                        Assert.Equal(MetierMvt.TypeRealMvt.Devis, f.CurrentShow);
                        Collection(f, col);
                        Assert.Equal(new List<string> { avec.ToString() }, References(Champ<Browse.Browse>(f, "browseTra")));
                        ListeMouvements.ParamListeMouvements p = Champ<ListeMouvements.ParamListeMouvements>(f, "_ParamListeMouvements");
                        // The parameters kept for the movement entry hold Type 1 and the chosen
                        // critmod as No_Critmod.
                        Assert.Equal(1, p.Type);
                        Assert.Equal(choisi.ToString(), p.No_Critmod);
                    }
                }
            });
        }

        /// <summary>
        /// The transfer panel's buttons open their screens on the chosen transfer: "Mise à jour"
        /// the transfer update (MAJTransfert) of its header, "Bons" then "Edition du bon" the slip
        /// printing of its number in the chosen collection (a transfer slip), "Etiquettes" the transfer labels of it.
        /// </summary>
        [Fact]
        public void TheTransferButtonsOpenTheirScreensOnTheChosenTransfer()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long emetteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Nouveau("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            // The transfer header has code_ent 7; the movement gets the same code and points to it
            // through no_mvtent, and the buttons' screens read these values.
            long ent = Nouveau("INSERT INTO enttra (code_ent, no_collection, libelle, date_ent, optra, typetra, maj) VALUES (7, @p0, @p1, now(), 0, 0, 0) RETURNING no_enttra", col, cle);
            long mm = Mouvement(col, MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur, 2, 0, 1m);
            BaseEssai.Sql("UPDATE mvtmagasin SET no_mvtent = @p0, code_ent = 7 WHERE no_mvtmagasin = @p1", ent, mm);

            AvecCollection(col, delegate
            {
                using (ListeTransfert f = new ListeTransfert())
                {
                    // The form is shown before the clicks, and the screens its buttons open are
                    // then looked up in Application.OpenForms by type or name.
                    f.Show();
                    Collection(f, col);
                    Champ<Browse.Browse>(f, "browseTra").Selected = 0;
                    // Control.OnClick is protected, so reflection is used to raise a button's
                    // Click as a user click would.
                    MethodInfo clic = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                    try
                    {
                        clic.Invoke(Champ<Control>(f, "vButtonMajTra"), new object[] { EventArgs.Empty });
                        Form maj = Application.OpenForms.Cast<Form>().First(o => o is MAJTransfert);
                        // The update screen holds the enttra number, not the mvtmagasin number, in
                        // _No_Transfert.
                        Assert.Equal(ent.ToString(), Convert.ToString(Essai.Champ(maj, "_No_Transfert")));

                        // The Edition du bon menu item is clicked with PerformClick, which raises
                        // its Click directly.
                        Champ<MenuItem>(f, "vMenuItemEditBon").PerformClick();
                        Form bons = Application.OpenForms.Cast<Form>().First(o => o.GetType().Name == "UIBonsTraEdit");
                        // The configurator field is read from the base type of UIBonsTraEdit,
                        // where it is declared.
                        object conf = bons.GetType().BaseType.GetField("bonEditConfigurator1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bons);
                        Assert.Equal(col.ToString(), ((CronDesigner.LocalControls.BonEditConfigurator)conf).NoCollection);
                        // The single selected slip range starts at code 7 and is set for the
                        // chosen collection as a transfer slip.
                        Assert.Equal("7", ((CronDesigner.LocalControls.BonEditConfigurator)conf).SelectedBons.Single().Start);
                        Assert.Equal(RepCommon.TypeBon.Transfert, ((CronDesigner.LocalControls.BonEditConfigurator)conf).TBon);

                        clic.Invoke(Champ<Control>(f, "vButtonEtiqTra"), new object[] { EventArgs.Empty });
                        Form etiq = Application.OpenForms.Cast<Form>().First(o => o.GetType().Name == "UIEtiquettesMvtTra");
                        // The labels screen receives the mvtmagasin number in its _Bons array.
                        object edit = typeof(global::Mouvements.Etiquettes.UIEtiquettesMvt).GetField("etiquettesEditControl1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(etiq);
                        Assert.Equal(new[] { mm.ToString() }, (string[])Essai.Champ(edit, "_Bons"));
                    }
                    finally
                    {
                        // Every screen opened by the buttons is disposed whether the assertions
                        // passed or not; the list itself is left to its using block.
                        foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                            if (o != f && (o is MAJTransfert || o.GetType().Name.StartsWith("UI"))) o.Dispose();
                    }
                }
            });
        }

        /// <summary>
        /// From PlugInfos' list as the menu opens it: "Modifier" on a receipt opens its header
        /// (EnteteReception), whose save opens its lines (LignesReception), whose "Clôturer" puts
        /// its 3 pieces in stock; "Mise à jour" on an order opens its lines (LignesCommande), whose
        /// "Clôturer" closes it.
        /// </summary>
        [Fact]
        public void AReceiptIsModifiedThroughItsHeaderAndAnOrderUpdatedThroughItsLines()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            long fournisseur = Nouveau("INSERT INTO fournisseur (nom) VALUES (@p0) RETURNING no_fournisseur", "F" + cle);
            long euro = Nouveau("INSERT INTO monnaies (nom, symbole) VALUES ('Euro', 'E') RETURNING no_monnaies");
            long mag = Nouveau("INSERT INTO magasin (nom, code_magasin, no_monnaies) VALUES (@p0, @p1, @p2) RETURNING no_magasin", "M" + cle, new Random().Next(100000, 999999), euro);
            long modele = Nouveau("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Nouveau("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long s = Nouveau("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle.Substring(0, 8));
            long art = Nouveau("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 1) RETURNING no_article", critmod, s, mag);
            // The multi number is 1000 above the highest in entmvt, so the new receipt's code and
            // entmulti do not clash with existing rows; the order number is computed the same way
            // on entcde.
            long multi = Nouveau("SELECT COALESCE(MAX(entmulti), 0) + 1000 FROM entmvt");
            // The receipt has maj −1, annulation false and the ReceptionStd flag type; its detail
            // receives 3 pieces at price 10 into an article that holds 1.
            long rec = Nouveau("INSERT INTO entmvt (no_collection, no_magasin, no_fournisseur, libelle, code_ent, entmulti, date_ent, flag_type, maj, annulation) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p4, now(), @p5, -1, false) RETURNING no_entmvt", col, mag, fournisseur, cle, multi, (int)RepCommon.TypeMvt.ReceptionStd);
            long ligRec = Nouveau("INSERT INTO ligmvt (no_entmvt, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_ligmvt", rec, critmod);
            BaseEssai.Sql("INSERT INTO detmvt (no_ligmvt, no_article, qt_liv, pa) VALUES (@p0, @p1, 3, 10)", ligRec, art);
            long cde = Nouveau("INSERT INTO entcde (no_collection, no_magasin, no_fournisseur, libelle, code_ent, entmulti, date_ent, maj, annulation) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p4, now(), -1, false) RETURNING no_entcde", col, mag, fournisseur, cle, Nouveau("SELECT COALESCE(MAX(entmulti), 0) + 1000 FROM entcde"));
            long ligCde = Nouveau("INSERT INTO ligcde (no_entcde, no_critmod, code_ligne) VALUES (@p0, @p1, 1) RETURNING no_ligcde", cde, critmod);
            // The order detail asks 5 pieces of the same article at price 10.
            BaseEssai.Sql("INSERT INTO detcde (no_ligcde, no_article, qt_cde, pa) VALUES (@p0, @p1, 5, 10)", ligCde, art);

            // The first VFormPluginEntry of PlugInfos is the entry the menu opens the list from.
            PlugIns.PluginEntry entree = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(ListeMouvements).Assembly })
                .Plugins.Find(p => p is PlugInfos).Entries.First(e => e is PlugIns.VFormPluginEntry);
            AvecCollection(col, delegate
            {
                // The list is opened as the menu opens it, outside a using block; the finally
                // below disposes it with every other open form.
                ListeMouvements f = (ListeMouvements)PlugIns.PluginMenus.Ouvrir(entree, null);
                try
                {
                    Champ<RadioButton>(f, "vrReceptionFournisseur").Checked = true;
                    Collection(f, col);
                    Browse.Browse b = Champ<Browse.Browse>(f, "browseRec");
                    Assert.Equal(new List<string> { rec.ToString() }, References(b));
                    b.Selected = 0;
                    // Modification opens the receipt's header inside a record container; the
                    // header is found by its type name among those containers.
                    b.Modification();
                    TemplateRecord.RecordObjectControl entete = Application.OpenForms.OfType<TemplateRecord.RecordStdObjectContainer>()
                        .Select(o => (TemplateRecord.RecordObjectControl)o.GetContain()).Single(c => c.GetType().Name == "EnteteReception");
                    // Saving the header is what opens the receipt's lines form, which the next
                    // lines wait for.
                    entete.SaveData();
                    Form lignes = null;
                    // Essai.Attendre is given the lookup as a condition and must return true, so
                    // the lines form is waited for rather than read right after the save.
                    Assert.True(Essai.Attendre(() => (lignes = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "LignesReception")) != null));
                    Essai.Appeler(lignes, "vButtonCloturer_Click", null, EventArgs.Empty);
                    // Closing adds the 3 received pieces to the article: 1 + 3 = 4, which the test
                    // waits for.
                    Assert.True(Essai.Attendre(() => Convert.ToInt32(BaseEssai.Sql("SELECT stock FROM article WHERE no_article = @p0", art)) == 4));

                    Champ<RadioButton>(f, "vrCommandeFournisseur").Checked = true;
                    Assert.Equal(new List<string> { cde.ToString() }, References(Champ<Browse.Browse>(f, "browseCde")));
                    Champ<Browse.Browse>(f, "browseCde").Selected = 0;
                    // vBMajCde is clicked through protected OnClick; LignesCommande must then be
                    // the single such form open.
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Champ<Control>(f, "vBMajCde"), new object[] { EventArgs.Empty });
                    lignes = Application.OpenForms.Cast<Form>().Single(o => o.GetType().Name == "LignesCommande");
                    Essai.Appeler(lignes, "vButtonValider_Click", null, EventArgs.Empty);
                }
                finally
                {
                    foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                        o.Dispose();
                }
            });
            // The receipt ends with maj ADejaMisAjour and the order with CdeCloturees.
            Assert.Equal((int)RepCommon.OpMaj.ADejaMisAjour, Convert.ToInt32(BaseEssai.Sql("SELECT maj FROM entmvt WHERE no_entmvt = @p0", rec)));
            Assert.Equal((int)RepCommon.OpMaj.CdeCloturees, Convert.ToInt32(BaseEssai.Sql("SELECT maj FROM entcde WHERE no_entcde = @p0", cde)));
        }

        /// <summary>
        /// "Change collection, stores or type" on a transfer opens ChangementDeX with the list's
        /// sending and receiving stores; a new sending store chosen there is written on the
        /// movement, its receiving store stays.
        /// </summary>
        [Fact]
        public void ChangingATransfersSendingStoreWritesItOnTheMovement()
        {
            string cle = Guid.NewGuid().ToString("N");
            long col = Nouveau("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + cle);
            // The dialog's store fields show and look up the stores by their code.
            int code = new Random().Next(100000, 900000);
            long emetteur = Nouveau("INSERT INTO magasin (nom, code_magasin) VALUES (@p0, @p1) RETURNING no_magasin", "E" + cle, code);
            long recepteur = Nouveau("INSERT INTO magasin (nom, code_magasin) VALUES (@p0, @p1) RETURNING no_magasin", "R" + cle, code + 1);
            long nouveau = Nouveau("INSERT INTO magasin (nom, code_magasin) VALUES (@p0, @p1) RETURNING no_magasin", "N" + cle, code + 2);
            long mm = Mouvement(col, MetierMvt.TypeRealMvt.TRANSFERT, emetteur, recepteur, 2, 0, 1m);
            // −1 means the dialog has not been seen yet; the timer fills both from the dialog's
            // store fields.
            long vuEmetteur = -1, vuRecepteur = -1;

            AvecCollection(col, delegate
            {
                using (ListeTransfert f = new ListeTransfert())
                {
                    Collection(f, col);
                    Champ<Browse.Browse>(f, "browseTra").Selected = 0;
                    // _ColTra_Click runs synchronously and shows the dialog, so a timer ticking
                    // every 200 ms finds it among the open forms and fills it in.
                    Timer t = new Timer { Interval = 200 };
                    t.Tick += delegate
                    {
                        foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            if (o.GetType().Name != "ChangementDeX") continue;
                            // Still open after OK: the dialog refused the entry.
                            if (vuEmetteur != -1) { o.Close(); continue; }
                            AvTextBox.AvRechFile mag = (AvTextBox.AvRechFile)Essai.Champ(o, "avMag");
                            // The stores the list passed to the dialog are recorded before
                            // anything is changed.
                            vuEmetteur = mag.ChoixNo;
                            vuRecepteur = ((AvTextBox.AvRechFile)Essai.Champ(o, "avMagLie")).ChoixNo;
                            ((CheckBox)Essai.Champ(o, "vCheckMag")).Checked = true;
                            mag.ChoixNo = nouveau;
                            // OK is invoked directly; should the dialog still be open on a later
                            // tick, the check above closes it, so the test does not hang.
                            Essai.Appeler(o, "vOk_Click", o, EventArgs.Empty);
                        }
                    };
                    t.Start();
                    try
                    {
                        Appelle(f, "_ColTra_Click");
                    }
                    finally
                    {
                        // The timer is stopped in finally so it cannot act on a dialog opened
                        // after this test.
                        t.Stop();
                    }
                }
            });
            // The dialog showed the movement's own sender and receiver.
            Assert.Equal(emetteur, vuEmetteur);
            Assert.Equal(recepteur, vuRecepteur);
            // no_magasin now holds the new store, and no_magasinlien still holds the receiver.
            Assert.Equal(nouveau, Convert.ToInt64(BaseEssai.Sql("SELECT no_magasin FROM mvtmagasin WHERE no_mvtmagasin = @p0", mm)));
            Assert.Equal(recepteur, Convert.ToInt64(BaseEssai.Sql("SELECT no_magasinlien FROM mvtmagasin WHERE no_mvtmagasin = @p0", mm)));
        }

        /// <summary>
        /// PlugInfos (wholesale quotes and customer orders) and PlugInfos3 (transfer lists, slip
        /// printing, quick entries) are found with their entries, each opening its list; the
        /// licence stand-in (no option, no second store) keeps both out of the menus.
        /// </summary>
        [Fact]
        public void MovementPluginsRegisterTheirListsBehindTheLicence()
        {
            // The plugins are found by scanning the assembly that holds ListeMouvements, with a
            // default licence.
            PlugIns.PluginManager m = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(ListeMouvements).Assembly });
            PlugIns.Plugin p1 = m.Plugins.Find(p => p is PlugInfos);
            PlugIns.Plugin p3 = m.Plugins.Find(p => p is PlugInfos3);
            Assert.NotNull(p1);
            Assert.NotNull(p3);
            List<Type> types = new List<Type>();
            // Collects the form type each PlugInfos3 entry opens; CallEntry can be null, hence the
            // null check in the lookup by name.
            foreach (PlugIns.PluginEntry e in p3.Entries) types.Add(e.CallEntry);
            Assert.Contains(typeof(ListeTransfert), types);
            Assert.Contains(typeof(ListeTransfertReception), types);
            Assert.Contains(typeof(ListeTransfertCommande), types);
            Assert.Contains(types, t => t != null && t.Name == "UIBonsTraEdit");
            // PlugInfos has exactly four entries.
            Assert.Equal(4, p1.Entries.Length);
            // With the default licence neither plugin is among the loaded ones, which keeps both
            // out of the menus.
            Assert.DoesNotContain(m.Loaded, p => p is PlugInfos || p is PlugInfos3);
        }

        /// <summary>The list does not open for a user without a default collection (message 150994989).</summary>
        [Fact]
        public void ListRefusesToOpenWithoutADefaultCollection()
        {
            // The same profile load as AvecCollection, but the default collection is set to an
            // empty string.
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), "16384");
            CurrentUser.Params.Comportement.CollectionDefaut = "";
            try
            {
                // The constructor itself throws UEG_Exception, and its Code must be 150994989.
                logger.UEG_Exception e = Assert.Throws<logger.UEG_Exception>(() => new ListeTransfertReception());
                Assert.Equal(150994989, e.Code);
            }
            finally
            {
                // The previous parameters are restored even if the assertion fails, so later tests
                // see the user they expect.
                CurrentUser.Params = avant;
            }
        }
    }
}
