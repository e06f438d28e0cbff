namespace Mouvements.Utilitaires
{
    partial class CalCulCoef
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
            this.vAnnule = new VegaControl.Templates.VButtonTemplate();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.brouseCalcul1 = new Mouvements.Utilitaires.BrouseCalcul();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vAnnule
            // 
            this.vAnnule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vAnnule.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vAnnule.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vAnnule.IconSize = 32;
            this.vAnnule.Image = null;
            this.vAnnule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAnnule.ImageFromIconPack = "Annuler";
            this.vAnnule.Location = new System.Drawing.Point(431, 304);
            this.vAnnule.MultiLineLabel = true;
            this.vAnnule.Name = "vAnnule";
            this.vAnnule.Size = new System.Drawing.Size(75, 23);
            this.vAnnule.TabIndex = 0;
            this.vAnnule.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vAnnule, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnule.UseVisualStyleBackColor = true;
            this.vAnnule.Click += new System.EventHandler(this.vAnnule_Click);
            // 
            // vOk
            // 
            this.vOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vOk.IconSize = 32;
            this.vOk.Image = null;
            this.vOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vOk.ImageFromIconPack = "Ok";
            this.vOk.Location = new System.Drawing.Point(350, 304);
            this.vOk.MultiLineLabel = true;
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(75, 23);
            this.vOk.TabIndex = 1;
            this.vOk.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Location = new System.Drawing.Point(12, 12);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(494, 286);
            this.vTabControl1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.brouseCalcul1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(486, 260);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Liste des données de calcul";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // brouseCalcul1
            // 
            this.brouseCalcul1.AllowDrop = true;
            this.brouseCalcul1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.brouseCalcul1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.brouseCalcul1.BCreer = null;
            this.brouseCalcul1.BModifier = null;
            this.brouseCalcul1.BSelect = null;
            this.brouseCalcul1.BSupprimer = null;
            this.brouseCalcul1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.brouseCalcul1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.brouseCalcul1.ColorGrille = System.Drawing.Color.LightGray;
            this.brouseCalcul1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.brouseCalcul1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.brouseCalcul1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.brouseCalcul1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.brouseCalcul1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2});
            this.brouseCalcul1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.brouseCalcul1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.brouseCalcul1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.brouseCalcul1.Location = new System.Drawing.Point(0, 0);
            this.brouseCalcul1.Name = "brouseCalcul1";
            this.brouseCalcul1.Quarantaine = false;
            this.brouseCalcul1.SaisieBox = true;
            this.brouseCalcul1.SelectNiveauTree = 0;
            this.brouseCalcul1.Size = new System.Drawing.Size(486, 260);
            this.brouseCalcul1.TabIndex = 0;
            this.brouseCalcul1.TailleHeader = 20;
            this.brouseCalcul1.Tailleligne = 18;
            this.brouseCalcul1.TailleSupHeader = 20;
            this.brouseCalcul1.Text = "brouseCalcul1";
            this.vToolTip.SetToolTip(this.brouseCalcul1, "");
            this.brouseCalcul1.TreeColumn = null;
            this.brouseCalcul1.TypeFormSaisie = "";
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.AutoTrie = false;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.brouseCalcul1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Libellé";
            this.bColumnHeader1.Width = 250;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.AutoTrie = false;
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.ColonneEdit = true;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.Montant;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.brouseCalcul1;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Montant";
            this.bColumnHeader2.TypeSaisie = 1;
            this.bColumnHeader2.Width = 90;
            // 
            // CalCulCoef
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vAnnule;
            this.ClientSize = new System.Drawing.Size(518, 339);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnule);
            this.Name = "CalCulCoef";
            this.Text = "Calcul du coefficient sur prix d'achats";
            this.vToolTip.SetToolTip(this, "");
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.Templates.VButtonTemplate vAnnule;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabPage1;
        private BrouseCalcul brouseCalcul1;
        private Listes.BColumnHeader bColumnHeader1;
        private Listes.BColumnHeader bColumnHeader2;
    }
}
