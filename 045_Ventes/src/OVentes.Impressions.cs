/*
 * Runs the work that follows a validated sale, drives the customer pole display, and opens the
 * sale window. When the background payment and printing step finishes, the completion handler
 * prints service tickets, refund cheques, deferred-payment vouchers, the sale ticket, the
 * prepaid-card ticket and the facturette in turn. It then either closes a modification window or
 * resets the customer and starts a new debit. Most print jobs run through a
 * DesignProgress.Traitment, and the handler blocks on an AutoResetEvent for at most 60 seconds per
 * job. The Run overloads all feed the eight-argument Run, which creates the window from a type
 * name and asks for confirmation before opening another day, till or store.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AvForm;
using System.Windows.Forms;
using Port;
using LanveTo;
using static LienSGBDM.SGBDM;
using LoadResources;
using RepCommon;
using DesignProgress;
using System.Threading;
using LienSGBDM.Impressions;

namespace Ventes
{
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
        #region Traitement apres les réglements et les impressions
        /// <summary>
        /// Called when the payment and printing Traitment ends. If Error is non-null, none of the
        /// printing or reset is done and only the input lock is released. The ExceptionHandled flag
        /// is never changed here.
        /// </summary>
        private void TraitmentFt_TraitmentComplete_GraphicProc(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            GestionBase.ClassWrite.TLigVte ligvte;

            if (Error == null)
            {
                // The debit line is the first element of the object array passed as ContextData
                // when the Traitment was started; the cast fails if that layout changes.
                ligvte = (GestionBase.ClassWrite.TLigVte)((object[])((TemplateObjet.ProgressTraitment)Source).ContextData)[0];

                // Printing only happens for a debit that is not left pending and that already has
                // a number, since N_Debit is converted to Int64 below.
                if (ligvte.DebitEnAttente == false && ligvte.N_Debit != "")
                {
                    // Optionvente collects the store, till, currency and culture settings shared
                    // by every print call in this handler. The lambdas capture it, so it must be
                    // complete before the first job starts.
                    Port.OptionVente Optionvente = new Port.OptionVente();

                    Optionvente.Date_Vte = this.InfoVente.Date_Vte;
                    Optionvente.Caisse = InfoVente.Caisse;
                    Optionvente.Code_Magasin = InfoVente.Code_Magasin;
                    Optionvente.NomMagasin = InfoVente.NomMagasin;
                    Optionvente.VilleMagasin = InfoVente.VilleMagasin;
                    Optionvente.NomSociete = InfoVente.NomSociete;
                    Optionvente.NomMonnaies = InfoVente.NomMonnaies;
                    Optionvente.SymboleMonnaies = InfoVente.SymboleMonetaire;
                    Optionvente.No_Magasin = InfoVente.No_Magasin;
                    // Without a second currency, both second-currency fields are set to empty
                    // strings rather than left null.
                    if (InfoVente.SDMonnaie != null)
                    {
                        Optionvente.NomMonnaies2 = InfoVente.SDMonnaie.Nom;
                        Optionvente.SymboleMonnaies2 = InfoVente.SDMonnaie.Symbole;
                    }
                    else
                    {
                        Optionvente.NomMonnaies2 = "";
                        Optionvente.SymboleMonnaies2 = "";
                    }
                    Optionvente.Culture = LoadResources.LoadPack.CurrentCulture;

                    // The ticket kind is read once here and passed unchanged to EditionTicketVente
                    // further down.
                    var ticket = _FenetreVente.Ticket;

                    Optionvente.Duplicata = false;
                    Optionvente.SansPrix = false;
                    Optionvente.Devise = null;

                    // Convert.ToInt64 throws if N_Debit is not numeric.
                    Optionvente.N_Debit = Convert.ToInt64(ligvte.N_Debit);
                    Optionvente.Code_Vendeur = ligvte.Vendeur.Code_Vendeur;

                    foreach (GestionBase.ClassWrite.TDetVte DetVte in ligvte.DetVtes)
                    {
                        // Quarantined lines and lines without a No_Critmod value (empty or
                        // "%nil%") are skipped before No_Critmod is converted to Int64 in the
                        // service lookup.
                        if (DetVte.Quarantaine == TypeQuarantaine.InQuarantaine)
                            continue;

                        if (DetVte.No_Critmod == "" || DetVte.No_Critmod == "%nil%")
                            continue;

                        // A service ticket is offered only for lines whose No_Critmod the
                        // ticket-service module recognises as a service. The user can fill in
                        // NoClient and Texte2 in the dialog or cancel it.
                        if (InfoVente.MetierTicketServiceGestionVente.IsService(Convert.ToInt64(DetVte.No_Critmod)))
                        {
                            // Instancie une fenêtre impressionservice
                            GestionVteBis.TicketService.ImpressionService impressionservice;

                            impressionservice = new GestionVteBis.TicketService.ImpressionService();

                            impressionservice.Init(this.InfoVente.MetierTicketServiceGestionVente.GetMetierTicketService(Convert.ToInt64(DetVte.No_Critmod)));

                            // Affiche cette fenêtre
                            impressionservice.ShowDialog(_FenetreVente.GetForm());

                            // Sort si pas d'impression à faire
                            if (impressionservice.DialogResult != DialogResult.OK)
                                continue;

                            // Each print job gets its own event. The job sets it when done, and
                            // the WaitAll below holds this handler until then.
                            AutoResetEvent AutoEvent = new AutoResetEvent(false);

                            //Lance le délégué asynchrone
                            DesignProgress.Traitment traitment = new DesignProgress.Traitment();
                            // The lambda captures the current DetVte and the dialog's values. It
                            // runs when BeginExecute starts the Traitment, not when it is
                            // attached.
                            traitment.TraitmentProc += (Traitment source, TemplateObjet.ProgressStats Stats) =>
                                {
                                    // Effectue l'impression du ticket de service
                                    ImpressionDirect.ImpressionService.ImpressionServiceHelper.ExecuteBonService(
                                            Optionvente,
                                            this.InfoVente.MetierTicketServiceGestionVente.GetMetierTicketService(Convert.ToInt64(DetVte.No_Critmod)),
                                            DetVte,
                                            impressionservice.NoClient,
                                            impressionservice.Texte2
                                    );

                                    // Signals the WaitAll below. If ExecuteBonService throws, Set
                                    // is not reached and the wait lasts the full 60 seconds.
                                    AutoEvent.Set();
                                };

                            // utilise mon délégué asynchrone
                            traitment.BeginExecute(_FenetreVente.GetForm());

                            // Waits at most 60000 ms. The return value is ignored, so after a
                            // timeout the loop moves on to the next line anyway.
                            AutoResetEvent.WaitAll(new AutoResetEvent[] { AutoEvent }, 60000, true);
                        }
                    }

                    // parcourir la liste des règlement
                    foreach (GestionBase.ClassWrite.TModReg ModReg in ligvte.ModRegs)
                    {
                        // Quarantined payments never print a cheque or a deferred voucher.
                        if (ModReg.Quarantaine == TypeQuarantaine.InQuarantaine)
                            continue;

                        // A cheque is offered when the payment behaviour, masked with (NonRendu |
                        // Remboursement) XOR TableauCarte, equals exactly Remboursement, and only
                        // if a cheque printer port is configured.
                        if ((((int)ModReg.Reglement.ComportementReglement & ((int)(NatureReglement.NonRendu | NatureReglement.Remboursement) ^ (int)TypeDeport.TableauCarte)) == (int)NatureReglement.Remboursement) && ImpressionDirect.ParamIDirect.OptionIDirect.PortCheque.IsParametrage)
                        {
                            // The culture's number format is cloned so the sale's currency symbol
                            // and the user's decimal count can be set without changing
                            // LoadPack.CurrentCulture. Example: with 2 decimals and symbol €, an
                            // amount of 12.5 is shown as 12,50 € (the exact layout depends on the
                            // culture).
                            NumberFormatInfo numberFormat = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
                            numberFormat.CurrencySymbol = InfoVente.SymboleMonetaire;
                            numberFormat.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

                            // Demande / redemande s'il y a deux cheques
                            if (MessageBox.Show(Source.GraphicsInvokeControl.FindForm(), LoadPack.StringFormat(numberFormat, "Le chèque d'un montant de {0:c} va être imprimé.\nCliquer sur Ok pour continuer.", ModReg.Rg),
                                                  LoadPack.Translate("Demande d'impression"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                            {
                                // The cheque is printed only after OK. Cancel skips it, but the
                                // deferred-voucher test below still runs for the same payment.
                                AutoResetEvent AutoEvent = new AutoResetEvent(false);

                                // The cheque takes its date and city from Optionvente and its
                                // payee from InfoVente.OrdreCheque, with the payment amount Rg.
                                OptionCheque optionCheque = new OptionCheque();
                                optionCheque.Date = Optionvente.Date_Vte;
                                optionCheque.Montant = ModReg.Rg;
                                optionCheque.OrdreCheque = InfoVente.OrdreCheque;
                                optionCheque.Ville = Optionvente.VilleMagasin;

                                //Lance le délégué asynchrone
                                DesignProgress.Traitment traitment = new DesignProgress.Traitment();
                                traitment.TraitmentProc += (Traitment source, TemplateObjet.ProgressStats Stats) =>
                                {
                                    ImpressionDirect.ImpressionCheque.GenPCheque(ModReg.Rg, optionCheque);

                                    AutoEvent.Set();
                                };

                                // utilise mon délégué asynchrone
                                traitment.BeginExecute(_FenetreVente.GetForm());

                                AutoResetEvent.WaitAll(new AutoResetEvent[] { AutoEvent }, 60000, true);
                            }
                        }

                        // Checked separately from the cheque test, so one payment can produce both
                        // a cheque and a deferred voucher. It needs the AppelRemiseDifferee flag
                        // and a configured ticket port.
                        if ((ModReg.Reglement.ComportementReglement & TypeDeport.AppelRemiseDifferee) == TypeDeport.AppelRemiseDifferee && ImpressionDirect.ParamIDirect.OptionIDirect.PortTicket.IsParametrage)
                        {
                            NumberFormatInfo numberFormat = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
                            numberFormat.CurrencySymbol = InfoVente.SymboleMonetaire;
                            numberFormat.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

                            if (MessageBox.Show(Source.GraphicsInvokeControl.FindForm(), LoadPack.StringFormat(numberFormat, "Voulez-vous imprimer un bon pour le règlement différé de {0:c}?", ModReg.Rg),
                                                  LoadPack.Translate("Demande d'impression"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                AutoResetEvent AutoEvent2 = new AutoResetEvent(false);

                                //Lance le délégué asynchrone
                                DesignProgress.Traitment traitment = new DesignProgress.Traitment();
                                traitment.TraitmentProc += (Traitment source, TemplateObjet.ProgressStats Stats) =>
                                {
                                    // The voucher receives the payment amount, its Reglement, the
                                    // debit number and the sale date.
                                    ImpressionDirect.Specifique.ImpressionSpecifique.GenBonRemiseDiff(ModReg.Rg, ModReg.Reglement, Optionvente.N_Debit, Optionvente.Date_Vte);

                                    AutoEvent2.Set();
                                };

                                // utilise mon délégué asynchrone
                                traitment.BeginExecute(_FenetreVente.GetForm());

                                AutoResetEvent.WaitAll(new AutoResetEvent[] { AutoEvent2 }, 60000, true);
                            }
                        }
                    }

                    // The first returned context value, when it is a List<string>, holds the card
                    // numbers gathered during payment. If it is missing or another type,
                    // listecarte stays null and no card ticket is offered.
                    List<String> listecarte = null;
                    if (Source.ContextReturnDatas != null)
                        listecarte = Source.ContextReturnDatas[0] as List<string>;// Recuperation du num de carte de MDC

                    // mettre ici les carte prépayé dont le num n'est pas deja recup dans le mdc/ mdr
                    if (listecarte != null)
                    {
                        // Removes from the card list each number already carried by a payment.
                        // Example: the list holds [A, B] and one payment has No_CP_Carte A, which
                        // leaves [B]. Remove drops only the first match.
                        foreach (GestionBase.ClassWrite.TModReg ModReg in ligvte.ModRegs)
                        {
                            //On enleve des carte prépayé les carte qui sont deja imprimé dans le mdc/mdr
                            if (listecarte.IndexOf(ModReg.No_CP_Carte) >= 0)
                                listecarte.Remove(ModReg.No_CP_Carte);
                        }
                    }

                    //Lance le délégué asynchrone
                    DesignProgress.Traitment traitmentTicket = new DesignProgress.Traitment();
                    // The sale ticket job has no event and no wait, so the handler goes on to the
                    // next prompts while it runs.
                    traitmentTicket.TraitmentProc += (Traitment source, TemplateObjet.ProgressStats Stats) =>
                        {
                            ImpressionDirect.ImpressionVente.EditionTicketVente(ligvte, Optionvente, ticket);
                        };

                    // utilise mon délégué asynchrone
                    traitmentTicket.BeginExecute(_FenetreVente.GetForm(), ligvte, Optionvente, ticket);

                    // Test si il y a une carte responsable on edite dans le crouissant y'a le num de carte et le nom + le texte sur le responsabilité
                    if (listecarte != null && listecarte.Count > 0 && ImpressionDirect.ParamIDirect.OptionIDirect.EditeTicketCP_Carte == true)
                    {
                        // The format is built here, but the message below has no amount
                        // placeholder.
                        NumberFormatInfo numberFormat = (NumberFormatInfo)LoadPack.CurrentCulture.NumberFormat.Clone();
                        numberFormat.CurrencySymbol = InfoVente.SymboleMonetaire;
                        numberFormat.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

                        // Asked only when cards remain after the filtering above and card-ticket
                        // editing is enabled.
                        if (MessageBox.Show(Source.GraphicsInvokeControl.FindForm(), LoadPack.StringFormat(numberFormat, "Voulez-vous imprimer le ticket de carte prépayée?"),
                              LoadPack.Translate("Demande d'impression"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            AutoResetEvent AutoEvent2 = new AutoResetEvent(false);
                            // list refers to the same List object as listecarte; it is not a copy.
                            List<String> list = listecarte;

                            //Lance le délégué asynchrone
                            DesignProgress.Traitment traitment = new DesignProgress.Traitment();
                            traitment.TraitmentProc += (Traitment source, TemplateObjet.ProgressStats Stats) =>
                            {
                                ImpressionDirect.ImpressionEdition.EditerTicketCarte(ligvte, Optionvente, list);
                                AutoEvent2.Set();
                            };

                            // utilise mon délégué asynchrone
                            traitment.BeginExecute(_FenetreVente.GetForm());

                            AutoResetEvent.WaitAll(new AutoResetEvent[] { AutoEvent2 }, 60000, true);
                        }
                    }

                    // A facturette needs the Facture ticket kind and CanFacture. An empty sale
                    // shows an error instead, and without a configured ticket port nothing is
                    // printed.
                    if ((_FenetreVente.Ticket == PortDef.Ticket.Facture && _FenetreVente.CanFacture))
                    {
                        // The invoice goes to the ticket printer as a facturette (the report launcher
                        // VReporter.LoadPrintEnvAndLaunch of the A4 invoice is not in the repository).
                        if (ligvte.DetVtes.Count == 0)
                            MessageBox.Show(_FenetreVente.GetForm(), LoadResources.LoadPack.Translate("Impossible de générer une facture pour une vente sans article !"), LoadResources.LoadPack.Translate("Erreur"));
                        else if (ImpressionDirect.ParamIDirect.OptionIDirect.PortTicket.IsParametrage)
                            ImpressionDirect.ParamIDirect.OptionIDirect.PortTicket.PrintFacturette(ligvte, Optionvente, null);
                    }
                }
                // A modification, pending or validated, closes its window.
                if (EnModif)
                {
                    // Clearing the current debit and passing null to _Promo comes before the
                    // window is closed.
                    _DebitEncours = null;
                    _Promo.SetDebit(_DebitEncours);
                    _FenetreVente.GetForm().Close();
                    // This return leaves before the _VerrouSaisie(false) call at the end of the
                    // handler.
                    return;
                }

                // le client du débit (membre, carte, comptes, bons) ne passe pas au suivant
                InfoVente.Membre = null;
                // Clearing these four fields before InitNewDebit keeps the next debit from
                // starting with this sale's customer data.
                InfoVente.Carte = null;
                InfoVente.OComptes = null;
                InfoVente.OBons = null;
                // relancer une nouvelle vente ou fermer la fenêtre si modif de vente
                InitNewDebit();
            }

            // Runs for both success and error, except on the modification path, which returned
            // earlier.
            _VerrouSaisie(false);

        }


        #endregion

        #region Afficheurs

        /// <summary>
        /// Queues one sale line for the customer display, then a refreshed total, only when a
        /// display port is configured.
        /// </summary>
        private void _AddAfficheur(GestionBase.ClassWrite.TDetVte DetVte)
        {
            // _IsAfficheur also trims the queue, so the check comes before the item is added.
            if (_IsAfficheur())
            {
                ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.ModeVente = true;

                ImpressionDirect.Afficheur.DonneeVente Donnee = new ImpressionDirect.Afficheur.DonneeVente();
                Donnee.Qte = DetVte.QT_Vte;
                Donnee.Symbole = InfoVente.SymboleMonetaire;
                Donnee.Prix = DetVte.PV;
                Donnee.PrixTotal = DetVte.PVT;
                // The descriptive text is built with _FormatDescriptif using false as its second
                // argument.
                Donnee.Text = _FormatDescriptif(DetVte, false);
                ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.QueueVente.Enqueue(Donnee);
                _AddTotal();
            }
        }

        /// <summary>
        /// Queues a total entry, but only when the line total TotalDetVte is non-zero.
        /// </summary>
        private void _AddTotal()
        {
            if (_IsAfficheur())
            {
                if (TotalDetVte != 0)
                {
                    ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.ModeVente = true;
                    ImpressionDirect.Afficheur.DonneeVente Donnee = new ImpressionDirect.Afficheur.DonneeVente();
                    decimal remise = 0;

                    Donnee.Total = true;
                    Donnee.Symbole = InfoVente.SymboleMonetaire;
                    // The discount is looked up only when a debit is in progress. The flag passed
                    // is true only when RbRemise is on and its activation date is on or before the
                    // sale date.
                    if (_DebitEncours != null)
                        remise = _DebitEncours.ModRegs.RechercherRemise(Parametre.CurrentUser.Params.Comportement.RbRemise == true && Parametre.CurrentUser.Params.Comportement.DateDActivation.Date <= this.InfoVente.Date_Vte.Date);

                    // The displayed total is net of the discount, and the remainder is the line
                    // total minus payments. Example: TotalDetVte 50, remise 5 and TotalReg 20 give
                    // a total of 45 and a remainder of 30.
                    Donnee.PrixTotal = TotalDetVte - remise;

                    Donnee.RestTotal = TotalDetVte - TotalReg;
                    Donnee.Text = LoadPack.Translate("Total du debit");
                    ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.QueueVente.Enqueue(Donnee);
                }
            }
        }

        /// <summary>
        /// Returns whether a customer display is in use, and empties its queue first when more than
        /// 10 items are waiting.
        /// </summary>
        private bool _IsAfficheur()
        {
            // Items already queued are dropped, not shown, once the count passes 10.
            if (ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.QueueVente.Count > 10)
                ImpressionDirect.Afficheur.GestionAfficheur.AfficheurEnCours.QueueVente.Clear();

            // A display counts as present only when its port object exists and its type is not
            // Aucun.
            if ((ImpressionDirect.ParamIDirect.OptionIDirect.PortAfficheur != null && ImpressionDirect.ParamIDirect.OptionIDirect.PortAfficheur.TypeDePort != ImpressionDirect.TypeDePort.Aucun))
                return true;

            return false;
        }
        #endregion

        #region RunChargeur

        /// <summary>
        /// Starts a sale with no parent list and no line number.
        /// </summary>
        public new void Run(string No_EntVte, Form Owner, DateTime DateVte, int Code_Magasin, string No_Magasin, int Caisse)
        {
            Run(No_EntVte, Owner, DateVte, Code_Magasin, No_Magasin, Caisse, null, null);
        }

        /// <summary>
        /// Same as above, with a parent list but no line number.
        /// </summary>
        public new void Run(string No_EntVte, Form Owner, DateTime DateVte, int Code_Magasin, string No_Magasin, int Caisse, Listes.ListeAvecBouton Liste)
        {
            Run(No_EntVte, Owner, DateVte, Code_Magasin, No_Magasin, Caisse, Liste, null);
        }

        /// <summary>
        /// Sets the plugin type name to the modification window before delegating, so the window
        /// created in Run comes from that type.
        /// </summary>
        public new void PluginRun(string No_EntVte, Form Owner, DateTime DateVte, int Code_Magasin, string No_Magasin, int Caisse, Listes.ListeAvecBouton Liste, string No_LigVte)
        {
            PluginVente = "Ventes.ModificationVte, Ventes";
            Run(No_EntVte, Owner, DateVte, Code_Magasin, No_Magasin, Caisse, Liste, No_LigVte);
        }

        /// <summary>
        /// Stores the sale identity and options, creates the window, then either opens it directly
        /// or goes through the day, till and store checks.
        /// </summary>
        public new void Run(string No_EntVte, Form Owner, DateTime DateVte, int Code_Magasin, string No_Magasin, int Caisse, Listes.ListeAvecBouton Liste, string No_LigVte)
        {
            InfoVente.No_EntVte = No_EntVte;
            // A null No_LigVte keeps whatever _No_LigVte already held.
            if (No_LigVte != null)
                _No_LigVte = No_LigVte;
            // Each sale takes a Clone of the shared option object as its own options.
            InfoVente.OptionsVente = quaveZa.ParamVente.OptionVente.Clone() as quaveZa.ParamVente;
            _Owner = Owner;
            _ListeParent = Liste;

            try
            {
                // The window type is resolved from the name in _PluginVente. An unknown name makes
                // Type.GetType return null and CreateInstance throw, and the error is wrapped in a
                // UEG_Exception.
                _FenetreVente = Activator.CreateInstance(Type.GetType(_PluginVente)) as IVentes;
            }
            catch (Exception e)
            {
                throw new logger.UEG_Exception(e, 16777253);

            }

            // s'il existe une liste parent et (que la date n'est pas la date du jour ou que n'est pas le NumCaisse affecté au poste ou que non l'un des magasins)
            // et si ce n'est pas la création d'un avoir
            if (Liste != null && (DateVte.Date.Date != DateTime.Today.Date || Caisse != Replicateur.CurrentToken.CodeCaisse || Replicateur.CurrentService.NoMagasin != No_Magasin) && No_LigVte == null && No_EntVte != "")
            {
                // A till-station token cannot open another store's day at all. The message is
                // shown and nothing is opened.
                if (Replicateur.CurrentUser.ProfilToken == IOLicence.TokenKind.Poste && Replicateur.CurrentService.NoMagasin != No_Magasin)
                {
                    // message d'avertissement vous ne pouvez pas modifer une journée d'un autre magasins
                    MessageBox.Show(Owner, LoadPack.Translate("Un poste caisse ne peut pas modifier une journée de ventes d'un autre magasin"), LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                else if (MessageBox.Show(Owner, LoadPack.Translate("Le magasin, la caisse ou la date de la journée de ventes ne correspond pas au poste ou à la date d'aujourd'hui.\nVoulez-vous continuer?"),
                                  LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // _MsgJournee records the day's date, store and till for the authorisation
                    // request.
                    _MsgJournee = new RepGestionBase.Utilitaire.MessageLog.MsgLogin();
                    _MsgJournee.Nofication = true;
                    _MsgJournee.Date = DateVte;
                    _MsgJournee.CodeMagasin = Code_Magasin;
                    _MsgJournee.Caisse = Caisse;

                    // on ne le fait que si l'autorisation est autorisée par le gerant mais sans apres relacher l'ouverture du mot de passe
                    if (LanveTo.VBVerrou.Autorisation(IOLicence.CSTRights.GestionVte_ModhistoWrite, IOLicence.CSTRights.GestionVte_ForceApresRelacheModWrite, Owner, _MsgJournee, new TemplateObjet.TemplateDelegateP<object>(_Vente_ApresParentReactive)))
                    {
                    }

                }
            }
            else
            {
                // The same day, till and store, a new sale, or a call without a parent list opens
                // the window directly.
                _Run();
            }
        }
        #endregion

    }
}
