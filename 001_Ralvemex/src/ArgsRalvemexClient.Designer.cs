namespace Ralvemex
{
    partial class ArgsRalvemexClient
    {
        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
            this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
            this.vPanel1 = new VegaControl.VPanel();
            this.sendWorkControl1 = new CronDesigner.LocalControls.SendWorkControl();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseColumnHeader2
            // 
            this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader2.IconPackImg = null;
            this.browseColumnHeader2.ImageIndex = 0;
            this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader2.Width = 90;
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.AutoTrie = false;
            this.browseColumnHeader1.ChampSQL = "''";
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.ColonneEdit = true;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.cmcMajuscule;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.browseColumnHeader1.Width = 120;
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.sendWorkControl1);
            this.vPanel1.Location = new System.Drawing.Point(10, 13);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(685, 781);
            this.vPanel1.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vPanel1, "");
            // 
            // sendWorkControl1
            // 
            this.sendWorkControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sendWorkControl1.AutoName = true;
            this.sendWorkControl1.BackColor = System.Drawing.SystemColors.Control;
            this.sendWorkControl1.Destinataires = "";
            this.sendWorkControl1.EMail = "";
            this.sendWorkControl1.Filename = "Automatique";
            this.sendWorkControl1.FilePath = "";
            this.sendWorkControl1.ForceEtatCompression = false;
            this.sendWorkControl1.Location = new System.Drawing.Point(0, 0);
            this.sendWorkControl1.Name = "sendWorkControl1";
            this.sendWorkControl1.SaisieFilename = false;
            this.sendWorkControl1.SelectedMethod = RepGestionBase.Utilitaire.TacheCron.SendWorkMethods.FTP;
            this.sendWorkControl1.Size = new System.Drawing.Size(369, 340);
            this.sendWorkControl1.Subject = "";
            this.sendWorkControl1.TabIndex = 27;
            this.vTooltip1.SetToolTip(this.sendWorkControl1, "");
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            // 
            // ArgsRalvemexClient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPanel1);
            this.Name = "ArgsRalvemex";
            this.Size = new System.Drawing.Size(707, 700);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.VPanel vPanel1;
        private VegaControl.VTooltip vTooltip1;
        private Browse.BrowseColumnHeader browseColumnHeader1;
        private Browse.BrowseColumnHeader browseColumnHeader2;
        private CronDesigner.LocalControls.SendWorkControl sendWorkControl1;
    }
}
