/*
 * Lets the user pick one or more bons of a collection and turns their lines into label sheets,
 * either printed at once (preview or direct port) or saved as print preparations per store with
 * notification mails. RefreshTypeEtiquette runs a label-type query on each selection change and
 * seeds _Etiquettes with the label numbers found. The print and preparation buttons both go
 * through CreatePlancheEtiquettes, which loads those label definitions in the background, then
 * GetPrepaOptions. For preparations, GetPrepaOptions first asks for options in a dialog. Next,
 * _ReadBons groups the bon lines by PrepaKey and builds sheets, and
 * LaunchPrepaTraitment/SavePrepas store them. ValidateParams and PostParams move the saved
 * settings between EditParams and the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using AvForm;
using AvForm.FormFlottante;

using EditionsSpec.Etiquettes;
using EditionsSpec.TravailPrepare;

using ExtractionWindow;

using Filters;
using Filters.Extractor.Filters;

using ImpressionDirect;
using ImpressionDirect.Eltron;

using LienSGBDM;
using LienSGBDM.Impressions;

using LoadResources;

using logger;

using Port;

using RepClient;
using static RepCommon.Constantes;

using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire.TacheCron;

using RepGestionSQL;

using RepCommon;

using TemplateObjet;
using TemplateObjet.API;

using CronDesigner;
using CronDesigner.LocalControls;
using CronDesigner.PreparationImpression;

using VegaControl;
using VegaControl.Templates;

using VReport.Etiquette;

namespace Mouvements.Etiquettes
{
	/// <summary>
	/// Label editing dialog for bons; InitTypeBon and GetTypeSelectLigne are virtual, so a derived
	/// form can change which options are visible and which line selector type it opens.
	/// </summary>
	internal class UIEtiquettesEdit : VForm
	{
		private System.ComponentModel.IContainer components;
		private VButtonTemplate vAnnulation;
		private VButtonTemplate vEdition;
		private VLabel vLabel4;
        private AvTextBox.AvRechFile avRechFile1;
        private ConteneurTabForm conteneurTabForm1;
        private VTabPage tabPage1;
        private VTabPage tabPage2;
        private ExtractionWindow.FiltersControl filtersControl1;
        private VGroupBox vGroupBox1;
        private VCheckBox vCheckBoxEI;
        private VLabel vLabel2;
        private VLabel vLabel1;
        private AvTextBox.AvRechFile avRechFileTypeEtiToPrint;
        private VLabel vLabel6;
        protected ExtractionWindow.FrontEndFilterComponent extractComponent1;
        protected UIBonSelecteur uiBonSelecteur1;
        private VLabel vLabelEtiqNeed;
        private VGroupBox vGroupBox2;
        private LanveTo.ControlCode controlCode2;
        private VButton vButton2;
        private LanveTo.ControlCode controlCode1;
        private VButton vButton1;
        private VGroupBox vGroupBox3;
        private VCheckBox vCheckBoxNCB;
        private VCheckBox vCheckBoxSwapMoney;
        private VCheckBox vCheckBoxSecondPrix;
        private VCheckBox vCheckBoxNoTagSolde;
        private VCheckBox vCheckBoxSolde;
        private VCheckBox vCheckBoxNormal;
        private VCheckBox vCheckBox2ndSolde;
        private LanveTo.ControlList ControlListTriEtiq;
        private VButton vButtonPrepaImpression;
        private VNumericUpDown vNumericUpDownQty;
        private VCheckBox vCheckBoxForceQty;
        private AvTextBox.AvRechFile avRechFileFormatEtq;
        private VLabel vLabel3;
        private VNumericUpDown vNumericUpDownCol;
        private VNumericUpDown vNumericUpDownLig;
        private VLabel vLabel5;
        private VCheckBox vCheckBoxAllTypes;
        private VCheckBox vCheckBoxEditOneMag;
        private AvTextBox.AvRechFile avRechFileEditMag;
        private VCheckBox vCheckBoxSP;

		/// <summary>
		/// Grouping key for bon lines in _ReadBons: brand number, header number (column 0 of
		/// GetQuery), store and label number. As a struct of strings it uses field-by-field
		/// equality, so rows with the same four values share one dictionary entry.
		/// </summary>
		public struct PrepaKey
		{
			public string no_marque;
			public string no_ent;
			public string no_magasin;
			public string no_etiquette;

			public PrepaKey(string no_marque, string no_ent, string no_magasin, string no_etiquette)
			{
				this.no_marque = no_marque;
				this.no_ent = no_ent;
				this.no_magasin = no_magasin;
				this.no_etiquette = no_etiquette;
			}
		}

		/// <summary>
		/// Lines gathered under one PrepaKey; code_ent receives the bon code, and the constructor
		/// seeds the list with the first line. Callers check Contains before adding, so each line
		/// number appears once.
		/// </summary>
		public class Preparation
		{
			public string code_ent = "";
			public List<string> nos_ligne = new List<string>();

			public Preparation(string code_ent, string no_ligne)
			{
				this.code_ent = code_ent;
				this.nos_ligne.Add(no_ligne);
			}
		}

		/// <summary>
		/// Settings persisted with the form; ValidateParams copies the controls into it and
		/// PostParams copies it back.
		/// </summary>
		protected ParamsEtiquettesEdit EditParams = new ParamsEtiquettesEdit();

		//Dictionnaires régulièrement utilisé...
		protected Dictionary<string, VReport.Etiquette.Etiquettes> _Etiquettes = new Dictionary<string, VReport.Etiquette.Etiquettes>();
		/// <summary>
		/// Brand number to brand name, refilled by each _ReadBons run; LaunchPrepaTraitment indexes
		/// it by PrepaKey.no_marque, so every brand key met in the rows must be present.
		/// _Etiquettes above maps label number to definitions: RefreshTypeEtiquette stores the keys
		/// with null values and CreatePlancheEtiquettes replaces them with loaded definitions.
		/// </summary>
		protected Dictionary<string, string> _LibsMarques = new Dictionary<string, string>();

		#region Constructeurs
		/// <summary>
		/// Controls must exist before InitTypeBon and RefreshUI touch them, hence
		/// InitializeComponent first.
		/// </summary>
		public UIEtiquettesEdit()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();

			// At this point the selector holds its designer value, TypeBon.Commande, so the
			// solde-related boxes start hidden.
			InitTypeBon();

			// Default settings object of the same type that UIEtiquettesEdit_ApresLectureXml later
			// casts ParamUser to.
			this.DefautParamUser = new ParamsEtiquettesEdit();

			// The preparation button is disabled by the designer and only enabled for users
			// holding Eav_ImprimerPrepasInfos.
			if(SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.Eav_ImprimerPrepasInfos))
			{
				vButtonPrepaImpression.Enabled = true;
			}

			// Applies the enabled states for the designer defaults; PostParams repeats this after
			// saved settings are loaded.
			RefreshUI();
			ControlListTriEtiq.Title = LoadPack.Translate("Tri des etiquettes");
			// Offers every SortEtiquettesStock value; the chosen order is read back through
			// RawValue when settings are saved and when sheets are built.
			ControlListTriEtiq.SetDatas(Enum.GetValues(typeof(SortEtiquettesStock)));
			ControlListTriEtiq.ActiveSorting();
		}
		#endregion
		
		/// <summary>
		/// Classe appelé lors du changement de vue en font d'un bon
		/// </summary> 
		protected virtual void InitTypeBon()
		{
			// Only stock movement bons show the four solde options, matching _ReadBons, which
			// splits normal and solde bons only for BonMouvementDeStock. A TypeBon not listed
			// leaves visibility unchanged.
			switch(uiBonSelecteur1.TypeBon)
			{
				case TypeBon.Commande:
					vCheckBox2ndSolde.Visible =false;
					vCheckBoxNormal.Visible = false;
					vCheckBoxNoTagSolde.Visible = false;
					vCheckBoxSolde.Visible = false;
					break;
				case TypeBon.BonMouvementDeStock:
					vCheckBox2ndSolde.Visible =true;
					vCheckBoxNormal.Visible = true;
					vCheckBoxNoTagSolde.Visible = true;
					vCheckBoxSolde.Visible = true;
					break;
				case TypeBon.BonTransfert:
					vCheckBox2ndSolde.Visible =false;
					vCheckBoxNormal.Visible = false;
					vCheckBoxNoTagSolde.Visible = false;
					vCheckBoxSolde.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Valide les params
		/// </summary>
		private void ValidateParams()
		{
			// Starting from None makes the flags mirror the boxes exactly. Example: saved
			// EtiquettesIntercalaires|SuppressionCodeBarre with the barcode box now unchecked
			// gives EtiquettesIntercalaires alone.
			this.EditParams.PlancheOptions = PlancheEtiquettesOptions.None; 
			if(vCheckBoxEI.Checked)
				this.EditParams.PlancheOptions |= PlancheEtiquettesOptions.EtiquettesIntercalaires;
			if(vCheckBoxNCB.Checked)
				this.EditParams.PlancheOptions |= PlancheEtiquettesOptions.SuppressionCodeBarre;
			if(vCheckBoxSecondPrix.Checked)
				this.EditParams.PlancheOptions |= PlancheEtiquettesOptions.SuppressionSecondPrix;
			if(vCheckBoxSP.Checked)
				this.EditParams.PlancheOptions |= PlancheEtiquettesOptions.SautPage;
			if(this.vCheckBoxSwapMoney.Checked)
				this.EditParams.PlancheOptions |= PlancheEtiquettesOptions.InterversionMonnaie;

			// After both assignments NoEtiquette holds the type picker's value, the later of the
			// two.
			EditParams.NoEtiquette = avRechFileFormatEtq.Choix;
			EditParams.NoEtiquette = avRechFileTypeEtiToPrint.Choix;

			List<SortEtiquettesStock> TempTri = new List<SortEtiquettesStock>();

			// The foreach casts each RawValue entry to SortEtiquettesStock, so the list may only
			// hold that enum's values.
			foreach(SortEtiquettesStock SortItem in ControlListTriEtiq.RawValue)
				TempTri.Add(SortItem);
			this.EditParams.SetTri(TempTri.ToArray());

			EditParams.AllTypes = vCheckBoxAllTypes.Checked;
		}

		/// <summary>
		/// permet de placer les params enregistrés dans l'UI...
		/// </summary>
		private void PostParams()
		{
			// Each box is checked only when its bit is set, the inverse of ValidateParams. The
			// solde, quantity, offset and store options are not restored here and keep their
			// current values.
			this.vCheckBoxEI.Checked = ((this.EditParams.PlancheOptions & PlancheEtiquettesOptions.EtiquettesIntercalaires)==PlancheEtiquettesOptions.EtiquettesIntercalaires);
			// Both pickers receive the same saved label number.
			avRechFileFormatEtq.Choix = EditParams.NoEtiquette;
			avRechFileTypeEtiToPrint.Choix = EditParams.NoEtiquette;
			this.vCheckBoxSwapMoney.Checked = ((this.EditParams.PlancheOptions & PlancheEtiquettesOptions.InterversionMonnaie)==PlancheEtiquettesOptions.InterversionMonnaie);
			this.vCheckBoxNCB.Checked = ((this.EditParams.PlancheOptions & PlancheEtiquettesOptions.SuppressionCodeBarre)==PlancheEtiquettesOptions.SuppressionCodeBarre);
			this.vCheckBoxSecondPrix.Checked = ((this.EditParams.PlancheOptions & PlancheEtiquettesOptions.SuppressionSecondPrix)==PlancheEtiquettesOptions.SuppressionSecondPrix);
			this.vCheckBoxSP.Checked = ((this.EditParams.PlancheOptions & PlancheEtiquettesOptions.SautPage)==PlancheEtiquettesOptions.SautPage);
			ControlListTriEtiq.RawValue = EditParams.GetTri();
			vCheckBoxAllTypes.Checked = EditParams.AllTypes;

			// Re-run after restoring the boxes so the sort list and quantity field follow the
			// loaded values.
			RefreshUI();
		}

		/// <summary>
		/// Active ou non les champs pertinent dans l'UI...
		/// </summary>
		private void RefreshUI()
		{
			// The sort list is locked while intercalary labels are checked, and the quantity is
			// editable only when forcing it.
			ControlListTriEtiq.Enabled = !this.vCheckBoxEI.Checked;
			if(vCheckBoxForceQty.Checked)
				vNumericUpDownQty.Enabled = true;
			else
				vNumericUpDownQty.Enabled = false;
		}

		#region Gestion des boutons/controles de l'interface
		private void UIBonsEdit_Load(object sender, System.EventArgs e)
		{
			// Skipped in design mode, where the current user's parameters are not read.
			if (! Parametre.Params.DesignMode)
			{
				// The currency field is disabled in the designer and only displays the user's
				// default currency.
				avRechFile1.Choix = Parametre.CurrentUser.Params.Comportement.MonnaieDefaut;
			}
		}
		/// <summary>
		/// Runs after the saved XML settings are read into ParamUser.
		/// </summary>
		private	void UIEtiquettesEdit_ApresLectureXml(object sender, System.EventArgs e)
		{
			if (this.ParamUser != null)
			{
                try
                {
                    // A ParamUser of another type makes the cast throw; the catch below then falls
                    // back to fresh defaults.
                    this.EditParams = (ParamsEtiquettesEdit)ParamUser;
                    if (EditParams != null)
                    {
                        // Row and column offsets are reset on each load, so they never carry over
                        // from a previous session.
                        EditParams.DecalageColonne = 0;
                        EditParams.DecalageLigne = 0;
                    }
                    else
                        this.EditParams = new ParamsEtiquettesEdit();
                }
                catch
                {
                    this.EditParams = new ParamsEtiquettesEdit();
                }

                // Controls are refreshed only when saved settings existed; otherwise they keep
                // their designer values.
                this.PostParams();
			}
		}

		/// <summary>
		/// Captures the current control values into EditParams just before the settings are
		/// written.
		/// </summary>
		private void UIEtiquettesEdit_AvantSauvegardXml(object sender, System.EventArgs e)
		{
			ValidateParams();
			ParamUser = this.EditParams;
		}

		private void vButtonTemplate1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion

		/// <summary>
		/// Permet de sélectionner le bon à imprimer lors de l'ouverture/création du pop-up grace à son numéro de collection et son code...
		/// </summary>
		/// <param name="NoCollection"></param>
		/// <param name="CodeBon"></param>
		public void PreSelect(string NoCollection, string CodeBon)
		{
			// The collection is set before the selection; RefreshTypeEtiquette then reads both to
			// rebuild the label types.
			uiBonSelecteur1.NoCollection = NoCollection;
			// A single bon becomes a one-bon PlageBon range built from its code.
			uiBonSelecteur1.SetSelection(new CronArgsBon.PlageBon(CodeBon));
			RefreshTypeEtiquette();
		}
		
		/// <summary>
		/// Permet de sélectionner le bon à imprimer lors de l'ouverture/création du pop-up grace à son numéro de collection et les codes sélectionnés...
		/// </summary>
		/// <param name="NoCollection"></param>
		/// <param name="SelectedBons"></param>
		public void PreSelect(string NoCollection, object[] SelectedBons)
		{
			uiBonSelecteur1.NoCollection = NoCollection;
            List<CronArgsBon.PlageBon> CBs = new List<CronArgsBon.PlageBon>();
			// Each element must itself be an object[] whose first item is the bon code; any other
			// element type makes the foreach cast throw.
			foreach (object[] SelectedBon in SelectedBons)
			{
				CBs.Add(new CronArgsBon.PlageBon(SelectedBon[0].ToString()));
			}
            uiBonSelecteur1.SetSelection(CBs.ToArray());
			RefreshTypeEtiquette();
		}

		/// <summary>
		/// Permet de récupérer la query permettant de sortir les infos pour les étiquettes ou pour les no_etiquettes nécessaires....
		/// </summary>
		/// <param name="EtiqQuery"></param>
        /// <param name="Magasin"></param>
		/// <returns></returns>
        private string GetQuery(bool EtiqQuery, bool SoldeAppart, bool Solde, string Magasin)
		{
			// Reads NoCollection through Invoke on the selector; when the caller is already on the
			// control's thread, WinForms runs the delegate inline.
			string NoCollection = "";
			uiBonSelecteur1.Invoke((System.Threading.ThreadStart)(() => { NoCollection = uiBonSelecteur1.NoCollection; }));
            // No collection means no query; callers test for "" and skip.
            if (NoCollection == "")
                return "";

			string TableType;
            string mag = "";
            string magWhere = string.Empty;
			// The type picks the table suffix: cde, mvt or tra name the lig/ent tables. Transfers
			// filter the store on the line's no_magasinc, the others on the header's no_magasin;
			// any other type throws NotSupportedException.
			switch(uiBonSelecteur1.TypeBon)
			{
				case TypeBon.Commande:
					TableType = "cde";
                    mag = ", e.no_magasin ";
                    // Magasin is appended unquoted, which is why callers pass
                    // avRechFileEditMag.ChoixSql.
                    magWhere = "e.no_magasin = " + Magasin;
					break;
				case TypeBon.BonMouvementDeStock:
					TableType = "mvt";
                    mag = ", e.no_magasin ";
                    magWhere = "e.no_magasin = " + Magasin;
					break;
				case TypeBon.BonTransfert:
					TableType = "tra";
                    mag = ", l.no_magasinc ";
                    magWhere = "l.no_magasinc = "+Magasin;
					break;
				default:
					throw new NotSupportedException();
			}

			System.Text.StringBuilder QueryToExecute = new System.Text.StringBuilder();

			QueryToExecute.Append("SELECT DISTINCT ");
			// Label mode selects only name and number. Detail mode selects, by position: 0 header
			// number, 1 line number, 2 code_ent, 3 store, 4 brand number, 5 brand name, 6 label
			// number. _ReadBons reads the columns by these indexes, so the order matters.
			if(EtiqQuery)
			{
				QueryToExecute.Append("et.libelle, et.no_etiquette ");
			}
			else
			{
				QueryToExecute.Append("e.no_ent");
				QueryToExecute.Append(TableType);
				QueryToExecute.Append(", l.no_lig");
				QueryToExecute.Append(TableType);
				// mag already starts with a comma, so it slots between code_ent and the brand
				// columns.
				QueryToExecute.AppendFormat(", e.code_ent {0}, mar.no_marque, mar.nom, m.no_etiquette ",mag);
			}
			
			// For "mvt" this yields "FROM ligmvt AS l LEFT JOIN entmvt AS e ON (e.no_entmvt =
			// l.no_entmvt)" followed by the model and brand joins.
			QueryToExecute.Append(" FROM lig");
			QueryToExecute.Append(TableType);
			QueryToExecute.Append(" AS l LEFT JOIN ent");
			QueryToExecute.Append(TableType);
			QueryToExecute.Append(" AS e ON (e.no_ent");
			QueryToExecute.Append(TableType);
			QueryToExecute.Append(" = l.no_ent");
			QueryToExecute.Append(TableType);
			QueryToExecute.Append(") LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) "+
								  "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) ");
			QueryToExecute.Append("LEFT JOIN marque AS mar ON (m.no_marque = mar.no_marque) ");

            // Only transfers also join their detail table.
            if (TableType == "tra")
                QueryToExecute.Append("LEFT JOIN dettra d ON (l.no_ligtra = d.no_ligtra) ");

			// The etiquette table is joined only in label mode, the only mode that selects et
			// columns.
			if(EtiqQuery)
				QueryToExecute.Append(" LEFT JOIN etiquette AS et ON (et.no_etiquette = m.no_etiquette) ");

			// Apostrophes in the collection number are doubled before it is quoted.
			QueryToExecute.Append("WHERE (e.no_collection = '");
			QueryToExecute.Append((NoCollection ?? "").Replace("'", "''"));
			QueryToExecute.Append("')");

            // The store condition is added only when a store was chosen.
            if (Magasin != string.Empty) QueryToExecute.Append(" AND "+magWhere+" ");

			// The line range applies only when both bounds are positive. RefreshTypeEtiquette
			// zeroes them unless a single bon is selected, so e.g. bounds 3 and 7 restrict only
			// that bon's lines to code_ligne between '3' and '7'.
			if(controlCode1.Value > 0 && controlCode2.Value > 0)
			{
				QueryToExecute.Append(" AND (l.code_ligne >= '");
				QueryToExecute.Append(controlCode1.Value);
				QueryToExecute.Append("')");
				QueryToExecute.Append(" AND (l.code_ligne <= '");
				QueryToExecute.Append(controlCode2.Value);
				QueryToExecute.Append("')");
			}

			// Label-type filtering applies only in detail mode. With all types checked it uses the
			// label numbers found by RefreshTypeEtiquette; otherwise it uses the chosen type; with
			// neither, it adds no condition.
			if(!EtiqQuery)
			{
				if(vCheckBoxAllTypes.Checked)
				{
					QueryToExecute.Append(" AND (m.no_etiquette IN (");
					QueryToExecute.Append(StringSQL.GenerationIN(_Etiquettes.Keys));
					QueryToExecute.Append(" ))");
				}
				else if(avRechFileTypeEtiToPrint.Choix != "") 
				{
					QueryToExecute.Append(" AND (m.no_etiquette = '");
					QueryToExecute.Append(avRechFileTypeEtiToPrint.Choix.Replace("'", "''"));
					QueryToExecute.Append("')");
				}
			}

			// Selected ranges are ORed inside one AND group; two ranges give AND (range1 OR
			// range2).
			bool addOr = false;
			CronArgsBon.PlageBon[] Selected = uiBonSelecteur1.GetSelection();
			if(Selected.Length > 0)
			{
				QueryToExecute.Append(" AND (");
				foreach(CronArgsBon.PlageBon LigneSelect in Selected)
				{
					if(addOr)
						QueryToExecute.Append(" OR ");
					QueryToExecute.Append(LigneSelect.GetSQL("e.code_ent"));
					addOr = true;
				}
				QueryToExecute.Append(")");
			}
			// Solde splitting compares the header's flag_type with the numeric value of
			// TypeMvt.Solde: Solde=true keeps solde bons, false keeps all others.
			if(SoldeAppart)
			{
				QueryToExecute.Append("AND(");
				if(Solde)
					QueryToExecute.Append("e.flag_type = '"+Convert.ToString(Convert.ToInt32(TypeMvt.Solde))+"'");
				else
					QueryToExecute.Append("e.flag_type <> '"+Convert.ToString(Convert.ToInt32(TypeMvt.Solde))+"'");
				QueryToExecute.Append(")");
			}

            // A temporary filter component is given the query built so far and the user's XML
            // filter; its resulting SQLFilter is ANDed onto the query.
            FilterComponent fc = new ExtractionWindow.FrontEndFilterComponent();
			fc.FilterQuery(QueryToExecute.ToString());
			fc.XMLFilter = extractComponent1.XMLFilter;

			if(fc.SQLFilter != "")
			{
				QueryToExecute.Append(" AND (");
				QueryToExecute.Append(fc.SQLFilter);
				QueryToExecute.Append(")");
			}
            // In label mode the result is grouped by name and number, giving one row per label
            // type.
            if (EtiqQuery)
                QueryToExecute.Append(" GROUP BY et.libelle, et.no_etiquette ");

			return QueryToExecute.ToString();
		}

		/// <summary>
		/// The edit button runs the flow in print mode.
		/// </summary>
		private void vButtonTemplate2_Click(object sender, System.EventArgs e)
		{
			CreatePlancheEtiquettes(true);
		}

		/// <summary>
		/// Runs Query and builds one label definition per row. The key is read from column index 5,
		/// which must be the trailing e.no_etiquette that CreatePlancheEtiquettes appends after
		/// SqlFields, so SqlFields has to yield five columns.
		/// </summary>
		private Dictionary<string, VReport.Etiquette.Etiquettes> _ReadEtiquettes(DesignProgress.Traitment Source, string Query)
		{
			Dictionary<string, VReport.Etiquette.Etiquettes> Etiquettes = new Dictionary<string, VReport.Etiquette.Etiquettes>();
			SQLDirectReader ReadIt = new SQLDirectReader(SGBDM.ListeConnexions, Query);
			ReadIt.DatasTraitment +=
				(Reader, SqlDataResult) =>
					{
						while(SqlDataResult.DataReader.Read())
						{
							// Lets a cancel request on the progress task stop between rows.
							Reader.CancelCheck();

							VReport.Etiquette.Etiquettes Eti = VReport.Etiquette.Etiquettes.CreateFromSQLResult(SqlDataResult.DataReader, true);
							// A row that cannot be turned into a definition aborts the whole read
							// with an exception.
							if(Eti == null)
								throw new UEG_Exception(33554594);
							string no_eti = ((string)SqlDataResult.DataReader.GetString(5));
							// If a label number repeats, the later row's definition replaces the
							// earlier one.
							if(Etiquettes.ContainsKey(no_eti))
								Etiquettes[no_eti] = Eti;
							else
								Etiquettes.Add(no_eti, Eti);
						}
					};
			ReadIt.Execute(Source);
			return Etiquettes;
		}
		
		/// <summary>
		/// Checks input, then loads full definitions for the label types in the background and
		/// continues with GetPrepaOptions once that succeeds.
		/// </summary>
		private void CreatePlancheEtiquettes(bool Print)
		{
			bool Valid = true;

			// With a single type both pickers are required; each empty one is marked, and both are
			// checked before returning so both are flagged together.
			if(!vCheckBoxAllTypes.Checked)
			{
				if(avRechFileFormatEtq.Choix == "")
				{
					new VCtrlHotSpot(avRechFileFormatEtq, 150994945);
					Valid = false;
				}

				if(avRechFileTypeEtiToPrint.Choix == "")
				{
					new VCtrlHotSpot(avRechFileTypeEtiToPrint, 150994945);
					Valid = false;
				}
			}

			if(!Valid)
				return;

			// Fills EditParams.PlancheOptions, which CreatePlancheEtiquetteForLignes copies into
			// each sheet.
			this.ValidateParams();

			// Fetches definitions for every key already in _Etiquettes. When a single format is
			// chosen, it is added to the IN list, so GetPrepaOptions and _ReadBons can index
			// _Etiquettes by it.
			string EtiqQuery = "SELECT "+
					VReport.Etiquette.Etiquettes.SqlFields("e")+
					", e.no_etiquette FROM etiquette AS e WHERE e.no_etiquette IN (";
			if(!vCheckBoxAllTypes.Checked && avRechFileFormatEtq.Choix != "")
			{
				EtiqQuery += StringSQL.GenerationIN(_Etiquettes.Keys) + string.Format(",{0})", avRechFileFormatEtq.ChoixSql);
			}
			else
			{
				EtiqQuery += StringSQL.GenerationIN(_Etiquettes.Keys) + ")";
			}

			// Filled by the background procedure and read by the completion handler through the
			// closure.
			Dictionary<string, VReport.Etiquette.Etiquettes> etiquettes = new Dictionary<string, VReport.Etiquette.Etiquettes>();
			DesignProgress.Traitment ChargementEtiq = new DesignProgress.Traitment(LoadPack.Translate("Recherche des étiquettes à éditer..."));
			ChargementEtiq.TraitmentProc +=
				delegate(DesignProgress.Traitment Source, ProgressStats Stats)
				{
					etiquettes = this._ReadEtiquettes(Source, EtiqQuery);
				};
			ChargementEtiq.TraitmentComplete +=
				delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					// _Etiquettes is replaced and the flow continues only when loading succeeded;
					// on error nothing further happens here.
					if(Error == null)
					{
						this._Etiquettes = etiquettes;
						this.GetPrepaOptions(Print);
					}
				};
			// Asynchronous: this method returns before the definitions are loaded.
			ChargementEtiq.BeginExecute(this.FindForm());
		}

		/// <summary>
		/// Flattens PrepaKey groups into label number to line numbers, ignoring brand, store and
		/// bon. Example: (E1: 10, 11) and (E2: 12) give {E1: [10, 11], E2: [12]}. With format F
		/// chosen alone, all three lines go to {F: [10, 11, 12]}.
		/// </summary>
		private Dictionary<string, List<string>>GroupByTypeEti(Dictionary<PrepaKey, Preparation> nos)
		{
			Dictionary<string, List<string>> TypeEtiNos_Lignes = new Dictionary<string, List<string>>();
			string SelEti = "";
			if(!vCheckBoxAllTypes.Checked && avRechFileFormatEtq.Choix != "")
				SelEti = avRechFileFormatEtq.Choix;
			foreach(KeyValuePair<PrepaKey, Preparation> prepaElem in nos)
			{
				foreach(string NoLigne in prepaElem.Value.nos_ligne)
				{
					string NoEt = prepaElem.Key.no_etiquette;
					if(SelEti != "")
						NoEt = SelEti;
					if(!TypeEtiNos_Lignes.ContainsKey(NoEt))
					{
						List<string> eles = new List<string>();
						eles.Add(NoLigne);
						TypeEtiNos_Lignes.Add(NoEt, eles);
					}
					else
					{
						TypeEtiNos_Lignes[NoEt].Add(NoLigne);
					}
				}
			}
			return TypeEtiNos_Lignes;
		}

		/// <summary>
		/// Builds one sheet for the given lines with the given label layout, then applies the
		/// chosen sort order, option flags, row and column offsets, and name.
		/// </summary>
		private PlancheEtiquettes CreatePlancheEtiquetteForLignes(List<string> no_lignes, VReport.Etiquette.Etiquette eti, FilterComponent fc)
		{
			PlancheEtiquettes PlancheEti = PlancheEtiquettes.GetPlancheFromLigneBons(
				Parametre.CurrentUser.Params,
				LienSGBDM.SGBDM.ListeConnexions, 
				eti, 
				uiBonSelecteur1.TypeBon,
                fc,
				no_lignes.ToArray());

			List<SortEtiquettesStock> TempTri = new List<SortEtiquettesStock>();
			foreach(SortEtiquettesStock SortItem in ControlListTriEtiq.RawValue)
				TempTri.Add(SortItem);
			PlancheEti.ConfigurationTravail.SortingStock = TempTri.ToArray();

			// Relies on ValidateParams having run first, as CreatePlancheEtiquettes does.
			PlancheEti.ConfigurationTravail.CalculOptions = EditParams.PlancheOptions;
			PlancheEti.ConfigurationTravail.DecalageColumn = (int)vNumericUpDownCol.Value;
			PlancheEti.ConfigurationTravail.DecalageLine = (int)vNumericUpDownLig.Value;

			((VReport.VReport)PlancheEti).SetName(LoadPack.Translate("Planche d'étiquettes"));

			//forçage selon la qty
			if(vCheckBoxForceQty.Checked)
			{
				// Wraps the existing quantity expression so that lines with a positive quantity
				// print the forced count and the others print none. Example: QtyString "q" with 3
				// forced gives CASE WHEN (q) > 0 THEN '3' ELSE 0 END.
				PlancheEti.ConfigurationTravail.QtyString = String.Format("CASE WHEN ({0}) > 0 THEN '{1}' ELSE 0 END", PlancheEti.ConfigurationTravail.QtyString, vNumericUpDownQty.ValueInt);
			}

			return PlancheEti;
		}

		/// <summary>
		/// Sends each PrepaKey group as a separate job to the direct-print port. The label number
		/// comes from the type picker whatever the all-types box says, and the quantity is 0 when
		/// not forced.
		/// </summary>
		private void PrintOnEltron(Dictionary<PrepaKey, Preparation> Prepas, DesignProgress.Traitment Source)
		{
			List<SortEtiquettesStock> TempTri = new List<SortEtiquettesStock>();
			foreach(SortEtiquettesStock SortItem in ControlListTriEtiq.RawValue)
				TempTri.Add(SortItem);

			foreach(KeyValuePair<PrepaKey, Preparation> Prepa in Prepas)
			{
				OptionBons Options = new OptionBons();

				Options.SortEtiquettesStock = TempTri.ToArray();
				Options.TypeBon = uiBonSelecteur1.TypeBon;
				Options.No_Etiquette = avRechFileTypeEtiToPrint.Choix;
				Options.Intercalaire = vCheckBoxEI.Checked;

				if(vCheckBoxForceQty.Checked)
				{
					Options.Qte = vNumericUpDownQty.ValueInt;
				}
				else
				{
					Options.Qte = 0;
				}

				Options.NoFiltreMarque = Prepa.Key.no_marque;
				Options.Ligne = Prepa.Value.nos_ligne;

				DesignProgress.Traitment EltronPrint = new DesignProgress.Traitment();
				EltronPrint.TraitmentProc +=
					delegate(DesignProgress.Traitment Source2, ProgressStats Stats)
					{
                        ParamIDirect.OptionIDirect.PortEltron.PrintEtiquetteBon(Options, Source2);
					};
				// Each job runs inside the outer task through Execute, one group after another.
				EltronPrint.Execute(Source);
			}
		}

		private void uiBonSelecteur1_DataChange(object sender, EventArgs e)
		{
			RefreshTypeEtiquette();
		}

		private void extractComponent1_SelectionChanged(object sender, EventArgs e)
		{
			RefreshTypeEtiquette();
		}

		/// <summary>
		/// Inserts the preparations into prepaimpression, per store, through the replicator, then
		/// mails the profiles entitled to receive them. The log entry is written whether or not
		/// sending succeeds.
		/// </summary>
		private void SavePrepas(List<ParamsImpression> Prepas, string NoMag, string Msg, DesignProgress.Traitment Source)
		{
			List<string> NosMags = new List<string>();
			foreach (ParamsImpression Prepa in Prepas)
			{
				// Collects each distinct store of the preparations, plus the override store; ""
				// and "-1" both mean no override.
				if (!NosMags.Contains(Prepa.no_mag))
				        NosMags.Add(Prepa.no_mag);
			}
		    if (NoMag != "" && NoMag != "-1" && !NosMags.Contains(NoMag))
                NosMags.Add(NoMag);

            Dictionary<string, List<string>> listDestinatairesForMag = new Dictionary<string, List<string>>();

			Dictionary<string, Instructions> DicInsts = new Dictionary<string, Instructions>();

			// Looks up the profiles of those stores that are not in quarantine, excluding the
			// current user's own profile.
			string GetMagIn = string.Format("SELECT no_profil, rights, no_magasin FROM profil WHERE quarantaine = 0 AND no_magasin IN ({0}) AND no_profil <> '{1}'", StringSQL.GenerationIN(NosMags), SGBDM.Replicateur.CurrentUser.No_Profil.Replace("'", "''"));
            SQLDirectReader ReadProfils = new SQLDirectReader(SGBDM.ListeConnexions, GetMagIn);
			ReadProfils.DatasTraitment +=
				delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
				{
                    while (SqlDataResult.DataReader.Read())
                    {
                        // Only profiles holding Eav_RecevoirPrepasInfos become recipients, grouped
                        // by their store.
                        IOLicence.Rights profilRig = IOLicence.Rights.FromString(SqlDataResult.DataReader.GetString(1), false);
                        if (profilRig.ContainsAll(IOLicence.CSTRights.Eav_RecevoirPrepasInfos))
                        {
                            string NoMagProfil = SqlDataResult.DataReader.GetString(2);
                            if (listDestinatairesForMag.ContainsKey(NoMagProfil))
                                listDestinatairesForMag[NoMagProfil].Add(SqlDataResult.DataReader.GetString(0));
                            else
                            {
                                List<string> Destinataires = new List<string>();
                                Destinataires.Add(SqlDataResult.DataReader.GetString(0));
                                listDestinatairesForMag.Add(NoMagProfil, Destinataires);
                            }
                        }
                    }
				};
			ReadProfils.Execute(Source);

            Dictionary<TypeImpression, List<string>> DestinatairesForPrepasToPrint = new Dictionary<TypeImpression, List<string>>();
            foreach (ParamsImpression Prepa in Prepas)
            {
                // An override store redirects every preparation to it; otherwise each keeps its
                // own store.
                string magFinal;
                if (NoMag != "" && NoMag != "-1")
                    magFinal = NoMag;
                else
                    magFinal = Prepa.no_mag;

                // nbpages counts pages plus intercalary labels, while nbetiquettes counts pages
                // only; e.g. 4 pages and 2 intercalaries store 6 and 4.
                InstructionInsert Insert = new InstructionInsert("prepaimpression",
                                new Field("statut", 1),
                                new Field("no_magasin", magFinal),
                                new Field("typeimpression", (int)Prepa.typeImpression),
                                new Field("no_etiquette", Prepa.no_etiquette),
                                new Field("datepreparation", DateTime.Now),
                new Field("libelle", Prepa.libelle),
                new Field("nbpages", Prepa.nbpages + Prepa.nbIntercalaires),
                new Field("nbetiquettes", Prepa.nbpages),
                new Field("paramsxml", Prepa.XmlParams));

				// Inserts are grouped per target store, so each store gets its own replicator
				// messages.
				if (DicInsts.ContainsKey(magFinal))
					DicInsts[magFinal].Add(Insert);
				else
				{
					Instructions ins = new Instructions();
					ins.Add(Insert);
					DicInsts.Add(magFinal, ins);
				}

                // Recipients are gathered per print type. A profile is added again for each
                // further preparation of the same type and store, so a list can hold repeats.
                if (listDestinatairesForMag.ContainsKey(magFinal))
                {
                    foreach (string dest in listDestinatairesForMag[magFinal])
                    {
                        if (!DestinatairesForPrepasToPrint.ContainsKey(Prepa.typeImpression))
                        {
                            List<string> items = new List<string>();
                            items.Add(dest);
                            DestinatairesForPrepasToPrint.Add(Prepa.typeImpression, items);
                        }
                        else
                            DestinatairesForPrepasToPrint[Prepa.typeImpression].Add(dest);
                    }
                }
			}

            try
            {	
            	// Sends in batches of up to five inserts per store; 12 inserts for one store go as
            	// 5, 5 and 2. The first failed answer throws RepException and stops all remaining
            	// sends and mails.
            	foreach (string no_mag in DicInsts.Keys)
            	{
            		Instructions aEnvoyer = new Instructions();
            		foreach (Instruction inst in DicInsts[no_mag])
            		{
            			aEnvoyer.Add(inst);
            			if (aEnvoyer.Count >= 5)
            			{
            				RepMessage Message = SGBDM.SendToReplicateur(Source, RepPriorities.InstructionInsert, aEnvoyer);
            				if (Message.AnswerCode != RepAnswerStatus.Succeed)
            					throw new RepGestionBase.RepException(Message);
            				aEnvoyer.Clear();
            			}
            		}
            		if (aEnvoyer.Count > 0)
            		{
            			RepMessage Message2 = SGBDM.SendToReplicateur(Source, RepPriorities.InstructionInsert, aEnvoyer);
            			if (Message2.AnswerCode != RepAnswerStatus.Succeed)
            				throw new RepGestionBase.RepException(Message2);
            		}
            	}

                // One mail per print type, with Msg converted to HTML, sent to that type's
                // recipient profiles.
                foreach (KeyValuePair<TypeImpression, List<string>> pair in DestinatairesForPrepasToPrint)
                {
                    norroZo.IMail.MetierMsg myMessage = new norroZo.IMail.MetierMsg(LoadPack.Translate("Gestionnaire d'impressions"),
                                            LoadPack.StringFormat("Vous avez des {0} à imprimer !", EnumDescription.ReturnDescription(pair.Key)));
                    myMessage.Append(FormatString.Transform2HTML(Msg));
                    myMessage.Priority = RepGestionBase.Utilitaire.IMessage.IMailPriorities.Eav_ImpressionsMails;
                    myMessage.SendToNoProfil(new LienSGBDM.ContexteFrontEnd(Source), pair.Value.ToArray());
                }
            }
            finally
            {
                // In finally, so the preparations are logged even when a send throws.
                ManagePrepaImpression.Log(Source, TypeAction.CreationPrepa, Prepas);
            }
		}

		/// <summary>
		/// Permet de mettre à jour les infos type etiquettes 
		/// </summary>
		public void RefreshTypeEtiquette()
		{
			// Recomputes the label types needed for the current selection and stores them in the
			// label, the pickers and _Etiquettes.
			CronArgsBon.PlageBon[] aSelect = uiBonSelecteur1.GetSelection();
			// With nothing selected, everything stays as it was.
			if (aSelect.Length == 0)
				return;
			// The line range is usable only for a single bon (start equals end); otherwise it is
			// cleared to 0 so GetQuery ignores it.
			if (aSelect.Length == 1 && (aSelect[0].End == aSelect[0].Start))
			{
				vGroupBox2.Enabled = true;
			}
			else
			{
				vGroupBox2.Enabled = false;
				controlCode1.Value = 0;
				controlCode2.Value = 0;
			}

			if(uiBonSelecteur1.NoCollection == "")
			{
				vLabelEtiqNeed.Text = "";
				return;
			}
			
            string Magasin = string.Empty;
            // Restricts the label types to one store when that option is checked.
            if (vCheckBoxEditOneMag.Checked) Magasin = avRechFileEditMag.ChoixSql;
            string qGetEti = GetQuery(true, false, false, Magasin);
			if(qGetEti != "")
			{
				Dictionary<string, VReport.Etiquette.Etiquettes> etiquettes = new Dictionary<string, VReport.Etiquette.Etiquettes>();
				DesignProgress.Traitment TypeEtiLoader = new DesignProgress.Traitment(LoadPack.Translate("Chargement des étiquettes nécessaires..."));
				List<string> typesEti = new List<string>();
				// Ends as the label number of the last row read; the completion handler puts it
				// into both pickers.
				string no_eti_to_print = "";
				TypeEtiLoader.TraitmentProc +=
					delegate(DesignProgress.Traitment Source, ProgressStats Stats)
					{
						SQLDirectReader ReadIt = new SQLDirectReader(SGBDM.ListeConnexions, qGetEti);
						ReadIt.DatasTraitment +=
							delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
							{
								while(SqlDataResult.DataReader.Read())
								{
									Reader.CancelCheck();

									string EtiTypeDec = FormatString.Style(SqlDataResult.DataReader.GetString(0));
									no_eti_to_print = SqlDataResult.DataReader.GetString(1);
									if(no_eti_to_print != null && EtiTypeDec != null)
									{
										if(!typesEti.Contains(EtiTypeDec))
											typesEti.Add(EtiTypeDec);
										// Keys are stored with null values;
										// CreatePlancheEtiquettes fills in the definitions before
										// any code reads them.
										if(!etiquettes.ContainsKey(no_eti_to_print))
											etiquettes.Add(no_eti_to_print, null);
									}
								}
							};
						ReadIt.Execute(Source);
					};
				TypeEtiLoader.TraitmentComplete +=
					delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
					{
						// Nothing is replaced when the query failed or found no type, so the
						// previous label text and dictionary remain.
						if(Error == null && typesEti.Count > 0)
						{
							_Etiquettes = etiquettes;
							System.Text.StringBuilder builder = new System.Text.StringBuilder();
							foreach(string typeEti in typesEti)
							{
								builder.Append(typeEti + ", ");
							}
							// Removes the trailing ", "; e.g. ["A", "B"] becomes "A, B".
							builder.Remove(builder.Length - 2, 2);
							vLabelEtiqNeed.Text = builder.ToString();
							if(no_eti_to_print != "")
							{
								avRechFileFormatEtq.Choix = no_eti_to_print;
								avRechFileTypeEtiToPrint.Choix = no_eti_to_print;
							}
						}
					};
				// Asynchronous, so the refresh finishes after this method returns.
				TypeEtiLoader.BeginExecute(this);
			}
		}

		/// <summary>
		/// After the lower bound is validated, focus moves straight to the upper bound.
		/// </summary>
		private void controlCode1_Validated(object sender, System.EventArgs e)
		{
			controlCode2.Focus();
		}

		/// <summary>
		/// Only the upper bound triggers a refresh of the label types.
		/// </summary>
		private void controlCode2_DataChanged(object sender, System.EventArgs e)
		{
			RefreshTypeEtiquette();
		}

		/// <summary>
		/// First refresh once the form is visible, after any PreSelect call.
		/// </summary>
		private void UIEtiquettesEdit_Shown(object sender, System.EventArgs e)
		{
			RefreshTypeEtiquette();
		}

		private void vCheckBoxEI_CheckedChanged(object sender, EventArgs e)
		{
			RefreshUI();
		}

		/// <summary>
		/// Builds one FormatPlanche per label number (only the chosen format when a single type is
		/// set). Print mode goes straight to _ReadBons with no options; preparation mode opens
		/// SetInfosPrepa, and an OK answer continues in dialog_ApresParentReactive.
		/// </summary>
		private void GetPrepaOptions(bool Print)
		{
			Dictionary<string, FormatPlanche> Formats = new Dictionary<string, FormatPlanche>();
            if (!vCheckBoxAllTypes.Checked && avRechFileFormatEtq.Choix != "")
            {
                FormatPlanche tmp = new FormatPlanche();
                // The chosen format is in _Etiquettes because CreatePlancheEtiquettes added it to
                // its IN list.
                tmp.LibelleEtiquette = _Etiquettes[avRechFileFormatEtq.Choix].Libelle;
                tmp.NoEtiquette = avRechFileFormatEtq.Choix;
                Formats.Add(avRechFileFormatEtq.Choix, tmp);
            }
            else
            {
                foreach (KeyValuePair<string, VReport.Etiquette.Etiquettes> etiquette in _Etiquettes)
                {
                    FormatPlanche tmp = new FormatPlanche();
                    tmp.LibelleEtiquette = etiquette.Value.Libelle;
                    tmp.NoEtiquette = etiquette.Key;
                    Formats.Add(etiquette.Key, tmp);
                }
            }

			if (!Print)
			{
				SetInfosPrepa dialog = new SetInfosPrepa(Formats);
				dialog.ApresParentReactive += new EventHandler(dialog_ApresParentReactive);
				dialog.ShowOwned(FindForm());
			}
			else
				this._ReadBons(Print, null);
		}

		/// <summary>
		/// Reads the bon lines into normal (UID 2) and solde (UID 3) groups, then prints sheets or
		/// builds preparations in the background.
		/// </summary>
		private void _ReadBons(bool Print, PrepaOptions Options)
		{
			string Magasin = string.Empty;
            if (vCheckBoxEditOneMag.Checked) Magasin = avRechFileEditMag.ChoixSql;

			SQLDirectReader SearchEntete = null;
			// Stock movements split by solde flag. With both boxes checked, solde bons go to the
			// normal group and normal bons to the solde group. With neither checked, each bon goes
			// to its own group. With Normal only, every bon is normal; with Solde only, every bon
			// is solde.
			if(uiBonSelecteur1.TypeBon != TypeBon.BonMouvementDeStock)
			{
				SearchEntete = new SQLDirectReader(SGBDM.ListeConnexions,
					new SQLQuery(2, GetQuery(false, false, false, (Magasin)))
				);
			}
			else
			{
				if(vCheckBoxNormal.Checked && vCheckBoxSolde.Checked)
				{
					SearchEntete = new SQLDirectReader(SGBDM.ListeConnexions, 
						new SQLQuery(2, GetQuery(false, true, true, Magasin)),
						new SQLQuery(3, GetQuery(false, true, false, Magasin)));
				}
				else if(!vCheckBoxNormal.Checked && !vCheckBoxSolde.Checked)
				{
					SearchEntete = new SQLDirectReader(SGBDM.ListeConnexions, 
						new SQLQuery(2, GetQuery(false, true, false, Magasin)),
						new SQLQuery(3, GetQuery(false, true, true, Magasin)));
				}
				else if(vCheckBoxNormal.Checked)
				{
					SearchEntete = new SQLDirectReader(SGBDM.ListeConnexions,
						new SQLQuery(2, GetQuery(false, false, false,Magasin))
					);
				}
				else
				{
					SearchEntete = new SQLDirectReader(SGBDM.ListeConnexions,
						new SQLQuery(3, GetQuery(false, false, false, Magasin))
					);
				}
			}

			// These locals are filled in the background procedure and used later through the
			// closures.
			Dictionary<string, string> libsMarques = new Dictionary<string, string>();

			Dictionary<PrepaKey, Preparation> nos = new Dictionary<PrepaKey, Preparation>();
			Dictionary<PrepaKey, Preparation> nos_solde = new Dictionary<PrepaKey, Preparation>();
			// One filter instance serves every sheet; preparation mode narrows its Marque
			// criterion before creating each one.
			FilterComponent fc = extractComponent1.CreateFromFilterComponent();

			Dictionary<PrepaKey, PlancheEtiquettes> PEs = new Dictionary<PrepaKey, PlancheEtiquettes>();
			List<PlancheEtiquettes> planches = new List<PlancheEtiquettes>();

			bool noEti = false;

			DesignProgress.Traitment SearchAndPrint = new DesignProgress.Traitment();
			SearchAndPrint.TraitmentProc +=
				delegate(DesignProgress.Traitment Source, ProgressStats Stats)
				{
					SearchEntete.Title = LoadPack.Translate("Recherche des étiquettes à éditer...");
					SearchEntete.DatasTraitment +=
						delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							string prepakey;
							// The query UID routes the rows: 2 to the normal groups, 3 to the
							// solde groups, any other UID is ignored.
							switch((int)SqlDataResult.Query.UID)
							{
								case 2: prepakey = "nos"; break;
								case 3: prepakey = "nos_solde"; break;
								default: return;
							}

							while(SqlDataResult.DataReader.Read())
							{
								Reader.CancelCheck();
								// Positions follow GetQuery: code_ent here receives column 0
								// (header number) and type_eti column 2 (code_ent), which becomes
								// Preparation.code_ent.
								string code_ent = SqlDataResult.DataReader.GetString(0);
								string no_ligne = SqlDataResult.DataReader.GetString(1);
								string type_eti = SqlDataResult.DataReader.GetString(2);
								string no_magasin = SqlDataResult.DataReader.GetString(3);
								string no_marque = SqlDataResult.DataReader.GetString(4) ?? "";  // a model without brand (NULL) shares the key ""
								// Without per-brand preparations the brand is blanked, so all
								// brands of a bon merge into one key; in print mode Options is
								// null and the brand is kept.
								if(Options != null && !Options.EtiMarque)
									no_marque = "";
								string no_etiquette = SqlDataResult.DataReader.GetString(6);

								// Rows for the same key add their line once each, skipping a line
								// number already listed.
								PrepaKey Key = new PrepaKey(no_marque, code_ent, no_magasin, no_etiquette);
								if(prepakey == "nos")
								{
									if(nos.ContainsKey(Key))
									{
										if(!nos[Key].nos_ligne.Contains(no_ligne))
											nos[Key].nos_ligne.Add(no_ligne);
									}
									else
									{
										Preparation prepa = new Preparation(type_eti, no_ligne);
										nos.Add(Key, prepa);
									}
								}
								else
								{
									if(nos_solde.ContainsKey(Key))
									{
										if(!nos_solde[Key].nos_ligne.Contains(no_ligne))
											nos_solde[Key].nos_ligne.Add(no_ligne);
									}
									else
									{
										Preparation prepa = new Preparation(type_eti, no_ligne);
										nos_solde.Add(Key, prepa);
									}
								}
								// The first brand name seen for a brand number is kept; with
								// brands blanked, key "" takes the first row's name.
								if(!libsMarques.ContainsKey(no_marque))
									libsMarques.Add(no_marque, SqlDataResult.DataReader.GetString(5));
							}
						};
					SearchEntete.Execute(Source);
					// Published for LaunchPrepaTraitment, which names preparations after the
					// brand.
					this._LibsMarques = libsMarques;
					// No row in either group aborts with a message shown by the completion
					// handler.
					if(nos.Count == 0 && nos_solde.Count == 0)
						throw new Exception(LoadPack.Translate("Il n'y a aucune étiquette à éditer pour ce bon"));

					if(nos.Count > 0)
					{
						// With direct-port printing enabled, normal groups go to the port; if no
						// port is configured, only a warning is shown. Solde groups still go
						// through sheets below.
						if(ParamIDirect.OptionIDirect.EltronBon && Print)
						{
							if(ParamIDirect.OptionIDirect.PortEltron.TypeDePort == TypeDePort.NON_DEFINIT)
							{
								MessageBox.Show(this.FindForm(), LoadPack.Translate("Aucun port d'imprimante de paramétré"), LoadPack.Translate("Erreur de paramétrage"),
									System.Windows.Forms.MessageBoxButtons.OK,
									System.Windows.Forms.MessageBoxIcon.Exclamation);
							}
							else
								PrintOnEltron(nos, Source);
						}
						else if(Print)
						{
							// Print mode: one sheet per label number using its normal layout.
							Dictionary<string, List<string>> TypeEtiNos_Lignes = GroupByTypeEti(nos);
							foreach(KeyValuePair<string, List<string>> TypeEtiNos_Ligne in TypeEtiNos_Lignes)
							{
								PlancheEtiquettes PlancheEti = CreatePlancheEtiquetteForLignes(TypeEtiNos_Ligne.Value, this._Etiquettes[TypeEtiNos_Ligne.Key].Normal, fc);
								planches.Add(PlancheEti);
							}
						}
						else
						{
							// Preparation mode: one sheet per PrepaKey. Options comes from the
							// dialog here, since only its OK path calls with Print false.
							foreach(KeyValuePair<PrepaKey, Preparation> prepaElem in nos)
							{
								if(Options.EtiMarque && prepaElem.Key.no_marque != "")
								{
									fc.ExcludeAll("Marque");
									fc.Include("Marque", prepaElem.Key.no_marque);
								}

								string NoEt = prepaElem.Key.no_etiquette;
								if(!vCheckBoxAllTypes.Checked && avRechFileFormatEtq.Choix != "")
									NoEt = avRechFileFormatEtq.Choix;
								PlancheEtiquettes PlancheEti = CreatePlancheEtiquetteForLignes(prepaElem.Value.nos_ligne, this._Etiquettes[NoEt].Normal, fc);
								((VReport.VReport)PlancheEti).SetName(LoadPack.Translate("Planche d'étiquettes"));

								// Sheets are stored under the same key as their lines, so
								// LaunchPrepaTraitment can match them.
								PEs.Add(prepaElem.Key, PlancheEti);
							}
						
						}
					}
					// Solde groups use the solde layout, or the second solde layout when that box
					// is checked.
					if(nos_solde.Count > 0)
					{
						if(Print)
						{
							Dictionary<string, List<string>> TypeEtiNos_Lignes = GroupByTypeEti(nos_solde);
							foreach(KeyValuePair<string, List<string>> TypeEtiNos_Ligne in TypeEtiNos_Lignes)
							{
								VReport.Etiquette.Etiquette eti = this._Etiquettes[TypeEtiNos_Ligne.Key].Solde;
								if(vCheckBox2ndSolde.Checked)
									eti = this._Etiquettes[TypeEtiNos_Ligne.Key].Solde2;
								// Clones the layout so the shared definition in _Etiquettes stays
								// untouched, then blanks each field whose UID contains the
								// translated "solde" or "soldes" and does not start with "{".
								// Example: "Prix solde" is cleared, "{Solde}" is kept.
								if(vCheckBoxNoTagSolde.Checked)
								{
									string Solde = LoadPack.Translate("Solde").ToLower();
									string Soldes = LoadPack.Translate("Soldes").ToLower();
									
									eti = (Etiquette)AutoObject.StaticClone(eti);
									foreach(EtiquetteField field in eti.Fields)
									{
										if(!field.FieldUID.StartsWith("{"))
											if(field.FieldUID.ToLower().Contains(Soldes) || field.FieldUID.ToLower().Contains(Solde))
												field.FieldUID = "";
									}
								}
								PlancheEtiquettes PlancheEti = CreatePlancheEtiquetteForLignes(TypeEtiNos_Ligne.Value, eti, fc);
								planches.Add(PlancheEti);
							}
						}
						else
						{
							foreach(KeyValuePair<PrepaKey, Preparation> prepaElem in nos_solde)
							{
								if(Options.EtiMarque && prepaElem.Key.no_marque != "")
								{
									fc.ExcludeAll("Marque");
									fc.Include("Marque", prepaElem.Key.no_marque);
								}

								string NoEt = prepaElem.Key.no_etiquette;
								if(!vCheckBoxAllTypes.Checked && avRechFileFormatEtq.Choix != "")
									NoEt = avRechFileFormatEtq.Choix;
								// Preparations for solde groups always use the first solde layout;
								// the second-layout and no-tag options apply only in print mode.
								PlancheEtiquettes PlancheEti = CreatePlancheEtiquetteForLignes(prepaElem.Value.nos_ligne, this._Etiquettes[NoEt].Solde, fc);
								PEs.Add(prepaElem.Key, PlancheEti);
							}
						}
					}
					// The returned flag drives the "no label" warning shown after completion.
					if(nos.Count > 0)
						noEti = LaunchPrepaTraitment(Source, PEs, nos, Options);
					if(nos_solde.Count > 0)
						noEti = LaunchPrepaTraitment(Source, PEs, nos_solde, Options);
				};
			SearchAndPrint.TraitmentComplete +=
				delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if(Error == null)
					{
						// Print mode previews every sheet. Any successful run then closes the
						// form, while an error only shows its message and keeps the form open.
						if(Print)
						{
							foreach(PlancheEtiquettes Planche in planches)
							{
								LienSGBDM.Impressions.VReporter.BuildAndPreview(this, Planche, LoadPack.CurrentCulture);
							}
						}
						else
						{
							if(noEti)
							{					
									MessageBox.Show(this.FindForm(), LoadPack.Translate("Il n'y a aucune étiquette à éditer"), LoadPack.Translate("Avertissement"));
							}
						}
						if(Error == null)
							this.Close();
					}
					else
						MessageBox.Show(this.FindForm(), ((Exception)Error).Message, LoadPack.Translate("Avertissement"));
				};
			SearchAndPrint.BeginExecute(this.FindForm());
		}

		/// <summary>
		/// Only an OK answer continues, in preparation mode with the dialog's options.
		/// </summary>
		private void dialog_ApresParentReactive(object sender, EventArgs e)
		{
			if(((Form)sender).DialogResult == DialogResult.OK)
			{
				SetInfosPrepa dlg = (SetInfosPrepa)sender;
				this._ReadBons(false, dlg.Options);
			}
		}

		/// <summary>
		/// For each sheet, prepares the print work, attaches direct-port data and wraps it in a
		/// ParamsImpression; the results are saved through SavePrepas. Returns true when none could
		/// be prepared.
		/// </summary>
		private bool LaunchPrepaTraitment(DesignProgress.Traitment PrepaTraitment, Dictionary<PrepaKey, PlancheEtiquettes> PEs, Dictionary<PrepaKey, Preparation> NosForMag, PrepaOptions Options)
		{
			string noEtiToPrint = "";
			if(!vCheckBoxAllTypes.Checked && avRechFileFormatEtq.Choix != "")
				noEtiToPrint = avRechFileFormatEtq.Choix;

            string typeBon = EnumDescription.ReturnDescription(uiBonSelecteur1.TypeBon);
            // Drops the description's last character; an empty description would make Substring
            // throw.
            typeBon = typeBon.Substring(0, typeBon.Length - 1);
			
			DesignProgress.Traitment PrepaBuilder = new DesignProgress.Traitment();
			
			// A single step of PEs.Count*3 ticks; each sheet advances two, plus a third when its
			// work is prepared.
			PrepaBuilder.Stats.ClearSteps();
			int step = PrepaBuilder.Stats.AddStep(new ProgressStep(LoadPack.Translate("Calcul des étiquettes"), LoadPack.Translate("Le programme calcule le travail a faire et prépare les étiquettes..."), false));

			bool noEti = false;
			PrepaBuilder.TraitmentProc +=
				delegate(DesignProgress.Traitment Source, ProgressStats Stats)
				{
					List<ParamsImpression> PrepasName = new List<ParamsImpression>();
					Source.Stats.ChangeToStep(step, PEs.Count*3);
					foreach(KeyValuePair<PrepaKey, PlancheEtiquettes> PEFiltred in PEs)
					{
						Source.Stats.CurrentNbMade++;
						// Re-opens the Marque criterion on the sheet's filters when preparations
						// are per brand.
						if(Options.EtiMarque)
							PEFiltred.Value.Filters.IncludeAll("Marque");
						OptionBons obons = OptionBons.CreateFromConfigurationPlanche(PEFiltred.Value.ConfigurationTravail);
						
						obons.NoFiltreMarque = PEFiltred.Key.no_marque;
						obons.Ligne = NosForMag[PEFiltred.Key].nos_ligne;
						// The chosen single format wins; otherwise the key's own label number is
						// used.
						obons.No_Etiquette = noEtiToPrint;
						if(obons.No_Etiquette == "") 
							obons.No_Etiquette = PEFiltred.Key.no_etiquette;

						// Name is type, formatted bon code and uppercase brand name, truncated to
						// 50 characters with a glyph; the brand lookup requires the key's brand in
						// _LibsMarques.
						string Name = FormatString.TruncateWithGlyph(typeBon+" "+ProcedureFormatage.PCode(Parametre.CurrentUser.Params, NosForMag[PEFiltred.Key].code_ent)+" - "+this._LibsMarques[PEFiltred.Key.no_marque].ToUpper(), 50);
						Source.Stats.CurrentNbMade++;
						int nbPages, nbIntercalaires;
						// The format comes from the dialog's dicFormats for this label number. A
						// null result means there is nothing to prepare for this sheet, which is
						// skipped.
						TravailImpressionPreparee travail = PEFiltred.Value.GetTravailPrepare(Source, LienSGBDM.SGBDM.ListeConnexions, out nbPages, out nbIntercalaires, Options.dicFormats[obons.No_Etiquette].Format);
						if(travail != null)
						{
							Source.Stats.CurrentNbMade++;
							travail.EltronData = EltronBon.LoadData(Source, obons);

							// Every preparation is recorded as TypeImpression.Commandes, whatever
							// the bon type.
							ParamsImpression Prepa = new ParamsImpression("", TypeImpression.Commandes, travail.ToXml(), Name, nbPages, nbIntercalaires, PEFiltred.Key.no_magasin, obons.No_Etiquette);
							PrepasName.Add(Prepa);
						}
					}
                    
					// Saves only when at least one preparation was built; otherwise it reports
					// that there was nothing.
					if(PrepasName.Count > 0)
					{
						SavePrepas(PrepasName, Options.NoMag, Options.Message, Source);
					}
					else
						noEti = true;
					PrepasName.Clear();
				}; 
			// noEti is read right after Execute, so its value depends on the builder having run by
			// then.
			PrepaBuilder.Execute(PrepaTraitment);

			return noEti;
		}

		/// <summary>
		/// The right is checked again at click time before starting the preparation flow.
		/// </summary>
		private void vButtonPrepaImpression_Click(object sender, EventArgs e)
		{
			if(SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.Eav_RecevoirPrepasInfos))
				this.CreatePlancheEtiquettes(false);
		}

		private void vCheckBoxForceQty_CheckedChanged(object sender, EventArgs e)
		{
			this.RefreshUI();
		}

		/// <summary>
		/// Validating the type picker copies its choice into the format picker.
		/// </summary>
		private void avRechFile2_AvValidated(object sender, EventArgs e)
		{
			this.avRechFileFormatEtq.Choix = this.avRechFileTypeEtiToPrint.Choix;
		}

		/// <summary>
		/// Permet d'en redéfinir l'usage si l'on prend un UIEtiquettesEditMvt.
		/// </summary>
		/// <returns></returns>
		protected virtual int GetTypeSelectLigne()
		{
			// Line selector type passed to SelectLignesMvt; a derived form can return another
			// value.
			return 1;
		}

		/// <summary>
		/// Line picker for the lower bound, offered only for a single bon; Convert.ToInt64 throws
		/// if the chosen code is not numeric.
		/// </summary>
		private void vButton1_Click(object sender, EventArgs e)
		{
			CronArgsBon.PlageBon[] aSelect = uiBonSelecteur1.GetSelection();
			if(aSelect.Length == 1 && aSelect[0].End == aSelect[0].Start)
			{
				SelectLignesMvt UISelectLig = new SelectLignesMvt(uiBonSelecteur1.NoCollection, aSelect[0].Start, GetTypeSelectLigne());
				UISelectLig.ApresParentReactive +=
					delegate(object o1, EventArgs e1)
					{
						if(UISelectLig.CodeLigneSelected != "")
						{
							controlCode1.Value = Convert.ToInt64(UISelectLig.CodeLigneSelected);
						}
					};
				UISelectLig.ShowOwned(this);
			}
		}

		/// <summary>
		/// Same as the lower bound, but fills the upper bound.
		/// </summary>
		private void vButton2_Click(object sender, EventArgs e)
		{
			CronArgsBon.PlageBon[] aSelect = uiBonSelecteur1.GetSelection();
			if(aSelect.Length == 1 && aSelect[0].End == aSelect[0].Start)
			{
				SelectLignesMvt UISelectLig = new SelectLignesMvt(uiBonSelecteur1.NoCollection, aSelect[0].Start, GetTypeSelectLigne());
				UISelectLig.ApresParentReactive +=
					delegate(object o1, EventArgs e1)
					{
						if(UISelectLig.CodeLigneSelected != "")
						{
							controlCode2.Value = Convert.ToInt64(UISelectLig.CodeLigneSelected);
						}
					};
				UISelectLig.ShowOwned(this);
			}
		}

        /// <summary>
        /// With all types checked, both pickers are disabled; the designer starts with the box
        /// checked and the pickers disabled.
        /// </summary>
        private void vCheckBoxAllTypes_CheckedChanged(object sender, EventArgs e)
        {
            if (vCheckBoxAllTypes.Checked)
            {
                avRechFileFormatEtq.Enabled = false;
                avRechFileTypeEtiToPrint.Enabled = false;
            }
            else
            {
                avRechFileFormatEtq.Enabled = true;
                avRechFileTypeEtiToPrint.Enabled = true;
            }
        }

        /// <summary>
        /// The store picker is enabled only while the one-store option is checked.
        /// </summary>
        private void vCheckBoxEditOneMag_CheckedChanged(object sender, EventArgs e)
        {
            if (vCheckBoxEditOneMag.Checked)
                avRechFileEditMag.Enabled = true;
            else
                avRechFileEditMag.Enabled = false;
        }

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal, before the base form.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.vAnnulation = new VegaControl.Templates.VButtonTemplate();
            this.vEdition = new VegaControl.Templates.VButtonTemplate();
            this.vLabel4 = new VegaControl.VLabel();
            this.avRechFile1 = new AvTextBox.AvRechFile();
            this.vLabel2 = new VegaControl.VLabel();
            this.conteneurTabForm1 = new AvForm.FormFlottante.ConteneurTabForm();
            this.tabPage1 = new VegaControl.VTabPage();
            this.ControlListTriEtiq = new LanveTo.ControlList();
            this.vGroupBox3 = new VegaControl.VGroupBox();
            this.vLabelEtiqNeed = new VegaControl.VLabel();
            this.uiBonSelecteur1 = new UIBonSelecteur();
            this.vGroupBox2 = new VegaControl.VGroupBox();
            this.controlCode2 = new LanveTo.ControlCode();
            this.vButton2 = new VegaControl.VButton();
            this.controlCode1 = new LanveTo.ControlCode();
            this.vButton1 = new VegaControl.VButton();
            this.vLabel1 = new VegaControl.VLabel();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.avRechFileEditMag = new AvTextBox.AvRechFile();
            this.vCheckBoxEditOneMag = new VegaControl.VCheckBox();
            this.vCheckBoxAllTypes = new VegaControl.VCheckBox();
            this.vLabel5 = new VegaControl.VLabel();
            this.vNumericUpDownCol = new VegaControl.VNumericUpDown();
            this.vNumericUpDownLig = new VegaControl.VNumericUpDown();
            this.avRechFileFormatEtq = new AvTextBox.AvRechFile();
            this.vLabel3 = new VegaControl.VLabel();
            this.vNumericUpDownQty = new VegaControl.VNumericUpDown();
            this.vCheckBoxForceQty = new VegaControl.VCheckBox();
            this.vCheckBox2ndSolde = new VegaControl.VCheckBox();
            this.vCheckBoxNoTagSolde = new VegaControl.VCheckBox();
            this.vCheckBoxSolde = new VegaControl.VCheckBox();
            this.vCheckBoxNormal = new VegaControl.VCheckBox();
            this.vCheckBoxNCB = new VegaControl.VCheckBox();
            this.vCheckBoxSwapMoney = new VegaControl.VCheckBox();
            this.vCheckBoxSecondPrix = new VegaControl.VCheckBox();
            this.avRechFileTypeEtiToPrint = new AvTextBox.AvRechFile();
            this.vLabel6 = new VegaControl.VLabel();
            this.vCheckBoxEI = new VegaControl.VCheckBox();
            this.tabPage2 = new VegaControl.VTabPage();
            this.filtersControl1 = new ExtractionWindow.FiltersControl();
            this.extractComponent1 = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.vButtonPrepaImpression = new VegaControl.VButton();
            this.vCheckBoxSP = new VegaControl.VCheckBox();
            this.conteneurTabForm1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.vGroupBox3.SuspendLayout();
            this.vGroupBox2.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.Color.Transparent;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(135, 40);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(26, 17);
            this.vLabel2.TabIndex = 3;
            this.vLabel2.Text = "à";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.Color.Transparent;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 16);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(250, 16);
            this.vLabel1.TabIndex = 1;
            this.vLabel1.Text = "Editer seulement les lignes numérotées de :";
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vAnnulation
            // 
            this.vAnnulation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vAnnulation.ButtonTemplate = VButtonTemplateType.Standard;
            this.vAnnulation.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vAnnulation.IconSize = 32;
            this.vAnnulation.Image = null;
            this.vAnnulation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAnnulation.ImageFromIconPack = "Annuler";
            this.vAnnulation.Location = new System.Drawing.Point(462, 573);
            this.vAnnulation.MultiLineLabel = true;
            this.vAnnulation.Name = "vAnnulation";
            this.vAnnulation.Size = new System.Drawing.Size(75, 23);
            this.vAnnulation.TabIndex = 6;
            this.vAnnulation.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vAnnulation, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnulation.UseVisualStyleBackColor = true;
            this.vAnnulation.Click += new System.EventHandler(this.vButtonTemplate1_Click);
            // 
            // vEdition
            // 
            this.vEdition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vEdition.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
            this.vEdition.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vEdition.IconSize = 32;
            this.vEdition.Image = null;
            this.vEdition.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vEdition.ImageFromIconPack = "imprimer";
            this.vEdition.Location = new System.Drawing.Point(381, 573);
            this.vEdition.MultiLineLabel = true;
            this.vEdition.Name = "vEdition";
            this.vEdition.Size = new System.Drawing.Size(75, 23);
            this.vEdition.TabIndex = 5;
            this.vEdition.Text = "&Editer";
            this.vToolTip.SetToolTip(this.vEdition, "Valide les modifications et prépare l\'impression des informations");
            this.vEdition.UseVisualStyleBackColor = true;
            this.vEdition.Click += new System.EventHandler(this.vButtonTemplate2_Click);
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.Color.Transparent;
            this.vLabel4.Enabled = false;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(9, 576);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(99, 13);
            this.vLabel4.TabIndex = 3;
            this.vLabel4.Text = "Monnaie d\'édition : ";
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // avRechFile1
            // 
            this.avRechFile1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.avRechFile1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFile1.Enabled = false;
            this.avRechFile1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFile1.IgnoreRef = "";
            this.avRechFile1.Location = new System.Drawing.Point(116, 573);
            this.avRechFile1.Name = "avRechFile1";
            this.avRechFile1.PreActiveRechereche = false;
            this.avRechFile1.Size = new System.Drawing.Size(157, 21);
            this.avRechFile1.TabIndex = 4;
            this.avRechFile1.TableToUse = AvTextBox.AvRechFile.table.devise;
            this.avRechFile1.Titre = "";
            this.vToolTip.SetToolTip(this.avRechFile1, "");
            // 
            // conteneurTabForm1
            // 
            this.conteneurTabForm1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.conteneurTabForm1.Controls.Add(this.tabPage1);
            this.conteneurTabForm1.Controls.Add(this.tabPage2);
            this.conteneurTabForm1.Location = new System.Drawing.Point(12, 12);
            this.conteneurTabForm1.Name = "conteneurTabForm1";
            this.conteneurTabForm1.SelectedIndex = 0;
            this.conteneurTabForm1.Size = new System.Drawing.Size(527, 552);
            this.conteneurTabForm1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.conteneurTabForm1, "");
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.ControlListTriEtiq);
            this.tabPage1.Controls.Add(this.vGroupBox3);
            this.tabPage1.Controls.Add(this.uiBonSelecteur1);
            this.tabPage1.Controls.Add(this.vGroupBox2);
            this.tabPage1.Controls.Add(this.vGroupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(519, 525);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Paramétrage général";
            this.vToolTip.SetToolTip(this.tabPage1, "");
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // ControlListTriEtiq
            // 
            this.ControlListTriEtiq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ControlListTriEtiq.BackColor = System.Drawing.SystemColors.Control;
            this.ControlListTriEtiq.Location = new System.Drawing.Point(3, 400);
            this.ControlListTriEtiq.MinimumSize = new System.Drawing.Size(0, 104);
            this.ControlListTriEtiq.Name = "ControlListTriEtiq";
            this.ControlListTriEtiq.RawValue = new object[0];
            this.ControlListTriEtiq.Size = new System.Drawing.Size(238, 125);
            this.ControlListTriEtiq.TabIndex = 0;
            this.ControlListTriEtiq.Title = "Tri des étiquettes";
            this.vToolTip.SetToolTip(this.ControlListTriEtiq, "");
            this.ControlListTriEtiq.Value = "";
            // 
            // vGroupBox3
            // 
            this.vGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox3.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox3.Controls.Add(this.vLabelEtiqNeed);
            this.vGroupBox3.Location = new System.Drawing.Point(247, 478);
            this.vGroupBox3.Name = "vGroupBox3";
            this.vGroupBox3.Size = new System.Drawing.Size(266, 40);
            this.vGroupBox3.TabIndex = 11;
            this.vGroupBox3.TabStop = false;
            this.vGroupBox3.Text = "Type d\'étiquettes à sortir pour ce bon";
            this.vToolTip.SetToolTip(this.vGroupBox3, "");
            // 
            // vLabelEtiqNeed
            // 
            this.vLabelEtiqNeed.AutoEllipsis = true;
            this.vLabelEtiqNeed.BackColor = System.Drawing.Color.Transparent;
            this.vLabelEtiqNeed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vLabelEtiqNeed.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelEtiqNeed.Location = new System.Drawing.Point(3, 16);
            this.vLabelEtiqNeed.Name = "vLabelEtiqNeed";
            this.vLabelEtiqNeed.Size = new System.Drawing.Size(260, 21);
            this.vLabelEtiqNeed.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vLabelEtiqNeed, "");
            // 
            // uiBonSelecteur1
            // 
            this.uiBonSelecteur1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiBonSelecteur1.BackColor = System.Drawing.SystemColors.Control;
            this.uiBonSelecteur1.Location = new System.Drawing.Point(3, 6);
            this.uiBonSelecteur1.Name = "uiBonSelecteur1";
            this.uiBonSelecteur1.NoCollection = "";
            this.uiBonSelecteur1.Size = new System.Drawing.Size(238, 394);
            this.uiBonSelecteur1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.uiBonSelecteur1, "");
            this.uiBonSelecteur1.TypeBon = RepCommon.TypeBon.Commande;
            this.uiBonSelecteur1.DataChange += new System.EventHandler(this.uiBonSelecteur1_DataChange);
            // 
            // vGroupBox2
            // 
            this.vGroupBox2.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox2.Controls.Add(this.controlCode2);
            this.vGroupBox2.Controls.Add(this.vButton2);
            this.vGroupBox2.Controls.Add(this.controlCode1);
            this.vGroupBox2.Controls.Add(this.vButton1);
            this.vGroupBox2.Controls.Add(this.vLabel2);
            this.vGroupBox2.Controls.Add(this.vLabel1);
            this.vGroupBox2.Location = new System.Drawing.Point(247, 6);
            this.vGroupBox2.Name = "vGroupBox2";
            this.vGroupBox2.Size = new System.Drawing.Size(266, 64);
            this.vGroupBox2.TabIndex = 0;
            this.vGroupBox2.TabStop = false;
            this.vGroupBox2.Text = "Restreindre la/les lignes éditées";
            this.vToolTip.SetToolTip(this.vGroupBox2, "");
            // 
            // controlCode2
            // 
            this.controlCode2.ForceColor = false;
            this.controlCode2.Location = new System.Drawing.Point(167, 37);
            this.controlCode2.Name = "controlCode2";
            this.controlCode2.Size = new System.Drawing.Size(60, 20);
            this.controlCode2.TabIndex = 14;
            this.vToolTip.SetToolTip(this.controlCode2, "");
            this.controlCode2.Value = ((long)(0));
            this.controlCode2.DataChanged += new System.EventHandler(this.controlCode2_DataChanged);
            // 
            // vButton2
            // 
            this.vButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButton2.IconSize = 32;
            this.vButton2.ImageFromIconPack = null;
            this.vButton2.Location = new System.Drawing.Point(231, 35);
            this.vButton2.MultiLineLabel = true;
            this.vButton2.Name = "vButton2";
            this.vButton2.Size = new System.Drawing.Size(25, 23);
            this.vButton2.TabIndex = 15;
            this.vButton2.Text = "?";
            this.vToolTip.SetToolTip(this.vButton2, "");
            this.vButton2.UseVisualStyleBackColor = true;
            this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // controlCode1
            // 
            this.controlCode1.ForceColor = false;
            this.controlCode1.Location = new System.Drawing.Point(37, 37);
            this.controlCode1.Name = "controlCode1";
            this.controlCode1.Size = new System.Drawing.Size(60, 20);
            this.controlCode1.TabIndex = 12;
            this.vToolTip.SetToolTip(this.controlCode1, "");
            this.controlCode1.Value = ((long)(0));
            this.controlCode1.Validated += new System.EventHandler(this.controlCode1_Validated);
            // 
            // vButton1
            // 
            this.vButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = null;
            this.vButton1.Location = new System.Drawing.Point(101, 35);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(25, 23);
            this.vButton1.TabIndex = 13;
            this.vButton1.Text = "?";
            this.vToolTip.SetToolTip(this.vButton1, "");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBox1.Controls.Add(this.vCheckBoxSP);
            this.vGroupBox1.Controls.Add(this.avRechFileEditMag);
            this.vGroupBox1.Controls.Add(this.vCheckBoxEditOneMag);
            this.vGroupBox1.Controls.Add(this.vCheckBoxAllTypes);
            this.vGroupBox1.Controls.Add(this.vLabel5);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownCol);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownLig);
            this.vGroupBox1.Controls.Add(this.avRechFileFormatEtq);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vNumericUpDownQty);
            this.vGroupBox1.Controls.Add(this.vCheckBoxForceQty);
            this.vGroupBox1.Controls.Add(this.vCheckBox2ndSolde);
            this.vGroupBox1.Controls.Add(this.vCheckBoxNoTagSolde);
            this.vGroupBox1.Controls.Add(this.vCheckBoxSolde);
            this.vGroupBox1.Controls.Add(this.vCheckBoxNormal);
            this.vGroupBox1.Controls.Add(this.vCheckBoxNCB);
            this.vGroupBox1.Controls.Add(this.vCheckBoxSwapMoney);
            this.vGroupBox1.Controls.Add(this.vCheckBoxSecondPrix);
            this.vGroupBox1.Controls.Add(this.avRechFileTypeEtiToPrint);
            this.vGroupBox1.Controls.Add(this.vLabel6);
            this.vGroupBox1.Controls.Add(this.vCheckBoxEI);
            this.vGroupBox1.Location = new System.Drawing.Point(247, 78);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(266, 394);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Options de l\'édition";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // avRechFileEditMag
            // 
            this.avRechFileEditMag.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileEditMag.Enabled = false;
            this.avRechFileEditMag.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileEditMag.IgnoreRef = "";
            this.avRechFileEditMag.Location = new System.Drawing.Point(12, 142);
            this.avRechFileEditMag.Name = "avRechFileEditMag";
            this.avRechFileEditMag.PreActiveRechereche = false;
            this.avRechFileEditMag.Size = new System.Drawing.Size(240, 21);
            this.avRechFileEditMag.TabIndex = 19;
            this.avRechFileEditMag.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.avRechFileEditMag.Titre = "";
            this.vToolTip.SetToolTip(this.avRechFileEditMag, "");
            // 
            // vCheckBoxEditOneMag
            // 
            this.vCheckBoxEditOneMag.AutoSize = true;
            this.vCheckBoxEditOneMag.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxEditOneMag.ImageFromIconPack = null;
            this.vCheckBoxEditOneMag.Location = new System.Drawing.Point(12, 125);
            this.vCheckBoxEditOneMag.Name = "vCheckBoxEditOneMag";
            this.vCheckBoxEditOneMag.Size = new System.Drawing.Size(241, 17);
            this.vCheckBoxEditOneMag.TabIndex = 18;
            this.vCheckBoxEditOneMag.Text = "Editer uniquement les étiquettes d\'un magasin";
            this.vToolTip.SetToolTip(this.vCheckBoxEditOneMag, "");
            this.vCheckBoxEditOneMag.UseVisualStyleBackColor = true;
            this.vCheckBoxEditOneMag.CheckedChanged += new System.EventHandler(this.vCheckBoxEditOneMag_CheckedChanged);
            // 
            // vCheckBoxAllTypes
            // 
            this.vCheckBoxAllTypes.AutoSize = true;
            this.vCheckBoxAllTypes.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxAllTypes.Checked = true;
            this.vCheckBoxAllTypes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxAllTypes.ImageFromIconPack = null;
            this.vCheckBoxAllTypes.Location = new System.Drawing.Point(12, 19);
            this.vCheckBoxAllTypes.Name = "vCheckBoxAllTypes";
            this.vCheckBoxAllTypes.Size = new System.Drawing.Size(177, 17);
            this.vCheckBoxAllTypes.TabIndex = 1;
            this.vCheckBoxAllTypes.Text = "Editer tous les types d\'étiquettes";
            this.vToolTip.SetToolTip(this.vCheckBoxAllTypes, "");
            this.vCheckBoxAllTypes.UseVisualStyleBackColor = true;
            this.vCheckBoxAllTypes.CheckedChanged += new System.EventHandler(this.vCheckBoxAllTypes_CheckedChanged);
            // 
            // vLabel5
            // 
            this.vLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel5.BackColor = System.Drawing.Color.Transparent;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(9, 173);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(123, 16);
            this.vLabel5.TabIndex = 6;
            this.vLabel5.Text = "Décalage Lig./Col.:";
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // vNumericUpDownCol
            // 
            this.vNumericUpDownCol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumericUpDownCol.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownCol.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownCol.Location = new System.Drawing.Point(197, 169);
            this.vNumericUpDownCol.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.vNumericUpDownCol.Name = "vNumericUpDownCol";
            this.vNumericUpDownCol.Size = new System.Drawing.Size(55, 21);
            this.vNumericUpDownCol.TabIndex = 8;
            this.vToolTip.SetToolTip(this.vNumericUpDownCol, "");
            // 
            // vNumericUpDownLig
            // 
            this.vNumericUpDownLig.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vNumericUpDownLig.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownLig.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownLig.Location = new System.Drawing.Point(138, 169);
            this.vNumericUpDownLig.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.vNumericUpDownLig.Name = "vNumericUpDownLig";
            this.vNumericUpDownLig.Size = new System.Drawing.Size(53, 21);
            this.vNumericUpDownLig.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vNumericUpDownLig, "");
            // 
            // avRechFileFormatEtq
            // 
            this.avRechFileFormatEtq.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileFormatEtq.Enabled = false;
            this.avRechFileFormatEtq.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileFormatEtq.IgnoreRef = "";
            this.avRechFileFormatEtq.Location = new System.Drawing.Point(12, 98);
            this.avRechFileFormatEtq.Name = "avRechFileFormatEtq";
            this.avRechFileFormatEtq.PreActiveRechereche = false;
            this.avRechFileFormatEtq.Size = new System.Drawing.Size(240, 21);
            this.avRechFileFormatEtq.SQLAddCondition = "AND TypeEtiquette = \'0\'";
            this.avRechFileFormatEtq.TabIndex = 5;
            this.avRechFileFormatEtq.TableToUse = AvTextBox.AvRechFile.table.etiquette;
            this.avRechFileFormatEtq.Titre = "";
            this.vToolTip.SetToolTip(this.avRechFileFormatEtq, "");
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.Color.Transparent;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(9, 82);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(205, 13);
            this.vLabel3.TabIndex = 4;
            this.vLabel3.Text = "Imprimer en utilisant le format d\'étiquettes :";
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vNumericUpDownQty
            // 
            this.vNumericUpDownQty.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericUpDownQty.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericUpDownQty.Location = new System.Drawing.Point(144, 367);
            this.vNumericUpDownQty.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.vNumericUpDownQty.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.vNumericUpDownQty.Name = "vNumericUpDownQty";
            this.vNumericUpDownQty.Size = new System.Drawing.Size(85, 21);
            this.vNumericUpDownQty.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vNumericUpDownQty, "");
            this.vNumericUpDownQty.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // vCheckBoxForceQty
            // 
            this.vCheckBoxForceQty.AutoSize = true;
            this.vCheckBoxForceQty.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxForceQty.ImageFromIconPack = null;
            this.vCheckBoxForceQty.Location = new System.Drawing.Point(12, 368);
            this.vCheckBoxForceQty.Name = "vCheckBoxForceQty";
            this.vCheckBoxForceQty.Size = new System.Drawing.Size(126, 17);
            this.vCheckBoxForceQty.TabIndex = 17;
            this.vCheckBoxForceQty.Text = "Forcer la quantité à : ";
            this.vToolTip.SetToolTip(this.vCheckBoxForceQty, "");
            this.vCheckBoxForceQty.UseVisualStyleBackColor = true;
            this.vCheckBoxForceQty.CheckedChanged += new System.EventHandler(this.vCheckBoxForceQty_CheckedChanged);
            // 
            // vCheckBox2ndSolde
            // 
            this.vCheckBox2ndSolde.AutoSize = true;
            this.vCheckBox2ndSolde.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBox2ndSolde.ImageFromIconPack = null;
            this.vCheckBox2ndSolde.Location = new System.Drawing.Point(12, 347);
            this.vCheckBox2ndSolde.Name = "vCheckBox2ndSolde";
            this.vCheckBox2ndSolde.Size = new System.Drawing.Size(199, 17);
            this.vCheckBox2ndSolde.TabIndex = 16;
            this.vCheckBox2ndSolde.Text = "Utiliser la seconde étiquette de solde";
            this.vToolTip.SetToolTip(this.vCheckBox2ndSolde, "");
            this.vCheckBox2ndSolde.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxNoTagSolde
            // 
            this.vCheckBoxNoTagSolde.AutoSize = true;
            this.vCheckBoxNoTagSolde.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxNoTagSolde.ImageFromIconPack = null;
            this.vCheckBoxNoTagSolde.Location = new System.Drawing.Point(12, 326);
            this.vCheckBoxNoTagSolde.Name = "vCheckBoxNoTagSolde";
            this.vCheckBoxNoTagSolde.Size = new System.Drawing.Size(216, 17);
            this.vCheckBoxNoTagSolde.TabIndex = 15;
            this.vCheckBoxNoTagSolde.Text = "Pas de mot \"solde\" sur les étiq. de solde";
            this.vToolTip.SetToolTip(this.vCheckBoxNoTagSolde, "");
            this.vCheckBoxNoTagSolde.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxSolde
            // 
            this.vCheckBoxSolde.AutoSize = true;
            this.vCheckBoxSolde.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxSolde.ImageFromIconPack = null;
            this.vCheckBoxSolde.Location = new System.Drawing.Point(12, 304);
            this.vCheckBoxSolde.Name = "vCheckBoxSolde";
            this.vCheckBoxSolde.Size = new System.Drawing.Size(163, 17);
            this.vCheckBoxSolde.TabIndex = 14;
            this.vCheckBoxSolde.Text = "Edition \"solde\" quand normal";
            this.vToolTip.SetToolTip(this.vCheckBoxSolde, "");
            this.vCheckBoxSolde.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxNormal
            // 
            this.vCheckBoxNormal.AutoSize = true;
            this.vCheckBoxNormal.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxNormal.ImageFromIconPack = null;
            this.vCheckBoxNormal.Location = new System.Drawing.Point(12, 282);
            this.vCheckBoxNormal.Name = "vCheckBoxNormal";
            this.vCheckBoxNormal.Size = new System.Drawing.Size(174, 17);
            this.vCheckBoxNormal.TabIndex = 13;
            this.vCheckBoxNormal.Text = "Edition \"normale\" quand soldes";
            this.vToolTip.SetToolTip(this.vCheckBoxNormal, "");
            this.vCheckBoxNormal.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxNCB
            // 
            this.vCheckBoxNCB.AutoSize = true;
            this.vCheckBoxNCB.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxNCB.ImageFromIconPack = null;
            this.vCheckBoxNCB.Location = new System.Drawing.Point(12, 259);
            this.vCheckBoxNCB.Name = "vCheckBoxNCB";
            this.vCheckBoxNCB.Size = new System.Drawing.Size(169, 17);
            this.vCheckBoxNCB.TabIndex = 12;
            this.vCheckBoxNCB.Text = "Ne pas éditer les codes barres";
            this.vToolTip.SetToolTip(this.vCheckBoxNCB, "");
            this.vCheckBoxNCB.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxSwapMoney
            // 
            this.vCheckBoxSwapMoney.AutoSize = true;
            this.vCheckBoxSwapMoney.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxSwapMoney.ImageFromIconPack = null;
            this.vCheckBoxSwapMoney.Location = new System.Drawing.Point(12, 237);
            this.vCheckBoxSwapMoney.Name = "vCheckBoxSwapMoney";
            this.vCheckBoxSwapMoney.Size = new System.Drawing.Size(134, 17);
            this.vCheckBoxSwapMoney.TabIndex = 11;
            this.vCheckBoxSwapMoney.Text = "Intervertir les monnaies";
            this.vToolTip.SetToolTip(this.vCheckBoxSwapMoney, "Intervertit les prix en monnaie principale et monnaie secondaire sur l\'étiquette");
            this.vCheckBoxSwapMoney.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxSecondPrix
            // 
            this.vCheckBoxSecondPrix.AutoSize = true;
            this.vCheckBoxSecondPrix.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxSecondPrix.ImageFromIconPack = null;
            this.vCheckBoxSecondPrix.Location = new System.Drawing.Point(12, 216);
            this.vCheckBoxSecondPrix.Name = "vCheckBoxSecondPrix";
            this.vCheckBoxSecondPrix.Size = new System.Drawing.Size(181, 17);
            this.vCheckBoxSecondPrix.TabIndex = 10;
            this.vCheckBoxSecondPrix.Text = "Pas de second prix sur l\'étiquette";
            this.vToolTip.SetToolTip(this.vCheckBoxSecondPrix, "Le programme ne sortira pas l\'information de second prix sur les étiquettes affich" +
                    "ant cette information");
            this.vCheckBoxSecondPrix.UseVisualStyleBackColor = true;
            // 
            // avRechFileTypeEtiToPrint
            // 
            this.avRechFileTypeEtiToPrint.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTypeEtiToPrint.Enabled = false;
            this.avRechFileTypeEtiToPrint.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTypeEtiToPrint.IgnoreRef = "";
            this.avRechFileTypeEtiToPrint.Location = new System.Drawing.Point(12, 57);
            this.avRechFileTypeEtiToPrint.Name = "avRechFileTypeEtiToPrint";
            this.avRechFileTypeEtiToPrint.PreActiveRechereche = false;
            this.avRechFileTypeEtiToPrint.Size = new System.Drawing.Size(240, 21);
            this.avRechFileTypeEtiToPrint.SQLAddCondition = "AND TypeEtiquette = \'0\'";
            this.avRechFileTypeEtiToPrint.TabIndex = 3;
            this.avRechFileTypeEtiToPrint.TableToUse = AvTextBox.AvRechFile.table.etiquette;
            this.avRechFileTypeEtiToPrint.Titre = "";
            this.vToolTip.SetToolTip(this.avRechFileTypeEtiToPrint, "");
            this.avRechFileTypeEtiToPrint.AvValidated += new System.EventHandler(this.avRechFile2_AvValidated);
            // 
            // vLabel6
            // 
            this.vLabel6.AutoSize = true;
            this.vLabel6.BackColor = System.Drawing.Color.Transparent;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(9, 41);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(210, 13);
            this.vLabel6.TabIndex = 2;
            this.vLabel6.Text = "Editer les modèles dont les étiquettes sont :";
            this.vToolTip.SetToolTip(this.vLabel6, "");
            // 
            // vCheckBoxEI
            // 
            this.vCheckBoxEI.AutoSize = true;
            this.vCheckBoxEI.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxEI.ImageFromIconPack = null;
            this.vCheckBoxEI.Location = new System.Drawing.Point(12, 193);
            this.vCheckBoxEI.Name = "vCheckBoxEI";
            this.vCheckBoxEI.Size = new System.Drawing.Size(132, 17);
            this.vCheckBoxEI.TabIndex = 9;
            this.vCheckBoxEI.Text = "Etiquettes intercalaires";
            this.vToolTip.SetToolTip(this.vCheckBoxEI, "Imprime une étiquette contenant les informations basiques du bons à chaque change" +
                    "ment de modèle");
            this.vCheckBoxEI.UseVisualStyleBackColor = true;
            this.vCheckBoxEI.CheckedChanged += new System.EventHandler(this.vCheckBoxEI_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.filtersControl1);
            this.tabPage2.Location = new System.Drawing.Point(4, 23);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(519, 525);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Filtres";
            this.vToolTip.SetToolTip(this.tabPage2, "");
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // filtersControl1
            // 
            this.filtersControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filtersControl1.BackColor = System.Drawing.SystemColors.Control;
            this.filtersControl1.ExtractComponent = this.extractComponent1;
            this.filtersControl1.Location = new System.Drawing.Point(6, 6);
            this.filtersControl1.MinimumSize = new System.Drawing.Size(507, 135);
            this.filtersControl1.Name = "filtersControl1";
            this.filtersControl1.Size = new System.Drawing.Size(507, 460);
            this.filtersControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.filtersControl1, "");
            // 
            // extractComponent1
            // 
            this.extractComponent1.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.NoQuarantine;
            this.extractComponent1.Name_OwnedFilter = "";
            this.extractComponent1.No_OwnedFilter = "";
            this.extractComponent1.XMLFilter = "";
            this.extractComponent1.SelectionChanged += new System.EventHandler(this.extractComponent1_SelectionChanged);
            // 
            // vButtonPrepaImpression
            // 
            this.vButtonPrepaImpression.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrepaImpression.Enabled = false;
            this.vButtonPrepaImpression.IconSize = 32;
            this.vButtonPrepaImpression.ImageFromIconPack = null;
            this.vButtonPrepaImpression.Location = new System.Drawing.Point(285, 573);
            this.vButtonPrepaImpression.MultiLineLabel = true;
            this.vButtonPrepaImpression.Name = "vButtonPrepaImpression";
            this.vButtonPrepaImpression.Size = new System.Drawing.Size(90, 23);
            this.vButtonPrepaImpression.TabIndex = 7;
            this.vButtonPrepaImpression.Text = "&Préparations";
            this.vToolTip.SetToolTip(this.vButtonPrepaImpression, "");
            this.vButtonPrepaImpression.UseVisualStyleBackColor = true;
            this.vButtonPrepaImpression.Click += new System.EventHandler(this.vButtonPrepaImpression_Click);
            // 
            // vCheckBoxSP
            // 
            this.vCheckBoxSP.AutoSize = true;
            this.vCheckBoxSP.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxSP.ImageFromIconPack = null;
            this.vCheckBoxSP.Location = new System.Drawing.Point(163, 193);
            this.vCheckBoxSP.Name = "vCheckBoxSP";
            this.vCheckBoxSP.Size = new System.Drawing.Size(90, 17);
            this.vCheckBoxSP.TabIndex = 20;
            this.vCheckBoxSP.Text = "Saut de page";
            this.vToolTip.SetToolTip(this.vCheckBoxSP, "Lorsque coché, saute une page à chaque changement de l\'élément principal de tri");
            this.vCheckBoxSP.UseVisualStyleBackColor = true;
            // 
            // UIEtiquettesEdit
            // 
            this.AcceptButton = this.vEdition;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vAnnulation;
            this.ClientSize = new System.Drawing.Size(549, 608);
            this.Controls.Add(this.vButtonPrepaImpression);
            this.Controls.Add(this.conteneurTabForm1);
            this.Controls.Add(this.avRechFile1);
            this.Controls.Add(this.vLabel4);
            this.Controls.Add(this.vEdition);
            this.Controls.Add(this.vAnnulation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(555, 473);
            this.Name = "UIEtiquettesEdit";
            this.Text = "Editions des étiquettes bons";
            this.vToolTip.SetToolTip(this, "");
            this.Load += new System.EventHandler(this.UIBonsEdit_Load);
            this.Shown += new System.EventHandler(this.UIEtiquettesEdit_Shown);
            this.ApresLectureXml += new System.EventHandler(this.UIEtiquettesEdit_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.UIEtiquettesEdit_AvantSauvegardXml);
            this.conteneurTabForm1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.vGroupBox3.ResumeLayout(false);
            this.vGroupBox2.ResumeLayout(false);
            this.vGroupBox2.PerformLayout();
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
