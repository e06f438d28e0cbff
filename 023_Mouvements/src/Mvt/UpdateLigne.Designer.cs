using System.ComponentModel;
using System.Drawing;
using AvForm;
using VegaControl;
using VegaControl.Block;

namespace Mouvements.Mvt
{
	partial class UpdateLigne
	{
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		/// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur de composants

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			vChoixSolde = new VegaControl.Block.VChoixBouton();
			browseTransfertCde1 = new Mouvements.Mvt.BrowseTransfertCde();
			panel1 = new global::System.Windows.Forms.Panel();
			avDateRef = new global::AvForm.AvDate();
			vModeleSuivie = new VegaControl.AvComboBoxEnum();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// vChoixSolde
			// 
			vChoixSolde.Dock = global::System.Windows.Forms.DockStyle.Top;
			vChoixSolde.Font = new global::System.Drawing.Font("Arial Black", 8.25F);
			vChoixSolde.IconSize = 32;
			vChoixSolde.ImageFromIconPack = null;
			vChoixSolde.Location = new global::System.Drawing.Point(0, 34);
			vChoixSolde.MultiLineLabel = true;
			vChoixSolde.Name = "vChoixSolde";
			vChoixSolde.Size = new global::System.Drawing.Size(685, 38);
			vChoixSolde.TabIndex = 1;
			vChoixSolde.Text = "Saisie modèle par modèle (F3)";
			vChoixSolde.TitreInfo = "Saisie modèle par modèle (F3)";
			vChoixSolde.UseVisualStyleBackColor = true;
			// 
			// browseTransfertCde1
			// 
			browseTransfertCde1.ActiveLecture = false;
			browseTransfertCde1.ActiveSelection = false;
			browseTransfertCde1.BackColor_ligne1 = global::System.Drawing.Color.FromArgb(220, 232, 255);
			browseTransfertCde1.BackColor_ligne2 = global::System.Drawing.SystemColors.Window;
			browseTransfertCde1.BClone = null;
			browseTransfertCde1.BCreer = null;
			browseTransfertCde1.BModifier = null;
			browseTransfertCde1.BSelect = null;
			browseTransfertCde1.BSupprimer = null;
			browseTransfertCde1.ColorDisable = global::System.Drawing.SystemColors.GrayText;
			browseTransfertCde1.ColorFondTotal = global::System.Drawing.SystemColors.Window;
			browseTransfertCde1.ColorGrille = global::System.Drawing.Color.LightGray;
			browseTransfertCde1.ColorPreSelectFond = global::System.Drawing.Color.FromArgb(233, 242, 250);
			browseTransfertCde1.ColorSelectContour = global::System.Drawing.SystemColors.Highlight;
			browseTransfertCde1.ColorSelectFond = global::System.Drawing.Color.FromArgb(189, 219, 248);
			browseTransfertCde1.ColorTotal = global::System.Drawing.SystemColors.WindowText;
			browseTransfertCde1.ColumnMove = false;
			browseTransfertCde1.Dock = global::System.Windows.Forms.DockStyle.Fill;
			browseTransfertCde1.FenetrePop = false;
			browseTransfertCde1.ForeColor_ligne1 = global::System.Drawing.SystemColors.WindowText;
			browseTransfertCde1.ForeColor_ligne2 = global::System.Drawing.SystemColors.WindowText;
			browseTransfertCde1.HeaderCliquable = false;
			browseTransfertCde1.Location = new global::System.Drawing.Point(0, 72);
			browseTransfertCde1.Metro = false;
			browseTransfertCde1.Name = "browseTransfertCde1";
			browseTransfertCde1.SaisieBox = true;
			browseTransfertCde1.SelectNiveauTree = 0;
			browseTransfertCde1.Size = new global::System.Drawing.Size(685, 514);
			browseTransfertCde1.SystemeMetrique = global::RepCommon.SystemeMetrique.Metric;
			browseTransfertCde1.TabIndex = 2;
			browseTransfertCde1.Taille = 1;
			browseTransfertCde1.TailleConvert = 1;
			browseTransfertCde1.TailleHeader = 20;
			browseTransfertCde1.Tailleligne = 18;
			browseTransfertCde1.TailleSupHeader = 20;
			browseTransfertCde1.Text = "browseTransfertCde1";
			browseTransfertCde1.TreeColumn = null;
			browseTransfertCde1.TypeFormSaisie = "";
			// 
			// panel1
			// 
			panel1.Controls.Add(avDateRef);
			panel1.Controls.Add(vModeleSuivie);
			panel1.Dock = global::System.Windows.Forms.DockStyle.Top;
			panel1.Location = new global::System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new global::System.Drawing.Size(685, 34);
			panel1.TabIndex = 3;
			panel1.Visible = false;
			// 
			// avDateRef
			// 
			avDateRef.BackColor = global::System.Drawing.SystemColors.Control;
			avDateRef.DateMin = null;
			avDateRef.Enabled = false;
			avDateRef.Location = new global::System.Drawing.Point(157, 6);
			avDateRef.Name = "avDateRef";
			avDateRef.Size = new global::System.Drawing.Size(101, 21);
			avDateRef.TabIndex = 12;
			avDateRef.DataChanged += new global::System.EventHandler(avDateRef_DataChanged);
			// 
			// vModeleSuivie
			// 
			vModeleSuivie.BackColor_ligne1 = global::System.Drawing.Color.FromArgb(220, 232, 255);
			vModeleSuivie.BackColor_ligne2 = global::System.Drawing.SystemColors.Window;
			vModeleSuivie.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawFixed;
			vModeleSuivie.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
			vModeleSuivie.DropDownWidth = 222;
			vModeleSuivie.Enumeration = "";
			vModeleSuivie.ForeColor_ligne1 = global::System.Drawing.SystemColors.WindowText;
			vModeleSuivie.ForeColor_ligne2 = global::System.Drawing.SystemColors.WindowText;
			vModeleSuivie.FormattingEnabled = true;
			vModeleSuivie.Location = new global::System.Drawing.Point(3, 6);
			vModeleSuivie.Name = "vModeleSuivie";
			vModeleSuivie.Size = new global::System.Drawing.Size(148, 21);
			vModeleSuivie.TabIndex = 11;
			vModeleSuivie.SelectedIndexChanged += new global::System.EventHandler(vModeleSuivie_SelectedIndexChanged);
			// 
			// UpdateLigne
			// 
			AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(browseTransfertCde1);
			Controls.Add(vChoixSolde);
			Controls.Add(panel1);
			Name = "UpdateLigne";
			Size = new global::System.Drawing.Size(685, 586);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
		private VChoixBouton vChoixSolde;

		private BrowseTransfertCde browseTransfertCde1;

		private global::System.Windows.Forms.Panel panel1;
		private global::AvForm.AvDate avDateRef;
		public AvComboBoxEnum vModeleSuivie;
	}
}
