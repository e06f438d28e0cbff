/*
 * Turns the sale screen's keyboard shortcuts into actions and handles what the dialogs opened by
 * those shortcuts return. ActionKey returns true when it has taken the key and false otherwise,
 * leaving the key to its caller. Each shortcut is allowed only in some states, checked against
 * _PhaseDeVente (search or sale), the _ModificationClient flag and EnModif. Many shortcuts open an
 * owned window and subscribe to its ApresParentReactive event. The handlers below then read the
 * window's DialogResult and return values and update InfoVente, the current debit _DebitEncours
 * and the lists of _FenetreVente.
 */
using System;
using System.Collections.Generic;
using Listes;
using System.Windows.Forms;
using AvForm;
using Browse;
using System.Drawing;
using Parametre;
using DesignProgress;
using System.Collections;
using RepMetier;
using TelleLio;
using GestionBase.ClassWrite.StuctureTable;
using GestionBase.ClassWrite;
using LoadResources;
using RepCommon;
using torbeZo;
using Clients;

namespace Ventes
{
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
        // Ici nous allons gerer les touches speciales.
        public bool ActionKey(Keys Key)
        {
            // Most keys are listed with and without Shift so both work alike. Any case that
            // reaches break, whether from a wrong phase or a refusal, leaves the switch and ends
            // on return false, so the key counts as not handled.
            switch (Key)
            {
                case Keys.Control | Keys.C:
                case Keys.Control | Keys.Shift | Keys.C:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // Ctrl+C drops the current client. The card is reset through
                        // _NouvelleCarte(null), then the member, card, accounts and vouchers are
                        // cleared on InfoVente before the information panel is redrawn.
                        ActionModification = true;
                        _NouvelleCarte(null);
                        InfoVente.Membre = null;
                        InfoVente.Carte = null;
                        InfoVente.OComptes = null;
                        InfoVente.OBons = null;
                        InformationHtml();
                        return true;
                    }
                    break;

                case Keys.Control | Keys.D:
                case Keys.Control | Keys.Shift | Keys.D:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // The key is taken (return true) even when no valid line is selected, so
                        // in the sale phase Ctrl+D never reaches the caller.
                        if (_FenetreVente.ListDetvte.SelectValide())
                        {
                            // GetChampDeReference gives back the object behind the selected row,
                            // which here is a sale detail line.
                            TDetVte D = (TDetVte)_FenetreVente.ListDetvte.GetChampDeReference(_FenetreVente.ListDetvte.Selected);
                            GestionVente.MessageDefectueux.Appel(D, _FenetreVente.GetForm());
                        }
                        return true;
                    }
                    break;

                case Keys.Control | Keys.N:
                case Keys.Control | Keys.Shift | Keys.N:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // Ctrl+N removes a payment and Ctrl+S removes a sale line. Both run only
                        // in the sale phase.
                        SuppressionReglement();
                        return true;
                    }
                    break;

                case Keys.Control | Keys.P:
                case Keys.Control | Keys.Shift | Keys.P:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        if (_FenetreVente.ListDetvte.SelectValide())
                        {
                            TDetVte detvte = (TDetVte)_FenetreVente.ListDetvte.GetChampDeReference(_FenetreVente.ListDetvte.Selected);
                            // Only a line that holds internal card data opens the card information
                            // window. It is built from that card's option, its data and the sale
                            // date. Other lines do nothing, but the key is still taken.
                            if (detvte.DonneeCarteInterne != null)
                            {
                                GestionVteBis.Cartepaiement.AddInfoCarte InfoCarte = new GestionVteBis.Cartepaiement.AddInfoCarte(detvte.DonneeCarteInterne.Option, detvte.DonneeCarteInterne, InfoVente.Date_Vte);
                                InfoCarte.ShowOwned(_FenetreVente.GetForm());
                            }
                        }
                        return true;
                    }
                    break;

                case Keys.Control | Keys.S:
                case Keys.Control | Keys.Shift | Keys.S:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        SuppressionDetVte();
                        return true;
                    }
                    break;

                case Keys.F2:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // F2 opens the payment help. When it closes with OK,
                        // aideReglement_ApresParentReactive replaces the search text with its
                        // result.
                        GestionVente.AideReglement AideTiroir = new GestionVente.AideReglement();
                        AideTiroir.ApresParentReactive += new EventHandler(aideReglement_ApresParentReactive);
                        AideTiroir.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }
                    break;

                case Keys.F3:
                    if (_PhaseDeVente == PhaseDeVente.Vente || _ModificationClient)
                    {
                        // Changing the client or card is refused in client-modification mode when
                        // a debit is in progress and its clone holds a readable card. After the
                        // message, break leaves the whole switch and ActionKey returns false. F6
                        // and F10 use the same check.
                        if (_ModificationClient && _DebitEncours != null && _CloneDebit != null
                            && _CloneDebit.Carte != null && _CloneDebit.Carte.ReadOk())
                        {
                            MessageBox.Show(LoadPack.Translate("Vous n'avez pas l'autorisation de modifier un client ou une carte dans un débit"));
                            break;
                        }

                        // When a readable member is already selected, the user chooses. Yes opens
                        // a member form scoped by SetBrowseContext to that member's
                        // No_FamilleClient, and No opens a new client form. Both routes report
                        // back through Window_ApresParentReactive_Membre.
                        if (InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                        {
                            if (MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Voulez-vous créer un nouveau membre au client déjà sélectionné [Oui] ou créer un nouveau client [Non]?"), LoadPack.Translate("Que voulez-vous créer?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                MembreModif _FenModif = new MembreModif();
                                AvForm.VForm Wind = _FenModif.CreateRecordWindow(_FenetreVente.GetForm());
                                Wind.Owner = _FenetreVente.GetForm();
                                Wind.ApresParentReactive += new EventHandler(Window_ApresParentReactive_Membre);
                                _FenModif.SetBrowseContext(InfoVente.Membre.No_FamilleClient);
                                _FenModif.LoadData("", false);
                            }
                            else
                            {
                                ClientsModif _FenModif = new ClientsModif();
                                AvForm.VForm Wind = _FenModif.CreateRecordWindow(_FenetreVente.GetForm());
                                Wind.Owner = _FenetreVente.GetForm();
                                Wind.ApresParentReactive += new EventHandler(Window_ApresParentReactive_Membre);
                                _FenModif.LoadData("", false);
                            }
                        }
                        else
                        {
                            // With no readable member, the only choice is the client form, loaded
                            // with an empty reference.
                            ClientsModif _FenModif = new ClientsModif();
                            AvForm.VForm Wind = _FenModif.CreateRecordWindow(_FenetreVente.GetForm());
                            Wind.Owner = _FenetreVente.GetForm();
                            Wind.ApresParentReactive += new EventHandler(Window_ApresParentReactive_Membre);
                            _FenModif.LoadData("", false);
                        }
                        return true;
                    }
                    break;

                case Keys.F4:
                    if (_PhaseDeVente == PhaseDeVente.Vente || _ModificationClient)
                    {
                        // F4 edits the current client only when the member has an internal number
                        // that is neither empty nor "%nil%". Otherwise break returns false. The
                        // form is loaded on No_Membre, not on No_Interne.
                        if (InfoVente.Membre != null && InfoVente.Membre.No_Interne != "" && InfoVente.Membre.No_Interne != "%nil%")
                        {
                            ClientsModif _FenModif = new ClientsModif();
                            AvForm.VForm Wind = _FenModif.CreateRecordWindow(_FenetreVente.GetForm());
                            Wind.Owner = _FenetreVente.GetForm();
                            // This handler calls ChangeClient with the form's active reference
                            // whenever the window closes. Unlike
                            // Window_ApresParentReactive_Membre, it does not check
                            // GetIfRecordValidated.
                            Wind.ApresParentReactive += delegate (object sender, EventArgs e)
                            {
                                IBrowseRecordFormTemplate _Form = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
                                ChangeClient((string)_Form.GetActiveReference());
                            };
                            _FenModif.LoadData(InfoVente.Membre.No_Membre, false);
                            return true;
                        }
                    }
                    break;

                // F5 checks neither the phase nor the modification flag, and it always returns
                // true.
                case Keys.F5:
                    {
                        GestionVteBis.Reservation.ListeReservation ListeReservation;
                        // With no readable member, an empty member number is passed to the
                        // reservation list.
                        string No_Membre = "";
                        if (InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                            No_Membre = InfoVente.Membre.No_Membre;
                        ListeReservation = new GestionVteBis.Reservation.ListeReservation(
                            InfoVente.No_Magasin,
                            No_Membre,
                            InfoVente.Date_Vte);
                        // The chosen reservation or order is linked to the ticket with a deposit
                        // (ContexteReservation, the version written in OVentes.Contextes).
                        ListeReservation.ApresParentReactive += delegate (object sender, EventArgs e)
                        {
                            // The lambda captures the local ListeReservation, so the handler works
                            // on the same list that was shown.
                            _ReservationFermee(ListeReservation);
                        };
                        ListeReservation.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }

                case Keys.F6:
                    // F6 is also allowed in the search phase. AideClient receives both InfoVente
                    // and the current phase.
                    if (((_PhaseDeVente == PhaseDeVente.Recherche) || (_PhaseDeVente == PhaseDeVente.Vente)) || _ModificationClient)
                    {
                        if (_ModificationClient && _DebitEncours != null && _CloneDebit != null
                            && _CloneDebit.Carte != null && _CloneDebit.Carte.ReadOk())
                        {
                            MessageBox.Show(LoadPack.Translate("Vous n'avez pas l'autorisation de modifier un client ou une carte dans un débit"));
                            break;
                        }
                        GestionVente.AideClient AideCl = new GestionVente.AideClient(InfoVente, _PhaseDeVente);
                        AideCl.ApresParentReactive += new EventHandler(aideClient_ApresParentReactive);
                        AideCl.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }
                    break;

                case Keys.F7:
                    if (((_PhaseDeVente == PhaseDeVente.Recherche) || (_PhaseDeVente == PhaseDeVente.Vente)))
                    {
                        // The article help is built from the sale options, the sale date, the
                        // currency and the store. On OK, aideArticle_ApresParentReactive appends
                        // its result to the search text rather than replacing it.
                        GestionVteBis.AideArticle AideArticle = new GestionVteBis.AideArticle(InfoVente.OptionsVente.ListeDesMagasin, InfoVente.OptionsVente.LigneCommande, InfoVente.OptionsVente.LigneDateCommande, quaveZa.ParamVente.OptionVente.LigneVente, InfoVente.Date_Vte, InfoVente.No_Monnaies, InfoVente.No_Magasin);
                        AideArticle.ApresParentReactive += new EventHandler(aideArticle_ApresParentReactive);
                        AideArticle.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }

                    break;

                case Keys.F8:
                    // F8, F12 and Ctrl+F12 need the search phase with no edit in progress (EnModif
                    // false).
                    if (_PhaseDeVente == PhaseDeVente.Recherche && !EnModif)
                    {
                        new GestionVente.UtilitaireCaisse() { InfoVente = InfoVente }.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }
                    break;

                case Keys.Control | Keys.F8:
                    // This is the only shortcut with no phase check. Statistics for the sale date,
                    // store and till open in any state.
                    // The statistics window is loaded by name (Ventes.Statistiques.Utilitaires).
                    Type typeStat = Type.GetType("Ventes.Statistiques.Utilitaires, Ventes");
                    // Type.GetType returns null when the type cannot be resolved by that
                    // assembly-qualified name, and then the key is left unhandled.
                    if (typeStat == null) break;
                    AvForm.VForm UtilStat = (AvForm.VForm)Activator.CreateInstance(typeStat);
                    // DataContextChange is called through reflection with date, store and till in
                    // that order. Any exception it throws comes back wrapped in a
                    // TargetInvocationException.
                    typeStat.GetMethod("DataContextChange").Invoke(UtilStat, new object[] { InfoVente.Date_Vte, InfoVente.No_Magasin, InfoVente.Caisse });
                    UtilStat.ShowOwned(_FenetreVente.GetForm());
                    return true;

                case Keys.F9:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        DebitEnAttente();
                        return true;
                    }
                    break;

                case Keys.Control | Keys.F9:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // Ctrl+F9 calls AddGroupeEdit on the current debit. It relies on
                        // _DebitEncours being set in the sale phase.
                        _DebitEncours.AddGroupeEdit();
                        return true;
                    }
                    break;

                case Keys.F10:
                    if ((_PhaseDeVente == PhaseDeVente.Vente) || _ModificationClient)
                    {
                        if (_ModificationClient && _DebitEncours != null && _CloneDebit != null
                            && _CloneDebit.Carte != null && _CloneDebit.Carte.ReadOk())
                        {
                            MessageBox.Show(LoadPack.Translate("Vous n'avez pas l'autorisation de modifier un client ou une carte dans un débit"));
                            break;
                        }
                        // F10 acts only when a card is selected, but in the allowed states the key
                        // is taken either way. The card type's ActionCarte chooses the dialog: Bon
                        // opens GestionPoint and Fidelite opens GestionCadeaux. Any other value
                        // opens nothing.
                        if (InfoVente.Carte != null)
                        {
                            switch (InfoVente.Carte.TypeCarte.OptionCarte.ActionCarte)
                            {
                                case TypeCarte.Bon:
                                    // Card amounts are recalculated first so that CalculTotalCarte
                                    // reads current values. Total and LigVte start at zero and are
                                    // filled through ref, and only Total is passed on.
                                    _DebitEncours.CalCulCarte(InfoVente.Carte, InfoVente.No_Magasin, InfoVente.Date_Vte, InfoVente.ReglementRF, CurrentUser.Params.Comportement.TailleDecimal);
                                    decimal Total = 0;
                                    int LigVte = 0;
                                    _DebitEncours.CalculTotalCarte(ref Total, ref LigVte, InfoVente.Carte.TypeCarte);
                                    GestionVente.GestionPoint GestionPoint = new GestionVente.GestionPoint(Total, InfoVente.Date_Vte, _DebitEncours);
                                    GestionPoint.Carte = InfoVente.Carte;
                                    GestionPoint.N_Point = _DebitEncours.N_Point;
                                    GestionPoint.No_Magasin = InfoVente.No_Magasin;
                                    GestionPoint.Avant = _DebitEncours.ListCadeaux;
                                    // The double cast through object reads Cheque from the card
                                    // option seen as TPoint. If the option is of another type, an
                                    // InvalidCastException is raised at run time.
                                    GestionPoint.EnChequeCadeaux = ((TDeclancheur)(TPoint)(object)InfoVente.Carte.TypeCarte.OptionCarte).Cheque;
                                    GestionPoint.ApresParentReactive += new EventHandler(GestionPoint_ApresParentReactive);
                                    GestionPoint.ShowOwned(_FenetreVente.GetForm());
                                    break;

                                case TypeCarte.Fidelite:
                                    GestionVente.GestionCadeaux GestionCadeaux = new GestionVente.GestionCadeaux();
                                    GestionCadeaux.Carte = InfoVente.Carte;
                                    GestionCadeaux.FPoint = _DebitEncours.FPoint;
                                    GestionCadeaux.No_Magasin = InfoVente.No_Magasin;
                                    GestionCadeaux.Avant = _DebitEncours.ListCadeaux;
                                    GestionCadeaux.EnChequeCadeaux = ((TDeclancheur)(TFidelite)(object)InfoVente.Carte.TypeCarte.OptionCarte).Cheque;
                                    GestionCadeaux.Symbole = InfoVente.SymboleMonetaire;
                                    GestionCadeaux.Cadeaux = _DebitEncours.Cadeaux;
                                    // For the Commission and PlusCommission advantages, the gift
                                    // window is limited to gifts only (SeulementCadeaux). Other
                                    // advantages leave that flag unset.
                                    switch (((TFidelite)(object)InfoVente.Carte.TypeCarte.OptionCarte).Avantage)
                                    {
                                        case torbeZo.Avantage.PlusCommission:
                                        case torbeZo.Avantage.Commission:
                                            GestionCadeaux.SeulementCadeaux = true;
                                            break;
                                    }
                                    GestionCadeaux.ApresParentReactive += new EventHandler(GestionCadeaux_ApresParentReactive);
                                    GestionCadeaux.ShowOwned(_FenetreVente.GetForm());
                                    break;
                            }

                        }
                        return true;
                    }
                    break;

                case Keys.F11:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // F11 cancels the current debit, passing false to AnnulationDebit.
                        AnnulationDebit(false);
                        return true;
                    }
                    break;

                case Keys.F12:
                    if (_PhaseDeVente == PhaseDeVente.Recherche && !EnModif)
                    {
                        // The closing range covers exactly one day, one store and one till.
                        // DateDeb and DateFin are both the sale date, the store list holds only
                        // the current store, CaisseDeb equals CaisseFin and AllCaisse is false.
                        RepCommon.ParameCaisse Param = new RepCommon.ParameCaisse();
                        Param.DateDeb = InfoVente.Date_Vte;
                        Param.DateFin = InfoVente.Date_Vte;
                        List<string> ListMagasin = new List<string>();
                        ListMagasin.Add(InfoVente.No_Magasin);
                        Param.ListMagasin = ListMagasin;
                        Param.CaisseDeb = InfoVente.Caisse;
                        Param.CaisseFin = InfoVente.Caisse;
                        Param.AllCaisse = false;

                        // FinJournee_TraitmentComplete runs the end of day only if this
                        // check-and-close step finishes without error.
                        VerifieEtCloture(_FenetreVente.GetForm(), Param, new Traitment.TraitmentCompleteEventHandler(FinJournee_TraitmentComplete));
                        return true;
                    }
                    break;

                case Keys.Control | Keys.F12:
                    if (_PhaseDeVente == PhaseDeVente.Recherche && !EnModif)
                    {
                        // Ctrl+F12 builds the same one-day, one-store, one-till range but starts
                        // the bank deposit. RemiseEnBanque_TraitmentComplete then completes it.
                        RepCommon.ParameCaisse Param = new RepCommon.ParameCaisse();
                        Param.DateDeb = InfoVente.Date_Vte;
                        Param.DateFin = InfoVente.Date_Vte;
                        List<string> ListMagasin = new List<string>();
                        ListMagasin.Add(InfoVente.No_Magasin);
                        Param.ListMagasin = ListMagasin;
                        Param.CaisseDeb = InfoVente.Caisse;
                        Param.CaisseFin = InfoVente.Caisse;
                        Param.AllCaisse = false;

                        RemiseBanque(_FenetreVente.GetForm(), Param, new Traitment.TraitmentCompleteEventHandler(RemiseEnBanque_TraitmentComplete));
                        return true;
                    }
                    break;
                // The Alt shortcuts only move focus: A goes to search, V to the salesperson cell,
                // M to the line list and R to the payment list.
                case Keys.Alt | Keys.A:
                case Keys.Alt | Keys.Shift | Keys.A:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        _FenetreVente.ControlRecherche.Focus();
                        return true;
                    }
                    break;

                case Keys.Alt | Keys.V:
                case Keys.Alt | Keys.Shift | Keys.V:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // When no valid line is selected but lines exist, the first line is
                        // selected before the salesperson column is edited.
                        if (_FenetreVente.ListDetvte.SelectValide())
                        {
                            _SelectVendeur();
                            return true;
                        }
                        else if (_FenetreVente.ListDetvte.Items.Count > 0)
                        {
                            _FenetreVente.ListDetvte.Selected = 0;
                            _SelectVendeur();
                            return true;
                        }
                    }
                    // Alt+V on an empty line list reaches break and returns false.
                    break;

                case Keys.Alt | Keys.M:
                case Keys.Alt | Keys.Shift | Keys.M:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        _FenetreVente.ListDetvte.Focus();
                        return true;
                    }
                    break;

                case Keys.Alt | Keys.R:
                case Keys.Alt | Keys.Shift | Keys.R:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        _FenetreVente.ListReglement.Focus();
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Gives focus to the line list, then opens the salesperson cell of the selected row for
        /// editing, using the column index from _FenetreVente.Vendeur.PosIndex.
        /// </summary>
        void _SelectVendeur()
        {
            _FenetreVente.ListDetvte.Focus();
            _FenetreVente.ListDetvte.EditCase(_FenetreVente.ListDetvte.Selected, _FenetreVente.Vendeur.PosIndex);
        }

        /// <summary>
        /// Runs the end of day only when the preceding treatment finished with no error. On error
        /// it does nothing and leaves ExceptionHandled unchanged.
        /// </summary>
        void FinJournee_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                GestionVente.FinJournee FinJournee = new GestionVente.FinJournee();
                FinJournee.Run(_FenetreVente.GetForm(), InfoVente);
            }
        }

        /// <summary>
        /// Same pattern as FinJournee_TraitmentComplete, but on success it runs the bank deposit
        /// step of FinJournee.
        /// </summary>
        void RemiseEnBanque_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                GestionVente.FinJournee FinJournee = new GestionVente.FinJournee();
                FinJournee.RemiseEnBanque(_FenetreVente.GetForm(), InfoVente);
            }
        }

        /// <summary>
        /// On OK, the cheque choice is written back into the loyalty option, and the gift flag and
        /// resulting gift list are copied into the debit. The gift value is then turned into a
        /// discount payment line.
        /// </summary>
        void GestionCadeaux_ApresParentReactive(object sender, EventArgs e)
        {
            GestionVente.GestionCadeaux Gestion = (GestionVente.GestionCadeaux)sender;
            if (Gestion.DialogResult == DialogResult.OK)
            {
                TFidelite fidelite = ((TFidelite)(object)InfoVente.Carte.TypeCarte.OptionCarte);
                fidelite.Cheque = Gestion.EnChequeCadeaux;

                _DebitEncours.Cadeaux = Gestion.Cadeaux;
                _DebitEncours.ListCadeaux = Gestion.Apres;

                decimal Remise = 0;
                // A discount is counted only when gifts are neither paid as cheques nor in Cadeaux
                // mode. Only entries with a nonzero amount and no article number count. For
                // example, amount 5 with quantity 2 plus amount 3 with quantity 1 gives 13, and an
                // entry that carries an article number is ignored.
                if (!fidelite.Cheque && !_DebitEncours.Cadeaux)
                {
                    foreach (TLigVte.TInfoCadeaux data in _DebitEncours.ListCadeaux.Values)
                    {
                        if (data.Montant != 0 && data.No_Article == "")
                        {
                            Remise += data.Montant * (decimal)data.Qte;
                        }
                    }
                }

                // Looks up the debit's existing gift-type payment. A zero discount or Cadeaux mode
                // removes it unless it is already marked for deletion.
                TModReg R = _DebitEncours.ModRegs.RechercherRemise(ComportementReglement.Cadeaux);
                if (Remise == 0 || _DebitEncours.Cadeaux)
                {
                    if (R != null)
                    {
                        if (R.Quarantaine != TypeQuarantaine.Suppression)
                        {
                            _DebitEncours.SuppressionReglement(R);
                        }
                    }
                }
                else
                {
                    if (R == null)
                    {
                        // A missing line is created from a clone of ReglementRF, so the shared
                        // settlement is not changed. It is tied to the debit through No_Interne
                        // and added to the payment list.
                        R = new TModReg();
                        R.SetReglement((TReglement)InfoVente.ReglementRF.Clone());
                        R.No_LigVte = _DebitEncours.No_Interne;
                        _FenetreVente.ListReglement.AddLigne(R, false, 0);
                    }

                    // The line is updated only when the amount changed or the line had been marked
                    // for deletion. Under a lock on the list, a live line at a known position gets
                    // its column 2 value set in place and the totals recalculated. Otherwise its
                    // quarantine is cleared and the whole list is rebuilt.
                    if (Remise != R.Rg || R.Quarantaine == TypeQuarantaine.Suppression)
                    {
                        R.Rg = Remise;
                        lock (_FenetreVente.ListReglement as BrowseClassWrites)
                        {
                            int pos = _DebitEncours.ModRegs.IndexOf(R);
                            if (pos >= 0 && R.Quarantaine == TypeQuarantaine.None)
                            {
                                _FenetreVente.ListReglement.Items[pos].data[2].Decimal = Remise;

                                _FenetreVente.ListReglement.Invalidate();
                                _ReCalculTotalReg(true);
                            }
                            else
                            {
                                R.Quarantaine = TypeQuarantaine.None;
                                _FenetreVente.ListReglement.GeneListeNonThread();
                            }
                        }
                    }
                }
                InformationHtml();
            }

            // Focus goes back to search whatever the dialog returned.
            _FenetreVente.ControlRecherche.Focus();
        }

        /// <summary>
        /// Same flow as the loyalty handler, but there is no Cadeaux flag. The discount depends
        /// only on the cheque choice copied back into the point option.
        /// </summary>
        void GestionPoint_ApresParentReactive(object sender, EventArgs e)
        {
            GestionVente.GestionPoint Gestion = (GestionVente.GestionPoint)sender;
            if (Gestion.DialogResult == DialogResult.OK)
            {
                TPoint Point = (TPoint)(object)InfoVente.Carte.TypeCarte.OptionCarte;
                Point.Cheque = Gestion.EnChequeCadeaux;

                _DebitEncours.ListCadeaux = Gestion.Apres;

                decimal Remise = 0;
                if (!Point.Cheque)
                {
                    foreach (TLigVte.TInfoCadeaux data in _DebitEncours.ListCadeaux.Values)
                    {
                        if (data.Montant != 0 && data.No_Article == "")
                        {
                            Remise += data.Montant * (decimal)data.Qte;
                        }
                    }
                }

                TModReg R = _DebitEncours.ModRegs.RechercherRemise(ComportementReglement.Cadeaux);
                if (Remise == 0)
                {
                    if (R != null)
                    {
                        // Here a payment line is removed only when it has no quarantine at all.
                        // The loyalty handler removes any line not already marked for deletion.
                        if (R.Quarantaine == TypeQuarantaine.None)
                        {
                            _DebitEncours.SuppressionReglement(R);
                        }
                    }
                }
                else
                {
                    if (R == null)
                    {
                        R = new TModReg();
                        R.SetReglement((TReglement)InfoVente.ReglementRF.Clone());
                        R.No_LigVte = _DebitEncours.No_Interne;
                        _FenetreVente.ListReglement.AddLigne(R, false, 0);
                    }
                    // As in the loyalty handler, the update runs only on a changed amount or a
                    // line marked for deletion. A line that is not live is brought back by
                    // clearing its quarantine and rebuilding the list.
                    if (Remise != R.Rg || R.Quarantaine == TypeQuarantaine.Suppression)
                    {
                        R.Rg = Remise;
                        lock (_FenetreVente.ListReglement as BrowseClassWrites)
                        {
                            int pos = _DebitEncours.ModRegs.IndexOf(R);
                            if (pos >= 0 && R.Quarantaine == TypeQuarantaine.None)
                            {
                                _FenetreVente.ListReglement.Items[pos].data[2].Decimal = Remise;

                                _FenetreVente.ListReglement.Invalidate();
                                _ReCalculTotalReg(true);
                            }
                            else
                            {
                                R.Quarantaine = TypeQuarantaine.None;
                                _FenetreVente.ListReglement.GeneListeNonThread();
                            }
                        }
                    }
                }
                InformationHtml();
            }
            _FenetreVente.ControlRecherche.Focus();
        }

        /// <summary>
        /// Shared by the member and client forms opened with F3. The client is changed only when
        /// the record was validated, using the form's active reference as a string.
        /// </summary>
        void Window_ApresParentReactive_Membre(object sender, EventArgs e)
        {
            IBrowseRecordFormTemplate _Form = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
            if (_Form.GetIfRecordValidated())
            {
                ChangeClient((string)_Form.GetActiveReference());
            }
        }

        /// <summary>
        /// The phase is checked again when the window closes, because it may have changed while the
        /// help was open. The trimmed result replaces the search text and is fully selected.
        /// </summary>
        void aideReglement_ApresParentReactive(object sender, EventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                if (_PhaseDeVente == PhaseDeVente.Vente)
                {
                    _FenetreVente.ValeurRecherche = ((GestionVente.AideReglement)sender).Ret.Trim();
                    _FenetreVente.SelectAllRecherche();
                }
            }
        }

        void aideArticle_ApresParentReactive(object sender, EventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                if (_PhaseDeVente == PhaseDeVente.Vente)
                {
                    // Unlike the payment help, the article help's trimmed result is added to the
                    // end of the current search text.
                    _FenetreVente.ValeurRecherche += ((GestionVteBis.AideArticle)sender).Ret.Trim();
                    _FenetreVente.SelectAllRecherche();
                }
            }
        }

        /// <summary>
        /// An empty result is ignored. The phase or modification flag is checked again at close
        /// time, and focus moves to search before ChangeClient loads the chosen client.
        /// </summary>
        void aideClient_ApresParentReactive(object sender, EventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                if (((GestionVente.AideClient)sender).Ret != "")
                {
                    if (_PhaseDeVente == PhaseDeVente.Vente || _ModificationClient)
                    {
                        _FenetreVente.ControlRecherche.Focus();
                        ChangeClient(((GestionVente.AideClient)sender).Ret);
                    }
                }
            }
        }
    }
}
