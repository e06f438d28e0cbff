namespace Mouvements.SaisieLignes
{
    partial class InfosRentabilite
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.vLabelTitreCrit = new VegaControl.VLabel();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vLabelMarge = new VegaControl.VLabel();
            this.vLabelTxMarge = new VegaControl.VLabel();
            this.vLabelTxMarque = new VegaControl.VLabel();
            this.vLabMarge = new VegaControl.VLabel();
            this.vLabTxMarge = new VegaControl.VLabel();
            this.vLabTxMarque = new VegaControl.VLabel();
            this.vLabTxMarqueMod = new VegaControl.VLabel();
            this.vLabTxMargeMod = new VegaControl.VLabel();
            this.vLabMargeMod = new VegaControl.VLabel();
            this.vLabelTxMarqueMod = new VegaControl.VLabel();
            this.vLabelTxMargeMod = new VegaControl.VLabel();
            this.vLabelMargeMod = new VegaControl.VLabel();
            this.vSeparator3 = new VegaControl.VSeparator();
            this.vSeparator4 = new VegaControl.VSeparator();
            this.vLabelTitreMod = new VegaControl.VLabel();
            this.vLabTxMarqueCde = new VegaControl.VLabel();
            this.vLabTxMargeCde = new VegaControl.VLabel();
            this.vLabMargeCde = new VegaControl.VLabel();
            this.vLabelTxMarqueCde = new VegaControl.VLabel();
            this.vLabelTxMargeCde = new VegaControl.VLabel();
            this.vLabelMargeCde = new VegaControl.VLabel();
            this.vSeparator6 = new VegaControl.VSeparator();
            this.vLabelTitreCde = new VegaControl.VLabel();
            this.SuspendLayout();
            // 
            // vLabelTitreCrit
            // 
            this.vLabelTitreCrit.AutoEllipsis = true;
            this.vLabelTitreCrit.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTitreCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelTitreCrit.Location = new System.Drawing.Point(7, 9);
            this.vLabelTitreCrit.Name = "vLabelTitreCrit";
            this.vLabelTitreCrit.Size = new System.Drawing.Size(181, 32);
            this.vLabelTitreCrit.TabIndex = 0;
            this.vLabelTitreCrit.Text = "Projection de rentabilité pour le critère";
            // 
            // vSeparator1
            // 
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(3, 39);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(200, 10);
            this.vSeparator1.TabIndex = 1;
            this.vSeparator1.TabStop = false;
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.InverseColor = true;
            this.vSeparator2.Location = new System.Drawing.Point(209, 0);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vSeparator2.Size = new System.Drawing.Size(10, 158);
            this.vSeparator2.TabIndex = 2;
            this.vSeparator2.TabStop = false;
            this.vSeparator2.VerticalSeparator = true;
            // 
            // vLabelMarge
            // 
            this.vLabelMarge.AutoSize = true;
            this.vLabelMarge.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMarge.Location = new System.Drawing.Point(16, 52);
            this.vLabelMarge.Name = "vLabelMarge";
            this.vLabelMarge.Size = new System.Drawing.Size(100, 13);
            this.vLabelMarge.TabIndex = 3;
            this.vLabelMarge.Text = "Marge dégagée HT";
            // 
            // vLabelTxMarge
            // 
            this.vLabelTxMarge.AutoSize = true;
            this.vLabelTxMarge.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTxMarge.Location = new System.Drawing.Point(16, 80);
            this.vLabelTxMarge.Name = "vLabelTxMarge";
            this.vLabelTxMarge.Size = new System.Drawing.Size(78, 13);
            this.vLabelTxMarge.TabIndex = 4;
            this.vLabelTxMarge.Text = "Taux de marge";
            // 
            // vLabelTxMarque
            // 
            this.vLabelTxMarque.AutoSize = true;
            this.vLabelTxMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTxMarque.Location = new System.Drawing.Point(16, 108);
            this.vLabelTxMarque.Name = "vLabelTxMarque";
            this.vLabelTxMarque.Size = new System.Drawing.Size(84, 13);
            this.vLabelTxMarque.TabIndex = 5;
            this.vLabelTxMarque.Text = "Taux de marque";
            // 
            // vLabMarge
            // 
            this.vLabMarge.BackColor = System.Drawing.SystemColors.Control;
            this.vLabMarge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabMarge.Location = new System.Drawing.Point(128, 52);
            this.vLabMarge.Name = "vLabMarge";
            this.vLabMarge.Size = new System.Drawing.Size(75, 23);
            this.vLabMarge.TabIndex = 6;
            this.vLabMarge.Text = "0";
            this.vLabMarge.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabTxMarge
            // 
            this.vLabTxMarge.BackColor = System.Drawing.SystemColors.Control;
            this.vLabTxMarge.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabTxMarge.Location = new System.Drawing.Point(128, 80);
            this.vLabTxMarge.Name = "vLabTxMarge";
            this.vLabTxMarge.Size = new System.Drawing.Size(75, 23);
            this.vLabTxMarge.TabIndex = 7;
            this.vLabTxMarge.Text = "0 %";
            this.vLabTxMarge.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabTxMarque
            // 
            this.vLabTxMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vLabTxMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabTxMarque.Location = new System.Drawing.Point(128, 108);
            this.vLabTxMarque.Name = "vLabTxMarque";
            this.vLabTxMarque.Size = new System.Drawing.Size(75, 23);
            this.vLabTxMarque.TabIndex = 8;
            this.vLabTxMarque.Text = "0 %";
            this.vLabTxMarque.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabTxMarqueMod
            // 
            this.vLabTxMarqueMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabTxMarqueMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabTxMarqueMod.Location = new System.Drawing.Point(337, 108);
            this.vLabTxMarqueMod.Name = "vLabTxMarqueMod";
            this.vLabTxMarqueMod.Size = new System.Drawing.Size(75, 23);
            this.vLabTxMarqueMod.TabIndex = 17;
            this.vLabTxMarqueMod.Text = "0 %";
            this.vLabTxMarqueMod.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabTxMargeMod
            // 
            this.vLabTxMargeMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabTxMargeMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabTxMargeMod.Location = new System.Drawing.Point(337, 80);
            this.vLabTxMargeMod.Name = "vLabTxMargeMod";
            this.vLabTxMargeMod.Size = new System.Drawing.Size(75, 23);
            this.vLabTxMargeMod.TabIndex = 16;
            this.vLabTxMargeMod.Text = "0 %";
            this.vLabTxMargeMod.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabMargeMod
            // 
            this.vLabMargeMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabMargeMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabMargeMod.Location = new System.Drawing.Point(337, 52);
            this.vLabMargeMod.Name = "vLabMargeMod";
            this.vLabMargeMod.Size = new System.Drawing.Size(75, 23);
            this.vLabMargeMod.TabIndex = 15;
            this.vLabMargeMod.Text = "0";
            this.vLabMargeMod.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabelTxMarqueMod
            // 
            this.vLabelTxMarqueMod.AutoSize = true;
            this.vLabelTxMarqueMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTxMarqueMod.Location = new System.Drawing.Point(225, 108);
            this.vLabelTxMarqueMod.Name = "vLabelTxMarqueMod";
            this.vLabelTxMarqueMod.Size = new System.Drawing.Size(84, 13);
            this.vLabelTxMarqueMod.TabIndex = 14;
            this.vLabelTxMarqueMod.Text = "Taux de marque";
            // 
            // vLabelTxMargeMod
            // 
            this.vLabelTxMargeMod.AutoSize = true;
            this.vLabelTxMargeMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTxMargeMod.Location = new System.Drawing.Point(225, 80);
            this.vLabelTxMargeMod.Name = "vLabelTxMargeMod";
            this.vLabelTxMargeMod.Size = new System.Drawing.Size(78, 13);
            this.vLabelTxMargeMod.TabIndex = 13;
            this.vLabelTxMargeMod.Text = "Taux de marge";
            // 
            // vLabelMargeMod
            // 
            this.vLabelMargeMod.AutoSize = true;
            this.vLabelMargeMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMargeMod.Location = new System.Drawing.Point(225, 52);
            this.vLabelMargeMod.Name = "vLabelMargeMod";
            this.vLabelMargeMod.Size = new System.Drawing.Size(100, 13);
            this.vLabelMargeMod.TabIndex = 12;
            this.vLabelMargeMod.Text = "Marge dégagée HT";
            // 
            // vSeparator3
            // 
            this.vSeparator3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.InverseColor = true;
            this.vSeparator3.Location = new System.Drawing.Point(421, 3);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.vSeparator3.Size = new System.Drawing.Size(10, 158);
            this.vSeparator3.TabIndex = 11;
            this.vSeparator3.TabStop = false;
            this.vSeparator3.VerticalSeparator = true;
            // 
            // vSeparator4
            // 
            this.vSeparator4.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator4.Location = new System.Drawing.Point(215, 39);
            this.vSeparator4.Name = "vSeparator4";
            this.vSeparator4.Size = new System.Drawing.Size(200, 10);
            this.vSeparator4.TabIndex = 10;
            this.vSeparator4.TabStop = false;
            // 
            // vLabelTitreMod
            // 
            this.vLabelTitreMod.AutoEllipsis = true;
            this.vLabelTitreMod.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTitreMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelTitreMod.Location = new System.Drawing.Point(225, 9);
            this.vLabelTitreMod.Name = "vLabelTitreMod";
            this.vLabelTitreMod.Size = new System.Drawing.Size(181, 32);
            this.vLabelTitreMod.TabIndex = 9;
            this.vLabelTitreMod.Text = "Projection de rentabilité pour tous les critères";
            // 
            // vLabTxMarqueCde
            // 
            this.vLabTxMarqueCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabTxMarqueCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabTxMarqueCde.Location = new System.Drawing.Point(562, 108);
            this.vLabTxMarqueCde.Name = "vLabTxMarqueCde";
            this.vLabTxMarqueCde.Size = new System.Drawing.Size(75, 23);
            this.vLabTxMarqueCde.TabIndex = 26;
            this.vLabTxMarqueCde.Text = "0 %";
            this.vLabTxMarqueCde.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabTxMargeCde
            // 
            this.vLabTxMargeCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabTxMargeCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabTxMargeCde.Location = new System.Drawing.Point(562, 80);
            this.vLabTxMargeCde.Name = "vLabTxMargeCde";
            this.vLabTxMargeCde.Size = new System.Drawing.Size(75, 23);
            this.vLabTxMargeCde.TabIndex = 25;
            this.vLabTxMargeCde.Text = "0 %";
            this.vLabTxMargeCde.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabMargeCde
            // 
            this.vLabMargeCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabMargeCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabMargeCde.Location = new System.Drawing.Point(562, 52);
            this.vLabMargeCde.Name = "vLabMargeCde";
            this.vLabMargeCde.Size = new System.Drawing.Size(75, 23);
            this.vLabMargeCde.TabIndex = 24;
            this.vLabMargeCde.Text = "0";
            this.vLabMargeCde.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // vLabelTxMarqueCde
            // 
            this.vLabelTxMarqueCde.AutoSize = true;
            this.vLabelTxMarqueCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTxMarqueCde.Location = new System.Drawing.Point(450, 108);
            this.vLabelTxMarqueCde.Name = "vLabelTxMarqueCde";
            this.vLabelTxMarqueCde.Size = new System.Drawing.Size(84, 13);
            this.vLabelTxMarqueCde.TabIndex = 23;
            this.vLabelTxMarqueCde.Text = "Taux de marque";
            // 
            // vLabelTxMargeCde
            // 
            this.vLabelTxMargeCde.AutoSize = true;
            this.vLabelTxMargeCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTxMargeCde.Location = new System.Drawing.Point(450, 80);
            this.vLabelTxMargeCde.Name = "vLabelTxMargeCde";
            this.vLabelTxMargeCde.Size = new System.Drawing.Size(78, 13);
            this.vLabelTxMargeCde.TabIndex = 22;
            this.vLabelTxMargeCde.Text = "Taux de marge";
            // 
            // vLabelMargeCde
            // 
            this.vLabelMargeCde.AutoSize = true;
            this.vLabelMargeCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMargeCde.Location = new System.Drawing.Point(450, 52);
            this.vLabelMargeCde.Name = "vLabelMargeCde";
            this.vLabelMargeCde.Size = new System.Drawing.Size(100, 13);
            this.vLabelMargeCde.TabIndex = 21;
            this.vLabelMargeCde.Text = "Marge dégagée HT";
            // 
            // vSeparator6
            // 
            this.vSeparator6.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator6.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator6.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator6.Location = new System.Drawing.Point(437, 39);
            this.vSeparator6.Name = "vSeparator6";
            this.vSeparator6.Size = new System.Drawing.Size(200, 10);
            this.vSeparator6.TabIndex = 19;
            this.vSeparator6.TabStop = false;
            // 
            // vLabelTitreCde
            // 
            this.vLabelTitreCde.AutoEllipsis = true;
            this.vLabelTitreCde.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTitreCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelTitreCde.Location = new System.Drawing.Point(437, 9);
            this.vLabelTitreCde.Name = "vLabelTitreCde";
            this.vLabelTitreCde.Size = new System.Drawing.Size(181, 32);
            this.vLabelTitreCde.TabIndex = 18;
            this.vLabelTitreCde.Text = "Projection de rentabilité pour la commande complète";
            // 
            // InfosRentabilite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vLabTxMarqueCde);
            this.Controls.Add(this.vLabTxMargeCde);
            this.Controls.Add(this.vLabMargeCde);
            this.Controls.Add(this.vLabelTxMarqueCde);
            this.Controls.Add(this.vLabelTxMargeCde);
            this.Controls.Add(this.vLabelMargeCde);
            this.Controls.Add(this.vSeparator6);
            this.Controls.Add(this.vLabelTitreCde);
            this.Controls.Add(this.vLabTxMarqueMod);
            this.Controls.Add(this.vLabTxMargeMod);
            this.Controls.Add(this.vLabMargeMod);
            this.Controls.Add(this.vLabelTxMarqueMod);
            this.Controls.Add(this.vLabelTxMargeMod);
            this.Controls.Add(this.vLabelMargeMod);
            this.Controls.Add(this.vSeparator3);
            this.Controls.Add(this.vSeparator4);
            this.Controls.Add(this.vLabelTitreMod);
            this.Controls.Add(this.vLabTxMarque);
            this.Controls.Add(this.vLabTxMarge);
            this.Controls.Add(this.vLabMarge);
            this.Controls.Add(this.vLabelTxMarque);
            this.Controls.Add(this.vLabelTxMarge);
            this.Controls.Add(this.vLabelMarge);
            this.Controls.Add(this.vSeparator2);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.vLabelTitreCrit);
            this.Name = "InfosRentabilite";
            this.Size = new System.Drawing.Size(647, 164);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VegaControl.VLabel vLabelTitreCrit;
        private VegaControl.VSeparator vSeparator1;
        private VegaControl.VSeparator vSeparator2;
        private VegaControl.VLabel vLabelMarge;
        private VegaControl.VLabel vLabelTxMarge;
        private VegaControl.VLabel vLabelTxMarque;
        private VegaControl.VLabel vLabMarge;
        private VegaControl.VLabel vLabTxMarge;
        private VegaControl.VLabel vLabTxMarque;
        private VegaControl.VLabel vLabTxMarqueMod;
        private VegaControl.VLabel vLabTxMargeMod;
        private VegaControl.VLabel vLabMargeMod;
        private VegaControl.VLabel vLabelTxMarqueMod;
        private VegaControl.VLabel vLabelTxMargeMod;
        private VegaControl.VLabel vLabelMargeMod;
        private VegaControl.VSeparator vSeparator3;
        private VegaControl.VSeparator vSeparator4;
        private VegaControl.VLabel vLabelTitreMod;
        private VegaControl.VLabel vLabTxMarqueCde;
        private VegaControl.VLabel vLabTxMargeCde;
        private VegaControl.VLabel vLabMargeCde;
        private VegaControl.VLabel vLabelTxMarqueCde;
        private VegaControl.VLabel vLabelTxMargeCde;
        private VegaControl.VLabel vLabelMargeCde;
        private VegaControl.VSeparator vSeparator6;
        private VegaControl.VLabel vLabelTitreCde;
    }
}
