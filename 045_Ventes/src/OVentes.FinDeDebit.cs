/*
 * Validates and records the current sale ticket. FinDeDebit checks a balanced ticket for card,
 * loyalty-point and discount rules, then clones it. It builds gift and refund vouchers on the
 * clone and updates a copy of the customer card. It then locks input and hands a progress task to
 * _ControleSoldeFT, directly or after a price-change authorization whose callback ValidationPVU
 * reaches the same step. The task's TraitmentProc runs a SQLDirectReader whose EnregistrerDebit
 * handler receives the clone, gift list and seller through ContextData, and a cancelled run
 * unlocks input again.
 */
using LanveTo;
using AvForm;
using TelleLio;
using AvTextBox;
using DesignProgress;
using GestionBase.ClassWrite;
using LoadResources;
using LogApplicatif;
using logger;
using NetworkLayer;
using Parametre;
using quaveZa;
using torbeZo;
using RepCommon;
using RepGestionBase.Utilitaire;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionSQL;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TemplateObjet;
using TemplateRecord;
using VegaControl;
using LienSGBDM;
using Filters;
using TelleLio.Lieur;
using System.Runtime.CompilerServices;
using IOLicence;

namespace Ventes
{
    /// <summary>
    /// Objet de lien entre les formes et les données
    /// </summary>
    /// <remarks></remarks>
    public partial class OVentes : IOVentes
    {
        #region BtnLigne
        /// <summary>
        /// Valider la vente
        /// </summary>
        /// <remarks></remarks>
        public bool FinDeDebit()
        {
            // Return convention: true means a check failed, showed its message and stopped
            // validation; false means the method was locked, the ticket was not balanced, or
            // processing was handed off.
            if (_Verrou) return false;
            // Validation only goes ahead when the ticket has at least one detail or payment line
            // and the remaining amount _TotalDebit is exactly zero; otherwise the else branch at
            // the end shows a message.
            if ((_DebitEncours.DetVtes.Count > 0 || _DebitEncours.ModRegs.Count > 0) && _TotalDebit == 0)
            {
                #region Tests spécifiques
                // When a payment carrying the AvoirSAV or RemboursementAvoirSAV behaviour is
                // present, the customer-card requirement below is skipped and only _MessageFc
                // decides whether to stop.
                if (_DebitEncours.ModRegs.RechercherReg((RepCommon.ComportementReglement)(RepCommon.ComportementReglement.AvoirSAV | RepCommon.ComportementReglement.RemboursementAvoirSAV)) != null)
                {
                    if (_MessageFc())
                        return true;
                }
                else
                {
                    // A card counts as absent when there is none or ReadOk fails; only then does
                    // the ForceLaSaisieDUnClient option block the sale.
                    if (this.InfoVente.Carte == null || !this.InfoVente.Carte.ReadOk())
                    {
                        if (InfoVente.OptionsVente.ForceLaSaisieDUnClient)
                        {
                            new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(150995057, new object[0]));
                            return true;
                        }
                    }
                }

                // flgPoint records that a point-type card was handled, so that the check after
                // this block rejects point lines on every other kind of sale.
                bool flgPoint = false;

                if (this.InfoVente.Carte != null)
                {
                    if ((InfoVente.Carte.TypeCarte.OptionCarte is TPoint))
                    {
                        // blFlagPoint: an active returned line (negative quantity) carries points;
                        // blFlagPointZero: some active line has no points; blFlagPointPositif:
                        // some active line is sold in points on a card that allows it.
                        bool blFlagPoint = false;
                        bool blFlagPointZero = false;
                        bool blFlagPointPositif = false;

                        flgPoint = true;
                        TPoint lTPoint = (TPoint)(InfoVente.Carte.TypeCarte.OptionCarte);
                        foreach (TDetVte detvte in _DebitEncours.DetVtes)
                        {

                            // Lines in NonActif quarantine are ignored for every point rule in
                            // this loop.
                            if (detvte.Quarantaine == TypeQuarantaine.NonActif) continue;

                            if (!lTPoint.VenteEnPoint && detvte.PointCadeaux != 0)
                            {
                                //Cadeau / Avantage non utilisable en point
                                new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(150995052, new object[0]));
                                return true;
                            }

                            if ((lTPoint.VenteEnPoint) && detvte.PointCadeaux != 0)
                                blFlagPointPositif = true;

                            // Example: with PointMin 50, a line worth 30 or -30 points is
                            // rejected, while a line at 0 points is exempt.
                            if (Math.Abs(detvte.PointCadeaux) < lTPoint.PointMin && detvte.PointCadeaux != 0)
                            {
                                //Point minimum par article non atteint
                                new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(150995048, new object[] { lTPoint.PointMin }));
                                return true;

                            }
                            if (detvte.PointCadeaux == 0)
                                blFlagPointZero = true;

                            if (detvte.QT_Vte < 0 && detvte.PointCadeaux != 0)
                                blFlagPoint = true;

                        }

                        // When the card does not allow point-only tickets, at least one active
                        // line must be without points or be a returned line carrying points.
                        if (!lTPoint.VenteUniquePoint && _DebitEncours.DetVtes.Count > 0)
                        {
                            if (!blFlagPointZero && !blFlagPoint)
                            {
                                new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(150995051, new object[0]));
                                return true;
                            }
                        }
                        // Card point balance for the sale date, computed with the ticket's earlier
                        // version LigVteAvant passed to GetNPoint.
                        int NPoint_NonUtilitse = this.InfoVente.Carte.GetNPoint(this.InfoVente.Date_Vte, _DebitEncours.LigVteAvant);
                        // Example: balance 80 plus GetNPointP 10 gives 90, below a CptMin of 100,
                        // so the customer cannot spend points yet; the rule applies only when
                        // CptMin is positive and some line is sold in points.
                        if ((NPoint_NonUtilitse + _DebitEncours.GetNPointP()) < lTPoint.CptMin && lTPoint.CptMin > 0 && blFlagPointPositif)
                        {
                            //Vous n'avez pas le minimum de points requis ({0}) pour utiliser vos points
                            new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(16777384, new object[] { lTPoint.CptMin }));
                            return true;
                        }

                        int NCarte = 0;


                        if (_DebitEncours != null)
                        {
                            // Adds the points this ticket earns or spends to the balance before
                            // the sufficiency test below.
                            NPoint_NonUtilitse += _DebitEncours.N_Point;
                            NCarte = _DebitEncours.FPoint;
                            if (_DebitEncours.LigVteAvant != null)
                            {
                                NCarte -= (_DebitEncours.LigVteAvant.FPoint);
                            }
                        }

                        // Example: balance 50 and ticket N_Point -70 give -20, so a ticket
                        // spending points is refused.
                        if (NPoint_NonUtilitse < 0 && _DebitEncours.DetVtes.Count > 0 && blFlagPointPositif)
                        {
                            //Vous ne disposez pas de suffisamment de points.
                            new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(150995049, new object[0]));
                            return true;
                        }
                    }
                }

                // Without a point card, any line with points is rejected; this loop does not skip
                // quarantined lines.
                if (!flgPoint)
                {
                    foreach (TDetVte detvte in _DebitEncours.DetVtes)
                    {
                        if (Math.Abs(detvte.PointCadeaux) != 0)
                        {
                            new VCtrlHotSpot(this._FenetreVente.ControlRecherche, new UEG_Error(150995050, new object[0]));
                            return true;
                        }
                    }
                }


                //Si une remise sur ventes et que le montant des remises est + grand que le TT des ventes
                TModReg ssTotal = _DebitEncours.ModRegs.RechercherRemise((RepCommon.ComportementReglement)(RepCommon.ComportementReglement.RemiseChequeOR | RepCommon.ComportementReglement.RistourneChequeOR | RepCommon.ComportementReglement.RemiseJour));

                // The discount may not exceed the detail total in the same direction.
                if (ssTotal != null)
                {
                    // Example for a sale: discount Rg 120 against TotalDetVte 100 fails.
                    if (ssTotal.Rg > 0 && TotalDetVte > 0 && ssTotal.Rg > TotalDetVte)
                    {
                        new VCtrlHotSpot(_FenetreVente.ControlRecherche, 150994978);
                        _FenetreVente.ControlRecherche.Focus();
                        return true;
                    }
                    else if (ssTotal.Rg < 0 && TotalDetVte < 0 && ssTotal.Rg < TotalDetVte)
                    {
                        new VCtrlHotSpot(_FenetreVente.ControlRecherche, 150994978);
                        _FenetreVente.ControlRecherche.Focus();
                        return true;
                    }
                }

                // Every active non-zero discount needs either the
                // REMISES__SAISIE_LIBELLE_OBLIGATOIRE right in the current rights or a non-empty
                // ticket label; otherwise focus moves to the note control.
                foreach (TModReg OneModReg in _DebitEncours.ModRegs.RechercherRemises(true))
                {
                    if (OneModReg.Quarantaine == TypeQuarantaine.Actif && OneModReg.Rg != 0)
                    {
                        if (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]{CSTRights.REMISES__SAISIE_LIBELLE_OBLIGATOIRE}) || _DebitEncours.Libelle != "")
                        {
                        }
                        else
                        {
                            new VCtrlHotSpot(_FenetreVente.ControlNote, 150995042);
                            _FenetreVente.ControlNote.Focus();
                            return true;
                        }
                    }
                }
                #endregion

                #region Manipulations points
                // Point cards: the balance plus the ticket's points, minus Point times Qte for
                // each gift, must stay non-negative on a positive sale.
                if (this.InfoVente.Carte != null && this.InfoVente.Carte.TypeCarte.OptionCarte is TPoint)
                {
                    TPoint OptionCarte = (TPoint)(this.InfoVente.Carte.TypeCarte.OptionCarte);

                    // Passing null here, unlike the check at the top, computes the balance without
                    // the earlier ticket version.
                    int nnp = this.InfoVente.Carte.GetNPoint(this.InfoVente.Date_Vte, null) + _DebitEncours.N_Point;

                    foreach (TLigVte.TInfoCadeaux InfoCadeau in _DebitEncours.ListCadeaux.Values)
                    {
                        // Example: balance 200, N_Point 30 and one gift of 100 points with Qte 3
                        // give 230 - 300 = -70, which is refused.
                        nnp -= InfoCadeau.Point * InfoCadeau.Qte;
                    }
                    if (nnp < 0 && TotalDetVte > 0)
                    {
                        new VCtrlHotSpot(_FenetreVente.ControlRecherche, 150994978);
                        _FenetreVente.ControlRecherche.Focus();
                        return true;
                    }
                }
                else if (this.InfoVente.Carte != null && this.InfoVente.Carte.TypeCarte.OptionCarte is TFidelite)
                {
                    // Loyalty cards start from the ticket's FPoint and deduct only gifts tied to
                    // an article; amount-only gifts are not counted.
                    TFidelite OptionCarte = (TFidelite)(this.InfoVente.Carte.TypeCarte.OptionCarte);

                    int nnp = _DebitEncours.FPoint;

                    foreach (TLigVte.TInfoCadeaux InfoCadeau in _DebitEncours.ListCadeaux.Values)
                    {
                        if (InfoCadeau.No_Article != "")
                        {
                            nnp -= InfoCadeau.Point * InfoCadeau.Qte;
                        }
                    }
                    if (nnp < 0 && TotalDetVte > 0)
                    {
                        new VCtrlHotSpot(_FenetreVente.ControlRecherche, 150994978);
                        _FenetreVente.ControlRecherche.Focus();
                        return true;
                    }
                }
                #endregion

                // The progress task does the recording; TraitmentFt_TraitmentProc is its work step
                // and reads the ContextData set further down.
                Traitment TraitmentFt = new ProgressTraitment();
                TraitmentFt.TraitmentProc += new Traitment.TraitmentEventHandler(TraitmentFt_TraitmentProc);

                // All changes from here on are made on this clone; _DebitEncours itself is only
                // read.
                TLigVte NewLigVte = (TLigVte)_DebitEncours.Clone();

                if (NewLigVte.FlagReset)
                {
                    // A ticket flagged for reset has its card bonuses cancelled before vouchers
                    // and points are applied.
                    NewLigVte.AnnuleBonnusCarte();
                }

                // New and changed tickets get the graphic completion handler (it closes the window
                // after a change), and a cancel handler that unlocks input.
                TraitmentFt.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(TraitmentFt_TraitmentComplete_GraphicProc);
                // Only an OperationCanceledException is reacted to here; other errors are left to
                // the graphic completion handler, and ExceptionHandled is not set.
                TraitmentFt.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error is OperationCanceledException) TraitmentFt_Canceling(Source, EventArgs.Empty);
                };

                // Input is locked before vouchers and points are built, so the ticket cannot
                // change while it is being prepared and recorded.
                _Validation = true;
                _VerrouSaisie(true);

                // --> Gestion des cadeaux.
                if (this.InfoVente.Carte != null)
                {
                    // FlagBonCadeaux decides whether amount gifts become gift vouchers; FlagPoint
                    // is set only for point cards, which alone have their gift points deducted
                    // below.
                    bool FlagBonCadeaux = false;
                    bool FlagPoint = false;
                    if (this.InfoVente.Carte.TypeCarte.OptionCarte is TPoint)
                    {
                        TPoint Poincard = (TPoint)(this.InfoVente.Carte.TypeCarte.OptionCarte);
                        FlagBonCadeaux = Poincard.Cheque;
                        FlagPoint = true;
                    }
                    else if (this.InfoVente.Carte.TypeCarte.OptionCarte is TFidelite)
                    {
                        TFidelite fid = (TFidelite)(this.InfoVente.Carte.TypeCarte.OptionCarte);
                        // A loyalty card issues vouchers only when its Cheque option is on and the
                        // ticket's Cadeaux flag is off.
                        FlagBonCadeaux = fid.Cheque && !_DebitEncours.Cadeaux;
                    }

                    foreach (TLigVte.TInfoCadeaux InfoCadeau in _DebitEncours.ListCadeaux.Values)
                    {
                        // Vouchers are made only for amount gifts with no article, and only for a
                        // new ticket, not when an existing one is being modified.
                        if (InfoCadeau.Montant != 0 && InfoCadeau.No_Article == "" && FlagBonCadeaux)
                        {
                            if (_DebitEncours.ModificationDebit == false)
                            {
                                // One voucher is created per unit of the gift quantity; Qte 3
                                // gives three TBon objects of the same amount.
                                for (int i = 0; i < InfoCadeau.Qte; i++)
                                {
                                    TBon Bon = new TBon();

                                    Bon.Date_Emis = this.InfoVente.Date_Vte;
                                    Bon.Libelle = LoadPack.StringFormat("Création sur fidélisation : {0:d}", Bon.Date_Emis);
                                    Bon.Montant = InfoCadeau.Montant;
                                    Bon.No_Monnaies = this.InfoVente.No_Monnaies;
                                    Bon.Type_Bon = TType_Bon.BonCadeaux;
                                    TemplateObjet.ParamsControl.TypeParametre.OptionsBon Options = ParamVente.OptionVente.SelectParamBon(Bon.Type_Bon);

                                    // With NombreJours at zero or below, Date_Validite is left
                                    // unset.
                                    if (Options.NombreJours > 0)
                                    {
                                        Bon.Date_Validite = this.InfoVente.Date_Vte.AddDays(Options.NombreJours);
                                    }

                                    Bon.SetCarte(this.InfoVente.Carte);
                                    // Links each voucher to the ticket being recorded through its
                                    // internal number.
                                    Bon.No_LigVte = NewLigVte.No_Interne;

                                    NewLigVte.Bons.Add(Bon);
                                }
                            }
                        }

                        if (FlagPoint)
                        {
                            TPoint lInfoPoint = (TPoint)(this.InfoVente.Carte.TypeCarte.OptionCarte);
                            // Without ResetPoint, each gift's Point times Qte is passed to
                            // SetSubPoint; with ResetPoint the balance is handled after this loop
                            // instead.
                            if (!lInfoPoint.ResetPoint)
                                NewLigVte.SetSubPoint(InfoCadeau.Point * InfoCadeau.Qte);
                        }
                    }
                    foreach (TDetVte detvte2 in _DebitEncours.DetVtes)
                    {
                        // Each active line sold in points passes its own points to SetSubPoint,
                        // whatever the card type.
                        if (detvte2.VenteEnPoint && detvte2.Quarantaine != TypeQuarantaine.NonActif) NewLigVte.SetSubPoint(detvte2.PointCadeaux);
                    }
                    if (FlagPoint && _DebitEncours.ListCadeaux.Values.Count > 0)
                    {
                        TPoint lInfoPoint = (TPoint)(this.InfoVente.Carte.TypeCarte.OptionCarte);
                        // When a reset card gives any gift, the ticket's points are set to the
                        // negative of the card balance; a balance of 340 gives SetPoint(-340).
                        if (lInfoPoint.ResetPoint)
                            NewLigVte.SetPoint(-(this.InfoVente.Carte.GetNPoint(this.InfoVente.Date_Vte, null)));
                    }
                }
                // The recorded ticket is never stored as pending.
                NewLigVte.DebitEnAttente = false;

                if (this.InfoVente.Carte != null)
                {
                    // The ticket gets its own copy of the card, with counters raised by this
                    // ticket: N_Article 12 plus 3 sold gives 15, and likewise for passages, sales
                    // and gift amounts.
                    NewLigVte.SetCarte((LCarte)this.InfoVente.Carte.Clone());
                    NewLigVte.Carte.N_Article += NewLigVte.N_Article;
                    NewLigVte.Carte.N_Passage += NewLigVte.N_Passage;
                    NewLigVte.Carte.SetTempPoint(NewLigVte.N_Point);
                    NewLigVte.Carte.Vente += NewLigVte.Vente;
                    NewLigVte.Carte.Montant_Cadeaux += NewLigVte.MontantCadeaux;
                }
                else NewLigVte.SetCarte(null);

                // Payment lines of the clone are scanned to issue or update the vouchers produced
                // by refund-type payments.
                foreach (TModReg ssreg in NewLigVte.ModRegs)
                {
                    if (ssreg.Quarantaine == TypeQuarantaine.NonActif) continue;
                    // Masking with the six voucher-related behaviours keeps only those bits, so
                    // each case compares one combination of them.
                    switch (ssreg.Reglement.ComportementReglement & (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.AvoirSAV | RepCommon.ComportementReglement.RemboursementAvoirSAV | RepCommon.ComportementReglement.BonACompter | RepCommon.ComportementReglement.BonCadeaux | RepCommon.ComportementReglement.BonValeur | RepCommon.ComportementReglement.BonDeCommande))
                    {
                        case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonDeCommande | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                        case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.RemboursementAvoirSAV | RepCommon.ComportementReglement.Special):
                        case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonACompter | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                        case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonCadeaux | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                        case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonValeur | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                            // When the payment also carries AvoirSAV a voucher is issued;
                            // otherwise, with RemboursementAvoirSAV, the returned voucher gets a
                            // return date.
                            if ((ssreg.Reglement.ComportementReglement & RepCommon.ComportementReglement.AvoirSAV) != 0)
                            {
                                TBon Bon = null;

                                // Reusing the voucher already attached to the payment makes a
                                // repeated validation update it instead of adding a second one.
                                if (ssreg.BonEmit != null)
                                {
                                    Bon = ssreg.BonEmit;
                                }
                                else
                                {
                                    Bon = new TBon();
                                }

                                Bon.Date_Emis = this.InfoVente.Date_Vte;
                                Bon.Libelle = LoadPack.StringFormat("Création Automatique : {0:d}", Bon.Date_Emis);
                                // The voucher amount is the payment's amount with the sign
                                // reversed; a payment of -50 yields a voucher of 50.
                                Bon.Montant = -ssreg.Rg;
                                Bon.No_Monnaies = this.InfoVente.No_Monnaies;
                                Bon.Quarantaine = TypeQuarantaine.Actif;

                                // Maps the payment combination to a voucher type; when no case
                                // matches, Type_Bon keeps the value the voucher already had.
                                switch (ssreg.Reglement.ComportementReglement & (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.AvoirSAV | RepCommon.ComportementReglement.RemboursementAvoirSAV | RepCommon.ComportementReglement.BonACompter | RepCommon.ComportementReglement.BonCadeaux | RepCommon.ComportementReglement.BonValeur | RepCommon.ComportementReglement.BonDeCommande))
                                {
                                    case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.RemboursementAvoirSAV | RepCommon.ComportementReglement.Special):
                                        Bon.Type_Bon = TType_Bon.BonDeCommande;
                                        break;
                                    case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonACompter | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                                        Bon.Type_Bon = TType_Bon.BonAcompte;
                                        break;
                                    case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonDeCommande | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                                        Bon.Type_Bon = TType_Bon.Especes;
                                        break;
                                    case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonCadeaux | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                                        Bon.Type_Bon = TType_Bon.Avoir;
                                        break;
                                    case (RepCommon.ComportementReglement)(RepCommon.ComportementReglement.BonValeur | RepCommon.ComportementReglement.RemboursementAvoirSAV):
                                        Bon.Type_Bon = TType_Bon.BonCadeaux;
                                        break;
                                }

                                // The validity period is taken from the options of the voucher
                                // type just chosen, so this must follow the type mapping.
                                TemplateObjet.ParamsControl.TypeParametre.OptionsBon Options = ParamVente.OptionVente.SelectParamBon(Bon.Type_Bon);

                                if (Options.NombreJours > 0)
                                {
                                    Bon.Date_Validite = this.InfoVente.Date_Vte.AddDays(Options.NombreJours);
                                }

                                Bon.SetCarte(this.InfoVente.Carte);

                                // Attaches the issued voucher back onto the payment line.
                                ssreg.SetBonEmis(Bon);
                            }
                            else if ((ssreg.Reglement.ComportementReglement & RepCommon.ComportementReglement.RemboursementAvoirSAV) != 0)
                            {
                                // Marks the voucher being taken back as returned on the sale date.
                                ssreg.BonRetour.Date_Retour = this.InfoVente.Date_Vte;
                            }
                            break;
                    }
                }

                // ContextData order is fixed: index 0 the ticket clone, 1 a copy of the gift list,
                // 2 a copy of the seller; the reader's EnregistrerDebit receives this array.
                TraitmentFt.ContextData = new object[]{NewLigVte,  AutoObject.StaticClone(_DebitEncours.ListCadeaux) ,  this.InfoVente.Vendeur.Clone() };

                bool flagpASupp = false;
                bool flagpSoldeFT = false;
                foreach (TDetVte detvte in NewLigVte.DetVtes)
                {
                    if (detvte.Quarantaine == TypeQuarantaine.NonActif) continue;

                    // A non-zero saved price that differs from the current price means the unit
                    // price was changed on this line.
                    if (detvte.PV_Sauv != 0 && detvte.PV_Sauv != detvte.PV)
                    {
                        flagpASupp = true;
                    }
                    // Example: unit price 10, quantity 3, line total 25 gives 30 > 25, so
                    // flagpSoldeFT is set and passed on to _ControleSoldeFT.
                    if (Math.Abs(detvte.PV * detvte.QT_Vte) > Math.Abs(detvte.PVT))
                        flagpSoldeFT = true;
                }
                // Changed prices need one of the two price-editing rights through
                // VBVerrou.Autorisation; on success ValidationPVU continues, on cancel
                // _CancelVente runs.
                if (flagpASupp)
                {
                    // Login details for the authorization: till, shop, sale date, and notification
                    // turned on.
                    MsgLogin Msg_Login = new MsgLogin();

                    Msg_Login.Caisse = this.InfoVente.Caisse;
                    Msg_Login.CodeMagasin = this.InfoVente.Code_Magasin;
                    Msg_Login.Date = this.InfoVente.Date_Vte;
                    Msg_Login.Nofication = true;

                    if (!VBVerrou.Autorisation(
                        IOLicence.CSTRights.MODIFIER_LES_PRIX_DE_VENTE_DANS_LES_TICKETS,
                        IOLicence.CSTRights.MODIFIER_LES_PRIX_DE_VENTE_UNITAIRES_DANS_LES_TICKETS,
                        this._FenetreVente.GetForm(),
                        Msg_Login, new TemplateDelegateP<object>(ValidationPVU),
                        new TemplateDelegateP<object>(this._CancelVente), TraitmentFt,
                        flagpSoldeFT,
                        Msg_Login, NewLigVte))
                    {
                        // Authorization refused: a message is shown, and validation does not
                        // continue on this path.
                        new VCtrlHotSpot(_FenetreVente.ControlRecherche,  150994973);
                    }
                }
                else
                {
                    // Without price changes, the task goes straight to the balance-and-start step
                    // with the same three values ValidationPVU would pass.
                    this._ControleSoldeFT(flagpSoldeFT, TraitmentFt, NewLigVte);
                }
            }
            else
            {
                // Example: with 5.00 still due, _TotalDebit is not zero and only a message is
                // shown.
                new VCtrlHotSpot(_FenetreVente.ControlRecherche, 150994987);
            }
            // Reached both after a handoff and after an unbalanced ticket, so false does not mean
            // the ticket was recorded.
            return false;
        }

        /// <summary>
        /// Unlocking is posted to the form's UI thread with BeginInvoke, so it runs asynchronously
        /// on the thread that owns the controls, whichever thread raises the event.
        /// </summary>
        void TraitmentFt_Canceling(object sender, EventArgs e)
        {
            ((Control)(_FenetreVente.GetForm())).BeginInvoke(new ThreadStart(() =>
            {
                _VerrouSaisie(false);
            }));
        }

        /// <summary>
        /// Expects the authorization to pass the progress task at index 0, the flagpSoldeFT value
        /// at 1 and the ticket clone at 2.
        /// </summary>
        private void ValidationPVU(params object[] Parametre)
        {
            this._ControleSoldeFT((bool)Parametre[1], (Traitment)Parametre[0], (TLigVte)Parametre[2]);
        }

        /// <summary>
        /// Work step of the progress task: the reader runs over all listed connections with the
        /// task's ContextData, and EnregistrerDebit handles each raw step.
        /// </summary>
        void TraitmentFt_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            SQLDirectReader TReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            TReader.ContextData = Source.ContextData;
            TReader.RawTraitement += new SQLDirectReader.RawTraitementEventHandler(EnregistrerDebit);
            TReader.Execute(Source);
            // Return data is copied back only after Execute returns, so completion handlers read
            // it from the task.
            Source.ContextReturnData = TReader.ContextReturnData;
        }
        #endregion
        #region Code Ajouté
        #endregion
    }
}
