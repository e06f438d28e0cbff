/*
 * Handles the changes made during a sale: accepting a voucher as payment, adding a prepaid-card
 * payment, and switching the salesperson, customer family, member or card. Each load runs in a
 * DesignProgress.Traitment that executes an SQLDirectReader in the background. The key travels in
 * ContextData, the result comes back in ContextReturnData, and the completion handler applies it
 * to InfoVente only when no error was raised. Payment additions append a TModReg to _DebitEncours,
 * refresh the display and propose FinTransaction once the balance reaches zero. Changing the card
 * resets the card-dependent values of the debit's lines and recomputes InfoVente.MinPoint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using AvForm;
using AvTextBox;
using Browse;
using logger;
using quaveZa;
using Filters;
using Port;
using GestionBase;
using GestionBase.ClassWrite;
using GestionBase.ClassWrite.StuctureTable;
using LanveTo;
using Listes;
using TelleLio;
using DesignProgress;
using RepCommon;
using IOLicence;
using VReport;
using RepGestionBase;
using RepGestionBase.Utilitaire;
using sydaZo;
using torbeZo;
using TemplateObjet;


using GestionVteBis;
using GestionVteBis.Cartepaiement;
using norteRo.QueVeuxTu;
using RepGestionSQL;
using LienSGBDM;
using TelleLio.Lieur;

namespace Ventes
{
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
        /// <summary>
        /// Decides whether a voucher may be taken as payment. It returns true at once for a voucher
        /// in the sale's currency that was never returned, has not expired and is not quarantined.
        /// A returned, expired or quarantined voucher needs the cashier's Yes (the dialog defaults
        /// to No) and then goes through _ControleBon. A currency mismatch is refused with no
        /// override.
        /// </summary>
        bool _ControleValiditer(TBon bon, TModReg ModReg)
        {
            // The currency check comes first, so a voucher in another currency is refused even if
            // it is also returned or expired.
            if (bon.No_Monnaies != InfoVente.No_Monnaies)
            {
                MessageBox.Show(_FenetreVente.GetForm(), LoadResources.LoadPack.Translate("Le bon sélectionné n'est pas dans la même monnaie que la journée de ventes. Il est impossible de le sélectionner"), LoadResources.LoadPack.Translate("Bon erroné !"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The return test runs before the expiry test, so a voucher that is both returned and
            // expired shows only the return message.
            if (bon.N_Retour != 0)
            {
                if (System.Windows.Forms.MessageBox.Show(_FenetreVente.GetForm(), LoadResources.LoadPack.StringFormat("Le bon [{0}] a déjà été retourné à la date du : {1:d}.\nSouhaitez-vous l'accepter quand même ?", TemplateObjet.API.FormatString.FormatageCodeBarre(bon.Code.Code), bon.Date_Retour), LoadResources.LoadPack.Translate("Bon périmé !"), MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    return _ControleBon(bon, ModReg);
                }
                else return false;
            }
            else if ((bon.Date_Validite != DateTime.MinValue && bon.Date_Validite < this.InfoVente.Date_Vte) || bon.Quarantaine == TypeQuarantaine.Active)
            {
                // DateTime.MinValue on Date_Validite means no end date, so only a set date earlier
                // than the sale date counts as expired. An actively quarantined voucher is treated
                // the same way.
                if (System.Windows.Forms.MessageBox.Show(_FenetreVente.GetForm(), LoadResources.LoadPack.StringFormat("Le bon [{0}] était valable jusqu'au {1:d} ou a été supprimé.\nSouhaitez-vous l'accepter quand même ?", TemplateObjet.API.FormatString.FormatageCodeBarre(bon.Code.Code), bon.Date_Validite), LoadResources.LoadPack.Translate("Bon périmé !"), MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    return _ControleBon(bon, ModReg);
                } else return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Asks for the sensitive right to accept a used or expired voucher; the message carries
        /// the till, store code and sale date. It returns false in every case, so the caller never
        /// adds the payment itself. Adding is left to _ValideControlBon, which Autorisation is
        /// given as callback together with ModReg and message, in that order.
        /// </summary>
        private bool _ControleBon(TBon bon, TModReg ModReg)
        {
            RepGestionBase.Utilitaire.MessageLog.MsgLogin message = new RepGestionBase.Utilitaire.MessageLog.MsgLogin();
            message.Caisse = this.InfoVente.Caisse;
            message.CodeMagasin = this.InfoVente.Code_Magasin;
            message.Date = this.InfoVente.Date_Vte;
            message.Nofication = true;
            // The empty block makes the call's result irrelevant here; only the callback path can
            // add the payment.
            if (VBVerrou.Autorisation(CSTRights.Uti_Sensible.BON_MARCHANDISES_EPUISVALIDE, CSTRights.Uti_Sensible.BON_MARCHANDISES_EPUISVALIDE_SANSAUTORISATION, _FenetreVente.GetForm(), message, _ValideControlBon, ModReg, message))
            { }
            return false;
        }
        /// <summary>
        /// parametre must hold the TModReg at index 0 and the MsgLogin at index 1, matching the
        /// arguments given to Autorisation in _ControleBon; any other layout makes the casts throw.
        /// </summary>
        private void _ValideControlBon(params object[] parametre)
        {
            TModReg ModReg = (TModReg)parametre[0];
            RepGestionBase.Utilitaire.MessageLog.MsgLogin message = (RepGestionBase.Utilitaire.MessageLog.MsgLogin)parametre[1];
            // The profile number is taken from the authorization message before the payment is
            // added, so the added payment carries it.
            ModReg.No_Profil = message.No_Profil;
            _TraitementBon((TModReg)parametre[0]);
        }

        /// <summary>
        /// Adds a voucher payment to the current debit, shows it selected in the payment list and
        /// refreshes the display, then checks whether the debit is now settled.
        /// </summary>
        private void _TraitementBon(TModReg ModReg)
        {
            this._DebitEncours.ModRegs.Add(ModReg);

            _FenetreVente.ControlRecherche.Focus();
            _FenetreVente.ListReglement.SelectReference = ModReg;
            _FenetreVente.ListReglement.ActiveFocus = false;

            this.AfficheDebit(this._DebitEncours);

            if (_DebitEncours != null)
            {
                // Balance = sum of PVT of non-quarantined lines minus Rg of non-quarantined
                // payments; quarantined entries are ignored on both sides. Example: lines of 12.50
                // and 7.50 with a 20.00 voucher give 20.00 − 20.00 = 0.
                if (_DebitEncours.DetVtes.Count != 0 || _DebitEncours.ModRegs.Count != 0)
                {
                    decimal Total = 0;
                    foreach (TDetVte ligvte in _DebitEncours.DetVtes)
                    {
                        if (ligvte.Quarantaine != TypeQuarantaine.Active) Total += ligvte.PVT;
                    }
                    foreach (TModReg modreg in _DebitEncours.ModRegs)
                    {
                        if (modreg.Quarantaine != TypeQuarantaine.Active) Total -= modreg.Rg;
                    }
                    if (Total == 0)
                    {
                        // Once settled, FinTransaction is proposed only if the search control
                        // still has focus and the sale is not being edited. The text is selected
                        // so the next entry replaces it.
                        if (_FenetreVente.ControlRecherche.Focused && !EnModif)
                        {
                            _FenetreVente.ValeurRecherche = FinTransaction;
                            _FenetreVente.ControlRecherche.Focus();
                            _FenetreVente.ControlRecherche.SelectAll();
                        }
                    }
                }
            }
            // A voucher tied to a member loads that member's cards when the sale has no card yet.
            // An empty number or "%nil%" means no member.
            if (this.InfoVente.Carte == null && ModReg.BonRetour != null && ModReg.BonRetour.No_Membre != "" && ModReg.BonRetour.No_Membre != "%nil%")
            {
                ChangeClient(ModReg.BonRetour.No_Membre);
            }
        }

        /// <summary>
        /// Entry point for a prepaid card found by a search. When No_CP_Carte is already filled,
        /// the card is passed on at once.
        /// </summary>
        public void AddCarteInterne(RetourCarteInterne CarteInterne)
        {
            // The search gives only the card's code and type: the card itself is read first.
            if (CarteInterne.No_CP_Carte == "")
            {
                Traitment lecture = new Traitment();
                lecture.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                {
                    SQLDirectReader Reader = new SQLDirectReader(SGBDM.ListeConnexions);
                    Reader.RawTraitement += delegate (SQLDirectReader Reader2) { GestionVteBis.Cartepaiement.CartePrePayee.LireCarte(CarteInterne, Reader2); };
                    Reader.Execute(Source);
                };
                lecture.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    // If the background read raised an error, the card is not passed on and
                    // nothing is added.
                    if (Error == null) _AddCarteInterne(CarteInterne);
                };
                lecture.BeginExecute(_FenetreVente.GetForm());
            }
            else _AddCarteInterne(CarteInterne);
        }

        /// <summary>
        /// Both sold and unsold cards go to the prepaid-card password check. An unsold card must
        /// also have its parameter set in _CartePrePayee.DicParam; otherwise a UEG_Exception is
        /// thrown and no check is shown.
        /// </summary>
        private void _AddCarteInterne(RetourCarteInterne CarteInterne)
        {
            if (!CarteInterne.Vendue)
            {
                if (_CartePrePayee.DicParam.ContainsKey(CarteInterne.No_CP_Param))
                {
                    // The card is not sold yet: the password and the card's data are asked by the
                    // prepaid-card front end (the export module of another version is not used here).
                    _CartePrePayee.ControlDuMotDePasse(_FenetreVente.GetForm(), CarteInterne, InfoVente.Date_Vte, InfoVente.No_Magasin);
                }
                else throw new UEG_Exception(16777363);
            }
            else
            {
                _CartePrePayee.ControlDuMotDePasse(_FenetreVente.GetForm(), CarteInterne, InfoVente.Date_Vte, InfoVente.No_Magasin);
            }
        }
        /// <summary>
        /// Builds a prepaid-card payment line and adds it to the current debit. A card already used
        /// by a non-quarantined payment in this debit is refused with a message; an earlier use
        /// that is quarantined does not block it.
        /// </summary>
        void _AddReglementCarteInterne(RetourCarteInterne CarteInterne)
        {
            foreach (TModReg modreg in _DebitEncours.ModRegs)
            {
                if (modreg.Quarantaine != TypeQuarantaine.Active && modreg.No_CP_Carte == CarteInterne.No_CP_Carte)
                {
                    MessageBox.Show(_FenetreVente.GetForm(), LoadResources.LoadPack.Translate("La carte pré-payée est déjà utilisé dans ce débit"), LoadResources.LoadPack.Translate("Carte pré-payée ignorée"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Copie du règlement de base
            TReglement regl = (TReglement)this.InfoVente.ReglementCPP.Clone();

            TModReg lignemod = new TModReg();
            lignemod.SetReglement(regl);
            lignemod.No_CP_Carte = CarteInterne.No_CP_Carte;
            // The payment line is tied to the current debit through its No_Interne.
            lignemod.No_LigVte = _DebitEncours.No_Interne;
            lignemod.CP_Carte.No_Cp_Param = CarteInterne.No_CP_Param;
            lignemod.CP_Carte.Valeur = CarteInterne.Valeur;
            lignemod.CP_Carte.CodeBarre.Code = CarteInterne.Code;
            // DicParam must contain CarteInterne.No_CP_Param; a missing key makes the dictionary
            // indexer throw KeyNotFoundException.
            lignemod.CP_Carte.SetCp_Param(_CartePrePayee.DicParam[CarteInterne.No_CP_Param]);


            // The amount is the smaller of the debit total and the card's value. A total of 30
            // with a card worth 50 gives 30; a total of 80 gives 50, leaving 30 to pay.
            if (_TotalDebit <= CarteInterne.Valeur) lignemod.Rg = _TotalDebit;
            else lignemod.Rg = CarteInterne.Valeur;

            this._DebitEncours.ModRegs.Add(lignemod);

            _FenetreVente.ControlRecherche.Focus();
            _FenetreVente.ListReglement.SelectReference = lignemod;
            _FenetreVente.ListReglement.ActiveFocus = false;

            this.AfficheDebit(this._DebitEncours);

            // Same settlement check as in _TraitementBon: non-quarantined PVT minus
            // non-quarantined Rg, and a zero result proposes FinTransaction.
            if (_DebitEncours != null)
            {
                if (_DebitEncours.DetVtes.Count != 0 || _DebitEncours.ModRegs.Count != 0)
                {
                    decimal Total = 0;
                    foreach (TDetVte ligvte in _DebitEncours.DetVtes)
                    {
                        if (ligvte.Quarantaine != TypeQuarantaine.Active) Total += ligvte.PVT;
                    }
                    foreach (TModReg modreg in _DebitEncours.ModRegs)
                    {
                        if (modreg.Quarantaine != TypeQuarantaine.Active) Total -= modreg.Rg;
                    }
                    if (Total == 0)
                    {
                        if (_FenetreVente.ControlRecherche.Focused && !EnModif)
                        {
                            _FenetreVente.ValeurRecherche = FinTransaction;
                            _FenetreVente.ControlRecherche.Focus();
                            _FenetreVente.ControlRecherche.SelectAll();
                        }
                    }
                }
            }
        }
        #region Changes

        /// <summary>
        /// Replaces the sale's salesperson. The number rides in ContextData to the background step,
        /// which reads the LVendeur; the completion handler sets it on InfoVente and refreshes the
        /// HTML information.
        /// </summary>
        public void ChangeVendeur(string No_Vendeur)
        {
            Traitment load_processing = new DesignProgress.Traitment();
            load_processing.TraitmentProc += Traitment_TraitmentProc_ChangeVendeur;
            load_processing.TraitmentComplete += Traitment_TraitmentCompleteChangeVendeur;
            load_processing.ContextData = No_Vendeur;
            load_processing.BeginExecute(_FenetreVente.GetForm());
        }

        private void Traitment_TraitmentCompleteChangeVendeur(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // On error InfoVente.Vendeur keeps its former value.
            if (Error == null)
            {
                InfoVente.Vendeur = (LVendeur)Source.ContextReturnData;
                this.InformationHtml();
            }
        }

        private void Traitment_TraitmentProc_ChangeVendeur(DesignProgress.Traitment Source, ProgressStats Stats)
        {
            SQLDirectReader read_proc = new SQLDirectReader(SGBDM.ListeConnexions);
            read_proc.ContextData = Source.ContextData;
            read_proc.RawTraitement += new SQLDirectReader.RawTraitementEventHandler(readChangeVendeur_RawTraitement);
            read_proc.Execute(Source);
            // The reader's result must be copied back to the Traitment, because the completion
            // handler reads only Source.ContextReturnData.
            Source.ContextReturnData = read_proc.ContextReturnData;
        }
        void readChangeVendeur_RawTraitement(SQLDirectReader Reader)
        {
            // Reader.ContextData was copied from Source.ContextData, so it holds the salesperson
            // number given to ChangeVendeur.
            LVendeur vendeur = LVendeur.CreateOnVendeur(Reader.ContextData as string, Reader);
            Reader.ContextReturnData = vendeur;
        }
        /// <summary>
        /// Loads the cards of a customer family and hands them to
        /// Traitment_TraitmentCompleteClient. ChangeClient and ChangeCarte follow the same path and
        /// differ only in the LCartes query.
        /// </summary>
        public void ChangeFamilleClient(string No_FamilleClient)
        {
            Traitment load_processing = new Traitment();
            load_processing.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader read_proc = new SQLDirectReader(SGBDM.ListeConnexions);
                read_proc.ContextData = Source.ContextData;
                read_proc.RawTraitement += delegate(SQLDirectReader Reader)
                {
                    LCartes listeCarte = LCartes.CreateToFamilleClient(Reader.ContextData as string, Reader);
                    // The result is a three-slot array of cards, accounts and vouchers. The last
                    // two stay null unless _Compte fills them.
                    Reader.ContextReturnData = new object[3] { listeCarte, null, null };
                    _Compte(Reader);
                };
                read_proc.Execute(Source);
                Source.ContextReturnData = read_proc.ContextReturnData;
            };
            load_processing.TraitmentComplete += Traitment_TraitmentCompleteClient;
            load_processing.ContextData = No_FamilleClient;
            load_processing.BeginExecute(_FenetreVente.GetForm());
        }
        /// <summary>
        /// Loads the cards of a member by number. It is also called from _TraitementBon after a
        /// voucher tied to a member is accepted.
        /// </summary>
        public void ChangeClient(string No_Membre)
        {
            Traitment load_processing = new DesignProgress.Traitment();
            load_processing.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader read_proc = new SQLDirectReader(SGBDM.ListeConnexions);
                read_proc.ContextData = Source.ContextData;
                read_proc.RawTraitement += delegate(SQLDirectReader Reader)
                {
                    LCartes listeCarte = LCartes.CreateOnMembre(Reader.ContextData as string, Reader);
                    Reader.ContextReturnData = new object[3] { listeCarte, null, null };
                    _Compte(Reader);
                };
                read_proc.Execute(Source);
                Source.ContextReturnData = read_proc.ContextReturnData;
            };
            load_processing.TraitmentComplete += Traitment_TraitmentCompleteClient;
            load_processing.ContextData = No_Membre;
            load_processing.BeginExecute(_FenetreVente.GetForm());
        }

        /// <summary>
        /// Applies a card lookup. It stores the member's accounts and vouchers, or clears them,
        /// then picks the card for the sale. Cards are split into three groups: valid in this
        /// store, expired in this store, and not allowed in this store. The first non-empty group
        /// in that order wins. One card is taken directly; several open AmbiguiteCarte for a
        /// choice. With no card at all, only the accounts and vouchers change.
        /// </summary>
        private void Traitment_TraitmentCompleteClient(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                LCartes listeCarte = (LCartes)(((object[])Source.ContextReturnData)[0]);
                if (((object[])Source.ContextReturnData)[1] != null)
                {
                    this.InfoVente.OComptes = (OComptes)((object[])Source.ContextReturnData)[1];
                }
                else {
                    this.InfoVente.OComptes = null;}

                if (((object[])Source.ContextReturnData)[2] != null)
                {
                    this.InfoVente.OBons = (OBons)((object[])Source.ContextReturnData)[2];
                }
                else{this.InfoVente.OBons = null;}

                //on met les cateogories de cartes ne pouvant étre autorisé pour le magasin à la fin (non limitant sinon) 
                List<GestionBase.ClassWrite.LCarte> ListNoRetour = new List<GestionBase.ClassWrite.LCarte>();
                List<GestionBase.ClassWrite.LCarte> ListRetour = new List<GestionBase.ClassWrite.LCarte>();
                List<GestionBase.ClassWrite.LCarte> ListMagasin = new List<GestionBase.ClassWrite.LCarte>();

                foreach (GestionBase.ClassWrite.LCarte carte in listeCarte)
                {
                    // The store test uses the card type's store list. A card not allowed in this
                    // store is used only when no card allowed in it was found.
                    if (carte.TypeCarte.CarteMagasins.MagasinExist(this.InfoVente.No_Magasin))
                    {
                        // Expired means a set Date_Validite before the sale date. MinValue means
                        // no end date, so such a card always goes to ListRetour.
                        if (carte.Date_Validite < InfoVente.Date_Vte && carte.Date_Validite != DateTime.MinValue)
                        {
                            ListNoRetour.Add(carte);
                        }
                        else
                        {
                            ListRetour.Add(carte);
                        }
                    }
                    else { ListMagasin.Add(carte); }
                }

                if (ListRetour.Count == 1)
                {
                    // Adopting a card takes four steps: set it through _NouvelleCarte, copy its
                    // member to InfoVente, refresh the information panel and switch the window to
                    // the sale phase. Every branch and every selection handler repeats them.
                    _NouvelleCarte(ListRetour[0]);
                    this.InfoVente.Membre = this.InfoVente.Carte.Membre;
                    InformationHtml();
                    _FenetreVente.ChangementDePhase(PhaseDeVente.Vente);
                }
                else if (ListRetour.Count > 1)
                {
                    // With several candidates, the four steps run only inside the EventSelect
                    // handler, once the dialog raises it.
                    GestionVente.AmbiguiteCarte ambiguite = new GestionVente.AmbiguiteCarte(ListRetour, InfoVente.Date_Vte);
                    ambiguite.EventSelect += delegate(object sender, GestionVente.AmbiguiteCarte.EventArgsCarte e)
                    {
                        _NouvelleCarte(e.Parametre);
                        this.InfoVente.Membre = this.InfoVente.Carte.Membre;
                        InformationHtml();
                        _FenetreVente.ChangementDePhase(PhaseDeVente.Vente);
                    };

                    ambiguite.ShowOwned(_FenetreVente.GetForm());
                }
                else if (ListNoRetour.Count == 1)
                {
                    _NouvelleCarte(ListNoRetour[0]);
                    this.InfoVente.Membre = this.InfoVente.Carte.Membre;
                    InformationHtml();
                    _FenetreVente.ChangementDePhase(PhaseDeVente.Vente);
                }
                else if (ListNoRetour.Count > 1)
                {
                    GestionVente.AmbiguiteCarte ambiguite = new GestionVente.AmbiguiteCarte(ListNoRetour, InfoVente.Date_Vte);
                    ambiguite.EventSelect += delegate(object sender, GestionVente.AmbiguiteCarte.EventArgsCarte e)
                    {
                        _NouvelleCarte(e.Parametre);
                        this.InfoVente.Membre = this.InfoVente.Carte.Membre;
                        InformationHtml();
                        _FenetreVente.ChangementDePhase(PhaseDeVente.Vente);
                    };

                    ambiguite.ShowOwned(_FenetreVente.GetForm());
                }
                else if (ListMagasin.Count == 1)
                {
                    _NouvelleCarte(ListMagasin[0]);
                    this.InfoVente.Membre = this.InfoVente.Carte.Membre;
                    InformationHtml();
                    _FenetreVente.ChangementDePhase(PhaseDeVente.Vente);
                }
                else if (ListMagasin.Count > 1)
                {
                    GestionVente.AmbiguiteCarte ambiguite = new GestionVente.AmbiguiteCarte(ListMagasin, InfoVente.Date_Vte);
                    ambiguite.EventSelect += delegate(object sender, GestionVente.AmbiguiteCarte.EventArgsCarte e)
                    {
                        _NouvelleCarte(e.Parametre);
                        this.InfoVente.Membre = this.InfoVente.Carte.Membre;
                        InformationHtml();
                        _FenetreVente.ChangementDePhase(PhaseDeVente.Vente);
                    };
                    ambiguite.ShowOwned(_FenetreVente.GetForm());
                }
            }
        }
        /// <summary>
        /// Loads cards by card number; the result follows the same path as ChangeClient.
        /// </summary>
        public void ChangeCarte(string No_Carte)
        {
            Traitment load_processing = new DesignProgress.Traitment();
            load_processing.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader read_proc = new SQLDirectReader(SGBDM.ListeConnexions);
                read_proc.ContextData = Source.ContextData;
                read_proc.RawTraitement += delegate(SQLDirectReader Reader)
                {
                    LCartes listeCarte = LCartes.CreateOnCarte(Reader.ContextData as string, Reader);
                    Reader.ContextReturnData = new object[3] { listeCarte, null, null };
                    _Compte(Reader);
                };
                read_proc.Execute(Source);
                Source.ContextReturnData = read_proc.ContextReturnData;
            };
            load_processing.TraitmentComplete += Traitment_TraitmentCompleteClient;
            load_processing.ContextData = No_Carte;
            load_processing.BeginExecute(_FenetreVente.GetForm());
        }
        /// <summary>
        /// Fills the accounts and vouchers slots from the member of the first card only, at the
        /// sale date, with vouchers limited to the sale's currency. It runs on the same reader
        /// inside the background read. Nothing changes if the list is empty or if the first card or
        /// its member failed to read.
        /// </summary>
        void _Compte(SQLDirectReader Source)
        {
            LCartes listeCarte = (LCartes)(((object[])Source.ContextReturnData)[0]);
            if (listeCarte.Count > 0)
            {
                if (listeCarte[0].ReadOk() && listeCarte[0].Membre.ReadOk())
                {
                    // Toutes les avances du membres
                    Source.ContextReturnData = new object[3] { listeCarte, OComptes.CreateToMembre(listeCarte[0].Membre.No_Interne, InfoVente.Date_Vte, Source), OBons.CreateToMembre(listeCarte[0].Membre.No_Interne, InfoVente.Date_Vte, InfoVente.No_Monnaies, Source) };
                }
            }
        }

        /// <summary>
        /// Sets the sale's card and recomputes everything that depends on it. Without a current
        /// debit nothing happens. A card whose read failed is treated as no card.
        /// </summary>
        private void _NouvelleCarte(GestionBase.ClassWrite.LCarte Carte)
        {
            if (this._DebitEncours == null) return;

            if (Carte != null && !Carte.ReadOk()) Carte = null;
            this.InfoVente.Carte = Carte;
            // Each line loses its card option, gift amount and TypeMC (set to −1), and the debit's
            // card bonuses are cancelled. No advantage of the previous card survives the change.
            foreach (TDetVte dv in _DebitEncours.DetVtes)
            {
                dv.OptionCarte = TDetVte.TOptionCarte.Normal;
                dv.MontantCadeaux = 0;
                dv.TypeMC = -1;
            }
            this._DebitEncours.AnnuleBonnusCarte();
            this._ListeControleCarte();

            // int.MaxValue means no points threshold; each rule below can only lower it.
            this.InfoVente.MinPoint = int.MaxValue;
            if (this.InfoVente.Carte != null)
            {
                // detection d'acquisition
                if (this.InfoVente.Carte.TypeCarte.OptionCarte is TPoint)
                {
                    TPoint TestPoint = (TPoint)this.InfoVente.Carte.TypeCarte.OptionCarte;
                    decimal Montant = decimal.MaxValue;
                    // Column 1 of each row is read as a points value, and Montant keeps the
                    // running minimum. Example: rows with 200 then 100 set MinPoint to 200, then
                    // 100. Convert.ToInt32 rounds a fractional value to the nearest integer, with
                    // ties going to the even one.
                    if (TestPoint.Montant)
                    {
                        for (int i = 0; i < TestPoint.ListMontant.Count; i++)
                        {
                            if (Montant > (decimal)TestPoint.ListMontant[i][1]) Montant = TestPoint.ListMontant[i][1];
                            if (Montant <= InfoVente.MinPoint) InfoVente.MinPoint = Convert.ToInt32(Montant);
                        }
                    }
                    // Montant is not reset between the lists, so the percentage list can only
                    // lower the minimum already found from the amount list.
                    if (TestPoint.Pourcentage)
                    {
                        for (int i = 0; i < TestPoint.ListPourcentage.Count; i++)
                        {
                            if (Montant > (decimal)TestPoint.ListPourcentage[i][1]) Montant = TestPoint.ListPourcentage[i][1];
                            if (Montant <= InfoVente.MinPoint) InfoVente.MinPoint = Convert.ToInt32(Montant);
                        }
                    }
                }
                // detection de point à cadeaux
                if (this.InfoVente.Carte.TypeCarte.OptionCarte as TDeclancheur != null)
                {
                    // For a trigger option with gifts, each DPoints selector's Donnee can also
                    // lower MinPoint. For example, MinPoint 100 and a selector at 60 give 60.
                    if (((TDeclancheur)this.InfoVente.Carte.TypeCarte.OptionCarte).Cadeau == true)
                    {
                        foreach (TSelecteur selecteurArticle in this.InfoVente.Carte.TypeCarte.Selecteurs)
                        {
                            if (selecteurArticle.Type == TypeSelecteur.DPoints)
                            {
                                if (InfoVente.MinPoint > (decimal)selecteurArticle.Donnee) InfoVente.MinPoint = Convert.ToInt32(selecteurArticle.Donnee);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
