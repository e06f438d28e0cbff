namespace BaseSetup
{
	public partial class ParamRFSRayonModif: TemplateRecord.RecordMetier
	{
		VegaControl.VGroupBox vGroupMain;
		VegaControl.VLabel vLabelRayon;
		LienSGBDM.UIs.SchemaTextBox vTextBoxRayon;
		VegaControl.VLabel vLabelCodeR;
		LienSGBDM.UIs.SchemaTextBox vTextBoxCodeR;
		AvForm.FormFlottante.ConteneurTabForm vContainer;
		VegaControl.VTabPage tabPage1;
		private System.ComponentModel.IContainer components;
		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du Concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vGroupMain = new VegaControl.VGroupBox();
			this.vLabelCodeR = new VegaControl.VLabel();
			this.vTextBoxCodeR = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabelRayon = new VegaControl.VLabel();
			this.vTextBoxRayon = new LienSGBDM.UIs.SchemaTextBox();
			this.vContainer = new AvForm.FormFlottante.ConteneurTabForm();
			this.tabPage1 = new VegaControl.VTabPage();
			this.schemaTextBoxCodeDouane = new LienSGBDM.UIs.SchemaTextBox();
			this.vLabel1 = new VegaControl.VLabel();
			this.vGroupMain.SuspendLayout();
			this.vContainer.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vGroupMain
			// 
			this.vGroupMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vGroupMain.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupMain.Controls.Add(this.schemaTextBoxCodeDouane);
			this.vGroupMain.Controls.Add(this.vLabel1);
			this.vGroupMain.Controls.Add(this.vLabelCodeR);
			this.vGroupMain.Controls.Add(this.vTextBoxCodeR);
			this.vGroupMain.Controls.Add(this.vLabelRayon);
			this.vGroupMain.Controls.Add(this.vTextBoxRayon);
			this.vGroupMain.Location = new System.Drawing.Point(3, 3);
			this.vGroupMain.Name = "vGroupMain";
			this.vGroupMain.Size = new System.Drawing.Size(213, 112);
			this.vGroupMain.TabIndex = 0;
			this.vGroupMain.TabStop = false;
			this.vGroupMain.Text = "Rayon";
			// 
			// vLabelCodeR
			// 
			this.vLabelCodeR.AutoSize = true;
			this.vLabelCodeR.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelCodeR.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelCodeR.Location = new System.Drawing.Point(4, 22);
			this.vLabelCodeR.Name = "vLabelCodeR";
			this.vLabelCodeR.Size = new System.Drawing.Size(61, 13);
			this.vLabelCodeR.TabIndex = 0;
			this.vLabelCodeR.Text = "&Code rayon";
			// 
			// vTextBoxCodeR
			// 
			this.vTextBoxCodeR.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Majuscule;
			this.vTextBoxCodeR.Champs = "code_rayon";
			this.vTextBoxCodeR.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.vTextBoxCodeR.FileSchema = this.TableSchema;
			this.vTextBoxCodeR.ForceColor = false;
			this.vTextBoxCodeR.Location = new System.Drawing.Point(7, 39);
			this.vTextBoxCodeR.Name = "vTextBoxCodeR";
			this.vTextBoxCodeR.Size = new System.Drawing.Size(72, 20);
			this.vTextBoxCodeR.SupportTransparency = false;
			this.vTextBoxCodeR.TabIndex = 1;
			this.vTextBoxCodeR.TextInterieur = "";
			this.vTextBoxCodeR.TextChanged += new System.EventHandler(this.vTextBoxCodeR_TextChanged);
			// 
			// vLabelRayon
			// 
			this.vLabelRayon.AutoSize = true;
			this.vLabelRayon.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelRayon.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelRayon.Location = new System.Drawing.Point(82, 22);
			this.vLabelRayon.Name = "vLabelRayon";
			this.vLabelRayon.Size = new System.Drawing.Size(38, 13);
			this.vLabelRayon.TabIndex = 2;
			this.vLabelRayon.Text = "&Rayon";
			// 
			// vTextBoxRayon
			// 
			this.vTextBoxRayon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxRayon.Champs = "libelle";
			this.vTextBoxRayon.FileSchema = this.TableSchema;
			this.vTextBoxRayon.ForceColor = false;
			this.vTextBoxRayon.Location = new System.Drawing.Point(85, 39);
			this.vTextBoxRayon.Name = "vTextBoxRayon";
			this.vTextBoxRayon.Size = new System.Drawing.Size(120, 20);
			this.vTextBoxRayon.SupportTransparency = false;
			this.vTextBoxRayon.TabIndex = 3;
			this.vTextBoxRayon.TextInterieur = "";
			this.vTextBoxRayon.TextChanged += new System.EventHandler(this.vTextBoxRayon_TextChanged);
			// 
			// vContainer
			// 
			this.vContainer.Controls.Add(this.tabPage1);
			this.vContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vContainer.Location = new System.Drawing.Point(0, 0);
			this.vContainer.MinimumSize = new System.Drawing.Size(230, 103);
			this.vContainer.Name = "vContainer";
			this.vContainer.SelectedIndex = 0;
			this.vContainer.Size = new System.Drawing.Size(230, 148);
			this.vContainer.TabIndex = 4;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.vGroupMain);
			this.tabPage1.Location = new System.Drawing.Point(4, 23);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(222, 121);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Informations générales";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// schemaTextBoxCodeDouane
			// 
			this.schemaTextBoxCodeDouane.Affichage = LienSGBDM.UIs.SchemaTextBox.TAffichage.Majuscule;
			this.schemaTextBoxCodeDouane.Champs = "hscode";
			this.schemaTextBoxCodeDouane.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.schemaTextBoxCodeDouane.FileSchema = this.TableSchema;
			this.schemaTextBoxCodeDouane.ForceColor = false;
			this.schemaTextBoxCodeDouane.Location = new System.Drawing.Point(110, 86);
			this.schemaTextBoxCodeDouane.Name = "schemaTextBoxCodeDouane";
			this.schemaTextBoxCodeDouane.Size = new System.Drawing.Size(95, 20);
			this.schemaTextBoxCodeDouane.SupportTransparency = false;
			this.schemaTextBoxCodeDouane.TabIndex = 17;
			this.schemaTextBoxCodeDouane.TextInterieur = "";
			this.schemaTextBoxCodeDouane.TextChanged += new System.EventHandler(this.schemaTextBoxCodeDouane_TextChanged);
			// 
			// vLabel1
			// 
			this.vLabel1.AutoSize = true;
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(6, 69);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(171, 13);
			this.vLabel1.TabIndex = 16;
			this.vLabel1.Text = "&Code douane (HSCode) par défaut";
			// 
			// ParamRFSRayonModif
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.vContainer);
			this.Name = "ParamRFSRayonModif";
			this.ParentResizable = true;
			this.Size = new System.Drawing.Size(230, 148);
			this.vGroupMain.ResumeLayout(false);
			this.vGroupMain.PerformLayout();
			this.vContainer.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		LienSGBDM.UIs.SchemaTextBox schemaTextBoxCodeDouane;
		VegaControl.VLabel vLabel1;
	}
}
