/*
 * Finishes opening the sales window once a background load completes. The callback `de` unpacks an
 * object array of loaded settings into InfoVente and fields, then wires every window event: debit
 * search, cashier entry, the sale-detail and payment lists, context menus, closing and keys. When
 * an existing debit is being modified, it restores that debit, its card and its gift list before
 * the window is shown. After `ShowOwned` it either displays that debit or starts a new one, and
 * checks the touch screen last. All handlers route into shared members such as ActionKey,
 * _DebitEncours and the running totals, so they depend on this wiring having run first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LanveTo;
using AvTextBox;
using GestionBase;
using GestionVte;
using Listes;
using Browse;
using RepCommon;
using PlugIns;
using Base = GestionBase.ClassWrite;

using DL = LoadResources.LoadPack;
using Parametre;
using TemplateObjet.ParamsControl;
using ODesignProgress = DesignProgress;
using GestionVteBis.Cartepaiement;
using RepGestionSQL;
using ProtConcert;
using GestionVte.Lot;
using VegaControl;

namespace Ventes
{
	#region FrmVente
    public partial class OVentes : TelleLio.Lieur.IOVentes
    {
    	#region Déclaration de Variables

        /// <summary>
        /// Static, so one list of card types is shared by every OVentes instance.
        /// </summary>
        public static List<Base.TTypeCarte> LTypeCartes = new List<Base.TTypeCarte>();

        /// <summary>
        /// Keeps only the first two characters of the translated text, so any translation must be
        /// at least two characters long or Substring throws when the type is first used.
        /// </summary>
        public static readonly string Abandon = DL.Translate("AB Abandon de la saisie en cours").Substring(0, 2);

        /// <summary>
        /// Holds the identity of one debit (line number, store, till, sale date, country) together
        /// with the two flags that describe how it blocks the close.
        /// </summary>
        private class InfoDebit
        {
            public string No_LigVte = "";
            public string No_Magasin = "";
            public int Caisse = 0;
            public DateTime Date_Vte = DateTime.MinValue;
            public int Code_Magasin = 0;
            public string No_Pays = "";
            /// <summary>
            /// A debit that blocks the close: suspended (true) or still in a transaction (false),
            /// and whether its lock was freed.
            /// </summary>
            public bool DebitEnAttente = false;
            public bool Liberated = false;

            public InfoDebit()
            {
            }

            /// <summary>
            /// Sets only the two flags; every identity field keeps its default of empty string,
            /// zero or DateTime.MinValue.
            /// </summary>
            public InfoDebit(bool DebitEnAttente, bool Liberated)
            {
                this.DebitEnAttente = DebitEnAttente;
                this.Liberated = Liberated;
            }
        }

        /// <summary>
        /// Pairs a decimal value with an integer type that starts at -1 and a value that starts at
        /// 0.
        /// </summary>
        private class TypeSA
        {
            public decimal Donnee = 0;
            public int type = -1;
        }

        /// <summary>
        /// Extends RechercheCode with an amount, a prepaid card number and a member number, all
        /// starting at zero or empty.
        /// </summary>
        private class RechercheCodeMontant : RechercheCode
        {
            public decimal Montant = 0;
			public string No_CP_Carte = "";
			public string No_Membre = "";
        }

		#endregion

		// Callback synchronization

        private void de(ODesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // If the load failed, nothing is unpacked, no handler is attached and the window is
            // never shown from here.
            if (Error != null) return;

        	if (((object[]) Source.ContextReturnDatas)[0] == null) InfoVente.SDMonnaie = null;
					else InfoVente.SDMonnaie = ((object[])Source.ContextReturnDatas)[0] as Base.LMonnaies;
        	
        	// Each slot of ContextReturnDatas has a fixed meaning that must match the order the
        	// loader filled it in. Slots 5 and 6 are read only in modification mode, further down.
        	InfoVente.TaxeDefaut = ((object[]) Source.ContextReturnDatas)[1] as Base.LGroupe_Taxe;
					InfoVente.ReglementES = ((object[])Source.ContextReturnDatas)[2] as Base.TReglement;
        	InfoVente.ReglementRF = ((object[])Source.ContextReturnDatas)[3] as Base.TReglement ;
        	InfoVente.ReglementRA = ((object[])Source.ContextReturnDatas)[7] as Base.TReglement;
        	InfoVente.ParamChAuto = ((object[])Source.ContextReturnDatas)[4] as Base.TParamChAuto;
        	InfoVente.Monnaie = ((object[])Source.ContextReturnDatas)[8] as Base.LMonnaies;
            _Promo = ((object[])Source.ContextReturnDatas)[9] as GestionVte.Lot.GestionPromo.PromFE;
			_CartePrePayee = ((object[])Source.ContextReturnDatas)[10] as CartePrePayeeFE;
			InfoVente.ReglementCPP = ((object[])Source.ContextReturnDatas)[11] as Base.TReglement ;
            InfoVente.ReglementRGC = ((object[])Source.ContextReturnDatas)[12] as GestionBase.ClassWrite.TReglement;
            InfoVente.ReglementAC = ((object[])Source.ContextReturnDatas)[13] as GestionBase.ClassWrite.TReglement;

            InfoVente.ReglementAR = ((object[])Source.ContextReturnDatas)[14] as GestionBase.ClassWrite.TReglement;

            InfoVente.MetierTicketServiceGestionVente = ((object[])Source.ContextReturnDatas)[15] as norteRo.Metier.Vente.MetierTicketService.GestionVente;

			// The window needs its back-reference to this object before any of the handlers below
			// can be raised.
			_FenetreVente.SetOVentes(this);	

			_FenetreVente.Titre = DL.StringFormat("Journée de vente du {0:d} dans caisse {1} du magasin {2}", InfoVente.Date_Vte, InfoVente.Caisse, ProcedureFormatage.NomMagasin(Parametre.CurrentUser.Params, (IDonneeTransform)null, 
								new string[] { InfoVente.Code_Magasin.ToString(),InfoVente.NomMagasin,InfoVente.VilleMagasin,InfoVente.NomSociete }));

			//---------------- Saisie Débit
			_FenetreVente.ControlRecherche.PressTabKey += new EventHandler<VTextBox.EventArgTab>(ControlRecherche_PressTabKey);
			// Entering the search box runs _ControleFT(false) and clears _VerrouFT.
			_FenetreVente.ControlRecherche.Enter += delegate { _ControleFT(false); _VerrouFT = false; };

			_FenetreVente.ControlNDebit.PressTabKey += new EventHandler<VTextBox.EventArgTab>(ControlNDebit_PressTabKey);
			// F3 in the debit-number box opens the same debit search as the list button on the
			// next statement.
			_FenetreVente.ControlNDebit.KeyDown += delegate(object sender, KeyEventArgs e)
				{
					if (e.KeyCode == Keys.F3) 
					{
					RechercherDebit();
				}
			};

            _FenetreVente.RechercheParListeDebit.Click += delegate { RechercherDebit(); };

				_FenetreVente.ControlNDebit.Validated += new EventHandler(ControlNDebit_Validated);

			_FenetreVente.ControlCaissier.Validated += delegate
				{
					// An empty cashier value re-enables and refocuses the cashier box, so the sale
					// cannot start until a cashier is chosen. Otherwise the seller number and name
					// are stored before DebutDeLaVente runs.
					if (_FenetreVente.ValeurCaissier != "")
					{
						_No_Vendeur = _FenetreVente.ValeurCaissier;
						_VendeurName = _FenetreVente.ControlCaissier.Text;
						DebutDeLaVente(_FenetreVente.ValeurCaissier);
					}
					else 
					{ 
						_FenetreVente.ControlCaissier.Enabled = true; 
						_FenetreVente.ControlCaissier.Focus(); 
					} 
				};

			_FenetreVente.ControlCaissier.EvFinRecherche += delegate
			{
				// With AutoVendeur, the text is selected only when _PullsRecherche was set. The
				// flag is cleared after every search either way.
				if (InfoVente.OptionsVente.AutoVendeur)
				{
					if (_PullsRecherche) _FenetreVente.ControlCaissier.SelectAll();
				}

				_PullsRecherche = false;
			};

			// ____________ Saisie DétVte
            _FenetreVente.ListDetvte.AppelLigneParLigne = _ConstructionDetvte;
			_FenetreVente.ListDetvte.ControleLigneParLigne = _ControleLigneDetvte;
            _FenetreVente.ListDetvte.Action = _Action;

            AutoFormat.ForceFormat(_FenetreVente.Vendeur, FormatHeaderType.Code, new string[] { "" });

            _FenetreVente.Qte.FormatChamp = ColumnCasing.Specifique;
            _FenetreVente.Qte.procStyle = ProcedureFormatage.PSaisieMetrique;

			// Format d'affichage de la colonne Prix de Vente
			_FenetreVente.PVU.FormatChamp = ColumnCasing.Specifique;
			// Shows the price as ReturnDouble formats it, unless converting that text back to
			// decimal gives a different value. In that case the price is shown with four decimals,
			// so precision is not hidden in the display.
			_FenetreVente.PVU.procStyle = delegate(IParamsValues UserParams, IDonneeTransform dumbFormat, object[] Donnee)
				{
					string a = BListView.ReturnDouble(Donnee[0]);
					if (Convert.ToDecimal(BListView.ReturnDouble(a)) != Convert.ToDecimal(Donnee[0]))
						return Convert.ToDecimal(Donnee[0]).ToString("n4");
					 else return a;
				};

            // Each regeneration of the detail list restarts the amount and quantity totals from
            // zero.
            _FenetreVente.ListDetvte.ApresGenerationList += delegate { TotalDetVte = 0; TotalQte = 0; } ;
       		_FenetreVente.ListDetvte.ApresConstructionListe += ListDetvte_ApresConstructionListe;
			_FenetreVente.ListDetvte.SelectEdit += ListDetvte_SelectEdit;
			_FenetreVente.ListDetvte.CanEditLine += ListDetvte_CanEditLine;
        	_FenetreVente.ListDetvte.ValideEdit += ListDetvte_ValideEdit;
        	_FenetreVente.ListDetvte.LostFocus	+= ListDetvte_LostFocus;
            _FenetreVente.ListDetvte.EvColonneEdit += ListDetvte_EvColonneEdit;

            _FenetreVente.ListDetvte.SelectedIndexChanged += delegate
                                                                  {
                                                                      // Nothing is reconfigured when the selection is not
                                                                      // valid, but LecturePhoto still runs at the end.
                                                                      if (_FenetreVente.ListDetvte.SelectValide())
                                                                      {
                                                                          Base.TDetVte DetVte = _FenetreVente.ListDetvte.ChampDeReference as Base.TDetVte;

                                                                          if (DetVte != null && DetVte.Critmod != null && DetVte.Critmod.ReadOk())
                                                                          {
                                                                              // The quantity editor takes its unit and sale size
                                                                              // from the article model when the line has a
                                                                              // readable one. Otherwise it falls back to unit 0
                                                                              // and size 1.
                                                                              _EditBoxQte.SystemeMetrique = DetVte.Critmod.Modele.Unite;
                                                                              _EditBoxQte.Taille = DetVte.Critmod.Modele.TailleEnVente;
                                                                              _EditBoxQte.TailleConvert = DetVte.Critmod.Modele.TailleEnVente;
                                                                          }
                                                                          else
                                                                          {
                                                                              _EditBoxQte.SystemeMetrique = 0;
                                                                              _EditBoxQte.Taille = 1;
                                                                              _EditBoxQte.TailleConvert = 1;
                                                                          }
                                                                      }

                                                                      LecturePhoto();
                                                                  };

            #region Menu Contextuel

            VMenuItem ms;

            ms = new VMenuItem("-");
			_SuppListDetvte = new VMenuItem(DL.Translate("Suppression du détail vente CTRL + S)"));
			_SuppClient1 = new VMenuItem(DL.Translate("Suppression du client du débit (CTRL + C)"));
            _ModificationOptionCarte = new VMenuItem(DL.Translate("Modification de la carte pré-payée (CTRL + P)"));
            _ModificationDefectueux = new VMenuItem(DL.Translate("Motif de l'article défectueux (CTRL + D)"));
			_SuppListDetvte.Click += delegate { SuppressionDetVte(); };
			// The menu entries call ActionKey with the same key combinations as their shortcuts,
			// so the mouse and the keyboard go through one path. Deleting a detail line is the
			// exception and calls SuppressionDetVte directly.
			_SuppClient1.Click += delegate { ActionKey(Keys.C | Keys.Control); };
            _ModificationOptionCarte.Click += delegate { ActionKey(Keys.P | Keys.Control); };
            _ModificationDefectueux.Click += delegate { ActionKey(Keys.D | Keys.Control); };           

            _FenetreVente.ListDetvte.MBrowse.MenuItems.AddRange(new VMenuItem[] { ms, _SuppListDetvte, _SuppClient1, _ModificationOptionCarte, _ModificationDefectueux});
            _FenetreVente.ListDetvte.MBrowse.Popup += new EventHandler(MBrowse_PopupListDetvte);

            #endregion

			// _EditBoxQte is kept in a field so the selection handler above can reconfigure it.
			_FenetreVente.ListDetvte.ControlSaisies.Add(_EditBoxQte = new EditBoxQte());
			_FenetreVente.ListDetvte.ControlSaisies.Add(new EditBoxP100());
			_FenetreVente.ListDetvte.ControlSaisies.Add(new EditBoxReg());
			_FenetreVente.ListDetvte.ControlSaisies.Add(new EditBoxVendeur());
			_FenetreVente.ListDetvte.ControlSaisies.Add(new AvRControlComboBoxEnum(typeof(StatutVte)));
			_FenetreVente.ListDetvte.ControlSaisies.Add(new AvRControlComboBoxEnum(typeof(CarteDefaut)));
            // Only the six editors added just above get the list's LostFocus handler. Editors
            // added later would not be covered by this loop.
            for (int i = 0; i < _FenetreVente.ListDetvte.ControlSaisies.Count; i++)
                 _FenetreVente.ListDetvte.ControlSaisies[i].LostFocus += ListDetvte_LostFocus;

          	_FenetreVente.ListDetvte.SmallImageList = _ImageList;
           	_FenetreVente.ListDetvte.StyleCase.Add(_bErr);
            _FenetreVente.ListDetvte.StyleCase.Add(_bOk);

			// ____________ Saisie Règlement
			_FenetreVente.ListReglement.ApresGenerationList +=	delegate { TotalReg = 0; };
			// The payment list mirrors the detail list: TotalReg is reset on each regeneration,
			// and rows are built and checked through _ConstructionModreg and _ControleLigneModreg.
			_FenetreVente.ListReglement.SelectEdit += ListReglement_SelectEdit;
			_FenetreVente.ListReglement.ValideEdit += ListReglement_ValideEdit;
			_FenetreVente.ListReglement.CanEditLine += ListReglement_CanEditLine;
			_FenetreVente.ListReglement.ApresConstructionListe += ListReglement_ApresConstructionListe;
			_FenetreVente.ListReglement.AppelLigneParLigne = _ConstructionModreg;
            _FenetreVente.ListReglement.ControleLigneParLigne = _ControleLigneModreg;

			_FenetreVente.DonneeReg.procStyle = new ProcedureFormatage.PTransform(EditBoxDonneeReg.PTDonneeReg);
			_FenetreVente.DonneeReg.FormatChamp = ColumnCasing.Specifique;

			_FenetreVente.ListReglement.ControlSaisies.Add(new EditBoxReg());
			_FenetreVente.ListReglement.ControlSaisies.Add(new EditBoxDonneeReg());

            ms = new VMenuItem("-");
			_SuppListReglement = new VMenuItem(DL.Translate("Suppression du mode de règlement sélectionné (CTRL + N)"));
			_SuppClient2 = new VMenuItem(DL.Translate("Suppression du client du débit (CTRL + C)"));

			// As in the detail list, removing a client goes through ActionKey with Ctrl+C.
			_SuppListReglement.Click += delegate { SuppressionReglement(); };
			_SuppClient2.Click += delegate { ActionKey(Keys.C | Keys.Control); };

            _FenetreVente.ListReglement.MBrowse.MenuItems.AddRange(new VMenuItem[] { ms, _SuppListReglement, _SuppClient2 });
            _FenetreVente.ListReglement.MBrowse.Popup += new EventHandler(MBrowse_PopupListReglement);

			//----------Activation carte
			_FenetreVente.ActivationCarte.CheckedChanged += new EventHandler(ActivationCarte_CheckedChanged);

			//----------Formulaire
			_FenetreVente.GetForm().ControlFermeture += new FormClosingEventHandler(OVentes_FormClosing);
			_FenetreVente.GetForm().FormClosed += new FormClosedEventHandler(OVentes_FormClosed);

			// A key counts as handled only when ActionKey returns true for it.
			_FenetreVente.EventProcessCmdKey += delegate(object sender, EventArgProcessCmdKey e) { e.Traiter = ActionKey(e.Keys); };

			_FenetreVente.GetForm().ApresParentReactive += delegate 
				{ 
					// When the sales window becomes active again, the parent list is regenerated
					// if there is one. Otherwise the owner form is closed.
					if (_ListeParent != null) _ListeParent.GeneListe();
					else _Owner.Close(); 
				};

			////// Gestion modification du champ notes de dépot
			_FenetreVente.ControlNote.DataChanged += delegate {_DebitEncours.Libelle = _FenetreVente.Note; };
			_FenetreVente.ControlNote.PressTabKey += delegate { _FenetreVente.ControlRecherche.Focus(); };

			//Gestion Option
			if (quaveZa.ParamVente.OptionVente.OpenClavier)
			{
				OpenClavierTactile();
			}
			// Subscribed after the optional opening, so keyboard changes made later in the session
			// are also followed.
			quaveZa.ParamVente.ChangementDeClavier += new EventHandler(ParamVente_ChangementDeClavier);
			
			if (EnModif)
            {
				// Slot 5 holds the debit being modified. Its cancellation flag, and the flag on
				// its earlier copy, are cleared so the sale reopens as active.
				_DebitEncours = ((object[]) Source.ContextReturnDatas)[5] as Base.TLigVte;
				_DebitEncours.Annulation = false;
				_DebitEncours.LigVteAvant.Annulation = false;
                InfoVente.Vendeur = ((object[])Source.ContextReturnDatas)[6] as Base.LVendeur;

                // The cashier number is taken from the vendor loaded in slot 6.
                InfoVente.No_Caissier = InfoVente.Vendeur.No_Interne;

                // Appel de la fonction de lecture dans le cas d'un debit en attente
                if (_DebitEncours.DebitEnAttente)
                {
                    // Both branches hand the debit to the promotion manager. Only a suspended
                    // debit goes through _NouvelleCarte; otherwise the card is assigned to
                    // InfoVente directly.
                    _Promo.SetDebit(_DebitEncours);
                    _NouvelleCarte(_DebitEncours.Carte);
                }
                else 
                {
                    _Promo.SetDebit(_DebitEncours);
                    InfoVente.Carte = _DebitEncours.Carte;
                }

				// This reads Membre from the debit's card, so the debit is expected to carry a
				// card object.
				InfoVente.Membre = _DebitEncours.Carte.Membre;

            	// The gift list is rebuilt from scratch: first from a consumable card's discount,
            	// then from the detail lines.
            	_DebitEncours.ListCadeaux.Clear();
            	// Chargement de LigVteAvant
				_CloneDebit = _DebitEncours.LigVteAvant;

                // Gestion des carte consommable
                if (InfoVente.Carte != null && InfoVente.Carte.ReadOk() && _DebitEncours.LigVteAvant != null)
            	{
                    if (InfoVente.Carte.TypeCarte.OptionCarte.ActionCarte == torbeZo.TypeCarte.Consummable)
                    {
                        // Looks for a payment with both the Depot and Espece behaviours. If one
                        // exists, the debit's points are reset to zero. A gift with no article is
                        // then added, with the negated points of the previous version. For
                        // example, Rg 15 and previous N_Point 120 give an entry keyed "15" with
                        // Point -120 and Qte 1.
                        Base.TModReg Remise = _DebitEncours.ModRegs.RechercherRemise(ComportementReglement.Depot | ComportementReglement.Espece);
                        if (Remise != null)
                        {
                            _DebitEncours.SetNPoint(0, null);

                            Base.TLigVte.TInfoCadeaux Cadeau = new GestionBase.ClassWrite.TLigVte.TInfoCadeaux();
                            Cadeau.No_Article = "";
                            Cadeau.Montant = Remise.Rg;
                            Cadeau.Point = -_DebitEncours.LigVteAvant.N_Point;
                            Cadeau.Qte = 1;

                            _DebitEncours.ListCadeaux.Add(Cadeau.Montant.ToString(), Cadeau);
                        }

                        // The card calculation runs for every consumable card, whether or not a
                        // matching discount was found.
                        _DebitEncours.CalCulCarte(InfoVente.Carte, InfoVente.No_Magasin,
                                                         InfoVente.Date_Vte, InfoVente.ReglementRF, Parametre.CurrentUser.Params.Comportement.TailleDecimal); 
                    }
            	}
                // Gestion de l'offre cadeau
                foreach (Base.TDetVte detvte in _DebitEncours.DetVtes)
                {
                    // Lines that must not be sold, and lines that give no gift points, add no gift
                    // entry.
                    if (detvte.Quarantaine == TypeQuarantaine.NePasVendre || detvte.PointCadeaux == 0) continue;

                    Base.TLigVte.TInfoCadeaux Cadeau = new GestionBase.ClassWrite.TLigVte.TInfoCadeaux();
                    Cadeau.No_Article = detvte.No_Article;
                    Cadeau.Point = detvte.PointCadeaux;
                    Cadeau.Qte = detvte.QT_Vte;

                    // Gifts are keyed by article number; lines with the same article add their
                    // quantities into one entry.
                    Base.TLigVte.TInfoCadeaux Existant;
                    if (_DebitEncours.ListCadeaux.TryGetValue(detvte.No_Article, out Existant))
                    {
                        // The merged entry keeps the points of the current line and sums only the
                        // quantities. For example, article A with quantities 2 then 3 ends as one
                        // entry with Qte 5.
                        Cadeau.Qte += Existant.Qte;
                    }
                    _DebitEncours.ListCadeaux[detvte.No_Article] = Cadeau;
                }
			}
            
        	// The window is shown only after all handlers are attached and the debit, if any, is
        	// restored.
        	_FenetreVente.ShowOwned(_Owner);
			
			if (EnModif)
			{
				_FenetreVente.ControlNDebit.Enabled = true;
				// The debit number must convert to Int64. It becomes both the upper reference
				// _MaxNDebit and the value shown in the debit box.
				_MaxNDebit = Convert.ToInt64(_DebitEncours.N_Debit);
				_FenetreVente.ValeurNDebit = _MaxNDebit;
				AfficheDebit(_DebitEncours);
			}
			else InitNewDebit();

			//Test Ecran tactile
			Tactile();
		}
    }
    #endregion
}
