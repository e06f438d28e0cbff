using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Browse;
using DesignProgress;
using LienSGBDM;
using LoadResources;
using Parametre;
using AvForm;
using TelleLio;
using TelleLio.Lieur;
using AvTextBox;
using norteRo.Metier.Mouvement;
using Listes;
using RepCommon;
using RepGestionBase;
using VegaControl;

namespace Mouvements
{
	/// <summary>
	/// Affiche les lignes des mouvements.
	/// </summary>
    internal partial class LignesReception : VForm, ILigneMouvement
    {
		/// <summary>
		/// Index de la donnée personnalisée contenant le numéro du critère.
		/// </summary>
		private const int ID_NO_CRITMOD = 1;

		/// <summary>
		/// Index de la donnée personnalisée contenant le code de l'entête.
		/// </summary>
		private const int ID_CODE_ENT = 2;

		/// <summary>
		/// Index de la donnée personnalisée contenant le multi de la ligne.
		/// </summary>
		private const int ID_LIGMULTI = 3;

		/// <summary>
		/// Index de la donnée personnalisée contenant le numéro du magasin.
		/// </summary>
		private const int ID_NO_MAGASIN = 4;

		/// <summary>
		/// Index de la donnée personnalisée contenant le flag d'annulation.
		/// </summary>
		private const int ID_ANNULATION = 5;

		/// <summary>
		/// True si on désire que la fenêtre se représente toute seule (pour un bon créer à la volée).
		/// </summary>
		private bool _GetIfWantToBeRecalled;

		/// <summary>
		/// Permet de savoir si le changement de sélection n'est pas dut à l'initialisation.
		/// </summary>
		/// <remarks>Initialise à 0 s'incrémente de 1 lorsque l'utilisateur change de magasin.</remarks>
		private int _Test;

		/// <summary>
		/// Contient la liaison avec la fenêtre mère.
		/// </summary>
		private GenericLieurFiche _Lieur;

		/// <summary>
		/// Contient le numéro de l'en-tête en cours de l'affichage ou null si non connu.
		/// </summary>
		private long? _LastNo_EntRec;

		/// <summary>
		/// Contient l'objet contenant les réceptions courantes.
		/// </summary>
        private DatasCdeRec _DatasCdeRec = null;

		/// <summary>
		/// True si le bon est verrouillé pour la modification.
		/// </summary>
		private bool _EntLock;

        #region // ILigneMouvement : Implementation de ILigneMouvement

        /// <summary>
        /// Contient l'objet d'encapsulation des mouvements (Propriété en lecture et écriture)
        /// </summary>
        public DatasCdeRec DatasCdeRec { get => _DatasCdeRec; set => _DatasCdeRec = value; }

		#endregion

		/// <summary>
		/// Constructeur par défaut.
        /// <para>Ce constructeur est utilisé par formulateur pour charger la fiche et traiter tous les sous
        ///       formulaires, il n'est pas conseillé de utilisez.</para>
		/// </summary>
		public LignesReception()
		{
			// Init runs InitializeComponent, so controls exist before any field is used.
			Init();
		}

		/// <summary>
		/// Charge l'objet de données, et affiche le numéro de l'explorateur spécifié.
		/// </summary>
		/// <param name="NoLig">Numéro de l'explorateur à sélectionner.</param>
		/// <param name="NoMag">Numéro du magasin sur lequel charger l'explorateur.</param>
		/// <param name="Parent">Fenêtre parent.</param>
		public void LoadMvt(string NoLig, string NoMag, VForm Parent)
        {
			long? noEnt = null;
			DatasCdeRec datascderec = null;
			SGBDM.Action(Parent,
				delegate(ContexteFrontEnd c)
				{
					ContexteMetier cs = (ContexteMetier)c;
					// NoLig must convert to a 64-bit integer; Convert.ToInt64 throws on any other
					// text before the query runs.
					noEnt = (long?)cs.SQLReader("SELECT no_entmvt FROM ligmvt WHERE ligmvt.no_ligmvt = " + Convert.ToInt64(NoLig).ToString());
					if (!noEnt.HasValue)
					{
						throw new ArgumentException("Impossible de trouver l'entête de réception !".Translate());
					}
					//n'autorise pas la modif si ce n'est pas fait
					bool autorise = false;
					// Full modification is granted only if data were already loaded with a
					// MetierEntrer; otherwise the header is reloaded without it.
					if (_DatasCdeRec != null && _DatasCdeRec.MetierEntrer != null)
					{
						autorise = _DatasCdeRec.MetierEntrer.ModifFull;
					}
					datascderec = DatasCdeRec.LoadEntete(c, MetierMvt.TypeRealMvt.Reception, noEnt.Value, false, autorise);

				},
				delegate(Traitment t)
				{
					// These fields are assigned in the completion delegate, after the load action
					// has finished.
					_DatasCdeRec = datascderec;
					_LastNo_EntRec = noEnt;
					// A load that returns no header is refused here, as in the constructor.
					if (!_DatasCdeRec.MetierEntrer.IsOneEntete)
					{
						throw new ArgumentException("Impossible d'éditer le bon, aucun entête !".Translate());
					}
					_CheckRights();
					//On Récupère le Select
					if (NoMag != string.Empty)
					{
						if (NoMag == "0")
						{
							avMagasin1.SetAllMagasinActive();
						}
						else
						{
							avMagasin1.SetNoMagasin(NoMag);
						}
						((ListeAvecBouton) browse1).SelectReference = NoLig;
					}
					// The window is shown only after the rights check, so locked buttons are
					// already disabled when it appears.
					ShowOwned(Parent);
				}, null);
        }

		/// <summary>
		/// Vérifie les droits sur ce fichier pour griser les boutons d'action.
		/// </summary>
		private void _CheckRights()
		{
			bool EntLock;
			bool rdroit = false;

			//Récupération du type de mouvement saisi
			var mvt = _DatasCdeRec.MetierEntrer.GetAllMvtFlagType();

			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_RECEPTIONS))
			{
				switch (mvt)
				{
				case TypeMvt.Reception:
				case TypeMvt.Reservation:
				case TypeMvt.CustomerAwaiting:
					rdroit = true; //Filtrage sur bon autorisés ok
					break;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_AJUSTEMENT_STOCK))
			{
				if (mvt == TypeMvt.StockAdjustmentPlus || mvt == TypeMvt.StockAdjustmentMinus)
				{
					rdroit = true;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_PRIX))
			{
				if (mvt == TypeMvt.PriceChange || mvt == TypeMvt.PriceTariffing)
				{
					rdroit = true;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_CREATION_MODELE))
			{
				if (mvt == TypeMvt.CreationModelWithTariffs)
				{
					rdroit = true;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_DEMANDE_ETIQUETTES))
			{
				if (mvt == TypeMvt.DemandeEtiquettes)
				{
					rdroit = true;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_RETOURS_FOURNISSEUR))
			{
				if (mvt == TypeMvt.SupplierReturnsWithAvoir ||
						mvt == TypeMvt.SupplierReturns
						|| mvt == TypeMvt.SupplierReturnsDelivery)
				{
					rdroit = true;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_STOCK_INITIAL))
			{
				if (mvt == TypeMvt.InitialStockReceipt)
				{
					rdroit = true;
				}
			}
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.DROIT_BON_TRANSFERTS_FOURNISSEURS))
			{
				switch (mvt)
				{
				case TypeMvt.TransferOrderSent:
				case TypeMvt.TransferOrderReceived:
				case TypeMvt.TransferOrderSend:
					rdroit = true;
					break;
				}
			}

			// Without the general modification right, every right granted by a movement type above
			// is cancelled, so this check must stay after all the grants.
			if (!SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.ACCES_MODIFICATION_BONS))
			{
				rdroit = false;
			}
			// A header already updated stays locked whatever the user's rights, so this test must
			// come before the service comparison.
			if (_DatasCdeRec.MetierEntrer.GetAllFlagMaj() == OpMaj.ADejaMisAjour)
			{
				EntLock = true;
			}
			else if (SGBDM.Replicateur.CurrentService.BaseNUR == (Convert.ToInt64(_LastNo_EntRec) & 0x3FFF))
			{
				EntLock = !rdroit;
			}
			else
			{
				EntLock = true;
			}

			// The lock is kept so that browse1_SelectedIndexChanged cannot re-enable the buttons
			// disabled below when the selection changes.
			_EntLock = EntLock;
			if (EntLock)
			{
				vButtonCloturer.Enabled = false;
				vButtonCreate.Enabled = false;
				vButtonDelete.Enabled = false;
				vButtonModify.Enabled = false;
			}
		}

		/// <summary>
		/// Affiche la fenêtre.
		/// </summary>
		/// <param name="Parent">Parent de la fenêtre.</param>
		public void ShowForm(Form Parent)
		{
			// Unlike LoadMvt, this shows the window without loading any data or checking rights.
			Show(Parent);
		}

		/// <summary>
		/// Constructeur simple créer un fiche lignes sur un nouveau magasin depuis la fiche des entêtes.
		/// </summary>
		/// <param name="objentete">Objet Données en cours.</param>
		/// <param name="GetIfWantToBeRecalled">True: Fenêtre se recréer si elle est fermée en cliquant sur la croix.</param>
        public LignesReception(DatasCdeRec objentete, bool GetIfWantToBeRecalled)
		{
			Init();
			_DatasCdeRec = objentete;
			// The last header number is set only when a single header number exists; otherwise it
			// stays null.
			if (_DatasCdeRec.MetierEntrer.GetOneNoEntete() != null)
			{
				_LastNo_EntRec = Convert.ToInt64(_DatasCdeRec.MetierEntrer.GetOneNoEntete());
			}
			//raise exception si l'entéte est vide.
            if (!_DatasCdeRec.MetierEntrer.IsOneEntete)
			{
				throw new ArgumentException("Impossible d'éditer le bon, aucun entête !".Translate());
			}
			// Stored after the header check, so a constructor that throws leaves the flag unset.
			_GetIfWantToBeRecalled = GetIfWantToBeRecalled;
		}

		/// <summary>
		/// Régénére l'affichage.
		/// </summary>
		public void RefreshBrowse()
		{
			StringBuilder sql = new StringBuilder();
			if (_DatasCdeRec.MetierEntrer.GetAllEntMulti() != null)
			{
				sql.AppendFormat("e.annulation = false and e.entmulti = '{0}'", _DatasCdeRec.MetierEntrer.GetAllEntMulti());
			}
			// When all stores are shown there is no store filter and the store column is
			// displayed; a single store hides it.
			if (avMagasin1.Checked)
			{
				bMagasin.Montrer();
			}
			else
			{
				// " AND " is needed only when the multi condition above was written; otherwise the
				// store filter is the whole where clause.
				if (_DatasCdeRec.MetierEntrer.GetAllEntMulti() != null)
				{
					sql.Append(" AND ");
				}
				// Only placeholder {1}, the chosen store, is inserted; the first argument fills
				// {0}, which does not appear in the format.
				sql.AppendFormat("e.no_magasin = '{1}'", _DatasCdeRec.MetierEntrer.GetAllEntMulti(), avMagasin1.Choix);
				bMagasin.Cacher();
			}

			browse1.SqlAddWhere = sql.ToString();
			browse1.GeneListe();
		}

		/// <summary>
		/// Procédure standard d'initialisation.
		/// </summary>
		private void Init()
		{
			InitializeComponent();
			browse1.ChaineMessage = "Les quantités en réception de la ligne vont être annulées";
			browse1.ChaineMessageMulti = "Les quantités en réception des lignes sélectionnées vont être annulées";

			// bCodeRef is formatted again further down with the same arguments.
			AutoFormat.ForceFormat(bCodeRef, FormatHeaderType.CodeRefM, "m", "c");

			AutoFormat.ForceFormat(bLigne, FormatHeaderType.CodeLigne, "l");
			AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Magasin, "mag");
			AutoFormat.ForceFormat(bModeles, FormatHeaderType.CodeModele, "m", "n1", "n2", "n3", "n4", "c");
			AutoFormat.ForceFormat(bCodeRef, FormatHeaderType.CodeRefM, "m", "c");
			AutoFormat.ForceFormat(bCategorie1, FormatHeaderType.Categorie1, "c1");
			AutoFormat.ForceFormat(bCategorie2, FormatHeaderType.Categorie2, "c2");
			AutoFormat.ForceFormat(bCategorie3, FormatHeaderType.Categorie3, "c3");
			AutoFormat.ForceFormat(bCategorie4, FormatHeaderType.Categorie4, "c4");
			AutoFormat.ForceFormat(bSaison, FormatHeaderType.Saison, "s");
			AutoFormat.ForceFormat(bCollection, FormatHeaderType.Collection, "col");
			AutoFormat.ForceFormat(bRFS, FormatHeaderType.RFS, "rfs");
			AutoFormat.ForceFormat(bMarque, FormatHeaderType.Marque, "mf");
			AutoFormat.ForceFormat(bLibCrit, FormatHeaderType.LibCriteres, "c");
			AutoFormat.ForceFormat(bLibMod, FormatHeaderType.LibModele, "m");
			// Devises du magasin
			AutoFormat.ForceFormat(bpa, FormatHeaderType.Defaut, "mag");
			AutoFormat.ForceFormat(bpv, FormatHeaderType.Defaut, "mag");
			AutoFormat.ForceFormat(bpvht, FormatHeaderType.Defaut, "mag");
			AutoFormat.ForceFormat(bPam, FormatHeaderType.Defaut, "mag");
			AutoFormat.ForceFormat(bPvm, FormatHeaderType.Defaut, "mag");

			// Links the list to the parent form through column 1.
			_Lieur = GenericLieurFiche.CreateForAddCol(browse1, 1);
			// Until RefreshBrowse sets the real filter, this condition keeps the list empty.
			browse1.SqlAddWhere = "l.no_entmvt = '0'";

			//Sur fermeture
			Closed += LignesReception_Closed;
		}
		
		/// <summary>
		/// Appelée lors de la fermeture.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void LignesReception_Closed(object sender, EventArgs e)
		{
			// Nothing is refreshed when no parent list was registered in toUpdate.
			if (_DatasCdeRec.toUpdate != null)
			{
                // Without a single header the parent list is rebuilt completely; otherwise it is
                // rebuilt on that header number.
                if (!_DatasCdeRec.MetierEntrer.IsOneEntete)
				{
					_DatasCdeRec.toUpdate.browseRec.GeneListe();
				}
				else
				{
                    _DatasCdeRec.toUpdate.browseRec.GeneListe(_DatasCdeRec.MetierEntrer.GetOneNoEntete());
				}
			}
		}

		/// <summary>
		/// Permet de modifier le libellé de la fenêtre.
		/// </summary>
		/// <param name="Title">Nouveau titre.</param>
		public void SetTitle(string Title)
		{
			Text = Title;
		}

		/// <summary>
		/// Lors d'une création de ligne.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void browse1_EventCreation(object sender, BrowseEventDataArgs e)
		{
			_DefinitionDeLaFenetre();
			//Envoi de l'objet ici
            e.BrowseContext = new object[]{ _DatasCdeRec, "", "", "", this} ;
		}

		/// <summary>
		/// Après avoir crée une ligne, permet de re-créer une ligne directement si le flag est à vrai.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void browse1_EventApresCreation(object sender, EventRecord e)
		{
			// The flag is cleared after the first use, so only one extra creation is chained from
			// a window opened to be recalled.
			if (_GetIfWantToBeRecalled)
			{
				e.CtrlModif.SetAgainFlag(true);
				_GetIfWantToBeRecalled = false;
			}
		}

		/// <summary>
		/// Pour la modification.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void browse1_EventModification(object sender, BrowseEventDataArgs e)
		{
			_DefinitionDeLaFenetre();
			// The line multi, criterion and store come from the selected row's custom data and are
			// passed as text to the entry form, in that order.
			e.BrowseContext = new object[]{ _DatasCdeRec, browse1.GetCustomData(ID_LIGMULTI).ToString(), browse1.GetCustomData(ID_NO_CRITMOD).ToString(), browse1.GetCustomData(ID_NO_MAGASIN).ToString(), this};
		}

		/// <summary>
		/// Pour la suppression.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
        private void browse1_EventSuppression(object sender, BrowseEventDataArgs e)
        {
            // Cancelling a line always uses the receipt entry form, whatever the movement type.
            browse1.TypeFormSaisie = "Mouvements.SaisieCdeRec, Mouvements";
			e.BrowseContext = new object[]{ _DatasCdeRec,browse1.GetCustomData(ID_LIGMULTI).ToString(), "", "", this};
			// Cancellation is done here through AutoAnnuleLigne, and e.Cancel stops the browse
			// from running its own deletion.
			SGBDM.Action(FindForm(), (ca) =>
			{
				_DatasCdeRec.MetierEntrer.AutoAnnuleLigne((ContexteMetier)ca, Convert.ToInt64(this.browse1.ChampDeReference));
			}, t =>
			{	
				this.browse1.GeneListe(); //Sinon ne regénère pas les cumuls absolu
			});
			// Set after the action is started, so the standard deletion never runs, whatever the
			// result of the cancellation.
			e.Cancel = true;
        }

		/// <summary>
		/// Met à jour les données pour la sauvegarde.
		/// </summary>
		private void _ReloadDatas()
		{
		}

		/// <summary>
		/// Redéfinie le titre de la fenêtre en fonction du type de bon.
		/// </summary>
        private void _DefinitionDeLaFenetre()
		{
			// Stock corrections and supplier returns use the adjustment entry form; every other
			// type uses the receipt entry form.
			switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
			{
				case TypeMvt.StockAdjustmentPlus:
				case TypeMvt.StockAdjustmentMinus:
				case TypeMvt.SupplierReturns:
				case TypeMvt.SupplierReturnsDelivery:
				case TypeMvt.SupplierReturnsWithAvoir:
					browse1.TypeFormSaisie = "Mouvements.SaisieAjustement, Mouvements";
					break;
                default:
                    browse1.TypeFormSaisie = "Mouvements.SaisieCdeRec, Mouvements";
					break;            
			}
        }
        #region Gestion de l'apparition du total des lignes

		/// <summary>
		/// Gestion du total des lignes.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void browse1_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			// With no rows there is no header code to read, so the tab takes the title without a
			// document code.
			if (browse1.Items.Count == 0)
			{
				vTabPage1.Text = _NameLigne();
			}
			else
			{
				// The document code is read from the first row, index 0, at ID_CODE_ENT.
				vTabPage1.Text = _NameLigne(ProcedureFormatage.PCode(Parametre.CurrentUser.Params, null, Convert.ToInt64(browse1.GetCustomData(0, ID_CODE_ENT))));
			}
			_ReloadDatas();
		}
        #endregion

		/// <summary>
		/// Lorsque les données ont change.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void avMagasin1_DataChanged(object sender, EventArgs e)
		{
			// Zero means the window has not been shown yet; RefreshBrowse is called explicitly
			// from LignesReception_Shown.
			if (_Test >= 1)
			{
				RefreshBrowse();
			}
		}

		/// <summary>
		/// Aprés avoir affiche la fenetre.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void LignesReception_Shown(object sender, EventArgs e)
		{
			//Affiche le Nom adéquat :
			Text = _NameBon();

			//A ce moment ci seulement !
            avMagasin1.SetActivity(_DatasCdeRec.ListeMagasins, false);
			// The counter only becomes 1 here, after SetActivity, so DataChanged events raised
			// while the store control is being filled do not reload the list before the form is
			// shown.
			_Test++;
			RefreshBrowse();
			// For a document created on the fly, the creation form opens at once through the
			// Create button.
			if (_GetIfWantToBeRecalled)
			{
				((IButtonControl)browse1.BCreer).PerformClick();
			}
		}

		/// <summary>
		/// Lors du clique sur clôturer.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void vButtonCloturer_Click(object sender, EventArgs e)
		{
			// Without a multi value there is nothing to close, and the button only closes the
			// window.
			if (_DatasCdeRec.MetierEntrer.GetAllEntMulti() != null)
			{
                string Erreur = "";
				SGBDM.Action(FindForm(), delegate(ContexteFrontEnd c)
				{
					ContexteMetier cs = (ContexteMetier)c;
					Erreur = _DatasCdeRec.MetierEntrer.Cloture(cs);
				}, delegate(Traitment t)
				{
					// A null result from Cloture means closing is refused for now and the window
					// stays open; an empty string closes silently; any other text is shown and
					// then the window closes.
					if (Erreur == null)
					{
						MessageBox.Show(this.FindForm(), "Il n'est pas possible de clôturer les bons pour le moment. Le programme doit attendre le retour sur la numérotation des références".Translate(), "Alert".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else if (Erreur != "")
					{
						MessageBox.Show(this.FindForm(), Erreur.Translate(), "Etiquette et changement de prix".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						Close();
					}
					else
					{
						Close();
					}
				});
			}
			else
			{
				// Closing without a multi value skips Cloture entirely.
				Close();
			}
		}

		/// <summary>
		/// The window closes only when the action finished without an error.
		/// </summary>
		private void enregistrement_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				Close();
			}
		}

		/// <summary>
		/// Enleve le magasin si le flag est à false.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void browse1_ApresRestaureColonnes(object sender, EventArgs e)
		{
			// Restoring saved columns can show the store column again, so it is hidden again when
			// a single store is selected.
			if (!avMagasin1.Checked)
			{
				bMagasin.Cacher();
			}
		}

		#region Gestion du nom du Bon
		/// <summary>
		/// Donne le nom du bon
		/// </summary>
		private string _NameBon()
		{
			// Transfers, reservations and customer orders share the receipts title.
			switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
			{
				case TypeMvt.Reception:
				case TypeMvt.Reservation:
				case TypeMvt.CustomerAwaiting:
				case TypeMvt.TransferOrderSent:
				case TypeMvt.TransferOrderSend:
				case TypeMvt.TransferOrderReceived: 
                    return "Réceptions".Translate();
				case TypeMvt.InitialStockReceipt:
					return "Reprise de stock".Translate();
                case TypeMvt.PriceChange:
                    return "Changements de prix".Translate();
                case TypeMvt.PriceTariffing:
                    return "Changements de tarification (PCF, PA et PV)".Translate();
                case TypeMvt.StockAdjustmentPlus:
                case TypeMvt.StockAdjustmentMinus:
					return "Corrections de stock".Translate();
				case TypeMvt.SupplierReturns:
				case TypeMvt.SupplierReturnsDelivery:
				case TypeMvt.SupplierReturnsWithAvoir:
					return "Retours fournisseurs".Translate();
                case TypeMvt.DemandeEtiquettes:
                    return "Demandes d'étiquettes".Translate();
                case TypeMvt.CreationModelWithTariffs:
                    return "Création de modèles avec tarification".Translate();

				default:
					return "Mouvements".Translate();
			}
		}
		#endregion

		#region Gestion du titre du Navigateur
		/// <summary>
		/// Donne le nom du navigateur
		/// </summary>
		private string _NameLigne()
		{
			// Unlike the document title, initial stock uses the receipt lines title here, and
			// model creation has no title of its own.
			switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
			{
				case TypeMvt.Reception:
				case TypeMvt.Reservation:
				case TypeMvt.CustomerAwaiting:
				case TypeMvt.TransferOrderSent:
				case TypeMvt.TransferOrderSend:
				case TypeMvt.TransferOrderReceived:
				case TypeMvt.InitialStockReceipt:
                    return "Lignes de réceptions".Translate();
                case TypeMvt.PriceChange:
                    return "Lignes de changements de prix".Translate();
                case TypeMvt.PriceTariffing:
                    return "Lignes de tarification (PCF, PA et PV)".Translate();
				case TypeMvt.StockAdjustmentPlus:
				case TypeMvt.StockAdjustmentMinus:
					return "Lignes de corrections de stock".Translate();
				case TypeMvt.SupplierReturns:
				case TypeMvt.SupplierReturnsDelivery:
				case TypeMvt.SupplierReturnsWithAvoir:
					return "Lignes de retours fournisseurs".Translate();
                case TypeMvt.DemandeEtiquettes:
                    return "Lignes de demandes d'étiquettes".Translate();
                default:
					return "Lignes".Translate();
			}
		}

		/// <summary>
		/// Donne le nom du navigateur avec le bon associé.
		/// </summary>
		private string _NameLigne(string Code_Bon)
		{
			// Each case must stay in step with _NameLigne() without a code, so that a list with
			// rows and an empty list show the same title.
			switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
			{
				case TypeMvt.Reception:
				case TypeMvt.Reservation:
				case TypeMvt.CustomerAwaiting:
				case TypeMvt.TransferOrderSent:
				case TypeMvt.TransferOrderSend:
				case TypeMvt.TransferOrderReceived:
				case TypeMvt.InitialStockReceipt:
                    return LoadPack.StringFormat("Lignes de réceptions du bon : {0}", Code_Bon);
                case TypeMvt.PriceChange:
                    return LoadPack.StringFormat("Lignes de changements de prix du bon : {0}", Code_Bon);
                case TypeMvt.PriceTariffing:
                    return LoadPack.StringFormat("Lignes de changements de tarification (PCF, PA et PV) du bon : {0}", Code_Bon);
                case TypeMvt.StockAdjustmentPlus:
				case TypeMvt.StockAdjustmentMinus:
					return LoadPack.StringFormat("Lignes de corrections de stock du bon : {0}", Code_Bon);
				case TypeMvt.SupplierReturns:
				case TypeMvt.SupplierReturnsDelivery:
				case TypeMvt.SupplierReturnsWithAvoir:
					return LoadPack.StringFormat("Lignes de retours fournisseurs du bon : {0}", Code_Bon);
                case TypeMvt.DemandeEtiquettes:
                    return LoadPack.StringFormat("Lignes de demandes d'étiquettes du bon : {0}", Code_Bon);
                default:
					return LoadPack.StringFormat("Lignes du bon : {0}", Code_Bon);
			}
		}
		#endregion

		/// <summary>
		/// Ferme la fenêtre.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void vButtonFermer_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Active ou désactive les boutons d'action selon le verrouillage du bon et le flag d'annulation
		/// de la ligne sélectionnée.
		/// </summary>
		/// <param name="sender">Expéditeur de l'évènement.</param>
		/// <param name="e">Argument de l'évènement.</param>
		private void browse1_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool reference = true;
			if (browse1.SelectValide())
			{
				// The cancellation flag comes from the custom data at ID_ANNULATION. With no valid
				// selection the value stays true, so every action button is disabled.
				reference = (bool) browse1.GetCustomData(ID_ANNULATION);
			}
			// Either the locked document or a cancelled line disables the four buttons; both must
			// be false to enable them.
			if (_EntLock || reference)
			{
				vButtonCloturer.Enabled = false;
				vButtonCreate.Enabled = false;
				vButtonDelete.Enabled = false;
				vButtonModify.Enabled = false;
			}
			else
			{
				vButtonCloturer.Enabled = true;
				vButtonCreate.Enabled = true;
				vButtonDelete.Enabled = true;
				vButtonModify.Enabled = true;
			}
		}

    }
}
