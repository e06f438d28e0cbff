/*
 * Handles editing in the sale window's payment grid (ListReglement). It validates typed amounts
 * and payment data, decides which cell an edit goes to, refuses edits on some lines, and receives
 * the payment terminal's callback. An amount edit runs in this order: the value is capped by card
 * balance, card maximum or discount percentage. It is then signed from the line's behaviour flags
 * and written back to both the row and the editor. After that the totals are recomputed, and the
 * cash or change line is adjusted or the terminal started. Grid rows are addressed by the same
 * index as _DebitEncours.ModRegs.
 */
using System;
using RepGestionSQL;
using System.Windows.Forms;

using TelleLio;
using TelleLio.Lieur;
using AvForm;
using Listes;
using Browse;
using GestionBase.ClassWrite;
using logger;
using LanveTo;
using DesignProgress;
using TemplateObjet;
using AvTextBox;
using RepCommon;
using RepGestionBase;
using LienSGBDM;
using RepClient;
using Parametre;
using LoadResources;
using GestionVteBis.Cartepaiement;
using IOLicence;
using RepMetier.MsgLog;
using TemplateObjet.API;
using ProtConcert;
using ProtConcert.CommunicationTpe;
using Port;
using GestionVteBis;

using norteRo;
using quaveZa;
using torbeZo;
using LectureCodeBarres;




namespace Ventes
{
    public partial class OVentes
        : IOVentes
    {
        #region Evènements sur le ListReglement

        /// <summary>
        /// Runs when a cell edit in the payment grid is confirmed. Only the Montant and DonneeReg
        /// columns are handled. Setting e.Valide to false rejects the value and keeps the editor
        /// open. _CalCulCarte runs at the end unless a branch returned early, as the abandon and
        /// card-number paths do.
        /// </summary>
        private void ListReglement_ValideEdit(object sender, EventArgsEdit e)
        {
            BrowseClassWrites Liste = _FenetreVente.ListReglement;
            BColumnHeader c = Liste.Columns[e.Colonne];
            // Amount column: the typed value becomes the line's Rg after capping and signing, then
            // the other lines react to it.
            if (c == _FenetreVente.Montant)
            {
                // OnValidating false means the editor rejected its own content, and the edit is
                // refused in the else branch.
                if (Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie].OnValidating())
                {
                    object t = Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie].Donnee;
                    // A value that is neither numeric nor the Abandon keyword falls through both
                    // branches and leaves e.Valide unchanged.
                    if (t is decimal || FormatString.IsNumeric(t.ToString()))
                    {
                        // The row's reference object is the payment line itself, so changes to li
                        // are changes to the sale's payment data.
                        TModReg li = Liste.GetChampDeReference(e.Ligne) as TModReg;
                        decimal nValeur = Convert.ToDecimal(t);
                        
                        // Masking with both card flags and comparing to Carte alone selects lines
                        // that have Carte set but not CommerçantCarte.
                        if ((li.Reglement.ComportementReglement & (ComportementReglement.Carte
                            | ComportementReglement.CommerçantCarte)) == ComportementReglement.Carte)
                        {
                            // nval is the amount this same line (matched by No_Interne) already
                            // had in LigVteAvant. When several lines match, the last one wins. It
                            // stays 0 if the line was never read or there is no previous version.
                            decimal nval = 0;
                            if (li.ReadOk() && (_DebitEncours.LigVteAvant != null))
                            {
                                string nointerne = li.No_Interne;
                                foreach (TModReg tp in _DebitEncours.LigVteAvant.ModRegs)
                                {
                                    if (tp.No_Interne == nointerne)
                                    {
                                        nval = tp.Rg;
                                    }
                                }
                            }
                            // The amount may not exceed the card's balance plus what this line had
                            // already taken from it. Example: balance 30, previous 10, typed 50
                            // gives 40. The cap is always positive, whatever the sign typed.
                            if (Math.Abs(nValeur) > li.CP_Carte.Valeur + nval)
                                nValeur = li.CP_Carte.Valeur + nval;
                        }
                        if ((li.Reglement.ComportementReglement & (ComportementReglement.Carte
                            | ComportementReglement.CommerçantCarte)) == ComportementReglement.CommerçantCarte)
                        {
                            if ((li.CP_Carte != null) && li.CP_Carte.ReadOk() && (li.Reglement.ComportementReglement & (ComportementReglement.Carte
                            | ComportementReglement.CommerçantCarte)) == ComportementReglement.CommerçantCarte)
                            {
                                // The card's parameter set must be loaded in
                                // _CartePrePayee.DicParam. Otherwise the code throws UEG_Exception
                                // with a numeric code instead of accepting the amount.
                                if (_CartePrePayee.DicParam.ContainsKey(li.CP_Carte.No_Cp_Param))
                                {
                                    OptionCP vOpt = _CartePrePayee.DicParam[li.CP_Carte.No_Cp_Param].OptionCarte;
                                    if (vOpt.ValeurMax)
                                    {
                                        decimal nval = 0;
                                        if (li.ReadOk() && (_DebitEncours.LigVteAvant != null))
                                        {
                                            string nointerne = li.No_Interne;
                                            foreach (TModReg tp in _DebitEncours.LigVteAvant.ModRegs)
                                            {
                                                if (tp.No_Interne == nointerne)
                                                {
                                                    nval = tp.Rg;
                                                }
                                            }
                                        }
                                        // With ValeurMax, the balance after this entry may not
                                        // exceed MaxValue. The balance counted is Valeur minus the
                                        // line's previous amount, which stops the line's earlier
                                        // contribution being counted twice. Example: max 100,
                                        // balance 70, previous 20, typed 60: 60 + 50 = 110 > 100,
                                        // so nValeur becomes 50.
                                        if (Math.Abs(nValeur) + (li.CP_Carte.Valeur - Math.Abs(nval)) > vOpt.MaxValue)
                                            nValeur = vOpt.MaxValue - (li.CP_Carte.Valeur - Math.Abs(nval));
                                    }
                                }
                                else
                                    throw new UEG_Exception(16777363);
                            }
                        }
                        
                        // CréditImmédiat forces a positive amount and Créditdiferré a negative
                        // one. CréditImmédiat is tested first, so it wins if both flags are set.
                        // With neither flag, the typed sign is kept.
                        if ((li.Reglement.ComportementReglement & ComportementReglement.CréditImmédiat) != 0)
                            li.Rg = Math.Abs(nValeur);
                        else if ((li.Reglement.ComportementReglement & ComportementReglement.Créditdiferré) != 0)
                            li.Rg = - Math.Abs(nValeur);
                        else
                            li.Rg = nValeur;

                        // Writes the capped and signed value back to the row cell and the editor,
                        // so the display matches Rg rather than what was typed.
                        Liste.Items[e.Ligne].data[_FenetreVente.Montant.Index].donnee = li.Rg;

                        Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie].Donnee = Liste.Items[e.Ligne].data[_FenetreVente.Montant.Index].donnee;

                        // Totals are recomputed before the discount check and the cash handling
                        // below, because both read _TotalDebit or TotalDetVte.
                        _ReCalculTotalReg();
                        if (li.Reglement.IsRemiseManuel)
                        {
                            // The zero test prevents a division by zero when the sale has no
                            // detail total.
                            if (TotalDetVte != 0)
                            {

                                // vRG is the discount as a fraction of the total. The percentage
                                // cap P100Remise is compared against vRG * 100.
                                decimal vRG = Math.Abs(li.Rg / TotalDetVte);
                                if (ParamVente.OptionVente.BP100Remise)
                                {
                                    if ((vRG * 100) > ParamVente.OptionVente.P100Remise)
                                    {
                                        // Caps the amount at P100Remise percent of the total.
                                        // Decimal Math.Round rounds to a whole number before
                                        // dividing by 100, leaving at most two decimals. Example:
                                        // total 200, cap 10, typed 30 gives a ratio of 0.15; 15 >
                                        // 10, so Rg = 2000 / 100 = 20.
                                        li.Rg = Math.Round(TotalDetVte * ParamVente.OptionVente.P100Remise) / 100;
                                        Liste.Items[e.Ligne].data[_FenetreVente.Montant.Index].donnee = li.Rg;
                                        Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie].Donnee = li.Rg;
                                        Liste.Invalidate();
                                    }
                                }
                            }
                            // _CalculP100Remise is still called when TotalDetVte is zero, with
                            // that zero total.
                            _CalculP100Remise(Liste.Items[e.Ligne], li, TotalDetVte);
                            //change le montant de la ligne taxe "interne"
                            TModReg vtaxeinterne = _DebitEncours.ModRegs.RechercherReg(ComportementReglement.OptionDetaxeÉligible, ComportementReglement.CréditImmédiat);
                            // The tax-refund lines depend on the discounted total. Each one,
                            // immediate and deferred, is recomputed unless floating refunds are
                            // enabled and it already holds a non-zero amount.
                            if (vtaxeinterne != null)
                            {
                                if (!ParamVente.OptionVente.DetaxeFlottant || vtaxeinterne.Rg == 0)
                                {
                                    vtaxeinterne.Rg = _CalCulDetaxe();
                                    vtaxeinterne.Quarantaine = 0;
                                    // The grid row is found through the line's index in ModRegs,
                                    // which relies on the grid and ModRegs being in the same
                                    // order.
                                    int index = _DebitEncours.ModRegs.IndexOf(vtaxeinterne);
                                    Liste.Items[index].data[_FenetreVente.Montant.Index].Decimal = vtaxeinterne.Rg;
                                }
                            }
                            vtaxeinterne = _DebitEncours.ModRegs.RechercherReg(ComportementReglement.OptionDetaxeÉligible, ComportementReglement.Créditdiferré);
                            if (vtaxeinterne != null)
                            {
                                if (!ParamVente.OptionVente.DetaxeFlottant || vtaxeinterne.Rg == 0)
                                {
                                    // The deferred refund line takes the negated refund, matching
                                    // the negative sign used for Créditdiferré above.
                                    vtaxeinterne.Rg = - _CalCulDetaxe();
                                    vtaxeinterne.Quarantaine = 0;
                                    int index = _DebitEncours.ModRegs.IndexOf(vtaxeinterne);
                                    Liste.Items[index].data[_FenetreVente.Montant.Index].Decimal = vtaxeinterne.Rg;
                                }
                            }
                            Liste.Invalidate();
                        }
                        // Needs both EspèceSeul and CommerçantCarte, a non-negative amount and an
                        // active terminal option. The terminal is only started when the edit was
                        // confirmed with Tab.
                        if ((li.Reglement.ComportementReglement & (ComportementReglement.EspèceSeul
                            | ComportementReglement.CommerçantCarte)) == (ComportementReglement.EspèceSeul | ComportementReglement.CommerçantCarte)  
                            && li.Rg >= 0 && ProtConcert.OptionTPE.OptionTpe.Actif)
                        {
                            if (Liste.TabPress)
                            {
                                // The current user's name and profile are passed to the terminal
                                // through a rights-message object built from a fresh front-end
                                // context.
                                ContexteFrontEnd cont = new LienSGBDM.ContexteFrontEnd(new DesignProgress.Traitment());
                                UMsgLogCSTRights sms = new UMsgLogCSTRights(cont.UserParam.Username, CSTRights.V, cont.UserParam.No_Profil);
                                // Tpe takes the line amount, the till, the currency code, a newly
                                // created port, the owner form and the callback. The callback runs
                                // when the terminal reports back.
                                Tpe vtest = new Tpe(
                                    li.Rg, InfoVente.Caisse, ProtConcert.OptionTPE.OptionTpe.CodeMonnaie
                                    , ProtConcert.OptionTPE.OptionTpe.TpePort.CreatePort(), _FenetreVente.GetForm()
                                    , this.OVentesTPE_ApresParentReactive, sms);
                                vtest.Run();
                            }
                        }
                        else if ((li.Reglement.ComportementReglement & (ComportementReglement.EspèceSeul
                            | ComportementReglement.CommerçantCarte)) == ComportementReglement.EspèceSeul && li.Rg >= 0)
                        {
                            // EspèceSeul without CommerçantCarte: the remaining debit is put on
                            // the line that RechercherRegMoins returns for EspèceSeul.
                            TModReg mreg = _DebitEncours.ModRegs.RechercherRegMoins(ComportementReglement.EspèceSeul);

                            if (mreg == null)
                            {
                                // No such line exists yet. A negative _TotalDebit creates a new
                                // line with a clone of this line's payment type, so the shared
                                // TReglement is not modified, and gives it the whole remaining
                                // debit. Otherwise nothing is owed back, so the front-end lock is
                                // released and focus returns to the search field.
                                if (_TotalDebit < 0)
                                {
                                    mreg = new TModReg();
                                    mreg.SetReglement(
                                        (TReglement)(li.Reglement as ICloneable).Clone());
                                    mreg.No_LigVte = this._DebitEncours.No_Interne;
                                    mreg.Rg = _TotalDebit;
                                    Liste.ColSelect = _FenetreVente.Montant.PosIndex;
                                    Liste.AddLigne(mreg, true);
                                }
                                else
                                {
                                    _VerrouFT = false;
                                    _FenetreVente.ControlRecherche.Focus();
                                }
                            }
                            else
                            {
                                // The remaining debit is added to the existing line. If the sum
                                // would be exactly zero, that line is selected and deleted instead
                                // of being kept at 0.
                                if (mreg.Rg + _TotalDebit != 0)
                                {
                                    mreg.Quarantaine = 0;
                                    Liste.ColSelect = _FenetreVente.Montant.PosIndex;
                                    mreg.Rg = mreg.Rg + _TotalDebit;
                                    Liste.Selected = _DebitEncours.ModRegs.IndexOf(mreg);
                                    Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie].Donnee = mreg.Rg;
                                }
                                else
                                {
                                   Liste.Selected = _DebitEncours.ModRegs.IndexOf(mreg);
                                   SuppressionReglement();
                                }
                            }
                            // The true argument asks _ReCalculTotalReg for its variant after the
                            // cash line has been created, changed or removed.
                            _ReCalculTotalReg(true);
                        }
                        else if ((li.Reglement.ComportementReglement & (ComportementReglement.EspèceSeul
                            | ComportementReglement.CommerçantCarte)) == ComportementReglement.Monnaie && li.Rg >= 0)
                        {
                            TModReg mreg = _DebitEncours.ModRegs.RechercherRegMoins(ComportementReglement.EspèceSeul);

                            if (mreg == null)
                            {
                                // A new line copies InfoVente.ReglementES rather than the edited
                                // line's payment type.
                                mreg = new TModReg();
                                mreg.SetReglement(
                                    (TReglement)(InfoVente.ReglementES as ICloneable).Clone());
                                mreg.No_LigVte = this._DebitEncours.No_Interne;
                                mreg.Rg = _TotalDebit;
                                Liste.ColSelect = _FenetreVente.Montant.PosIndex;
                                Liste.AddLigne(mreg, true);
                            }
                            else
                            {
                                mreg.Quarantaine = 0;
                                Liste.ColSelect = _FenetreVente.Montant.PosIndex;
                                mreg.Rg = _TotalDebit + mreg.Rg;
                                Liste.Selected = _DebitEncours.ModRegs.IndexOf(mreg);
                                Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie].Donnee = mreg.Rg;
                            }
                            _ReCalculTotalReg(true);
                        }
                        //Si c'est la derniere ligne de reglement, on quitte la ligne
                        else if (e.Ligne == Liste.Items.Count - 1 && Liste.TabPress)
                        {
                            _VerrouFT = false;
                            _FenetreVente.ControlRecherche.Focus();
                        }
                    }
                    else if (t.ToString().ToUpper() == Abandon)
                    {
                        (Liste.ControlSaisies[_FenetreVente.Montant.TypeSaisie] as iDefaut).Defaut();
                        // Abandon resets the editor to its default, deletes the selected payment
                        // line and rejects the edit. The return skips _CalCulCarte.
                        SuppressionReglement();
                        e.Valide = false;
                        return; 
                    }
                }
                else
                {
                    e.Valide = false;
                }
            }
            else if (c == _FenetreVente.DonneeReg)
            {
                if (Liste.ControlSaisies[_FenetreVente.DonneeReg.TypeSaisie].OnValidating())
                {
                    TModReg mtemp = (TModReg)Liste.GetChampDeReference(e.Ligne);
                    object[] vparam = (object[])Liste.ControlSaisies[_FenetreVente.DonneeReg.TypeSaisie].Donnee;
                    if (vparam[0].ToString().ToUpper() == Abandon)
                    {
                        (Liste.ControlSaisies[_FenetreVente.DonneeReg.TypeSaisie] as iDefaut).Defaut();
                        SuppressionReglement();
                        return;
                    }
                    //Écrire les données dans le mod reg
                    ComportementReglement vcomporte = (ComportementReglement)vparam[1];
                    if ((vcomporte & ComportementReglement.Échéance) == ComportementReglement.Échéance)
                    {
                        mtemp.Date_Dif = (DateTime)vparam[0];
                    }
                    // Foreign-currency line: Rg is zeroed and totals recomputed without it
                    // (argument false), so nsolde is the balance still due, excluding this line.
                    if ((vcomporte & ComportementReglement.DevisesOblige) == ComportementReglement.DevisesOblige)
                    {
                        mtemp.ValeurDevise = Convert.ToDecimal(vparam[0]);
                        mtemp.Rg = 0;
                        _ReCalculTotalReg(false);
                        decimal nsolde = _TotalDetVte - _TotalReg;
                        // When the typed foreign amount equals the balance converted into that
                        // currency (passed through _DeviceSup when DeviseSup is on), Rg is set to
                        // nsolde exactly. This avoids a residue from converting back. Example:
                        // balance 100 shown as 110.00; typing 110.00 settles exactly 100, not the
                        // back-converted figure.
                        if (ParamVente.OptionVente.DeviseSup)
                        {
                            if (Math.Round(mtemp.ValeurDevise, Parametre.CurrentUser.Params.Comportement.TailleDecimal)
                                != Math.Round(_DeviceSup(mtemp.Reglement.Monnaies.ToConvert(nsolde, InfoVente.Monnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal)), Parametre.CurrentUser.Params.Comportement.TailleDecimal))
                            {
                               
                                // Otherwise the foreign amount is converted into the sale currency
                                // and used as is.
                                mtemp.Rg = InfoVente.Monnaie.ToConvert(mtemp.ValeurDevise, mtemp.Reglement.Monnaies, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                            }
                            else
                            {
                                mtemp.Rg = nsolde;
                            } 
                        }
                        else
                        {
                            if (Math.Round(mtemp.ValeurDevise, Parametre.CurrentUser.Params.Comportement.TailleDecimal)
                                != mtemp.Reglement.Monnaies.ToConvert(nsolde, InfoVente.Monnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal))
                            {
                                mtemp.Rg = InfoVente.Monnaie.ToConvert(mtemp.ValeurDevise, mtemp.Reglement.Monnaies, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                            }
                            else
                            {
                                mtemp.Rg = nsolde;
                            } 
                        }
                        
                        // The amount cell is refreshed here because Rg was derived, not typed.
                        Liste.Items[e.Ligne].data[_FenetreVente.Montant.Index].donnee = mtemp.Rg;
                        _ReCalculTotalReg();
                    }
                    // Needs both Indexe and IntervalleRemise. The value is taken as an amount in
                    // SDMonnaie and converted into the sale currency.
                    if ((vcomporte & (ComportementReglement.Indexe | ComportementReglement.IntervalleRemise))
                        == (ComportementReglement.Indexe | ComportementReglement.IntervalleRemise))
                    {
                        mtemp.ValeurDevise = Convert.ToDecimal(vparam[0]);
                        mtemp.Rg = InfoVente.Monnaie.ToConvert(mtemp.ValeurDevise, InfoVente.SDMonnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                        Liste.Items[e.Ligne].data[_FenetreVente.Montant.Index].donnee = mtemp.Rg;
                        _ReCalculTotalReg();
                    }
                    // Percentage discount: IntervalleRemise without IntervalleRemiseTVA. vparam[0]
                    // is a fraction, so 0.10 means 10 percent.
                    if ((vcomporte & (ComportementReglement.IntervalleRemise | ComportementReglement.IntervalleRemiseTVA))
                        == ComportementReglement.IntervalleRemise)
                    {
                        decimal vRG = Convert.ToDecimal(vparam[0]);
                        if (ParamVente.OptionVente.BP100Remise)
                        {
                            if ((vRG * 100) > ParamVente.OptionVente.P100Remise)
                            {
                                // An over-cap rate is replaced by P100Remise / 100. It is stored
                                // back in the cell and editor as a new array with the line's own
                                // flags. Example: cap 10, typed 0.25: 25 > 10, so the rate becomes
                                // 0.10.
                                vRG = (decimal)ParamVente.OptionVente.P100Remise / 100;
                                Liste.Items[e.Ligne].data[_FenetreVente.DonneeReg.Index].donnee =
                                    new object[] { Math.Abs(vRG), mtemp.Reglement.ComportementReglement };
                                Liste.ControlSaisies[_FenetreVente.DonneeReg.TypeSaisie].Donnee =
                                    new object[] { Math.Abs(vRG), mtemp.Reglement.ComportementReglement };
                            }
                        }
                        // The discount amount is the rate applied to the detail total, rounded by
                        // the sale's discount rounding rule to the user's decimal count. Example:
                        // 200 at 0.10 gives 20.
                        mtemp.Rg = InfoVente.OptionsVente.ArrondiRemise.Round(TotalDetVte * vRG, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                        Liste.Items[e.Ligne].data[_FenetreVente.Montant.Index].donnee = mtemp.Rg;

                        ((Listes.BListView)Liste).Invalidate();
                    }
                    // Reason entry: the text becomes both the debit's label and the window note.
                    if ((vcomporte & (ComportementReglement.Raison)) == ComportementReglement.Raison)
                    {
                        _DebitEncours.Libelle = (string)vparam[0];
                        _FenetreVente.Note = (string)vparam[0];
                    }
                    if ((vcomporte & (ComportementReglement.SaisieCarte)) == ComportementReglement.SaisieCarte)
                    {
                        // Card number typed in the payment line: the rechargeable card is read
                        // with that code (ContexteCarte of OVentes.Contextes), then checked; each failed
                        // check removes the payment line.
                        string vresult = ((string)vparam[0]).Trim();
                        // The edit stays open while the card lookup runs in the background. The
                        // completion handler then decides whether to remove the line or move on to
                        // the amount.
                        e.Valide = false;
                        if (vresult != "")
                        {
                            TCP_Carte carte = null;
                            DesignProgress.Traitment vWaitCarte = new DesignProgress.Traitment();
                            // The lookup runs in the Traitment worker through a direct SQL reader.
                            // carte stays null when no card matches the code.
                            vWaitCarte.TraitmentProc += delegate(DesignProgress.Traitment Source, ProgressStats Stats)
                            {
                                SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                                reader.RawTraitement += delegate(SQLDirectReader Reader)
                                {
                                    carte = TCP_Carte.CreateCP_CarteCode(vresult, Reader);
                                };
                                reader.Execute(Source);
                            };
                            vWaitCarte.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                            {
                                // Each check runs only if the previous ones passed, and a failure
                                // removes the line from _DebitEncours. The card is attached to the
                                // line before checking, and the move to the amount cell is made in
                                // every found-card case.
                                if (Error == null && carte != null)
                                {
                                    mtemp.SetCP_Carte(carte);
                                    torbeZo.OptionCP option = carte.CP_Param.OptionCarte;
                                    // A card whose Date_Validite is MinValue has no expiry date.
                                    // With RecalculValidite, an expired card is still accepted for
                                    // recharge.
                                    if (!option.Rechargeable)
                                    {
                                        MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'est pas rechargeable"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        _DebitEncours.SuppressionReglement(mtemp);
                                    }
                                    else if (!carte.Vendue)
                                    {
                                        MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'a jamais été vendue. Elle ne peut pas être rechargée"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        _DebitEncours.SuppressionReglement(mtemp);
                                    }
                                    else if (carte.Date_Depart > InfoVente.Date_Vte)
                                    {
                                        MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'est pas encore valide. Elle ne peut pas être rechargée"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        _DebitEncours.SuppressionReglement(mtemp);
                                    }
                                    else if (carte.Date_Validite != DateTime.MinValue && carte.Date_Validite < InfoVente.Date_Vte && !option.RecalculValidite)
                                    {
                                        MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Cette carte n'est plus valide et ne peut pas être rechargée"), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        _DebitEncours.SuppressionReglement(mtemp);
                                    }
                                    _FenetreVente.ListReglement.EditCase(e.Ligne, _FenetreVente.Montant.PosIndex);
                                }
                                else
                                {
                                    MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Aucune carte de trouvée.\nPour sortie de ce champ de saisie taper \"ab\"."), LoadPack.Translate("Erreur de saisie"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            };
                            // BeginExecute returns at once, so the lookup does not block this
                            // handler. The return below skips the last-row handling and
                            // _CalCulCarte.
                            vWaitCarte.BeginExecute(_FenetreVente.GetForm());
                        }
                        return;
                    }
                    // This if has no braces: the whole else-if chain, including the final plain
                    // recalculation, only runs on the last row after a Tab confirmation.
                    if (e.Ligne == Liste.Items.Count - 1 && Liste.TabPress)
                        if ((mtemp.Reglement.ComportementReglement & ComportementReglement.DevisesOblige) == ComportementReglement.DevisesOblige)
                        {
                            // With fixed rates or fixed refunds, focus goes to the search field
                            // and the grid is rebuilt synchronously. With floating ones, the line
                            // stays as it is for a manual amount.
                            if (!ParamVente.OptionVente.TauxFlottant)
                            {
                                _FenetreVente.ControlRecherche.Focus();
                                Liste.GeneListeNonThread();
                            }
                        }
                        else if ((mtemp.Reglement.ComportementReglement
                            & ComportementReglement.OptionDetaxeÉligible) == ComportementReglement.OptionDetaxeÉligible)
                        {
                            if (!ParamVente.OptionVente.DetaxeFlottant)
                            {
                                _FenetreVente.ControlRecherche.Focus();
                                Liste.GeneListeNonThread();
                            }
                        }                        
                        else if ((mtemp.Reglement.ComportementReglement & ComportementReglement.IntervalleRemise)
                                  == ComportementReglement.IntervalleRemise)
                        {
                                // Percentage discount lines always leave the grid once their rate
                                // is entered, since the amount was already derived above.
                                _FenetreVente.ControlRecherche.Focus();
                                Liste.GeneListeNonThread();
                        }
                        else
                            _ReCalculTotalReg();
                }
                else
                {
                    e.Valide = false;
                }
            }
            // Refreshes card-related state after any amount or data change that did not return
            // early.
            _CalCulCarte();
        }

        /// <summary>
        /// Terminal callback. Only the final Valide and Echec statuses close the terminal form. On
        /// either status the selected payment line is locked with ActiveVerrouTPE, which
        /// ListReglement_CanEditLine then treats as not editable. Then totals are recomputed and
        /// front-end control resumes. Any other status returns focus to the grid.
        /// </summary>
        void OVentesTPE_ApresParentReactive(object sender, ProtConcert.EventArgsTPE e)
        {
            if (e.CodeTpe == ProtConcert.StatTpe.Valide || e.CodeTpe == ProtConcert.StatTpe.Echec)
            {
                CommunicationTpe vpere = (CommunicationTpe)sender;
                vpere.CloseFrom();
                BrowseClassWrites _LVR = _FenetreVente.ListReglement;
                // The line is taken from the current selection, so it must still be the line that
                // started the terminal payment.
                TModReg t = _LVR.GetChampDeReference(_LVR.Selected) as TModReg;
                t.ActiveVerrouTPE();
                _ReCalculTotalReg();
                _FenetreVente.ControlRecherche.Focus();
                _ControleFT(true);
            }
            else
            {
                _FenetreVente.ListReglement.Focus();
                ((BListView)_FenetreVente.ListReglement).Invalidate();
            }

        }

        /// <summary>
        /// Runs when a cell is chosen for editing and redirects the edit to the cell that actually
        /// drives the line.
        /// </summary>
        private void ListReglement_SelectEdit(object sender, EventArgsEdit e)
        {
            BrowseClassWrites ListReglement = _FenetreVente.ListReglement;
            BColumnHeader c = ListReglement.Columns[e.Colonne];
            # region Moded donnee reg
            if (c == _FenetreVente.DonneeReg)
            {
                TModReg tem = (TModReg)ListReglement.GetChampDeReference(e.Ligne);
                ComportementReglement reg = tem.Reglement.ComportementReglement;
                
                // Lines that are neither CréditMonnaie nor DevisesOblige have no data to type, so
                // editing jumps to the amount cell.
                if ((reg & ComportementReglement.CréditMonnaie) == 0
                    && (reg & ComportementReglement.DevisesOblige) == 0)
                {
                    ListReglement.EditCase(e.Ligne, _FenetreVente.Montant.PosIndex);
                }                                    
            }
            #endregion
            #region Moded montant reg
            if (c == _FenetreVente.Montant)
            {
                TModReg mr = (TModReg)ListReglement.GetChampDeReference(e.Ligne);
                ComportementReglement comp = mr.Reglement.ComportementReglement;
                // Each comparison excludes lines whose masked flags are exactly one of the five
                // flags alone; combinations still pass. The line must also have IntervalleRemise.
                // The next two conditions exclude lines with floating currency rates or floating
                // tax refunds.
                if ((comp & (ComportementReglement.Indexe_TVA
                    | ComportementReglement.CréditMonnaie
                    | ComportementReglement.Monnaie
                    | ComportementReglement.CréditPrestation
                    | ComportementReglement.Remise)) != ComportementReglement.Indexe_TVA
                    && (comp & (ComportementReglement.Indexe_TVA
                    | ComportementReglement.CréditMonnaie
                    | ComportementReglement.Monnaie
                    | ComportementReglement.CréditPrestation
                    | ComportementReglement.Remise)) != ComportementReglement.CréditMonnaie
                    && (comp & (ComportementReglement.Indexe_TVA
                    | ComportementReglement.CréditMonnaie
                     | ComportementReglement.Monnaie
                     | ComportementReglement.CréditPrestation
                     | ComportementReglement.Remise)) != ComportementReglement.Monnaie
                     && (comp & (ComportementReglement.Indexe_TVA
                     | ComportementReglement.CréditMonnaie
                     | ComportementReglement.Monnaie
                     | ComportementReglement.CréditPrestation
                     | ComportementReglement.Remise)) != ComportementReglement.CréditPrestation
                     && (comp & (ComportementReglement.Indexe_TVA
                     | ComportementReglement.CréditMonnaie
                     | ComportementReglement.Monnaie
                     | ComportementReglement.CréditPrestation
                     | ComportementReglement.Remise)) != ComportementReglement.Remise
                     
                     && (comp & (ComportementReglement.IntervalleRemise))
                     == ComportementReglement.IntervalleRemise)
                    if ((comp & ComportementReglement.DevisesOblige) != ComportementReglement.DevisesOblige
                        || !ParamVente.OptionVente.TauxFlottant)
                        if ((comp & ComportementReglement.OptionDetaxeÉligible) == 0
                            || !ParamVente.OptionVente.DetaxeFlottant)
                        {
                            // Percentage discount lines are edited through their rate in the data
                            // column, not directly through the amount.
                            if ((comp & ComportementReglement.IntervalleRemise) == ComportementReglement.IntervalleRemise)
                            {
                                ListReglement.EditCase(e.Ligne, _FenetreVente.DonneeReg.PosIndex);
                            }
                        }
                
            }
            #endregion
        }

        /// <summary>
        /// Decides whether a payment line may be edited at all. Setting e.Valide to false refuses
        /// the edit, and no selection refuses it too.
        /// </summary>
        private void ListReglement_CanEditLine(object sender, EventArgsEdit e)
        {
            BrowseClassWrites ListReglement = _FenetreVente.ListReglement;
            if (((BListView)ListReglement).SelectValide())
            {
                TModReg li = ListReglement.GetChampDeReference(e.Ligne) as TModReg;
                ComportementReglement comport = li.Reglement.ComportementReglement;
                // Change lines and terminal-locked lines are read-only. The exception is
                // tax-refund eligible lines when floating refunds are enabled; that case is
                // handled by the empty block, which keeps e.Valide as it was.
                if ((comport & ComportementReglement.Monnaie) == ComportementReglement.Monnaie || li.VerrouTPE)
                {
                    if ((comport & ComportementReglement.OptionDetaxeÉligible) != 0
                        && ParamVente.OptionVente.DetaxeFlottant)
                    {
                    }
                    else
                        e.Valide = false;
                }
                else if ((comport & ComportementReglement.Indexe_TVA) == ComportementReglement.Indexe_TVA
                      || (comport & ComportementReglement.IndexeConfirm) == ComportementReglement.IndexeConfirm
                      || (comport & ComportementReglement.CréditMonnaie) == ComportementReglement.CréditMonnaie
                      || (comport & ComportementReglement.CréditPrestation) == ComportementReglement.CréditPrestation
                      || (comport & ComportementReglement.Remise) == ComportementReglement.Remise)
                {
                    // These credit, index and discount behaviours become read-only once the line
                    // has a readable BonRetour.
                    if (li.BonRetour.ReadOk())
                    {
                        e.Valide = false;
                    }
                }
                else if ((comport & (ComportementReglement.CarteCommerçant))
                        == (ComportementReglement.CarteCommerçant))
                {
                    // Card-merchant lines cannot be edited once they are flagged CreationCarte.
                    if (li.CreationCarte)
                    {
                        e.Valide = false;
                    }
                }
            }
            else
            {
                e.Valide = false;
            }

        }



        #endregion



    }

 }
