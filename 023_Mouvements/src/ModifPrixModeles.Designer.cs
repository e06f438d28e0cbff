using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;
using SelectionUniversel;
using VegaControl.Templates;

namespace Mouvements
{
    partial class ModifPrixModeles
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.avListeRecherCriteres1 = new SelectionUniversel.AvListeRecherCriteres();
            this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonAppliquer = new VegaControl.Templates.VButtonTemplate();
            this.vSplitContainerMain = new VegaControl.VSplitContainer();
            this.vSplitContainerMain.Panel1.SuspendLayout();
            this.vSplitContainerMain.Panel2.SuspendLayout();
            this.vSplitContainerMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // avListeRecherCriteres1
            // 
            this.avListeRecherCriteres1.BackColor = System.Drawing.SystemColors.Control;
            this.avListeRecherCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avListeRecherCriteres1.HasBeenAModification = false;
            this.avListeRecherCriteres1.Location = new System.Drawing.Point(0, 0);
            this.avListeRecherCriteres1.MinimumSize = new System.Drawing.Size(816, 110);
            this.avListeRecherCriteres1.Name = "avListeRecherCriteres1";
            this.avListeRecherCriteres1.Size = new System.Drawing.Size(820, 190);
            this.avListeRecherCriteres1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avListeRecherCriteres1, "");
            this.avListeRecherCriteres1.EvNewSelectModele += new System.EventHandler(this.avListeRecherCriteres1_EvNewSelectModele);
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Close;
            this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonFermer.IconSize = 32;
            this.vButtonFermer.Image = null;
            this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonFermer.ImageFromIconPack = "Fermer";
            this.vButtonFermer.Location = new System.Drawing.Point(757, 399);
            this.vButtonFermer.MultiLineLabel = true;
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.Size = new System.Drawing.Size(75, 23);
            this.vButtonFermer.TabIndex = 5;
            this.vButtonFermer.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vButtonAppliquer
            // 
            this.vButtonAppliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonAppliquer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Apply;
            this.vButtonAppliquer.IconSize = 32;
            this.vButtonAppliquer.Image = null;
            this.vButtonAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonAppliquer.ImageFromIconPack = "Appliquer";
            this.vButtonAppliquer.Location = new System.Drawing.Point(676, 399);
            this.vButtonAppliquer.MultiLineLabel = true;
            this.vButtonAppliquer.Name = "vButtonAppliquer";
            this.vButtonAppliquer.Size = new System.Drawing.Size(75, 23);
            this.vButtonAppliquer.TabIndex = 4;
            this.vButtonAppliquer.Text = "A&ppliquer";
            this.vToolTip.SetToolTip(this.vButtonAppliquer, "Applique toutes les modifications sans fermer la fenêtre");
            this.vButtonAppliquer.UseVisualStyleBackColor = true;
            this.vButtonAppliquer.Click += new System.EventHandler(this.vButtonAppliquer_Click);
            // 
            // vSplitContainerMain
            // 
            this.vSplitContainerMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainerMain.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMain.Location = new System.Drawing.Point(12, 12);
            this.vSplitContainerMain.Name = "vSplitContainerMain";
            this.vSplitContainerMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainerMain.Panel1
            // 
            this.vSplitContainerMain.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainerMain.Panel1.Controls.Add(this.avListeRecherCriteres1);
            this.vToolTip.SetToolTip(this.vSplitContainerMain.Panel1, "");
            // 
            // vSplitContainerMain.Panel2
            // 
            this.vSplitContainerMain.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vToolTip.SetToolTip(this.vSplitContainerMain.Panel2, "");
            this.vSplitContainerMain.Size = new System.Drawing.Size(820, 381);
            this.vSplitContainerMain.SplitterDistance = 190;
            this.vSplitContainerMain.TabIndex = 6;
            this.vSplitContainerMain.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainerMain, "");
            // 
            // ModifPrixModeles
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(844, 434);
            this.Controls.Add(this.vSplitContainerMain);
            this.Controls.Add(this.vButtonFermer);
            this.Controls.Add(this.vButtonAppliquer);
            this.MinimumSize = new System.Drawing.Size(860, 470);
            this.Name = "ModifPrixModeles";
            this.Text = "Modification de prix des modèles";
            this.vToolTip.SetToolTip(this, "");
            this.vSplitContainerMain.Panel1.ResumeLayout(false);
            this.vSplitContainerMain.Panel2.ResumeLayout(false);
            this.vSplitContainerMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private SelectionUniversel.AvListeRecherCriteres avListeRecherCriteres1;
        private VegaControl.Templates.VButtonTemplate vButtonFermer;
        private VegaControl.Templates.VButtonTemplate vButtonAppliquer;
        private VegaControl.VSplitContainer vSplitContainerMain;
    }
}
