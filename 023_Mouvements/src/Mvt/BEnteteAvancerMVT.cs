/*
 * Builds the advanced-options block of a movement header: three policy combo boxes and an "other
 * options" group, stacked in top-docked panels under their heading buttons, with the apply button
 * docked at the bottom. The constructor calls InitializeComponent before it sets each combo's
 * Enumeration. The SelectedIndexChanged and Click handlers wired here write to Metier only while
 * _NotMultiModification is true.
 */
using System;
using System.Windows.Forms;

namespace Mouvements.Mvt
{
    internal partial class BEnteteAvancerMVT : TemplateRecord.Block.VBlockSaisie, TemplateRecord.Block.IBlockSaisie<norteRo.Metier.Mouvement.MetierMvt>
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private VegaControl.VTooltip vTooltip1;
        private LienSGBDM.UIs.FileSchema vMVTEnt;
        private VegaControl.VPanel vPanelPolitique;
        /// <summary>
        /// Hidden with its panel when Metier returns no entry-policy options; Apply saves it only
        /// while visible.
        /// </summary>
        private VegaControl.AvComboBoxEnum avTravail;
        private VegaControl.VPanel vCalculTarif;
        private VegaControl.AvComboBoxEnum avCalPa;
        private VegaControl.Block.VChoixBouton vChoixPoltique;
        private VegaControl.Block.VChoixBouton vChoixPa;
        private VegaControl.Block.VChoixBouton vChoixCalPv;
        private VegaControl.VPanel vPanelPv;
        private VegaControl.AvComboBoxEnum avCalPv;
        private VegaControl.Block.VChoixBouton vChoixAutre;
        private VegaControl.VPanel vPanelAutre;
        private VegaControl.VCheckBox vCheckAvance;
        private VegaControl.VButton vAppliquer;
        private VegaControl.VCheckBox vCheckNegatif;
        /// <summary>
        /// No change handler is wired, so its selection reaches Metier only when Apply is clicked.
        /// </summary>
        private VegaControl.AvComboBoxEnum avTypeDefaut;
        private VegaControl.VCheckBox vTypeDefaut;
        private VegaControl.VCheckBox vCheckModificationEmetteur;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(System.Boolean disposing)
        {
            // The container holds vMVTEnt, so disposing it also disposes that schema component.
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
            this.components = new System.ComponentModel.Container();
            this.vMVTEnt = new LienSGBDM.UIs.FileSchema(this.components);
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vPanelPolitique = new VegaControl.VPanel();
            this.avTravail = new VegaControl.AvComboBoxEnum();
            this.vCalculTarif = new VegaControl.VPanel();
            this.avCalPa = new VegaControl.AvComboBoxEnum();
            this.vChoixPoltique = new VegaControl.Block.VChoixBouton();
            this.vChoixPa = new VegaControl.Block.VChoixBouton();
            this.vChoixCalPv = new VegaControl.Block.VChoixBouton();
            this.vPanelPv = new VegaControl.VPanel();
            this.avCalPv = new VegaControl.AvComboBoxEnum();
            this.vChoixAutre = new VegaControl.Block.VChoixBouton();
            this.vPanelAutre = new VegaControl.VPanel();
            this.vCheckModificationEmetteur = new VegaControl.VCheckBox();
            this.vCheckNegatif = new VegaControl.VCheckBox();
            this.avTypeDefaut = new VegaControl.AvComboBoxEnum();
            this.vCheckAvance = new VegaControl.VCheckBox();
            this.vTypeDefaut = new VegaControl.VCheckBox();
            this.vAppliquer = new VegaControl.VButton();
            this.vPanelPolitique.SuspendLayout();
            this.vCalculTarif.SuspendLayout();
            this.vPanelPv.SuspendLayout();
            this.vPanelAutre.SuspendLayout();
            this.SuspendLayout();
            // 
            // vMVTEnt
            // 
            this.vMVTEnt.Table = "mvtent";
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // vPanelPolitique
            // 
            this.vPanelPolitique.Controls.Add(this.avTravail);
            this.vPanelPolitique.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelPolitique.Location = new System.Drawing.Point(0, 38);
            this.vPanelPolitique.Name = "vPanelPolitique";
            this.vPanelPolitique.Size = new System.Drawing.Size(748, 34);
            this.vPanelPolitique.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanelPolitique, "");
            // 
            // avTravail
            // 
            this.avTravail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avTravail.BackColor_ligne1 = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(220)))), ((System.Int32)(((System.Byte)(232)))), ((System.Int32)(((System.Byte)(255)))));
            this.avTravail.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTravail.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTravail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTravail.Enumeration = "";
            this.avTravail.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTravail.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTravail.FormattingEnabled = true;
            this.avTravail.Location = new System.Drawing.Point(7, 6);
            this.avTravail.Name = "avTravail";
            this.avTravail.Size = new System.Drawing.Size(735, 21);
            this.avTravail.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.avTravail, "Sélectionnez la méthode de travail correspondant a votre organisation");
            this.avTravail.SelectedIndexChanged += new System.EventHandler(this.avTravail_SelectedIndexChanged);
            // 
            // vCalculTarif
            // 
            this.vCalculTarif.Controls.Add(this.avCalPa);
            this.vCalculTarif.Dock = System.Windows.Forms.DockStyle.Top;
            this.vCalculTarif.Location = new System.Drawing.Point(0, 110);
            this.vCalculTarif.Name = "vCalculTarif";
            this.vCalculTarif.Size = new System.Drawing.Size(748, 34);
            this.vCalculTarif.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vCalculTarif, "");
            // 
            // avCalPa
            // 
            this.avCalPa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avCalPa.BackColor_ligne1 = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(220)))), ((System.Int32)(((System.Byte)(232)))), ((System.Int32)(((System.Byte)(255)))));
            this.avCalPa.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avCalPa.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avCalPa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avCalPa.Enumeration = "";
            this.avCalPa.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avCalPa.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avCalPa.FormattingEnabled = true;
            this.avCalPa.Location = new System.Drawing.Point(7, 7);
            this.avCalPa.Name = "avCalPa";
            this.avCalPa.Size = new System.Drawing.Size(735, 21);
            this.avCalPa.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.avCalPa, "Sélectionnez la méthode de travail correspondant a votre organisation");
            this.avCalPa.SelectedIndexChanged += new System.EventHandler(this.avCalPa_SelectedIndexChanged);
            // 
            // vChoixPoltique
            // 
            this.vChoixPoltique.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixPoltique.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixPoltique.IconSize = 32;
            this.vChoixPoltique.ImageFromIconPack = null;
            this.vChoixPoltique.InfoFormation = "Sélectionnez la méthode de travail correspondant a votre organisation";
            this.vChoixPoltique.Location = new System.Drawing.Point(0, 0);
            this.vChoixPoltique.MultiLineLabel = true;
            this.vChoixPoltique.Name = "vChoixPoltique";
            this.vChoixPoltique.Size = new System.Drawing.Size(748, 38);
            this.vChoixPoltique.TabIndex = 0;
            this.vChoixPoltique.TabStop = false;
            this.vChoixPoltique.Text = "Méthodes de travail";
            this.vChoixPoltique.TitreInfo = "Méthodes de travail";
            this.vTooltip1.SetToolTip(this.vChoixPoltique, "");
            this.vChoixPoltique.UseVisualStyleBackColor = true;
            // 
            // vChoixPa
            // 
            this.vChoixPa.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixPa.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixPa.IconSize = 32;
            this.vChoixPa.ImageFromIconPack = null;
            this.vChoixPa.InfoFormation = "Sélectionnez la méthode de de calcul de la tarification";
            this.vChoixPa.Location = new System.Drawing.Point(0, 72);
            this.vChoixPa.MultiLineLabel = true;
            this.vChoixPa.Name = "vChoixPa";
            this.vChoixPa.Size = new System.Drawing.Size(748, 38);
            this.vChoixPa.TabIndex = 2;
            this.vChoixPa.TabStop = false;
            this.vChoixPa.Text = "Méthodes de calcul de la tarification\n(Obsolète utiliser plutôt le prix d\'achat te" +
                "mporel)";
            this.vChoixPa.TitreInfo = "Méthodes de calcul de la tarification\n(Obsolète utiliser plutôt le prix d\'achat te" +
                "mporel)";
            this.vTooltip1.SetToolTip(this.vChoixPa, "");
            this.vChoixPa.UseVisualStyleBackColor = true;
            this.vChoixPa.UseWaitCursor = true;
            // 
            // vChoixCalPv
            // 
            this.vChoixCalPv.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixCalPv.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixCalPv.IconSize = 32;
            this.vChoixCalPv.ImageFromIconPack = null;
            this.vChoixCalPv.InfoFormation = "Sélectionnez la méthode de calcul du prix de vente";
            this.vChoixCalPv.Location = new System.Drawing.Point(0, 144);
            this.vChoixCalPv.MultiLineLabel = true;
            this.vChoixCalPv.Name = "vChoixCalPv";
            this.vChoixCalPv.Size = new System.Drawing.Size(748, 38);
            this.vChoixCalPv.TabIndex = 4;
            this.vChoixCalPv.TabStop = false;
            this.vChoixCalPv.Text = "Méthodes de calcul du prix de vente en boutique";
            this.vChoixCalPv.TitreInfo = "Méthodes de calcul du prix de vente en boutique";
            this.vTooltip1.SetToolTip(this.vChoixCalPv, "");
            this.vChoixCalPv.UseVisualStyleBackColor = true;
            // 
            // vPanelPv
            // 
            this.vPanelPv.Controls.Add(this.avCalPv);
            this.vPanelPv.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelPv.Location = new System.Drawing.Point(0, 182);
            this.vPanelPv.Name = "vPanelPv";
            this.vPanelPv.Size = new System.Drawing.Size(748, 34);
            this.vPanelPv.TabIndex = 5;
            this.vTooltip1.SetToolTip(this.vPanelPv, "");
            // 
            // avCalPv
            // 
            this.avCalPv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avCalPv.BackColor_ligne1 = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(220)))), ((System.Int32)(((System.Byte)(232)))), ((System.Int32)(((System.Byte)(255)))));
            this.avCalPv.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avCalPv.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avCalPv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avCalPv.Enumeration = "";
            this.avCalPv.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avCalPv.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avCalPv.FormattingEnabled = true;
            this.avCalPv.Location = new System.Drawing.Point(10, 6);
            this.avCalPv.Name = "avCalPv";
            this.avCalPv.Size = new System.Drawing.Size(732, 21);
            this.avCalPv.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.avCalPv, "Sélectionnez la méthode de travail correspondant a votre organisation");
            this.avCalPv.SelectedIndexChanged += new System.EventHandler(this.avCalPv_SelectedIndexChanged);
            // 
            // vChoixAutre
            // 
            this.vChoixAutre.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixAutre.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixAutre.IconSize = 32;
            this.vChoixAutre.ImageFromIconPack = null;
            this.vChoixAutre.Location = new System.Drawing.Point(0, 216);
            this.vChoixAutre.MultiLineLabel = true;
            this.vChoixAutre.Name = "vChoixAutre";
            this.vChoixAutre.Size = new System.Drawing.Size(748, 38);
            this.vChoixAutre.TabIndex = 6;
            this.vChoixAutre.TabStop = false;
            this.vChoixAutre.Text = "Autres Options";
            this.vChoixAutre.TitreInfo = "Autres Options";
            this.vTooltip1.SetToolTip(this.vChoixAutre, "");
            this.vChoixAutre.UseVisualStyleBackColor = true;
            // 
            // vPanelAutre
            // 
            this.vPanelAutre.Controls.Add(this.vCheckModificationEmetteur);
            this.vPanelAutre.Controls.Add(this.vCheckNegatif);
            this.vPanelAutre.Controls.Add(this.avTypeDefaut);
            this.vPanelAutre.Controls.Add(this.vCheckAvance);
            this.vPanelAutre.Controls.Add(this.vTypeDefaut);
            this.vPanelAutre.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelAutre.Location = new System.Drawing.Point(0, 254);
            this.vPanelAutre.Name = "vPanelAutre";
            this.vPanelAutre.Size = new System.Drawing.Size(748, 119);
            this.vPanelAutre.TabIndex = 7;
            this.vTooltip1.SetToolTip(this.vPanelAutre, "");
            // 
            // vCheckModificationEmetteur
            // 
            this.vCheckModificationEmetteur.AutoSize = true;
            this.vCheckModificationEmetteur.ImageFromIconPack = null;
            this.vCheckModificationEmetteur.Location = new System.Drawing.Point(10, 98);
            this.vCheckModificationEmetteur.Name = "vCheckModificationEmetteur";
            this.vCheckModificationEmetteur.Size = new System.Drawing.Size(610, 17);
            this.vCheckModificationEmetteur.TabIndex = 5;
            this.vCheckModificationEmetteur.Text = "Autoriser la modification du bon émetteur (Attention : Il faut enregistrer les modi" +
                "fications pour prendre cette option en compte)";
            this.vTooltip1.SetToolTip(this.vCheckModificationEmetteur, "Autoriser la modification du bon émetteur en cas de surplus de quantité lors du Contrôle de stock");
            this.vCheckModificationEmetteur.UseVisualStyleBackColor = false;
            // 
            // vCheckNegatif
            // 
            this.vCheckNegatif.AutoSize = true;
            this.vCheckNegatif.ImageFromIconPack = null;
            this.vCheckNegatif.Location = new System.Drawing.Point(10, 6);
            this.vCheckNegatif.Name = "vCheckNegatif";
            this.vCheckNegatif.Size = new System.Drawing.Size(271, 17);
            this.vCheckNegatif.TabIndex = 1;
            this.vCheckNegatif.Text = "Autoriser des stocks négatifs au moment de la saisie";
            this.vTooltip1.SetToolTip(this.vCheckNegatif, "Autoriser des stocks négatifs au moment de la saisie");
            this.vCheckNegatif.UseVisualStyleBackColor = false;
            this.vCheckNegatif.Click += new System.EventHandler(this.vCheckNegatif_Click);
            // 
            // avTypeDefaut
            // 
            this.avTypeDefaut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avTypeDefaut.BackColor_ligne1 = System.Drawing.Color.FromArgb(((System.Int32)(((System.Byte)(220)))), ((System.Int32)(((System.Byte)(232)))), ((System.Int32)(((System.Byte)(255)))));
            this.avTypeDefaut.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTypeDefaut.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTypeDefaut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTypeDefaut.Enumeration = "";
            this.avTypeDefaut.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTypeDefaut.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTypeDefaut.FormattingEnabled = true;
            this.avTypeDefaut.Location = new System.Drawing.Point(222, 50);
            this.avTypeDefaut.Name = "avTypeDefaut";
            this.avTypeDefaut.Size = new System.Drawing.Size(520, 21);
            this.avTypeDefaut.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.avTypeDefaut, "Sélectionnez la méthode de travail correspondant a votre organisation");
            // 
            // vCheckAvance
            // 
            this.vCheckAvance.AutoSize = true;
            this.vCheckAvance.ImageFromIconPack = null;
            this.vCheckAvance.Location = new System.Drawing.Point(10, 29);
            this.vCheckAvance.Name = "vCheckAvance";
            this.vCheckAvance.Size = new System.Drawing.Size(113, 17);
            this.vCheckAvance.TabIndex = 0;
            this.vCheckAvance.Text = "Options Avancées";
            this.vTooltip1.SetToolTip(this.vCheckAvance, "Passer par les options avancées à chaque saisie");
            this.vCheckAvance.UseVisualStyleBackColor = false;
            // 
            // vTypeDefaut
            // 
            this.vTypeDefaut.AutoSize = true;
            this.vTypeDefaut.ImageFromIconPack = null;
            this.vTypeDefaut.Location = new System.Drawing.Point(10, 52);
            this.vTypeDefaut.Name = "vTypeDefaut";
            this.vTypeDefaut.Size = new System.Drawing.Size(101, 17);
            this.vTypeDefaut.TabIndex = 2;
            this.vTypeDefaut.Text = "Type par défaut";
            this.vTooltip1.SetToolTip(this.vTypeDefaut, "Type de mouvement par défaut");
            this.vTypeDefaut.UseVisualStyleBackColor = false;
            // 
            // vAppliquer
            // 
            this.vAppliquer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vAppliquer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.vAppliquer.IconSize = 32;
            this.vAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAppliquer.ImageFromIconPack = "Appliquer";
            this.vAppliquer.Location = new System.Drawing.Point(0, 602);
            this.vAppliquer.MultiLineLabel = true;
            this.vAppliquer.Name = "vAppliquer";
            this.vAppliquer.Size = new System.Drawing.Size(748, 30);
            this.vAppliquer.TabIndex = 8;
            this.vAppliquer.Text = "&Appliquer ces options pour chaque mouvement";
            this.vTooltip1.SetToolTip(this.vAppliquer, "");
            this.vAppliquer.UseVisualStyleBackColor = true;
            this.vAppliquer.Click += new System.EventHandler(this.vAppliquer_Click);
            // 
            // BEnteteAvancerMVT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vAppliquer);
            this.Controls.Add(this.vPanelAutre);
            this.Controls.Add(this.vChoixAutre);
            this.Controls.Add(this.vPanelPv);
            this.Controls.Add(this.vChoixCalPv);
            this.Controls.Add(this.vCalculTarif);
            this.Controls.Add(this.vChoixPa);
            this.Controls.Add(this.vPanelPolitique);
            this.Controls.Add(this.vChoixPoltique);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "BEnteteAvancerMVT";
            this.Size = new System.Drawing.Size(748, 632);
            this.vTooltip1.SetToolTip(this, "");
            this.UseWaitCursor = true;
            this.vPanelPolitique.ResumeLayout(false);
            this.vCalculTarif.ResumeLayout(false);
            this.vPanelPv.ResumeLayout(false);
            this.vPanelAutre.ResumeLayout(false);
            this.vPanelAutre.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
	}
}
