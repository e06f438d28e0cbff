namespace Ventes.GestionVente
{
	partial class RBAvengle
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing
			    && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.browse1 = new Browse.Browse();
            this.bReglement = new Browse.BrowseColumnHeader();
            this.bMontant = new Browse.BrowseColumnHeader();
            this.SuspendLayout();
            // 
            // browse1
            // 
            this.browse1.ActiveGroupeBy = true;
            this.browse1.ActiveLecture = false;
            this.browse1.AllowDrop = true;
            this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse1.BCreer = null;
            this.browse1.BLien = null;
            this.browse1.BModifier = null;
            this.browse1.BSelect = null;
            this.browse1.BSupprimer = null;
            this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse1.ColorGrille = System.Drawing.Color.LightGray;
            this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bReglement,
            this.bMontant});
            this.browse1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse1.LinkedTabForms = null;
            this.browse1.Location = new System.Drawing.Point(0, 0);
            this.browse1.MonoLecture = true;
            this.browse1.Name = "browse1";
            this.browse1.SaisieBox = true;
            this.browse1.SelectNiveauTree = 0;
            this.browse1.Size = new System.Drawing.Size(251, 191);
            this.browse1.SqlAddColSelect = "r.flag , COALESCE(mod.mr_rg, 0), r.no_monnaies, COALESCE(mod.mr_valeurdevise, 0)";
            this.browse1.SqlChampDeReference = "r.no_reglement";
            this.browse1.SQLLien = "";
            this.browse1.SupportLocalization = false;
            this.browse1.TabIndex = 0;
            this.browse1.TailleHeader = 20;
            this.browse1.Tailleligne = 18;
            this.browse1.TailleSupHeader = 20;
            this.browse1.Text = "browse1";
            this.browse1.TreeColumn = null;
            this.browse1.TypeFormSaisie = "";
            // 
            // bReglement
            // 
            this.bReglement.ChampSQL = "r.Libelle";
            this.bReglement.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bReglement.ColForeColor = System.Drawing.Color.Black;
            this.bReglement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bReglement.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bReglement.FormatChamp = RepCommon.ColumnCasing.FirstUpper;
            this.bReglement.IconPackImg = null;
            this.bReglement.ListView = this.browse1;
            this.bReglement.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bReglement.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bReglement.Text = "Règlements";
            this.bReglement.Width = 150;
            // 
            // bMontant
            // 
            this.bMontant.ChampSQL = "COALESCE(ra.montant,0)";
            this.bMontant.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontant.ColForeColor = System.Drawing.Color.Black;
            this.bMontant.ColonneEdit = true;
            this.bMontant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMontant.FormatChamp = RepCommon.ColumnCasing.Money;
            this.bMontant.IconPackImg = null;
            this.bMontant.ListView = this.browse1;
            this.bMontant.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMontant.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMontant.Text = "Montants";
            this.bMontant.TypeSaisie = 1;
            this.bMontant.Width = 60;
            // 
            // RBAvengle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browse1);
            this.Name = "RBAvengle";
            this.Size = new System.Drawing.Size(251, 191);
            this.ResumeLayout(false);

		}

		#endregion

        private Browse.Browse browse1;
        private Browse.BrowseColumnHeader bReglement;
        private Browse.BrowseColumnHeader bMontant;

	}
}
