/*
 * Shows the lines of one stock transfer in a browse list, filtered by issuing and receiving store,
 * and lets the user create, modify, cancel or restore lines and close the transfer. The form is
 * either built on a transfer work environment that is already loaded, or filled later by LoadMvt,
 * which finds the header of one line and loads the transfer in a background Traitment before
 * showing itself. Both paths call _CheckRights, which sets _EntLock and disables the editing
 * buttons. Once the form is shown, RetrieveMags gathers the stores used by the transfer's lines
 * and hands them to the two store pickers, and only then lets RefreshBrowseWithCondition build the
 * list. Cancelling or restoring lines, and closing a transfer still at origin, go through the
 * replicator and reload the transfer before the list or the caller's browse is refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Listes;

using TelleLio.Lieur;

using AvForm;

using VegaControl.Templates;

using VegaControl;

using AvTextBox;

using TemplateObjet;

using Parametre;

using RepCommon;

using RepClient;

using RepGestionSQL;

using RepGestionBase;

using Browse;

using piu_Transferts;

using LienSGBDM;

using DesignProgress;
using LoadResources;

namespace Mouvements
{
	internal class LignesTransfert : VForm, ILigneMouvement
	{
		private IContainer components;
		#region >>>>>>>>>>>>>>>>>>>>> Variables <<<<<<<<<<<<<<<<<<<<<<<
		private Browse.Browse browseLig;
		private VButtonTemplate vButtonModify;
		private VButtonTemplate vButtonCreate;
		private Browse.BrowseColumnHeader bColMagE;
		private Browse.BrowseColumnHeader bColMagR;
		private Browse.BrowseColumnHeader bColQtd;
		private Browse.BrowseColumnHeader bColQta;
		private Browse.BrowseColumnHeader bcolQtt;
		private Browse.BrowseColumnHeader bColPad;
		private Browse.BrowseColumnHeader bColPvd;
		private Browse.BrowseColumnHeader bColCodeLigne;
		private Browse.BrowseColumnHeader bColPac;
		private Browse.BrowseColumnHeader bColPvc;
		private Browse.BrowseColumnHeader bColModeles;
		private Browse.BrowseColumnHeader bColTraNiveau1;
		private Browse.BrowseColumnHeader bColTraNiveau2;
		private Browse.BrowseColumnHeader bColTraNiveau3;
		private Browse.BrowseColumnHeader bColTraNiveau4;
		private Browse.BrowseColumnHeader bColLibMod;
		private Browse.BrowseColumnHeader bColLibCrit;
		private Browse.BrowseColumnHeader bColRFS;
		private Browse.BrowseColumnHeader bColCategorie1;
		private Browse.BrowseColumnHeader bColCategorie2;
		private Browse.BrowseColumnHeader bColCategorie3;
		private Browse.BrowseColumnHeader bColCategorie4;
		private VTabControl vTabControl1;
		private VTabPage vTabPage1;
		private AvMagasin avMagasinEme;
		private AvMagasin avMagasinRec;
		private VGroupBox vGroupBox1;
		private VButton vButtonFermer;
		private VButton vButtonCloturer;
		private bool _bNeedToRefreshBrowse = false;	// Permet d'éviter d'initier un Browse avec condition avant l'initialisation des Mags
		private Browse.BrowseColumnHeader bColSaison;
		private Browse.BrowseColumnHeader bColCollection;
		private Browse.BrowseColumnHeader bColMarque;
		private VButton vButtonAnnulerLigne;
		private VButton vButtonRestaurerLigne;
		#endregion

		#region >>>>>>>>>>>>>>>>>>>>> Initialisation <<<<<<<<<<<<<<<<<<<<<<<
		
		private GenericLieurFiche _Lieur;
		/// <summary>
		/// Distinct issuing store numbers found in the transfer's lines, filled by
		/// getNoMag_DatasTraitment and handed to avMagasinEme; the Contains check keeps duplicates
		/// out.
		/// </summary>
		private List<string> _No_MagasinsE = new List<string>();
		private List<string> _No_MagasinsR = new List<string>();
		/// <summary>
		/// Working environment of the loaded transfer; almost every handler reads its Transfert, so
		/// it must be set by the second constructor or by LoadMvt's completion before the form is
		/// used.
		/// </summary>
		private EnteteTransfert.OverallWorkEnv _TransfertWork;
		/// <summary>
		/// Caller's transfer list, refreshed when this form closes; LoadMvt sets it to null, so
		/// nothing is refreshed on that path.
		/// </summary>
		private Browse.Browse _BrowseTraToRefresh;
		/// <summary>
		/// True when _CheckRights finds the transfer read-only; browseLig_SelectedIndexChanged then
		/// keeps every editing button disabled.
		/// </summary>
		private bool _EntLock;
		
		public LignesTransfert()
		{
			// On drague les colonnes de type pour libelle et non code
			InitializeComponent();

			// Excludes the "Magasin" id from the browse's current filter; store filtering here
			// comes from the two pickers through SqlAddWhere.
			browseLig.CurrentFilter.ExcludeId.Add("Magasin");

			// Each column gets a field format together with the table aliases of the query: md/sd
			// for the issuing store, mc/sc for the receiving store, _v for model data, and m1/m2
			// for the prices of the issuing and receiving side.
			AutoFormat.ForceFormat(bColCodeLigne, FormatHeaderType.Ligne_Code_Ligne, new string[] { "l" });
			AutoFormat.ForceFormat(bColMagE, FormatHeaderType.Magasin, new string[]{"md","sd"});
			bColMagE.Text = "Magasin émetteur";
			AutoFormat.ForceFormat(bColMagR, FormatHeaderType.Magasin, new string[]{"mc","sc"});
			bColMagR.Text = "Magasin récepteur";
			AutoFormat.ForceFormat(bColModeles, FormatHeaderType.Ligne_Modele_MODELES_par_virgules, new string[]{"_v"});
			AutoFormat.ForceFormat(bColTraNiveau1, FormatHeaderType.Ligne_Niveau1, new string[]{"_v"});
			AutoFormat.ForceFormat(bColTraNiveau2, FormatHeaderType.Ligne_Niveau2, new string[]{"_v"});
			AutoFormat.ForceFormat(bColTraNiveau3, FormatHeaderType.Ligne_Niveau3, new string[]{"_v"});
			AutoFormat.ForceFormat(bColTraNiveau4, FormatHeaderType.Ligne_Niveau4, new string[]{"_v"});
			AutoFormat.ForceFormat(bColCategorie1, FormatHeaderType.Modele_Categorie_1, new string[]{"_v"});
			AutoFormat.ForceFormat(bColCategorie2, FormatHeaderType.Modele_Categorie_2, new string[]{"_v"});
			AutoFormat.ForceFormat(bColCategorie3, FormatHeaderType.Modele_Categorie_3, new string[]{"_v"});
			AutoFormat.ForceFormat(bColCategorie4, FormatHeaderType.Modele_Categorie_4, new string[]{"_v"});
			AutoFormat.ForceFormat(bColSaison, FormatHeaderType.Ligne_Saison, new string[]{"_v"});
            AutoFormat.ForceFormat(bColCollection, FormatHeaderType.Modele_Libelle_Collection, new string[] { "_v" });
			AutoFormat.ForceFormat(bColRFS, FormatHeaderType.Ligne_Sous_famille, new string[]{"_v"});
			AutoFormat.ForceFormat(bColMarque, FormatHeaderType.Ligne_Marque, new string[] { "_v" });
			AutoFormat.ForceFormat(bColLibCrit, FormatHeaderType.Ligne_Critere_Dimension, new string[]{"_v"});
			AutoFormat.ForceFormat(bColLibMod, FormatHeaderType.Modele_Libelle, new string[]{"_v"});
			AutoFormat.ForceFormat(bColPad, FormatHeaderType.Modele_PA_d_achat, new string[] {"m1"});
			AutoFormat.ForceFormat(bColPvd, FormatHeaderType.Modele_PV_TTC, new string[] {"m1"});
			AutoFormat.ForceFormat(bColPac, FormatHeaderType.Modele_PA_d_achat, new string[] {"m2"});
			AutoFormat.ForceFormat(bColPvc, FormatHeaderType.Modele_PV_TTC, new string[] {"m2"});

			_Lieur = GenericLieurFiche.CreateForAddCol(browseLig, 2);

			// Returns at once at this point, because _bNeedToRefreshBrowse is still false and
			// _TransfertWork may not be set yet; the first real load comes from
			// RetrieveMag_GraphicProc.
			RefreshBrowseWithCondition();
		}


		/// <summary>
		/// Opens the form on one line. NoLig is the line number, and NoMag is a receiving store to
		/// preselect: "0" selects all stores and an empty string leaves the pickers alone. The
		/// transfer is loaded by a Traitment owned by Parent, and the form is shown only if that
		/// load raises no error.
		/// </summary>
		public void LoadMvt(string NoLig, string NoMag, AvForm.VForm Parent)
		{
			string noEnt = string.Empty;
			EnteteTransfert.OverallWorkEnv traEnv = null;
			Traitment Traitment = new Traitment();

			Traitment.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
			{
				// Finds the header number of the line; if no row comes back, noEnt stays empty and
				// ChargerTransfert is called with an empty number.
				SQLDirectReader TraReader = new SQLDirectReader(SGBDM.ListeConnexions, "SELECT no_enttra FROM ligtra WHERE ligtra.no_ligtra = '" + EchapperSql(NoLig.ToString()) + "'");
				TraReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
				{
					if (SqlDataResult.DataReader.Read())
					{
						noEnt = SqlDataResult.DataReader.GetString(0);
					}
				};
				TraReader.Execute(Source);

				RepGestionBase.Utilitaire.OptionTra optionTra = new RepGestionBase.Utilitaire.OptionTra(Parametre.CurrentUser.Params);

				traEnv = new EnteteTransfert.OverallWorkEnv(SGBDM.Magasins, new ManageTransfert(CurrentUser.Params, InfosReaders.InfosCollection.Empty, optionTra));

				traEnv.Transfert.ChargerTransfert(Source, SGBDM.ListeConnexions, noEnt);


			};

			// _TransfertWork is replaced only here, after the worker part has finished without
			// error, so the form never holds a half-loaded transfer.
			Traitment.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					_TransfertWork = traEnv;			
					_CheckRights();

					// Unlike the constructor, this path also hides the create, modify and cancel
					// buttons for transfers that are not returns.
					if (_TransfertWork.Transfert.TypeTransfert == RepCommon.OpTra.Retour_Magasin || _TransfertWork.Transfert.TypeTransfert == RepCommon.OpTra.Retour_Fournisseur)
					{
						vButtonCloturer.Hide();
					}
					else
					{
						vButtonAnnulerLigne.Visible = false;
						vButtonModify.Visible = false;
						vButtonCreate.Visible = false;
					}

					_BrowseTraToRefresh = null;
					if (_TransfertWork.LieurFiche != null) _TransfertWork.LieurFiche.WindowLinesTra = this;
					switch (_TransfertWork.Transfert.MethodeSaisie)
					{
						case RepCommon.TypeTra.M_a_M:
							Text = LoadResources.LoadPack.Translate("Lignes de transfert magasin à magasin");
							break;
						case RepCommon.TypeTra.Editions:
							Text = LoadResources.LoadPack.Translate("Lignes de transfert d'éclatement dépot");
							break;
						case RepCommon.TypeTra.Multi_Mag:
							this.Text = LoadResources.LoadPack.Translate("Lignes de transfert multi-magasin");
							break;
						case RepCommon.TypeTra.Retours_Fournisseur:
							this.Text = LoadResources.LoadPack.Translate("Lignes de transfert de retour fournisseur");
							break;
					}

					if (NoMag != String.Empty)
					{
						if (NoMag == "0")
							avMagasinRec.SetAllMagasinActive();
						else
							avMagasinRec.SetNoMagasin(NoMag);

						// Asks the browse to select the requested line through its reference field
						// l.no_ligtra.
						browseLig.SelectReference = NoLig;
					}

					// Show raises Shown, which starts RetrieveMags and therefore the first list
					// load.
					Show();
				}
			};
			Traitment.BeginExecute(Parent);
		}

		/// <summary>
		/// Opens the form on a transfer that is already loaded; browseTraToRefresh is the list
		/// refreshed when this form closes, and it may be null.
		/// </summary>
		public LignesTransfert(EnteteTransfert.OverallWorkEnv transfertWork, Browse.Browse browseTraToRefresh) : this()
		{
			_TransfertWork = transfertWork;
			_BrowseTraToRefresh = browseTraToRefresh;
			_CheckRights();
			
			if (_TransfertWork.LieurFiche != null) _TransfertWork.LieurFiche.WindowLinesTra = this;
			if (_TransfertWork.Transfert.TypeTransfert == RepCommon.OpTra.Retour_Magasin || _TransfertWork.Transfert.TypeTransfert == RepCommon.OpTra.Retour_Fournisseur)
			{
				vButtonCloturer.Hide();
			}
			switch (_TransfertWork.Transfert.MethodeSaisie)
			{
				case RepCommon.TypeTra.M_a_M:
					this.Text = LoadResources.LoadPack.Translate("Lignes de transfert magasin à magasin");
					break;
				case RepCommon.TypeTra.Editions:
					this.Text = LoadResources.LoadPack.Translate("Lignes de transfert d'éclatement dépot");
					break;
				case RepCommon.TypeTra.Multi_Mag:
					this.Text = LoadResources.LoadPack.Translate("Lignes de transfert multi-magasin");
					break;
				case RepCommon.TypeTra.Retours_Fournisseur:
					this.Text = LoadResources.LoadPack.Translate("Lignes de transfert de retour fournisseur");
					break;
			}
		}

		/// <summary>
		/// Decides whether the transfer is read-only. The user must hold the right that matches the
		/// transfer type, and the status decides whether that right is enough. Example: a Terminee
		/// store-to-store transfer with Allowed_Transferts_TM passes the rights check, while a
		/// Terminee return is read-only whatever the rights.
		/// </summary>
		private void _CheckRights()
		{
			bool isReadOnly = false;
			bool isUserAllowed = false;

			OpTra typeTra = _TransfertWork.Transfert.TypeTransfert;

			// Vérifie que l'utilisateur peut intervenir sur les transferts de ce type
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(RepCommon.Constantes.Rights.Allowed_Transferts_TM) && typeTra == RepCommon.OpTra.Transfert_magasin)
			{
				isUserAllowed = true;
			}
			else if (SGBDM.Replicateur.CurrentRights.ContainsAll(RepCommon.Constantes.Rights.Allowed_Transferts_TE) && typeTra == RepCommon.OpTra.Retour_Fournisseur)
			{
				isUserAllowed = true;
			}
			else if (SGBDM.Replicateur.CurrentRights.ContainsAll(RepCommon.Constantes.Rights.Allowed_Transferts_RM) && typeTra == RepCommon.OpTra.Retour_Magasin)
			{
				isUserAllowed = true;
			}

			// Vérifie que l'opération est en possession du magasin
			RepCommon.OpMaj statut = _TransfertWork.Transfert.Statut;
			// For statuses in progress at the destination or at both ends, the result depends only
			// on the rights.
			switch (statut)
			{
				case RepCommon.OpMaj.EnCoursDestination:
				case RepCommon.OpMaj.EnCoursOrigineEtDestination:
					isReadOnly = !isUserAllowed;
					break;
				case RepCommon.OpMaj.Terminee:
					if (_TransfertWork.Transfert.TypeTransfert != RepCommon.OpTra.Transfert_magasin) { isReadOnly = true; break; }
					else
					{
						isReadOnly = !isUserAllowed;
						break;
					}
				// For any other status, the transfer can be edited only when its number matches
				// the current service's base and the user holds the right.
				default:
					// Compares the low 14 bits of the transfer number with the current service's base
					// number; long.Parse throws if the number is not numeric.
					if (SGBDM.Replicateur.CurrentService.BaseNUR == (long.Parse(_TransfertWork.Transfert.NoTransfert) & 0x3FFF))
						isReadOnly = !isUserAllowed;
					else
						isReadOnly = true;
					break;
			}

			// A finished transfer cannot be closed again from this form, whatever the rights.
			if (_TransfertWork.Transfert.Statut == RepCommon.OpMaj.Terminee)
			{
				vButtonCloturer.Enabled = false;
			}

			_EntLock = isReadOnly;		

			if (isReadOnly)
			{
				// SAV/357140
				vButtonCloturer.Enabled = false;
				vButtonAnnulerLigne.Enabled = false;
				vButtonCreate.Enabled = false;
				vButtonModify.Enabled = false;
				vButtonRestaurerLigne.Enabled = false;
			}
			else 
			{
				// SAV/357140 - if (pas retour fournisseur et pas retour mag) -> boutons désactivés (ne pas permettre à un réseau et sous-réseau de saisir des modifications dans les lignes qui seront bien inversées)
				if (_TransfertWork.Transfert.TypeTransfert != RepCommon.OpTra.Retour_Magasin && _TransfertWork.Transfert.TypeTransfert != RepCommon.OpTra.Retour_Fournisseur)
				{
					// Together with the read-only branch, this means the editing buttons stay
					// enabled only for returns that are not locked.
					vButtonCloturer.Enabled = false;
					vButtonAnnulerLigne.Enabled = false;
					vButtonCreate.Enabled = false;
					vButtonModify.Enabled = false;
					vButtonRestaurerLigne.Enabled = false;
				}
			}
		}

		#endregion

		#region Code généré par le Concepteur Windows Form

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// browseLig takes vButtonCreate, vButtonModify and vButtonAnnulerLigne as its create,
		/// modify and delete buttons, so their actions reach this form as EventCreation,
		/// EventModification and EventSuppression. vButtonRestaurerLigne sits at the same spot as
		/// the cancel button and starts hidden. The extra columns in SqlAddColSelect are the values
		/// that the handlers read back through GetCustomData.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LignesTransfert));
			this.vButtonModify = new VButtonTemplate();
			this.vButtonCreate = new VButtonTemplate();
			this.browseLig = new Browse.Browse();
			this.vButtonAnnulerLigne = new VButton();
			this.bColCodeLigne = new Browse.BrowseColumnHeader();
			this.bColMagE = new Browse.BrowseColumnHeader();
			this.bColMagR = new Browse.BrowseColumnHeader();
			this.bColModeles = new Browse.BrowseColumnHeader();
			this.bColTraNiveau1 = new Browse.BrowseColumnHeader();
			this.bColTraNiveau2 = new Browse.BrowseColumnHeader();
			this.bColTraNiveau3 = new Browse.BrowseColumnHeader();
			this.bColTraNiveau4 = new Browse.BrowseColumnHeader();
			this.bcolQtt = new Browse.BrowseColumnHeader();
			this.bColQtd = new Browse.BrowseColumnHeader();
			this.bColQta = new Browse.BrowseColumnHeader();
			this.bColPad = new Browse.BrowseColumnHeader();
			this.bColPvd = new Browse.BrowseColumnHeader();
			this.bColPac = new Browse.BrowseColumnHeader();
			this.bColPvc = new Browse.BrowseColumnHeader();
			this.bColLibMod = new Browse.BrowseColumnHeader();
			this.bColLibCrit = new Browse.BrowseColumnHeader();
			this.bColCategorie3 = new Browse.BrowseColumnHeader();
			this.bColCategorie1 = new Browse.BrowseColumnHeader();
			this.bColCategorie4 = new Browse.BrowseColumnHeader();
			this.bColCategorie2 = new Browse.BrowseColumnHeader();
			this.bColRFS = new Browse.BrowseColumnHeader();
			this.bColSaison = new Browse.BrowseColumnHeader();
			this.bColCollection = new Browse.BrowseColumnHeader();
			this.bColMarque = new Browse.BrowseColumnHeader();
			this.vTabControl1 = new VTabControl();
			this.vTabPage1 = new VTabPage();
			this.vButtonRestaurerLigne = new VButton();
			this.avMagasinEme = new AvMagasin();
			this.avMagasinRec = new AvMagasin();
			this.vGroupBox1 = new VGroupBox();
			this.vButtonFermer = new VButton();
			this.vButtonCloturer = new VButton();
			this.vTabControl1.SuspendLayout();
			this.vTabPage1.SuspendLayout();
			this.vGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vButtonModify
			// 
			this.vButtonModify.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.vButtonModify.ButtonTemplate = VButtonTemplateType.Modifier;
			this.vButtonModify.IconSize = 32;
			this.vButtonModify.Image = null;
			this.vButtonModify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonModify.ImageFromIconPack = "Modifier";
			this.vButtonModify.Location = new System.Drawing.Point(81, 151);
			this.vButtonModify.MultiLineLabel = true;
			this.vButtonModify.Name = "vButtonModify";
			this.vButtonModify.Size = new System.Drawing.Size(75, 23);
			this.vButtonModify.TabIndex = 2;
			this.vButtonModify.Text = "&Modifier";
			this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l'enregistrement actuellement sélectionné");
			this.vButtonModify.UseVisualStyleBackColor = true;
			// 
			// vButtonCreate
			// 
			this.vButtonCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.vButtonCreate.ButtonTemplate = VButtonTemplateType.Creer;
			this.vButtonCreate.IconSize = 32;
			this.vButtonCreate.Image = null;
			this.vButtonCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonCreate.ImageFromIconPack = "Creer";
			this.vButtonCreate.Location = new System.Drawing.Point(0, 151);
			this.vButtonCreate.MultiLineLabel = true;
			this.vButtonCreate.Name = "vButtonCreate";
			this.vButtonCreate.Size = new System.Drawing.Size(75, 23);
			this.vButtonCreate.TabIndex = 1;
			this.vButtonCreate.Text = "&Créer";
			this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
			this.vButtonCreate.UseVisualStyleBackColor = true;
			// 
			// browseLig
			// 
			this.browseLig.ActiveLecture = false;
			this.browseLig.AllowDrop = true;
			this.browseLig.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.browseLig.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
			this.browseLig.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browseLig.BCreer = this.vButtonCreate;
			this.browseLig.BLien = null;
			this.browseLig.BModifier = this.vButtonModify;
			this.browseLig.BSelect = null;
			this.browseLig.BSupprimer = this.vButtonAnnulerLigne;
			this.browseLig.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browseLig.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browseLig.ColorGrille = System.Drawing.Color.LightGray;
			this.browseLig.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
			this.browseLig.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browseLig.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
			this.browseLig.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browseLig.Columns.AddRange(new BColumnHeader[] {
				this.bColCodeLigne,
				this.bColMagE,
				this.bColMagR,
				this.bColModeles,
				this.bColTraNiveau1,
				this.bColTraNiveau2,
				this.bColTraNiveau3,
				this.bColTraNiveau4,
				this.bcolQtt,
				this.bColQtd,
				this.bColQta,
				this.bColPad,
				this.bColPvd,
				this.bColPac,
				this.bColPvc,
				this.bColLibMod,
				this.bColLibCrit,
				this.bColCategorie3,
				this.bColCategorie1,
				this.bColCategorie4,
				this.bColCategorie2,
				this.bColRFS,
				this.bColSaison,
				this.bColCollection,
				this.bColMarque});
			this.browseLig.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browseLig.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browseLig.LigneTotal = true;
			this.browseLig.LinkedTabForms = null;
			this.browseLig.Location = new System.Drawing.Point(0, 0);
			this.browseLig.MultiSelect = true;
			this.browseLig.Name = "browseLig";
			this.browseLig.SelectNiveauTree = 0;
			this.browseLig.Size = new System.Drawing.Size(697, 145);
			this.browseLig.SqlAddColSelect = "_v.no_modele, e.code_ent,l.no_critmod, l.maj";
			this.browseLig.SqlAddTable = resources.GetString("browseLig.SqlAddTable");
			this.browseLig.SqlAddWhereAvancer = "";
			this.browseLig.SqlChampDeReference = "l.no_ligtra";
			this.browseLig.SqlHavingFiltre = "";
			this.browseLig.SQLLien = "";
			this.browseLig.SupportLocalization = false;
			this.browseLig.TabIndex = 0;
			this.browseLig.TailleHeader = 20;
			this.browseLig.Tailleligne = 18;
			this.browseLig.TailleSupHeader = 20;
			this.browseLig.Text = "browse1";
			this.vToolTip.SetToolTip(this.browseLig, "");
			this.browseLig.TreeColumn = null;
			this.browseLig.TypeFormSaisie = "";
			this.browseLig.ApresRestaureColonnes += new System.EventHandler(this.browseLig_ApresRestaureColonnes);
			this.browseLig.SelectedIndexChanged += new BListView.PSelectedIndexChanged(this.browseLig_SelectedIndexChanged);
			this.browseLig.EventModification += new EventData(this.browseLig_EventModification);
			this.browseLig.EventCreation += new EventData(this.browseLig_EventCreation);
			this.browseLig.EventSuppression += new EventData(this.browseLig_EventSuppression);
			this.browseLig.ApresConstructionListe += new EventBrowse(this.browseLig_ApresConstructionListe);
			// 
			// vButtonAnnulerLigne
			// 
			this.vButtonAnnulerLigne.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.vButtonAnnulerLigne.IconSize = 32;
			this.vButtonAnnulerLigne.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonAnnulerLigne.ImageFromIconPack = "Annuler";
			this.vButtonAnnulerLigne.Location = new System.Drawing.Point(162, 151);
			this.vButtonAnnulerLigne.MultiLineLabel = true;
			this.vButtonAnnulerLigne.Name = "vButtonAnnulerLigne";
			this.vButtonAnnulerLigne.Size = new System.Drawing.Size(120, 23);
			this.vButtonAnnulerLigne.TabIndex = 4;
			this.vButtonAnnulerLigne.Text = "Annuler la ligne";
			this.vToolTip.SetToolTip(this.vButtonAnnulerLigne, "");
			this.vButtonAnnulerLigne.UseVisualStyleBackColor = true;
			// 
			// bColCodeLigne
			// 
			this.bColCodeLigne.ChampSQL = "l.code_ligne";
			this.bColCodeLigne.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCodeLigne.ColForeColor = System.Drawing.Color.Black;
			this.bColCodeLigne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCodeLigne.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCodeLigne.IconPackImg = null;
			this.bColCodeLigne.ImageIndex = 0;
			this.bColCodeLigne.ListView = this.browseLig;
			this.bColCodeLigne.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCodeLigne.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCodeLigne.Text = "Code ligne";
			this.bColCodeLigne.Width = 75;
			// 
			// bColMagE
			// 
			this.bColMagE.ChampSQL = "md.nom";
			this.bColMagE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagE.ColForeColor = System.Drawing.Color.Black;
			this.bColMagE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagE.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColMagE.IconPackImg = null;
			this.bColMagE.ListView = this.browseLig;
			this.bColMagE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColMagE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagE.Text = "Magasin émetteur";
			this.bColMagE.Width = 75;
			// 
			// bColMagR
			// 
			this.bColMagR.ChampSQL = "mc.nom";
			this.bColMagR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagR.ColForeColor = System.Drawing.Color.Black;
			this.bColMagR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagR.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColMagR.IconPackImg = null;
			this.bColMagR.ListView = this.browseLig;
			this.bColMagR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColMagR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagR.Text = "Magasin récepteur";
			this.bColMagR.Width = 75;
			// 
			// bColModeles
			// 
			this.bColModeles.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColModeles.ColForeColor = System.Drawing.Color.Black;
			this.bColModeles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColModeles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColModeles.IconPackImg = null;
			this.bColModeles.ListView = this.browseLig;
			this.bColModeles.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColModeles.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColModeles.Text = "Modèles";
			this.bColModeles.Width = 90;
			// 
			// bColTraNiveau1
			// 
			this.bColTraNiveau1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau1.ColForeColor = System.Drawing.Color.Black;
			this.bColTraNiveau1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColTraNiveau1.IconPackImg = null;
			this.bColTraNiveau1.ListView = this.browseLig;
			this.bColTraNiveau1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColTraNiveau1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau1.Text = "Niveau1";
			this.bColTraNiveau1.Width = 60;
			// 
			// bColTraNiveau2
			// 
			this.bColTraNiveau2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau2.ColForeColor = System.Drawing.Color.Black;
			this.bColTraNiveau2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColTraNiveau2.IconPackImg = null;
			this.bColTraNiveau2.ListView = this.browseLig;
			this.bColTraNiveau2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColTraNiveau2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau2.Text = "Niveau2";
			this.bColTraNiveau2.Width = 60;
			// 
			// bColTraNiveau3
			// 
			this.bColTraNiveau3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau3.ColForeColor = System.Drawing.Color.Black;
			this.bColTraNiveau3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColTraNiveau3.IconPackImg = null;
			this.bColTraNiveau3.ListView = this.browseLig;
			this.bColTraNiveau3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColTraNiveau3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau3.Text = "Niveau3";
			this.bColTraNiveau3.Width = 60;
			// 
			// bColTraNiveau4
			// 
			this.bColTraNiveau4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau4.ColForeColor = System.Drawing.Color.Black;
			this.bColTraNiveau4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColTraNiveau4.IconPackImg = null;
			this.bColTraNiveau4.ListView = this.browseLig;
			this.bColTraNiveau4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColTraNiveau4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColTraNiveau4.Text = "Niveau4";
			this.bColTraNiveau4.Width = 60;
			// 
			// bcolQtt
			// 
			this.bcolQtt.AutoTotal = true;
			this.bcolQtt.ChampSQL = "l.qt_t";
			this.bcolQtt.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bcolQtt.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bcolQtt.ColForeColor = System.Drawing.Color.Black;
			this.bcolQtt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bcolQtt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bcolQtt.FormatChamp = ColumnCasing.Numerique;
			this.bcolQtt.IconPackImg = null;
			this.bcolQtt.ListView = this.browseLig;
			this.bcolQtt.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bcolQtt.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bcolQtt.Text = "Qté transférée";
			this.bcolQtt.Width = 75;
			// 
			// bColQtd
			// 
			this.bColQtd.AutoTotal = true;
			this.bColQtd.ChampSQL = "l.qt_d";
			this.bColQtd.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColQtd.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQtd.ColForeColor = System.Drawing.Color.Black;
			this.bColQtd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQtd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColQtd.FormatChamp = ColumnCasing.Numerique;
			this.bColQtd.IconPackImg = null;
			this.bColQtd.ListView = this.browseLig;
			this.bColQtd.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColQtd.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQtd.Text = "Qté demandée";
			this.bColQtd.Width = 75;
			// 
			// bColQta
			// 
			this.bColQta.AutoTotal = true;
			this.bColQta.ChampSQL = "l.qt_a";
			this.bColQta.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColQta.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQta.ColForeColor = System.Drawing.Color.Black;
			this.bColQta.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQta.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColQta.FormatChamp = ColumnCasing.Numerique;
			this.bColQta.IconPackImg = null;
			this.bColQta.ListView = this.browseLig;
			this.bColQta.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColQta.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColQta.Text = "Qté annulée";
			this.bColQta.Width = 75;
			// 
			// bColPad
			// 
			this.bColPad.AutoTotal = true;
			this.bColPad.ChampSQL = "l.pad";
			this.bColPad.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColPad.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPad.ColForeColor = System.Drawing.Color.Black;
			this.bColPad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPad.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColPad.IconPackImg = null;
			this.bColPad.InfoToolTip = "Prix d'achat HT pour le magasin émetteur";
			this.bColPad.ListView = this.browseLig;
			this.bColPad.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColPad.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPad.Text = "PA HT émetteur";
			this.bColPad.Width = 75;
			// 
			// bColPvd
			// 
			this.bColPvd.AutoTotal = true;
			this.bColPvd.ChampSQL = "l.pvd";
			this.bColPvd.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColPvd.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPvd.ColForeColor = System.Drawing.Color.Black;
			this.bColPvd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPvd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColPvd.IconPackImg = null;
			this.bColPvd.InfoToolTip = "Prix de vente TTC pour le magasin émetteur";
			this.bColPvd.ListView = this.browseLig;
			this.bColPvd.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColPvd.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPvd.Text = "PV TTC émetteur";
			this.bColPvd.Width = 75;
			// 
			// bColPac
			// 
			this.bColPac.AutoTotal = true;
			this.bColPac.ChampSQL = "l.pac";
			this.bColPac.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColPac.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPac.ColForeColor = System.Drawing.Color.Black;
			this.bColPac.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPac.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColPac.IconPackImg = null;
			this.bColPac.InfoToolTip = "Prix d'achat HT pour le magasin récepteur";
			this.bColPac.ListView = this.browseLig;
			this.bColPac.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColPac.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPac.Text = "PA HT récepteur";
			this.bColPac.Width = 75;
			// 
			// bColPvc
			// 
			this.bColPvc.AutoTotal = true;
			this.bColPvc.ChampSQL = "l.pvc";
			this.bColPvc.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColPvc.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPvc.ColForeColor = System.Drawing.Color.Black;
			this.bColPvc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPvc.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColPvc.IconPackImg = null;
			this.bColPvc.InfoToolTip = "Prix de vente TTC pour le magasin récepteur";
			this.bColPvc.ListView = this.browseLig;
			this.bColPvc.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColPvc.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPvc.Text = "PV TTC récepteur";
			this.bColPvc.Width = 75;
			// 
			// bColLibMod
			// 
			this.bColLibMod.ChampSQL = "m.libelle";
			this.bColLibMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColLibMod.ColForeColor = System.Drawing.Color.Black;
			this.bColLibMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColLibMod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColLibMod.IconPackImg = null;
			this.bColLibMod.ListView = this.browseLig;
			this.bColLibMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColLibMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColLibMod.Text = "Libellé modèles";
			this.bColLibMod.Width = 90;
			// 
			// bColLibCrit
			// 
			this.bColLibCrit.ChampSQL = "c.libelle";
			this.bColLibCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColLibCrit.ColForeColor = System.Drawing.Color.Black;
			this.bColLibCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColLibCrit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColLibCrit.IconPackImg = null;
			this.bColLibCrit.ListView = this.browseLig;
			this.bColLibCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColLibCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColLibCrit.Text = "Libellé critère";
			this.bColLibCrit.Width = 90;
			// 
			// bColCategorie3
			// 
			this.bColCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie3.ColForeColor = System.Drawing.Color.Black;
			this.bColCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCategorie3.IconPackImg = null;
			this.bColCategorie3.ListView = this.browseLig;
			this.bColCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie3.Width = 60;
			// 
			// bColCategorie1
			// 
			this.bColCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie1.ColForeColor = System.Drawing.Color.Black;
			this.bColCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCategorie1.IconPackImg = null;
			this.bColCategorie1.ListView = this.browseLig;
			this.bColCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie1.Width = 60;
			// 
			// bColCategorie4
			// 
			this.bColCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie4.ColForeColor = System.Drawing.Color.Black;
			this.bColCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCategorie4.IconPackImg = null;
			this.bColCategorie4.ListView = this.browseLig;
			this.bColCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie4.Width = 60;
			// 
			// bColCategorie2
			// 
			this.bColCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie2.ColForeColor = System.Drawing.Color.Black;
			this.bColCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCategorie2.IconPackImg = null;
			this.bColCategorie2.ListView = this.browseLig;
			this.bColCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCategorie2.Width = 60;
			// 
			// bColRFS
			// 
			this.bColRFS.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColRFS.ColForeColor = System.Drawing.Color.Black;
			this.bColRFS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColRFS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColRFS.IconPackImg = null;
			this.bColRFS.ListView = this.browseLig;
			this.bColRFS.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColRFS.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColRFS.Text = "Sous-famille";
			this.bColRFS.Width = 90;
			// 
			// bColSaison
			// 
			this.bColSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColSaison.ColForeColor = System.Drawing.Color.Black;
			this.bColSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColSaison.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColSaison.IconPackImg = null;
			this.bColSaison.ListView = this.browseLig;
			this.bColSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColSaison.Width = 60;
			// 
			// bColCollection
			// 
			this.bColCollection.ChampSQL = "col_libelle";
			this.bColCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCollection.ColForeColor = System.Drawing.Color.Black;
			this.bColCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCollection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColCollection.IconPackImg = null;
			this.bColCollection.ListView = this.browseLig;
			this.bColCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColCollection.Width = 60;
			// 
			// bColMarque
			// 
			this.bColMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMarque.ColForeColor = System.Drawing.Color.Black;
			this.bColMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMarque.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColMarque.IconPackImg = null;
			this.bColMarque.ListView = this.browseLig;
			this.bColMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMarque.Text = "Marque";
			this.bColMarque.Width = 60;
			// 
			// vTabControl1
			// 
			this.vTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.vTabControl1.Controls.Add(this.vTabPage1);
			this.vTabControl1.Location = new System.Drawing.Point(12, 73);
			this.vTabControl1.Name = "vTabControl1";
			this.vTabControl1.SelectedIndex = 0;
			this.vTabControl1.Size = new System.Drawing.Size(705, 200);
			this.vTabControl1.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vTabControl1, "");
			// 
			// vTabPage1
			// 
			this.vTabPage1.Controls.Add(this.vButtonAnnulerLigne);
			this.vTabPage1.Controls.Add(this.vButtonRestaurerLigne);
			this.vTabPage1.Controls.Add(this.browseLig);
			this.vTabPage1.Controls.Add(this.vButtonCreate);
			this.vTabPage1.Controls.Add(this.vButtonModify);
			this.vTabPage1.Location = new System.Drawing.Point(4, 22);
			this.vTabPage1.Name = "vTabPage1";
			this.vTabPage1.Size = new System.Drawing.Size(697, 174);
			this.vTabPage1.TabIndex = 1;
			this.vTabPage1.Text = "Lignes de Transfert";
			this.vToolTip.SetToolTip(this.vTabPage1, "");
			// 
			// vButtonRestaurerLigne
			// 
			this.vButtonRestaurerLigne.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.vButtonRestaurerLigne.IconSize = 32;
			this.vButtonRestaurerLigne.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonRestaurerLigne.ImageFromIconPack = "invert";
			this.vButtonRestaurerLigne.Location = new System.Drawing.Point(162, 151);
			this.vButtonRestaurerLigne.MultiLineLabel = true;
			this.vButtonRestaurerLigne.Name = "vButtonRestaurerLigne";
			this.vButtonRestaurerLigne.Size = new System.Drawing.Size(120, 23);
			this.vButtonRestaurerLigne.TabIndex = 5;
			this.vButtonRestaurerLigne.Text = "Restaurer la ligne";
			this.vToolTip.SetToolTip(this.vButtonRestaurerLigne, "");
			this.vButtonRestaurerLigne.UseVisualStyleBackColor = true;
			this.vButtonRestaurerLigne.Visible = false;
			// 
			// avMagasinEme
			// 
			this.avMagasinEme.BackColor = System.Drawing.SystemColors.Control;
			this.avMagasinEme.Checked = true;
			this.avMagasinEme.Intitule = "Tous les é&metteurs";
			this.avMagasinEme.Location = new System.Drawing.Point(6, 24);
			this.avMagasinEme.LongueurIntitule = 125;
			this.avMagasinEme.MinimumSize = new System.Drawing.Size(179, 0);
			this.avMagasinEme.Name = "avMagasinEme";
			this.avMagasinEme.Size = new System.Drawing.Size(337, 21);
			this.avMagasinEme.TabIndex = 0;
			this.avMagasinEme.TMagasin = AvMagasin.TypeAvMagasin.Normal;
			this.vToolTip.SetToolTip(this.avMagasinEme, "Tous les magasins émetteurs");
			this.avMagasinEme.DataChanged += new System.EventHandler(this.avMagasinEme_DataChanged);
			// 
			// avMagasinRec
			// 
			this.avMagasinRec.BackColor = System.Drawing.SystemColors.Control;
			this.avMagasinRec.Checked = true;
			this.avMagasinRec.Intitule = "Tous les &récepteurs";
			this.avMagasinRec.Location = new System.Drawing.Point(359, 24);
			this.avMagasinRec.LongueurIntitule = 125;
			this.avMagasinRec.MinimumSize = new System.Drawing.Size(179, 0);
			this.avMagasinRec.Name = "avMagasinRec";
			this.avMagasinRec.Size = new System.Drawing.Size(337, 21);
			this.avMagasinRec.TabIndex = 1;
			this.avMagasinRec.TMagasin = AvMagasin.TypeAvMagasin.Normal;
			this.vToolTip.SetToolTip(this.avMagasinRec, "Tous les magasins récepteurs");
			this.avMagasinRec.DataChanged += new System.EventHandler(this.avMagasinRec_DataChanged);
			// 
			// vGroupBox1
			// 
			this.vGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.vGroupBox1.Controls.Add(this.avMagasinEme);
			this.vGroupBox1.Controls.Add(this.avMagasinRec);
			this.vGroupBox1.Location = new System.Drawing.Point(12, 12);
			this.vGroupBox1.Name = "vGroupBox1";
			this.vGroupBox1.Size = new System.Drawing.Size(705, 55);
			this.vGroupBox1.TabIndex = 0;
			this.vGroupBox1.TabStop = false;
			this.vGroupBox1.Text = "Affichage des magasins";
			this.vToolTip.SetToolTip(this.vGroupBox1, "");
			// 
			// vButtonFermer
			// 
			this.vButtonFermer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.vButtonFermer.DialogResult = DialogResult.Cancel;
			this.vButtonFermer.IconSize = 32;
			this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonFermer.ImageFromIconPack = "Fermer";
			this.vButtonFermer.Location = new System.Drawing.Point(574, 279);
			this.vButtonFermer.MultiLineLabel = true;
			this.vButtonFermer.Name = "vButtonFermer";
			this.vButtonFermer.Size = new System.Drawing.Size(143, 23);
			this.vButtonFermer.TabIndex = 3;
			this.vButtonFermer.Text = "&Fermer sans clôturer";
			this.vToolTip.SetToolTip(this.vButtonFermer, "");
			this.vButtonFermer.UseVisualStyleBackColor = true;
			this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
			// 
			// vButtonCloturer
			// 
			this.vButtonCloturer.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.vButtonCloturer.IconSize = 32;
			this.vButtonCloturer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonCloturer.ImageFromIconPack = "Appliquer";
			this.vButtonCloturer.Location = new System.Drawing.Point(493, 279);
			this.vButtonCloturer.MultiLineLabel = true;
			this.vButtonCloturer.Name = "vButtonCloturer";
			this.vButtonCloturer.Size = new System.Drawing.Size(75, 23);
			this.vButtonCloturer.TabIndex = 2;
			this.vButtonCloturer.Text = "Clô&turer";
			this.vToolTip.SetToolTip(this.vButtonCloturer, "");
			this.vButtonCloturer.UseVisualStyleBackColor = true;
			this.vButtonCloturer.Click += new System.EventHandler(this.vButtonCloturer_Click);
			// 
			// LignesTransfert
			// 
			this.AcceptButton = this.vButtonCreate;
			this.AutoScaleMode = AutoScaleMode.None;
			this.CancelButton = this.vButtonFermer;
			this.ClientSize = new System.Drawing.Size(730, 314);
			this.Controls.Add(this.vButtonCloturer);
			this.Controls.Add(this.vButtonFermer);
			this.Controls.Add(this.vGroupBox1);
			this.Controls.Add(this.vTabControl1);
			this.MinimumSize = new System.Drawing.Size(459, 348);
			this.Name = "LignesTransfert";
			this.Text = "Transferts";
			this.vToolTip.SetToolTip(this, "");
			this.Shown += new System.EventHandler(this.LignesTransfert_Shown);
			this.vTabControl1.ResumeLayout(false);
			this.vTabPage1.ResumeLayout(false);
			this.vGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region >>>>>>>>>>>>>>>>>>>>> Methodes privées <<<<<<<<<<<<<<<<<<<<<<<

		private void LignesTransfert_Shown(object sender, System.EventArgs e)
		{	
			RetrieveMags();
		}

		/// <summary>
		/// Works in two phases: the worker reads the store numbers, then GraphicProc applies them
		/// to the pickers and turns on list loading.
		/// </summary>
		private void RetrieveMags()
		{
			Traitment Traitment = new Traitment();

			Traitment.TraitmentProc += new Traitment.TraitmentEventHandler(RetrieveMag_TraitmentProc);
			Traitment.GraphicProc += new Traitment.TraitmentEventHandler(RetrieveMag_GraphicProc);

			Traitment.BeginExecute(this);
		}

		private void RetrieveMag_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			// Returns one row per line of the transfer, so the same store pair can repeat;
			// duplicates are dropped in getNoMag_DatasTraitment.
			string requete = string.Format("SELECT no_magasind, no_magasinc FROM ligtra WHERE no_enttra = '{0}'", EchapperSql(_TransfertWork.Transfert.NoTransfert));

			SQLDirectReader getNoMag = new SQLDirectReader(SGBDM.ListeConnexions, requete);

			getNoMag.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(getNoMag_DatasTraitment);

			getNoMag.Execute(Source);
		}

		private void getNoMag_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
		{
			while (SqlDataResult.DataReader.Read())
			{
				// Checks for cancellation between rows.
				Reader.CancelCheck();

				string noMagE = SqlDataResult.DataReader.GetString(0);
				string noMagR = SqlDataResult.DataReader.GetString(1);

				if (!_No_MagasinsE.Contains(noMagE)) { _No_MagasinsE.Add(noMagE); }
				if (!_No_MagasinsR.Contains(noMagR)) { _No_MagasinsR.Add(noMagR); }							
			}
		}

		private void RetrieveMag_GraphicProc(Traitment Source, ProgressStats Stats)
		{
			avMagasinEme.SetActivity(_No_MagasinsE);
			avMagasinRec.SetActivity(_No_MagasinsR);
			// The flag is set before the call so that RefreshBrowseWithCondition performs the
			// first load; until now every call returned at once.
			_bNeedToRefreshBrowse = true;
			RefreshBrowseWithCondition();
		}

		// Double les apostrophes d'une valeur insérée dans une chaîne SQL
		private static string EchapperSql(object valeur)
		{
			// Example: O'Neil becomes O''Neil; a null value becomes an empty string through
			// Convert.ToString.
			return Convert.ToString(valeur).Replace("'", "''");
		}
		#endregion

		#region Gestion affichage des magasins  

		private void avMagasinEme_DataChanged(object sender, EventArgs e)
		{
			RefreshBrowseWithCondition();
		}

		private void avMagasinRec_DataChanged(object sender, EventArgs e)
		{
			RefreshBrowseWithCondition();
		}
		#endregion

		private void browseLig_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			// An empty list gets a plain title. Otherwise custom data column 1 of the first row is
			// formatted as the voucher code, so Convert.ToInt64 throws if that value is not
			// numeric.
			if (browseLig.Items.Count == 0)
			{
			    vTabPage1.Text = LoadResources.LoadPack.StringFormat("Lignes de transfert");
			}
			else
			{
                vTabPage1.Text = LoadResources.LoadPack.StringFormat("Lignes de transfert du bon : {0}", ProcedureFormatage.PCode(CurrentUser.Params, Convert.ToInt64(browseLig.GetCustomData(0, 1))));
			}
		}

		private void browseLig_ApresRestaureColonnes(object sender, System.EventArgs e)
		{
			// After the saved column layout is restored, a store column is hidden when its picker
			// is narrowed to one store, since every row would show the same name.
			if (!avMagasinEme.Checked)
				bColMagE.Cacher();
			if (!avMagasinRec.Checked)
				bColMagR.Cacher();
		}


		#region Gestion de la recherche

		// Au changement de ligne, met à jour les boutons selon l'état de la ligne sélectionnée
		private void browseLig_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only returns that are not locked look up the selected line; for other transfers, the
			// buttons keep the state that _CheckRights gave them.
			if (!_EntLock)
			{
				if (browseLig.SelectValide() && (_TransfertWork.Transfert.TypeTransfert == OpTra.Retour_Fournisseur || _TransfertWork.Transfert.TypeTransfert == OpTra.Retour_Magasin))
				{
					// The line is loaded by a worker, and the buttons change only if the load
					// succeeded and found the line.
					ManageTransfertLigne ligne = null;
					string no_ligtra = browseLig.GetChampDeReference(browseLig.Selected).ToString();

					Traitment tra = new Traitment();

					tra.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
					{
						SQLDirectReader chargementLig = new SQLDirectReader(SGBDM.ListeConnexions);
						chargementLig.RawTraitement += delegate(SQLDirectReader Reader)
						{
							ligne = _TransfertWork.Transfert.GetLigneByNoLigTra(Reader, SGBDM.ListeConnexions, no_ligtra);
						};

						chargementLig.Execute(Source);
					};

					tra.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
					{
						if (Error == null && ligne != null)
						{						
							// A line whose whole requested quantity is cancelled shows Restore
							// instead of Cancel. Example: requested 5 and cancelled 5 gives
							// Restore, while cancelled 2 gives Cancel.
							if (ligne.CalculTotalQuantiteEnAnnulation() == ligne.CalculTotalQuantiteOriginaleDemandee())
							{
								vButtonAnnulerLigne.Hide();
								vButtonRestaurerLigne.Show();
							}
							else
							{
								vButtonAnnulerLigne.Show();
								vButtonRestaurerLigne.Hide();
							}

							// A finished line can be neither cancelled nor restored.
							vButtonAnnulerLigne.Enabled = (ligne.Statut == OpMaj.Terminee) ? false : true;
							vButtonRestaurerLigne.Enabled = (ligne.Statut == OpMaj.Terminee) ? false : true;

							// A fully cancelled line cannot be modified; otherwise the line status
							// decides, as for the two buttons above.
							if (ligne.CalculTotalQuantiteEnAnnulation() == ligne.CalculTotalQuantiteOriginaleDemandee())
								vButtonModify.Enabled = false;
							else
								vButtonModify.Enabled = (ligne.Statut == OpMaj.Terminee) ? false : true;
						}
					};

					tra.BeginExecute(this);
				}
			}
			else
			{
				// SAV/357140
				vButtonCloturer.Enabled = false;
				vButtonAnnulerLigne.Enabled = false;
				vButtonCreate.Enabled = false;
				vButtonModify.Enabled = false;
				vButtonRestaurerLigne.Enabled = false;
			}
		}

		// Fonction a appeller apres une modif d'une ligne pour une quelconque autre
		// raison pour rafraichir le contenu du browse
		public void RefreshBrowse()
		{
			browseLig.GeneListe();
		}

		#endregion

		// Rafraichit la liste selon les mags sélectionnés
		private void RefreshBrowseWithCondition()
		{
			// Skips every call until RetrieveMag_GraphicProc has set the flag, so the constructor
			// and early picker events build no query.
			if (!_bNeedToRefreshBrowse) return;

			// Example: for transfer 123 with receiving store 7 chosen, the filter becomes
			// "l.no_enttra = '123' AND l.no_magasinc = '7'"; a checked picker means all stores and
			// adds no condition.
			StringBuilder sqlAddWhere = new StringBuilder();
			sqlAddWhere.AppendFormat("l.no_enttra = '{0}' ", EchapperSql(_TransfertWork.Transfert.NoTransfert));
			if (!avMagasinEme.Checked)
				sqlAddWhere.AppendFormat("AND l.no_magasind = '{0}' ", EchapperSql(avMagasinEme.Choix));
			if (!avMagasinRec.Checked)
				sqlAddWhere.AppendFormat("AND l.no_magasinc = '{0}'", EchapperSql(avMagasinRec.Choix));

			// The list is rebuilt only when the filter text has changed, so repeated picker events
			// do not reload the same list.
			if (sqlAddWhere.ToString() != browseLig.SqlAddWhere)
			{
				browseLig.SqlAddWhere = sqlAddWhere.ToString();
				browseLig.GeneListe();
			}
		}
		
		#region Gestion du bouton Créer

		/// <summary>
		/// Returns true when at least one selected row has a value in custom data column 3 other
		/// than AnnulationDemande. Returns false when no valid row is selected or when every
		/// selected row carries that value. The current row is tested first, then each row of the
		/// multi-selection.
		/// </summary>
		private bool CheckAvailableLines()
		{
			if (browseLig.SelectValide())
			{
				if (Convert.ToInt32(browseLig.GetCustomData(3)) != (int)ManageTransfertLigne.TypeOperation.AnnulationDemande) return true;

				foreach (int ligne in browseLig.GetMultiSelect())
				{
					if (Convert.ToInt32(browseLig.GetCustomData(browseLig.Items[ligne], 3)) != (int)ManageTransfertLigne.TypeOperation.AnnulationDemande) return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Chooses the entry form from the transfer's entry method and passes it the work
		/// environment and this form; for any other method, TypeFormSaisie and the context are left
		/// unchanged.
		/// </summary>
		private void browseLig_EventCreation(object sender, BrowseEventDataArgs e)
		{
			switch (_TransfertWork.Transfert.MethodeSaisie)
			{
				case RepCommon.TypeTra.M_a_M:
					browseLig.TypeFormSaisie = "Mouvements.SaisieMagAMag, Mouvements";
					e.BrowseContext = new object[2] {_TransfertWork, this};
					break;
				case RepCommon.TypeTra.Editions:
					browseLig.TypeFormSaisie = "Mouvements.SaisieEclatement, Mouvements";
					e.BrowseContext = new object[2] { _TransfertWork, this };
				break;
				case RepCommon.TypeTra.Multi_Mag:
					browseLig.TypeFormSaisie = "Mouvements.SaisieMultiMag, Mouvements";
					e.BrowseContext = new object[2] { _TransfertWork, this };
					break;
                case RepCommon.TypeTra.Retours_Fournisseur:
                    browseLig.TypeFormSaisie = "Mouvements.SaisieRetourMag, Mouvements";
                    e.BrowseContext = new object[2] { _TransfertWork, this };
                    break;
			}
		}

		#endregion

		#region Gestion du bouton Modifier

		private void browseLig_EventModification(object sender, BrowseEventDataArgs e)
		{
			// Refuses the request when no selected row can be used.
			if (!CheckAvailableLines())
			{
				e.Cancel = true;
				return;
			}

			// Reads the cancelled quantity of the current row through the bColQta column; any
			// non-zero value blocks modification.
			if(browseLig.Items[browseLig.Selected].data[bColQta.Index].Int64 != 0)
			{
				MessageBox.Show(this, LoadResources.LoadPack.Translate("Cette ligne est annulée. elle ne peut être modifiée!"), LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Cancel = true;
				return;
			}

			// Every entry method opens the same manual entry form, and the line's reference is the
			// second item of the context.
			switch (_TransfertWork.Transfert.MethodeSaisie)
			{
				case RepCommon.TypeTra.M_a_M:
					browseLig.TypeFormSaisie = "Mouvements.SaisieManuelle, Mouvements";
					e.BrowseContext = new object[3] {_TransfertWork, browseLig.GetChampDeReference(browseLig.Selected).ToString(), this};
					break;
				case RepCommon.TypeTra.Editions:
					browseLig.TypeFormSaisie = "Mouvements.SaisieManuelle, Mouvements";
				e.BrowseContext = new object[3] { _TransfertWork, browseLig.GetChampDeReference(browseLig.Selected).ToString(), this };
				break;
				case RepCommon.TypeTra.Multi_Mag:
					browseLig.TypeFormSaisie = "Mouvements.SaisieManuelle, Mouvements";
							e.BrowseContext = new object[3] { _TransfertWork, browseLig.GetChampDeReference(browseLig.Selected).ToString(), this };
					break;
                case RepCommon.TypeTra.Retours_Fournisseur:
                    browseLig.TypeFormSaisie = "Mouvements.SaisieManuelle, Mouvements";
                    e.BrowseContext = new object[3] { _TransfertWork, browseLig.GetChampDeReference(browseLig.Selected).ToString(), this };
                    break;
			}
		}

		#endregion 

		#region Fermer le transfert

		private void vButtonCloturer_Click(object sender, System.EventArgs e)
		{

			// Only a transfer still at origin is sent for closing; any other status just refreshes
			// the caller's list and closes the form.
			if (_TransfertWork.Transfert.Statut == OpMaj.EnCoursOrigine)
			{
				Traitment Traitment = new Traitment();
				Traitment.TraitmentProc += new Traitment.TraitmentEventHandler(cloturer_TraitmentProc);
				Traitment.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(cloturer_TraitmentComplete);
				Traitment.BeginExecute(this);
			}
			else RefreshBrowseTransfertsAndClose();
		}

		private void cloturer_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			// The replicator must answer Client_Request_OK, after which the transfer is reloaded
			// so its new status is in memory. Any other answer is thrown as a RepException, which
			// the completion handler receives as Error.
			RepMessage rm = SGBDM.SendToReplicateur(Source, _TransfertWork.Transfert.Cloturer());

			if (rm.AnswerCode == RepClient.Constantes.NetAnswer.Client_Request_OK)
			{
				_TransfertWork.Transfert.ChargerTransfert(Source, SGBDM.ListeConnexions, _TransfertWork.Transfert.NoTransfert);
				return;
			}

			throw new RepException(rm);
		}

		private void cloturer_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				// On error the form stays open and the menu is not reset.
				RefreshBrowseTransfertsAndClose();
				
				if (_TransfertWork.LieurFiche != null) _TransfertWork.LieurFiche.ReInitTransfertMenu();
			}
		}

		#endregion 

		private void vButtonFermer_Click(object sender, System.EventArgs e)
		{
			RefreshBrowseTransfertsAndClose();
		}

		private void RefreshBrowseTransfertsAndClose()
		{
			// An empty transfer number regenerates the whole list; otherwise the number is passed
			// to GeneListe.
			if (_BrowseTraToRefresh != null)
			{
				if (_TransfertWork.Transfert.NoTransfert == "")
				{
					_BrowseTraToRefresh.GeneListe();
				}
				else
				{
					_BrowseTraToRefresh.GeneListe(_TransfertWork.Transfert.NoTransfert);
				}
			}

			Close();
		}

		/// <summary>
		/// Delete works as a toggle for each selected line: a line not fully cancelled gets its
		/// quantities cancelled, and a fully cancelled line gets them restored. Example: with one
		/// line at 3 of 3 cancelled and another at 0 of 4, the first is restored, the second is
		/// cancelled, and both are saved in one message.
		/// </summary>
		private void browseLig_EventSuppression(object sender, BrowseEventDataArgs e)
		{
			if (!CheckAvailableLines())
			{
				e.Cancel = true;
				return;
			}

			List<string> linesToAnnul = new List<string>();
			// The line numbers are taken before the worker starts, so the worker does not read the
			// browse.
			linesToAnnul.AddRange(browseLig.GetSelectedNoInterne());

			Traitment acAnnuler = new Traitment();

			acAnnuler.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
			{
				SQLDirectReader LineReader = new RepGestionSQL.SQLDirectReader(SGBDM.ListeConnexions);

				LineReader.RawTraitement += delegate(SQLDirectReader Reader)
				{
					foreach (string noLigTra in linesToAnnul)
					{
						ManageTransfertLigne l = _TransfertWork.Transfert.GetLigneByNoLigTra(Reader, SGBDM.ListeConnexions, noLigTra);
						if (l.CalculTotalQuantiteEnAnnulation() != l.CalculTotalQuantiteOriginaleDemandee())
						{
							_TransfertWork.Transfert.AnnulerQuantitesLigne(Reader, SGBDM.ListeConnexions, noLigTra);
						}
						else
						{
							_TransfertWork.Transfert.RestaurerQuantitesLigne(Reader, SGBDM.ListeConnexions, noLigTra);
						}
					}
				};

				LineReader.Execute(Source);

				// All changes go out in one Enregistrer message. On success the transfer is
				// reloaded; otherwise the answer is thrown as a RepException and the list is not
				// regenerated.
				RepMessage rm = SGBDM.SendToReplicateur(Source, _TransfertWork.Transfert.Enregistrer(Source, SGBDM.ListeConnexions));

				if (rm.AnswerCode == RepClient.Constantes.NetAnswer.Client_Request_OK)
				{
					_TransfertWork.Transfert.ChargerTransfert(Source, SGBDM.ListeConnexions, _TransfertWork.Transfert.NoTransfert);
					return;
				}

				throw new RepException(rm);

			};

			acAnnuler.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					browseLig.GeneListe();
				}
			};

			acAnnuler.BeginExecute(this);
			// The browse's own deletion is always cancelled, because lines change through the
			// transfer and the list is rebuilt when the Traitment completes.
			e.Cancel = true;
		}
	}
}
