/*
 * Switches the movement list form between its display modes through the CurrentShow property.
 * Setting a mode stores it, hides the two remainder-cancel controls, and shows one of three
 * panels: orders, receptions, or the panel shared by transfers and sales. It then checks the
 * matching option and focuses that panel's grid. For the shared panel it rewrites column headers,
 * tooltips and group titles to suit the chosen kind, then refreshes the columns of both of its
 * grids. In each handled mode the purchase-price columns are shown or hidden according to the
 * current user's rights, which are read once at the start. The window title is set and the browse
 * is refreshed last, for handled and unhandled modes alike.
 */
using AvForm;
using Browse;
using LienSGBDM;
using Listes;
using LoadResources;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl;
using Parametre;
using utilitaires;
using System.Data.SqlClient;
using System.Data.Common;
using RepClient;
using InfosReaders;
using TelleLio;
using IOLicence;
using LectureCodeBarres;


namespace Mouvements
{
    public partial class ListeMouvements : AvForm.VForm
    {
        #region Accesseurs

        /// <summary>
        /// Current display mode of the list. All the work happens in the setter, which lays out
        /// panels, labels and column visibility for the new mode and then reloads the list.
        /// Assigning the same value again reruns the whole layout and refresh.
        /// </summary>
        public MetierMvt.TypeRealMvt CurrentShow
        {
            // Returns the stored mode with no side effects.
            get { return _WinShow; }
            set
            {
                // On teste les droits de l'utilisateur
                Rights o_Rights = SGBDM.Replicateur.CurrentRights;

                // Stored before any layout work, because the nested switches and the title lookup
                // at the end read _WinShow rather than value.
                _WinShow = value;

                // Both controls are reset to hidden on every assignment, and only the TraTransfert
                // branch turns them back on. Going from TraTransfert to Vente therefore hides
                // them, because the Vente branch never touches them.
                _AnnTraReliquat.Visible = false;
                _AnnTraReliquatAvoir.Visible = false;
                // The sub-type column tooltip comes from the mode's descriptions. It is set before
                // the switch, so it also applies to a mode that matches no case.
                bTraSousType.InfoToolTip = MetierMvt.GetDescriptions(value);

                // The outer switch groups the modes by the panel they use. A value that matches no
                // case changes no panel, focus or column; only the tooltip above, the title and
                // the refresh at the end apply.
                switch (_WinShow)
                {
                    // Supplier order mode: only the order panel stays visible, and its option and
                    // grid become current.
                    case MetierMvt.TypeRealMvt.Commande:
                        vPanelCde.Visible = true;
                        vPanelTra.Visible = false;
                        vPanelRecep.Visible = false;
                        vrCommandeFournisseur.Checked = true;
                        browseCde.Focus();
                        // With no rights object, the price columns keep whatever visibility they
                        // had from an earlier assignment or from the form's initial state.
                        if (o_Rights != null)
                        {
                            // All three order price columns are toggled together from a single
                            // rights test. The else branch is needed because the form switches
                            // modes in place: without it, columns hidden under one user's rights
                            // would stay hidden for a later user who holds the right.
                            if (!o_Rights.ContainsAll(CSTRights.Mouvement.DecoteEtVisu))
                            {
                                bColumnCdePa.NonVisible = true;
                                bColumnCdePaTheo.NonVisible = true;
                                bColumnCdePaRest.NonVisible = true;
                            }
                            else
                            {
                                bColumnCdePa.NonVisible = false;
                                bColumnCdePaTheo.NonVisible = false;
                                bColumnCdePaRest.NonVisible = false;
                            }
                        }
                        break;
                    // Reception mode mirrors the order case with the reception panel and its two
                    // price columns. The same rule applies: a null rights object leaves their
                    // visibility untouched.
                    case MetierMvt.TypeRealMvt.Reception:
                        vPanelRecep.Visible = true;
                        vPanelCde.Visible = false;
                        vPanelTra.Visible = false;
                        browseRec.Focus();
                        vrReceptionFournisseur.Checked = true;
                        if (o_Rights != null)
                        {
                            if (!o_Rights.ContainsAll(CSTRights.Mouvement.DecoteEtVisu))
                            {
                                bColumnLigRecPa.NonVisible = true;
                                bColumnRecPa.NonVisible = true;
                            }
                            else
                            {
                                bColumnLigRecPa.NonVisible = false;
                                bColumnRecPa.NonVisible = false;
                            }
                        }
                        break;
                    // These six modes share the transfer panel. A nested switch picks the labels
                    // and the option to check, and a common rights test on the cost-price columns
                    // follows it.
                    case MetierMvt.TypeRealMvt.Vente:
                    case MetierMvt.TypeRealMvt.TraCession:
                    case MetierMvt.TypeRealMvt.TraTransfert:
                    case MetierMvt.TypeRealMvt.Devis:
                    case MetierMvt.TypeRealMvt.Cmd:
                    case MetierMvt.TypeRealMvt.RetroCession:
                        vPanelTra.Visible = true;
                        vPanelCde.Visible = false;
                        vPanelRecep.Visible = false;
                        browseTra.Focus();
                        // Both extraction restrictions go on browseTra's current filter: one call
                        // with no arguments and one naming five columns. Every entry into this
                        // group of modes makes both calls again.
                        browseTra.CurrentFilter.AddImpossibleExtraction();
                        browseTra.CurrentFilter.AddImpossibleExtraction(new string[] { "collection", "MagasinRecepteur", "MagasinEmetteur", "MagasinC", "MagasinD" });
                        // Every inner branch writes the same set of properties: the date header,
                        // the four price headers on both grids, the six amount group titles, the
                        // four quantity headers and the two store titles. The mode set last
                        // therefore fully replaces any text left by an earlier one.
                        switch (_WinShow)
                        {
                            // Vente checks the internal-order option and uses cession or transfer
                            // price labels. Its group titles mention preparation, and it does not
                            // reveal the remainder-cancel controls.
                            case MetierMvt.TypeRealMvt.Vente:
                                vrCommandInterne.Checked = true;
                                bTraDate.Text = "Date de préparation".Translate();
                                bTraDate.InfoToolTip = "Date où le transfert doit être réalisé".Translate();
                                bTraPvTtcCde.Text = "P.C.T.T.C.".Translate();
                                bTraPvTtcCde.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces demandées".Translate();
                                bTraPvHtCde.Text = "P.C.H.T.".Translate();
                                bTraPvHtCde.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces demandées".Translate();
                                bTraPvTtcMvt.Text = "P.C.T.T.C. Boutique".Translate();
                                bTraPvTtcMvt.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces réellement mouvementées".Translate();
                                bTraPvhtMvt.Text = "P.C.H.T. Boutique".Translate();
                                bTraPvhtMvt.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPvTtcCde.Text = "P.C.T.T.C.".Translate();
                                bLigTraPvTtcCde.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces demandées".Translate();
                                bLigTraPvHtCde.Text = "P.C.H.T.".Translate();
                                bLigTraPvHtCde.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces demandées".Translate();
                                bLigTraPvTtcMvt.Text = "P.C.T.T.C. Boutique".Translate();
                                bLigTraPvTtcMvt.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPvhtMvt.Text = "P.C.H.T. Boutique".Translate();
                                bLigTraPvhtMvt.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces réellement mouvementées".Translate();
                                // The two cost-price amount columns receive only this group title
                                // here. Their own header text is never changed by this setter, so
                                // it stays the same across modes.
                                bLigTraPaMvt.TitreSuperieur = "Montants transférés ou de la préparation".Translate();
                                bLigTraPvTtcMvt.TitreSuperieur = "Montants transférés ou de la préparation".Translate();
                                bLigTraPvhtMvt.TitreSuperieur = "Montants transférés ou de la préparation".Translate();
                                bTraPaMvt.TitreSuperieur = "Montants transférés ou de la préparation".Translate();
                                bTraPvTtcMvt.TitreSuperieur = "Montants transférés ou de la préparation".Translate();
                                bTraPvhtMvt.TitreSuperieur = "Montants transférés ou de la préparation".Translate();
                                // The moved-quantity headers on both grids read as an update here,
                                // while the other modes label them as transferred or sold.
                                bTraQtMvt.Text = "Mise à jour".Translate();
                                bTraQtMvt.InfoToolTip = "Quantité transférée ou préparée".Translate();
                                bLigTraQtMvt.Text = "Mise à jour".Translate();
                                bLigTraQtMvt.InfoToolTip = "Quantité transférée ou préparée".Translate();
                                bTraMagasin.TitreSuperieur = "Couple de magasins".Translate();
                                bTraMagasinLien.TitreSuperieur = "Couple de magasins".Translate();
                                // Both grids' columns are refreshed after all of the branch's
                                // texts and titles are set. The rights-based visibility changes
                                // further down come after this refresh.
                                browseTra.RefreshColumns();
                                browseLigTra.RefreshColumns();
                                break;
                            // TraTransfert is the only mode that makes the two remainder-cancel
                            // controls visible again after the reset above. Its price labels are
                            // shop sales prices rather than cession prices.
                            case MetierMvt.TypeRealMvt.TraTransfert:
                                bTraDate.Text = "Date de réception du transfert".Translate();
                                bTraDate.InfoToolTip = "Date de première réception de stock du transfert de marchandises dans le magasin récepteur".Translate();
                                _AnnTraReliquat.Visible = true;
                                _AnnTraReliquatAvoir.Visible = true;
                                // The reception-of-transfer option is checked, matching a date
                                // header that refers to the first reception in the receiving
                                // store.
                                vrReceptionTra.Checked = true;
                                bTraPvTtcCde.Text = "P.V.T.T.C. Boutique".Translate();
                                bTraPvTtcCde.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces demandées dans la boutique".Translate();
                                bTraPvHtCde.Text = "P.V.H.T. Boutique".Translate();
                                bTraPvHtCde.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces demandées dans la boutique".Translate();
                                bTraPvTtcMvt.Text = "P.V.T.T.C. Boutique".Translate();
                                bTraPvTtcMvt.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces réellement mouvementées dans la boutique".Translate();
                                bTraPvhtMvt.Text = "P.V.H.T. Boutique".Translate();
                                bTraPvhtMvt.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces réellement mouvementées dans la boutique".Translate();
                                bLigTraPvTtcCde.Text = "P.V.T.T.C. Boutique".Translate();
                                bLigTraPvTtcCde.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces demandées dans la boutique".Translate();
                                bLigTraPvHtCde.Text = "P.V.H.T. Boutique".Translate();
                                bLigTraPvHtCde.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces demandées dans la boutique".Translate();
                                bLigTraPvTtcMvt.Text = "P.V.T.T.C. Boutique".Translate();
                                bLigTraPvTtcMvt.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces réellement mouvementées dans la boutique".Translate();
                                bLigTraPvhtMvt.Text = "P.V.H.T. Boutique".Translate();
                                bLigTraPvhtMvt.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces réellement mouvementées dans la boutique".Translate();
                                bLigTraPaMvt.TitreSuperieur = "Montants transférés".Translate();
                                bLigTraPvTtcMvt.TitreSuperieur = "Montants transférés".Translate();
                                bLigTraPvhtMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraPaMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraPvTtcMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraPvhtMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraQtMvt.Text = "Transférée".Translate();
                                bTraQtMvt.InfoToolTip = "Quantité réellement transférée".Translate();
                                bLigTraQtMvt.Text = "Transférée".Translate();
                                bLigTraQtMvt.InfoToolTip = "Quantité réellement transférée".Translate();
                                bTraMagasin.TitreSuperieur = "Couple de magasins".Translate();
                                bTraMagasinLien.TitreSuperieur = "Couple de magasins".Translate();
                                browseTra.RefreshColumns();
                                browseLigTra.RefreshColumns();
                                break;
                            // TraCession uses the same price and quantity labels as Vente. It
                            // differs in the date header, the amount group title and the
                            // emission-of-transfer option that it checks.
                            case MetierMvt.TypeRealMvt.TraCession:
                                bTraDate.Text = "Date du transfert".Translate();
                                bTraDate.InfoToolTip = "Date du départ du stock du magasin émetteur".Translate();
                                vrEmissionTra.Checked = true;
                                bTraPvTtcCde.Text = "P.C.T.T.C.".Translate();
                                bTraPvTtcCde.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces demandées".Translate();
                                bTraPvHtCde.Text = "P.C.H.T.".Translate();
                                bTraPvHtCde.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces demandées".Translate();
                                bTraPvTtcMvt.Text = "P.C.T.T.C. Boutique".Translate();
                                bTraPvTtcMvt.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces réellement mouvementées".Translate();
                                bTraPvhtMvt.Text = "P.C.H.T. Boutique".Translate();
                                bTraPvhtMvt.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPvTtcCde.Text = "P.C.T.T.C.".Translate();
                                bLigTraPvTtcCde.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces demandées".Translate();
                                bLigTraPvHtCde.Text = "P.C.H.T.".Translate();
                                bLigTraPvHtCde.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces demandées".Translate();
                                bLigTraPvTtcMvt.Text = "P.C.T.T.C. Boutique".Translate();
                                bLigTraPvTtcMvt.InfoToolTip = "Somme des prix de cession ou de transfert toutes taxes confondues de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPvhtMvt.Text = "P.C.H.T. Boutique".Translate();
                                bLigTraPvhtMvt.InfoToolTip = "Somme des prix de cession ou de transfert hors taxe de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPaMvt.TitreSuperieur = "Montants transférés".Translate();
                                bLigTraPvTtcMvt.TitreSuperieur = "Montants transférés".Translate();
                                bLigTraPvhtMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraPaMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraPvTtcMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraPvhtMvt.TitreSuperieur = "Montants transférés".Translate();
                                bTraQtMvt.Text = "Transférée".Translate();
                                bTraQtMvt.InfoToolTip = "Quantité réellement transférée".Translate();
                                bLigTraQtMvt.Text = "Transférée".Translate();
                                bLigTraQtMvt.InfoToolTip = "Quantité réellement transférée".Translate();
                                bTraMagasin.TitreSuperieur = "Couple de magasins".Translate();
                                bTraMagasinLien.TitreSuperieur = "Couple de magasins".Translate();
                                browseTra.RefreshColumns();
                                browseLigTra.RefreshColumns();
                                break;
                            // The three customer-side modes share all their labels and differ only
                            // in which option the inner switch checks.
                            case MetierMvt.TypeRealMvt.Devis:
                            case MetierMvt.TypeRealMvt.Cmd:
                            case MetierMvt.TypeRealMvt.RetroCession:
                                // Only the three values of the enclosing case labels can reach
                                // here, so each one checks exactly one option.
                                switch (_WinShow)
                                {
                                    case MetierMvt.TypeRealMvt.Devis:
                                        vrDevis.Checked = true;
                                        break;
                                    case MetierMvt.TypeRealMvt.Cmd:
                                        vrCommandeClient.Checked = true;
                                        break;
                                    case MetierMvt.TypeRealMvt.RetroCession:
                                        vrRetroCession.Checked = true;
                                        break;
                                }
                                // For these modes the date tooltip is the same text as its header.
                                bTraDate.Text = "Date de vente".Translate();
                                bTraDate.InfoToolTip = "Date de vente".Translate();
                                bTraPvTtcCde.Text = "P.V.T.T.C.".Translate();
                                bTraPvTtcCde.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces demandées".Translate();
                                bTraPvHtCde.Text = "P.V.H.T.".Translate();
                                bTraPvHtCde.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces demandées".Translate();
                                bTraPvTtcMvt.Text = "P.V.T.T.C.".Translate();
                                bTraPvTtcMvt.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces réellement mouvementées".Translate();
                                bTraPvhtMvt.Text = "P.V.H.T.".Translate();
                                bTraPvhtMvt.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPvTtcCde.Text = "P.V.T.T.C.".Translate();
                                bLigTraPvTtcCde.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces demandées".Translate();
                                bLigTraPvHtCde.Text = "P.V.H.T.".Translate();
                                bLigTraPvHtCde.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces demandées".Translate();
                                bLigTraPvTtcMvt.Text = "P.V.T.T.C.".Translate();
                                bLigTraPvTtcMvt.InfoToolTip = "Somme des prix de ventes toutes taxes confondues de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPvhtMvt.Text = "P.V.H.T.".Translate();
                                bLigTraPvhtMvt.InfoToolTip = "Somme des prix de ventes hors taxe de toutes les pièces réellement mouvementées".Translate();
                                bLigTraPaMvt.TitreSuperieur = "Montants Vendus".Translate();
                                bLigTraPvTtcMvt.TitreSuperieur = "Montants Vendus".Translate();
                                bLigTraPvhtMvt.TitreSuperieur = "Montants Vendus".Translate();
                                bTraPaMvt.TitreSuperieur = "Montants Vendus".Translate();
                                bTraPvTtcMvt.TitreSuperieur = "Montants Vendus".Translate();
                                bTraPvhtMvt.TitreSuperieur = "Montants Vendus".Translate();
                                bTraQtMvt.Text = "Vendue".Translate();
                                bTraQtMvt.InfoToolTip = "Quantité réellement Vendue".Translate();
                                bLigTraQtMvt.Text = "Vendue".Translate();
                                bLigTraQtMvt.InfoToolTip = "Quantité réellement Vendue".Translate();
                                // The store pair title here speaks of a sale pair, whereas the
                                // transfer and preparation modes use a store pair title.
                                bTraMagasin.TitreSuperieur = "Couple de vente".Translate();
                                bTraMagasinLien.TitreSuperieur = "Couple de vente".Translate();
                                browseTra.RefreshColumns();
                                browseLigTra.RefreshColumns();
                                break;
                        }
                        // This rights test runs for all six modes after the inner switch. As in
                        // the other panels, a null rights object leaves the columns as they were.
                        if (o_Rights != null)
                        {
                            // The four cost-price columns, ordered and moved, on both the header
                            // grid and the line grid, are hidden or shown together. The else
                            // branch restores them when the right is present, for the same reason
                            // as in the order case.
                            if (!o_Rights.ContainsAll(CSTRights.Mouvement.DecoteEtVisu))
                            {
                                bLigTraPaCde.NonVisible = true;
                                bLigTraPaMvt.NonVisible = true;
                                bTraPaCde.NonVisible = true;
                                bTraPaMvt.NonVisible = true;
                            }
                            else
                            {
                                bLigTraPaCde.NonVisible = false;
                                bLigTraPaMvt.NonVisible = false;
                                bTraPaCde.NonVisible = false;
                                bTraPaMvt.NonVisible = false;
                            }
                        }
                        break;
                }
                // The window title is taken from the enum description of the stored mode. It is
                // set for every value, including one that matched no case.
                this.Text = EnumDescription.ReturnDescription(_WinShow);
                // The list is reloaded last, after the panels, labels and column visibility
                // reflect the new mode.
                RefreshBrowse();
            }
        }
        #endregion
    }
}
