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

namespace Ventes
{
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
        // Ici nous allons gerer les touches speciales.
        public bool ActionKey(Keys Key)
        {
            // Returns true when the key was handled, false otherwise. Most keys act only in a
            // given sale phase, and any case that breaks falls through to return false.
            switch (Key)
            {
                // Each letter shortcut also accepts Shift, so the cashier does not have to care
                // about Shift.
                case Keys.Control | Keys.C:
                case Keys.Control | Keys.Shift | Keys.C:
                    if (_PhaseDeVente == PhaseDeVente.Vente)
                    {
                        // Starts a new card and clears the member, card, accounts and vouchers
                        // together, so no data from the previous customer remains on the sale.
                        // InformationHtml then redraws the customer panel.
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
                        // Nothing happens unless a valid line is selected, but the key is still
                        // reported as handled in the Vente phase.
                        if (_FenetreVente.ListDetvte.SelectValide())
                        {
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
                            // The card info window opens only for lines that carry internal card
                            // data. Other lines are ignored silently.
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
                        GestionVente.AideReglement AideTiroir = new GestionVente.AideReglement();
                        AideTiroir.ApresParentReactive += new EventHandler(aideReglement_ApresParentReactive);
                        AideTiroir.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }
                    break;

                case Keys.F3:
                    if (_PhaseDeVente == PhaseDeVente.Vente || _ModificationClient)
                    {
                        // While client modification is active, this refuses to change the client
                        // or card if the debit being replaced already holds a card that reads
                        // correctly. It uses break rather than return, so ActionKey still returns
                        // false after the message is shown.
                        if (_ModificationClient && _DebitEncours != null && _CloneDebit != null
                            && _CloneDebit.Carte != null && _CloneDebit.Carte.ReadOk())
                        {
                            MessageBox.Show(LoadPack.Translate("Vous n'avez pas l'autorisation de modifier un client ou une carte dans un débit"));
                            break;
                        }

                        // With a member already loaded, the cashier chooses between adding a
                        // member to that member's family (Yes) and creating a new client (No).
                        // Without a member, a new client is always created.
                        if (InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                        {
                            if (MessageBox.Show(_FenetreVente.GetForm(), LoadPack.Translate("Voulez-vous créer un nouveau membre au client déjà sélectionné [Oui] ou créer un nouveau client [Non]?"), LoadPack.Translate("Que voulez-vous créer?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                MembreModif _FenModif = new MembreModif();
                                AvForm.VForm Wind = _FenModif.CreateRecordWindow(_FenetreVente.GetForm());
                                Wind.Owner = _FenetreVente.GetForm();
                                Wind.ApresParentReactive += new EventHandler(Window_ApresParentReactive_Membre);
                                // Ties the new member record to the family of the current member
                                // before the empty record is loaded.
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
                        // An empty No_Interne or the "%nil%" marker means no real member is
                        // loaded, so F4 does nothing and returns false.
                        if (InfoVente.Membre != null && InfoVente.Membre.No_Interne != "" && InfoVente.Membre.No_Interne != "%nil%")
                        {
                            ClientsModif _FenModif = new ClientsModif();
                            AvForm.VForm Wind = _FenModif.CreateRecordWindow(_FenetreVente.GetForm());
                            Wind.Owner = _FenetreVente.GetForm();
                            Wind.ApresParentReactive += delegate (object sender, EventArgs e)
                            {
                                IBrowseRecordFormTemplate _Form = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
                                ChangeClient((string)_Form.GetActiveReference());
                            };
                            // Opens the client record by the member number. The callback switches
                            // the sale to whatever reference is active when the window closes,
                            // whether or not the record was validated.
                            _FenModif.LoadData(InfoVente.Membre.No_Membre, false);
                            return true;
                        }
                    }
                    break;

                case Keys.F5:
                    {
                        GestionVteBis.Reservation.ListeReservation ListeReservation;
                        string No_Membre = "";
                        // With no readable member, the reservation list is opened with an empty
                        // member number.
                        if (InfoVente.Membre != null && InfoVente.Membre.ReadOk())
                            No_Membre = InfoVente.Membre.No_Membre;
                        ListeReservation = new GestionVteBis.Reservation.ListeReservation(
                            InfoVente.No_Magasin,
                            No_Membre,
                            InfoVente.Date_Vte);
                        ListeReservation.ApresParentReactive += delegate (object sender, EventArgs e)
                        {
                            // A reservation article chosen in the list is placed in the search box
                            // in upper case and selected, ready for the next keystroke.
                            if (((IGestionVente)sender).ArticlePris)
                            {
                                _FenetreVente.ValeurRecherche = ((IGestionVente)sender).ANo_Article.ToUpper();
                                _FenetreVente.SelectAllRecherche();
                            }
                        };
                        ListeReservation.OnSelect += delegate (object source, BrowseEventDataArgs e)
                        {
                            Traitment tt = new Traitment();
                            System.Collections.Generic.Dictionary<string, string> dic = new System.Collections.Generic.Dictionary<string, string>();
                            Clients.WindowLinks.TrailerSolder Trailer = null;

                            tt.TraitmentProc += delegate (Traitment Source, ArrayList ValToSend)
                            {
                                try
                                {
                                    // When the first ready connection is the database the
                                    // reservations were browsed from, they are turned straight
                                    // into sale lines here. Otherwise they are packed as solder
                                    // references together with the remote database details and
                                    // carried in a TrailerSolder.
                                    if (new IAboR().GetConnexionFirstReady(dic) == ((BrowseMelmezoRecord)source).BaseDeDonnee)
                                    {
                                        GestionVteBis.GestionVente.ListeReservation.Navigateur Navigateur = (GestionVteBis.GestionVente.ListeReservation.Navigateur)e.navigateur;
                                        // The array is sized to the browse selection, so an empty
                                        // selection gives an empty array.
                                        TReservation[] Resvs = new TReservation[Navigateur.Selection.Count];
                                        for (int i = 0; i < Navigateur.Selection.Count; i++)
                                        {
                                            int Pos = Navigateur.Selection[i];
                                            Resvs[i] = (TReservation)((BrowseMelmezoRecord)source).reqSelect.GetID(Pos);
                                        }
                                        GestionVteBis.GestionVente.ListeReservation.GestionVente ListGVente = new GestionVteBis.GestionVente.ListeReservation.GestionVente(Resvs);

                                        // This branch always builds a TrailerSolder from the
                                        // current sale and the debit's FPoint, so the check below
                                        // passes or fails on its Apres lines.
                                        Trailer = new TrailerSolder(InfoVente, _DebitEncours.FPoint);
                                        if (SafetyConnexion.IfConnectionOpen())
                                        {
                                            ListGVente.BeginEdit();
                                            ListGVente.Execute();
                                            ((IGestVte)ListGVente).ApresRafraichier(false);
                                            ListGVente.ExecuteFinish(false);
                                        }
                                    }
                                    else
                                    {
                                        GestionVteBis.GestionVente.ListeReservation.Navigateur Navigateur = (GestionVteBis.GestionVente.ListeReservation.Navigateur)e.navigateur;
                                        int[] Positions = new int[e.navigateur.Selection.Count];
                                        TReservation[] Resvs = new TReservation[e.navigateur.Selection.Count];
                                        WindowSource ws = new WindowSource();
                                        for (int i = 0; i < e.navigateur.Selection.Count; i++)
                                        {
                                            int Pos = Navigateur.Selection[i];
                                            TReservation Resv = Resvs[i] = (TReservation)((BrowseMelmezoRecord)source).reqSelect.GetID(Pos);
                                            bool Existe = false;
                                            foreach (SolderReference r in ws.TrailsSolders)
                                            {
                                                // A reservation counts as already listed when both
                                                // its key and its link address match. The key is the
                                                // reference, a pipe and No_Resa, so reference "R1"
                                                // with No_Resa "7" gives "R1|7". The check keeps one
                                                // reservation from being added twice to
                                                // TrailsSolders.
                                                if (r.GetReference() == Resv.GetReference() + "|" + Resv.No_Resa && ((BrowseMelmezoRecord)source).BaseDeDonnee.Link.Adresse == r.Link)
                                                {
                                                    Existe = true;
                                                    break;
                                                }
                                            }
                                            if (!Existe)
                                            {
                                                ws.TrailsSolders.Add(new SolderReference(
                                                    Resv.GetReference() + "|" + Resv.No_Resa,
                                                    ((BrowseMelmezoRecord)source).BaseDeDonnee.Link.Adresse,
                                                    SolderReference.TypeSolder.Reservation));
                                            }
                                        }
                                        // If nothing was added to TrailsSolders, Trailer stays
                                        // null and the check below records a loading error.
                                        if (ws.TrailsSolders.Count > 0)
                                        {
                                            Trailer = new TrailerSolder(
                                                            InfoVente,
                                                            _DebitEncours.FPoint,
                                                            ws,
                                                            new TDataDatabase(
                                                                ((Clients.BMelmezoRecord)source).BaseDeDonnee.Link.Display,
                                                                ((Clients.BMelmezoRecord)source).BaseDeDonnee.Server,
                                                                ((Clients.BMelmezoRecord)source).BaseDeDonnee.Base,
                                                                Positions,
                                                                Resvs));
                                        }
                                    }

                                    // The processing step reports back only through dic. It stores
                                    // either a Problematic message or the trailer as binary, never
                                    // both, and the completion handler reads whichever one is
                                    // present.
                                    if (Trailer == null || Trailer.Apres == null || Trailer.Apres.Count == 0)
                                        dic[TraitmentDataConstantes.Problematic] = SolderReference.GetError(LoadPack.Translate("Echec de chargement des réservations"));
                                    else
                                        dic[TraitmentDataConstantes.Trailer] = Trailer.ConvertToBinary(true).Value;
                                }
                                catch (Exception ex)
                                {
                                    formatDioalog.Afficher(LoadPack.Translate("Problematic"), AvTools.VSql.AvertirCallSiThrow(LoadPack.Translate("Erreur de chargement des réservation."), ex), dic);
                                }
                            };

                            // A thrown Error takes precedence over any Problematic entry left in
                            // dic. Problematique stays null only when the processing succeeded.
                            tt.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                            {
                                string Problematique = null;
                                if (Error != null)
                                {
                                    Problematique = AvTools.VSql.AvertirCallSiThrow(LoadPack.Translate("Erreur de chargement des réservations."), Error);
                                }
                                else
                                {
                                    if (dic.ContainsKey(TraitmentDataConstantes.Problematic))
                                        Problematique = dic[TraitmentDataConstantes.Problematic];
                                    else
                                        Problematique = null;
                                }
                                if (Problematique == null)
                                {
                                    // Trailer is the same captured variable the processing step
                                    // may already have set. If the binary conversion fails, the
                                    // exception is only written to the console and Trailer keeps
                                    // that earlier value.
                                    Vegas.AssocieBinary(dic, TraitmentDataConstantes.Trailer,
                                        delegate (TObjectAssoc Valeur)
                                        {
                                            Trailer = new TrailerSolder().ConvertToObject((OBinaryMemoStream)Valeur.Value);
                                            return true;
                                        },
                                         delegate (Exception ex)
                                         {
                                             Console.WriteLine(ex.ToString());
                                             return false;
                                         }
                                        );
                                    if (Trailer != null)
                                    {
                                        // The current debit is kept in _CloneDebit before it is
                                        // replaced. The F3, F6 and F10 guards test
                                        // _CloneDebit.Carte, and the discount is copied only when
                                        // that previous debit was empty.
                                        _CloneDebit = _DebitEncours;
                                        _FenetreVente.SupprimerLigneVide();

                                        // Blank lines are removed first, so the reservation lines
                                        // come right after the real sale lines.
                                        _DebitEncours = _FenetreVente.ListDetvte.AddLigne(Trailer.GetLigVte, false, Vegas.TaillesChampDetail[TypeChamp.Desig]);
                                        if (_CloneDebit.IsEmpty())
                                            _FenetreVente.Remise.Valeur = _DebitEncours.Remise;

                                        _FenetreVente.ControlRecherche.RootParent().ReadsEsc();
                                        _FenetreVente.ControlRecherche.ParentFocus();
                                        SetValeurEnter(EnterMode.NewReservationWRecherche);
                                        // Selects the last line in the list and opens the detail
                                        // column (PosIndex 2) for editing, so the cashier
                                        // continues on the newly loaded lines.
                                        _FenetreVente.ListDetvte.Selected = _FenetreVente.ListDetvte.Items.Count - 1;
                                        _FenetreVente.DetVte.PosIndex = 2;
                                        _FenetreVente.DetVte.SetForegroundTo(false);
                                        ((Control)_FenetreVente.ListDetvte).Focus();
                                        _FenetreVente.ListDetvte.EditCase(_FenetreVente.ListDetvte.Selected, _FenetreVente.DetVte.PosIndex);

                                        _FaireSortirDescription();
                                        _FenetreVente.SetMonnaie(_DebitEncours.No_Monnaies);
                                        _FenetreVente.ReCalculMonnaie(_DebitEncours.Total, Vegas.TaillesChampDetail[TypeChamp.Devise]);
                                        // The sale phase is forced back to Vente, and any pending
                                        // Enter prompt is cleared so an earlier question does not
                                        // apply to the loaded reservations.
                                        _PhaseDeVente = PhaseDeVente.Vente;
                                        EnterValueAsk = null;
                                        EnterValueGoOnIfAsk = false;
                                    }
                                }

                                if (Problematique != null)
                                    MessageBox.Show(Source.GetForm(), LoadPack.Translate(Problematique));
                            };
                            // The processing and completion delegates above run through this
                            // Traitment, and the sale window is passed to BeginExecute.
                            tt.BeginExecute(_FenetreVente.GetForm());
                        };
                        ListeReservation.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }

                case Keys.F6:
                    // Customer search is also available in the Recherche phase and during client
                    // modification, unlike F3.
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
                        // The article help window gets the order and sale-line options, the sale
                        // date, the currency and the store, so it can search in this sale's
                        // context.
                        GestionVteBis.AideArticle AideArticle = new GestionVteBis.AideArticle(InfoVente.OptionsVente.ListeDesMagasin, InfoVente.OptionsVente.LigneCommande, InfoVente.OptionsVente.LigneDateCommande, quaveZa.ParamVente.OptionVente.LigneVente, InfoVente.Date_Vte, InfoVente.No_Monnaies, InfoVente.No_Magasin);
                        AideArticle.ApresParentReactive += new EventHandler(aideArticle_ApresParentReactive);
                        AideArticle.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }

                    break;

                case Keys.F8:
                    // The till utilities open only between sales and when no modification is in
                    // progress.
                    if (_PhaseDeVente == PhaseDeVente.Recherche && !EnModif)
                    {
                        new GestionVente.UtilitaireCaisse() { InfoVente = InfoVente }.ShowOwned(_FenetreVente.GetForm());
                        return true;
                    }
                    break;

                case Keys.Control | Keys.F8:
                    // This is the only shortcut with no phase check. Statistics for the sale date,
                    // store and till open in any state.
                    Statistiques.Utilitaires UtilStat = new Statistiques.Utilitaires();
                    UtilStat.DataContextChange(InfoVente.Date_Vte, InfoVente.No_Magasin, InfoVente.Caisse);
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
                        // Only in the Vente phase.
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
                        if (InfoVente.Carte != null)
                        {
                            // Only Bon and Fidelite card actions open a dialog. For any other
                            // action, or when there is no card, nothing is shown but the key is
                            // still treated as handled.
                            switch (InfoVente.Carte.TypeCarte.OptionCarte.ActionCarte)
                            {
                                case TypeCarte.Bon:
                                    _DebitEncours.CalCulCarte(InfoVente.Carte, InfoVente.No_Magasin, InfoVente.Date_Vte, InfoVente.ReglementRF, CurrentUser.Params.Comportement.TailleDecimal);
                                    // CalCulCarte must run first so that CalculTotalCarte totals
                                    // values that are up to date. Total and LigVte are filled
                                    // through the ref parameters.
                                    decimal Total = 0;
                                    int LigVte = 0;
                                    _DebitEncours.CalculTotalCarte(ref Total, ref LigVte, InfoVente.Carte.TypeCarte);
                                    GestionVente.GestionPoint GestionPoint = new GestionVente.GestionPoint(Total, InfoVente.Date_Vte, _DebitEncours);
                                    GestionPoint.Carte = InfoVente.Carte;
                                    GestionPoint.N_Point = _DebitEncours.N_Point;
                                    GestionPoint.No_Magasin = InfoVente.No_Magasin;
                                    GestionPoint.Avant = _DebitEncours.ListCadeaux;
                                    // The option is cast through object to reach the point-card
                                    // type before its Cheque flag is read.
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
                                    // With a commission advantage, the gift dialog is limited to
                                    // gifts only.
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
                        AnnulationDebit(false);
                        return true;
                    }
                    break;

                case Keys.F12:
                    if (_PhaseDeVente == PhaseDeVente.Recherche && !EnModif)
                    {
                        RepCommon.ParameCaisse Param = new RepCommon.ParameCaisse();
                        // Closing is limited to one day, one store and one till: the start and end
                        // of each range are the same value, and AllCaisse is false.
                        Param.DateDeb = InfoVente.Date_Vte;
                        Param.DateFin = InfoVente.Date_Vte;
                        List<string> ListMagasin = new List<string>();
                        ListMagasin.Add(InfoVente.No_Magasin);
                        Param.ListMagasin = ListMagasin;
                        Param.CaisseDeb = InfoVente.Caisse;
                        Param.CaisseFin = InfoVente.Caisse;
                        Param.AllCaisse = false;

                        // The day-end run starts only if this verification step completes without
                        // error; see FinJournee_TraitmentComplete.
                        VerifieEtCloture(_FenetreVente.GetForm(), Param, new Traitment.TraitmentCompleteEventHandler(FinJournee_TraitmentComplete));
                        return true;
                    }
                    break;

                case Keys.Control | Keys.F12:
                    if (_PhaseDeVente == PhaseDeVente.Recherche && !EnModif)
                    {
                        RepCommon.ParameCaisse Param = new RepCommon.ParameCaisse();
                        Param.DateDeb = InfoVente.Date_Vte;
                        Param.DateFin = InfoVente.Date_Vte;
                        List<string> ListMagasin = new List<string>();
                        ListMagasin.Add(InfoVente.No_Magasin);
                        Param.ListMagasin = ListMagasin;
                        Param.CaisseDeb = InfoVente.Caisse;
                        Param.CaisseFin = InfoVente.Caisse;
                        Param.AllCaisse = false;

                        // Uses the same single-day, single-till range as F12, but runs the bank
                        // deposit instead of till closing.
                        RemiseBanque(_FenetreVente.GetForm(), Param, new Traitment.TraitmentCompleteEventHandler(RemiseEnBanque_TraitmentComplete));
                        return true;
                    }
                    break;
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
                        // When no valid line is selected but lines exist, index 1 is selected
                        // before the salesperson column is edited.
                        if (_FenetreVente.ListDetvte.SelectValide())
                        {
                            _SelectVendeur();
                            return true;
                        }
                        else if (_FenetreVente.ListDetvte.Items.Count > 0)
                        {
                            _FenetreVente.ListDetvte.Selected = 1;
                            _SelectVendeur();
                            return true;
                        }
                    }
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
        /// Opens the salesperson cell of the selected sale line for editing.
        /// </summary>
        void _SelectVendeur()
        {
            _FenetreVente.ListDetvte.Focus();
            _FenetreVente.ListDetvte.EditCase(_FenetreVente.ListDetvte.Selected, _FenetreVente.Vendeur.PosIndex);
        }

        /// <summary>
        /// Runs day-end only after the verification completed without error. Errors are left to the
        /// Traitment.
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
        /// Runs the bank deposit only after the verification completed without error.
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
        /// Applies the loyalty gift choice when the dialog closes with OK. Focus always returns to
        /// the search box, even on cancel.
        /// </summary>
        void GestionCadeaux_ApresParentReactive(object sender, EventArgs e)
        {
            GestionVente.GestionCadeaux Gestion = (GestionVente.GestionCadeaux)sender;
            if (Gestion.DialogResult == DialogResult.OK)
            {
                TFidelite fidelite = ((TFidelite)(object)InfoVente.Carte.TypeCarte.OptionCarte);
                // The cheque choice is written back into the card type's options, so it stays in
                // effect for later calculations on this card.
                fidelite.Cheque = Gestion.EnChequeCadeaux;

                _DebitEncours.Cadeaux = Gestion.Cadeaux;
                _DebitEncours.ListCadeaux = Gestion.Apres;

                decimal Remise = 0;
                // The cash discount comes only from amount-only gifts (no article), and only when
                // neither cheques nor gift mode is selected. For example, lines of 5 × 2 and 3.5 ×
                // 1 give 13.5.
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

                TModReg R = _DebitEncours.ModRegs.RechercherRemise(ComportementReglement.Cadeaux);
                // A zero discount, or gift mode, removes the existing gift payment unless it is
                // already marked for deletion.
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
                    // The first discount creates a gift payment line cloned from the sale's
                    // ReglementRF, linked to this debit's number.
                    if (R == null)
                    {
                        R = new TModReg();
                        R.SetReglement((TReglement)InfoVente.ReglementRF.Clone());
                        R.No_LigVte = _DebitEncours.No_Interne;
                        _FenetreVente.ListReglement.AddLigne(R, false, 0);
                    }

                    // The payment is touched only when the amount changed or a deleted line must
                    // be brought back.
                    if (Remise != R.Rg || R.Quarantaine == TypeQuarantaine.Suppression)
                    {
                        R.Rg = Remise;
                        // The payment list is locked while its row and the debit's payments are
                        // updated together.
                        lock (_FenetreVente.ListReglement as BrowseClassWrites)
                        {
                            int pos = _DebitEncours.ModRegs.IndexOf(R);
                            // A live line is updated in place, in column 2, and the payment totals
                            // are recalculated. A line that was in quarantine is restored and the
                            // whole list is rebuilt.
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
        /// Same as the loyalty handler, but for point cards. The discount depends only on the
        /// cheque flag, and there is no gift-mode case.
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
                // Only a gift payment that is not in quarantine is removed. Lines already in
                // quarantine are left as they are.
                if (Remise == 0)
                {
                    if (R != null)
                    {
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
        /// Switches the sale to the created or edited client only when its record was validated.
        /// </summary>
        void Window_ApresParentReactive_Membre(object sender, EventArgs e)
        {
            IBrowseRecordFormTemplate _Form = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
            if (_Form.GetIfRecordValidated())
            {
                ChangeClient((string)_Form.GetActiveReference());
            }
        }

        void aideReglement_ApresParentReactive(object sender, EventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                if (_PhaseDeVente == PhaseDeVente.Vente)
                {
                    // The chosen payment help value replaces the search text. Compare the article
                    // help, which appends to it.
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
                    // The article code is appended to the text already in the search box, then
                    // selected.
                    _FenetreVente.ValeurRecherche += ((GestionVteBis.AideArticle)sender).Ret.Trim();
                    _FenetreVente.SelectAllRecherche();
                }
            }
        }

        void aideClient_ApresParentReactive(object sender, EventArgs e)
        {
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                // An empty return means no customer was chosen, so the sale stays unchanged.
                if (((GestionVente.AideClient)sender).Ret != "")
                {
                    // The phase is checked again because it may have changed while the dialog was
                    // open.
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
