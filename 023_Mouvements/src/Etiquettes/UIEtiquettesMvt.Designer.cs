using CronDesigner.LocalControls;
namespace Mouvements.Etiquettes
{
    partial class UIEtiquettesMvt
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
            this.bonsQuickSelector1 = new CronDesigner.LocalControls.BonsQuickSelector();
            this.etiquettesEditControl1 = new CronDesigner.LocalControls.EtiquettesEditControl();
            this.SuspendLayout();
            // 
            // bonsQuickSelector1
            // 
            this.bonsQuickSelector1.BackColor = System.Drawing.SystemColors.Control;
            this.bonsQuickSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bonsQuickSelector1.Location = new System.Drawing.Point(0, 0);
            this.bonsQuickSelector1.Name = "bonsQuickSelector1";
            this.bonsQuickSelector1.SelectedTypeMvt = default(norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt);
            this.bonsQuickSelector1.Size = new System.Drawing.Size(634, 585);
            this.bonsQuickSelector1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.bonsQuickSelector1, "");
            // 
            // etiquettesEditControl1
            // 
            this.etiquettesEditControl1.BackColor = System.Drawing.SystemColors.Control;
            this.etiquettesEditControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.etiquettesEditControl1.Location = new System.Drawing.Point(634, 0);
            this.etiquettesEditControl1.Name = "etiquettesEditControl1";
            this.etiquettesEditControl1.Size = new System.Drawing.Size(255, 585);
            this.etiquettesEditControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.etiquettesEditControl1, "");
            // 
            // UIEtiquettesMvt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(889, 585);
            this.Controls.Add(this.bonsQuickSelector1);
            this.Controls.Add(this.etiquettesEditControl1);
            this.Name = "UIEtiquettesMvt";
            this.Text = "Edition des étiquettes";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private EtiquettesEditControl etiquettesEditControl1;
        protected BonsQuickSelector bonsQuickSelector1;
    }
}
