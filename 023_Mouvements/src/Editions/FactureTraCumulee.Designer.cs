namespace Mouvements.Editions
{
    partial class FactureTraCumulee
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            EditionsSpec.FactureTraCumulee.FactureTransfertCumuleeOptions factureTransfertCumuleeOptions1 = new EditionsSpec.FactureTraCumulee.FactureTransfertCumuleeOptions();
            this.factureTraCumuleeParamControl1 = new CronDesigner.TransfertCumule.FactureTraCumuleeParamControl();
            this.vButtonTemplateEdit = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.SuspendLayout();
            // 
            // factureTraCumuleeParamControl1
            // 
            this.factureTraCumuleeParamControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.factureTraCumuleeParamControl1.BackColor = System.Drawing.SystemColors.Control;
            this.factureTraCumuleeParamControl1.Location = new System.Drawing.Point(12, 12);
            this.factureTraCumuleeParamControl1.MinimumSize = new System.Drawing.Size(709, 426);
            this.factureTraCumuleeParamControl1.Name = "factureTraCumuleeParamControl1";
            this.factureTraCumuleeParamControl1.Options = factureTransfertCumuleeOptions1;
            this.factureTraCumuleeParamControl1.Size = new System.Drawing.Size(736, 435);
            this.factureTraCumuleeParamControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.factureTraCumuleeParamControl1, "");
            // 
            // vButtonTemplateEdit
            // 
            this.vButtonTemplateEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateEdit.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Impression;
            this.vButtonTemplateEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateEdit.IconSize = 32;
            this.vButtonTemplateEdit.Image = null;
            this.vButtonTemplateEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateEdit.ImageFromIconPack = "imprimer";
            this.vButtonTemplateEdit.Location = new System.Drawing.Point(592, 453);
            this.vButtonTemplateEdit.MultiLineLabel = true;
            this.vButtonTemplateEdit.Name = "vButtonTemplateEdit";
            this.vButtonTemplateEdit.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateEdit.TabIndex = 1;
            this.vButtonTemplateEdit.Text = "&Editer";
            this.vToolTip.SetToolTip(this.vButtonTemplateEdit, "Valide les modifications et prépare l\'impression des informations");
            this.vButtonTemplateEdit.UseVisualStyleBackColor = true;
            this.vButtonTemplateEdit.Click += new System.EventHandler(this.vButtonTemplateEdit_Click);
            // 
            // vButtonTemplateAnnuler
            // 
            this.vButtonTemplateAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Quitter;
            this.vButtonTemplateAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateAnnuler.IconSize = 32;
            this.vButtonTemplateAnnuler.Image = null;
            this.vButtonTemplateAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateAnnuler.ImageFromIconPack = "Annuler";
            this.vButtonTemplateAnnuler.Location = new System.Drawing.Point(673, 453);
            this.vButtonTemplateAnnuler.MultiLineLabel = true;
            this.vButtonTemplateAnnuler.Name = "vButtonTemplateAnnuler";
            this.vButtonTemplateAnnuler.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateAnnuler.TabIndex = 2;
            this.vButtonTemplateAnnuler.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateAnnuler.UseVisualStyleBackColor = true;
            this.vButtonTemplateAnnuler.Click += new System.EventHandler(this.vButtonTemplateAnnuler_Click);
            // 
            // FactureTraCumulee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 488);
            this.Controls.Add(this.vButtonTemplateAnnuler);
            this.Controls.Add(this.vButtonTemplateEdit);
            this.Controls.Add(this.factureTraCumuleeParamControl1);
            this.ApresLectureXml += new System.EventHandler(this.Fact_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.Fact_AvantSauvegardXml);
            this.MinimumSize = new System.Drawing.Size(768, 522);
            this.Name = "FactureTraCumulee";
            this.Text = "Facture de transferts cumulés";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private CronDesigner.TransfertCumule.FactureTraCumuleeParamControl factureTraCumuleeParamControl1;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateEdit;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateAnnuler;
    }
}
