/*
 * Dialog for choosing which parts of a movement voucher to change: collection, store, linked
 * store, voucher type, price coefficient and a price flag. The caller calls SetOption with the
 * movement type and current numbers, shows the form, then reads the public properties, which
 * return 0 (or -1 for Coef) when the matching box is unchecked. Each check box enables its own
 * picker, and vCheckCoef_CheckedChanged re-derives which coefficient controls are usable whenever
 * the type box, the type combo or the coefficient box changes. The coefficient is saved to and
 * reloaded from the user's "Coef PA" setting.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanveTo;
using AvForm;
using AvTextBox;
using LienSGBDM.UIs;
using LoadResources;
using Mouvements.Utilitaires;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements
{
	internal class ChangementDeX : VForm
	{
		private MetierMvt.TypeRealMvt _TypeRealMvt;

		private long _No_Magasin;

		private bool _Clone;

		/// <summary>
		/// Entries returned by the CalCulCoef calculator on OK, handed back to it on the next
		/// opening so it starts from the last input; null until the first OK.
		/// </summary>
		private decimal[] _Values;

		private int _TagValeurs;

		private IContainer components;

		private VButtonTemplate vOk;

		private VButtonTemplate vAnnuler;

		private AvRechFile avCollection;

		private VCheckBox vCheckCollection;

		private VCheckBox vCheckMag;

		private VCheckBox vCheckmagLien;

		private AvRechFile avMag;

		private AvRechFile avMagLie;

		private VCheckBox vCheckTypeBon;

		private AvComboBoxEnum avComboBoxEnumTypeBon;

		private VButton vCal;

		private SchemaNumericUpDown vCoefPa;

		private VCheckBox vCheckCoef;

		private FileSchema vMVTEnt;

		private VCheckBox vPrix;

		/// <summary>
		/// Returns the chosen catalog number only while the collection box is checked, otherwise 0.
		/// </summary>
		public long No_Collection
		{
			get
			{
				if (vCheckCollection.Checked)
				{
					return avCollection.ChoixNo;
				}
				return 0L;
			}
		}

		public string Collection => avCollection.Text;

		public bool IsCollection => vCheckCollection.Checked;

		public bool IsMagasin => vCheckMag.Checked;

		public bool IsPrix => vPrix.Checked;

		public bool IsMagasinLien => vCheckmagLien.Checked;

		public bool IsTypeBon => vCheckTypeBon.Checked;

		public long No_Magasin
		{
			get
			{
				if (vCheckMag.Checked)
				{
					return avMag.ChoixNo;
				}
				return 0L;
			}
		}

		public long No_MagasinLien
		{
			get
			{
				if (vCheckmagLien.Checked)
				{
					return avMagLie.ChoixNo;
				}
				return 0L;
			}
		}

		public decimal Coef
		{
			get
			{
				// The spin value is returned only when the coefficient box is checked and either
				// the movement is Sortie or Reception, or the type box is checked and the selected
				// type has bit 0x1000 set or equals 12591104; every other case yields -1.
				if (vCheckCoef.Checked && (_TypeRealMvt == MetierMvt.TypeRealMvt.Sortie || _TypeRealMvt == MetierMvt.TypeRealMvt.Reception || (vCheckTypeBon.Checked && (((int)(MetierMvt.TypeUniversalMvt)avComboBoxEnumTypeBon.SelectedItem & 0x1000) == 4096 || (int)(MetierMvt.TypeUniversalMvt)avComboBoxEnumTypeBon.SelectedItem == 12591104))))
				{
					return vCoefPa.Value;
				}
				return -1m;
			}
		}

		public MetierMvt.TypeUniversalMvt TypeUniversalMvt
		{
			get
			{
				if (vCheckTypeBon.Checked)
				{
					return (MetierMvt.TypeUniversalMvt)avComboBoxEnumTypeBon.SelectedItem;
				}
				return (MetierMvt.TypeUniversalMvt)0;
			}
		}

		/// <summary>
		/// Must run before the form is shown: the movement type and store kept here are reused by
		/// vCheckCoef_CheckedChanged, and the type combo is narrowed to the default types of that
		/// movement.
		/// </summary>
		public void SetOption(MetierMvt.TypeRealMvt TypeRealMvt, long No_Collection, long No_Magasin, long No_MagasinLien = 0L)
		{
			_TypeRealMvt = TypeRealMvt;
			_No_Magasin = No_Magasin;
			avCollection.ChoixNo = No_Collection;
			vPrix.Enabled = true;
			switch (TypeRealMvt)
			{
			case MetierMvt.TypeRealMvt.Reception:
			case MetierMvt.TypeRealMvt.Annulation:
			case MetierMvt.TypeRealMvt.Trans_sortie:
			case MetierMvt.TypeRealMvt.Inventaire:
			case MetierMvt.TypeRealMvt.Sortie:
				avMag.ChoixNo = No_Magasin;
				vCheckmagLien.Enabled = false;
				vCheckMag.Text = LoadPack.Translate("Magasin");
				vCheckTypeBon.Enabled = false;
				vCheckCoef.Enabled = true;
				// Within this group, the price box stays usable only for Reception and Sortie.
				vPrix.Enabled = (TypeRealMvt == MetierMvt.TypeRealMvt.Reception || TypeRealMvt == MetierMvt.TypeRealMvt.Sortie);
				break;
			case MetierMvt.TypeRealMvt.Transfert:
			case MetierMvt.TypeRealMvt.TransEmission:
			case MetierMvt.TypeRealMvt.TransReception:
			case MetierMvt.TypeRealMvt.CommandeDuProcess:
				// Transfer-like movements swap the two numbers: the first picker gets the linked
				// store and the second gets the main store.
				avMag.ChoixNo = No_MagasinLien;
				avMagLie.ChoixNo = No_Magasin;
				break;
			case MetierMvt.TypeRealMvt.Contre_marque:
			case MetierMvt.TypeRealMvt.Reproduction:
				avMag.ChoixNo = No_Magasin;
				avMagLie.ChoixNo = No_MagasinLien;
				break;
			case MetierMvt.TypeRealMvt.Bon_Ind:
			case MetierMvt.TypeRealMvt.Bon_Ind_Ret:
			case MetierMvt.TypeRealMvt.Bon_Ind_AR:
				avMag.ChoixNo = No_Magasin;
				vCheckmagLien.Enabled = false;
				vCheckMag.Text = LoadPack.Translate("Magasin");
				break;
			}
			avComboBoxEnumTypeBon.Filter((IEnumerable)MetierMvt.GetTypeDefaut(TypeRealMvt));
		}

		public ChangementDeX(bool Clone = false)
		{
			InitializeComponent();
			base.DialogResult = DialogResult.Cancel;
			_Clone = Clone;
			// Starting coefficient of 1; UpdateIU may replace it with the saved value.
			vCoefPa.Value = 1m;
			if (Clone)
			{
				Text = LoadPack.Translate("Clonage de bon");
			}
			base.DialogResult = DialogResult.Cancel;
		}

		private void vAnnuler_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void vOk_Click(object sender, EventArgs e)
		{
			bool result = true;
			// Every check runs even after an earlier failure, so result gathers all of them before
			// deciding.
			if (!avCollection.CheckMustExist(true))
			{
				result = false;
			}
			if (vCheckMag.Enabled && !avMag.CheckMustExist(true))
			{
				result = false;
			}
			if (vCheckmagLien.Enabled && !avMagLie.CheckMustExist(true))
			{
				result = false;
			}
			// When both store pickers are active they must hold different stores; otherwise avMag
			// is flagged.
			if (vCheckmagLien.Enabled && vCheckMag.Enabled && avMag.Choix == avMagLie.Choix)
			{
				new VCtrlHotSpot(avMag, 150994962);
				result = false;
			}
			// A plain change needs at least one box checked; a clone may be confirmed with none.
			if (!_Clone && !vCheckmagLien.Checked && !vCheckMag.Checked && !vCheckCollection.Checked && !vCheckTypeBon.Checked && !vPrix.Checked)
			{
				new VCtrlHotSpot(vCheckCollection, 150994945);
				result = false;
			}
			if (result)
			{
				base.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void vCheckCollection_CheckedChanged(object sender, EventArgs e)
		{
			avCollection.Enabled = vCheckCollection.Checked;
		}

		private void vCheckMag_CheckedChanged(object sender, EventArgs e)
		{
			avMag.Enabled = vCheckMag.Checked;
		}

		private void vCheckmagLien_CheckedChanged(object sender, EventArgs e)
		{
			avMagLie.Enabled = vCheckmagLien.Checked;
		}

		private void vCheckTypeBon_CheckedChanged(object sender, EventArgs e)
		{
			avComboBoxEnumTypeBon.Enabled = vCheckTypeBon.Checked;
			vCheckCoef.Enabled = vCheckTypeBon.Checked;
			// Runs the coefficient logic again so its controls follow the type box.
			vCheckCoef_CheckedChanged(sender, e);
		}

		private void vCal_Click(object sender, EventArgs e)
		{
			CalCulCoef calCulCoef = new CalCulCoef();
			// The result is read once the calculator closes and the owner is reactivated; only OK
			// copies the coefficient and its entries.
			calCulCoef.ApresParentReactive += (EventHandler)delegate
			{
				if (calCulCoef.DialogResult == DialogResult.OK)
				{
					vCoefPa.Value = calCulCoef.Coef;
					_Values = calCulCoef.GetValues(ref _TagValeurs);
				}
			};
			calCulCoef.SetValues(_Values);
			calCulCoef.ShowOwned(FindForm());
		}

		private void avComboBoxEnumTypeBon_SelectedIndexChanged(object sender, EventArgs e)
		{
			vCheckCoef_CheckedChanged(sender, e);
		}

		private void vCheckCoef_CheckedChanged(object sender, EventArgs e)
		{
			switch (_TypeRealMvt)
			{
			case MetierMvt.TypeRealMvt.Reception:
			case MetierMvt.TypeRealMvt.Annulation:
			case MetierMvt.TypeRealMvt.Trans_sortie:
			case MetierMvt.TypeRealMvt.Inventaire:
			case MetierMvt.TypeRealMvt.Sortie:
				// Re-applies the store (unless a new one is being chosen) and check-box state of
				// SetOption each time, because vCheckTypeBon_CheckedChanged and the combo selection
				// both route through this handler.
				if (!vCheckMag.Checked) avMag.ChoixNo = _No_Magasin;
				vCheckmagLien.Enabled = false;
				vCheckMag.Text = LoadPack.Translate("Magasin");
				vCheckTypeBon.Enabled = false;
				vCheckCoef.Enabled = true;
				vCoefPa.Enabled = vCheckCoef.Checked;
				vCal.Enabled = vCheckCoef.Checked;
				break;
			case MetierMvt.TypeRealMvt.Contre_marque:
			case MetierMvt.TypeRealMvt.Reproduction:
			case MetierMvt.TypeRealMvt.Transfert:
			case MetierMvt.TypeRealMvt.Bon_Ind:
			case MetierMvt.TypeRealMvt.Bon_Ind_Ret:
				// Here the coefficient is editable only when both boxes are checked and the
				// selected type has bit 0x1000 set.
				vCoefPa.Enabled = (vCheckCoef.Checked && vCheckTypeBon.Checked && ((int)(MetierMvt.TypeUniversalMvt)avComboBoxEnumTypeBon.SelectedItem & 0x1000) == 4096);
				vCal.Enabled = (vCheckCoef.Checked && vCheckTypeBon.Checked && ((int)(MetierMvt.TypeUniversalMvt)avComboBoxEnumTypeBon.SelectedItem & 0x1000) == 4096);
				break;
			case MetierMvt.TypeRealMvt.Bon_Ind_AR:
				// For this movement, both boxes being checked is enough, whatever the selected
				// type.
				vCoefPa.Enabled = (vCheckCoef.Checked && vCheckTypeBon.Checked);
				vCal.Enabled = (vCheckCoef.Checked && vCheckTypeBon.Checked);
				break;
			}
		}

		public override void UpdateIU(UserConfort UserConfort)
		{
			base.UpdateIU(UserConfort);
			// Loads the saved coefficient, defaulting to 1.0 when none is stored.
			vCoefPa.Value = (decimal)base.UserConfort.LoadParam("Coef PA", (object)1.0m);
		}

		private void vCoefPa_DataChanged(object sender, EventArgs e)
		{
			// Skips saving while no UserConfort is set, as when the constructor assigns the
			// starting value.
			if (base.UserConfort != null)
			{
				base.UserConfort.SauvParam("Coef PA", (object)vCoefPa.Value);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout; all pickers, the coefficient field and the calculator button start
		/// disabled and are enabled only by the check handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vOk = new VegaControl.Templates.VButtonTemplate();
			this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.avCollection = new AvTextBox.AvRechFile();
			this.vCheckCollection = new VegaControl.VCheckBox();
			this.vCheckMag = new VegaControl.VCheckBox();
			this.vCheckmagLien = new VegaControl.VCheckBox();
			this.avMag = new AvTextBox.AvRechFile();
			this.avMagLie = new AvTextBox.AvRechFile();
			this.vCheckTypeBon = new VegaControl.VCheckBox();
			this.avComboBoxEnumTypeBon = new VegaControl.AvComboBoxEnum();
			this.vCal = new VegaControl.VButton();
			this.vCoefPa = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vMVTEnt = new LienSGBDM.UIs.FileSchema(this.components);
			this.vCheckCoef = new VegaControl.VCheckBox();
			this.vPrix = new VegaControl.VCheckBox();
			this.SuspendLayout();
			this.vToolTip.AutoPopDelay = 4800;
			this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
			this.vOk.Location = new System.Drawing.Point(221, 173);
			this.vOk.Name = "vOk";
			this.vOk.TabIndex = 11;
			this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
			this.vOk.UseVisualStyleBackColor = true;
			this.vOk.Click += new System.EventHandler(this.vOk_Click);
			this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
			this.vAnnuler.Location = new System.Drawing.Point(302, 173);
			this.vAnnuler.Name = "vAnnuler";
			this.vAnnuler.TabIndex = 12;
			this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
			this.vAnnuler.UseVisualStyleBackColor = true;
			this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
			this.avCollection.BackColor = System.Drawing.SystemColors.Control;
			this.avCollection.Enabled = false;
			this.avCollection.FormSize = new System.Drawing.Size(0, 0);
			this.avCollection.IgnoreRef = "";
			this.avCollection.Location = new System.Drawing.Point(221, 12);
			this.avCollection.MaxLength = 0;
			this.avCollection.Name = "avCollection";
			this.avCollection.Size = new System.Drawing.Size(156, 23);
			this.avCollection.TabIndex = 1;
			this.avCollection.TableToUse = AvTextBox.AvRechFile.table.CATALO;
			this.vToolTip.SetToolTip(this.avCollection, "");
			this.vCheckCollection.ImageFromIconPack = null;
			this.vCheckCollection.Location = new System.Drawing.Point(15, 12);
			this.vCheckCollection.Name = "vCheckCollection";
			this.vCheckCollection.Size = new System.Drawing.Size(200, 21);
			this.vCheckCollection.TabIndex = 0;
			this.vCheckCollection.Text = "&Nouvelle collection du bon";
			this.vToolTip.SetToolTip(this.vCheckCollection, "");
			this.vCheckCollection.UseVisualStyleBackColor = false;
			this.vCheckCollection.CheckedChanged += new System.EventHandler(vCheckCollection_CheckedChanged);
			this.vCheckMag.ImageFromIconPack = null;
			this.vCheckMag.Location = new System.Drawing.Point(15, 39);
			this.vCheckMag.Name = "vCheckMag";
			this.vCheckMag.Size = new System.Drawing.Size(200, 21);
			this.vCheckMag.TabIndex = 2;
			this.vCheckMag.Text = "Magasin émetteur";
			this.vToolTip.SetToolTip(this.vCheckMag, "");
			this.vCheckMag.UseVisualStyleBackColor = false;
			this.vCheckMag.CheckedChanged += new System.EventHandler(vCheckMag_CheckedChanged);
			this.vCheckmagLien.ImageFromIconPack = null;
			this.vCheckmagLien.Location = new System.Drawing.Point(15, 66);
			this.vCheckmagLien.Name = "vCheckmagLien";
			this.vCheckmagLien.Size = new System.Drawing.Size(200, 21);
			this.vCheckmagLien.TabIndex = 4;
			this.vCheckmagLien.Text = "Magasin récepteur";
			this.vToolTip.SetToolTip(this.vCheckmagLien, "");
			this.vCheckmagLien.UseVisualStyleBackColor = false;
			this.vCheckmagLien.CheckedChanged += new System.EventHandler(vCheckmagLien_CheckedChanged);
			this.avMag.BackColor = System.Drawing.SystemColors.Control;
			this.avMag.Enabled = false;
			this.avMag.FormSize = new System.Drawing.Size(0, 0);
			this.avMag.IgnoreRef = "";
			this.avMag.Location = new System.Drawing.Point(221, 39);
			this.avMag.MaxLength = 0;
			this.avMag.Name = "avMag";
			this.avMag.Size = new System.Drawing.Size(156, 23);
			this.avMag.TabIndex = 3;
			this.avMag.TableToUse = AvTextBox.AvRechFile.table.magasin;
			this.vToolTip.SetToolTip(this.avMag, "");
			this.avMagLie.BackColor = System.Drawing.SystemColors.Control;
			this.avMagLie.Enabled = false;
			this.avMagLie.FormSize = new System.Drawing.Size(0, 0);
			this.avMagLie.IgnoreRef = "";
			this.avMagLie.Location = new System.Drawing.Point(221, 66);
			this.avMagLie.MaxLength = 0;
			this.avMagLie.Name = "avMagLie";
			this.avMagLie.Size = new System.Drawing.Size(156, 23);
			this.avMagLie.TabIndex = 5;
			this.avMagLie.TableToUse = AvTextBox.AvRechFile.table.magasin;
			this.vToolTip.SetToolTip(this.avMagLie, "");
			this.vCheckTypeBon.ImageFromIconPack = null;
			this.vCheckTypeBon.Location = new System.Drawing.Point(15, 93);
			this.vCheckTypeBon.Name = "vCheckTypeBon";
			this.vCheckTypeBon.Size = new System.Drawing.Size(200, 21);
			this.vCheckTypeBon.TabIndex = 6;
			this.vCheckTypeBon.Text = "Type de bon";
			this.vToolTip.SetToolTip(this.vCheckTypeBon, "");
			this.vCheckTypeBon.UseVisualStyleBackColor = false;
			this.vCheckTypeBon.CheckedChanged += new System.EventHandler(vCheckTypeBon_CheckedChanged);
			this.avComboBoxEnumTypeBon.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
			this.avComboBoxEnumTypeBon.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.avComboBoxEnumTypeBon.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.avComboBoxEnumTypeBon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.avComboBoxEnumTypeBon.DropDownWidth = 381;
			this.avComboBoxEnumTypeBon.Enabled = false;
			this.avComboBoxEnumTypeBon.Enumeration = "norteRo.Metier.Mouvement.MetierMvt+TypeUniversalMvt, piu-GestionStock";
			this.avComboBoxEnumTypeBon.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumTypeBon.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.avComboBoxEnumTypeBon.FormattingEnabled = true;
			this.avComboBoxEnumTypeBon.Location = new System.Drawing.Point(221, 93);
			this.avComboBoxEnumTypeBon.Name = "avComboBoxEnumTypeBon";
			this.avComboBoxEnumTypeBon.Size = new System.Drawing.Size(156, 21);
			this.avComboBoxEnumTypeBon.SortMode = VegaControl.TypeTriEnum.Descending;
			this.avComboBoxEnumTypeBon.TabIndex = 7;
			this.vToolTip.SetToolTip(this.avComboBoxEnumTypeBon, "");
			this.avComboBoxEnumTypeBon.SelectedIndexChanged += new System.EventHandler(avComboBoxEnumTypeBon_SelectedIndexChanged);
			this.vCal.Enabled = false;
			this.vCal.IconSize = 32;
			this.vCal.ImageFromIconPack = "paramCalc16";
			this.vCal.Location = new System.Drawing.Point(356, 120);
			this.vCal.MultiLineLabel = true;
			this.vCal.Name = "vCal";
			this.vCal.Size = new System.Drawing.Size(21, 21);
			this.vCal.TabIndex = 10;
			this.vToolTip.SetToolTip(this.vCal, "");
			this.vCal.UseVisualStyleBackColor = true;
			this.vCal.Click += new System.EventHandler(vCal_Click);
			this.vCoefPa.BackColor = System.Drawing.SystemColors.Window;
			this.vCoefPa.Champs = "coef_pa";
			this.vCoefPa.Enabled = false;
			this.vCoefPa.FileSchema = this.vMVTEnt;
			this.vCoefPa.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vCoefPa.Location = new System.Drawing.Point(221, 120);
			this.vCoefPa.Name = "vCoefPa";
			this.vCoefPa.Size = new System.Drawing.Size(129, 21);
			this.vCoefPa.TabIndex = 9;
			this.vToolTip.SetToolTip(this.vCoefPa, "");
			this.vCoefPa.DataChanged += new System.EventHandler(vCoefPa_DataChanged);
			this.vMVTEnt.Table = "mvtent";
			this.vCheckCoef.ImageFromIconPack = null;
			this.vCheckCoef.Location = new System.Drawing.Point(15, 121);
			this.vCheckCoef.Name = "vCheckCoef";
			this.vCheckCoef.Size = new System.Drawing.Size(200, 21);
			this.vCheckCoef.TabIndex = 8;
			this.vCheckCoef.Text = "Coefficient ";
			this.vToolTip.SetToolTip(this.vCheckCoef, "");
			this.vCheckCoef.UseVisualStyleBackColor = false;
			this.vCheckCoef.CheckedChanged += new System.EventHandler(vCheckCoef_CheckedChanged);
			this.vPrix.ImageFromIconPack = null;
			this.vPrix.Location = new System.Drawing.Point(15, 148);
			this.vPrix.Name = "vPrix";
			this.vPrix.Size = new System.Drawing.Size(362, 21);
			this.vPrix.TabIndex = 13;
			this.vPrix.Text = "Changement de prix / Laisser en brouillon après traitement";
			this.vToolTip.SetToolTip(this.vPrix, "");
			this.vPrix.UseVisualStyleBackColor = false;
			base.AcceptButton = this.vOk;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this.vAnnuler;
			base.ClientSize = new System.Drawing.Size(389, 208);
			base.Controls.Add(this.vPrix);
			base.Controls.Add(this.vCheckCoef);
			base.Controls.Add(this.vCal);
			base.Controls.Add(this.vCoefPa);
			base.Controls.Add(this.avComboBoxEnumTypeBon);
			base.Controls.Add(this.vCheckTypeBon);
			base.Controls.Add(this.avCollection);
			base.Controls.Add(this.avMagLie);
			base.Controls.Add(this.avMag);
			base.Controls.Add(this.vCheckmagLien);
			base.Controls.Add(this.vCheckMag);
			base.Controls.Add(this.vCheckCollection);
			base.Controls.Add(this.vAnnuler);
			base.Controls.Add(this.vOk);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "ChangementDeX";
			this.Text = "Changement de collection et/ou de magasins";
			this.vToolTip.SetToolTip(this, "");
			this.ResumeLayout(false);
		}
	}
}
