using VegaControl;

namespace Mouvements
{
	partial class ChangementCoef
	{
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

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vOk = new VegaControl.Templates.VButtonTemplate();
			this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.vCal = new VegaControl.VButton();
			this.vCoefPa = new LienSGBDM.UIs.SchemaNumericUpDown();
			this.vMVTEnt = new LienSGBDM.UIs.FileSchema(this.components);
			this.vCheckCoef = new VegaControl.VLabel();
			this.vLabel1 = new VegaControl.VLabel();
			this.SuspendLayout();
			// 
			// vToolTip
			// 
			this.vToolTip.AutoPopDelay = 4800;
			// 
			// vOk
			// 
			this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Validate;
			this.vOk.Location = new System.Drawing.Point(221, 173);
			this.vOk.Name = "vOk";
			this.vOk.TabIndex = 11;
			this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
			this.vOk.UseVisualStyleBackColor = true;
			this.vOk.Click += new System.EventHandler(this.vOk_Click);
			// 
			// vAnnuler
			// 
			this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
			this.vAnnuler.Location = new System.Drawing.Point(302, 173);
			this.vAnnuler.Name = "vAnnuler";
			this.vAnnuler.TabIndex = 12;
			this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
			this.vAnnuler.UseVisualStyleBackColor = true;
			this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
			// 
			// vCal
			// 
			this.vCal.IconSize = 32;
			this.vCal.ImageFromIconPack = "paramCalc16";
			this.vCal.Location = new System.Drawing.Point(356, 120);
			this.vCal.MultiLineLabel = true;
			this.vCal.Name = "vCal";
			this.vCal.Size = new System.Drawing.Size(21, 21);
			this.vCal.TabIndex = 10;
			this.vToolTip.SetToolTip(this.vCal, "");
			this.vCal.UseVisualStyleBackColor = true;
			this.vCal.Click += new System.EventHandler(this.vCal_Click);
			// 
			// vCoefPa
			// 
			this.vCoefPa.BackColor = System.Drawing.SystemColors.Window;
			this.vCoefPa.Champs = "coef_pa";
			this.vCoefPa.FileSchema = this.vMVTEnt;
			this.vCoefPa.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vCoefPa.Location = new System.Drawing.Point(221, 120);
			this.vCoefPa.Name = "vCoefPa";
			this.vCoefPa.Size = new System.Drawing.Size(129, 21);
			this.vCoefPa.TabIndex = 9;
			this.vToolTip.SetToolTip(this.vCoefPa, "");
			this.vCoefPa.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// vMVTEnt
			// 
			this.vMVTEnt.Table = "mvtent";
			// 
			// vCheckCoef
			// 
			this.vCheckCoef.Libelle = "Coefficient \r\n";
			this.vCheckCoef.Location = new System.Drawing.Point(15, 121);
			this.vCheckCoef.Name = "vCheckCoef";
			this.vCheckCoef.Size = new System.Drawing.Size(200, 21);
			this.vCheckCoef.TabIndex = 8;
			this.vCheckCoef.Text = "Coefficient \r\n";
			this.vCheckCoef.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vCheckCoef, "");
			// 
			// vLabel1
			// 
			this.vLabel1.ColorFix = true;
			this.vLabel1.ForeColor = System.Drawing.Color.OrangeRed;
			this.vLabel1.Location = new System.Drawing.Point(15, 16);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(362, 71);
			this.vLabel1.TabIndex = 13;
			this.vLabel1.Text = "L\'utilisation de cette fonction demande l\'activation du PA-Temporel(tâche automatis" +
    "ée \'Recalcul pamp temporel\').\r\nCette fonctionnalité ne fonctionne que pour les tr" +
    "ansferts";
			this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// ChangementCoef
			// 
			this.AcceptButton = this.vOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.vAnnuler;
			this.ClientSize = new System.Drawing.Size(389, 208);
			this.Controls.Add(this.vLabel1);
			this.Controls.Add(this.vCheckCoef);
			this.Controls.Add(this.vCal);
			this.Controls.Add(this.vCoefPa);
			this.Controls.Add(this.vAnnuler);
			this.Controls.Add(this.vOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangementCoef";
			this.Text = "Coefficient de taxe d\'entrée sur le territoire";
			this.vToolTip.SetToolTip(this, "");
			this.ResumeLayout(false);

		}
		#endregion

		private VegaControl.Templates.VButtonTemplate vOk;
		private VegaControl.Templates.VButtonTemplate vAnnuler;
		private VegaControl.VLabel vCheckCoef;
		private LienSGBDM.UIs.FileSchema vMVTEnt;
        private LienSGBDM.UIs.SchemaNumericUpDown vCoefPa;
        private VButton vCal;
        private VLabel vLabel1;
    }
}
