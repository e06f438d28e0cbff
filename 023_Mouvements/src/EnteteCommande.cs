/*
 * Header form for a purchase order, shown on creation or update before order lines are entered.
 * Construct loads the shared DatasCdeRec from the base container into the controls, the check-box
 * handlers and BrowseGenerated lock fields when an existing reference is being edited, and
 * SaveData validates through CheckData, writes the values back into MetierEntrer, saves the
 * header, then closes this window and opens the line-entry window. The user's check-box and
 * order-type choices are saved and restored through the XML events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using LanveTo;
using DesignProgress;
using RepCommon;
using VegaControl;
using LienSGBDM;
using LienSGBDM.UIs;
using Mouvements.Utilitaires;
using TemplateRecord;
using norteRo;
using norteRo.Metier.Mouvement;
using LoadResources;
using IOLicence;
using Parametre;
namespace Mouvements
{
	internal class EnteteCommande : RecordEnteteControl
	{
		/// <summary>
		/// Order data shared with the line-entry windows; set from _DatasContainer in Construct, or
		/// earlier in SetBrowseContext.
		/// </summary>
		private DatasCdeRec _DatasCdeRec;

		private System.ComponentModel.IContainer components;

		private VGroupBox vGroupBoxTypeCde;

		private SchemaTextBox vTextBoxLibelle;

		private VLabel vLabelLibelle;

		private AvDate avDateCde;

		private VLabel vLabelDateCde;

		private AvRechFile avRechFileFournisseur;

		private VLabel vLabelCodeFournisseur;

		private AvComboBoxEnum vComboBoxTypeCde;

		private VLabel vLabelTypeRec;

		private VGroupBox vGroupBoxMonnaies;

		private SchemaNumericUpDown vNumericUpDownCoeffPA;

		private VLabel vLabelCoeffPA;

		private AvRechFile avRechFileMonnaieSecond;

		private CartoucheBon cartoucheBon1;

		private AvMultiMag avMultiMag1;

		private VCheckBox vCheckBoxSecMonnaie;

		private VSeparator vSeparator1;

		private VButton vCal;

		private VCheckBox vCheckBox2;

		private VCheckBox vCheckBox1;

		private VTextBox vTextBox1;

		/// <summary>
		/// Offers only the order types the current user has rights for, so the combo can end up
		/// with one entry or none.
		/// </summary>
		public EnteteCommande()
		{
			InitializeComponent();
			List<object> list = new List<object>();
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[1] { CSTRights.Mouvement_Achat_Facture })) list.Add(TypeCde.CdeFacture);
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[1] { CSTRights.Mouvement_Achat_Commande })) list.Add(TypeCde.CdeNormale);
			vComboBoxTypeCde.Filter(list.ToArray());
		}

		protected override string GetTitleOnCreate()
		{
			return "Création d'une commande";
		}

		protected override string GetTitleOnUpdate()
		{
			// The closing title applies only when the data, its MetierEntrer and the ModifFull
			// flag are all present and true.
			if (_DatasCdeRec != null && _DatasCdeRec.MetierEntrer != null && _DatasCdeRec.MetierEntrer.ModifFull)
			{
				return "Modification d'une commande (Clôture)";
			}

			return "Modification d'une commande";
		}

		protected override void Construct()
		{
			// The base class must have filled _DatasContainer with a DatasCdeRec before this runs,
			// or the cast throws.
			_DatasCdeRec = (DatasCdeRec)_DatasContainer;
			_DatasCdeRec.ListeMagasinsMinimum = _DatasCdeRec.MetierEntrer.Magasins().ToArray();
			cartoucheBon1.SetCartoucheBon(_DatasCdeRec.MetierEntrer.GetOneCodeEnt().ToString(), _DatasCdeRec.MetierEntrer.GetAllNoCollection().ToString(), MetierMvt.TypeRealMvt.Commande);
			vTextBoxLibelle.Text = _DatasCdeRec.MetierEntrer.GetAllLibelle();
			// Accepts both CRLF and LF line breaks; a null memo leaves Lines null because of the
			// ?. operator.
			vTextBox1.Lines = _DatasCdeRec.MetierEntrer.GetAllMemo()?.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
			avRechFileFournisseur.NextGenChoix = _DatasCdeRec.MetierEntrer.GetAllNoFournisseur();
			avDateCde.Date = _DatasCdeRec.MetierEntrer.GetAllDateEnt();
			// If the date control does not read back the stored date of a single header, the limit
			// is turned off, the date set again and the field locked, so the stored date is kept
			// unchanged.
			if (_DatasCdeRec.MetierEntrer.IsOneEntete && avDateCde.Date != _DatasCdeRec.MetierEntrer.GetAllDateEnt())
			{
				avDateCde.LimiteDate = false;
				avDateCde.Date = _DatasCdeRec.MetierEntrer.GetAllDateEnt();
				avDateCde.Enabled = false;
			}

			if (_DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie() != null)
			{
				vCheckBoxSecMonnaie.Checked = true;
				avRechFileMonnaieSecond.Choix = _DatasCdeRec.MetierEntrer.GetAllNoDoubleMonnaie().ToString();
			}
			else
			{
				vCheckBoxSecMonnaie.Checked = false;
				avRechFileMonnaieSecond.Choix = "";
			}

			vNumericUpDownCoeffPA.Value = _DatasCdeRec.MetierEntrer.GetAllCoefPa();
			if (_DatasCdeRec.MetierEntrer.GetAllEntMulti() != null)
			{
				// Keeps only the CdeFacture bit of the stored flags, so the combo shows CdeFacture
				// when that bit is set and the zero value of TypeCde otherwise.
				vComboBoxTypeCde.SelectedItem = _DatasCdeRec.MetierEntrer.GetAllCdeFlagType() & TypeCde.CdeFacture;
			}

			if (_DatasCdeRec.MetierEntrer.GetAllAnnulation())
			{
				avDateCde.Enabled = false;
			}

			vNumericUpDownCoeffPA.Enabled = true;
			vCal.Enabled = true;
			// Appending "" turns a null reference into "", so this one test treats null and empty
			// alike as creation; any other value means an existing order, whose supplier, currency
			// and coefficient stay locked.
			if (_Reference + "" != "")
			{
				vGroupBoxMonnaies.Enabled = false;
				avRechFileFournisseur.Enabled = false;
				vLabelCodeFournisseur.Enabled = false;
				vCal.Enabled = false;
				vNumericUpDownCoeffPA.Enabled = false;
			}

			// Runs after the enable and lock steps above so the PA check box's state gets the
			// final say over the coefficient and calculator.
			vCheckBox2_CheckedChanged(this, EventArgs.Empty);
			avMultiMag1.ForceMagasin(_DatasCdeRec.MetierEntrer.Magasins());
		}

		/// <summary>
		/// The coefficient field and calculator are editable only when PA entry is off and no
		/// reference exists.
		/// </summary>
		private void vCheckBox2_CheckedChanged(object sender, EventArgs e)
		{
			if (vCheckBox2.Checked)
			{
				vCal.Enabled = false;
				vNumericUpDownCoeffPA.Enabled = false;
			}
			else if (_Reference + "" != "")
			{
				vCal.Enabled = false;
				vNumericUpDownCoeffPA.Enabled = false;
			}
			else
			{
				vNumericUpDownCoeffPA.Enabled = true;
				vCal.Enabled = true;
			}
		}

		/// <summary>
		/// When editing an existing order, adds the stored stores to the list and locks it unless
		/// the update flag is RAF.
		/// </summary>
		private void avMultiMag1_BrowseGenerated(object sender, EventArgs e)
		{
			if (_Reference + "" != "")
			{
				if (_DatasCdeRec.ListeMagasins.Length != 0)
				{
					avMultiMag1.IncludeListMags(new List<long>(_DatasCdeRec.ListeMagasins));
				}

				if (_DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.RAF)
				{
					avMultiMag1.Enabled = false;
				}
			}
		}

		private void vCheckBoxSecMonnaie_CheckedChanged(object sender, EventArgs e)
		{
			if (vCheckBoxSecMonnaie.Checked)
			{
				avRechFileMonnaieSecond.Enabled = true;
			}
			else
			{
				avRechFileMonnaieSecond.Enabled = false;
			}
		}

		/// <summary>
		/// Each test runs even after one fails, so every invalid field is reported at once. A zero
		/// coefficient, an unknown supplier or collection, an empty store list or an unknown
		/// secondary currency with its box checked each make the result false.
		/// </summary>
		protected override bool CheckData()
		{
			bool isDataValid = true;
			if (vNumericUpDownCoeffPA.Value == 0m)
			{
				new VCtrlHotSpot(vNumericUpDownCoeffPA, 150994946);
				isDataValid = false;
			}

			if (!avRechFileFournisseur.CheckMustExist(mustExist: true))
			{
				isDataValid = false;
			}

			if (avMultiMag1.GetListMags().Count == 0)
			{
				new VCtrlHotSpot(avMultiMag1, 150994955);
				isDataValid = false;
			}

			if (!cartoucheBon1.avRechFileCollection.CheckMustExist(mustExist: true))
			{
				isDataValid = false;
			}

			if (vCheckBoxSecMonnaie.Checked && !avRechFileMonnaieSecond.CheckMustExist(mustExist: true))
			{
				isDataValid = false;
			}

			return isDataValid;
		}

		public override void SaveData()
		{
			if (!CheckData())
			{
				return;
			}

			// These header values are written before SauveEntete so they are part of the saved
			// header.
			_DatasCdeRec.MetierEntrer.SetAllLibelle(vTextBoxLibelle.Text);
			_DatasCdeRec.MetierEntrer.SetAllMemo(vTextBox1.Text);
			_DatasCdeRec.MetierEntrer.SetAllDateEnt(avDateCde.Date);
			_DatasCdeRec.MetierEntrer.SetAllFlagType((TypeCde)vComboBoxTypeCde.SelectedItem);
			SGBDM.Action(base.FindForm(), delegate(ContexteFrontEnd c)
			{
				_DatasCdeRec.MetierEntrer.SauveEntete(c);
			});
			// The owner is read before this window closes, so the next window can be shown under
			// it.
			Form Owner = GetWindow().Owner;
			VForm window = GetWindow();
			// A cancelled order stops here: the header is saved but no stores, currency or lines
			// are set.
			if (_DatasCdeRec.MetierEntrer.GetAllAnnulation())
			{
				window.Close();
				return;
			}

			_DatasCdeRec.MetierEntrer.SetAllNoCollection(Convert.ToInt64(cartoucheBon1.No_Collection));
			_DatasCdeRec.ListeMagasinsMinimum = avMultiMag1.GetNoMagains().ToArray();
			// One header is added per selected store number.
			foreach (long noMag2 in avMultiMag1.GetNoMagains())
			{
				_DatasCdeRec.MetierEntrer.AddEntete(noMag2, null);
			}

			_DatasCdeRec.MetierEntrer.SetAllNoFournisseur(avRechFileFournisseur.NextGenChoix);
			_DatasCdeRec.MetierEntrer.SetAllFlagType((TypeCde)vComboBoxTypeCde.SelectedItem);
			_DatasCdeRec.MagMonnaies = avMultiMag1.GetListMagMonnnaies();
			if (vCheckBoxSecMonnaie.Checked)
			{
				_DatasCdeRec.MetierEntrer.SetAllNoDoubleMonnaie(avRechFileMonnaieSecond.NextGenChoix);
			}
			else
			{
				_DatasCdeRec.MetierEntrer.SetAllNoDoubleMonnaie(null);
			}

			_DatasCdeRec.MetierEntrer.SetAllLibelle(vTextBoxLibelle.Text);
			_DatasCdeRec.MetierEntrer.SetAllMemo(vTextBox1.Text);
			_DatasCdeRec.MetierEntrer.SetAllDateEnt(avDateCde.Date);
			_DatasCdeRec.MetierEntrer.SetAllCoefPa(vNumericUpDownCoeffPA.Value);
			// Both flags are stored as the inverse of their check boxes: ticking PA entry turns
			// ActiveCoefPA off, and ticking the gross coefficient turns CoefNet off.
			_DatasCdeRec.ActiveCoefPA = !vCheckBox2.Checked;
			_DatasCdeRec.CoefNet = !vCheckBox1.Checked;
			// With no reference, a new SaisieCdeRec window is created for line entry; otherwise
			// the existing lines open in LignesCommande for that reference.
			if (_Reference + "" == "")
			{
				VForm window2 = new SaisieCdeRec(_DatasCdeRec).CreateRecordWindow(Owner);
				window2.Text = LoadPack.Translate("Saisie des lignes de commande");
				window.Close();
				window2.ShowOwned(Owner);
			}
			else
			{
				LignesCommande newFiche = new LignesCommande(_DatasCdeRec, _Reference + "", false);
				window.Close();
				newFiche.ShowOwned(Owner);
			}
		}

		protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
		{
		}

		/// <summary>
		/// The result handler is attached before the dialog opens; only an OK result copies the
		/// coefficient into the field and the values, and TagValeurs by ref, into the shared data.
		/// </summary>
		private void vCal_Click(object sender, EventArgs e)
		{
			CalCulCoef calCulCoef = new CalCulCoef();
			calCulCoef.ApresParentReactive += delegate(object sender2, EventArgs e2)
			{
				if (calCulCoef.DialogResult == DialogResult.OK)
				{
					vNumericUpDownCoeffPA.Value = calCulCoef.Coef;
					_DatasCdeRec.Values = calCulCoef.GetValues(ref _DatasCdeRec.TagValeurs);
				}
			};
			calCulCoef.SetValues(_DatasCdeRec.Values);
			calCulCoef.ShowOwned(FindForm());
		}

		/// <summary>
		/// A FilterComponent in the fifth slot of the context array is kept on the order data; the
		/// data is taken from the container here when Construct has not run yet.
		/// </summary>
		public override void SetBrowseContext(object Data)
		{
			base.SetBrowseContext(Data);
			if (Data != null)
			{
				object[] array = Data as object[];
				if (array.Length >= 5 && array[4] is Filters.FilterComponent)
				{
					if (_DatasCdeRec == null)
					{
						_DatasCdeRec = (DatasCdeRec)_DatasContainer;
					}

					_DatasCdeRec.FilterComponent = (Filters.FilterComponent)array[4];
				}
			}
		}

		private void EnteteCommande_ApresLectureXml(object sender, EventArgs e)
		{
			// The two check boxes and the order type come from the user's saved preferences, false
			// by default. The type, CdeFacture by default, is only applied when there is no
			// multi-store header, so it does not override the value Construct set.
			vCheckBox1.Checked = (bool) CurrentUser.ConfortParams.GetParam("saisie type pa", "BRUT", false);
			vCheckBox2.Checked = (bool) CurrentUser.ConfortParams.GetParam("saisie type pa", "PA", false);
			if (_DatasCdeRec == null || _DatasCdeRec.MetierEntrer.GetAllEntMulti() == null)
			{
				vComboBoxTypeCde.SelectedItem = (TypeCde)CurrentUser.ConfortParams.GetParam("TypeCde", "PA", (int)TypeCde.CdeFacture);
			}
		}

		private void EnteteCommande_AvantSauvegardXml(object sender, EventArgs e)
		{
			// Writes the same keys that the read handler uses; the order type is only stored when
			// there is no multi-store header, matching the read side.
			CurrentUser.ConfortParams.SetParam("saisie type pa", "BRUT", vCheckBox1.Checked);
			CurrentUser.ConfortParams.SetParam("saisie type pa", "PA", vCheckBox2.Checked);
			if (_DatasCdeRec.MetierEntrer.GetAllEntMulti() == null)
			{
				CurrentUser.ConfortParams.SetParam("TypeCde", "PA", (int)vComboBoxTypeCde.SelectedItem);
			}
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the base class handles the rest.
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Méthode pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
        {
			this.vGroupBoxTypeCde = new VGroupBox();
			this.vTextBoxLibelle = new SchemaTextBox();
			this.vLabelTypeRec = new VLabel();
			this.vLabelLibelle = new VLabel();
			this.vComboBoxTypeCde = new AvComboBoxEnum();
			this.avDateCde = new AvDate();
			this.vLabelCodeFournisseur = new VLabel();
			this.vLabelDateCde = new VLabel();
			this.avRechFileFournisseur = new AvRechFile();
			this.vNumericUpDownCoeffPA = new SchemaNumericUpDown();
			this.vLabelCoeffPA = new VLabel();
			this.vGroupBoxMonnaies = new VGroupBox();
			this.vCal = new VButton();
			this.vSeparator1 = new VSeparator();
			this.vCheckBoxSecMonnaie = new VCheckBox();
			this.avRechFileMonnaieSecond = new AvRechFile();
			this.vCheckBox2 = new VCheckBox();
			this.vCheckBox1 = new VCheckBox();
			this.cartoucheBon1 = new CartoucheBon();
			this.avMultiMag1 = new AvMultiMag();
			this.vTextBox1 = new VTextBox();
			this.vGroupBoxTypeCde.SuspendLayout();
			this.vGroupBoxMonnaies.SuspendLayout();
			base.SuspendLayout();
			TableSchema.Table = "entcde";
			this.vGroupBoxTypeCde.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vGroupBoxTypeCde.BackColor = SystemColors.Control;
			this.vGroupBoxTypeCde.Controls.Add(this.vTextBoxLibelle);
			this.vGroupBoxTypeCde.Controls.Add(this.vLabelTypeRec);
			this.vGroupBoxTypeCde.Controls.Add(this.vLabelLibelle);
			this.vGroupBoxTypeCde.Controls.Add(this.vComboBoxTypeCde);
			this.vGroupBoxTypeCde.Controls.Add(this.avDateCde);
			this.vGroupBoxTypeCde.Controls.Add(this.vLabelCodeFournisseur);
			this.vGroupBoxTypeCde.Controls.Add(this.vLabelDateCde);
			this.vGroupBoxTypeCde.Controls.Add(this.avRechFileFournisseur);
			this.vGroupBoxTypeCde.Location = new System.Drawing.Point(0, 53);
			this.vGroupBoxTypeCde.Name = "vGroupBoxTypeCde";
			this.vGroupBoxTypeCde.Size = new System.Drawing.Size(331, 129);
			this.vGroupBoxTypeCde.TabIndex = 1;
			this.vGroupBoxTypeCde.TabStop = false;
			this.vGroupBoxTypeCde.Text = "Commande et saisie";
			this.vTextBoxLibelle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vTextBoxLibelle.Champs = "libelle";
			this.vTextBoxLibelle.FileSchema = this.TableSchema;
			this.vTextBoxLibelle.ForceColor = false;
			this.vTextBoxLibelle.Location = new System.Drawing.Point(139, 100);
			this.vTextBoxLibelle.Name = "vTextBoxLibelle";
			this.vTextBoxLibelle.Size = new System.Drawing.Size(182, 20);
			this.vTextBoxLibelle.SupportTransparency = false;
			this.vTextBoxLibelle.TabIndex = 7;
			this.vTextBoxLibelle.TextInterieur = "";
			this.vLabelTypeRec.BackColor = SystemColors.Control;
			this.vLabelTypeRec.ForeColor = SystemColors.WindowText;
			this.vLabelTypeRec.Location = new System.Drawing.Point(6, 18);
			this.vLabelTypeRec.Name = "vLabelTypeRec";
			this.vLabelTypeRec.Size = new System.Drawing.Size(129, 21);
			this.vLabelTypeRec.TabIndex = 0;
			this.vLabelTypeRec.Text = "&Type de commande";
			this.vLabelTypeRec.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vLabelLibelle.BackColor = SystemColors.Control;
			this.vLabelLibelle.ForeColor = SystemColors.WindowText;
			this.vLabelLibelle.Location = new System.Drawing.Point(8, 100);
			this.vLabelLibelle.Name = "vLabelLibelle";
			this.vLabelLibelle.Size = new System.Drawing.Size(125, 21);
			this.vLabelLibelle.TabIndex = 6;
			this.vLabelLibelle.Text = "&Libellé";
			this.vLabelLibelle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vComboBoxTypeCde.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vComboBoxTypeCde.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
			this.vComboBoxTypeCde.BackColor_ligne2 = SystemColors.Window;
			this.vComboBoxTypeCde.DrawMode = DrawMode.OwnerDrawFixed;
			this.vComboBoxTypeCde.DropDownStyle = ComboBoxStyle.DropDownList;
			this.vComboBoxTypeCde.DropDownWidth = 358;
			this.vComboBoxTypeCde.Enumeration = "RepCommon.TypeCde, RepCommon";
			this.vComboBoxTypeCde.ForeColor_ligne1 = SystemColors.WindowText;
			this.vComboBoxTypeCde.ForeColor_ligne2 = SystemColors.WindowText;
			this.vComboBoxTypeCde.FormattingEnabled = true;
			this.vComboBoxTypeCde.Location = new System.Drawing.Point(139, 19);
			this.vComboBoxTypeCde.Name = "vComboBoxTypeCde";
			this.vComboBoxTypeCde.Size = new System.Drawing.Size(186, 21);
			this.vComboBoxTypeCde.SortMode = TypeTriEnum.AlphaCroissantSansInsensible;
			this.vComboBoxTypeCde.TabIndex = 1;
			this.avDateCde.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.avDateCde.BackColor = SystemColors.Control;
			this.avDateCde.DateMin = null;
			this.avDateCde.LimiteDate = true;
			this.avDateCde.LimiteDateEx = true;
			this.avDateCde.Location = new System.Drawing.Point(139, 73);
			this.avDateCde.MinimumSize = new System.Drawing.Size(0, 22);
			this.avDateCde.Name = "avDateCde";
			this.avDateCde.Size = new System.Drawing.Size(186, 22);
			this.avDateCde.TabIndex = 5;
			this.vLabelCodeFournisseur.BackColor = SystemColors.Control;
			this.vLabelCodeFournisseur.ForeColor = SystemColors.WindowText;
			this.vLabelCodeFournisseur.Location = new System.Drawing.Point(8, 46);
			this.vLabelCodeFournisseur.Name = "vLabelCodeFournisseur";
			this.vLabelCodeFournisseur.Size = new System.Drawing.Size(125, 21);
			this.vLabelCodeFournisseur.TabIndex = 2;
			this.vLabelCodeFournisseur.Text = "&Fournisseur";
			this.vLabelCodeFournisseur.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vLabelDateCde.BackColor = SystemColors.Control;
			this.vLabelDateCde.ForeColor = SystemColors.WindowText;
			this.vLabelDateCde.Location = new System.Drawing.Point(8, 73);
			this.vLabelDateCde.Name = "vLabelDateCde";
			this.vLabelDateCde.Size = new System.Drawing.Size(125, 21);
			this.vLabelDateCde.TabIndex = 4;
			this.vLabelDateCde.Text = "&Date de la commande";
			this.vLabelDateCde.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.avRechFileFournisseur.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.avRechFileFournisseur.BackColor = SystemColors.Control;
			this.avRechFileFournisseur.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileFournisseur.IgnoreRef = "";
			this.avRechFileFournisseur.Location = new System.Drawing.Point(139, 46);
			this.avRechFileFournisseur.MaxLength = 32767;
			this.avRechFileFournisseur.Name = "avRechFileFournisseur";
			this.avRechFileFournisseur.Size = new System.Drawing.Size(186, 23);
			this.avRechFileFournisseur.TabIndex = 3;
			this.avRechFileFournisseur.TableToUse = AvRechFile.table.fournis;
			this.vNumericUpDownCoeffPA.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vNumericUpDownCoeffPA.BackColor = SystemColors.Window;
			this.vNumericUpDownCoeffPA.Champs = "coef_pa";
			this.vNumericUpDownCoeffPA.FileSchema = this.TableSchema;
			this.vNumericUpDownCoeffPA.ForeColor = SystemColors.WindowText;
			this.vNumericUpDownCoeffPA.Location = new System.Drawing.Point(137, 100);
			this.vNumericUpDownCoeffPA.Name = "vNumericUpDownCoeffPA";
			this.vNumericUpDownCoeffPA.Size = new System.Drawing.Size(72, 20);
			this.vNumericUpDownCoeffPA.TabIndex = 3;
			this.vNumericUpDownCoeffPA.Value = new decimal(new int[4]
            {
                1,
                0,
                0,
                0
            });
			this.vLabelCoeffPA.BackColor = SystemColors.Control;
			this.vLabelCoeffPA.ForeColor = SystemColors.WindowText;
			this.vLabelCoeffPA.Location = new System.Drawing.Point(6, 99);
			this.vLabelCoeffPA.Name = "vLabelCoeffPA";
			this.vLabelCoeffPA.Size = new System.Drawing.Size(125, 21);
			this.vLabelCoeffPA.TabIndex = 2;
			this.vLabelCoeffPA.Text = "&Coefficient sur PA HT";
			this.vLabelCoeffPA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vGroupBoxMonnaies.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vGroupBoxMonnaies.BackColor = SystemColors.Control;
			this.vGroupBoxMonnaies.Controls.Add(this.vCal);
			this.vGroupBoxMonnaies.Controls.Add(this.vSeparator1);
			this.vGroupBoxMonnaies.Controls.Add(this.vCheckBoxSecMonnaie);
			this.vGroupBoxMonnaies.Controls.Add(this.vNumericUpDownCoeffPA);
			this.vGroupBoxMonnaies.Controls.Add(this.avRechFileMonnaieSecond);
			this.vGroupBoxMonnaies.Controls.Add(this.vLabelCoeffPA);
			this.vGroupBoxMonnaies.Location = new System.Drawing.Point(337, 0);
			this.vGroupBoxMonnaies.Name = "vGroupBoxMonnaies";
			this.vGroupBoxMonnaies.Size = new System.Drawing.Size(237, 126);
			this.vGroupBoxMonnaies.TabIndex = 4;
			this.vGroupBoxMonnaies.TabStop = false;
			this.vGroupBoxMonnaies.Text = "Monnaie";
			this.vCal.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.vCal.IconSize = 32;
			this.vCal.ImageFromIconPack = "paramCalc16";
			this.vCal.Location = new System.Drawing.Point(210, 100);
			this.vCal.MultiLineLabel = true;
			this.vCal.Name = "vCal";
			this.vCal.Size = new System.Drawing.Size(21, 21);
			this.vCal.TabIndex = 10;
			this.vToolTip.SetToolTip(this.vCal, "Calcule les coefficients sur prix d'achat en fonction de certains paramètres");
			this.vCal.UseVisualStyleBackColor = true;
			this.vCal.Click += new System.EventHandler(this.vCal_Click);
			this.vSeparator1.BackColor = SystemColors.Control;
			this.vSeparator1.ColorEnd = SystemColors.Control;
			this.vSeparator1.ColorStart = SystemColors.Control;
			this.vSeparator1.InverseColor = true;
			this.vSeparator1.Location = new System.Drawing.Point(6, 83);
			this.vSeparator1.Name = "vSeparator1";
			this.vSeparator1.Size = new System.Drawing.Size(225, 10);
			this.vSeparator1.TabIndex = 9;
			this.vSeparator1.TabStop = false;
			this.vCheckBoxSecMonnaie.AutoSize = true;
			this.vCheckBoxSecMonnaie.BackColor = SystemColors.Control;
			this.vCheckBoxSecMonnaie.ImageFromIconPack = null;
			this.vCheckBoxSecMonnaie.Location = new System.Drawing.Point(9, 25);
			this.vCheckBoxSecMonnaie.Name = "vCheckBoxSecMonnaie";
			this.vCheckBoxSecMonnaie.Size = new System.Drawing.Size(176, 17);
			this.vCheckBoxSecMonnaie.TabIndex = 0;
			this.vCheckBoxSecMonnaie.Text = "&Utiliser une monnaie secondaire";
			this.vCheckBoxSecMonnaie.UseVisualStyleBackColor = true;
			this.vCheckBoxSecMonnaie.CheckedChanged += new System.EventHandler(this.vCheckBoxSecMonnaie_CheckedChanged);
			this.avRechFileMonnaieSecond.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.avRechFileMonnaieSecond.BackColor = SystemColors.Control;
			this.avRechFileMonnaieSecond.Enabled = false;
			this.avRechFileMonnaieSecond.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileMonnaieSecond.IgnoreRef = "";
			this.avRechFileMonnaieSecond.Location = new System.Drawing.Point(48, 53);
			this.avRechFileMonnaieSecond.MaxLength = 32767;
			this.avRechFileMonnaieSecond.Name = "avRechFileMonnaieSecond";
			this.avRechFileMonnaieSecond.Size = new System.Drawing.Size(183, 23);
			this.avRechFileMonnaieSecond.TabIndex = 1;
			this.avRechFileMonnaieSecond.TableToUse = AvRechFile.table.monnaie;
			this.vCheckBox2.AutoSize = true;
			this.vCheckBox2.BackColor = SystemColors.Control;
			this.vCheckBox2.ImageFromIconPack = null;
			this.vCheckBox2.Location = new System.Drawing.Point(337, 132);
			this.vCheckBox2.Name = "vCheckBox2";
			this.vCheckBox2.Size = new System.Drawing.Size(154, 17);
			this.vCheckBox2.TabIndex = 12;
			this.vCheckBox2.Text = "Saisir le PA en plus du PCF";
            this.vToolTip.SetToolTip(this.vCheckBox2, "Permet de saisir le prix d'achat en plus du prix catalogue fournisseur");
            this.vCheckBox2.UseVisualStyleBackColor = true;
			this.vCheckBox2.CheckedChanged += new System.EventHandler(this.vCheckBox2_CheckedChanged);
			this.vCheckBox1.AutoSize = true;
			this.vCheckBox1.BackColor = SystemColors.Control;
			this.vCheckBox1.ImageFromIconPack = null;
			this.vCheckBox1.Location = new System.Drawing.Point(337, 155);
			this.vCheckBox1.Name = "vCheckBox1";
			this.vCheckBox1.Size = new System.Drawing.Size(190, 17);
			this.vCheckBox1.TabIndex = 11;
			this.vCheckBox1.Text = "Calcule le PV sur le coefficient brut";
			this.vToolTip.SetToolTip(this.vCheckBox1, "Force le calcul du prix de vente sur le coefficient brut au lieu du coefficient net");
			this.vCheckBox1.UseVisualStyleBackColor = true;
			this.cartoucheBon1.BackColor = SystemColors.Control;
			this.cartoucheBon1.Location = new System.Drawing.Point(0, 0);
			this.cartoucheBon1.Name = "cartoucheBon1";
			this.cartoucheBon1.Size = new System.Drawing.Size(331, 47);
			this.cartoucheBon1.TabIndex = 0;
			this.avMultiMag1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.avMultiMag1.BackColor = SystemColors.Control;
			this.avMultiMag1.LiaisonFiltre = null;
			this.avMultiMag1.Location = new System.Drawing.Point(0, 296);
			this.avMultiMag1.Name = "avMultiMag1";
			this.avMultiMag1.Size = new System.Drawing.Size(574, 304);
			this.avMultiMag1.TabIndex = 3;
			this.avMultiMag1.BrowseGenerated += new System.EventHandler(this.avMultiMag1_BrowseGenerated);
			this.vTextBox1.AcceptsReturn = true;
			this.vTextBox1.AcceptsTab = true;
			this.vTextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.vTextBox1.ForceColor = false;
			this.vTextBox1.Location = new System.Drawing.Point(0, 188);
			this.vTextBox1.Multiline = true;
			this.vTextBox1.Name = "vTextBox1";
			this.vTextBox1.ScrollBars = ScrollBars.Both;
			this.vTextBox1.Size = new System.Drawing.Size(574, 102);
			this.vTextBox1.SupportTransparency = false;
			this.vTextBox1.TabIndex = 5;
			this.vTextBox1.TextInterieur = "";
			this.vTextBox1.WordWrap = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			base.Controls.Add(this.vTextBox1);
			base.Controls.Add(this.vCheckBox2);
			base.Controls.Add(this.avMultiMag1);
			base.Controls.Add(this.vCheckBox1);
			base.Controls.Add(this.cartoucheBon1);
			base.Controls.Add(this.vGroupBoxMonnaies);
			base.Controls.Add(this.vGroupBoxTypeCde);
			this.MaximumSize = new System.Drawing.Size(574, 10000);
			this.MinimumSize = new System.Drawing.Size(574, 522);
			base.Name = "EnteteCommande";
			base.Size = new System.Drawing.Size(574, 600);
			base.AvantSauvegardXml += new System.EventHandler(this.EnteteCommande_AvantSauvegardXml);
			base.ApresLectureXml += new System.EventHandler(this.EnteteCommande_ApresLectureXml);
			this.vGroupBoxTypeCde.ResumeLayout(false);
			this.vGroupBoxTypeCde.PerformLayout();
			this.vGroupBoxMonnaies.ResumeLayout(false);
			this.vGroupBoxMonnaies.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
