using System;
using logger;
using IOLicence;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Utilitaire.MessageLog;
using DesignProgress;
using System.Windows.Forms;
using GestionBase.ClassWrite;
using TemplateObjet;
using AvForm;
using TelleLio.Lieur;
using RepGestionSQL;
using LienSGBDM;
using LanveTo;
using GestionBase.ClassWrite.StuctureTable;
using RepGestionBase.Utilitaire;
using Listes;
using ParamVente = quaveZa.ParamVente;
using Parametre;

namespace Ventes
{
    public partial class OVentes : IOVentes
    {
        #region Evenements

        public void AddReglement(string No_Reglement, decimal Montant=0, decimal Pourcentage=0)
        {
            // Loads the payment method at the sale date, then applies it only if _AutoriseReglement
            // accepts it (the working version written as TraitementReglement in OVentes.AutreVersion.cs).
            TReglement Reglement = null;
            // Reglement is set by the reader callback and read only in TraitmentComplete, and only
            // when Error is null. On failure nothing is applied.
            Traitment Tr = new Traitment();
            Tr.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader Reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                Reader.RawTraitement += delegate(SQLDirectReader Reader2)
                {
                    Reglement = TReglement.CreateOnReglement(No_Reglement, InfoVente.Date_Vte, Reader2);
                };
                Reader.Execute(Source);
            };
            Tr.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    string Statut = "";
                    this._VerrouFT = false;
                    // _AutoriseReglement returns true only for behaviours under the Masking bits.
                    // Every other payment goes through a rights check and, if granted, is
                    // processed by _ValideAutoriseReglement. A false here therefore only returns
                    // focus to the search field.
                    if (!_AutoriseReglement(Reglement, ref Statut, Montant, Pourcentage))
                    {
                        _FenetreVente.ControlRecherche.Focus();
                    }
                    else _TraitementReglement(Reglement, Statut, Montant, Pourcentage);
                }
            };
            Tr.BeginExecute(_FenetreVente.GetForm());
        }
        #endregion

        #region Méthodes

        /// <summary>
        /// Returns true when the debit card line must be refused. Only active lines (Quarantaine
        /// Defaut) are counted, and the first two are kept. The accepted shapes are a debit card
        /// alone, or a debit card followed by a credit card in that order, and _ErreurFC can still
        /// refuse these. Any other shape shows ReglementInvalidePourCarteFidelite and refuses.
        /// </summary>
        private bool _MessageFc()
        {
            bool Retour;

            Retour = false;

            if(_DebitEncours.ModRegs.Count != 0)
            {

                Int32 NbReg;
                TModReg ModReg1;
                TModReg ModReg2;

                NbReg = 0;

                ModReg1 = null;
                ModReg2 = null;

                foreach (TModReg ModReg in _DebitEncours.ModRegs)
                {
                    if (ModReg.Quarantaine == TypeQuarantaine.Defaut)
                    {
                        if (NbReg == 0)
                        {
                            NbReg++;
                            ModReg1 = ModReg;
                        }
                        else if (NbReg == 1)
                        {

                            NbReg++;
                            ModReg2 = ModReg;
                        }
                        else
                        {
                            NbReg++;
                        }
                    }

                    
                }

                // ModReg1 is only dereferenced when NbReg is 1 or 2, so it is never null here.
                if (NbReg == 1 && (ModReg1.Reglement.ComportementReglement & ComportementReglement.MaskingDebitCredit) == ComportementReglement.CarteDeDebit)
                {
                    if (_ErreurFC())
                    {
                        Retour = true;
                    }
                }
                else if (NbReg == 2 && (ModReg1.Reglement.ComportementReglement & ComportementReglement.MaskingDebitCredit) == ComportementReglement.CarteDeDebit
                    && (ModReg2.Reglement.ComportementReglement & ComportementReglement.MaskingDebitCredit) == ComportementReglement.CarteDeCredit)
                {
                    if (_ErreurFC())
                    {
                        Retour = true;
                    }
                }
                else
                {
                    VCtrlHotSpot HotSpotReg = new VCtrlHotSpot((Control)_FenetreVente.ControlRecherche, IndexMessage.ReglementInvalidePourCarteFidelite);
                    // SendKeys.Send queues Alt+A to the active window without waiting for it to be
                    // processed.
                    SendKeys.Send("%a");
                    Retour = true;
                }
            }

            return Retour;
        }

        private bool _ErreurFC()
        {
            // && binds tighter than ||. The payment is refused when the debit has detail lines, or
            // when a card is present and read.
            if(_DebitEncours.DetVtes.Count != 0 || InfoVente.Carte != null && InfoVente.Carte.ReadOk())
            {
                VCtrlHotSpot HotSpotReg = new VCtrlHotSpot((Control)_FenetreVente.ControlRecherche, IndexMessage.ReglementInvalidePourCarteFidelite);
                SendKeys.Send("%a");

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// No_Profil carries the profile that authorised the payment, or the empty Statut when no
        /// check ran. The Masking bits select a whole flow; every other behaviour adds or reuses a
        /// payment line.
        /// </summary>
        private void _TraitementReglement(TReglement Reglement, string No_Profil, decimal Montant, decimal Pourcentage)
        {
            TModReg ModReg;
            ModReg = null;

            switch (Reglement.ComportementReglement & ComportementReglement.Masking)
            {
                case ComportementReglement.NumTicket:
                    if (_DebitEncours != null && !EnModif)
                    {
                        // Any missing link in Membre -> FamilleClient -> Adresses, or an empty
                        // postal code, counts as no postal code.
                        if (InfoVente.Membre == null || InfoVente.Membre.FamilleClient == null || InfoVente.Membre.FamilleClient.Adresses == null || InfoVente.Membre.FamilleClient.Adresses.Code_Postal == "")
                        {
                            // The postal code is asked only when localisation is on and the debit
                            // has no debit card line. Otherwise the debit is closed without one.
                            if (ParamVente.OptionVente.Localisation && _DebitEncours.ModRegs.RechercherReg(ComportementReglement.CarteDeDebit) == null)
                            {
                                SaisieCodePostal CP = new SaisieCodePostal();

                                if (ParamVente.OptionVente.ForceSaisieLocalisation)
                                    CP.activeSaisieForcee();

                                // Runs after the dialog closes, and the debit is closed only on
                                // OK. The return leaves this handler only; the outer method goes
                                // on to clear the search field as soon as ShowOwned returns.
                                CP.ApresParentReactive += (sender, e) =>
                                    {
                                        if (((Form)sender).DialogResult == DialogResult.OK)
                                        {
                                            _DebitEncours.CodePostal = ((SaisieCodePostal)sender).CP;

                                            if (FinDeDebit())
                                            {
                                                return;
                                            }
                                        }
                                    };

                                CP.ShowOwned(_FenetreVente.GetForm());

                            }
                            else
                            {
                                // When FinDeDebit returns true, the search field is left as it is.
                                if (FinDeDebit())
                                    return;
                            }
                        }
                        else
                        {
                            _DebitEncours.CodePostal = InfoVente.Membre.FamilleClient.Adresses.Code_Postal;
                            if (FinDeDebit())
                                return;
                        }

                    }
                    _FenetreVente.ControlRecherche.Text = "";
                    _FenetreVente.ControlRecherche.Focus();
                    break;
                case ComportementReglement.Fid:
                    this.ActionKey(Keys.F11);
                    break;
                case ComportementReglement.AcompteClient:
                    this.ActionKey(Keys.F9);
                    break;
                default:
                    // Identification payments reuse an existing line of the same Type_Reg. Credit
                    // card payments reuse the existing credit card line.
                    if ((Reglement.ComportementReglement & ComportementReglement.Identification) != 0)
                    {
                        ModReg = _DebitEncours.ModRegs.RechercherReg(Reglement.Type_Reg);
                    }
                    else
                        if ((Reglement.ComportementReglement & ComportementReglement.MaskingDebitCredit) == ComportementReglement.CarteDeCredit)
                        {
                            ModReg = _DebitEncours.ModRegs.RechercherReg(ComportementReglement.CarteDeCredit);
                            if (ModReg != null && ModReg.Quarantaine == TypeQuarantaine.Defaut)
                            {
                                if (Montant != 0)
                                    ModReg.Rg = Montant;
                                // The active line's amount is added back to _TotalDebit, so
                                // branches below that take Rg from _TotalDebit include it. A
                                // quarantined line found here is reused without this.
                                _TotalDebit += ModReg.Rg;
                            }
                        }
                    

                    if (ModReg == null)
                    {
                        if ((Reglement.ComportementReglement & ComportementReglement.Monnaie) != 0)
                        {
                            // Thrown before any line is added, so the debit is left unchanged; the
                            // display is refreshed first.
                            if (InfoVente.SDMonnaie == null)
                            {
                                _FenetreVente.ListReglement.ActiveFocus = true;
                                AfficheDebit(_DebitEncours);
                                throw new UEG_Exception(IndexMessage.AucuneMonnaie);
                            }
                        }

                        ModReg = new TModReg();
                        ModReg.SetReglement(Reglement);
                        // Links the new line to the current debit.
                        ModReg.No_LigVte = _DebitEncours.No_Interne;
                        _DebitEncours.ModRegs.Add(ModReg);
                    }
                    else
                    {
                        // A reused line is made active again.
                        ModReg.Quarantaine = TypeQuarantaine.Defaut;
                    }

                    ModReg.No_Profil = No_Profil;
                    _VerrouFT = false;

                    _FenetreVente.ListReglement.ActiveFocus = false;
                    _FenetreVente.ListReglement.SelectReference = ModReg;
                    // A preset amount wins over a percentage. Both are applied without opening the
                    // editor, and both leave _VerrouFT false.
                    if (Montant != 0)
                    {
                        ModReg.Rg = Montant;
                        AfficheDebit(_DebitEncours);
                        _FenetreVente.ControlRecherche.Text = "";
                        _FenetreVente.ControlRecherche.Focus();
                    }
                    else
                        if (Pourcentage != 0)
                        {
                            // Pourcentage is in percent, and the result is rounded to hundredths.
                            // Math.Round on decimal rounds halves to even: TotalDetVte 123.45 at
                            // 10 gives 1234.5, which rounds to 1234, so Rg = 12.34.
                            ModReg.Rg = Math.Round(TotalDetVte * Pourcentage) / 100;
                            AfficheDebit(_DebitEncours);
                            _FenetreVente.ControlRecherche.Text = "";
                            _FenetreVente.ControlRecherche.Focus();
                        }
                        else
                        {
                            // From here _VerrouFT stays true on every branch where the amount is
                            // to be typed in.
                            _VerrouFT = true;

                            switch (Reglement.ComportementReglement & ComportementReglement.MaskingDebitCredit)
                            {
                                // A bank card line is only selected and shown; the editor is not
                                // opened.
                                case ComportementReglement.CarteBleu:
                                    _FenetreVente.ControlRecherche.Focus();
                                    _FenetreVente.ListReglement.SelectReference = ModReg;

                                    _FenetreVente.ListReglement.ActiveFocus = false;
                                    AfficheDebit(_DebitEncours);
                                    return;
                                case ComportementReglement.CarteDeDebit:
                                    _FenetreVente.ListReglement.ColSelect = _FenetreVente.DonneeReg.PosIndex;
                                    // If the debit card is refused, the line just added or
                                    // reactivated is removed and the editor is not opened.
                                    if (_MessageFc())
                                    {
                                        _DebitEncours.SuppressionReglement(ModReg);
                                        return;
                                    }
                                    break;
                                default:
                                    // The flags may combine, so the order of these tests decides
                                    // the outcome: SaisieNumero, Devise, Monnaie, Solde, Fidelite,
                                    // Positif, Negatif, then the full total.
                                    if ((Reglement.ComportementReglement & ComportementReglement.SaisieNumero) == ComportementReglement.SaisieNumero)
                                    {
                                        if ((Reglement.ComportementReglement & ComportementReglement.GestionCarte) == ComportementReglement.GestionCarte)
                                        {
                                            _FenetreVente.ControlRecherche.Focus();
                                        }
                                        else
                                        {
                                            _FenetreVente.ListReglement.ColSelect = _FenetreVente.DonneeReg.PosIndex;
                                        }
                                    }
                                    else
                                    if ((Reglement.ComportementReglement & ComportementReglement.Devise) != 0)
                                    {
                                        // ValeurDevise holds the total converted to the payment's
                                        // currency using the user's decimal count. Rg keeps the
                                        // total in the sale currency, and DeviseSup changes only
                                        // the converted value.
                                        ModReg.ValeurDevise = ModReg.Reglement.Monnaies.ToConvert(_TotalDebit, InfoVente.Monnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                                        ModReg.Rg = _TotalDebit;

                                        if (ParamVente.OptionVente.DeviseSup)
                                        {
                                            ModReg.ValeurDevise = _DeviceSup(ModReg.ValeurDevise);
                                        }
                    
                                        _FenetreVente.ListReglement.ColSelect = _FenetreVente.DonneeReg.PosIndex;
                                    }
                                    else
                                        if ((Reglement.ComportementReglement & ComportementReglement.Monnaie) != 0)
                                        {
                                            // Only the converted value is set here; Rg is left as
                                            // it was.
                                            ModReg.ValeurDevise = InfoVente.SDMonnaie.ToConvert(_TotalDebit, InfoVente.Monnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                                            _FenetreVente.ListReglement.ColSelect = _FenetreVente.DonneeReg.PosIndex;
                                        }
                                        else
                                            if ((Reglement.ComportementReglement & ComportementReglement.Solde) != 0)
                                            {
                                                ModReg.Rg = _TotalDebit;
                                                _FenetreVente.ListReglement.ColSelect = _FenetreVente.DonneeReg.PosIndex;
                                            }
                                            else
                                            
                                                if ((Reglement.ComportementReglement & ComportementReglement.MaskingDebitCredit) == ComportementReglement.Fidelite)
                                                {
                                                    ModReg.Rg = 0;
                                                    _FenetreVente.ListReglement.ColSelect = _FenetreVente.DonneeReg.PosIndex;
                                                }
                                                else
                                                    if ((Reglement.ComportementReglement & ComportementReglement.Positif) != 0)
                                                    {
                                                        // A Positif payment proposes the total only when it
                                                        // is not negative; for example, a total of -15
                                                        // proposes 0. Negatif below is the mirror of this.
                                                        if (_TotalDebit >= 0)
                                                        {
                                                            ModReg.Rg = _TotalDebit;
                                                        }
                                                        else
                                                        {
                                                            ModReg.Rg = 0;
                                                        }
                                                        // Branches that propose an amount select the Montant
                                                        // column; the others select the DonneeReg column.
                                                        _FenetreVente.ListReglement.ColSelect = _FenetreVente.Montant.PosIndex;
                                                    }
                                                    else
                                                        if ((Reglement.ComportementReglement & ComportementReglement.Negatif) != 0)
                                                        {
                                                            if (_TotalDebit <= 0)
                                                                {
                                                                    ModReg.Rg = _TotalDebit;
                                                                }
                                                                else
                                                                {
                                                                    ModReg.Rg = 0;
                                                                }
                                                            _FenetreVente.ListReglement.ColSelect = _FenetreVente.Montant.PosIndex;
                                                        }
                                                        else
                                                        {
                                                            ModReg.Rg = _TotalDebit;
                                                            _FenetreVente.ListReglement.ColSelect = _FenetreVente.Montant.PosIndex;
                                                        }
                                    break;
                            }
                            // The debit is redrawn first so the list shows the line before its
                            // first cell is opened for editing.
                            AfficheDebit(_DebitEncours); 
                            SendKeys.Send("%r");
                            _FenetreVente.ListReglement.EditPremiereCase();
                        }
                    break;
            }
        }

        private void _ControleSoldeFT(Boolean ControleSolde, Traitment TraitmentFt, TLigVte LigVte)
        {         
            // With ControleSolde set, partial payment needs the VersementPartiel rights. Once they
            // are granted, the profile is stamped on the details and the refund check follows.
            // Without ControleSolde, the refund check runs directly.
            if (ControleSolde)
            {
                //Controle Accès hors session mais sans limite horaire.
                MsgLogin Login = new MsgLogin();
                Login.Caisse = InfoVente.Caisse;
                Login.CodeMagasin = InfoVente.Code_Magasin;
                Login.Date = InfoVente.Date_Vte;
                Login.Nofication = true;

                CSTRights VerrouConnexion = CSTRights.VersementPartiel_Consult;
                CSTRights VerrouCaisse = CSTRights.VersementPartiel_Change;

                // The trailing arguments reach the callbacks as Parametre in this order:
                // TraitmentFt [0], Login [1], LigVte [2]. _ValideControleSoldeFT casts by these
                // indexes.
                if (VBVerrou.Autorisation(VerrouConnexion, VerrouCaisse, _FenetreVente.GetForm(), Login, new TemplateDelegateP<object>(_ValideControleSoldeFT), new TemplateDelegateP<object>(_CancelVente), TraitmentFt, Login, LigVte))
                {
                    
                }
                else
                {
                    VCtrlHotSpot HotSpotReg = new VCtrlHotSpot((Control)_FenetreVente.ControlRecherche, IndexMessage.CtrlVersementPartiel);
                }
            }
            else
            {
                _ControleRemboursement(LigVte, TraitmentFt);
            }
        }

        /// <summary>
        /// Méthode de retour vers la validation des droits de versement partiell
        /// </summary>
        /// <param name="Parametre"></param>
        private void _ValideControleSoldeFT(params object[] Parametre)
        {
            TLigVte LigVte = (TLigVte)Parametre[2];
            MsgLogin Login = (MsgLogin)Parametre[1];
            foreach (TDetVte DetVte in LigVte.DetVtes)
            {
                // Every detail line records the profile that granted the partial payment.
                DetVte.No_Profil = Login.No_Profil;
            }
            _ControleRemboursement(LigVte, (Traitment)Parametre[0]);
        }

        private void _VerrouSaisie(bool Actif)
        {
            // Actif disables all four input controls, and _Verrou mirrors that state.
            _FenetreVente.ControlRecherche.Enabled = !Actif;
            _FenetreVente.ControlNote.Enabled = !Actif;
            _FenetreVente.ListDetvte.Enabled = !Actif;
            _FenetreVente.ListReglement.Enabled = !Actif;
            _Verrou = Actif;
        }

        /// <summary>
        /// Contrôle si la vente le montant du reglement est supérieur au TotalTTC de la vente.
        /// </summary>
        /// <param name="LigVte"></param>
        private void _ControleRemboursement(TLigVte LigVte, Traitment TraitmentFt)
        {
            bool ControleRemboursement = false;

            // A check is needed when an active line from RechercherRegMoins exists and either no
            // active RechercherRegPlus line exists or its Rg is smaller. For example, Rg 20
            // against 50 needs the check; 50 against 20 does not.
            TModReg ModReg = LigVte.ModRegs.RechercherRegMoins(ComportementReglement.CarteDeCredit);

            if(ModReg != null && ModReg.Quarantaine == TypeQuarantaine.Defaut)
            {
                TModReg ModRegPlus = LigVte.ModRegs.RechercherRegPlus(ComportementReglement.CarteDeCredit);

                if (ModRegPlus != null && ModRegPlus.Quarantaine == TypeQuarantaine.Defaut)
                {
                    if (ModRegPlus.Rg < ModReg.Rg)
                        ControleRemboursement = true;
                
                
                }
                else
                    ControleRemboursement = true;

            }

            if (ControleRemboursement)
            {
                //Controle Accès hors session mais sans limite horaire.
                MsgLogin Login = new MsgLogin();
                Login.Caisse = InfoVente.Caisse;
                Login.CodeMagasin = InfoVente.Code_Magasin;
                Login.Date = InfoVente.Date_Vte;
                Login.Nofication = true;

                CSTRights VerrouConnexion = CSTRights.RembEsp_Consul;
                CSTRights VerrouCaisse = CSTRights.RembEsp_NonChange;

                // ModReg is non-null here, since the check is only set when it was found. The
                // callbacks get TraitmentFt [0], Login [1] and ModReg [2].
                if (VBVerrou.Autorisation(VerrouConnexion, VerrouCaisse, _FenetreVente.GetForm(), Login, new TemplateDelegateP<object>(_ValideRemboursement), new TemplateDelegateP<object>(_CancelVente), TraitmentFt, Login, ModReg))
                {

                }
                else
                {
                    VCtrlHotSpot HotSpotReg = new VCtrlHotSpot((Control)_FenetreVente.ControlRecherche, IndexMessage.CtrlRemboursementCarte);
                }
            }
            else
            {
                //Débiter le client.
                TraitmentFt.BeginExecute(_FenetreVente.GetForm());
            }
        }


        private void _CancelVente(params object[] Parametre)
        {
            _VerrouSaisie(false);
            // Setting " " and then "" makes the text change even when the field was already empty,
            // so TextChanged is still raised.
            _FenetreVente.ControlRecherche.Text = " ";
            _FenetreVente.ControlRecherche.Text = "";
            _FenetreVente.ControlRecherche.Focus();
            _Validation = false;
        }

        /// <summary>
        /// Méthode de retour vers la validation des droits de remboursement carte.
        /// </summary>
        /// <param name="Parametre"></param>
        private void _ValideRemboursement(params object[] Parametre)
        {
            MsgLogin Login = (MsgLogin)Parametre[1];
            TModReg ModReg = (TModReg)Parametre[2];
            // The authorising profile is stored on the refund line before the debit processing
            // starts.
            ModReg.No_Profil = Login.No_Profil;

            Traitment TraitmentFt = (Traitment)Parametre[0];
            
            TraitmentFt.BeginExecute(_FenetreVente.GetForm());
                
        }

        /// <summary>
        /// regle tous les reglements avec montants nuls pour débit en fin de vente
        /// </summary>
        /// <returns></returns>
        private bool _AutoriseReglement(TReglement Reglement, ref string No_Profil, decimal Montant, decimal Pourcentage)
        {
            // Payments under the Masking bits need no rights check and return true. All others
            // always return false, and a granted check carries on in _ValideAutoriseReglement.
            if ((Reglement.ComportementReglement & ComportementReglement.Masking) != 0)
            {
                return true;
            }
            else
            {
                //Controle Accès hors session mais sans limite horaire.
                MsgLogin Login = new MsgLogin();
                Login.Caisse = InfoVente.Caisse;
                Login.CodeMagasin = InfoVente.Code_Magasin;
                Login.Date = InfoVente.Date_Vte;
                Login.Nofication = true;

                CSTRights Droit;
                CSTRights Question;

                _DroitReglement(Reglement.ComportementReglement, out Droit, out Question);

                // The callbacks get Reglement [0], Login [1], No_Profil [2], Montant [3] and
                // Pourcentage [4]. _ValideAutoriseReglement reads 0, 1, 3 and 4 and takes the
                // profile from Login.
                if (VBVerrou.Autorisation(Droit, Question, _FenetreVente.GetForm(), Login, new TemplateDelegateP<object>(_ValideAutoriseReglement), Reglement, Login, No_Profil, Montant, Pourcentage))
                {
                    No_Profil = Login.No_Profil;
                }
                return false;
            }
        }

        private void _ValideAutoriseReglement(params object[] Parametre)
        {
            MsgLogin Login = (MsgLogin)Parametre[1];
            decimal Montant = (decimal)Parametre[3];
            decimal Pourcentage = (decimal)Parametre[4];
            this._TraitementReglement((TReglement)Parametre[0], Login.No_Profil, Montant, Pourcentage);
        }

        /// <summary>
        /// Returns true only when no rights check is needed. Otherwise it returns false, and the
        /// new price is applied by _ValidePVU once the check is granted.
        /// </summary>
        private bool _AutoriseModifPVU(TDetVte Detvte, decimal PVU)
        {
            //Controle PVU nul
            if ((Detvte.PV == 0) || !Detvte.Critmod.ReadOk())
            {
                return true;
            }
            else
            {
                //Controle Accès hors session mais sans limite horaire.
                MsgLogin Login = new MsgLogin();
                Login.Caisse = InfoVente.Caisse;
                Login.CodeMagasin = InfoVente.Code_Magasin;
                Login.Date = InfoVente.Date_Vte;
                Login.Nofication = true;

                CSTRights VerrouConnexion = CSTRights.PvDepositaire_Consult;
                CSTRights VerrouCaisse = CSTRights.PvDepositaire_Change;

                // The callbacks get Detvte [0], PVU [1] and Login [2].
                if (VBVerrou.Autorisation(VerrouConnexion, VerrouCaisse, _FenetreVente.GetForm(), Login, new TemplateDelegateP<object>(_ValidePVU), new TemplateDelegateP<object>(_CancelPVU), Detvte, PVU, Login))
                {

                }
                return false;
                
            }
        }

        private void _ValidePVU(params object[] Parametre)
        {
            TDetVte Detvte = ((TDetVte)Parametre[0]);

            // The price is stored as an absolute value: -12.5 becomes 12.5, and with QT_Vte 3,
            // ChangePVT receives 37.5.
            decimal Pvu = Math.Abs((decimal)Parametre[1]);
            Detvte.PV = Pvu;
            ChangePVT(Detvte, Detvte.PV * Detvte.QT_Vte);
            // Writes into the currently selected grid row, which must still be the row of Detvte.
            _FenetreVente.ListDetvte.Items[_FenetreVente.ListDetvte.Selected].data[(Int32)_FenetreVente.PVU.Index].donnee = Pvu;
            _FenetreVente.ListDetvte.Items[_FenetreVente.ListDetvte.Selected].data[(Int32)_FenetreVente.PVT.Index].donnee = Detvte.PVT;
            _FenetreVente.ListDetvte.Items[_FenetreVente.ListDetvte.Selected].data[(Int32)_FenetreVente.PVTHS.Index].donnee = Pvu * Detvte.QT_Vte;
            _FenetreVente.ListDetvte.Items[_FenetreVente.ListDetvte.Selected].data[(Int32)10].donnee = Detvte.PVTTC_Theo;
            // Totals are recomputed after the row is updated, and the grid is then repainted.
            _ReCalculTotalDetvte();
            _FenetreVente.ListDetvte.Invalidate();
        }

        private void _CancelPVU(params object[] Parametre)
        {
            _FenetreVente.ListDetvte.Invalidate();
        }

        private void _DroitReglement(ComportementReglement ComportementReglement, out CSTRights DroitRc, out CSTRights QuestionRc)
        {
            // Behaviours that match no case keep RRC_Consult for both rights.
            DroitRc = CSTRights.RRC_Consult; ;
            QuestionRc = CSTRights.RRC_Consult;

            // The Monnaie flag is tested first, so a Monnaie behaviour never reaches the cases
            // below, even when its MaskingDebitCredit value matches one of them.
            if ((ComportementReglement & ComportementReglement.Monnaie) == ComportementReglement.Monnaie)
            {
                switch (ComportementReglement & ComportementReglement.MaskingDebitCredit)
                {
                    case ComportementReglement.RenduMonnaie:

                        DroitRc = CSTRights.Monnaie_Rendu_Consult;
                        QuestionRc = CSTRights.Monnaie_Rendu_SetValue;

                        break;
                    case ComportementReglement.SousMonnaie:
                        
                        if ((ComportementReglement & ComportementReglement.Solde) == ComportementReglement.Solde)
                        {
                            DroitRc = CSTRights.Change_Monnaie_Consult;
                            QuestionRc = CSTRights.Change_Monnaie_SetValue;
                        }
                        else
                        {
                            DroitRc = CSTRights.Versement_Monnaie_Consult;
                            QuestionRc = CSTRights.Versement_Monnaie_SetValue;
                        }
                        break;
                    default:
                        DroitRc = CSTRights.RRC_Monnaie_Consult;
                        QuestionRc = CSTRights.RRC_Monnaie_SetValue;
                        break;
                    
                }
            }
            else
            {
                switch (ComportementReglement & ComportementReglement.MaskingDebitCredit)
                {
                    case ComportementReglement.CarteBanqueInterne:

                        DroitRc = CSTRights.CBI_Consult;
                        QuestionRc = CSTRights.CBI_SetValue;

                        break;
                    case ComportementReglement.Fidelite:

                        DroitRc = CSTRights.CartPriv_Consult;
                        QuestionRc = CSTRights.CartPriv_SetValue;

                        break;
                    case ComportementReglement.CarteDeCredit:

                        DroitRc = CSTRights.Reglement_CarteCredit_Consult;
                        QuestionRc = CSTRights.Reglement_CarteCredit_SetValue;

                        break;
                    case ComportementReglement.Acompte:

                        // With the Positif flag set the first pair applies, otherwise the second.
                        // The same rule holds for the cases below that test Positif.
                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.CtrlPaiementPartiel_Consult;
                            QuestionRc = CSTRights.CtrlPaiementPartiel_SetValue;
                        }
                        else
                        {
                            DroitRc = CSTRights.RRD_Consult;
                            QuestionRc = CSTRights.RRD_Change;
                        }

                        break;
                    case ComportementReglement.Releve:

                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.RRC_Releve_Consul;
                            QuestionRc = CSTRights.RRC_Releve_Change;
                        }
                        else
                        {
                            DroitRc = CSTRights.Rendu_Releve_Consult;
                            QuestionRc = CSTRights.Rendu_Releve_Change;
                        }

                        break;
                    case ComportementReglement.RenduMonnaie:

                        DroitRc = CSTRights.Rend_Esp_Consult;
                        QuestionRc = CSTRights.Rend_Esp_Change;

                        break;
                    case ComportementReglement.CarteBleu:

                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.RCV_Consult;
                            QuestionRc = CSTRights.RCV_Modif;
                        }
                        else
                        {
                            DroitRc = CSTRights.Rendu_RCV_Consult;
                            QuestionRc = CSTRights.Rendu_RCV_Modif;
                        }

                        break;
                    case ComportementReglement.SousMonnaie:
                        if ((ComportementReglement & ComportementReglement.Solde) == ComportementReglement.Solde)
                        {
                            DroitRc = CSTRights.Rendu_Cheque_Consult;
                            QuestionRc = CSTRights.Rendu_Cheque_SetValue;
                        }
                        else
                        {
                            DroitRc = CSTRights.R_Regle_Cheque_Consult;
                            QuestionRc = CSTRights.R_Regle_Cheque_Modif;
                        }

                        break;
                    case ComportementReglement.CarteDeDebit:

                        DroitRc = CSTRights.Reglement_CarteDebit_Consult;
                        QuestionRc = CSTRights.Reglement_CarteDebit_SetValue;

                        break;
                    // case ComportementReglement.Fid (RRC_Fid_Consult / RRC_Fid_End): Fid is the same value as Fidelite above, so this case is never reached.
                    case ComportementReglement.AcompteClient:

                        DroitRc = CSTRights.Forfait_Consult;
                        QuestionRc = CSTRights.Forfait_Modif;

                        break;
                    case ComportementReglement.Avoir:

                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.AvoirConsult;
                            QuestionRc = CSTRights.AvoirChange;
                        }
                        else
                        {
                            DroitRc = CSTRights.RRA_Consult;
                            QuestionRc = CSTRights.RRA_Modif;
                        }
                        
                        break;
                    case ComportementReglement.Residence:

                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.Residence_Consult;
                            QuestionRc = CSTRights.Residence_Modif;
                        }
                        else
                        {
                            DroitRc = CSTRights.Rendu_Residence_Consult;
                            QuestionRc = CSTRights.Rendu_Residence_Modif;
                        }

                        break;
                    case ComportementReglement.Cerfa:

                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.RegleCerfaConsult;
                            QuestionRc = CSTRights.RegleCerfaModif;
                        }
                        else
                        {
                            DroitRc = CSTRights.RenduCerfaConsult;
                            QuestionRc = CSTRights.RenduCerfaModif;
                        }

                        break;
                    case ComportementReglement.TicketRestaurant:

                        if ((ComportementReglement & ComportementReglement.Positif) == ComportementReglement.Positif)
                        {
                            DroitRc = CSTRights.RRT_Consult;
                            QuestionRc = CSTRights.RRT_Change;
                        }
                        else
                        {
                            DroitRc = CSTRights.Rendu_RRT_Consult;
                            QuestionRc = CSTRights.Rendu_RRT_Change;
                        }

                        break;
                    default:
                        // SaisieNumero is tested before Devise, so a behaviour with both gets the
                        // identification rights.
                        if ((ComportementReglement & ComportementReglement.SaisieNumero) == ComportementReglement.SaisieNumero)
                        {
                            if ((ComportementReglement & ComportementReglement.GestionCarte) == ComportementReglement.GestionCarte)
                            {
                                DroitRc = CSTRights.Infini;
                                QuestionRc = CSTRights.Infini;
                            }
                            else
                            {
                                DroitRc = CSTRights.Reglement_Identification_Consult;
                                QuestionRc = CSTRights.Reglement_Identification_Modif;
                            }
                        }
                        else
                            if ((ComportementReglement & ComportementReglement.Devise) == ComportementReglement.Devise)
                            {
                                DroitRc = CSTRights.Devise_Consult;
                                QuestionRc = CSTRights.Devise_Modif;
                            }
                            else
                            {
                                DroitRc = CSTRights.RRR_Consult;
                                QuestionRc = CSTRights.RRR_Change;
                            }
                        break;
                }


                
            }


        }


        public void AddBon(string No_Bon)
        {
            Traitment Tr = new Traitment();

            // No_Bon and the sale date go in as context data and come back as ContextDatas[0] and
            // [1]. The argument order in BeginExecute must match these casts.
            Tr.TraitmentProc += (Source, Stats) =>
                {
                    SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                    // Copied so that the reader callback sees the voucher number and date.
                    Reader.ContextData = Source.ContextData;
                    Reader.RawTraitement += (Reader2) =>
                    {
                        TBon Bon = GestionBase.ClassWrite.TBon.CreateOnBon((string)Reader2.ContextDatas[0], Reader2);
                        ComportementReglement ModeReg = ComportementReglement.Aucun;
                        // A Type_Bon not listed here leaves ModeReg as Aucun.
                        switch (Bon.Type_Bon)
                        {
                            case TType_Bon.Residence:
                                ModeReg = ComportementReglement.Residence;
                                break;
                            case TType_Bon.Avoir:
                                ModeReg = ComportementReglement.Avoir;
                                break;
                            case TType_Bon.Acompte:
                                ModeReg = ComportementReglement.Acompte;
                                break;
                            case TType_Bon.Cerfa:
                                ModeReg = ComportementReglement.Cerfa;
                                break;
                            case TType_Bon.TR:
                                ModeReg = ComportementReglement.TicketRestaurant;
                                break;
                        }


                        // The voucher always yields a Positif payment type, read at the sale date.
                        TReglement Reg = TReglement.CreateOnCR(ModeReg, ComportementReglement.Positif, (DateTime)Reader2.ContextDatas[1], Reader2);
                        // The completion handler receives Bon at [0] and Reg at [1].
                        Reader2.ContextReturnData = new object[] { Bon, Reg };
                    };
                    Reader.Execute(Source);
                    // Copied back so that cl receives the reader's result.
                    Source.ContextReturnData = Reader.ContextReturnData;
                };

            // The voucher and its payment type are applied by cl (OVentes.Chargement): checks, then the payment line.
            Tr.TraitmentComplete += cl;

            Tr.BeginExecute(_FenetreVente.GetForm(), No_Bon, InfoVente.Date_Vte);

        }

        //Controle si le bon a déjà été saisie dans la vente.
        private bool _BonDejaSaisie(TBon bon)
        {
            bool Retour= false;
            foreach (TModReg mod in _DebitEncours.ModRegs)
            {
                // Only lines in Version5 quarantine are ignored; lines in any other quarantine
                // still count as already entered.
                if (mod.Quarantaine == TypeQuarantaine.Version5)
                    continue;
                if (mod.BonRetour.ReadOk())
                {
                    // Vouchers are matched by code only, and the first match stops the search.
                    if (mod.BonRetour.Code.Code == bon.Code.Code)
                    {
                        Retour = true;
                        break;
                    }
                }
            }
            return Retour;
        }

        #endregion
    }
}
