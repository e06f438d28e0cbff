/*
 * Runs the sales screen's debit (ticket) workflow: cancelling or putting the current debit on
 * hold, recalling a held debit, deleting selected lines and payments, adding articles or
 * sub-families, and static helpers that check cash-register closure and cancel held debits.
 * Actions that need a right go through VBVerrou.Autorisation, which gets a callback and trailing
 * arguments that the callback reads back by index from its params array. Database work runs inside
 * a Traitment, whose ContextData array carries the inputs to a SQLDirectReader. The completion
 * handler then updates the shared state on the form side. That shared state is _DebitEncours, the
 * _FenetreVente lists and controls, InfoVente and _Promo.
 */
using System;
using LienSGBDM;
using LanveTo;
using TelleLio.Lieur;
using Browse;
using DesignProgress;
using GestionBase;
using GestionBase.ClassWrite;
using IOLicence;
using Ventes.GestionVente;
using Listes;
using LoadResources;
using Parametre;
using quaveZa;
using RepClient;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using System.Collections.Generic;
using System.Windows.Forms;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionBase;

namespace Ventes {
    public partial class OVentes : IOVentes {

        #region Debit
        /// <summary>
        /// PRET POUR ANNULATION
        /// </summary>
        private bool AnnulationDebit(bool Sortie) {
            // Because && binds tighter than ||, a debit counts as empty when it is null, or when
            // it has no sale lines, no payment modes and IsLigSupp is false. That case succeeds at
            // once, and a fresh debit is started only when the caller is not leaving the sale.
            if (_DebitEncours == null || _DebitEncours.DetVtes.Count == 0 && _DebitEncours.ModRegs.Count == 0 && !_DebitEncours.IsLigSupp) {
                if (!Sortie) {
                    InitNewDebit();
                }
                return true;
            }

            // Outside correction mode, cancelling needs a confirmation and then a rights check.
            // The method returns false on both outcomes of that check, and any cancellation
            // happens later in the ValideAt callback.
            if (!Correction) {
                if (MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Voulez-vous réellement annuler le débit?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                    bool valide = false;
                    // Only payment modes not already marked Supprimer are checked. One mode with
                    // VerrouTPE set is enough to show the manual-cancellation warning.
                    foreach (TModReg ModTrans in _DebitEncours.ModRegs) {
                        if(ModTrans.Quarantaine == TypeQuarantaine.Supprimer)
                            continue;
                        valide |= ModTrans.VerrouTPE;
                    }
                    if (valide)
                        MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Vous avez des modes de règlement qui ont été validé par un TPE. Vous devez les annuler manuellement sur l'appareil."), LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // The login context carries the register, store code and sale date of the
                    // current sale, so the rights prompt is tied to this sale.
                    var msgLogin = new MsgLogin();
                    msgLogin.Caisse = InfoVente.Caisse;
                    msgLogin.CodeMagasin = InfoVente.Code_Magasin;
                    msgLogin.Date = InfoVente.Date_Vte;
                    msgLogin.Nofication = true;

                    var actionSup = CSTRights.ANNULER_DEBIT_EN_ATTENTE;
                    var actionNo = CSTRights.ANNULER_DEBIT_EN_ATTENTE_NO;

                    // Sortie and msgLogin are the trailing arguments. ValideAt reads them back as
                    // Parametre[0] (bool) and Parametre[1] (MsgLogin), so their order must match.
                    // AnnulationAt is the second callback.
                    if (VBVerrou.Autorisation(actionSup, actionNo, _FenetreVente.GetForm(), msgLogin, ValideAt, AnnulationAt, Sortie, msgLogin)) {
                        return false;
                    }
                }

            }
            else {
                // In correction mode, the user is asked only when Modif() reports changes and no
                // validation is in progress. Answering No keeps the edit and returns false.
                if (Modif() && !Validation) {
                    if (MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Voulez-vous réellement annuler votre modification de débit?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                        Validation = false;
                        return false;
                    }
                }

                // Any path that reaches here clears the Validation flag and reports success.
                Validation = false;
                return true;
            }

            return false;
        }


        /// <summary>
        /// Annule le debit ne spéparant les régles desquelles il s'agit.
        /// </summary>
        /// <param name="Parametre">[0] :  true sortie globale</param>
        private void ValideAt(params object[] Parametre) {
            // Cancels with the profile of the user who passed the rights check. When leaving the
            // sale (Parametre[0] true) or when editing, it then drops the debit, detaches it from
            // _Promo and closes the sale window. _AnnulationAttente does the closing on its own
            // only in the editing case.
            _AnnulationAttente((bool)Parametre[0], ((MsgLogin)Parametre[1]).No_Profil);
            if (((bool)Parametre[0]) || EnModif) {
                _DebitEncours = null;
                _Promo.SetDebit(_DebitEncours);
                // Ferme la fenetre
                _FenetreVente.GetForm().Close();
            }
        }

        /// <summary>
        /// Called when the rights check does not go through. It puts the sale back into the Vente
        /// phase without touching the debit.
        /// </summary>
        private void AnnulationAt(params object[] Parametre) {
            _PhaseDeVente = PhaseDeVente.Vente;
        }

        /// <summary>
        /// Annulation Attente
        /// </summary>
        /// <param name="Sortie">Le flag si on est sorti de la vente</param>
        private void _AnnulationAttente(bool Sortie, string No_Profil) {
            // A held debit is already stored, so it is written back as cancelled. Every line gets
            // quantity and price 0 and is marked Supprimer, and every payment gets amount and
            // currency value 0 and is marked Supprimer.
            if (_DebitEncours.DebitEnAttente) {
                foreach (TDetVte DetVte in _DebitEncours.DetVtes) {
                    DetVte.NoMAJ = false;
                    DetVte.MAJ = OpMaj.Update;
                    DetVte.QT_Vte = 0;
                    DetVte.PVT = 0;
                    DetVte.Quarantaine = TypeQuarantaine.Supprimer;
                }
                foreach (TModReg Regle in _DebitEncours.ModRegs) {
                    Regle.Rg = 0;
                    Regle.ValeurDevise = 0;
                    Regle.Quarantaine = TypeQuarantaine.Supprimer;
                }
                // The literal "%nil%" is also the value other methods here compare against for an
                // unset identifier.
                _DebitEncours.No_Carte = "%nil%";
                var Traitment = new Traitment();
                Traitment.TraitmentProc += TraitmentAT_TraitmentProc;
                // The clone is taken after the lines and payments were zeroed, so the written copy
                // carries them. The flags are set on the clone only, and _DebitEncours keeps its
                // on-hold state.
                var debitWrite = (TLigVte)((TClassWrite)_DebitEncours).Clone();
                debitWrite.SetProfil(No_Profil);
                debitWrite.DebitEnAttente = false;
                debitWrite.Annulation = true;
                debitWrite.NoMAj = false;
                debitWrite.MAJ = OpMaj.Update;
                Traitment.ContextData = debitWrite;
                Traitment.BeginExecute(null);
            }
            else {
                var Traitment = new Traitment();

                // A debit that was never held is not rewritten: the clone with Annulation false is
                // used only to build a log entry.
                var debitWrite = (TLigVte)((TClassWrite)_DebitEncours).Clone();
                debitWrite.SetProfil(No_Profil);
                debitWrite.DebitEnAttente = false;
                debitWrite.Annulation = false;
                debitWrite.NoMAj = false;
                debitWrite.MAJ = OpMaj.Update;

                // LogAt() is evaluated here, before the worker starts, so the logged state is the
                // one at the moment of cancelling.
                var logAt = debitWrite.LogAt();
                Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { _log(logAt); };
                Traitment.BeginExecute(null);
            }

            // An edit session ends by closing the window. Otherwise a new debit is started unless
            // the caller is leaving the sale.
            if (EnModif) {
                _DebitEncours = null;
                _Promo.SetDebit(_DebitEncours);
                // Ferme la fenetre
                _FenetreVente.GetForm().Close();
            }
            else if (! Sortie)
                InitNewDebit();
        }

        /// <summary>
        /// Worker for the held-debit cancellation. It reads the clone from ContextData and turns
        /// off automatic update before InstructionWrite() builds the instructions.
        /// </summary>
        private void TraitmentAT_TraitmentProc(Traitment Source, ProgressStats Stats) {
            TLigVte TLigVentes = (TLigVte)Source.ContextData;
            TLigVentes.OptionMaj.MajAuto = false;
            var Instructions = TLigVentes.InstructionWrite();

            // The instructions go to the replicator for the store of the current sale. Any answer
            // other than Succeed is thrown as a RepException, so the failure becomes the worker's
            // error instead of passing silently.
            RepMessage resultat = LienSGBDM.SGBDM.SendToReplicateur(Source, Instructions, new[] { InfoVente.No_Magasin });
            if (resultat.AnswerCode != RepAnswerStatus.Succeed)
                throw new RepGestionBase.RepException(resultat);
        }
        #endregion

        #region Reglement
        /// <summary>
        /// The lock on the payment list stops a list refresh from running while the selected
        /// payment is removed.
        /// </summary>
        public void SuppressionReglement() {
            lock (_FenetreVente.ListReglement) {
                if (_FenetreVente.ListReglement.SelectValide()) {
                    var modreg_a_suppr = (TModReg)_FenetreVente.ListReglement.ChampDeReference;

                    // A payment whose rule is IsRemiseAuto cannot be deleted from here, and the
                    // method returns without any change.
                    if (modreg_a_suppr.Reglement.IsRemiseAuto)
                        return;
                    
                    // Pending cell input is discarded and editing is turned off before the object
                    // behind the row is removed.
                    _FenetreVente.ListReglement.AnnuleSaisie();
                    _FenetreVente.ListReglement.CaseEditActivate = false;

                    // After removal, card bonuses are recomputed, which can change the amounts of
                    // other payment modes.
                    _DebitEncours.SuppressionReglement(modreg_a_suppr);

                    /* Si il y a des bonus à enlever, cela recalculera les montants d'autres modes de règlements */
                    _CalCulCarte();

                    // When the last row was deleted, the selection points past the end and is
                    // moved back one. With 3 rows, deleting index 2 leaves Count 2 and Selected 2,
                    // which becomes 1.
                    if (_FenetreVente.ListReglement.Selected == _FenetreVente.ListReglement.Items.Count)
                        _FenetreVente.ListReglement.Selected -= 1;

                    // Both branches move focus to the search box and redraw the debit. Only a
                    // remaining valid selection is kept as SelectReference for the refresh.
                    if (_FenetreVente.ListReglement.Selected >= 0) {
                        _FenetreVente.ControlRecherche.Focus();

                        /* Pour supprimer en thread */
                        _FenetreVente.ListReglement.SelectReference = _FenetreVente.ListReglement.ChampDeReference;
                        _FenetreVente.ListReglement.ActiveFocus = false;
                        AfficheDebit(_DebitEncours);
                    }
                    else {
                        _FenetreVente.ControlRecherche.Focus();
                        _FenetreVente.ListReglement.ActiveFocus = false;
                        AfficheDebit(_DebitEncours);
                    }
                }
            }
        }
        #endregion

        #region DetVte
        /// <summary>
        /// Deletes the selected sale line under a lock on the line list, using the same selection
        /// rules as SuppressionReglement.
        /// </summary>
        public void SuppressionDetVte() {
            lock (_FenetreVente.ListDetvte) {
                if (_FenetreVente.ListDetvte.SelectValide()) {
                    _FenetreVente.ListDetvte.AnnuleSaisie();
                    _FenetreVente.ListDetvte.CaseEditActivate = false;

                    _DebitEncours.SuppressionDetVte((TDetVte)_FenetreVente.ListDetvte.ChampDeReference);

                    // The selection is moved back one when the deleted line was the last one, so
                    // it stays on an existing row.
                    if (_FenetreVente.ListDetvte.Selected == _FenetreVente.ListDetvte.Items.Count)
                        _FenetreVente.ListDetvte.Selected -= 1;

                    if (_FenetreVente.ListDetvte.Selected >= 0) {
                        /* Pour supprimer en thread */
                        _FenetreVente.ListDetvte.SelectReference = _FenetreVente.ListDetvte.ChampDeReference;
                    }

                    _FenetreVente.ControlRecherche.Focus();
                    _FenetreVente.ListDetvte.ActiveFocus = false;
                    AfficheDebit(_DebitEncours);
                }
            }
            // The line total is recomputed outside the lock, even when no row was selected.
            _ReCalculTotalDetvte();
        }
        #endregion

        #region Debit Attente
        /// <summary>
        /// Putting a debit on hold needs a right. On success, ValideDebitEnAttente runs
        /// _DebitEnAttente, and msgLogin is passed along only as a trailing argument.
        /// </summary>
        public void DebitEnAttente() {
            var msgLogin = new MsgLogin();
            msgLogin.Caisse = InfoVente.Caisse;
            msgLogin.CodeMagasin = InfoVente.Code_Magasin;
            msgLogin.Date = InfoVente.Date_Vte;
            msgLogin.Nofication = true;

            var actionSup = CSTRights.METTRE_DEBIT_EN_ATTENTE;
            var actionNo = CSTRights.METTRE_DEBIT_EN_ATTENTE_NO;

            if (VBVerrou.Autorisation(actionSup, actionNo, _FenetreVente.GetForm(), msgLogin, ValideDebitEnAttente, msgLogin)) {
            }
        }

        private void ValideDebitEnAttente(params object[] Parametre) {
            _DebitEnAttente();
        }

        /// <summary>
        /// A null debit, or one with no lines and no payments, is not saved. It just falls through
        /// to starting a new debit.
        /// </summary>
        private void _DebitEnAttente() {
            if (_DebitEncours != null) {
                if (_DebitEncours.DetVtes.Count > 0 || _DebitEncours.ModRegs.Count > 0) {

                    // Card bonuses are cancelled and the current card is attached before cloning,
                    // so the saved copy holds neither the bonuses nor an outdated card.
                    _DebitEncours.AnnuleBonnusCarte();
                    var Traitment = new ProgressTraitment();
                    Traitment.TraitmentProc += TraitmentFt_TraitmentProc;
                    Traitment.TraitmentComplete += this.TraitmentFt_TraitmentComplete_GraphicProc;

                    _DebitEncours.SetCarte(InfoVente.Carte);

                    // Only the clone is flagged DebitEnAttente, and _DebitEncours itself is
                    // unchanged while the worker saves.
                    var debitEncours = (TLigVte)_DebitEncours.Clone();
                    debitEncours.DebitEnAttente = true;
                    // Context for TraitmentFt_TraitmentProc, in this order: the held clone, an
                    // empty gift-info dictionary and a clone of the current seller.
                    Traitment.ContextData = new object[] { debitEncours, new Dictionary<string, TLigVte.TInfoCadeaux>(), InfoVente.Vendeur.Clone() };
                    Traitment.BeginExecute(_FenetreVente.GetForm());
                    return;
                }
            }

            // Reached when nothing was saved, so the screen still moves on to a fresh debit.
            InitNewDebit();
        }
        #endregion

        #region RechercheDebit
        public void RechercherDebit() {
            // The debit-number field is set to take focus again when the sale form comes back
            // after the owned list closes.
            _FenetreVente.GetForm().FocusControl = _FenetreVente.ControlNDebit;

            var Debit = new ListeDebitAttente();
            Debit.ApresParentReactive += ListeDebitAttente_ApresParentReactive;
            Debit.No_EntVte = InfoVente.No_EntVte;
            Debit.ShowOwned(_FenetreVente.GetForm());

        }

        /// <summary>
        /// Runs when the held-debit list hands focus back. An empty No_LigVte means no debit was
        /// chosen, and nothing is loaded.
        /// </summary>
        private void ListeDebitAttente_ApresParentReactive(object sender, EventArgs e) {
            ListeDebitAttente Liste = (ListeDebitAttente)sender;
            if (Liste.No_LigVte != "") {
                var Traitment = new Traitment();
                // Index 0 is the chosen debit key, which the reader uses. Index 1 is the control
                // that receives focus on completion.
                Traitment.ContextData = new object[] { Liste.No_LigVte, _FenetreVente.ControlNDebit};
                Traitment.TraitmentProc += Traitment_TraitmentProc_ListeDebitAttente_PressTabKey;
                Traitment.TraitmentComplete += Traitment_TraitmentComplete_ListeDebitAttente;
                Traitment.BeginExecute(_FenetreVente.GetForm());
            }
        }

        /// <summary>
        /// The reader shares the Traitment's context, and the debit it builds is copied back to the
        /// Traitment's ContextReturnData for the completion handler.
        /// </summary>
        private void Traitment_TraitmentProc_ListeDebitAttente_PressTabKey(Traitment Source, ProgressStats Stats) {
            var Reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            Reader.ContextData = Source.ContextData;
            Reader.RawTraitement += readListeDebitAttente_PressTabKey_RawTraitement;
            Reader.Execute(Source);
            Source.ContextReturnData = Reader.ContextReturnData;
        }

        private void readListeDebitAttente_PressTabKey_RawTraitement(SQLDirectReader Reader) {
            // Loads the full debit for the chosen key with the current sale's header. The header's
            // profile is that of the replicator's current user, and the update options come from
            // the sale and user settings.
            var No_LigVte = (string)((object[])Reader.ContextData)[0];
            var Debit = TLigVte.CreateOnLigVte(No_LigVte, this.InfoVente.No_Pays,
                                               new TLigVte.TInfoEntete(InfoVente.Date_Vte,
                                                    InfoVente.No_Magasin,
                                                    InfoVente.Caisse,
                                                    InfoVente.Code_Magasin,
                                                    LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil
                                                    ),
                                               new TLigVte.TOptionMaj(ParamVente.OptionVente.MajAuto, ParamVente.OptionVente.Negatif,
                                                                      Parametre.CurrentUser.Params.Comportement.RbRemise, 
                                                                      Parametre.CurrentUser.Params.Comportement.DateDActivation,
                                                                      Parametre.CurrentUser.Params.Comportement.TailleDecimal
                                                                      ), Reader);
            // Event handlers are attached before the debit is returned, so payment and display
            // events of the loaded debit reach this screen.
            Lieur(Debit);
            Reader.ContextReturnData = Debit;
        }

        private void Traitment_TraitmentComplete_ListeDebitAttente(Traitment Source, Exception Error, ref bool ExceptionHandled) {
            // On error nothing changes: the current debit and the display stay as they were.
            if (Error == null) {
                /* Reactiver la fenetre contenant l'autre liste */
                var forFocus = ((object[])Source.ContextData)[1];
                if (forFocus is Control)
                    (forFocus as Control).Focus();

                // The loaded debit replaces the current one, and its card and member are applied
                // before the display is rebuilt.
                _DebitEncours = (TLigVte)Source.ContextReturnData;
                _NouvelleCarte(_DebitEncours.Carte);
                InfoVente.Membre = _DebitEncours.Carte.Membre;
                AfficheDebit(_DebitEncours);

                // A held debit is handed to _Promo and resumed through _RepriseDebit. Any other
                // debit is only displayed, with the debit-number field reset to _MaxNDebit and
                // focused.
                if (_DebitEncours.DebitEnAttente) {
                    _Promo.SetDebit(_DebitEncours);
                    _RepriseDebit(_DebitEncours); //le debit est reactiver dans la fonction 
                }
                else {
                    _Promo.SetDebit(_DebitEncours);
                    _FenetreVente.ValeurNDebit = _MaxNDebit;
                    _FenetreVente.ControlNDebit.Focus();
                }
            }
        }
        #endregion


        /// <summary>
        /// Rounds up to the next whole unit: 12.30 truncates to 12, which is below 12.30, so 13 is
        /// returned. A whole value stays unchanged. A negative value also goes up, so -2.5
        /// truncates to -2, which is not below -2.5, and -2 is returned.
        /// </summary>
        private decimal _DeviceSup(decimal ValeurDevise) {
            var i = Math.Truncate(ValeurDevise);
            if (i < ValeurDevise)
                i++;
            return i;
        }

        private void _ControleFT(bool Force) {
            /* Déclaration dernière transaction */
            if (_DebitEncours != null && !_VerrouFT) {
                // The end-of-transaction check runs only when the debit is not locked, has lines
                // or payments, _TotalDebit is 0 and the search box is empty.
                if ((_DebitEncours.DetVtes.Count != 0 || _DebitEncours.ModRegs.Count != 0) && _TotalDebit == 0 && _FenetreVente.ValeurRecherche.Trim().Length == 0 ) {
                    decimal Valeur = 0;
                    // The net is the price total of lines not marked Supprimer minus the amount of
                    // payments not marked Supprimer. For example, lines of 30 and 20 against one
                    // payment of 50 give 0.
                    foreach (TDetVte DetVte in _DebitEncours.DetVtes) {
                        if(DetVte.Quarantaine == TypeQuarantaine.Supprimer)
                            continue;
                        Valeur += DetVte.PVT;
                    }

                    foreach (TModReg Mod in _DebitEncours.ModRegs)
                    {
                        if(Mod.Quarantaine == TypeQuarantaine.Supprimer)
                            continue;
                        Valeur -= Mod.Rg;
                    }

                    /* On ferme la transaction */
                    if (Valeur == 0 && (_FenetreVente.ControlRecherche.Focused || Force)) {
                        // With a zero net while the search box has focus (or when forced), and
                        // outside edit mode, FinTransaction is put in the search box and selected,
                        // ready to be confirmed.
                        if (!EnModif) {
                            _FenetreVente.ValeurRecherche = FinTransaction;
                            _FenetreVente.ControlRecherche.Focus();
                            _FenetreVente.ControlRecherche.SelectAll();
                        }
                    }
                }
            }
        }

        #region Lieur
        /// <summary>
        /// Connects the debit's five events to this screen. It is called on each debit loaded
        /// through the held-debit list.
        /// </summary>
        private void Lieur(TLigVte LigVte) {
            LigVte.EvMessageSuppTPEAlert += LigVte_EvMessageSuppTPEAlert;
            LigVte.EvRefrechReg += LigVte_EvRefrechReg;
            LigVte.EvRefrechHTML += LigVte_EvRefrechHTML;
            LigVte.EvModificationReglement += LigVte_EvModificationReglement;
            LigVte.EvAddReglement += LigVte_EvAddReglement;
        }

        private void LigVte_EvMessageSuppTPEAlert(object sender, EventArgs e) {
            MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Ce mode de règlement fait l'objet d'une validation par un TPE. Vous devez l'annuler manuellement sur l'appareil."), 
                LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void LigVte_EvRefrechReg(object sender, EventArgs e) {
            _FenetreVente.ListReglement.GeneListeNonThread();
        }

        private void LigVte_EvRefrechHTML(object sender, EventArgs e) {
            InformationHtml();
        }

        /// <summary>
        /// Updates the amount of the payment that changed, under the list lock. Rows are matched by
        /// reference against the object in each row.
        /// </summary>
        private void LigVte_EvModificationReglement(object sender, TLigVte.TEventArgsReglement e) {
            lock (_FenetreVente.ListReglement) {
                var Position = -1;
                var iffind = false;
                foreach (BListViewItem Item in _FenetreVente.ListReglement.Items) {
                    // The payment object is stored in the data slot just past the visible columns,
                    // at index Columns.Count.
                    var Reglement = (TModReg)Item.data[_FenetreVente.ListReglement.Columns.Count].donnee;
                    Position++;
                    if (Reglement == e.Reglement) {
                        // Position is incremented before the comparison, so it equals the index of
                        // the matching row. Only the Montant cell is rewritten before the payment
                        // total is recomputed.
                        _FenetreVente.ListReglement.Items[Position].data[_FenetreVente.Montant.Index].Decimal = e.Reglement.Rg;
                        _FenetreVente.ListReglement.Invalidate();

                        _ReCalculTotalReg(true);
                        iffind = true;
                    }
                }
                // When no row holds the payment, the whole list is rebuilt so the new state
                // appears.
                if (iffind == false) // Modifier du solde
                {
                    _FenetreVente.ListReglement.GeneListeNonThread();
                }
            }
        }

        private void LigVte_EvAddReglement(object sender, TLigVte.TEventArgsReglement e) {
            // A payment added by the debit is appended to the list as one new row.
            _FenetreVente.ListReglement.AddLigne(e.Reglement, false, 0);
        }
        #endregion

        #region Financier
        // VerifieEtCloture and _ApresValisationAnnulation: the working version written in OVentes.AutreVersion.cs
        // (SuppressionDebitAttente), joined here.
        public static void VerifieEtCloture(Control Control, RepCommon.ParameCaisse ParameCaisse,
            DesignProgress.Traitment.TraitmentCompleteEventHandler CompleteEventHandler)
        {
            // Counts and the held-debit list are captured by the worker and completion delegates,
            // so both delegates see the same variables. Controle is the unfiltered sales-header
            // count and count is the count after the front-end filter.
            long count = 0, controle = 0;
            List<InfoDebit> listdebitAttente = new List<InfoDebit>();

            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            traitement.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                string saveQuery = "", SqlQuery = "";

                // When not all registers are selected, a register range is added. Its bounds pass
                // through _ProtegeSQL, which doubles single quotes.
                if (!ParameCaisse.AllCaisse)
                {
                    saveQuery = String.Format(" AND e.caisse >= '{0}' AND e.caisse <= '{1}'",
                        _ProtegeSQL(ParameCaisse.CaisseDeb),
                        _ProtegeSQL(ParameCaisse.CaisseFin));
                }
                // Placeholder {3} receives the optional register filter, and {2} receives the IN
                // list of selected stores.
                SqlQuery = "SELECT count(*) FROM entvte AS e WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}'{3} AND e.no_magasin IN ({2})";
                SqlQuery = String.Format(SqlQuery,
                                StringSQL.FormatSQLDate(ParameCaisse.DateDeb),
                                StringSQL.FormatSQLDate(ParameCaisse.DateFin),
                                StringSQL.GenerationIN(ParameCaisse.ListMagasin),
                                saveQuery);

                // The last row read sets controle. A count(*) query returns one row.
                SQLDirectReader GetReader = new SQLDirectReader(SGBDM.ListeConnexions, SqlQuery);
                GetReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        controle = SqlDataResult.DataReader.GetInt64(0);
                    }
                };
                GetReader.Execute(Source);

                // The filter component builds an extra condition for the same query. When it is
                // non-empty, it is appended with AND and the count is run again into count.
                ExtractionWindow.FrontEndFilterComponent objfilter = new ExtractionWindow.FrontEndFilterComponent();
                objfilter.FilterQuery(SqlQuery);
                string SQl_FilterConstruction = objfilter.SQLFilter;
                if (SQl_FilterConstruction != "") SqlQuery = SqlQuery + " AND " + SQl_FilterConstruction;

                SQLDirectReader ReaderCount = new SQLDirectReader(SGBDM.ListeConnexions, SqlQuery);
                ReaderCount.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        count = SqlDataResult.DataReader.GetInt64(0);
                    }
                };
                ReaderCount.Execute(Source);

                // Held debits are read only when there is data and the filter removed no rows,
                // that is when count equals controle.
                if (count > 0 && controle == count)
                {
                    // Selects the lines whose flag has the bit of value 1 set, with the register,
                    // store, date, store code and country needed to load each debit.
                    SqlQuery = "SELECT l.no_ligvte, e.caisse, e.no_magasin, e.date_vte, m.code_magasin, m.no_pays FROM ligvte AS l LEFT JOIN entvte AS e " +
                                    "ON(e.no_entvte = l.no_entvte) LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) " +
                                    "WHERE e.date_vte >= '{0}' AND e.date_vte <= '{1}'{3} AND e.no_magasin IN ({2}) AND l.flag & {4} = {4}";
                    SqlQuery = String.Format(SqlQuery,
                                StringSQL.FormatSQLDate(ParameCaisse.DateDeb),
                                StringSQL.FormatSQLDate(ParameCaisse.DateFin),
                                StringSQL.GenerationIN(ParameCaisse.ListMagasin),
                                saveQuery,
                                1);

                    // Each row becomes an InfoDebit. The column order in the SELECT must match the
                    // GetString, GetInt32 and GetDateTime calls below.
                    SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions, SqlQuery);
                    Reader.DatasTraitment += delegate(SQLDirectReader Reader2, SQLReaderResult SqlDataResult)
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            Reader2.CancelCheck();
                            InfoDebit Info = new InfoDebit();
                            Info.No_LigVte = SqlDataResult.DataReader.GetString(0);
                            Info.Caisse = SqlDataResult.DataReader.GetInt32(1);
                            Info.No_Magasin = SqlDataResult.DataReader.GetString(2);
                            Info.Date_Vte = SqlDataResult.DataReader.GetDateTime(3);
                            Info.Code_Magasin = SqlDataResult.DataReader.GetInt32(4);
                            Info.No_Pays = SqlDataResult.DataReader.GetString(5);
                            listdebitAttente.Add(Info);
                        }
                    };
                    Reader.Execute(Source);
                }
            };
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    // Nothing is shown or forwarded when the worker failed.
                    if (Error == null)
                    {
                        // A zero count ends with a message, and the caller's handler is not
                        // called.
                        if (count == 0)
                        {
                            MessageBox.Show(Control.FindForm(), LoadResources.LoadPack.Translate("Aucune donnée de disponible!"),
                                            LoadResources.LoadPack.Translate("Aucune donnée"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // A filtered count that differs from the unfiltered one is reported as
                        // insufficient rights, and the caller's handler is not called.
                        if (controle != count)
                        {
                            MessageBox.Show(Control.FindForm(), LoadResources.LoadPack.Translate("Droit utilisateur insuffisant!"),
                                            LoadResources.LoadPack.Translate("Aucune donnée"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        // With held debits present, the user must agree to cancel them. Answering
                        // No stops, and the caller's handler is not called.
                        if (listdebitAttente.Count > 0)
                        {
                            if (MessageBox.Show(Control.FindForm(), LoadResources.LoadPack.Translate("Votre demande ne peut aboutir tant que des débits sont en attente de clôture. Voulez-vous les annuler et continuer"),
                                        LoadResources.LoadPack.Translate("Débit non clôturé"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                return;
                            }

                            // The rights prompt uses the current token's register, the store code
                            // of the current service's store and the current time.
                            RepGestionBase.Utilitaire.MessageLog.MsgLogin msgLogin = new RepGestionBase.Utilitaire.MessageLog.MsgLogin();
                            msgLogin.Caisse = SGBDM.Replicateur.CurrentToken.CodeCaisse;
                            msgLogin.CodeMagasin = SGBDM.Magasins.GetByNo(SGBDM.Replicateur.CurrentService.NoMagasin).CodeMagasin;
                            msgLogin.Date = DateTime.Now;
                            msgLogin.Nofication = true;
                            // The array is read back by _ApresValisationAnnulation through
                            // positions 0 to 4, so its order must match.
                            if (VBVerrou.Autorisation(IOLicence.CSTRights.AnnulDebitAttente, IOLicence.CSTRights.AnnulDebitAttenteSans,
                                        Control.FindForm(), msgLogin, new TemplateObjet.TemplateDelegateP<object>(_ApresValisationAnnulation),
                                        new object[] { ParameCaisse, Control, CompleteEventHandler, listdebitAttente, msgLogin }))
                            {
                            }
                        }
                        else
                        {
                            // With no held debits, the caller's completion runs directly with this
                            // Traitment's result.
                            if (CompleteEventHandler != null) CompleteEventHandler(Source, Error, ref ExceptionHandled);
                        }
                    }
                };
            // ParameCaisse is passed as context, but the delegates use the captured parameter
            // directly.
            traitement.Execute(null, ParameCaisse);
        }

        /// <summary>
        /// Cancels each listed held debit once the rights check passed, then runs the caller's
        /// completion only if no error occurred.
        /// </summary>
        private static void _ApresValisationAnnulation(object[] Params)
        {
            RepCommon.ParameCaisse ParameCaisse = (RepCommon.ParameCaisse)Params[0];
            Control Control = (Control)Params[1];
            DesignProgress.Traitment.TraitmentCompleteEventHandler CompleteEventHandler = (DesignProgress.Traitment.TraitmentCompleteEventHandler)Params[2];
            List<InfoDebit> listdebitAttente = (List<InfoDebit>)Params[3];
            RepGestionBase.Utilitaire.MessageLog.MsgLogin msgLogin = (RepGestionBase.Utilitaire.MessageLog.MsgLogin)Params[4];

            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            traitement.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                Reader.RawTraitement += delegate(SQLDirectReader Reader2)
                {
                    // Traitment.Execute passes ParameCaisse, Control, the handler and the list,
                    // and the reader receives those four. Index 3 is the debit list.
                    List<InfoDebit> list = (List<InfoDebit>)Reader2.ContextDatas[3];
                    foreach (InfoDebit Info in list)
                    {
                        // Each debit is reloaded with automatic update and negative options off,
                        // and the authorising user's profile in its header.
                        TLigVte LigVte = TLigVte.CreateOnLigVte(Info.No_LigVte, Info.No_Pays,
                            new TLigVte.TInfoEntete(Info.Date_Vte, Info.No_Magasin, Info.Caisse, Info.Code_Magasin, msgLogin.No_Profil),
                            new TLigVte.TOptionMaj(false, false, Parametre.CurrentUser.Params.Comportement.RbRemise,
                                Parametre.CurrentUser.Params.Comportement.DateDActivation,
                                Parametre.CurrentUser.Params.Comportement.TailleDecimal),
                                Reader2);
                        // A debit that is no longer on hold when reloaded is skipped.
                        if (LigVte.DebitEnAttente)
                        {
                            foreach (TDetVte det in LigVte.DetVtes)
                            {
                                det.NoMAJ = false;
                                det.MAJ = OpMaj.Annulee;
                                det.QT_Vte = 0;
                                det.PVT = 0;
                                // Unlike _AnnulationAttente, lines and payments are marked
                                // ForceQuarantaine and the update kind is Annulee.
                                det.Quarantaine = TypeQuarantaine.ForceQuarantaine;
                            }
                            foreach (TModReg modreg in LigVte.ModRegs)
                            {
                                modreg.Rg = 0;
                                modreg.ValeurDevise = 0;
                                modreg.Quarantaine = TypeQuarantaine.ForceQuarantaine;
                            }
                            // The debit is cleared of its card and on-hold flag and marked
                            // cancelled before its instructions are built.
                            LigVte.No_Carte = "%nil%";
                            LigVte.DebitEnAttente = false;
                            LigVte.Annulation = true;
                            LigVte.NoMAj = false;
                            LigVte.MAJ = OpMaj.Annulee;
                            // Each debit is sent to the replicator for its own store.
                            RepGestionBase.Replication.Instructions InstSup = LigVte.InstructionWrite();
                            RepClient.RepMessage Message = SGBDM.SendToReplicateur(Reader2,
                                InstSup, new string[] { Info.No_Magasin });
                            // A failed answer throws, which ends the loop, so debits later in the
                            // list are not cancelled.
                            if (Message.AnswerCode != RepAnswerStatus.Succeed)
                            {
                                throw new RepGestionBase.RepException(Message);
                            }
                        }
                    }
                };
                Reader.Execute(Source, Source.ContextDatas[0], Source.ContextDatas[1], Source.ContextDatas[2], Source.ContextDatas[3]);
            };
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        if (CompleteEventHandler != null) CompleteEventHandler(Source, Error, ref ExceptionHandled);
                    }
                };
            traitement.Execute(null, ParameCaisse, Control, CompleteEventHandler, listdebitAttente);
        }

        /// <summary>
        /// Converts any value to text and doubles each single quote, so "a'b" becomes "a''b". A
        /// null value gives an empty string.
        /// </summary>
        private static string _ProtegeSQL(object Valeur)
        {
            return Convert.ToString(Valeur).Replace("'", "''");
        }

        /// <summary>
        /// Runs an empty worker and forwards the completion to the caller's handler. Both branches
        /// call it with the same arguments, whether or not an error occurred.
        /// </summary>
        public static void RemiseBanque(Control Control, ParameCaisse ParameCaisse, Traitment.TraitmentCompleteEventHandler CompleteEventHandler) {
            var Traitment = new Traitment();
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { };
            Traitment.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled) {
                if (Error == null) {
                    if (CompleteEventHandler != null)
                        CompleteEventHandler.Invoke(Source, Error, ref ExceptionHandled);
                }
                else {
                    if (CompleteEventHandler != null)
                        CompleteEventHandler.Invoke(Source, Error, ref ExceptionHandled);
                }
            };

            Traitment.BeginExecute(Control.FindForm(), ParameCaisse);
        }
        #endregion

        #region ARTICLE
        /// <summary>
        /// Picks which right to ask for, in this order: unknown article, article marked Supprimer,
        /// then no stock. Without a problem it adds the article at once.
        /// </summary>
        public void AddArticle(string No_Critmod, string No_LibTaille, string Code, norteRo.QueVeuxTu.TAction Action, int Qte, decimal Pv, object Tag, int Stock, RepCommon.TypeQuarantaine Quarantaine) {
            var actionSup = CSTRights.PAS_D_ARTICLE_MAIS_ARTICLE_LIERER;
            var actionNo = CSTRights.PAS_D_ARTICLE_MAIS_ARTICLE_LIERER_NO;
            int FastCode = 0;
            // A null, empty or "%nil%" article key counts as unknown and takes precedence over the
            // other checks.
            if (No_Critmod == null || No_Critmod == "" || No_Critmod == "%nil%") { /* Article inconnu */
                actionSup = CSTRights.CODE_BARRE_INCONNU;
                actionNo = CSTRights.CODE_BARRE_INCONNU_NO;
                FastCode = 150995036;
            } else if (Quarantaine == TypeQuarantaine.Supprimer) {
                actionSup = CSTRights.PAS_EN_ARTICLE;
                actionNo = CSTRights.PAS_EN_ARTICLE_NO;
                FastCode = 150995037;
            } else if (Stock <= 0 &&
                       ((long)Action & (long)norteRo.QueVeuxTu.TAction.AChercheArticle) != (long)norteRo.QueVeuxTu.TAction.AChercheArticle &&
                       ((long)Action & (long)norteRo.QueVeuxTu.TAction.Autorise) != (long)norteRo.QueVeuxTu.TAction.Autorise) {
                // Zero or negative stock needs a right only when Action has neither the
                // AChercheArticle bit nor the Autorise bit. For example, Stock 0 with neither bit
                // set selects STOCK_INSUFFISNT.
                actionSup = CSTRights.STOCK_INSUFFISNT;
                actionNo = CSTRights.STOCK_INSUFFISNT_NO;
                FastCode = 150995038;
            }

            // FastCode is nonzero exactly when one of the three cases matched, so it doubles as
            // the signal that a right is needed.
            if (FastCode != 0) {
                var msgLogin = new MsgLogin();
                msgLogin.Caisse = InfoVente.Caisse;
                msgLogin.CodeMagasin = InfoVente.Code_Magasin;
                msgLogin.Date = InfoVente.Date_Vte;
                msgLogin.Nofication = true;
                // The seven trailing arguments are read back by _AddArticle at indices 0 to 6.
                // Stock and Quarantaine are not forwarded.
                if (VBVerrou.Autorisation(actionSup, actionNo, _FenetreVente.GetForm(), msgLogin, _AddArticle,
                                          _CancelVente, No_Critmod, No_LibTaille, Code, Action, Qte, Pv, Tag
                    )) {
                    return;
                }
                // When the rights check does not pass, a VCtrlHotSpot is created on the search box
                // with the FastCode of the matched case.
                new AvForm.VCtrlHotSpot(_FenetreVente.ControlRecherche, FastCode);
            }
            else
                _AddArticle(No_Critmod, No_LibTaille, Code, Action, Qte, Pv, Tag);
        }

        // Body joined from the other version in OVentes.AutreVersion.cs (AddArticle, the working version),
        // run once the rights check of AddArticle has passed. Its action names are those of another
        // TAction: the returns (Scan*), promotions, markdowns and defects are read as the Retour,
        // Promo, Solde and Defectueux bits; its accessory, quantity and points cases have no bit here.
        private void _AddArticle(params object[] Parametre) {
            // The unpacked values are the seven arguments forwarded by AddArticle, in the same
            // order.
            string no_critmod = (string)Parametre[0],
                   no_libtaille = (string)Parametre[1],
                   code = (string)Parametre[2];
            var action = (norteRo.QueVeuxTu.TAction)Parametre[3];
            var qte = (int)Parametre[4];
            var pv = (decimal)Parametre[5];
            var pTag = Parametre[6];

            // A ticket holding 2000 displayed lines or more takes no further articles.
            if (_FenetreVente.ListDetvte.Items.Count >= 2000)
            {
                MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Le ticket est plein, impossible d'ajouter cet article (2000 articles max) !"), LoadPack.Translate("Ticket Plein!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Without an open debit there is no line list to add to, so the user is asked to open
            // a ticket first.
            if (_DebitEncours == null)
            {
                MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Impossible d'ajouter un article sur un ticket fermé. Veuillez ouvrir un ticket!"), LoadPack.Translate("Debit fermé!"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The two promotional prices are captured by the worker delegate and read later by the
            // completion delegate. They stay 0 unless the action has the Promo bit.
            decimal pvs_p, pvs_a;
            pvs_p = 0; pvs_a = 0;

            // BeginExecute at the end passes the article key, size key, code and action, which the
            // reader sees as ContextDatas 0 to 3.
            DesignProgress.Traitment traitement = new DesignProgress.Traitment();
            traitement.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                Reader.ContextData = Source.ContextData;
                Reader.RawTraitement += delegate(SQLDirectReader Reader2)
                {
                    object[] Datas = Reader2.ContextDatas;
                    TarificationArticle Article = null;
                    LCritmod Critmod = null;
                    // A known article key loads the pricing and the model from the database for
                    // the current store, country and sale date.
                    if ((string)Datas[0] != "%nil%")
                    {
                        Article = TarificationArticle.CreateOnArticle((string)Datas[0], (string)Datas[1], InfoVente.No_Magasin, InfoVente.Date_Vte, Reader2);
                        Critmod = LCritmod.CreateOnCritmod((string)Datas[0], InfoVente.No_Pays, InfoVente.Date_Vte, Reader2);
                        // The promotional prices are looked up only for actions with the Promo
                        // bit.
                        if ((action & norteRo.QueVeuxTu.TAction.Promo) == norteRo.QueVeuxTu.TAction.Promo)
                        {
                            pvs_p = Article.PVS_P(Reader2, false);
                            pvs_a = Article.PVS_A(Reader2, false);
                        }
                    }
                    else
                    {
                        // With "%nil%", empty objects are used, so the line is built without
                        // database data.
                        Article = new TarificationArticle();
                        Critmod = new LCritmod();
                    }
                    // The code and the action are passed through untouched. Index 3 is read back
                    // below as the norteRo.QueVeuxTu.TAction.
                    Reader2.ContextReturnData = new object[] { Article, Critmod, Datas[2], Datas[3] };
                };
                // The reader's result array of article, model, code and action becomes the
                // Traitment's return data.
                Reader.Execute(Source);
                Source.ContextReturnData = Reader.ContextReturnData;
            };
            traitement.TraitmentComplete +=
                delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        // Runs on completion and builds the new sale line. Nothing happens if the
                        // worker failed.
                        TDetVte LaDet = new TDetVte();
                        object[] Datas = Source.ContextReturnDatas;
                        // The action comes back from the worker rather than from the captured
                        // variable, and only this returned value drives the switch below.
                        norteRo.QueVeuxTu.TAction OpEnCours = (norteRo.QueVeuxTu.TAction)Datas[3];
                        TarificationArticle Article = (TarificationArticle)Datas[0];
                        LCritmod Critmod = (LCritmod)Datas[1];
                        LaDet.SetArticle(Article);
                        LaDet.SetCritmod(Critmod);
                        // The line of an article carries its model's sub-family (turnover per family).
                        if (Critmod.ReadOk()) LaDet.No_Sous_Famille = Critmod.Modele.No_Sous_Famille;
                        LaDet.No_LigVte = _DebitEncours.No_Interne;
                        // Taxes come from the model's tax group when the model was read, otherwise
                        // from the default tax of the sale.
                        GestionBase.ClassRead.LTaxes Taxes = null;
                        if (Critmod.ReadOk()) Taxes = Critmod.Modele.Groupe_Taxe.Taxes;
                        else Taxes = InfoVente.TaxeDefaut.Taxes;

                        // The tariff price is the default. If the article is on sale, its sale
                        // price and status replace the normal status.
                        LaDet.PV = Article.PVA;
                        LaDet.Statut = StatutVte.normal;
                        LaDet.Defectueux = false;

                        if (Article.StatutSolde != StatutVte.normal)
                        {
                            LaDet.PVS = Article.PVS;
                            LaDet.Statut = Article.StatutSolde;
                        }
                        LaDet.SetVendeur(InfoVente.Vendeur);
                        LaDet.QT_Vte = qte;
                        LaDet.TypeVente = TTypeVente.typ_NORMAL;
                        LaDet.Code = (string)Datas[2];
                        LaDet.No_LigVte = _DebitEncours.No_Interne;
                        LaDet.GroupeEdit = _DebitEncours.GroupeEdit;
                        LaDet.SetTaxes(Taxes);

                        // A non-negative price argument overrides the tariff and sets the line
                        // total. For example, pv 12.50 and qte 2 give PVT 25.00. A negative pv
                        // keeps the tariff price and sets no total here.
                        if (pv >= 0)
                        {
                            LaDet.PV = pv;
                            LaDet.PVT = pv * qte;
                        }
                        /* on affiche la ligne sélectionnée */
                        _FenetreVente.ListDetvte.SelectReference = LaDet;
                        // afficheTotal decides at the end whether the customer display shows the
                        // total or just the new line.
                        bool afficheTotal = false;

                        _FenetreVente.ListDetvte.ActiveFocus = false;
                        // The switch compares the exact action value, so a combination matches
                        // only its own case. Any other combination goes to default and keeps the
                        // quantity and status set above.
                        switch (OpEnCours)
                        {
                            // For promo and defect together, the article-level promo price is
                            // preferred over the other one when the line is not already on sale or
                            // promo. The line then becomes a returned, defective promo line with
                            // the discount column selected.
                            case (norteRo.QueVeuxTu.TAction.Promo | norteRo.QueVeuxTu.TAction.Defectueux):
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_a != 0) LaDet.PVS = pvs_a;
                                        else if (pvs_p != 0) LaDet.PVS = pvs_p;
                                    }
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.promo;
                                    LaDet.Defectueux = true;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            // A promo return uses the same price preference as above and sets
                            // quantity -1 with promo status.
                            case (norteRo.QueVeuxTu.TAction.Retour | norteRo.QueVeuxTu.TAction.Promo):
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_a != 0) LaDet.PVS = pvs_a;
                                        else if (pvs_p != 0) LaDet.PVS = pvs_p;
                                    }
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.promo;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            // A markdown return takes the sale price already set from the article
                            // and only changes quantity and status.
                            case (norteRo.QueVeuxTu.TAction.Retour | norteRo.QueVeuxTu.TAction.Solde):
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.solde;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            // A plain return or defect only flips the quantity to -1, whatever
                            // quantity was given.
                            case norteRo.QueVeuxTu.TAction.Retour:
                                {
                                    LaDet.QT_Vte = -1;
                                    break;
                                }
                            case norteRo.QueVeuxTu.TAction.Defectueux:
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.Defectueux = true;
                                    break;
                                }
                            // A plain promo prefers pvs_p over pvs_a, the reverse of the two
                            // return cases, and keeps the given quantity.
                            case norteRo.QueVeuxTu.TAction.Promo:
                                {
                                    if (!LaDet.IsSoldeOrPromo)
                                    {
                                        if (pvs_p != 0) LaDet.PVS = pvs_p;
                                        else if (pvs_a != 0) LaDet.PVS = pvs_a;
                                    }
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    LaDet.Statut = StatutVte.promo;
                                    break;
                                }
                            case norteRo.QueVeuxTu.TAction.Solde:
                                {
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    LaDet.Statut = StatutVte.solde;
                                    break;
                                }
                            // A markdown with a defect is a returned, defective markdown line with
                            // the discount column selected.
                            case (norteRo.QueVeuxTu.TAction.Solde | norteRo.QueVeuxTu.TAction.Defectueux):
                                {
                                    LaDet.QT_Vte = -1;
                                    LaDet.Statut = StatutVte.solde;
                                    LaDet.Defectueux = true;
                                    _FenetreVente.ListDetvte.ColSelect = _FenetreVente.RemSolde.PosIndex;
                                    _FenetreVente.ListDetvte.ActiveFocus = true;
                                    afficheTotal = true;
                                    break;
                                }
                            default:
                                break;
                        }

                        // Every defective line, from any of the cases above, shows the defect
                        // message before any card handling.
                        if (LaDet.Defectueux) Ventes.GestionVente.MessageDefectueux.Appel(LaDet, _FenetreVente.GetForm());

                        #region Traitement Carte Prepayée
                        string sNoMagasin = "";
                        string No_Carte = "";
                        string No_Membre = "";
                        string No_CP_Param = "";

                        // A search result carrying an amount sets a single line priced at the
                        // absolute amount, with the signed amount as total. For example, Montant
                        // -20 gives PV 20 and PVT -20.
                        if (pTag != null)
                            if (pTag is RechercheCodeMontant)
                            {
                                sNoMagasin = (pTag as RechercheCodeMontant).RCode;
                                LaDet.PV = Math.Abs((pTag as RechercheCodeMontant).Montant);
                                LaDet.QT_Vte = 1;
                                LaDet.PVT = (pTag as RechercheCodeMontant).Montant;
                                No_Carte = (pTag as RechercheCodeMontant).No_CP_Carte;
                                No_Membre = (pTag as RechercheCodeMontant).No_Membre;
                                No_CP_Param = (pTag as RechercheCodeMontant).No_CP_Param;
                            }
                            else if (pTag is GestionVteBis.Cartepaiement.RechercheCode)
                            {
                                sNoMagasin = (pTag as GestionVteBis.Cartepaiement.RechercheCode).RCode;
                                LaDet.QT_Vte = 1;
                                No_CP_Param = (pTag as GestionVteBis.Cartepaiement.RechercheCode).No_CP_Param;
                            }
                        // When the search gave no member, the member of the current sale is used
                        // if it was read.
                        if (No_Membre == "" && InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                            No_Membre = InfoVente.Membre.No_Interne;

                        bool wack = false;
                        torbeZo.OptionCP kc;

                        // When the prepaid-card check handles the line and wack stays false, an
                        // Alt+A keystroke is sent and the method returns, so the line is not
                        // added.
                        if (_CartePrePayee.Identif(LaDet, ref wack, out kc,
                            (Form)_FenetreVente.GetForm(), InfoVente.Date_Vte, No_Membre,
                            sNoMagasin, No_Carte, No_CP_Param, LaDet.PVT))
                        {
                            if (!wack)
                            {
                                SendKeys.Send("%a");
                                return;
                            }
                        }
                        #endregion

                        // The line is added to the debit before promotions and card bonuses are
                        // recomputed, since both work on the debit's lines.
                        _DebitEncours.DetVtes.Add(LaDet);
                        // A line with a zero price gets focus on its unit-price column so the
                        // price can be typed.
                        if (LaDet.PV == 0)
                        {
                            _FenetreVente.ControlRecherche.Focus();
                            _FenetreVente.ListDetvte.ActiveFocus = true;
                            _FenetreVente.ListDetvte.SelectReference = LaDet;
                            _FenetreVente.ListDetvte.ColSelect = this._FenetreVente.PVU.PosIndex;
                        }
                        _Promo.ValidePromo();
                        this._CalCulCarte();

                        AfficheDebit(_DebitEncours);

                        // Lines from promo or markdown cases show the total on the customer
                        // display, while the other lines show the line itself.
                        if (!afficheTotal)
                            _AddAfficheur(LaDet);
                        else
                            _AddTotal();
                    }
                };
            traitement.BeginExecute(_FenetreVente.GetForm(), no_critmod, no_libtaille, code, action);
        }

        public void AddSousFamille(string No_Sous_Famille) {
            var msgLogin = new MsgLogin();
            msgLogin.Caisse = InfoVente.Caisse;
            msgLogin.CodeMagasin = InfoVente.Code_Magasin;
            msgLogin.Date = InfoVente.Date_Vte;
            msgLogin.Nofication = true;
            // A sub-family sale needs the free-price right. The sub-family key is the only
            // trailing argument.
            if (VBVerrou.Autorisation(CSTRights.PRIX_DE_VENTE_LIBRE, CSTRights.PRIX_DE_VENTE_LIBRE_NO, _FenetreVente.GetForm(), msgLogin, _AddSousFamille, _CancelVente, No_Sous_Famille)) {
                /* Pin OK */
            } else {
                // When the check does not pass, a VCtrlHotSpot is created on the search box with
                // its own code.
                new AvForm.VCtrlHotSpot(_FenetreVente.ControlRecherche, 150995035);
            }
        }
        /// <summary>
        /// Loads the sub-family for the sale's country and date in the background and returns it
        /// through ContextReturnData.
        /// </summary>
        private void _AddSousFamille(params object[] Parametre) {
            var No_Sous_Famille = (string)Parametre[0];
            var Traitment = new Traitment();
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) {
                var Reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                Reader.ContextData = Source.ContextData;
                Reader.RawTraitement += delegate (SQLDirectReader Reader1) {
                    // The key arrives as element 0 of the context array passed to BeginExecute.
                    var Sous_Famille = VSous_Famille.CreateToSousFamille(((object[])Reader1.ContextDatas)[0] as string, InfoVente.No_Pays, InfoVente.Date_Vte, Reader1);
                    Reader1.ContextReturnData = Sous_Famille;
                };
                Reader.Execute(Source);
                Source.ContextReturnData = Reader.ContextReturnData;
            };
            // The loaded sub-family object reaches this completion handler through
            // Source.ContextReturnData.
            Traitment.TraitmentComplete += this.ch;
            Traitment.BeginExecute(_FenetreVente.GetForm(), No_Sous_Famille);
        }
        #endregion

    }
}
