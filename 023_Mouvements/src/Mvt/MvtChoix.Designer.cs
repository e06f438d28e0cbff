namespace Mouvements.Mvt
{
    partial class MvtChoix
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LienSGBDM.UIs.FileSchema fileSoldeEntete;
        private VegaControl.VTooltip vTooltip1;
        private VegaControl.Block.VChoixBouton vChoixMvt;
        private VegaControl.VRadioButton vTransDirect;
        private VegaControl.VRadioButton vRetroMagasin;
        private VegaControl.VRadioButton vDemandeStock;
        private VegaControl.VRadioButton vCdeInterne;
        private VegaControl.VRadioButton vDevis;
        private VegaControl.VRadioButton vRetrocession;
        private VegaControl.VRadioButton vRetrocessionAvoir;
        private VegaControl.VRadioButton vCdeClient;
        private VegaControl.VRadioButton vRadioButton1;
        private VegaControl.VRadioButton vRadioButton2;
        private VegaControl.VRadioButton vRadioButton3;
        private VegaControl.VRadioButton vRadioButton4;
        private VegaControl.VRadioButton vRadioButton5;
        private VegaControl.VRadioButton vRadioButton6;
        private VegaControl.VRadioButton vRadioButton7;
        private VegaControl.VRadioButton vVteEnGros;
        private VegaControl.VRadioButton vDemandeStockRetro;
        private VegaControl.VRadioButton vCdeInterneRetro;
        private VegaControl.VRadioButton vRetourMarchandise;
        private VegaControl.VRadioButton vRetroMagasinCde;
        private VegaControl.VRadioButton vDemandeStockRetroCde;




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
            this.components = new System.ComponentModel.Container();
            this.fileSoldeEntete = new LienSGBDM.UIs.FileSchema(this.components);
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vChoixMvt = new VegaControl.Block.VChoixBouton();
            this.vTransDirect = new VegaControl.VRadioButton();
            this.vRetroMagasin = new VegaControl.VRadioButton();
            this.vDemandeStock = new VegaControl.VRadioButton();
            this.vCdeInterne = new VegaControl.VRadioButton();
            this.vDevis = new VegaControl.VRadioButton();
            this.vRetrocession = new VegaControl.VRadioButton();
            this.vRetrocessionAvoir = new VegaControl.VRadioButton();
            this.vCdeClient = new VegaControl.VRadioButton();
            this.vRadioButton1 = new VegaControl.VRadioButton();
            this.vRadioButton2 = new VegaControl.VRadioButton();
            this.vRadioButton3 = new VegaControl.VRadioButton();
            this.vRadioButton4 = new VegaControl.VRadioButton();
            this.vRadioButton5 = new VegaControl.VRadioButton();
            this.vRadioButton6 = new VegaControl.VRadioButton();
            this.vRadioButton7 = new VegaControl.VRadioButton();
            this.vVteEnGros = new VegaControl.VRadioButton();
            this.vDemandeStockRetro = new VegaControl.VRadioButton();
            this.vCdeInterneRetro = new VegaControl.VRadioButton();
            this.vRetourMarchandise = new VegaControl.VRadioButton();
            this.vRetroMagasinCde = new VegaControl.VRadioButton();
            this.vDemandeStockRetroCde = new VegaControl.VRadioButton();
            this.SuspendLayout();
            // 
            // fileSoldeEntete
            // 
            this.fileSoldeEntete.Table = "soldeentete";
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            // 
            // vChoixMvt
            // 
            this.vChoixMvt.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixMvt.Font = new System.Drawing.Font("Arial Black", 8.25F);

            this.vChoixMvt.IconSize = 32;
            this.vChoixMvt.ImageFromIconPack = null;
            this.vChoixMvt.Location = new System.Drawing.Point(0, 0);

            this.vChoixMvt.MultiLineLabel = true;
            this.vChoixMvt.Name = "vChoixMvt";
            this.vChoixMvt.Size = new System.Drawing.Size(748, 37);
            this.vChoixMvt.TabIndex = 0;
            this.vChoixMvt.TabStop = false;
            this.vChoixMvt.Text = "Type de mouvements";
            this.vChoixMvt.TitreInfo = "Type de mouvements";
            this.vTooltip1.SetToolTip(this.vChoixMvt, "");
            this.vChoixMvt.UseVisualStyleBackColor = true;
            // 
            // vTransDirect
            // 
            this.vTransDirect.Appearance = System.Windows.Forms.Appearance.Button;
            this.vTransDirect.Dock = System.Windows.Forms.DockStyle.Top;
            this.vTransDirect.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vTransDirect.Location = new System.Drawing.Point(0, 105);
            this.vTransDirect.Name = "vTransDirect";
            this.vTransDirect.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vTransDirect.Size = new System.Drawing.Size(748, 34);
            this.vTransDirect.TabIndex = 3;
            this.vTransDirect.Text = "Transfert de marchandises";
            this.vTooltip1.SetToolTip(this.vTransDirect, "");
            this.vTransDirect.UseVisualStyleBackColor = true;
            this.vTransDirect.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRetroMagasin
            // 
            this.vRetroMagasin.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRetroMagasin.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetroMagasin.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRetroMagasin.Location = new System.Drawing.Point(0, 139);
            this.vRetroMagasin.Name = "vRetroMagasin";
            this.vRetroMagasin.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRetroMagasin.Size = new System.Drawing.Size(748, 34);
            this.vRetroMagasin.TabIndex = 4;
            this.vRetroMagasin.Text = "Rétrocession de marchandises aux magasins";
            this.vTooltip1.SetToolTip(this.vRetroMagasin, "");
            this.vRetroMagasin.UseVisualStyleBackColor = true;
            this.vRetroMagasin.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vDemandeStock
            // 
            this.vDemandeStock.Appearance = System.Windows.Forms.Appearance.Button;
            this.vDemandeStock.Dock = System.Windows.Forms.DockStyle.Top;
            this.vDemandeStock.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vDemandeStock.Location = new System.Drawing.Point(0, 37);
            this.vDemandeStock.Name = "vDemandeStock";
            this.vDemandeStock.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vDemandeStock.Size = new System.Drawing.Size(748, 34);
            this.vDemandeStock.TabIndex = 1;
            this.vDemandeStock.Text = "Préparation de marchandises";
            this.vTooltip1.SetToolTip(this.vDemandeStock, "");
            this.vDemandeStock.UseVisualStyleBackColor = true;
            this.vDemandeStock.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vCdeInterne
            // 
            this.vCdeInterne.Appearance = System.Windows.Forms.Appearance.Button;
            this.vCdeInterne.Dock = System.Windows.Forms.DockStyle.Top;
            this.vCdeInterne.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vCdeInterne.Location = new System.Drawing.Point(0, 71);
            this.vCdeInterne.Name = "vCdeInterne";
            this.vCdeInterne.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vCdeInterne.Size = new System.Drawing.Size(748, 34);
            this.vCdeInterne.TabIndex = 2;
            this.vCdeInterne.Text = "Commande Interne de marchandises";
            this.vTooltip1.SetToolTip(this.vCdeInterne, "");
            this.vCdeInterne.UseVisualStyleBackColor = true;
            this.vCdeInterne.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vDevis
            // 
            this.vDevis.Appearance = System.Windows.Forms.Appearance.Button;
            this.vDevis.Dock = System.Windows.Forms.DockStyle.Top;
            this.vDevis.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vDevis.Location = new System.Drawing.Point(0, 173);
            this.vDevis.Name = "vDevis";
            this.vDevis.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vDevis.Size = new System.Drawing.Size(748, 34);
            this.vDevis.TabIndex = 5;
            this.vDevis.Text = "Devis clients";
            this.vTooltip1.SetToolTip(this.vDevis, "");
            this.vDevis.UseVisualStyleBackColor = true;
            this.vDevis.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRetrocession
            // 
            this.vRetrocession.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRetrocession.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetrocession.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRetrocession.Location = new System.Drawing.Point(0, 241);
            this.vRetrocession.Name = "vRetrocession";
            this.vRetrocession.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRetrocession.Size = new System.Drawing.Size(748, 34);
            this.vRetrocession.TabIndex = 7;
            this.vRetrocession.Text = "Rétrocession";
            this.vTooltip1.SetToolTip(this.vRetrocession, "");
            this.vRetrocession.UseVisualStyleBackColor = true;
            this.vRetrocession.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRetrocessionAvoir
            // 
            this.vRetrocessionAvoir.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRetrocessionAvoir.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetrocessionAvoir.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRetrocessionAvoir.Location = new System.Drawing.Point(0, 241);
            this.vRetrocessionAvoir.Name = "vRetrocession";
            this.vRetrocessionAvoir.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRetrocessionAvoir.Size = new System.Drawing.Size(748, 34);
            this.vRetrocessionAvoir.TabIndex = 7;
            this.vRetrocessionAvoir.Text = "Retour de marchandises rétrocédées";
            this.vTooltip1.SetToolTip(this.vRetrocessionAvoir, "");
            this.vRetrocessionAvoir.UseVisualStyleBackColor = true;
            this.vRetrocessionAvoir.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vCdeClient
            // 
            this.vCdeClient.Appearance = System.Windows.Forms.Appearance.Button;
            this.vCdeClient.Dock = System.Windows.Forms.DockStyle.Top;
            this.vCdeClient.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vCdeClient.Location = new System.Drawing.Point(0, 207);
            this.vCdeClient.Name = "vCdeClient";
            this.vCdeClient.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vCdeClient.Size = new System.Drawing.Size(748, 34);
            this.vCdeClient.TabIndex = 6;
            this.vCdeClient.Text = "Commande Client";
            this.vTooltip1.SetToolTip(this.vCdeClient, "");
            this.vCdeClient.UseVisualStyleBackColor = true;
            this.vCdeClient.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton1
            // 
            this.vRadioButton1.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton1.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton1.Location = new System.Drawing.Point(0, 309);
            this.vRadioButton1.Name = "vRadioButton1";
            this.vRadioButton1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton1.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton1.TabIndex = 8;
            this.vRadioButton1.Text = "Commande fournisseur";
            this.vTooltip1.SetToolTip(this.vRadioButton1, "");
            this.vRadioButton1.UseVisualStyleBackColor = true;
            this.vRadioButton1.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton2
            // 
            this.vRadioButton2.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton2.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton2.Location = new System.Drawing.Point(0, 343);
            this.vRadioButton2.Name = "vRadioButton2";
            this.vRadioButton2.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton2.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton2.TabIndex = 9;
            this.vRadioButton2.Text = "Réception fournisseur";
            this.vTooltip1.SetToolTip(this.vRadioButton2, "");
            this.vRadioButton2.UseVisualStyleBackColor = true;
            this.vRadioButton2.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton3
            // 
            this.vRadioButton3.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton3.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton3.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton3.Location = new System.Drawing.Point(0, 377);
            this.vRadioButton3.Name = "vRadioButton3";
            this.vRadioButton3.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton3.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton3.TabIndex = 10;
            this.vRadioButton3.Text = "Réception fournisseur sur commande";
            this.vTooltip1.SetToolTip(this.vRadioButton3, "");
            this.vRadioButton3.UseVisualStyleBackColor = true;
            this.vRadioButton3.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton4
            // 
            this.vRadioButton4.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton4.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton4.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton4.Location = new System.Drawing.Point(0, 411);
            this.vRadioButton4.Name = "vRadioButton4";
            this.vRadioButton4.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton4.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton4.TabIndex = 11;
            this.vRadioButton4.Text = "Correction de stock";
            this.vTooltip1.SetToolTip(this.vRadioButton4, "");
            this.vRadioButton4.UseVisualStyleBackColor = true;
            this.vRadioButton4.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton5
            // 
            this.vRadioButton5.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton5.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton5.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton5.Location = new System.Drawing.Point(0, 445);
            this.vRadioButton5.Name = "vRadioButton5";
            this.vRadioButton5.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton5.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton5.TabIndex = 12;
            this.vRadioButton5.Text = "Retour fournisseur";
            this.vTooltip1.SetToolTip(this.vRadioButton5, "");
            this.vRadioButton5.UseVisualStyleBackColor = true;
            this.vRadioButton5.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton6
            // 
            this.vRadioButton6.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton6.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton6.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton6.Location = new System.Drawing.Point(0, 479);
            this.vRadioButton6.Name = "vRadioButton6";
            this.vRadioButton6.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton6.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton6.TabIndex = 13;
            this.vRadioButton6.Text = "Demande d\'étiquette";
            this.vTooltip1.SetToolTip(this.vRadioButton6, "");
            this.vRadioButton6.UseVisualStyleBackColor = true;
            this.vRadioButton6.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRadioButton7
            // 
            this.vRadioButton7.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRadioButton7.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRadioButton7.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRadioButton7.Location = new System.Drawing.Point(0, 513);
            this.vRadioButton7.Name = "vRadioButton7";
            this.vRadioButton7.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRadioButton7.Size = new System.Drawing.Size(748, 34);
            this.vRadioButton7.TabIndex = 14;
            this.vRadioButton7.Text = "Changement de prix";
            this.vTooltip1.SetToolTip(this.vRadioButton7, "");
            this.vRadioButton7.UseVisualStyleBackColor = true;
            this.vRadioButton7.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vVteEnGros
            // 
            this.vVteEnGros.Appearance = System.Windows.Forms.Appearance.Button;
            this.vVteEnGros.Dock = System.Windows.Forms.DockStyle.Top;
            this.vVteEnGros.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vVteEnGros.Location = new System.Drawing.Point(0, 275);
            this.vVteEnGros.Name = "vVteEnGros";
            this.vVteEnGros.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vVteEnGros.Size = new System.Drawing.Size(748, 34);
            this.vVteEnGros.TabIndex = 15;
            this.vVteEnGros.Text = "Ventes en gros";
            this.vTooltip1.SetToolTip(this.vVteEnGros, "");
            this.vVteEnGros.UseVisualStyleBackColor = true;
            this.vVteEnGros.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vDemandeStockRetro
            // 
            this.vDemandeStockRetro.Appearance = System.Windows.Forms.Appearance.Button;
            this.vDemandeStockRetro.Dock = System.Windows.Forms.DockStyle.Top;
            this.vDemandeStockRetro.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vDemandeStockRetro.Location = new System.Drawing.Point(0, 547);
            this.vDemandeStockRetro.Name = "vDemandeStockRetro";
            this.vDemandeStockRetro.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vDemandeStockRetro.Size = new System.Drawing.Size(748, 34);
            this.vDemandeStockRetro.TabIndex = 16;
            this.vDemandeStockRetro.Text = "Préparation  de marchandises avec rétrocession";
            this.vTooltip1.SetToolTip(this.vDemandeStockRetro, "");
            this.vDemandeStockRetro.UseVisualStyleBackColor = true;
            this.vDemandeStockRetro.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vCdeInterneRetro
            // 
            this.vCdeInterneRetro.Appearance = System.Windows.Forms.Appearance.Button;
            this.vCdeInterneRetro.Dock = System.Windows.Forms.DockStyle.Top;
            this.vCdeInterneRetro.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vCdeInterneRetro.Location = new System.Drawing.Point(0, 581);
            this.vCdeInterneRetro.Name = "vCdeInterneRetro";
            this.vCdeInterneRetro.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vCdeInterneRetro.Size = new System.Drawing.Size(748, 34);
            this.vCdeInterneRetro.TabIndex = 17;
            this.vCdeInterneRetro.Text = "Commande Interne de marchandises avec rétrocession";
            this.vTooltip1.SetToolTip(this.vCdeInterneRetro, "");
            this.vCdeInterneRetro.UseVisualStyleBackColor = true;
            this.vCdeInterneRetro.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRetourMarchandise
            // 
            this.vRetourMarchandise.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRetourMarchandise.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetourMarchandise.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRetourMarchandise.Location = new System.Drawing.Point(0, 615);
            this.vRetourMarchandise.Name = "vRetourMarchandise";
            this.vRetourMarchandise.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRetourMarchandise.Size = new System.Drawing.Size(748, 34);
            this.vRetourMarchandise.TabIndex = 18;
            this.vRetourMarchandise.Text = "Retour de marchandises";
            this.vTooltip1.SetToolTip(this.vRetourMarchandise, "");
            this.vRetourMarchandise.UseVisualStyleBackColor = true;
            this.vRetourMarchandise.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vRetroMagasinCde
            // 
            this.vRetroMagasinCde.Appearance = System.Windows.Forms.Appearance.Button;
            this.vRetroMagasinCde.Dock = System.Windows.Forms.DockStyle.Top;
            this.vRetroMagasinCde.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vRetroMagasinCde.Location = new System.Drawing.Point(0, 649);
            this.vRetroMagasinCde.Name = "vRetroMagasinCde";
            this.vRetroMagasinCde.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vRetroMagasinCde.Size = new System.Drawing.Size(748, 34);
            this.vRetroMagasinCde.TabIndex = 19;
            this.vRetroMagasinCde.Text = "Rétrocession aux magasins sur commandes fournisseurs";
            this.vTooltip1.SetToolTip(this.vRetroMagasinCde, "");
            this.vRetroMagasinCde.UseVisualStyleBackColor = true;
            this.vRetroMagasinCde.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // vDemandeStockRetroCde
            // 
            this.vDemandeStockRetroCde.Appearance = System.Windows.Forms.Appearance.Button;
            this.vDemandeStockRetroCde.Dock = System.Windows.Forms.DockStyle.Top;
            this.vDemandeStockRetroCde.Font = new System.Drawing.Font("Arial", 12.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vDemandeStockRetroCde.Location = new System.Drawing.Point(0, 649);
            this.vDemandeStockRetroCde.Name = "vDemandeStockRetroCde";
            this.vDemandeStockRetroCde.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.vDemandeStockRetroCde.Size = new System.Drawing.Size(748, 34);
            this.vDemandeStockRetroCde.TabIndex = 19;
            this.vDemandeStockRetroCde.Text = "Préparation aux magasins sur commandes fournisseurs";
            this.vTooltip1.SetToolTip(this.vDemandeStockRetroCde, "");
            this.vDemandeStockRetroCde.UseVisualStyleBackColor = true;
            this.vDemandeStockRetroCde.Click += new System.EventHandler(this.vRadioButtonX_Click);
            // 
            // MvtChoix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vDemandeStockRetroCde);
            this.Controls.Add(this.vRetroMagasinCde);
            this.Controls.Add(this.vRetourMarchandise);
            this.Controls.Add(this.vCdeInterneRetro);
            this.Controls.Add(this.vDemandeStockRetro);
            this.Controls.Add(this.vRadioButton7);
            this.Controls.Add(this.vRadioButton6);
            this.Controls.Add(this.vRadioButton5);
            this.Controls.Add(this.vRadioButton4);
            this.Controls.Add(this.vRadioButton3);
            this.Controls.Add(this.vRadioButton2);
            this.Controls.Add(this.vRadioButton1);
            this.Controls.Add(this.vVteEnGros);
            this.Controls.Add(this.vRetrocession);
            this.Controls.Add(this.vRetrocessionAvoir);
            this.Controls.Add(this.vCdeClient);
            this.Controls.Add(this.vDevis);
            this.Controls.Add(this.vRetroMagasin);
            this.Controls.Add(this.vTransDirect);
            this.Controls.Add(this.vCdeInterne);
            this.Controls.Add(this.vDemandeStock);
            this.Controls.Add(this.vChoixMvt);
            this.Name = "MvtChoix";
            this.Size = new System.Drawing.Size(748, 789);
            this.vTooltip1.SetToolTip(this, "");
            this.ResumeLayout(false);

        }
        #endregion
    }
}
