/*
 * Drives quantity entry for stock transfer documents: quantities per size are typed on product
 * lines grouped by store, and for some document types prices go in a second grid. Metier supplies
 * the rows. AffecteListe puts the first nbMagasin rows in browseTransfert2, docked on top, and the
 * rest in browseTransfert1 below it, unless simple-list mode puts every row in browseTransfert1.
 * _CalculSaisie rebuilds the grids and the price controls when the store, model or configuration
 * changes, and _NotMultiModification stops handlers from writing those programmatic changes back
 * into Metier. Most toolbar actions and Ctrl shortcuts act on the grid held in _BrowseSelect, from
 * its selected row. The stock, grid, paste, identical and order actions run their Metier updates
 * inside a Traitment whose completion handler regenerates the grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using BaseSetup;
using DesignProgress;
using LienSGBDM;
using LienSGBDM.UIs;
using Listes;
using LoadResources;
using Mouvements.SaisieLignes;
using norteRo.Metier.Mouvement;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateRecord.Block;
using VegaControl;
using VegaControl.Block;
using MvtTransfert = norteRo.Metier.Mouvement.MetierMvt.MvtTransfert;

namespace Mouvements.Mvt
{
    /// <summary>
    /// Classe servant à la saisie des transferts (mode QTE)
    /// </summary>
    internal class BSaisieQteMVTTra : VBlockSaisie, IBlockSaisie<MetierMvt>
    {
        #region Variables
        /// <summary>
        /// One row read from the quantity grid table: the quantity to set and the size position
        /// (Ordre) it goes to, in the order the query returns them.
        /// </summary>
        private class TListQte
        {
            public int Qte;
            public int Ordre;
            public TListQte() { }
            public TListQte(int Qte, int Ordre)
            {
                this.Qte = Qte;
                this.Ordre = Ordre;
            }
        }

        private List<MetierMvt.MvtTaille> _Tailles = new List<MetierMvt.MvtTaille>();

        /// <summary>
        /// Grid that the stock, grid, copy, paste, identical, order and delete actions take their
        /// selection and focus from. It starts as browseTransfert1 and changes through the
        /// mouse-down handlers or through the optional BrowseTransfert argument those actions
        /// accept.
        /// </summary>
        internal BrowseTransfert _BrowseSelect;
        /// <summary>
        /// Per-user preference store received in UpdateIU. The check box handlers use it to save
        /// the click-transfer and simple-list choices, so it has to be assigned before those boxes
        /// change.
        /// </summary>
        protected UserConfort _UserConfort;
        /// <summary>
        /// Quantities captured by Copier and applied by Coller. It stays null until a first copy,
        /// and Coller does nothing while it is null.
        /// </summary>
        List<int> _ListeCopier;

        /// <summary>
        /// Set to false while _CalculSaisie pushes Metier values into the price check boxes and the
        /// tarification combo. Their handlers then only update the price grid and do not call the
        /// Metier setters with values Metier already holds.
        /// </summary>
        bool _NotMultiModification = true;

        private System.ComponentModel.IContainer components;
        private LienSGBDM.UIs.FileSchema fileMvtEnt;
        private VegaControl.VSplitContainer vSplitContainerMPM;
        private VegaControl.VTooltip vTooltip1;
        private VegaControl.VLabel vLabel2;
        private AvTextBox.AvMagasin avMagasin;
        private BrowseTransfert browseTransfert1;
        private VegaControl.VSplitContainer vSplitPrix;
        private VegaControl.Block.VChoixBouton vChoixSaisie;
        private VegaControl.Block.VChoixBouton vChoixPrix;
        private Mouvements.SaisieLignes.BrowsePrixTra browsePrixTra1;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VCheckBox vForcePv;
        private VegaControl.VCheckBox vForcePa;
        private VegaControl.VLabel vLabel4;
        private AvTextBox.AvTarification avTarification;
        private VegaControl.VButton vStock;
        private VegaControl.VButton vGrilleQte;
        private VegaControl.VButton vIdentique;
        private VegaControl.VButton vColler;
        private VegaControl.VButton vCopie;
        private VegaControl.VPanel vPSelecteurTransfert;
        private VegaControl.VButton vAnnuler;
        private VegaControl.VButton vSuppAll;
        private VegaControl.VButton vSupp;
        private VegaControl.VFlowLayoutPanel vFlowPanelResize1;
        private VegaControl.VPanelFlow vFlowLayoutPanel8;
        private VegaControl.VPanelFlow vFlowLayoutPanel7;
        private VegaControl.VPanelFlow vFlowLayoutPanel6;
        private VegaControl.VPanelFlow vFlowLayoutPanel5;
        private VegaControl.VPanelFlow vFlowLayoutPanel4;
        private VegaControl.VPanelFlow vFlowLayoutPanel3;
        private VegaControl.VPanelFlow vFlowLayoutPanel1;
        private VegaControl.VPanelFlow vFlowLayoutPanel2;
        private BrowseTransfert browseTransfert2;
        private VegaControl.VCheckBox vTransClique;
        private VegaControl.VPanelFlow vPanelFlow1;
        private VegaControl.VButton vCdeLigne;
        private VegaControl.VPanelFlow vPanelFlow2;
        private VegaControl.VButton vCdeAll;
        private VegaControl.VCheckBox vListeSimple;
        public VegaControl.AvComboBoxEnum vModeleSuivie;
        private AvForm.AvDate avDateRef;

        #endregion
        /// <summary>
        /// Constructeur
        /// </summary>
        public BSaisieQteMVTTra()
        {
            InitializeComponent();
            // The order buttons start hidden. EvReAffectation shows them only when the document
            // receives an order by transfer.
            vCdeLigne.Visible = false;
            vCdeAll.Visible = false;

            // browseTransfert1 is the default target for the actions until a grid is clicked.
            _BrowseSelect = browseTransfert1;
            browseTransfert1.EvAnnule += delegate
            {
                Annulation();
            };
            // browseTransfert1 gets references to the price grid and to browseTransfert2, and
            // browseTransfert2 gets one back, so each grid can reach the others while entering
            // values.
            browseTransfert1._BrowsePrixTra = browsePrixTra1;
            browseTransfert1._BrowseTitre = browseTransfert2;
            browseTransfert2._BrowseListe = browseTransfert1;
            browseTransfert2.BHScrollJamaisVisible = true;

            browseTransfert1.EvModifAffichage += delegate
            {
                ReAffiche();
            };

            // The sender is the MvtTransfert row whose store changed. The store picker follows it
            // only while the user can edit the picker, which is not the case in
            // reception-by-transfer mode.
            browseTransfert1.EvModifMagasin += delegate(object sender, EventArgs e)
            {
                if (avMagasin.Visible && avMagasin.Enabled)
                {
                    MetierMvt.MvtTransfert mtransfert = (MetierMvt.MvtTransfert)sender;
                    avMagasin.SetNoMagasin(mtransfert._No_Magasin.ToString(), false);
                }
            };


            browseTransfert2.EvModifAffichage += delegate
            {
                ReAffiche();
            };
            // The height of browseTransfert2 includes its horizontal bar, so any change in that
            // bar's visibility recomputes the height.
            browseTransfert2.ChangeVisibleHScrollbar += delegate
            {
                BrowseTransfert2Taille();
            };

            //Synchro du scrollbar entre les 2 liste (Listes horizontale)
            browseTransfert1.BHScrollBar.ValueChanged += delegate
            {
                browseTransfert2.BHScrollBar.Value = browseTransfert1.BHScrollBar.Value;
            };


            // The Metier events are subscribed in this handler, where Metier is read. In all-store
            // price mode browseTransfert2 also gets the price grid, as browseTransfert1 already
            // does.
            EvMetierInit += delegate
            {
                if (Metier.allMagasinPrix)
                    browseTransfert2._BrowsePrixTra = browsePrixTra1;

                // Only a displayed view reacts to a model change. BeginInvoke queues the rebuild
                // onto the thread that owns the controls, so it runs after the raising code has
                // returned.
                Metier.EvChangedModele += delegate (object sender, EventArgs e)
                {
                    if (FindForm() != null && Visible)
                        BeginInvoke(new ThreadStart(() =>
                        {
                            _CalculSaisie();
                            ReLoadVieProduit();
                        }));
                };
                // Type 1 carries a store number, which is applied to the picker on the UI thread
                // while the view is shown. Type 2 sets TagFin on browseTransfert1 at once, even
                // when the view is hidden.
                Metier.EvChangedParametre += delegate (object sender, MetierMvt.EventArgData e)
                {
                    if (FindForm() != null && Visible)
                        BeginInvoke(new ThreadStart(() =>
                        {
                            if (e.Type == 1) //Changement du magasin
                                avMagasin.SetNoMagasin(Convert.ToString(e.Data));
                        }));

                    if (e.Type == 2)
                        browseTransfert1.TagFin = true;

                };
                // The follow-mode combo is filled from the enumeration type that this string
                // names.
                vModeleSuivie.Enumeration = "norteRo.Metier.Mouvement.MetierModele+ModeleSuivi, piu-GestionStock";
            };
            // Runs on each re-assignment of the view. It first restores the default: sender store
            // picker enabled and its panel visible. It then switches on the real movement type and
            // on the universal subtype.
            EvReAffectation += delegate
            {
                vFlowLayoutPanel1.Visible = true;
                vFlowLayoutPanel2.Visible = true;
                avMagasin.Enabled = true;
                avMagasin.SetActivity(Metier.GetMagasinsActifString());
                vLabel2.Text = LoadPack.Translate("Magasin émetteur");
                // The three transfer types show the store selector and the two-grid layout unless
                // simple-list mode is on. The statistics types hide the selector and use one grid
                // with header and totals. Other types use one grid and leave the selector's
                // visibility as it was.
                switch (Metier.GetMvtEntTypeEntConfiguration())
                {
                    case MetierMvt.TypeRealMvt.TransfertSortie:
                    case MetierMvt.TypeRealMvt.TransfertEntree:
                    case MetierMvt.TypeRealMvt.TransfertEntreeSortie:
                        vPSelecteurTransfert.Visible = true;
                        browseTransfert2.Visible = !vListeSimple.Checked;
                        browseTransfert1.LigneTotal = vListeSimple.Checked;
                        browseTransfert1.HeaderVisible = vListeSimple.Checked;
                        browseTransfert1.SetCheck(true);
                        browseTransfert2.SetCheck(true);

                        // When an order is received by transfer, the store is fixed to the
                        // reception store, and the two order buttons replace the full-stock
                        // button.
                        if (Metier.IsRecCdeParTra())
                        {
                            avMagasin.Enabled = false;
                            vLabel2.Text = LoadPack.Translate("Magasin de réception");
                            avMagasin.SetNoMagasin(Metier.GetMagasinReception().ToString());
                            vFlowLayoutPanel1.Visible = true;
                            vFlowLayoutPanel2.Visible = true;

                            vCdeLigne.Visible = true;
                            vCdeAll.Visible = true;
                            vStock.Visible = false;
                        }

                        break;
                    case MetierMvt.TypeRealMvt.StatistiqueDsdSortTransfert:
                    case MetierMvt.TypeRealMvt.StatistiqueDsdRecetteTransfert:
                    case MetierMvt.TypeRealMvt.StatistiqueDsdPerteTransfert:
                        vPSelecteurTransfert.Visible = false;
                        browseTransfert2.Visible = false;
                        browseTransfert1.LigneTotal = true;
                        browseTransfert1.HeaderVisible = true;
                        browseTransfert1.SetCheck(false);
                        browseTransfert2.SetCheck(false);
                        break;
                    default:
                        browseTransfert2.Visible = false;
                        browseTransfert1.LigneTotal = true;
                        browseTransfert1.HeaderVisible = true;
                        browseTransfert1.SetCheck(false);
                        browseTransfert2.SetCheck(false);
                        break;
                }
                // The price half of vSplitPrix is shown only for the listed subtypes and collapsed
                // for every other subtype.
                switch (Metier.GetMvtEntSousTypeConfiguration())
                {
                    case MetierMvt.TypeUniversalMvt.TransfertSortiePoste:
                    case MetierMvt.TypeUniversalMvt.TransfertEntreePoste:
                    case MetierMvt.TypeUniversalMvt.TransfertInterSite:
                    case MetierMvt.TypeUniversalMvt.VenteTransfert:
                    case MetierMvt.TypeUniversalMvt.CessionTransfert:
                    case MetierMvt.TypeUniversalMvt.ReservationCdeSite:
                    case MetierMvt.TypeUniversalMvt.StatistiqueCaTransfert:
                    case MetierMvt.TypeUniversalMvt.EntreeTransferert:
                    case MetierMvt.TypeUniversalMvt.SortieTransferert:
                    case MetierMvt.TypeUniversalMvt.StatistiqueTransferert:
                    case MetierMvt.TypeUniversalMvt.Statordres:
                    case MetierMvt.TypeUniversalMvt.AchatCreation:
                    case MetierMvt.TypeUniversalMvt.RetourTransfert:

                        vSplitPrix.Panel2Collapsed = false;
                        break;
                    default:
                        vSplitPrix.Panel2Collapsed = true;
                        break;
                }

            };
            // Any action button raised from this view is turned into a validation.
            EvBoutonAction += delegate (object sender, EventArgBoutonAction e)
            {
                e.BoutonAction = BoutonAction.Valider;
            };
        }
        /// <summary>
        /// Reloads the rows from Metier and regenerates the grids synchronously. browseTransfert2
        /// is regenerated only when shown, since in simple-list mode it holds an empty list.
        /// </summary>
        private void ReAffiche()
        {
            AffecteListe();
            browseTransfert1.ActiveFocus = true;
            browseTransfert1.GeneListeNonThread();
            if (browseTransfert2.Visible)
            {
                browseTransfert2.GeneListeNonThread();
            }

        }

        #region Properties

        /// <summary>
        /// Retourne le metier chaussant de cette vue
        /// </summary>
        public MetierMvt Metier
        {
            get
            {
                // Reads the business object from the host on every access. The cast throws
                // InvalidCastException if the host holds an object that is not a MetierMvt.
                return (MetierMvt)_GetMetier.Metier;
            }

        }
        #endregion

        #region METIER
        /// <summary>
        /// Revient sur cette vue en supprimant toutes les préferences chargées précédement
        /// </summary>
        private void _CalculSaisie(string No_Magasin = "")
        {
            // Cleared for the whole rebuild and set back on the last line, so the handlers fired
            // by the assignments below do not write to Metier.
            _NotMultiModification = false;
            // The click toggle's visibility is the one left by the previous call or the designer,
            // because the switch further down sets it only for the outgoing and statistics types.
            if (vTransClique.Visible)
            {
                browseTransfert1.TransfertParClique = vTransClique.Checked;
            }
            else
            {
                browseTransfert1.TransfertParClique = false;
            }

            // Both grids and the price grid receive the model's sizes, unit system and purchase
            // and sale sizes. The chained assignments give the price grid the same values twice.
            browseTransfert1.AfficheGt(Metier.GetTailles());
            browseTransfert1.SystemeMetrique = browsePrixTra1.SystemeMetrique = Metier.GetModeleUnite();
            browseTransfert1.Taille = browsePrixTra1.Taille = Metier.GetModeleTailleEnAchat();
            browseTransfert1.TailleConvert = browsePrixTra1.TailleConvert = Metier.GetModeleTailleEnVente();
            browseTransfert2.AfficheGt(Metier.GetTailles());
            browseTransfert2.SystemeMetrique = browsePrixTra1.SystemeMetrique = Metier.GetModeleUnite();
            browseTransfert2.Taille = browsePrixTra1.Taille = Metier.GetModeleTailleEnAchat();
            browseTransfert2.TailleConvert = browsePrixTra1.TailleConvert = Metier.GetModeleTailleEnVente();
            browsePrixTra1.SetColonne(Metier.GetCriterePM(), false, !Metier.IsMonnaieUnique(), Metier.GetMvtEntTypeEntConfiguration(), Metier.GetMvtEntSousTypeConfiguration());

            // An empty No_Magasin, the default, keeps whatever store is already in the picker.
            if (No_Magasin != "")
            {
                avMagasin.SetNoMagasin(No_Magasin);
            }

            // With no store chosen, the grids get empty lists. Otherwise the emitting store is
            // parsed with Convert.ToInt64, which throws if the choice is not numeric, and is given
            // to both grids before the rows are loaded.
            if (avMagasin.Choix != "")
            {
                browseTransfert1.No_MagasinEmetteur = Convert.ToInt64(avMagasin.Choix);
                browseTransfert2.No_MagasinEmetteur = Convert.ToInt64(avMagasin.Choix);
                AffecteListe();
                if (browsePrixTra1.Visible)
                {
                    browsePrixTra1.Liste = Metier.GetPrixTras(Convert.ToInt64(avMagasin.Choix));
                    browsePrixTra1.GeneListeNonThread();
                }
            }
            else
            {
                browseTransfert1.Liste = new List<MetierMvt.MvtTransfert>();
                if (browseTransfert2.Visible)
                {
                    browseTransfert2.Liste = new List<MetierMvt.MvtTransfert>();
                }
                if (browsePrixTra1.Visible)
                {
                    browsePrixTra1.Liste = new List<MetierMvt.MvtPrixTra>();
                    browsePrixTra1.GeneListeNonThread();
                }
            }
            // The selection column is reset on every rebuild, to the same column the F3 shortcut
            // uses.
            browseTransfert1.ColSelect = 4;

            browseTransfert1.GeneListeNonThread();

            if (browseTransfert2.Visible)
            {
                browseTransfert2.GeneListeNonThread();
            }


            // The manual price flags are copied from Metier into the check boxes and the price
            // grid. Because the guard is false, no handler writes them back.
            vForcePa.Checked = Metier.IsPcManuel();
            vForcePv.Checked = Metier.IsPvManuel();

            browsePrixTra1.IsPv = Metier.IsPvManuel();
            browsePrixTra1.IsPa = Metier.IsPcManuel();

            // Price box labels depend on the type. Outgoing and statistics transfers show only the
            // transfer-price box, through vForcePv. The cession and sale subtypes show the
            // purchase value and the credit value. All others show the transfer price and the shop
            // price.
            switch (Metier.GetMvtEntTypeEntConfiguration())
            {
                case MetierMvt.TypeRealMvt.TransfertSortie:
                case MetierMvt.TypeRealMvt.StatistiqueDsdSortTransfert:
                case MetierMvt.TypeRealMvt.StatistiqueDsdRecetteTransfert:
                case MetierMvt.TypeRealMvt.StatistiqueDsdPerteTransfert:
                    // Among these four types, only TransfertSortie offers transfer by click.
                    vTransClique.Visible = Metier.GetMvtEntTypeEntConfiguration() == MetierMvt.TypeRealMvt.TransfertSortie;
                    vForcePa.Visible = false;
                    vForcePv.Visible = true;
                    vForcePv.Text = LoadPack.Translate("Saisie du prix de cession");
                    vTooltip1.SetToolTip(vForcePv, "Saisie du prix de cession ou de transfert sinon le programme l’auto-calcule lors de la validation du bon");
                    break;
                default:
                    switch (Metier.GetMvtEntSousTypeConfiguration())
                    {
                        case MetierMvt.TypeUniversalMvt.CessionTransfert:
                        case MetierMvt.TypeUniversalMvt.VenteTransfert:
                            vForcePa.Visible = true;
                            vForcePv.Visible = true;
                            vForcePa.Text = LoadPack.Translate("Valeur d'achat");
                            vTooltip1.SetToolTip(vForcePa, "Saisie de la valeur d'achat pour le magasin de retour de la marchandise");
                            vForcePv.Text = LoadPack.Translate("Valeur de l'avoir");
                            vTooltip1.SetToolTip(vForcePv, "Saisie du prix de retour de marchandises. Ce montant définit la valorisation de l'avoir");
                            break;
                        default:
                            vForcePa.Text = LoadPack.Translate("Saisie du prix de cession");
                            vTooltip1.SetToolTip(vForcePa, "Saisie du prix de cession ou de transfert sinon le programme l’auto-calcule lors de la validation du bon");
                            vForcePv.Text = LoadPack.Translate("Saisie du prix de vente boutique");
                            vTooltip1.SetToolTip(vForcePv, "Saisie du prix de vente boutique sinon le programme l’auto-calcule lors de la validation du bon");
                            vForcePa.Visible = true;
                            vForcePv.Visible = true;
                            break;
                    }
                    break;
            }
            // The tarification combo and its label appear only when the transfer price policy is
            // Preset. Its selection is set while the guard is false, so Metier is not written.
            avTarification.SelectedItem = Metier.GetMvtEntTarificationEnCours();
            avTarification.Visible = Metier.GetMvtEntPolitiquePrixCession() == MetierMvt.PolitiquePrixCession.Preset;
            vLabel4.Visible = avTarification.Visible;
            _NotMultiModification = true;
        }
        private void AffecteListe()
        {
            // Builds the rows for the chosen store and display type, links each row to its
            // category row through Tag, then splits the rows between the two grids.
            List<MetierMvt.MvtTransfert> liste = Metier.GetTransferts(avMagasin.Choix, browseTransfert1.TypeLigneAffiche, vListeSimple.Checked);
            // When true, category rows are kept out of both grids.
            bool filtre = browseTransfert1.SansSaisie && browseTransfert1.TransfertParClique;

            int nbMagasin = Metier.GetNbParMagasin(browseTransfert1.TypeLigneAffiche);
            //On retire une case en cas de sélection par clique pour ne pas prendre en compte les informations d'exploitations
            if (filtre)
            {
                nbMagasin -= 1;
            }
            // _Color is set on both grids only when a store has more than one row, or none.
            browseTransfert2._Color = browseTransfert1._Color = nbMagasin != 1;
            List<MetierMvt.MvtTransfert> lstAffichee = new List<MetierMvt.MvtTransfert>();
            List<MetierMvt.MvtTransfert> lstFiltrer = new List<MetierMvt.MvtTransfert>();
            MetierMvt.MvtTransfert categorie = null;
            // Each row first takes the most recent category seen. When a category row arrives, the
            // rows gathered since the previous category that share its store, the category itself
            // included, are re-tagged to it. Example: A(m1), B(m1), C1 category(m1), D(m2), C2
            // category(m2) leaves A, B and C1 tagged C1, and D tagged C2. Rows after the last
            // category keep that category.
            foreach (MetierMvt.MvtTransfert mtransfert in liste)
            {
                mtransfert.Tag = categorie;
                lstAffichee.Add(mtransfert);
                if (mtransfert.TypeDeLigne == MetierMvt.MvtTransfert.TypeLigneAffiche.Categorie)
                {
                    if (!filtre)
                    {
                        lstFiltrer.Add(mtransfert);
                    }
                    categorie = mtransfert;
                    foreach (MetierMvt.MvtTransfert m in lstAffichee)
                    {
                        if (m._No_Magasin == mtransfert._No_Magasin)
                        {
                            m.Tag = categorie;
                        }
                    }
                    lstAffichee.Clear();

                }
                else
                {
                    lstFiltrer.Add(mtransfert);
                }
            }
            liste = lstFiltrer;


            // Split mode: the first nbMagasin rows go to browseTransfert2 and the rest to
            // browseTransfert1. For example, 3 rows per store and 10 rows give 3 on top and 7
            // below. With nbMagasin rows or fewer, both grids are emptied.
            if (!vListeSimple.Checked)
            {


                if (liste.Count > nbMagasin)
                {
                    List<MetierMvt.MvtTransfert> list = new List<MetierMvt.MvtTransfert>();
                    list.AddRange(liste.GetRange(0, nbMagasin));
                    liste.RemoveRange(0, nbMagasin);
                    browseTransfert1.Liste = liste;
                    browseTransfert2.Liste = list;
                    BrowseTransfert2Taille();
                }
                else
                {
                    browseTransfert1.Liste = new List<MetierMvt.MvtTransfert>();
                    browseTransfert2.Liste = new List<MetierMvt.MvtTransfert>();
                }
            }
            else
            {
                // Simple list: every row goes to browseTransfert1, and browseTransfert2 is
                // emptied.
                browseTransfert1.Liste = liste;
                browseTransfert2.Liste = new List<MetierMvt.MvtTransfert>();
            }
        }
        private void BrowseTransfert2Taille()
        {
            // Uses the same per-store count and click-mode reduction as AffecteListe, so the
            // height fits the rows browseTransfert2 receives. With the designer's Tailleligne of
            // 18, each row adds 17 pixels, so 3 rows add 51 on top of the header, spacing and
            // scroll bar parts.
            int nbMagasin = Metier.GetNbParMagasin(browseTransfert1.TypeLigneAffiche);
            if (browseTransfert1.SansSaisie && browseTransfert1.TransfertParClique)
                nbMagasin -= 1;

            browseTransfert2.Height = 3 + browseTransfert2.TailleHeader + browseTransfert2.TaillePlusHeader +
                ((browseTransfert2.Tailleligne - 1) * nbMagasin)
                + (browseTransfert2.TailleEspace * 11) +
                (browseTransfert2.IsHScrollVisible() ? browseTransfert2.HauteurScrollBarH : 0);
            browseTransfert2.Invalidate();
        }
        /// <summary>
        /// Enregistrer la saisie des quantités
        /// </summary>
        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            // Saves the whole document with a progress context, then stores the reference Metier
            // returns as the view's number and puts focus back in the main grid. The result is
            // always false.
            Metier.Sauvegarde(new ContexteFrontEnd(ProgressTraitment), true);
            _GetMetier.SetNo(Metier.RetourRef());
            browseTransfert1.ActiveFocus = true;
            return false;
        }

        #endregion


        private void avMagasin_DataChanged(object sender, EventArgs e)
        {
            // Every store change rebuilds the whole entry view for the new store.
            _CalculSaisie();
        }

        private void vForcePa_Click(object sender, EventArgs e)
        {
            // Metier is written only when the box changes outside _CalculSaisie, while the price
            // grid always follows the box.
            if (_NotMultiModification)
            {
                Metier.SetPcManuel(vForcePa.Checked);

            }
            browsePrixTra1.IsPa = vForcePa.Checked;

        }

        private void vForcePv_Click(object sender, EventArgs e)
        {
            if (_NotMultiModification)
            {
                Metier.SetPvManuel(vForcePv.Checked);

            }
            browsePrixTra1.IsPv = vForcePv.Checked;
        }

        private void avTarification_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the chosen tarification to Metier, except while _CalculSaisie is setting the
            // combo itself.
            if (_NotMultiModification)
            {
                Metier.SetMvtEntTarificationEnCours((Tarification)avTarification.SelectedItem);

            }

        }

        private void vStock_Click(object sender, EventArgs e)
        {
            Allstock();
        }

        private void vGrilleQte_Click(object sender, EventArgs e)
        {
            SelectGrille();
        }

        private void vCopie_Click(object sender, EventArgs e)
        {
            Copier();
        }

        private void vColler_Click(object sender, EventArgs e)
        {
            Coller();
        }

        private void vIdentique_Click(object sender, EventArgs e)
        {
            Identique();
        }

        #region Raccourcis Clavier
        /// <summary>
        /// Methode de controle des raccourcis claviers de la fenêtre de saisie des qtés(CRTL + ..)
        /// </summary>
        public override bool OnProcessCmdKeyInterne(ref Message msg, Keys keyData)
        {

            // Shortcuts are matched on the full key value, so modifier combinations need their own
            // cases.
            switch (keyData)
            {
                // F3 selects the first row whose line item is modifiable, closes any open cell
                // edit and opens the first cell. If no row is modifiable, Selected stays -1.
                case Keys.F3:
                    browseTransfert1.Focus();
                    browseTransfert1.Selected = -1;
                    for (int i = 0; i < browseTransfert1.Items.Count; i++)
                    {
                        if (((MetierMvt.MvtTransfert)(browseTransfert1.Items[i]).Tag).Modifiable)
                        {
                            browseTransfert1.Selected = i;
                            break;
                        }
                    }
                    browseTransfert1.ColSelect = 4;
                    browseTransfert1.AnnuleSaisie();
                    browseTransfert1.EditPremiereCase();

                    return true;
                // F4 enters the price grid at its first row, but only when the grid is shown and
                // has rows. Otherwise the key goes on to the base handler.
                case Keys.F4:
                    if (browsePrixTra1.Visible && browsePrixTra1.Items.Count > 0)
                    {
                        browsePrixTra1.Focus();
                        browsePrixTra1.Selected = 0;
                        browsePrixTra1.ColSelect = 1;
                        browseTransfert1.AnnuleSaisie();
                        browsePrixTra1.EditPremiereCase();
                        return true;
                    }
                    break;
                // Ctrl+A reloads from Metier and still passes the key to the base handler, because
                // this case breaks instead of returning true.
                case Keys.A | Keys.Control:
                    Annulation();
                    break;
                // Enter jumps from quantities to the price grid when a manual price box is
                // checked, the price grid is visible, does not already hold focus and reports
                // IsSaisieQte. Messages whose LParam equals the value tested here are left to the
                // base handler.
                case Keys.Enter:
                    if (msg.LParam.ToInt64() != 0x11C0001 && IsPrix()
                        && browsePrixTra1.Visible && !browsePrixTra1.ContainsFocus && browsePrixTra1.IsSaisieQte())
                    {
                        browsePrixTra1.Focus();
                        browsePrixTra1.ColSelect = -1;
                        browseTransfert1.AnnuleSaisie();
                        browsePrixTra1.EditPremiereCase();
                        return true;
                    }
                    break;
                // Ctrl+F3 and Ctrl+F4 remove or add information lines in the main grid. The
                // remaining Ctrl cases call the same methods as the toolbar buttons and mark the
                // key as handled.
                case Keys.F3 | Keys.Control:

                    browseTransfert1.SupAffiche();

                    return true;
                case Keys.F4 | Keys.Control:

                    browseTransfert1.AddAffiche();

                    return true;
                case Keys.C | Keys.Control:
                    Copier();
                    return true;
                case Keys.V | Keys.Control:
                    Coller();
                    return true;
                case Keys.I | Keys.Control:
                    Identique();
                    return true;
                case Keys.R | Keys.Control:
                    Allstock();
                    return true;
                case Keys.G | Keys.Control:
                    SelectGrille();
                    return true;
                case Keys.S | Keys.Control:
                    Supp();
                    return true;
                case Keys.T | Keys.Control:
                    SuppAll();
                    return true;
                case Keys.L | Keys.Control:
                    LigneCde();
                    return true;
                case Keys.Y | Keys.Control:
                    AllCde();
                    return true;
            }
            return base.OnProcessCmdKeyInterne(ref msg, keyData);
        }

        #endregion

        private bool IsPrix()
        {
            // True when at least one manual price box is checked. The Enter shortcut uses it to
            // decide whether to move to the price grid.
            if (vForcePa.Checked || vForcePv.Checked)
            {
                return true;
            }
            return false;
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Annulation();
        }

        private void Annulation()
        {
            // Cancelling only asks Metier to reload through its reload event; nothing is reset in
            // this view.
            Metier.OnEvReLoad();
        }

        private void vSupp_Click(object sender, EventArgs e)
        {
            Supp();
        }

        private void vButton2_Click(object sender, EventArgs e)
        {
            SuppAll();
        }

        private void vTransClique_CheckedChanged(object sender, EventArgs e)
        {
            // Only the transfer types react. Both grids switch click mode, the choice is saved as
            // a user preference, pre-selection is off while click mode is on, and the rows are
            // rebuilt because click mode changes which category rows are kept. For other types the
            // toggle does nothing here.
            switch (Metier.GetMvtEntTypeEntConfiguration())
            {
                case MetierMvt.TypeRealMvt.TransfertSortie:
                case MetierMvt.TypeRealMvt.TransfertEntree:
                case MetierMvt.TypeRealMvt.TransfertEntreeSortie:

                    browseTransfert2.TransfertParClique = vTransClique.Checked;
                    browseTransfert1.TransfertParClique = vTransClique.Checked;
                    _UserConfort.SauvParam("Transfert Par clic", vTransClique.Checked);
                    browseTransfert1.ActivePreSelection = !vTransClique.Checked;
                    browseTransfert1.ParClique = vTransClique;
                    browseTransfert1.BontonLibelle();
                    ReAffiche();
                    break;
            }

        }

        /// <summary>
        /// Methode permettant d'initialiser les cases à cocher
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            base.UpdateIU(UserConfort);
            // Assigned before the Checked properties because their CheckedChanged handlers call
            // SauvParam on it. The loaded values are cast to bool, so a saved value of another
            // type would throw.
            _UserConfort = UserConfort;
            vTransClique.Checked = (bool)UserConfort.LoadParam("Transfert Par clic", false);

            vListeSimple.Checked = (bool)_UserConfort.LoadParam("Liste simple", false);
            // Non-transfer types force the simple list whatever the saved preference. That forced
            // value is not saved back, since the handler saves only for transfer types.
            switch (Metier.GetMvtEntTypeEntConfiguration())
            {
                case MetierMvt.TypeRealMvt.TransfertSortie:
                case MetierMvt.TypeRealMvt.TransfertEntree:
                case MetierMvt.TypeRealMvt.TransfertEntreeSortie:
                    break;
                default:
                    vListeSimple.Checked = true;
                    break;
            }
        }

        private void vCdeLigne_Click(object sender, EventArgs e)
        {
            LigneCde();
        }

        private void vCdeAll_Click(object sender, EventArgs e)
        {
            AllCde();
        }




        //Fonctions internes


        /// <summary>
        /// Met tout le stock du magasin en transfert sur tout modèle ou le modèle séléctionné
        /// </summary>
        internal void Allstock()
        {
            // Without a target grid, or with a selection that SelectValide rejects, nothing
            // happens.
            if (_BrowseSelect == null)
                return;
            if (_BrowseSelect.SelectValide())
            {
                bool test = false;

                // If the grid had focus, the open cell edit is closed first and reopened once the
                // update is done.
                test = _BrowseSelect.ContainsFocus;
                if (test)
                    _BrowseSelect.AnnuleSaisie();
                // Only the first modifiable row at or after the selection is processed; the loop
                // breaks after it.
                for (int iindex = _BrowseSelect.Selected; iindex < _BrowseSelect.Items.Count; iindex++)
                {
                    MetierMvt.MvtTransfert mvttransfert = (MetierMvt.MvtTransfert)_BrowseSelect.Items[iindex].Tag;
                    if (mvttransfert.Modifiable)
                    {
                        Traitment traitement = new Traitment();
                        traitement.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                        {

                            // The procedure can take the row's lock only once the caller is inside
                            // Wait. It pulses the caller, then keeps the lock while it updates
                            // under the Metier lock, which also makes it wait for any other update
                            // holding that Metier.
                            lock (mvttransfert)
                            {
                                System.Threading.Monitor.Pulse(mvttransfert);
                                lock (mvttransfert.Metier)
                                {
                                    mvttransfert.SetStockRestant(new ContexteFrontEnd(traitement));
                                }
                            }

                        };
                        // Both grids are regenerated whether or not the procedure failed.
                        traitement.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                        {
                            browseTransfert1.GeneListeNonThread();
                            browseTransfert2.GeneListeNonThread();
                        };
                        // When the procedure runs on another thread, holding the row's lock across
                        // BeginExecute means the pulse cannot come before Wait. Wait releases the
                        // lock and returns only after the pulse and after the procedure leaves its
                        // lock block, so the edit below reopens once SetStockRestant is done.
                        lock (mvttransfert)
                        {
                            traitement.BeginExecute(FindForm());
                            System.Threading.Monitor.Wait(mvttransfert);
                        }
                        break;
                    }
                }
                if (test)
                    _BrowseSelect.EditPremiereCase();
            }
        }

        /// <summary>
        /// Supprime la saisie en cours
        /// </summary>
        internal void Supp()
        {
            if (_BrowseSelect == null)
                return;
            bool test = _BrowseSelect.ContainsFocus;
            if (test)
                _BrowseSelect.AnnuleSaisie();
            // The confirmation defaults to No. On Yes, every modifiable row of both grids is
            // marked deleted, not only the selected one.
            if (MessageBox.Show(FindForm(),
                LoadPack.Translate("Voulez-vous réellement supprimer la saisie en cours?"), LoadPack.Translate("Attention"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _ScanSupp(browseTransfert1);
                _ScanSupp(browseTransfert2);
            }
            if (test)
                _BrowseSelect.EditPremiereCase();
        }
        private void _ScanSupp(BrowseTransfert BrowseTransfert)
        {
            // Marks each modifiable row of the given grid as deleted, then rebuilds. Supp calls it
            // once per grid, so the view is rebuilt twice.
            for (int iindex = 0; iindex < BrowseTransfert.Items.Count; iindex++)
            {
                MetierMvt.MvtTransfert mvttransfert = (MetierMvt.MvtTransfert)BrowseTransfert.Items[iindex].Tag;
                if (mvttransfert.Modifiable)
                {
                    mvttransfert.SetSuppression();
                }
            }
            ReAffiche();
        }
        internal void SuppAll()
        {
            if (_BrowseSelect == null)
                return;
            bool test = _BrowseSelect.ContainsFocus;
            if (test)
                _BrowseSelect.AnnuleSaisie();
            if (MessageBox.Show(FindForm(), LoadPack.Translate("Voulez-vous réellement supprimer toute la saisie sur le modèle en cours"), LoadPack.Translate("Attention"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Deletion of the whole model is delegated to the first row's line item, whatever
                // the selection. An empty grid leaves everything as is.
                if (_BrowseSelect.Items.Count > 0)
                {
                    ((MetierMvt.MvtTransfert)_BrowseSelect.Items[0].Tag).SetSupresssionAll();
                    ReAffiche();
                }
            }

            if (test)
                _BrowseSelect.EditPremiereCase();
        }
        /// <summary>
        /// Séléctionner une grille de quantité
        /// </summary>
        internal void SelectGrille(BrowseTransfert BrowseTransfert = null)
        {

            // A grid passed in also becomes the target for later actions.
            if (BrowseTransfert != null)
                _BrowseSelect = BrowseTransfert;

            if (_BrowseSelect == null)
                return;
            // The chooser is filtered by the size grid of the first size, so a grid with no sizes
            // does nothing.
            if (_BrowseSelect._Tailles.Count == 0)
                return;

            if (_BrowseSelect.SelectValide())
            {
                bool test = false;

                test = _BrowseSelect.ContainsFocus;
                if (test)
                    _BrowseSelect.AnnuleSaisie();

                // Only the first modifiable row at or after the selection gets the grid. The row
                // is updated later, when a grid is picked, not inside this loop.
                for (int iindex = _BrowseSelect.Selected; iindex < _BrowseSelect.Items.Count; iindex++)
                {
                    MvtTransfert mvttransfert = (MvtTransfert)_BrowseSelect.Items[iindex].Tag;
                    if (mvttransfert.Modifiable)
                    {
                        ParamGestionQtes FormGrille = new ParamGestionQtes();
                        FormGrille.Filtre(_BrowseSelect._Tailles[0].No_GrilleTaille.ToString());
                        FormGrille.OnSelect += delegate (object source, BrowseEventDataArgs e)
                        {
                            // Single quotes in the chosen key are doubled before the key is put in
                            // the SQL text, and the rows come back sorted by ordre.
                            string query = string.Format(
                                "SELECT qt_liv, ordre FROM liste_grille_qte WHERE no_grille_qte = '{0}' ORDER BY ordre",
                                Convert.ToString((object)e.ChampDeSelection).Replace("'", "''"));

                            Traitment traitement = new Traitment();
                            // On the background thread, all pairs are read first, then each
                            // quantity is written into its size position. The false argument is
                            // passed through to SetQuantite unchanged.
                            traitement.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                            {

                                List<TListQte> liste = new List<TListQte>();
                                SQLDirectReader SqlReaderResult = new SQLDirectReader(SGBDM.ListeConnexions, query);
                                SqlReaderResult.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                                {
                                    while (SqlDataResult.DataReader.Read())
                                    {
                                        Reader.CancelCheck();
                                        liste.Add(new TListQte(SqlDataResult.DataReader.GetInt32(0), SqlDataResult.DataReader.GetInt32(1)));
                                    }
                                    Reader.ContextReturnData = liste;
                                };
                                SqlReaderResult.Execute(Source);
                                ContexteFrontEnd contexte = new ContexteFrontEnd(traitement);
                                foreach (TListQte lst in liste)
                                {
                                    mvttransfert.SetQuantite(contexte, lst.Ordre, lst.Qte, false);
                                }

                            };
                            traitement.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                            {
                                // On error the grids are not regenerated and the cell edit is not
                                // reopened.
                                if (Error == null)
                                {
                                    browseTransfert1.GeneListeNonThread();
                                    browseTransfert2.GeneListeNonThread();
                                    if (test)
                                        _BrowseSelect.EditPremiereCase();
                                }
                            };
                            traitement.BeginExecute(FindForm());

                        };
                        // The chooser is shown owned by this form, and the loop ends, so at most
                        // one chooser opens per call.
                        FormGrille.ShowOwned(FindForm());
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Colle les quantités copiées
        /// </summary>
        internal void Coller(BrowseTransfert BrowseTransfert = null)
        {


            if (BrowseTransfert != null)
                _BrowseSelect = BrowseTransfert;

            if (_BrowseSelect == null)
                return;
            if (_BrowseSelect.SelectValide())
            {
                // With nothing copied yet, paste does nothing.
                if (_ListeCopier != null)
                {
                    bool test = false;
                    test = _BrowseSelect.ContainsFocus;
                    if (test)
                        _BrowseSelect.AnnuleSaisie();
                    for (int iindex = _BrowseSelect.Selected; iindex < _BrowseSelect.Items.Count; iindex++)
                    {
                        MvtTransfert mvttransfert = (MvtTransfert)_BrowseSelect.Items[iindex].Tag;

                        if (mvttransfert.Modifiable)
                        {
                            Traitment traitement = new Traitment();
                            traitement.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                            {
                                // The whole copied list is applied to the one target row: the
                                // first modifiable row at or after the selection.
                                mvttransfert.SetQuantites(new ContexteFrontEnd(traitement), _ListeCopier);

                            };
                            traitement.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                            {
                                browseTransfert1.GeneListeNonThread();
                                browseTransfert2.GeneListeNonThread();
                                if (test)
                                    _BrowseSelect.EditPremiereCase();
                            };
                            traitement.BeginExecute(FindForm());
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copie des quantités en cours
        /// </summary>
        internal void Copier(BrowseTransfert BrowseTransfert = null)
        {

            if (BrowseTransfert != null)
                _BrowseSelect = BrowseTransfert;

            if (_BrowseSelect == null)
                return;
            if (_BrowseSelect.SelectValide())
            {
                bool test = false;
                test = _BrowseSelect.ContainsFocus;
                if (test)
                    _BrowseSelect.AnnuleSaisie();
                for (int iindex = _BrowseSelect.Selected; iindex < _BrowseSelect.Items.Count; iindex++)
                {
                    // Each visited row overwrites the copy, and the loop stops at the first
                    // modifiable row, so the copy normally comes from that row. If no row from the
                    // selection onward is modifiable, it holds the last row's quantities.
                    MvtTransfert mvttransfert = (MvtTransfert)_BrowseSelect.Items[iindex].Tag;
                    _ListeCopier = mvttransfert.GetQuantites();
                    if (mvttransfert.Modifiable)
                    {
                        _ListeCopier = mvttransfert.GetQuantites();
                        break;
                    }
                }
                if (test)
                    _BrowseSelect.EditPremiereCase();
            }
        }

        /// <summary>
        /// Rend la même valeur de quantité à tout les modèles
        /// </summary>
        internal void Identique(BrowseTransfert BrowseTransfert = null)
        {

            if (BrowseTransfert != null)
                _BrowseSelect = BrowseTransfert;

            if (_BrowseSelect == null)
                return;
            if (_BrowseSelect.SelectValide())
            {
                List<int> liste = null;
                bool test = false;
                test = _BrowseSelect.ContainsFocus;
                if (test)
                    _BrowseSelect.AnnuleSaisie();
                // The source is the first modifiable row at or after the selection. If there is
                // none, liste stays null and nothing changes.
                for (int iindex = _BrowseSelect.Selected; iindex < _BrowseSelect.Items.Count; iindex++)
                {
                    MvtTransfert mvttransfert = (MvtTransfert)_BrowseSelect.Items[iindex].Tag;
                    if (mvttransfert.Modifiable)
                    {
                        liste = mvttransfert.GetQuantites();
                        break;
                    }
                }
                if (liste != null)
                {
                    // The targets are every modifiable row of both grids, the source row included.
                    // They are collected on this thread before the procedure starts.
                    List<MvtTransfert> listtra = new List<MvtTransfert>();
                    for (int iindex = 0; iindex < browseTransfert1.Items.Count; iindex++)
                    {

                        MvtTransfert mvttransfert = (MvtTransfert)browseTransfert1.Items[iindex].Tag;

                        if (mvttransfert.Modifiable)
                        {
                            listtra.Add(mvttransfert);
                        }
                    }
                    for (int i = 0; i < browseTransfert2.Items.Count; i++)
                    {
                        MvtTransfert mvttransfert = (MvtTransfert)browseTransfert2.Items[i].Tag;
                        if (mvttransfert.Modifiable)
                        {
                            listtra.Add(mvttransfert);
                        }
                    }

                    Traitment traitement = new Traitment();
                    traitement.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                    {
                        ContexteFrontEnd contexte = new ContexteFrontEnd(traitement);
                        foreach (MvtTransfert mvttransfert in listtra)
                        {
                            mvttransfert.SetQuantites(contexte, liste);
                        }

                    };
                    // The completion also regenerates the price grid, and reopens the edit in
                    // browseTransfert1 rather than in _BrowseSelect.
                    traitement.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        browseTransfert1.GeneListeNonThread();
                        browseTransfert2.GeneListeNonThread();
                        if (browseTransfert1._BrowsePrixTra != null)
                        {
                            browseTransfert1._BrowsePrixTra.GeneListeNonThread();
                        }
                        if (test)
                        {
                            browseTransfert1.AnnuleSaisie();
                            browseTransfert1.EditPremiereCase();
                        }
                    };
                    traitement.BeginExecute(FindForm());


                }
            }



        }

        /// <summary>
        /// Passer commande pour l'ensemble du transfert pour le modèle sélectionné
        /// </summary>
        internal void LigneCde(BrowseTransfert BrowseTransfert = null)
        {

            if (BrowseTransfert != null)
                _BrowseSelect = BrowseTransfert;

            if (_BrowseSelect == null)
                return;
            if (_BrowseSelect.SelectValide())
            {
                bool test = false;
                test = _BrowseSelect.ContainsFocus;
                if (test)
                    _BrowseSelect.AnnuleSaisie();

                // Same single-row pattern as Allstock: only the first modifiable row from the
                // selection gets the rest ordered, and this thread waits for SetResteEnCde through
                // the row's lock before reopening the edit.
                for (int iindex = _BrowseSelect.Selected; iindex < _BrowseSelect.Items.Count; iindex++)
                {
                    MvtTransfert mvttransfert = (MvtTransfert)_BrowseSelect.Items[iindex].Tag;
                    if (mvttransfert.Modifiable)
                    {
                        Traitment traitement = new Traitment();
                        traitement.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                        {

                            lock (mvttransfert)
                            {
                                System.Threading.Monitor.Pulse(mvttransfert);
                                lock (mvttransfert.Metier)
                                {
                                    mvttransfert.SetResteEnCde(new ContexteFrontEnd(traitement));
                                }
                            }

                        };

                        traitement.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                        {
                            browseTransfert1.GeneListeNonThread();
                            browseTransfert2.GeneListeNonThread();
                        };
                        // The lock is held across BeginExecute so the procedure's pulse cannot
                        // come before Wait, as in Allstock.
                        lock (mvttransfert)
                        {
                            traitement.BeginExecute(FindForm());
                            System.Threading.Monitor.Wait(mvttransfert);
                        }
                        break;
                    }
                }
                if (test)
                    _BrowseSelect.EditPremiereCase();
            }
        }

        /// <summary>
        /// Passage des commandes sur l'ensemble du transfert  (tout les modèles)
        /// </summary>
        internal void AllCde()
        {
            if (_BrowseSelect == null)
                return;
            // Runs one Traitment per grid without waiting for either, so the edit can reopen
            // before the orders are set.
            bool test = _BrowseSelect.ContainsFocus;
            if (test)
                _BrowseSelect.AnnuleSaisie();

            _AllCde(browseTransfert1);
            _AllCde(browseTransfert2);

            if (test)
                _BrowseSelect.EditPremiereCase();
        }
        private void _AllCde(BrowseTransfert BrowseTransfert)
        {
            // The modifiable rows are collected on the calling thread. The procedure then sets the
            // rest on order for each row under its Metier lock, and the completion regenerates
            // both grids.
            List<MvtTransfert> listMvtTransfert = new List<MvtTransfert>();
            List<int> liste = new List<int>();
            for (int iindex = 0; iindex < BrowseTransfert.Items.Count; iindex++)
            {
                MvtTransfert mvttransfert = (MvtTransfert)BrowseTransfert.Items[iindex].Tag;
                if (mvttransfert.Modifiable)
                {
                    listMvtTransfert.Add(mvttransfert);
                    liste.Add(iindex);
                }
            }
            Traitment traitement = new Traitment();
            traitement.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
            {
                foreach (MvtTransfert mvttransfert in listMvtTransfert)
                {
                    lock (mvttransfert.Metier)
                    {
                        mvttransfert.SetResteEnCde(new ContexteFrontEnd(traitement));
                    }
                }

            };
            traitement.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                browseTransfert1.GeneListeNonThread();
                browseTransfert2.GeneListeNonThread();

            };
            traitement.BeginExecute(FindForm());
        }

        private void browseTransfert2_MouseDown(object sender, MouseEventArgs e)
        {
            // A click in browseTransfert2 makes it the target only in the mode tested by
            // IsRecCdeParTraLaVraix. Otherwise the actions keep targeting browseTransfert1.
            if (Metier.IsRecCdeParTraLaVraix())
                _BrowseSelect = browseTransfert2;
            else
                _BrowseSelect = browseTransfert1;
        }

        private void browseTransfert1_MouseDown(object sender, MouseEventArgs e)
        {
            _BrowseSelect = browseTransfert1;
        }

        private void vListeSimple_CheckedChanged(object sender, EventArgs e)
        {

            // Any open edit is closed before the layout changes and the rows are rebuilt.
            browseTransfert1.AnnuleSaisie();

            switch (Metier.GetMvtEntTypeEntConfiguration())
            {
                case MetierMvt.TypeRealMvt.TransfertSortie:
                case MetierMvt.TypeRealMvt.TransfertEntree:
                case MetierMvt.TypeRealMvt.TransfertEntreeSortie:

                    // Transfer types save the choice, then switch between one grid with header and
                    // totals and the two-grid split.
                    _UserConfort.SauvParam("Liste simple", vListeSimple.Checked);
                    vListeSimple.Text = LoadPack.Translate("Par ordre des magasins");
                    browseTransfert2.Visible = !vListeSimple.Checked;
                    browseTransfert1.LigneTotal = vListeSimple.Checked;
                    browseTransfert1.HeaderVisible = vListeSimple.Checked;
                    ReAffiche();
                    break;
                default:
                    // Other types always get a single grid with header and totals, whatever the
                    // box says.
                    browseTransfert2.Visible = false;
                    browseTransfert1.LigneTotal = true;
                    browseTransfert1.HeaderVisible = true;
                    ReAffiche();
                    break;
            }
        }

        private void vModeleSuivie_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The date is active only for DateVieProduit. With no selection the as cast gives
            // null, which leaves the date disabled.
            avDateRef.Enabled = (vModeleSuivie.SelectedItem as MetierModele.ModeleSuivi?) == MetierModele.ModeleSuivi.DateVieProduit;
            ReLoadVieProduit();
        }

        private void avDateRef_DataChanged(object sender, EventArgs e)
        {
            ReLoadVieProduit();
        }

        private void ReLoadVieProduit()
        {
            // Both values are read on the UI thread before the database action starts. With no
            // follow mode, or when the view is not in a form, nothing is reloaded.
            var ms = vModeleSuivie.SelectedItem as MetierModele.ModeleSuivi?;

            var dt = avDateRef.Date.Date;

            if (ms.HasValue && FindForm() != null)
                SGBDM.Action(FindForm(), (c) =>
                {
                    // SGBDM.Action gives the reload a connection context c, and its second
                    // delegate regenerates both grids afterwards.
                    Metier.ReLoadVieProduit(c, ms.Value, dt);
                    return;
                },
                (t) =>
                {
                    browseTransfert1.GeneListeNonThread();
                    browseTransfert2.GeneListeNonThread();
                });
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: an outer split whose lower panel is collapsed, and an inner
        /// vSplitPrix. Its upper half holds the title, the store selector, browseTransfert2 docked
        /// on top, browseTransfert1 filling the rest and the action buttons docked at the bottom.
        /// Its lower half holds the price boxes and the price grid. Labels and tooltips set here
        /// are partly replaced at run time by _CalculSaisie and EvReAffectation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fileMvtEnt = new LienSGBDM.UIs.FileSchema(this.components);
            this.vSplitContainerMPM = new VegaControl.VSplitContainer();
            this.vSplitPrix = new VegaControl.VSplitContainer();
            this.browseTransfert1 = new BrowseTransfert();
            this.browseTransfert2 = new BrowseTransfert();
            this.vTransClique = new VegaControl.VCheckBox();
            this.vFlowPanelResize1 = new VegaControl.VFlowLayoutPanel();
            this.vFlowLayoutPanel1 = new VegaControl.VPanelFlow();
            this.vStock = new VegaControl.VButton();
            this.vFlowLayoutPanel5 = new VegaControl.VPanelFlow();
            this.vIdentique = new VegaControl.VButton();
            this.vFlowLayoutPanel2 = new VegaControl.VPanelFlow();
            this.vGrilleQte = new VegaControl.VButton();
            this.vFlowLayoutPanel3 = new VegaControl.VPanelFlow();
            this.vCopie = new VegaControl.VButton();
            this.vFlowLayoutPanel4 = new VegaControl.VPanelFlow();
            this.vColler = new VegaControl.VButton();
            this.vFlowLayoutPanel6 = new VegaControl.VPanelFlow();
            this.vAnnuler = new VegaControl.VButton();
            this.vFlowLayoutPanel7 = new VegaControl.VPanelFlow();
            this.vSupp = new VegaControl.VButton();
            this.vFlowLayoutPanel8 = new VegaControl.VPanelFlow();
            this.vSuppAll = new VegaControl.VButton();
            this.vPanelFlow1 = new VegaControl.VPanelFlow();
            this.vCdeLigne = new VegaControl.VButton();
            this.vPanelFlow2 = new VegaControl.VPanelFlow();
            this.vCdeAll = new VegaControl.VButton();
            this.vPSelecteurTransfert = new VegaControl.VPanel();
            this.avDateRef = new AvForm.AvDate();
            this.vModeleSuivie = new VegaControl.AvComboBoxEnum();
            this.vLabel2 = new VegaControl.VLabel();
            this.avMagasin = new AvTextBox.AvMagasin();
            this.vListeSimple = new VegaControl.VCheckBox();
            this.vChoixSaisie = new VegaControl.Block.VChoixBouton();
            this.browsePrixTra1 = new Mouvements.SaisieLignes.BrowsePrixTra();
            this.vPanel1 = new VegaControl.VPanel();
            this.vLabel4 = new VegaControl.VLabel();
            this.avTarification = new AvTextBox.AvTarification();
            this.vForcePv = new VegaControl.VCheckBox();
            this.vForcePa = new VegaControl.VCheckBox();
            this.vChoixPrix = new VegaControl.Block.VChoixBouton();
            this.vTooltip1 = new VegaControl.VTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerMPM)).BeginInit();
            this.vSplitContainerMPM.Panel1.SuspendLayout();
            this.vSplitContainerMPM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitPrix)).BeginInit();
            this.vSplitPrix.Panel1.SuspendLayout();
            this.vSplitPrix.Panel2.SuspendLayout();
            this.vSplitPrix.SuspendLayout();
            this.vFlowPanelResize1.SuspendLayout();
            this.vFlowLayoutPanel1.SuspendLayout();
            this.vFlowLayoutPanel5.SuspendLayout();
            this.vFlowLayoutPanel2.SuspendLayout();
            this.vFlowLayoutPanel3.SuspendLayout();
            this.vFlowLayoutPanel4.SuspendLayout();
            this.vFlowLayoutPanel6.SuspendLayout();
            this.vFlowLayoutPanel7.SuspendLayout();
            this.vFlowLayoutPanel8.SuspendLayout();
            this.vPanelFlow1.SuspendLayout();
            this.vPanelFlow2.SuspendLayout();
            this.vPSelecteurTransfert.SuspendLayout();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileMvtEnt
            // 
            this.fileMvtEnt.Table = "mvtent";
            // 
            // vSplitContainerMPM
            // 
            this.vSplitContainerMPM.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainerMPM.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainerMPM.Name = "vSplitContainerMPM";
            this.vSplitContainerMPM.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.vSplitContainerMPM.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMPM.Panel1.Controls.Add(this.vSplitPrix);
            this.vTooltip1.SetToolTip(this.vSplitContainerMPM.Panel1, "");
            this.vSplitContainerMPM.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vTooltip1.SetToolTip(this.vSplitContainerMPM.Panel2, "");
            this.vSplitContainerMPM.Panel2Collapsed = true;
            this.vSplitContainerMPM.Size = new System.Drawing.Size(748, 481);
            this.vSplitContainerMPM.SplitterDistance = 357;
            this.vSplitContainerMPM.TabIndex = 0;
            this.vSplitContainerMPM.TabStop = false;
            this.vTooltip1.SetToolTip(this.vSplitContainerMPM, "");
            // 
            // vSplitPrix
            // 
            this.vSplitPrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitPrix.Location = new System.Drawing.Point(0, 0);
            this.vSplitPrix.Name = "vSplitPrix";
            this.vSplitPrix.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.vSplitPrix.Panel1.Controls.Add(this.vTransClique);
            this.vSplitPrix.Panel1.Controls.Add(this.browseTransfert1);
            this.vSplitPrix.Panel1.Controls.Add(this.browseTransfert2);
            this.vSplitPrix.Panel1.Controls.Add(this.vFlowPanelResize1);
            this.vSplitPrix.Panel1.Controls.Add(this.vPSelecteurTransfert);
            this.vSplitPrix.Panel1.Controls.Add(this.vChoixSaisie);
            this.vTooltip1.SetToolTip(this.vSplitPrix.Panel1, "");
            this.vSplitPrix.Panel2.Controls.Add(this.browsePrixTra1);
            this.vSplitPrix.Panel2.Controls.Add(this.vPanel1);
            this.vSplitPrix.Panel2.Controls.Add(this.vChoixPrix);
            this.vTooltip1.SetToolTip(this.vSplitPrix.Panel2, "");
            this.vSplitPrix.Size = new System.Drawing.Size(748, 481);
            this.vSplitPrix.SplitterDistance = 254;
            this.vSplitPrix.TabIndex = 0;
            this.vSplitPrix.TabStop = false;
            this.vTooltip1.SetToolTip(this.vSplitPrix, "");
            // 
            // browseTransfert1
            // 
            this.browseTransfert1.ActiveLecture = false;
            this.browseTransfert1.ActiveSelection = false;
            this.browseTransfert1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseTransfert1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseTransfert1.BClone = null;
            this.browseTransfert1.BCreer = null;
            this.browseTransfert1.BModifier = null;
            this.browseTransfert1.BSelect = null;
            this.browseTransfert1.BSupprimer = null;
            this.browseTransfert1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseTransfert1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseTransfert1.ColorGrille = System.Drawing.Color.LightGray;
            this.browseTransfert1.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browseTransfert1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseTransfert1.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browseTransfert1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseTransfert1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseTransfert1.FenetrePop = false;
            this.browseTransfert1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseTransfert1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseTransfert1.HeaderCliquable = false;
            this.browseTransfert1.LigneTotal = true;
            this.browseTransfert1.Location = new System.Drawing.Point(0, 119);
            this.browseTransfert1.Metro = false;
            this.browseTransfert1.Name = "browseTransfert1";
            this.browseTransfert1.NomDeSauveGarde = "Qtelistetra";
            this.browseTransfert1.SaisieBox = true;
            this.browseTransfert1.SansSaisie = false;
            this.browseTransfert1.SelectNiveauTree = 0;
            this.browseTransfert1.SelectParClickDroit = true;
            this.browseTransfert1.Size = new System.Drawing.Size(748, 77);
            this.browseTransfert1.TabIndex = 2;
            this.browseTransfert1.TailleHeader = 20;
            this.browseTransfert1.Tailleligne = 18;
            this.browseTransfert1.TailleSupHeader = 20;
            this.browseTransfert1.Text = "browseTransfert1";
            this.vTooltip1.SetToolTip(this.browseTransfert1, "(CTRL + F3) ou (CTRL + F4) pour supprimer ou ajouter des lignes d'informations");
            this.browseTransfert1.TransfertParClique = false;
            this.browseTransfert1.TreeColumn = null;
            this.browseTransfert1.TypeFormSaisie = "";
            this.browseTransfert1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.browseTransfert1_MouseDown);
            // 
            // browseTransfert2
            // 
            this.browseTransfert2.ActiveLecture = false;
            this.browseTransfert2.ActiveSelection = false;
            this.browseTransfert2.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseTransfert2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseTransfert2.BClone = null;
            this.browseTransfert2.BCreer = null;
            this.browseTransfert2.BModifier = null;
            this.browseTransfert2.BSelect = null;
            this.browseTransfert2.BSupprimer = null;
            this.browseTransfert2.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseTransfert2.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseTransfert2.ColorGrille = System.Drawing.Color.LightGray;
            this.browseTransfert2.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browseTransfert2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseTransfert2.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browseTransfert2.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseTransfert2.Dock = System.Windows.Forms.DockStyle.Top;
            this.browseTransfert2.FenetrePop = false;
            this.browseTransfert2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseTransfert2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseTransfert2.HeaderCliquable = false;
            this.browseTransfert2.LigneTotal = true;
            this.browseTransfert2.Location = new System.Drawing.Point(0, 72);
            this.browseTransfert2.Metro = false;
            this.browseTransfert2.Name = "browseTransfert2";
            this.browseTransfert2.NomDeSauveGarde = "titrelistetra";
            this.browseTransfert2.SaisieBox = true;
            this.browseTransfert2.SansSaisie = false;
            this.browseTransfert2.SelectNiveauTree = 0;
            this.browseTransfert2.SelectParClickDroit = true;
            this.browseTransfert2.Size = new System.Drawing.Size(748, 47);
            this.browseTransfert2.TabIndex = 4;
            this.browseTransfert2.TailleHeader = 20;
            this.browseTransfert2.Tailleligne = 18;
            this.browseTransfert2.TailleSupHeader = 20;
            this.browseTransfert2.Text = "browseTransfert2";
            this.vTooltip1.SetToolTip(this.browseTransfert2, "");
            this.browseTransfert2.TransfertParClique = false;
            this.browseTransfert2.TreeColumn = null;
            this.browseTransfert2.TypeFormSaisie = "";
            this.browseTransfert2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.browseTransfert2_MouseDown);
            // 
            // vTransClique
            // 
            this.vTransClique.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vTransClique.Appearance = System.Windows.Forms.Appearance.Button;
            this.vTransClique.ImageFromIconPack = null;
            this.vTransClique.Location = new System.Drawing.Point(638, 3);
            this.vTransClique.Name = "vTransClique";
            this.vTransClique.Size = new System.Drawing.Size(100, 21);
            this.vTransClique.TabIndex = 3;
            this.vTransClique.Text = "Par clic désactivé";
            this.vTooltip1.SetToolTip(this.vTransClique, "Cliquer ici, pour activer ou désactiver le transfert de stock par clic de souris sur les colonnes des tailles(clic gauche +1  et  clic droit -1)");
            this.vTransClique.UseVisualStyleBackColor = false;
            this.vTransClique.CheckedChanged += new System.EventHandler(this.vTransClique_CheckedChanged);
            // 
            // vFlowPanelResize1
            // 
            this.vFlowPanelResize1.AutoSize = true;
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel1);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel5);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel2);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel3);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel4);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel6);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel7);
            this.vFlowPanelResize1.Controls.Add(this.vFlowLayoutPanel8);
            this.vFlowPanelResize1.Controls.Add(this.vPanelFlow1);
            this.vFlowPanelResize1.Controls.Add(this.vPanelFlow2);
            this.vFlowPanelResize1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vFlowPanelResize1.Location = new System.Drawing.Point(0, 196);
            this.vFlowPanelResize1.Margin = new System.Windows.Forms.Padding(0);
            this.vFlowPanelResize1.Name = "vFlowPanelResize1";
            this.vFlowPanelResize1.Size = new System.Drawing.Size(748, 58);
            this.vFlowPanelResize1.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vFlowPanelResize1, "");
            // 
            // vFlowLayoutPanel1
            // 
            this.vFlowLayoutPanel1.AutoSize = true;
            this.vFlowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel1.Controls.Add(this.vStock);
            this.vFlowLayoutPanel1.ListPos = -1;
            this.vFlowLayoutPanel1.Location = new System.Drawing.Point(0, 3);
            this.vFlowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel1.MinWidth = 1;
            this.vFlowLayoutPanel1.Name = "vFlowLayoutPanel1";
            this.vFlowLayoutPanel1.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel1.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel1, "");
            // 
            // vStock
            // 
            this.vStock.IconSize = 32;
            this.vStock.ImageFromIconPack = null;
            this.vStock.Location = new System.Drawing.Point(0, 0);
            this.vStock.Margin = new System.Windows.Forms.Padding(0);
            this.vStock.MultiLineLabel = true;
            this.vStock.Name = "vStock";
            this.vStock.Size = new System.Drawing.Size(91, 23);
            this.vStock.TabIndex = 0;
            this.vStock.Text = "Tout le stock";
            this.vTooltip1.SetToolTip(this.vStock, "Tout le stock du magasin émetteur restant (CTRL + R)");
            this.vStock.UseVisualStyleBackColor = true;
            this.vStock.Click += new System.EventHandler(this.vStock_Click);
            // 
            // vFlowLayoutPanel5
            // 
            this.vFlowLayoutPanel5.AutoSize = true;
            this.vFlowLayoutPanel5.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel5.Controls.Add(this.vIdentique);
            this.vFlowLayoutPanel5.ListPos = -1;
            this.vFlowLayoutPanel5.Location = new System.Drawing.Point(94, 3);
            this.vFlowLayoutPanel5.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel5.MinWidth = 1;
            this.vFlowLayoutPanel5.Name = "vFlowLayoutPanel5";
            this.vFlowLayoutPanel5.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel5.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel5, "");
            // 
            // vIdentique
            // 
            this.vIdentique.IconSize = 32;
            this.vIdentique.ImageFromIconPack = null;
            this.vIdentique.Location = new System.Drawing.Point(0, 0);
            this.vIdentique.Margin = new System.Windows.Forms.Padding(0);
            this.vIdentique.MultiLineLabel = true;
            this.vIdentique.Name = "vIdentique";
            this.vIdentique.Size = new System.Drawing.Size(91, 23);
            this.vIdentique.TabIndex = 0;
            this.vIdentique.Text = "Identique";
            this.vTooltip1.SetToolTip(this.vIdentique, "Quantité identique (CTRL + I)");
            this.vIdentique.UseVisualStyleBackColor = true;
            this.vIdentique.Click += new System.EventHandler(this.vIdentique_Click);
            // 
            // vFlowLayoutPanel2
            // 
            this.vFlowLayoutPanel2.AutoSize = true;
            this.vFlowLayoutPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel2.Controls.Add(this.vGrilleQte);
            this.vFlowLayoutPanel2.ListPos = -1;
            this.vFlowLayoutPanel2.Location = new System.Drawing.Point(188, 3);
            this.vFlowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel2.MinWidth = 1;
            this.vFlowLayoutPanel2.Name = "vFlowLayoutPanel2";
            this.vFlowLayoutPanel2.Size = new System.Drawing.Size(113, 23);
            this.vFlowLayoutPanel2.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel2, "");
            // 
            // vGrilleQte
            // 
            this.vGrilleQte.IconSize = 32;
            this.vGrilleQte.ImageFromIconPack = null;
            this.vGrilleQte.Location = new System.Drawing.Point(0, 0);
            this.vGrilleQte.Margin = new System.Windows.Forms.Padding(0);
            this.vGrilleQte.MultiLineLabel = true;
            this.vGrilleQte.Name = "vGrilleQte";
            this.vGrilleQte.Size = new System.Drawing.Size(113, 23);
            this.vGrilleQte.TabIndex = 0;
            this.vGrilleQte.Text = "Grilles quantitatives";
            this.vTooltip1.SetToolTip(this.vGrilleQte, "Grilles quantitatives (CTRL + G)");
            this.vGrilleQte.UseVisualStyleBackColor = true;
            this.vGrilleQte.Click += new System.EventHandler(this.vGrilleQte_Click);
            // 
            // vFlowLayoutPanel3
            // 
            this.vFlowLayoutPanel3.AutoSize = true;
            this.vFlowLayoutPanel3.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel3.Controls.Add(this.vCopie);
            this.vFlowLayoutPanel3.ListPos = -1;
            this.vFlowLayoutPanel3.Location = new System.Drawing.Point(304, 3);
            this.vFlowLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel3.MinWidth = 1;
            this.vFlowLayoutPanel3.Name = "vFlowLayoutPanel3";
            this.vFlowLayoutPanel3.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel3.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel3, "");
            // 
            // vCopie
            // 
            this.vCopie.IconSize = 32;
            this.vCopie.ImageFromIconPack = null;
            this.vCopie.Location = new System.Drawing.Point(0, 0);
            this.vCopie.Margin = new System.Windows.Forms.Padding(0);
            this.vCopie.MultiLineLabel = true;
            this.vCopie.Name = "vCopie";
            this.vCopie.Size = new System.Drawing.Size(91, 23);
            this.vCopie.TabIndex = 0;
            this.vCopie.Text = "Copier Qte.";
            this.vTooltip1.SetToolTip(this.vCopie, "Copie les quantités (CRTL + C)");
            this.vCopie.UseVisualStyleBackColor = true;
            this.vCopie.Click += new System.EventHandler(this.vCopie_Click);
            // 
            // vFlowLayoutPanel4
            // 
            this.vFlowLayoutPanel4.AutoSize = true;
            this.vFlowLayoutPanel4.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel4.Controls.Add(this.vColler);
            this.vFlowLayoutPanel4.ListPos = -1;
            this.vFlowLayoutPanel4.Location = new System.Drawing.Point(398, 3);
            this.vFlowLayoutPanel4.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel4.MinWidth = 1;
            this.vFlowLayoutPanel4.Name = "vFlowLayoutPanel4";
            this.vFlowLayoutPanel4.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel4.TabIndex = 4;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel4, "");
            // 
            // vColler
            // 
            this.vColler.IconSize = 32;
            this.vColler.ImageFromIconPack = null;
            this.vColler.Location = new System.Drawing.Point(0, 0);
            this.vColler.Margin = new System.Windows.Forms.Padding(0);
            this.vColler.MultiLineLabel = true;
            this.vColler.Name = "vColler";
            this.vColler.Size = new System.Drawing.Size(91, 23);
            this.vColler.TabIndex = 0;
            this.vColler.Text = "Coller Qte.";
            this.vTooltip1.SetToolTip(this.vColler, "Colle les quantités (CTRL + V)");
            this.vColler.UseVisualStyleBackColor = true;
            this.vColler.Click += new System.EventHandler(this.vColler_Click);
            // 
            // vFlowLayoutPanel6
            // 
            this.vFlowLayoutPanel6.AutoSize = true;
            this.vFlowLayoutPanel6.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel6.Controls.Add(this.vAnnuler);
            this.vFlowLayoutPanel6.ListPos = -1;
            this.vFlowLayoutPanel6.Location = new System.Drawing.Point(492, 3);
            this.vFlowLayoutPanel6.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel6.MinWidth = 1;
            this.vFlowLayoutPanel6.Name = "vFlowLayoutPanel6";
            this.vFlowLayoutPanel6.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel6.TabIndex = 5;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel6, "");
            // 
            // vAnnuler
            // 
            this.vAnnuler.IconSize = 32;
            this.vAnnuler.ImageFromIconPack = null;
            this.vAnnuler.Location = new System.Drawing.Point(0, 0);
            this.vAnnuler.Margin = new System.Windows.Forms.Padding(0);
            this.vAnnuler.MultiLineLabel = true;
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.Size = new System.Drawing.Size(91, 23);
            this.vAnnuler.TabIndex = 0;
            this.vAnnuler.Text = "Annuler";
            this.vTooltip1.SetToolTip(this.vAnnuler, "Annule la saisie en cours (CRTL + A)");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vFlowLayoutPanel7
            // 
            this.vFlowLayoutPanel7.AutoSize = true;
            this.vFlowLayoutPanel7.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel7.Controls.Add(this.vSupp);
            this.vFlowLayoutPanel7.ListPos = -1;
            this.vFlowLayoutPanel7.Location = new System.Drawing.Point(586, 3);
            this.vFlowLayoutPanel7.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel7.MinWidth = 1;
            this.vFlowLayoutPanel7.Name = "vFlowLayoutPanel7";
            this.vFlowLayoutPanel7.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel7.TabIndex = 6;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel7, "");
            // 
            // vSupp
            // 
            this.vSupp.IconSize = 32;
            this.vSupp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vSupp.ImageFromIconPack = "enlever";
            this.vSupp.Location = new System.Drawing.Point(0, 0);
            this.vSupp.Margin = new System.Windows.Forms.Padding(0);
            this.vSupp.MultiLineLabel = true;
            this.vSupp.Name = "vSupp";
            this.vSupp.Size = new System.Drawing.Size(91, 23);
            this.vSupp.TabIndex = 0;
            this.vSupp.Text = "Suppression";
            this.vTooltip1.SetToolTip(this.vSupp, "Supprime la saisie en cours (CRTL + S)");
            this.vSupp.UseVisualStyleBackColor = true;
            this.vSupp.Click += new System.EventHandler(this.vSupp_Click);
            // 
            // vFlowLayoutPanel8
            // 
            this.vFlowLayoutPanel8.AutoSize = true;
            this.vFlowLayoutPanel8.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowLayoutPanel8.Controls.Add(this.vSuppAll);
            this.vFlowLayoutPanel8.ListPos = -1;
            this.vFlowLayoutPanel8.Location = new System.Drawing.Point(0, 32);
            this.vFlowLayoutPanel8.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vFlowLayoutPanel8.MinWidth = 1;
            this.vFlowLayoutPanel8.Name = "vFlowLayoutPanel8";
            this.vFlowLayoutPanel8.Size = new System.Drawing.Size(91, 23);
            this.vFlowLayoutPanel8.TabIndex = 7;
            this.vTooltip1.SetToolTip(this.vFlowLayoutPanel8, "");
            // 
            // vSuppAll
            // 
            this.vSuppAll.IconSize = 32;
            this.vSuppAll.ImageFromIconPack = null;
            this.vSuppAll.Location = new System.Drawing.Point(0, 0);
            this.vSuppAll.Margin = new System.Windows.Forms.Padding(0);
            this.vSuppAll.MultiLineLabel = true;
            this.vSuppAll.Name = "vSuppAll";
            this.vSuppAll.Size = new System.Drawing.Size(91, 23);
            this.vSuppAll.TabIndex = 0;
            this.vSuppAll.Text = "Supprime tout";
            this.vTooltip1.SetToolTip(this.vSuppAll, "Supprime toutes les saisies de l'élément en cours (CRTL + T)");
            this.vSuppAll.UseVisualStyleBackColor = true;
            this.vSuppAll.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // vPanelFlow1
            // 
            this.vPanelFlow1.AutoSize = true;
            this.vPanelFlow1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlow1.Controls.Add(this.vCdeLigne);
            this.vPanelFlow1.ListPos = -1;
            this.vPanelFlow1.Location = new System.Drawing.Point(94, 32);
            this.vPanelFlow1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vPanelFlow1.MinWidth = 1;
            this.vPanelFlow1.Name = "vPanelFlow1";
            this.vPanelFlow1.Size = new System.Drawing.Size(135, 23);
            this.vPanelFlow1.TabIndex = 8;
            this.vTooltip1.SetToolTip(this.vPanelFlow1, "");
            // 
            // vCdeLigne
            // 
            this.vCdeLigne.IconSize = 32;
            this.vCdeLigne.ImageFromIconPack = null;
            this.vCdeLigne.Location = new System.Drawing.Point(0, 0);
            this.vCdeLigne.Margin = new System.Windows.Forms.Padding(0);
            this.vCdeLigne.MultiLineLabel = true;
            this.vCdeLigne.Name = "vCdeLigne";
            this.vCdeLigne.Size = new System.Drawing.Size(135, 23);
            this.vCdeLigne.TabIndex = 0;
            this.vCdeLigne.Text = "Commande de la ligne";
            this.vTooltip1.SetToolTip(this.vCdeLigne, "Réception de toute la ligne de commandes (CRTL + L)");
            this.vCdeLigne.UseVisualStyleBackColor = true;
            this.vCdeLigne.Click += new System.EventHandler(this.vCdeLigne_Click);
            // 
            // vPanelFlow2
            // 
            this.vPanelFlow2.AutoSize = true;
            this.vPanelFlow2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlow2.Controls.Add(this.vCdeAll);
            this.vPanelFlow2.ListPos = -1;
            this.vPanelFlow2.Location = new System.Drawing.Point(232, 32);
            this.vPanelFlow2.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.vPanelFlow2.MinWidth = 1;
            this.vPanelFlow2.Name = "vPanelFlow2";
            this.vPanelFlow2.Size = new System.Drawing.Size(135, 23);
            this.vPanelFlow2.TabIndex = 9;
            this.vTooltip1.SetToolTip(this.vPanelFlow2, "");
            // 
            // vCdeAll
            // 
            this.vCdeAll.IconSize = 32;
            this.vCdeAll.ImageFromIconPack = null;
            this.vCdeAll.Location = new System.Drawing.Point(0, 0);
            this.vCdeAll.Margin = new System.Windows.Forms.Padding(0);
            this.vCdeAll.MultiLineLabel = true;
            this.vCdeAll.Name = "vCdeAll";
            this.vCdeAll.Size = new System.Drawing.Size(135, 23);
            this.vCdeAll.TabIndex = 0;
            this.vCdeAll.Text = "Toutes les commandes";
            this.vTooltip1.SetToolTip(this.vCdeAll, "Réception de toutes les lignes de commandes (CTRL + Y)");
            this.vCdeAll.UseVisualStyleBackColor = true;
            this.vCdeAll.Click += new System.EventHandler(this.vCdeAll_Click);
            // 
            // vPSelecteurTransfert
            // 
            this.vPSelecteurTransfert.Controls.Add(this.avDateRef);
            this.vPSelecteurTransfert.Controls.Add(this.vModeleSuivie);
            this.vPSelecteurTransfert.Controls.Add(this.vLabel2);
            this.vPSelecteurTransfert.Controls.Add(this.avMagasin);
            this.vPSelecteurTransfert.Controls.Add(this.vListeSimple);
            this.vPSelecteurTransfert.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPSelecteurTransfert.Location = new System.Drawing.Point(0, 38);
            this.vPSelecteurTransfert.Name = "vPSelecteurTransfert";
            this.vPSelecteurTransfert.Size = new System.Drawing.Size(748, 34);
            this.vPSelecteurTransfert.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPSelecteurTransfert, "");
            // 
            // avDateRef
            // 
            this.avDateRef.BackColor = System.Drawing.SystemColors.Control;
            this.avDateRef.DateMin = null;
            this.avDateRef.Enabled = false;
            this.avDateRef.Location = new System.Drawing.Point(516, 6);
            this.avDateRef.Name = "avDateRef";
            this.avDateRef.Size = new System.Drawing.Size(101, 21);
            this.avDateRef.TabIndex = 10;
            this.vTooltip1.SetToolTip(this.avDateRef, "");
            this.avDateRef.DataChanged += new System.EventHandler(this.avDateRef_DataChanged);
            // 
            // vModeleSuivie
            // 
            this.vModeleSuivie.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.vModeleSuivie.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vModeleSuivie.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vModeleSuivie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vModeleSuivie.DropDownWidth = 222;
            this.vModeleSuivie.Enumeration = "";
            this.vModeleSuivie.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vModeleSuivie.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vModeleSuivie.FormattingEnabled = true;
            this.vModeleSuivie.Location = new System.Drawing.Point(362, 6);
            this.vModeleSuivie.Name = "vModeleSuivie";
            this.vModeleSuivie.Size = new System.Drawing.Size(148, 21);
            this.vModeleSuivie.TabIndex = 9;
            this.vTooltip1.SetToolTip(this.vModeleSuivie, "");
            this.vModeleSuivie.SelectedIndexChanged += new System.EventHandler(this.vModeleSuivie_SelectedIndexChanged);
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.Location = new System.Drawing.Point(2, 6);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(101, 21);
            this.vLabel2.TabIndex = 1;
            this.vLabel2.Text = "Magasin émetteur";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "Magasin émetteur du stock");
            // 
            // avMagasin
            // 
            this.avMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasin.HideCheckBox = true;
            this.avMagasin.Location = new System.Drawing.Point(109, 6);
            this.avMagasin.Name = "avMagasin";
            this.avMagasin.Size = new System.Drawing.Size(247, 21);
            this.avMagasin.TabIndex = 2;
            this.avMagasin.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Actif;
            this.vTooltip1.SetToolTip(this.avMagasin, "");
            this.avMagasin.DataChanged += new System.EventHandler(this.avMagasin_DataChanged);
            // 
            // vListeSimple
            // 
            this.vListeSimple.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vListeSimple.BackColor = System.Drawing.Color.Transparent;
            this.vListeSimple.ImageFromIconPack = null;
            this.vListeSimple.Location = new System.Drawing.Point(623, 0);
            this.vListeSimple.Name = "vListeSimple";
            this.vListeSimple.Size = new System.Drawing.Size(115, 34);
            this.vListeSimple.TabIndex = 4;
            this.vListeSimple.Text = "Par ordre des magasins";
            this.vTooltip1.SetToolTip(this.vListeSimple, "Le transfert par liste simple");
            this.vListeSimple.UseVisualStyleBackColor = false;
            this.vListeSimple.CheckedChanged += new System.EventHandler(this.vListeSimple_CheckedChanged);
            // 
            // vChoixSaisie
            // 
            this.vChoixSaisie.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixSaisie.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixSaisie.IconSize = 32;
            this.vChoixSaisie.ImageFromIconPack = null;
            this.vChoixSaisie.Location = new System.Drawing.Point(0, 0);
            this.vChoixSaisie.MultiLineLabel = true;
            this.vChoixSaisie.Name = "vChoixSaisie";
            this.vChoixSaisie.Size = new System.Drawing.Size(748, 38);
            this.vChoixSaisie.TabIndex = 0;
            this.vChoixSaisie.Text = "Saisie modèle par modèle (F3)";
            this.vChoixSaisie.TitreInfo = "Saisie modèle par modèle (F3)";
            this.vTooltip1.SetToolTip(this.vChoixSaisie, "");
            this.vChoixSaisie.UseVisualStyleBackColor = true;
            // 
            // browsePrixTra1
            // 
            this.browsePrixTra1.ActiveSelection = false;
            this.browsePrixTra1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browsePrixTra1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browsePrixTra1.BClone = null;
            this.browsePrixTra1.BCreer = null;
            this.browsePrixTra1.BModifier = null;
            this.browsePrixTra1.BSelect = null;
            this.browsePrixTra1.BSupprimer = null;
            this.browsePrixTra1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browsePrixTra1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browsePrixTra1.ColorGrille = System.Drawing.Color.LightGray;
            this.browsePrixTra1.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            this.browsePrixTra1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browsePrixTra1.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            this.browsePrixTra1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browsePrixTra1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browsePrixTra1.FenetrePop = false;
            this.browsePrixTra1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browsePrixTra1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browsePrixTra1.HeaderCliquable = false;
            this.browsePrixTra1.Location = new System.Drawing.Point(0, 74);
            this.browsePrixTra1.Metro = false;
            this.browsePrixTra1.Name = "browsePrixTra1";
            this.browsePrixTra1.SaisieBox = true;
            this.browsePrixTra1.SelectNiveauTree = 0;
            this.browsePrixTra1.Size = new System.Drawing.Size(748, 149);
            this.browsePrixTra1.TabIndex = 2;
            this.browsePrixTra1.TailleHeader = 20;
            this.browsePrixTra1.Tailleligne = 18;
            this.browsePrixTra1.TailleSupHeader = 20;
            this.browsePrixTra1.Text = "browsePrixTra1";
            this.vTooltip1.SetToolTip(this.browsePrixTra1, "");
            this.browsePrixTra1.TreeColumn = null;
            this.browsePrixTra1.TypeFormSaisie = "";
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vLabel4);
            this.vPanel1.Controls.Add(this.avTarification);
            this.vPanel1.Controls.Add(this.vForcePv);
            this.vPanel1.Controls.Add(this.vForcePa);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 38);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(748, 36);
            this.vPanel1.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.Location = new System.Drawing.Point(393, 6);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(109, 21);
            this.vLabel4.TabIndex = 2;
            this.vLabel4.Text = "Tarification";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel4, "Coefficient sur prix le prix d'achat par défaut");
            // 
            // avTarification
            // 
            this.avTarification.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avTarification.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTarification.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTarification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTarification.DropDownWidth = 46;
            this.avTarification.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTarification.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTarification.FormattingEnabled = true;
            this.avTarification.Location = new System.Drawing.Point(527, 6);
            this.avTarification.Name = "avTarification";
            this.avTarification.Size = new System.Drawing.Size(211, 21);
            this.avTarification.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.avTarification, "Tarification utiliser pour le prix de cession ou de transfert");
            this.avTarification.UseA = true;
            this.avTarification.SelectedIndexChanged += new System.EventHandler(this.avTarification_SelectedIndexChanged);
            // 
            // vForcePv
            // 
            this.vForcePv.AutoSize = true;
            this.vForcePv.Dock = System.Windows.Forms.DockStyle.Left;
            this.vForcePv.ImageFromIconPack = null;
            this.vForcePv.Location = new System.Drawing.Point(142, 0);
            this.vForcePv.Name = "vForcePv";
            this.vForcePv.Size = new System.Drawing.Size(177, 36);
            this.vForcePv.TabIndex = 1;
            this.vForcePv.Text = "Saisie du prix de vente boutique";
            this.vTooltip1.SetToolTip(this.vForcePv, "Saisie du prix de vente boutique sinon le programme l’auto-calcule lors de la validation du bon");
            this.vForcePv.UseVisualStyleBackColor = false;
            this.vForcePv.Click += new System.EventHandler(this.vForcePv_Click);
            // 
            // vForcePa
            // 
            this.vForcePa.AutoSize = true;
            this.vForcePa.Dock = System.Windows.Forms.DockStyle.Left;
            this.vForcePa.ImageFromIconPack = null;
            this.vForcePa.Location = new System.Drawing.Point(0, 0);
            this.vForcePa.Name = "vForcePa";
            this.vForcePa.Size = new System.Drawing.Size(142, 36);
            this.vForcePa.TabIndex = 0;
            this.vForcePa.Text = "Saisie du prix de cession";
            this.vTooltip1.SetToolTip(this.vForcePa, "Saisie du prix de cession ou de transfert sinon le programme l’auto-calcule lors de la validation du bon");
            this.vForcePa.UseVisualStyleBackColor = false;
            this.vForcePa.Click += new System.EventHandler(this.vForcePa_Click);
            // 
            // vChoixPrix
            // 
            this.vChoixPrix.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixPrix.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixPrix.IconSize = 32;
            this.vChoixPrix.ImageFromIconPack = null;
            this.vChoixPrix.Location = new System.Drawing.Point(0, 0);
            this.vChoixPrix.Margin = new System.Windows.Forms.Padding(0);
            this.vChoixPrix.MultiLineLabel = true;
            this.vChoixPrix.Name = "vChoixPrix";
            this.vChoixPrix.Size = new System.Drawing.Size(748, 38);
            this.vChoixPrix.TabIndex = 0;
            this.vChoixPrix.Text = "Saisie des prix (F4)";
            this.vChoixPrix.TitreInfo = "Saisie des prix (F4)";
            this.vTooltip1.SetToolTip(this.vChoixPrix, "");
            this.vChoixPrix.UseVisualStyleBackColor = true;
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // BSaisieQteMVTTra
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vSplitContainerMPM);
            this.Name = "BSaisieQteMVTTra";
            this.Size = new System.Drawing.Size(748, 481);
            this.vTooltip1.SetToolTip(this, "");
            this.vSplitContainerMPM.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainerMPM)).EndInit();
            this.vSplitContainerMPM.ResumeLayout(false);
            this.vSplitPrix.Panel1.ResumeLayout(false);
            this.vSplitPrix.Panel1.PerformLayout();
            this.vSplitPrix.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitPrix)).EndInit();
            this.vSplitPrix.ResumeLayout(false);
            this.vFlowPanelResize1.ResumeLayout(false);
            this.vFlowPanelResize1.PerformLayout();
            this.vFlowLayoutPanel1.ResumeLayout(false);
            this.vFlowLayoutPanel5.ResumeLayout(false);
            this.vFlowLayoutPanel2.ResumeLayout(false);
            this.vFlowLayoutPanel3.ResumeLayout(false);
            this.vFlowLayoutPanel4.ResumeLayout(false);
            this.vFlowLayoutPanel6.ResumeLayout(false);
            this.vFlowLayoutPanel7.ResumeLayout(false);
            this.vFlowLayoutPanel8.ResumeLayout(false);
            this.vPanelFlow1.ResumeLayout(false);
            this.vPanelFlow2.ResumeLayout(false);
            this.vPSelecteurTransfert.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
