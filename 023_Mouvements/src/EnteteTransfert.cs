/*
 * Edits the header of a stock transfer (voucher number, label, date, coefficient on purchase
 * price, request type and entry method) and then opens the window that matching the chosen entry
 * method. The caller first passes its context through SetBrowseContext. Opening in creation mode
 * or loading data then runs Construct. Construct builds an OverallWorkEnv inside a progress
 * treatment and, once it finishes without error, Display fills the controls from it. SaveData
 * copies the controls back into the transfer and, only for an existing transfer whose label or
 * date changed, saves it first. AppelSaisies then closes this window and hands the same
 * OverallWorkEnv to the next window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Filters;
using Listes;
using ExtractionWindow;
using RepClient;
using RepGestionBase;
using RepGestionBase.Utilitaire;
using InfosReaders;
using TemplateObjet;
using RepCommon;
using DesignProgress;
using LoadResources;
using Browse;
using SelectionUniversel;
using TemplateRecord;
using Parametre;
using VegaControl;
using AvForm;
using IOLicence;
using LienSGBDM;
using TelleLio.Lieur;
using System.Runtime.Remoting.Messaging;

namespace Mouvements
{
	/// <summary>
	/// Record control bound to the "enttra" table; the work environment it builds in Construct is
	/// the state every later step reads.
	/// </summary>
	internal class EnteteTransfert : RecordObjectControl
	{
		/// <summary>
		/// Collection shown in the voucher header when a new transfer is created.
		/// </summary>
		private string _No_Collection = "";
		/// <summary>
		/// Copied into the transfer number in Construct, only in the context layout without a
		/// LieurFiche.
		/// </summary>
		private string _No_Transfert = "";
		private OverallWorkEnv _TransfertWork;
		/// <summary>
		/// Passed on to the entry windows, and regenerated directly when the transfer turns out to
		/// be deleted.
		/// </summary>
		private Browse.Browse BrowseTraToRefresh = null;

		OptionTra optiontra;
		/// <summary>
		/// Set only by the two-element context layout; when non-null it takes precedence over
		/// _No_Transfert in Construct.
		/// </summary>
		LieurFiche _LieurFiche = null;
		FrontEndFilterComponent _FrontEndFilterComponent = null;

		Filters.FilterComponent _FilterComponent = null;


		#region Composant windows
		private System.ComponentModel.IContainer components;
		private VegaControl.VGroupBox vGroupBoxTypeTra;
		private VegaControl.VGroupBox vGroupBoxTransfert;
		private LienSGBDM.UIs.SchemaNumericUpDown vNumericUpDownCoeffPA;
		private VegaControl.VLabel vLabelCoeffPA;
		private LienSGBDM.UIs.SchemaTextBox vTextBoxLibelle;
		private VegaControl.VLabel vLabelLibelle;
		private AvForm.AvDate avDateTra;
		private VegaControl.VLabel vLabelDateTra;
		private VegaControl.AvComboBoxEnum vComboBoxEnumTypeTra;
		private VegaControl.VLabel vLabelTypeTransfert;
		private CartoucheBon cartoucheBon1;
		private VegaControl.VLabel vLabelTypeDemande;
		private VegaControl.AvComboBoxEnum vComboBoxEnumTypeDem;
		private VegaControl.VButton vCal;
		#endregion
		public EnteteTransfert()
		{
			// Cet appel est requis par le concepteur.
            InitializeComponent();

            // Each right is tested on its own, so a user holding none of them gets an empty
            // request-type list.
            List<object> TypeDem = new List<object>();
			if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]{CSTRights.EmissionTransfertServiceMag}))
			{
				TypeDem.Add(OpTra.Emission);
			}
			if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]{CSTRights.EmissionTransfertDepot}))
			{
				TypeDem.Add(OpTra.EmissionDepot);
			}
			if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]{CSTRights.EmissionTransfertRetourMag}))
			{
				TypeDem.Add(OpTra.RetourMag);
			}
			
			SetFilterTypeDem(TypeDem.ToArray());
			// Initial entry methods; vComboBoxEnumTypeDem_SelectedIndexChanged narrows this list
			// later.
			SetFilterTypeTra(new object[]{TypeTra.Distribution,TypeTra.MagToMag,TypeTra.MultiMag,TypeTra.RetourMag});
		}



		/// <summary>
		/// Header windows open as fixed-size dialogs that cannot be maximised.
		/// </summary>
		public override AvForm.VForm CreateRecordWindow(System.Windows.Forms.Form Parent)
		{
			VForm NouvelleFenetre;

			
			NouvelleFenetre = base.CreateRecordWindow(Parent);
			NouvelleFenetre.FormBorderStyle = FormBorderStyle.FixedDialog;
			NouvelleFenetre.MaximizeBox=false;
			return NouvelleFenetre;
		}
		protected override string GetTitleOnCreate()
		{
			return "Création d'un transfert";
		}
		protected override string GetTitleOnUpdate()
		{
			return "Modification d'un transfert";
		}
		/// <summary>
		/// Creation and loading both rebuild the work environment from scratch through Construct.
		/// </summary>
		protected override void OnOpeningCreation()
		{
			base.OnOpeningCreation();
			Construct();
		}

		protected override void DataLoaded(object LoadedData)
		{
			base.DataLoaded(LoadedData);
			Construct();
		}

		/// <summary>
		/// Data must be an object[]. When element 1 is a FrontEndFilterComponent, element 0 is the
		/// LieurFiche. Otherwise elements 1 to 3 are collection, transfer number and list to
		/// refresh, and an optional element 4 is a FilterComponent.
		/// </summary>
		public override void SetBrowseContext(object Data)
		{
			base.SetBrowseContext(Data);
			object[] values = Data as object[];

			if (values[1] is FrontEndFilterComponent)
			{
				_LieurFiche = ((LieurFiche)values[0]);
				_FrontEndFilterComponent = ((FrontEndFilterComponent)values[1]);
				return;
			}
			_No_Collection = (string)values[1];
			_No_Transfert = (string)values[2];
			BrowseTraToRefresh = (Browse.Browse)values[3];

			if (values.Length >= 5 && values[4] != null)
			{
				_FilterComponent = ((Filters.FilterComponent)values[4]);
				return;
			}
			// Cleared so a filter from an earlier context does not carry over.
			_FilterComponent = null;
		}

		/// <summary>
		/// Loading happens in the treatment procedure, and controls are touched only in the
		/// completion handler.
		/// </summary>
		private void Construct()
		{
			DesignProgress.Traitment tmt = new TemplateObjet.ProgressTraitment();

			tmt.TraitmentProc += delegate(DesignProgress.Traitment Source, ProgressStats Stats)
			{
				optiontra = new OptionTra(Parametre.CurrentUser.Params);
				optiontra.Lecture((TemplateObjet.ProgressTraitment)Source, LienSGBDM.SGBDM.ListeConnexions);
				// The manager starts with an empty collection; the number or link set below
				// decides which transfer it represents.
				_TransfertWork = new OverallWorkEnv(null, new piu_Transferts.ManageTransfert(Parametre.CurrentUser.Params, InfosCollection.Empty, optiontra));
				
				if (_LieurFiche != null)
				{
					_TransfertWork.LieurFiche = _LieurFiche;
					_TransfertWork.FilterComponent = _FrontEndFilterComponent;
				}else
				{
					_TransfertWork.Transfert.NoTransfert = _No_Transfert;
					_TransfertWork.FilterComponent = _FilterComponent;
				}
				// Only a transfer that already exists is read back from the connections.
				if (_TransfertWork.Transfert.Exists)
				{
					_TransfertWork.Transfert.ChargerTransfert((TemplateObjet.ProgressTraitment)Source, LienSGBDM.SGBDM.ListeConnexions, _TransfertWork.Transfert.NoTransfert);
				}
				
				_TransfertWork.Magasins = SGBDM.Magasins;

			};
			tmt.TraitmentComplete += delegate(DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
			{
				if (Error == null)
				{
					// On error this handler skips Display, leaving the controls as they were.
					this.vNumericUpDownCoeffPA.Enabled = optiontra.ReturnInfo("", "").UseChgPrix;
					this.Display();
				}

			};
			tmt.BeginExecute(this.GetWindow(), new object[0]);
		}
		/// <summary>
		/// For an existing transfer the type and coefficient fields are filled and then locked. For
		/// a new one, defaults are today, coefficient 1, Emission and MagToMag, with the collection
		/// from the context.
		/// </summary>
		private void Display()
		{
			if (_TransfertWork.Transfert.Exists)
			{
				this.cartoucheBon1.SetCartoucheBon(_TransfertWork.Transfert.CodeTransfert, _TransfertWork.Transfert.CollectionTransfert.NoCollection, RepCommon.TypeBon.Transfert);
				this.vTextBoxLibelle.Text = _TransfertWork.Transfert.Libelle;
				this.avDateTra.Date = _TransfertWork.Transfert.DateTransfert;
				this.vNumericUpDownCoeffPA.Value = _TransfertWork.Transfert.CoefPA;
				this.vComboBoxEnumTypeDem.SelectedItem = _TransfertWork.Transfert.TypeTransfert;
				this.vComboBoxEnumTypeTra.SelectedItem = _TransfertWork.Transfert.MethodeSaisie;

				//si modification d'un transfert ne proposer que le niveau de transfert originellement choisi => item non modifiable

				this.vNumericUpDownCoeffPA.Enabled = false;
				vCal.Enabled = false;
				this.vComboBoxEnumTypeTra.Enabled = false;
				this.vComboBoxEnumTypeDem.Enabled = false;

			}else
			{
				this.cartoucheBon1.SetCartoucheBon("", this._No_Collection, RepCommon.TypeBon.Transfert);
				this.vTextBoxLibelle.Text = "";
				this.avDateTra.Date = DateTime.Now;
				this.vNumericUpDownCoeffPA.Value = 1;
				this.vComboBoxEnumTypeDem.SelectedItem = RepCommon.OpTra.Emission;
				this.vComboBoxEnumTypeTra.SelectedItem = RepCommon.TypeTra.MagToMag;

				// The calculator button is disabled along with the coefficient when price change
				// is not allowed.
				if (optiontra.ReturnInfo("", "").UseChgPrix == false)
				{
					this.vNumericUpDownCoeffPA.Enabled = false;
					vCal.Enabled = false;
				}
			}
		}
		private void SetFilterTypeDem(object[] filters)
		{
			// Restricts the combo's items to the given enumeration values.
			vComboBoxEnumTypeDem.Filter(filters); 

		}
		private void SetFilterTypeTra(object[] filters)
		{
			vComboBoxEnumTypeTra.Filter(filters);
		}

		/// <summary>
		/// Choosing RetourMag as the request removes RetourMag from the entry methods; any other
		/// request restores all four.
		/// </summary>
		private void vComboBoxEnumTypeDem_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((RepCommon.OpTra)vComboBoxEnumTypeDem.SelectedItem == RepCommon.OpTra.RetourMag)
			{
				this.SetFilterTypeTra(new object[]
						{
							RepCommon.TypeTra.Distribution,
							RepCommon.TypeTra.MagToMag,
							RepCommon.TypeTra.MultiMag
						});
			}else
			{
				this.SetFilterTypeTra(new object[]
						{
							RepCommon.TypeTra.Distribution,
							RepCommon.TypeTra.MagToMag,
							RepCommon.TypeTra.MultiMag,
							RepCommon.TypeTra.RetourMag
						});
			}
		}

		/// <summary>
		/// Seeds the coefficient calculator with the stored values; its result is applied when it
		/// reactivates this window.
		/// </summary>
		private void vCal_Click(object sender, EventArgs e)
		{
			Utilitaires.CalCulCoef cc = new Utilitaires.CalCulCoef();
			cc.ApresParentReactive += new EventHandler(this.CalCulCoef_ApresParentReactive);
			cc.SetValues(this._TransfertWork.Values);
			cc.ShowOwned(this.FindForm());
		}

		/// <summary>
		/// Only an OK result updates the coefficient. The calculator's values and TagValeurs are
		/// written back into the work environment, the latter by ref.
		/// </summary>
		private void CalCulCoef_ApresParentReactive(object sender, EventArgs e)
		{
			Utilitaires.CalCulCoef cc = (Utilitaires.CalCulCoef)sender;
			if (cc.DialogResult == DialogResult.OK)
			{
				this.vNumericUpDownCoeffPA.Value = cc.Coef;
				this._TransfertWork.Values = cc.GetValues(ref _TransfertWork.TagValeurs);
			}
		}

		#region Gestion des enregistrements
		/// <summary>
		/// Only the voucher header is validated here.
		/// </summary>
		protected override bool CheckData()
		{
			bool Result = true;

			//Bon
			if (this.cartoucheBon1.CheckDatas() == false)
			{
				Result = false;
			}

			return (Result);
		}


		/// <summary>
		/// An existing transfer with a changed label or date has just those two fields saved, and
		/// AppelSaisies runs only after that save succeeds. In every other case, all header fields
		/// are copied from the controls and AppelSaisies runs without saving here.
		/// </summary>
		public override void SaveData()
		{
			if (CheckData() == false) return;

			if (_TransfertWork.Transfert.Exists && (_TransfertWork.Transfert.Libelle != this.vTextBoxLibelle.Text || _TransfertWork.Transfert.DateTransfert != this.avDateTra.Date))
			{
				_TransfertWork.Transfert.Libelle = this.vTextBoxLibelle.Text;
				_TransfertWork.Transfert.DateTransfert = this.avDateTra.Date;

				Traitment traitment = new Traitment();
				traitment.TraitmentProc += new Traitment.TraitmentEventHandler(this.enregistrement_TraitmentProc);
				traitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(this.enregistrement_TraitmentComplete);
				traitment.BeginExecute(this.GetWindow(), new object[0]);
				return;
			}

			_TransfertWork.Transfert.SetNoCollection(this.cartoucheBon1.No_Collection);
			_TransfertWork.Transfert.Libelle = this.vTextBoxLibelle.Text;
			_TransfertWork.Transfert.DateTransfert = this.avDateTra.Date;
			_TransfertWork.Transfert.MethodeSaisie = (RepCommon.TypeTra)this.vComboBoxEnumTypeTra.SelectedItem;
			_TransfertWork.Transfert.TypeTransfert = (RepCommon.OpTra)this.vComboBoxEnumTypeDem.SelectedItem;
			_TransfertWork.Transfert.CoefPA = vNumericUpDownCoeffPA.Value;
			AppelSaisies();
		}
		private void enregistrement_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			// Sends the result of saving to the replicator. A non-success answer is thrown so that
			// the completion handler receives it as Error and does not open the entry window.
			RepMessage wvb_trfMsg = SGBDM.SendToReplicateur(Source, _TransfertWork.Transfert.Enregistrer(Source, LienSGBDM.SGBDM.ListeConnexions));
			if (wvb_trfMsg.AnswerCode != RepAnswerStatus.Succeed)
			{
				throw new RepGestionBase.RepException(wvb_trfMsg);
			}
			else
			{
				// Reloads after saving so the in-memory transfer matches what was stored.
				_TransfertWork.Transfert.ChargerTransfert(Source, LienSGBDM.SGBDM.ListeConnexions, _TransfertWork.Transfert.NoTransfert);
				return;
			}
		}
		private void enregistrement_TraitmentComplete(Traitment Source, System.Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				AppelSaisies();
			}
		}

		/// <summary>
		/// The owner is read before this window closes, so the next window gets the same owner.
		/// </summary>
		private void AppelSaisies()
		{
			Form WinParent = GetWindow().Owner;
			// A transfer whose status is delete opens no entry window: the list is refreshed and
			// the header closes.
			if (_TransfertWork.Transfert.Statut == RepCommon.OpMaj.Supprimer)
			{
				if (BrowseTraToRefresh != null)
					BrowseTraToRefresh.GeneListe();

				GetWindow().Close();
				return;
			}

			VForm SaisieTransfert = null;
			LignesTransfert LignesTransfert = null;

			// With an empty _Reference, the window depends on the entry method; otherwise the
			// generic lines window opens.
			if (_Reference == "")
			{
				switch ((RepCommon.TypeTra)this.vComboBoxEnumTypeTra.SelectedItem)
				{
					case RepCommon.TypeTra.MagToMag:
						SaisieTransfert = new SaisieMagAMag(_TransfertWork, BrowseTraToRefresh);
						break;
					case RepCommon.TypeTra.Distribution:
						// Distribution needs either the right for all depots or a current service
						// whose store is a depot. Otherwise the user is warned and the header
						// stays open.
						if (LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]{CSTRights.EmissionTransfertToutDepot}) == false && _TransfertWork.Magasins.GetByNo(LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin).IsDepot == false)
						{
							MessageBox.Show(FindForm(), LoadPack.Translate("Vous n'avez le droit d'émettre depuis aucun dépôt !"), LoadPack.Translate("Droits insuffisants"));
							return;
						}
						SaisieTransfert = new SaisieEclatement(this._TransfertWork, BrowseTraToRefresh);
						break;
					case RepCommon.TypeTra.MultiMag:
						SaisieTransfert = new SaisieMultiMag(this._TransfertWork, BrowseTraToRefresh);
						break;
					case RepCommon.TypeTra.RetourMag:
						SaisieTransfert = new SaisieRetourMag(this._TransfertWork, BrowseTraToRefresh);
						break;
					default:
						GetWindow().Close();
						break;
				}

				//Enregistrement du transfert dans le lieur de la fiche
				if (_TransfertWork.LieurFiche != null)
				{ 
					// Records the transfer in progress on the linked record so that it can see the
					// transfer being entered.
					_TransfertWork.LieurFiche.TransfertEnCours = _TransfertWork.Transfert;
				}
				
				this.GetWindow().Close();
				SaisieTransfert.ShowOwned(WinParent);
			}
			else
			{
				LignesTransfert = new LignesTransfert(_TransfertWork, BrowseTraToRefresh);
				this.GetWindow().Close();
				LignesTransfert.ShowOwned(WinParent);
			}

		}
		#endregion

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur de composants
		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.vNumericUpDownCoeffPA = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vLabelCoeffPA = new VegaControl.VLabel();
			this.vGroupBoxTypeTra = new VegaControl.VGroupBox();
			this.vLabelTypeDemande = new VegaControl.VLabel();
			this.vComboBoxEnumTypeDem = new VegaControl.AvComboBoxEnum();
			this.vLabelTypeTransfert = new VegaControl.VLabel();
			this.vComboBoxEnumTypeTra = new VegaControl.AvComboBoxEnum();
			this.vGroupBoxTransfert = new VegaControl.VGroupBox();
			this.vCal = new VegaControl.VButton();
			this.vTextBoxLibelle = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabelLibelle = new VegaControl.VLabel();
			this.avDateTra = new AvForm.AvDate();
			this.vLabelDateTra = new VegaControl.VLabel();
			this.cartoucheBon1 = new Mouvements.CartoucheBon();
			this.vGroupBoxTypeTra.SuspendLayout();
			this.vGroupBoxTransfert.SuspendLayout();
			this.SuspendLayout();
			// 
			// TableSchema
			// 
			this.TableSchema.Table = "enttra";
			// 
			// vNumericUpDownCoeffPA
			// 
			this.vNumericUpDownCoeffPA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDownCoeffPA.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDownCoeffPA.Champs = "coef_pa";
			this.vNumericUpDownCoeffPA.FileSchema = this.TableSchema;
			this.vNumericUpDownCoeffPA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDownCoeffPA.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.vNumericUpDownCoeffPA.Location = new System.Drawing.Point(106, 19);
			this.vNumericUpDownCoeffPA.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.vNumericUpDownCoeffPA.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.vNumericUpDownCoeffPA.Name = "vNumericUpDownCoeffPA";
			this.vNumericUpDownCoeffPA.SelectionLength = 0;
			this.vNumericUpDownCoeffPA.SelectionStart = 0;
			this.vNumericUpDownCoeffPA.Size = new System.Drawing.Size(166, 21);
			this.vNumericUpDownCoeffPA.TabIndex = 1;
			this.vNumericUpDownCoeffPA.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.vNumericUpDownCoeffPA.ValueDouble = 1D;
			this.vNumericUpDownCoeffPA.ValueInt = 1;
			// 
			// vLabelCoeffPA
			// 
			this.vLabelCoeffPA.AutoSize = true;
			this.vLabelCoeffPA.BackColor = System.Drawing.Color.Transparent;
			this.vLabelCoeffPA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCoeffPA.Location = new System.Drawing.Point(8, 25);
			this.vLabelCoeffPA.Name = "vLabelCoeffPA";
			this.vLabelCoeffPA.Size = new System.Drawing.Size(84, 13);
			this.vLabelCoeffPA.TabIndex = 0;
			this.vLabelCoeffPA.Text = "&Coef. sur PA HT";
			// 
			// vGroupBoxTypeTra
			// 
			this.vGroupBoxTypeTra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxTypeTra.BackColor = System.Drawing.Color.Transparent;
			this.vGroupBoxTypeTra.Controls.Add(this.vLabelTypeDemande);
			this.vGroupBoxTypeTra.Controls.Add(this.vComboBoxEnumTypeDem);
			this.vGroupBoxTypeTra.Controls.Add(this.vLabelTypeTransfert);
			this.vGroupBoxTypeTra.Controls.Add(this.vComboBoxEnumTypeTra);
			this.vGroupBoxTypeTra.Location = new System.Drawing.Point(0, 53);
			this.vGroupBoxTypeTra.Name = "vGroupBoxTypeTra";
			this.vGroupBoxTypeTra.Size = new System.Drawing.Size(300, 75);
			this.vGroupBoxTypeTra.TabIndex = 1;
			this.vGroupBoxTypeTra.TabStop = false;
			this.vGroupBoxTypeTra.Text = "Type de transfert";
			// 
			// vLabelTypeDemande
			// 
			this.vLabelTypeDemande.AutoSize = true;
			this.vLabelTypeDemande.BackColor = System.Drawing.Color.Transparent;
			this.vLabelTypeDemande.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelTypeDemande.Location = new System.Drawing.Point(6, 22);
			this.vLabelTypeDemande.Name = "vLabelTypeDemande";
			this.vLabelTypeDemande.Size = new System.Drawing.Size(93, 13);
			this.vLabelTypeDemande.TabIndex = 0;
			this.vLabelTypeDemande.Text = "&Type de demande";
			// 
			// vComboBoxEnumTypeDem
			// 
			this.vComboBoxEnumTypeDem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vComboBoxEnumTypeDem.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.vComboBoxEnumTypeDem.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.vComboBoxEnumTypeDem.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.vComboBoxEnumTypeDem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vComboBoxEnumTypeDem.DropDownWidth = 246;
			this.vComboBoxEnumTypeDem.Enumeration = "RepCommon.OpTra, RepCommon";
			this.vComboBoxEnumTypeDem.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxEnumTypeDem.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxEnumTypeDem.FormattingEnabled = true;
			this.vComboBoxEnumTypeDem.Location = new System.Drawing.Point(106, 19);
			this.vComboBoxEnumTypeDem.Name = "vComboBoxEnumTypeDem";
			this.vComboBoxEnumTypeDem.Size = new System.Drawing.Size(188, 21);
			this.vComboBoxEnumTypeDem.SortMode = VegaControl.TypeTriEnum.PasDeTri;
			this.vComboBoxEnumTypeDem.TabIndex = 1;
			this.vComboBoxEnumTypeDem.SelectedIndexChanged += new System.EventHandler(this.vComboBoxEnumTypeDem_SelectedIndexChanged);
			// 
			// vLabelTypeTransfert
			// 
			this.vLabelTypeTransfert.AutoSize = true;
			this.vLabelTypeTransfert.BackColor = System.Drawing.Color.Transparent;
			this.vLabelTypeTransfert.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelTypeTransfert.Location = new System.Drawing.Point(6, 49);
			this.vLabelTypeTransfert.Name = "vLabelTypeTransfert";
			this.vLabelTypeTransfert.Size = new System.Drawing.Size(87, 13);
			this.vLabelTypeTransfert.TabIndex = 2;
			this.vLabelTypeTransfert.Text = "T&ype de transfert";
			// 
			// vComboBoxEnumTypeTra
			// 
			this.vComboBoxEnumTypeTra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vComboBoxEnumTypeTra.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.vComboBoxEnumTypeTra.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.vComboBoxEnumTypeTra.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.vComboBoxEnumTypeTra.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.vComboBoxEnumTypeTra.DropDownWidth = 184;
			this.vComboBoxEnumTypeTra.Enumeration = "RepCommon.TypeTra, RepCommon";
			this.vComboBoxEnumTypeTra.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxEnumTypeTra.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.vComboBoxEnumTypeTra.FormattingEnabled = true;
			this.vComboBoxEnumTypeTra.Location = new System.Drawing.Point(106, 46);
			this.vComboBoxEnumTypeTra.Name = "vComboBoxEnumTypeTra";
			this.vComboBoxEnumTypeTra.Size = new System.Drawing.Size(188, 21);
			this.vComboBoxEnumTypeTra.SortMode = VegaControl.TypeTriEnum.PasDeTri;
			this.vComboBoxEnumTypeTra.TabIndex = 3;
			// 
			// vGroupBoxTransfert
			// 
			this.vGroupBoxTransfert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupBoxTransfert.BackColor = System.Drawing.Color.Transparent;
			this.vGroupBoxTransfert.Controls.Add(this.vCal);
			this.vGroupBoxTransfert.Controls.Add(this.vTextBoxLibelle);
			this.vGroupBoxTransfert.Controls.Add(this.vNumericUpDownCoeffPA);
			this.vGroupBoxTransfert.Controls.Add(this.vLabelCoeffPA);
			this.vGroupBoxTransfert.Controls.Add(this.vLabelLibelle);
			this.vGroupBoxTransfert.Controls.Add(this.avDateTra);
			this.vGroupBoxTransfert.Controls.Add(this.vLabelDateTra);
			this.vGroupBoxTransfert.Location = new System.Drawing.Point(0, 134);
			this.vGroupBoxTransfert.Name = "vGroupBoxTransfert";
			this.vGroupBoxTransfert.Size = new System.Drawing.Size(300, 100);
			this.vGroupBoxTransfert.TabIndex = 2;
			this.vGroupBoxTransfert.TabStop = false;
			this.vGroupBoxTransfert.Text = "Transfert";
			// 
			// vCal
			// 
			this.vCal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vCal.IconSize = 32;
			this.vCal.ImageFromIconPack = "paramCalc16";
			this.vCal.Location = new System.Drawing.Point(273, 19);
			this.vCal.MultiLineLabel = true;
			this.vCal.Name = "vCal";
			this.vCal.Size = new System.Drawing.Size(21, 21);
			this.vCal.TabIndex = 12;
			this.vToolTip.SetToolTip(this.vCal, "Calcul du coefficient sur prix d\'achat");
			this.vCal.UseVisualStyleBackColor = true;
			this.vCal.Click += new System.EventHandler(this.vCal_Click);
			// 
			// vTextBoxLibelle
			// 
			this.vTextBoxLibelle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxLibelle.Champs = "libelle";
			this.vTextBoxLibelle.FileSchema = this.TableSchema;
			this.vTextBoxLibelle.ForceColor = false;
			this.vTextBoxLibelle.Location = new System.Drawing.Point(106, 72);
			this.vTextBoxLibelle.Name = "vTextBoxLibelle";
			this.vTextBoxLibelle.Size = new System.Drawing.Size(188, 20);
			this.vTextBoxLibelle.TabIndex = 5;
			// 
			// vLabelLibelle
			// 
			this.vLabelLibelle.AutoSize = true;
			this.vLabelLibelle.BackColor = System.Drawing.Color.Transparent;
			this.vLabelLibelle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelLibelle.Location = new System.Drawing.Point(8, 75);
			this.vLabelLibelle.Name = "vLabelLibelle";
			this.vLabelLibelle.Size = new System.Drawing.Size(37, 13);
			this.vLabelLibelle.TabIndex = 4;
			this.vLabelLibelle.Text = "&Libellé";
			// 
			// avDateTra
			// 
			this.avDateTra.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.avDateTra.BackColor = System.Drawing.SystemColors.Control;
			this.avDateTra.DateMin = null;
			this.avDateTra.Location = new System.Drawing.Point(106, 46);
			this.avDateTra.Name = "avDateTra";
			this.avDateTra.Size = new System.Drawing.Size(188, 21);
			this.avDateTra.TabIndex = 3;
			// 
			// vLabelDateTra
			// 
			this.vLabelDateTra.AutoSize = true;
			this.vLabelDateTra.BackColor = System.Drawing.Color.Transparent;
			this.vLabelDateTra.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelDateTra.Location = new System.Drawing.Point(8, 50);
			this.vLabelDateTra.Name = "vLabelDateTra";
			this.vLabelDateTra.Size = new System.Drawing.Size(86, 13);
			this.vLabelDateTra.TabIndex = 2;
			this.vLabelDateTra.Text = "&Date du transfert";
			// 
			// cartoucheBon1
			// 
			this.cartoucheBon1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cartoucheBon1.BackColor = System.Drawing.SystemColors.Control;
			this.cartoucheBon1.Location = new System.Drawing.Point(0, 0);
			this.cartoucheBon1.Name = "cartoucheBon1";
			this.cartoucheBon1.Size = new System.Drawing.Size(300, 47);
			this.cartoucheBon1.TabIndex = 0;
			// 
			// EnteteTransfert
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.cartoucheBon1);
			this.Controls.Add(this.vGroupBoxTypeTra);
			this.Controls.Add(this.vGroupBoxTransfert);
			this.Name = "EnteteTransfert";
			this.Size = new System.Drawing.Size(300, 237);
			this.vGroupBoxTypeTra.ResumeLayout(false);
			this.vGroupBoxTypeTra.PerformLayout();
			this.vGroupBoxTransfert.ResumeLayout(false);
			this.vGroupBoxTransfert.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion



		/// <summary>
		/// State shared between the header and the entry windows it opens.
		/// </summary>
		public class OverallWorkEnv
		{
			/// <summary>
			/// Null from the constructor; Construct fills it once the transfer is set up.
			/// </summary>
			public InfosReaders.InfosMagasins Magasins;
			public readonly piu_Transferts.ManageTransfert Transfert;
			public LieurFiche LieurFiche = null;
			/// <summary>
			/// Inputs of the coefficient calculator, kept with TagValeurs between calculator
			/// openings.
			/// </summary>
			public decimal[] Values;
			public int TagValeurs;
			public Filters.FilterComponent FilterComponent = null;

			public OverallWorkEnv(InfosReaders.InfosMagasins magasins, piu_Transferts.ManageTransfert transfert)
			{
				this.Magasins = magasins;
				this.Transfert = transfert;
			}
		}
	}
}
