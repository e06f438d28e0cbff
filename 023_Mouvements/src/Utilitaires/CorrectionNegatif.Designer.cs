namespace Mouvements.Utilitaires
{
    partial class CorrectionNegatif
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vLabel1 = new VegaControl.VLabel();
            this.SuspendLayout();
            // 
            // vAnnuler
            // 
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vAnnuler.Location = new System.Drawing.Point(313, 88);
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vOk.Location = new System.Drawing.Point(232, 88);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(12, 9);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(376, 53);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Voulez-vous contrôler et corriger les quantités négatives de votre stock?";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // CorrectionNegatif
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(400, 123);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnuler);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CorrectionNegatif";
            this.Text = "Correction des quantités négatives ";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.VLabel vLabel1;
    }
}
