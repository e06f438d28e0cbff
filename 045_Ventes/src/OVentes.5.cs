using System;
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
            // && binds tighter than ||, so this reads "no debit, or a debit with no lines, no
            // payments and no IsLigSupp". Only then is there nothing to cancel, and a new debit is
            // started unless the sale screen is being left.
            if (_DebitEncours == null || _DebitEncours.DetVtes.Count == 0 && _DebitEncours.ModRegs.Count == 0 && !_DebitEncours.IsLigSupp) {
                if (!Sortie) {
                    InitNewDebit();
                }
                return true;
            }

            // Outside correction mode, cancelling needs the user's confirmation and then a rights
            // check. In correction mode only the pending modification is dropped.
            if (!Correction) {
                if (MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Voulez-vous réellement annuler le débit?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                    bool valide = false;
                    // Payments already marked for deletion are skipped. Any remaining payment
                    // locked by a card terminal means it must also be reversed by hand on the
                    // terminal.
                    foreach (TModReg ModTrans in _DebitEncours.ModRegs) {
                        if(ModTrans.Quarantaine == TypeQuarantaine.Supprimer)
                            continue;
                        valide |= ModTrans.VerrouTPE;
                    }
                    if (valide)
                        MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Vous avez des modes de règlement qui ont été validé par un TPE. Vous devez les annuler manuellement sur l'appareil."), LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    var msgLogin = new MsgLogin();
                    msgLogin.Caisse = InfoVente.Caisse;
                    msgLogin.CodeMagasin = InfoVente.Code_Magasin;
                    msgLogin.Date = InfoVente.Date_Vte;
                    msgLogin.Nofication = true;

                    var actionSup = CSTRights.ANNULER_DEBIT_EN_ATTENTE;
                    var actionNo = CSTRights.ANNULER_DEBIT_EN_ATTENTE_NO;

                    // The actual cancellation runs later in ValideAt, or AnnulationAt if refused.
                    // The trailing Sortie and msgLogin arrive there as Parametre[0] and
                    // Parametre[1]. A true result ends here with false.
                    if (VBVerrou.Autorisation(actionSup, actionNo, _FenetreVente.GetForm(), msgLogin, ValideAt, AnnulationAt, Sortie, msgLogin)) {
                        return false;
                    }
                }

            }
            else {
                if (Modif() && !Validation) {
                    if (MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Voulez-vous réellement annuler votre modification de débit?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                        Validation = false;
                        return false;
                    }
                }

                Validation = false;
                return true;
            }

            // Reached when the user answers No or the rights check returns false. The caller then
            // treats the debit as not cancelled.
            return false;
        }


        /// <summary>
        /// Annule le debit ne spéparant les régles desquelles il s'agit.
        /// </summary>
        /// <param name="Parametre">[0] :  true sortie globale</param>
        private void ValideAt(params object[] Parametre) {
            // Parametre[0] is the Sortie flag and Parametre[1] the MsgLogin filled in by the
            // rights check. Its No_Profil is the profile recorded on the write.
            _AnnulationAttente((bool)Parametre[0], ((MsgLogin)Parametre[1]).No_Profil);
            if (((bool)Parametre[0]) || EnModif) {
                _DebitEncours = null;
                _Promo.SetDebit(_DebitEncours);
                // Ferme la fenetre
                _FenetreVente.GetForm().Close();
            }
        }

        /// <summary>
        /// Refused authorisation returns the screen to the selling phase.
        /// </summary>
        private void AnnulationAt(params object[] Parametre) {
            _PhaseDeVente = PhaseDeVente.Vente;
        }

        /// <summary>
        /// Annulation Attente
        /// </summary>
        /// <param name="Sortie">Le flag si on est sorti de la vente</param>
        private void _AnnulationAttente(bool Sortie, string No_Profil) {
            // A suspended debit already exists in the database, so every line and payment is
            // zeroed and marked for deletion. The debit is then rewritten as cancelled. A debit
            // never suspended is not rewritten; only a log entry is sent.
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
                _DebitEncours.No_Carte = "%nil%";
                var Traitment = new Traitment();
                Traitment.TraitmentProc += TraitmentAT_TraitmentProc;
                // The write works on a clone so the background thread never reads the live debit
                // the screen keeps using. The clone is flagged as no longer suspended.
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

                var debitWrite = (TLigVte)((TClassWrite)_DebitEncours).Clone();
                debitWrite.SetProfil(No_Profil);
                debitWrite.DebitEnAttente = false;
                debitWrite.Annulation = false;
                debitWrite.NoMAj = false;
                debitWrite.MAJ = OpMaj.Update;

                // The log content is built here, on the calling thread, before the background work
                // starts.
                var logAt = debitWrite.LogAt();
                Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { _log(logAt); };
                Traitment.BeginExecute(null);
            }

            // In modification mode the window closes instead of starting a new debit.
            if (EnModif) {
                _DebitEncours = null;
                _Promo.SetDebit(_DebitEncours);
                // Ferme la fenetre
                _FenetreVente.GetForm().Close();
            }
            else if (! Sortie)
                InitNewDebit();
        }

        private void TraitmentAT_TraitmentProc(Traitment Source, ProgressStats Stats) {
            TLigVte TLigVentes = (TLigVte)Source.ContextData;
            TLigVentes.OptionMaj.MajAuto = false;
            var Instructions = TLigVentes.InstructionWrite();

            // Any answer other than DataWrited is turned into an exception, so the Traitment
            // completes with an error.
            RepMessage resultat = LienSGBDM.SGBDM.SendToReplicateur(Source, Instructions, new[] { InfoVente.No_Magasin });
            if (resultat.AnswerCode != RepCommon.AnswerCode.DataWrited)
                throw new RepGestionBase.RepException(resultat);
        }
        #endregion

        #region Reglement
        public void SuppressionReglement() {
            // Locked so the list is not regenerated by another thread while the selected payment
            // is removed.
            lock (_FenetreVente.ListReglement) {
                if (_FenetreVente.ListReglement.SelectValide()) {
                    var modreg_a_suppr = (TModReg)_FenetreVente.ListReglement.ChampDeReference;

                    // Automatic discount payments are not removed by hand; they follow the card
                    // and sale rules.
                    if (modreg_a_suppr.Reglement.IsRemiseAuto)
                        return;
                    
                    _FenetreVente.ListReglement.AnnuleSaisie();
                    _FenetreVente.ListReglement.CaseEditActivate = false;

                    _DebitEncours.SuppressionReglement(modreg_a_suppr);

                    /* Si il y a des bonus à enlever, cela recalculera les montants d'autres modes de règlements */
                    _CalCulCarte();

                    // Removing the last row leaves Selected equal to the row count, so the
                    // selection steps back one. After the only row is removed it becomes -1.
                    if (_FenetreVente.ListReglement.Selected == _FenetreVente.ListReglement.Items.Count)
                        _FenetreVente.ListReglement.Selected -= 1;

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
        public void SuppressionDetVte() {
            // Same locking and selection rules as for payments.
            lock (_FenetreVente.ListDetvte) {
                if (_FenetreVente.ListDetvte.SelectValide()) {
                    _FenetreVente.ListDetvte.AnnuleSaisie();
                    _FenetreVente.ListDetvte.CaseEditActivate = false;

                    _DebitEncours.SuppressionDetVte((TDetVte)_FenetreVente.ListDetvte.ChampDeReference);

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
            // Totals are recalculated after the lock is released, and even when nothing was
            // selected.
            _ReCalculTotalDetvte();
        }
        #endregion

        #region Debit Attente
        /// <summary>
        /// The debit is suspended only after METTRE_DEBIT_EN_ATTENTE is granted; the work is done
        /// in ValideDebitEnAttente.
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

        private void _DebitEnAttente() {
            if (_DebitEncours != null) {
                // An empty debit is not suspended; a fresh debit simply replaces it.
                if (_DebitEncours.DetVtes.Count > 0 || _DebitEncours.ModRegs.Count > 0) {

                    // Card bonuses are removed and the card attached before cloning, so the
                    // suspended copy carries the card but not bonuses. Those bonuses are
                    // recalculated when the debit is resumed.
                    _DebitEncours.AnnuleBonnusCarte();
                    var Traitment = new Traitment();
                    Traitment.TraitmentProc += TraitmentFt_TraitmentProc;
                    Traitment.TraitmentComplete += this.TraitmentFt_TraitmentComplete_GraphicProc;

                    _DebitEncours.SetCarte(InfoVente.Carte);

                    var debitEncours = (TLigVte)_DebitEncours.Clone();
                    debitEncours.DebitEnAttente = true;
                    // ContextData is read by TraitmentFt_TraitmentProc as debit clone, gift
                    // dictionary, and cloned salesperson, in that order.
                    Traitment.ContextData = new object[] { debitEncours, new Dictionary<string, TLigVte.TInfoCadeaux>(), InfoVente.Vendeur.Clone() };
                    Traitment.BeginExecute(_FenetreVente.GetForm());
                    return;
                }
            }

            InitNewDebit();
        }
        #endregion

        #region RechercheDebit
        public void RechercherDebit() {
            // Focus is set back to the debit number field once the list closes.
            _FenetreVente.GetForm().FocusControl = _FenetreVente.ControlNDebit;

            var Debit = new ListeDebitAttente();
            Debit.ApresParentReactive += ListeDebitAttente_ApresParentReactive;
            Debit.No_EntVte = InfoVente.No_EntVte;
            Debit.ShowOwned(_FenetreVente.GetForm());

        }

        private void ListeDebitAttente_ApresParentReactive(object sender, EventArgs e) {
            ListeDebitAttente Liste = (ListeDebitAttente)sender;
            // An empty No_LigVte means the list was closed without choosing a debit.
            if (Liste.No_LigVte != "") {
                var Traitment = new Traitment();
                Traitment.ContextData = new object[] { Liste.No_LigVte, _FenetreVente.ControlNDebit};
                Traitment.TraitmentProc += Traitment_TraitmentProc_ListeDebitAttente_PressTabKey;
                Traitment.TraitmentComplete += Traitment_TraitmentComplete_ListeDebitAttente;
                Traitment.BeginExecute(_FenetreVente.GetForm());
            }
        }

        private void Traitment_TraitmentProc_ListeDebitAttente_PressTabKey(Traitment Source, ProgressStats Stats) {
            var Reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            Reader.ContextData = Source.ContextData;
            Reader.RawTraitement += readListeDebitAttente_PressTabKey_RawTraitement;
            Reader.Execute(Source);
            Source.ContextReturnData = Reader.ContextReturnData;
        }

        private void readListeDebitAttente_PressTabKey_RawTraitement(SQLDirectReader Reader) {
            // Index 0 of ContextData is the chosen debit number and index 1 the control to
            // refocus.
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
            // Events are wired before the debit is handed to the screen, so terminal alerts and
            // payment refreshes reach this window.
            Lieur(Debit);
            Reader.ContextReturnData = Debit;
        }

        private void Traitment_TraitmentComplete_ListeDebitAttente(Traitment Source, Exception Error, ref bool ExceptionHandled) {
            if (Error == null) {
                /* Reactiver la fenetre contenant l'autre liste */
                var forFocus = ((object[])Source.ContextData)[1];
                // The focus target is only used if it is a Control.
                if (forFocus is Control)
                    (forFocus as Control).Focus();

                _DebitEncours = (TLigVte)Source.ContextReturnData;
                _NouvelleCarte(_DebitEncours.Carte);
                InfoVente.Membre = _DebitEncours.Carte.Membre;
                AfficheDebit(_DebitEncours);

                // A suspended debit is resumed, which reactivates it. Any other debit is shown,
                // and the number field is reset to _MaxNDebit.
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
        /// Rounds up to the next whole unit: 12.30 gives 13, 12 stays 12, and -12.30 gives -12.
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
                // The close check runs only when the displayed total is zero, the search field is
                // empty and there is at least one line or payment.
                if ((_DebitEncours.DetVtes.Count != 0 || _DebitEncours.ModRegs.Count != 0) && _TotalDebit == 0 && _FenetreVente.ValeurRecherche.Trim().Length == 0 ) {
                    decimal Valeur = 0;
                    // Balance is the sum of live line prices minus live payments; lines and
                    // payments marked for deletion are ignored. Lines 30 + 20 with one payment of
                    // 50 give 0 and the sale can be closed.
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
                        // In modification mode the end-of-transaction code is not entered
                        // automatically.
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

        private void LigVte_EvModificationReglement(object sender, TLigVte.TEventArgsReglement e) {
            lock (_FenetreVente.ListReglement) {
                var Position = -1;
                var iffind = false;
                foreach (BListViewItem Item in _FenetreVente.ListReglement.Items) {
                    // Each row keeps its TModReg in the extra cell just past the visible columns.
                    // Position tracks the row index, because foreach gives no index.
                    var Reglement = (TModReg)Item.data[_FenetreVente.ListReglement.Columns.Count].donnee;
                    Position++;
                    if (Reglement == e.Reglement) {
                        _FenetreVente.ListReglement.Items[Position].data[_FenetreVente.Montant.Index].Decimal = e.Reglement.Rg;
                        _FenetreVente.ListReglement.Invalidate();

                        _ReCalculTotalReg(true);
                        iffind = true;
                    }
                }
                // If no row holds the changed payment, for example a balance line, the whole list
                // is regenerated.
                if (iffind == false) // Modifier du solde
                {
                    _FenetreVente.ListReglement.GeneListeNonThread();
                }
            }
        }

        private void LigVte_EvAddReglement(object sender, TLigVte.TEventArgsReglement e) {
            _FenetreVente.ListReglement.AddLigne(e.Reglement, false, 0);
        }
        #endregion

        #region Financier
        public static void VerifieEtCloture(Control Control, ParameCaisse ParameCaisse, Traitment.TraitmentCompleteEventHandler CompleteEventHandler) {
            var Traitment = new Traitment();
            var listdebitAttente = new List<InfoDebit>();
            long count = 0, controle = 0;

            // Every debit of the day is read in parallel; each reader builds a TLigVte from its
            // own row.
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) {
                var Reader = new SQLDirectReaderParallel(LienSGBDM.SGBDM.ListeConnexions);
                Reader.ContextData = Source;
                Reader.RawTraitement += delegate (SQLDirectReaderParallel Reader1) {
                    var LigVte = TLigVte.CreateOnLigVte(LoadPack.Translate("No Ligvte at Cours"),
                                                  string.Empty,
                                                    new TLigVte.TInfoEntete(ParameCaisse.DateHJourdhui,
                                     ParameCaisse.NoMagasin,
                                     ParameCaisse.Caisse,
                                     ParameCaisse.CodeMagasin,
                                     LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil
                                     ),
                                    new TLigVte.TOptionMaj(
                                                            ParamVente.OptionVente.MajAuto,
                                                            false,
                                                            CurrentUserConst.Params.Comportement.RbRemise,
                                                            CurrentUserConst.Params.Comportement.DateDActivation,
                                                            CurrentUserConst.Params.Comportement.TailleDecimal
                                                            ),
                                                            Reader1);
                    Reader1.ContextReturnData = LigVte;
                };
                Reader.Execute(Traitment, out ParalleleExec[] t, true);

                // The lock count is read before and after ControlTransfertDebitLock. A difference
                // means debits changed while the check ran, and closing is refused.
                count = LoadPack.CountLocker.CountDebitLock;
                LoadPack.CountLocker.ControlTransfertDebitLock();
                controle = LoadPack.CountLocker.CountDebitLock;
                foreach(ParalleleExec pe in t) {
                    // A debit blocks the close if it still has pending writes or is suspended.
                    // Liberated is true when its parallel task ended without an exit error.
                    if (pe.ListWrite.Count > 0 || ((TLigVte)pe.ContextReturnData).DebitEnAttente) {
                        listdebitAttente.Add(new InfoDebit(((TLigVte)pe.ContextReturnData).DebitEnAttente, (pe.Exit == null)));
                    }
                }
            };
            Traitment.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled) {
                if(count != controle) {
                    MessageBox.Show(LoadPack.Translate("Le nombre de débit en attente a changé au cours de la clôture. Veuillez relancer la saisi de comptage. Merci."), LoadPack.Translate("Attention"), MessageBoxButtons.OKCancel);
                    Error = new Exception();
                }
                else if (Error == null) {
                    // The caller's completion handler runs only when no blocking debit was found,
                    // so the register close goes ahead only then.
                    if (listdebitAttente.Count == 0) {
                        CompleteEventHandler.Invoke(Source, Error, ref ExceptionHandled);
                    }
                    else {
                        bool inter;
                        // inter is true when at least one blocking debit is a transaction debit
                        // rather than a suspended one.
                        if ((inter = listdebitAttente.Exists(e => e.DebitEnAttente == false)) == true)
                            MessageBox.Show(LoadPack.Translate("Certain débit restant sont en fait un debit d'une transaction."));
                        else
                            MessageBox.Show(LoadPack.Translate("Il reste des débits en attente à clôturer.\nVeuillez les clôturer avant de clôturer la caisse !"));

                        bool errorLockedDebit;
                        // Lock messages appear only when the last lock exit failed. The single &
                        // evaluates both operands, so errorLockedDebit is always assigned before
                        // the else reads it.
                        if (CountLocker.LastStateExitDebitLocker)
                            if ((inter & (errorLockedDebit = listdebitAttente.Exists(e => e.Liberated == false))) == true)
                                MessageBox.Show(LoadPack.Translate("Il existe au moins un débit qui peut pas être liberé car certain article pointé sont déjà utilisé par un autre débit. \n" +
                                                                   "Il faudrat couper ou suprimer ce débit."));
                            else if (errorLockedDebit == true)
                                MessageBox.Show(LoadPack.Translate("Il existe au moins un débit qui peut pas être liberé car il est au moins utilisé par un autre article"));
                    }
                }
            };
            Traitment.BeginExecute(Control.FindForm(), ParameCaisse);
        }

        /// <summary>
        /// Parametres holds the instructions, the control, the completion handler, the target store
        /// and the MsgLogin, in that order. BeginExecute forwards them in the same order.
        /// </summary>
        private static void _ApresValisationAnnulation(params object[] Parametres) {
            var Control = (Control)Parametres[1];
            var CompleteEventHandler = (Traitment.TraitmentCompleteEventHandler)Parametres[2];
            var Traitment = new Traitment();
            var msgLogin = (MsgLogin)Parametres[4];
            Traitment.TraitmentComplete += CompleteEventHandler;
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) {
                /* Insert debit write non trasmis */
                LienSGBDM.SGBDM.SendToReplicateurArray(Source, ((IInstructions[])Parametres[0]).ToInstructionsS(), new[] { Parametres[3] });

                /* Operation debit jour */
                if (msgLogin != null && ((IInstructions[])Parametres[0]).Length > 0) {
                    // The register is reopened only when there is a login and at least one
                    // instruction was sent.
                    CaisseFn.CloseOrOpenCaisse(Source, msgLogin, TCaisses.TypeOpCaisse.OuvertureCaisse);
                }
            };
            Traitment.BeginExecute(Control.FindForm(), Parametres[0], Control, CompleteEventHandler, Parametres[3], Parametres[4]);
        }

        public static void RemiseBanque(Control Control, ParameCaisse ParameCaisse, Traitment.TraitmentCompleteEventHandler CompleteEventHandler) {
            var Traitment = new Traitment();
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) { };
            // The caller's handler is invoked with or without an error, if one was given.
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
        public void AddArticle(string No_Critmod, string No_LibTaille, string Code, norteRo.QueVeuxTu.TAction Action, int Qte, decimal Pv, object Tag, int Stock, RepCommon.TypeQuarantaine Quarantaine) {
            var actionSup = CSTRights.PAS_D_ARTICLE_MAIS_ARTICLE_LIERER;
            var actionNo = CSTRights.PAS_D_ARTICLE_MAIS_ARTICLE_LIERER_NO;
            int FastCode = 0;
            // Only the first matching rule applies: unknown article, then deleted article, then no
            // stock. A null, empty or %nil% code counts as unknown.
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
                actionSup = CSTRights.STOCK_INSUFFISNT;
                actionNo = CSTRights.STOCK_INSUFFISNT_NO;
                FastCode = 150995038;
            }

            // A zero FastCode means no rule applied and the article is added without any rights
            // check.
            if (FastCode != 0) {
                var msgLogin = new MsgLogin();
                msgLogin.Caisse = InfoVente.Caisse;
                msgLogin.CodeMagasin = InfoVente.Code_Magasin;
                msgLogin.Date = InfoVente.Date_Vte;
                msgLogin.Nofication = true;
                // The trailing arguments must match the order _AddArticle unpacks them: code,
                // size, barcode, action, quantity, price, tag. Stock and Quarantaine are not
                // passed on.
                if (VBVerrou.Autorisation(actionSup, actionNo, _FenetreVente.GetForm(), msgLogin, _AddArticle,
                                          _CancelVente, No_Critmod, No_LibTaille, Code, Action, Qte, Pv, Tag
                    )) {
                    return;
                }
                // Reached when Autorisation returns false; the hotspot marks the search field with
                // the rule's code.
                new AvForm.VCtrlHotSpot(_FenetreVente.ControlRecherche, FastCode);
            }
            else
                _AddArticle(No_Critmod, No_LibTaille, Code, Action, Qte, Pv, Tag);
        }

        private void _AddArticle(params object[] Parametre) {
            string No_Critmod = (string)Parametre[0],
                   No_LibTaille = (string)Parametre[1],
                   Code = (string)Parametre[2];

            var action = (norteRo.QueVeuxTu.TAction)Parametre[3];
            var qte = (int)Parametre[4];
            var pv = (decimal)Parametre[5];
            var pTag = Parametre[6];

            decimal pvs_p = 0, pvs_a = 0;
            var Traitment = new Traitment();
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) {};

            Traitment.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled) {
            };
            Traitment.BeginExecute(_FenetreVente.GetForm(), No_Critmod, No_LibTaille, Code, action);
        }

        public void AddSousFamille(string No_Sous_Famille) {
            var msgLogin = new MsgLogin();
            msgLogin.Caisse = InfoVente.Caisse;
            msgLogin.CodeMagasin = InfoVente.Code_Magasin;
            msgLogin.Date = InfoVente.Date_Vte;
            msgLogin.Nofication = true;
            // Free-priced items always need PRIX_DE_VENTE_LIBRE; the sub-family is loaded in
            // _AddSousFamille once granted.
            if (VBVerrou.Autorisation(CSTRights.PRIX_DE_VENTE_LIBRE, CSTRights.PRIX_DE_VENTE_LIBRE_NO, _FenetreVente.GetForm(), msgLogin, _AddSousFamille, _CancelVente, No_Sous_Famille)) {
                /* Pin OK */
            } else {
                new AvForm.VCtrlHotSpot(_FenetreVente.ControlRecherche, 150995035);
            }
        }
        private void _AddSousFamille(params object[] Parametre) {
            var No_Sous_Famille = (string)Parametre[0];
            var Traitment = new Traitment();
            Traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats) {
                var Reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                Reader.ContextData = Source.ContextData;
                Reader.RawTraitement += delegate (SQLDirectReader Reader1) {
                    // The sub-family is read with the sale's country and date, so the price found
                    // is the one in force on the sale date.
                    var Sous_Famille = VSous_Famille.CreateToSousFamille(((object[])Reader1.ContextDatas)[0] as string, InfoVente.No_Pays, InfoVente.Date_Vte, Reader1);
                    Reader1.ContextReturnData = Sous_Famille;
                };
                Reader.Execute(Source);
                Source.ContextReturnData = Reader.ContextReturnData;
            };
            Traitment.TraitmentComplete += this.TraitmentSousFamille_TraitmentComplete;
            Traitment.BeginExecute(_FenetreVente.GetForm(), No_Sous_Famille);
        }
        #endregion

    }
}
