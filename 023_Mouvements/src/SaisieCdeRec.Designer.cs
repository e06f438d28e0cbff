using AvForm;
using TelleLio;
using AvTextBox;
using Browse;
using Listes;
using LienSGBDM.UIs;
using RepGestionSQL;
using VegaControl;

namespace Mouvements
{
    partial class SaisieCdeRec
    {
		#region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bStyle1 = new Listes.BStyle();
            this.vButtonTemplateDelete = new VegaControl.VButton();
            this.vButtonTemplateCreate = new VegaControl.VButton();
            this.vPanelModele = new VegaControl.VPanel();
            this.avSelectModele1 = new SelectionUniversel.Control.AvSelectModele();
            this.vButtonReloadModele = new VegaControl.VButton();
            this.vButtonModifyModele = new VegaControl.VButton();
            this.fileCode = new LienSGBDM.UIs.FileSchema(this.components);
            this.vCheckBoxMemeParam = new VegaControl.VCheckBox();
            this.vCheckBoxMemeCrite = new VegaControl.VCheckBox();
            this.vCheckPhoto = new VegaControl.VCheckBox();
            this.vCheckBoxCreateModele = new VegaControl.VCheckBox();
            this.vPanelMarque = new VegaControl.VPanelFlow();
            this.avRechMarque = new AvTextBox.AvRecherche();
            this.bMarque1 = new Browse.BrowseColumnHeader();
            this.bMarque2 = new Browse.BrowseColumnHeader();
            this.bMarque3 = new Browse.BrowseColumnHeader();
            this.bMarque4 = new Browse.BrowseColumnHeader();
            this.bMarque5 = new Browse.BrowseColumnHeader();
            this.bMarque6 = new Browse.BrowseColumnHeader();
            this.vLabelMarque = new VegaControl.VLabel();
            this.vInfoModele = new VegaControl.VPanel();
            this.vlInfoModele = new VegaControl.VLabel();
            this.vInfoCritere = new VegaControl.VPanel();
            this.vlInfoCritere = new VegaControl.VLabel();
            this.bStyle2 = new Listes.BStyle();
            this.vButtonProgressif = new VegaControl.VButton();
            this.vNumericFournMulti = new VegaControl.VNumericUpDown();
            this.vButtonUnique = new VegaControl.VButton();
            this.vLabelMultiplicateur = new VegaControl.VLabel();
            this.vFlowPanelInfosModele = new VegaControl.VFlowPanelResize();
            this.vPanelZone = new VegaControl.VPanelFlow();
            this.schemaZone = new LienSGBDM.UIs.SchemaTextBox();
            this.fileModele = new LienSGBDM.UIs.FileSchema(this.components);
            this.vLabel1 = new VegaControl.VLabel();
            this.vPanelTVA = new VegaControl.VPanelFlow();
            this.avRechFileTVA = new AvTextBox.AvRechFile();
            this.vLabelTVA = new VegaControl.VLabel();
            this.vPanelRFS = new VegaControl.VPanelFlow();
            this.avRechFileRFS = new AvTextBox.AvRechFile();
            this.vLabelRFS = new VegaControl.VLabel();
            this.vPanelCat4 = new VegaControl.VPanelFlow();
            this.avCustomLabelCat4 = new AvTextBox.AvCustomLabel();
            this.avRechFileCat4 = new AvTextBox.AvRechFile();
            this.vPanelCat2 = new VegaControl.VPanelFlow();
            this.avCustomLabelCat2 = new AvTextBox.AvCustomLabel();
            this.avRechFileCat2 = new AvTextBox.AvRechFile();
            this.vPanelGT = new VegaControl.VPanelFlow();
            this.avRechFileGT = new AvTextBox.AvRechFile();
            this.vLabelGT = new VegaControl.VLabel();
            this.vPanelEtiquette = new VegaControl.VPanelFlow();
            this.avRechFileEtiquette = new AvTextBox.AvRechFile();
            this.vLabelEtiquette = new VegaControl.VLabel();
            this.vPanelCat1 = new VegaControl.VPanelFlow();
            this.avRechFileCat1 = new AvTextBox.AvRechFile();
            this.avCustomLabelCat1 = new AvTextBox.AvCustomLabel();
            this.vPanelCat3 = new VegaControl.VPanelFlow();
            this.avCustomLabelCat3 = new AvTextBox.AvCustomLabel();
            this.avRechFileCat3 = new AvTextBox.AvRechFile();
            this.vPanelLibelle = new VegaControl.VPanelFlow();
            this.schemaTextBoxLibModele = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabelLibModele = new VegaControl.VLabel();
            this.vSplitPhoto = new VegaControl.VSplitContainer();
            this.browseCriteres = new Mouvements.SaisieLignes.BrowseCritere();
            this.bColLibCrit = new Browse.BrowseColumnHeader();
            this.bNiveau1 = new Browse.BrowseColumnHeader();
            this.bNiveau2 = new Browse.BrowseColumnHeader();
            this.bNiveau3 = new Browse.BrowseColumnHeader();
            this.bNiveau4 = new Browse.BrowseColumnHeader();
            this.bSaison = new Browse.BrowseColumnHeader();
            this.bPrixDiff = new Browse.BrowseColumnHeader();
            this.bDateLiv1 = new Listes.BColumnHeader();
            this.bDateLiv2 = new Listes.BColumnHeader();
            this.bDateVte1 = new Listes.BColumnHeader();
            this.bDateVte2 = new Listes.BColumnHeader();
            this.bZonage = new Listes.BColumnHeader();
            this.diaporama1 = new SqlPhotosCollection.MiniPhoto.DiaporamaModele();
            this.TableSchemaArticle = new LienSGBDM.UIs.FileSchema(this.components);
            this.bStyleDisabledPrice = new Listes.BStyle();
            this.vTabControlQte = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.browseQte = new Mouvements.SaisieLignes.BrowseQte();
            this.bStyleDisabledQte = new Listes.BStyle();
            this.bStyleCde = new Listes.BStyle();
            this.bStyleCdeClient = new Listes.BStyle();
            this.bStyleVte = new Listes.BStyle();
            this.bStyleStock = new Listes.BStyle();
            this.bStyleSaisie = new Listes.BStyle();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.vTabPage3 = new VegaControl.VTabPage();
            this.tabPageInfosGen = new VegaControl.VTabPage();
            this.vAfficheurDonnee = new Mouvements.SaisieLignes.AfficheurDonnee();
            this.tabPageInfosCrits = new VegaControl.VTabPage();
            this.vCheckBoxInfoCdeCli = new VegaControl.VCheckBox();
            this.vCheckBoxInfoStocks = new VegaControl.VCheckBox();
            this.vCheckBoxInfoVentes = new VegaControl.VCheckBox();
            this.vCheckBoxInfoCommandes = new VegaControl.VCheckBox();
            this.browseInfos = new Mouvements.SaisieLignes.BrowseInfo();
            this.tabPageInfosPlan = new VegaControl.VTabPage();
            this.infoPlan1 = new PlanAchat.InfoPlan();
            this.vTabPageInfoRenta = new VegaControl.VTabPage();
            this.vInfosRenta = new Mouvements.SaisieLignes.InfosRentabilite();
            this.vTabSaisie = new VegaControl.VTabControl();
            this.vTabQte = new VegaControl.VTabPage();
            this.vFlowPanelResizeQte = new VegaControl.VFlowPanelResize();
            this.vPanelFlow1 = new VegaControl.VPanelFlow();
            this.avDateRef = new AvForm.AvDate();
            this.vModeleSuivie = new VegaControl.AvComboBoxEnum();
            this.vPanelWarCP = new VegaControl.VPanelFlow();
            this.vLWarningCP = new VegaControl.VLabel();
            this.vPanelFlowPlus = new VegaControl.VPanelFlow();
            this.vButton1 = new VegaControl.VButton();
            this.vButton2 = new VegaControl.VButton();
            this.vPanelFlowDate = new VegaControl.VPanelFlow();
            this.vreloaddate = new VegaControl.VButton();
            this.vAutreDate = new VegaControl.VButton();
            this.vLabelDatePrevLiv = new VegaControl.VLabel();
            this.avDatePrevLiv = new AvForm.AvDate();
            this.vPanelFlowMag = new VegaControl.VPanelFlow();
            this.avMagasinQTe = new AvTextBox.AvMagasin();
            this.vPanelFlowCrit = new VegaControl.VPanelFlow();
            this.avCritereManuel1 = new AvTextBox.AvCritereManuel();
            this.vTabPrix = new VegaControl.VTabPage();
            this.browsePrix = new Mouvements.SaisieLignes.BrowsePrix();
            this.vPanel1 = new VegaControl.VPanel();
            this.vCheckGratuit = new VegaControl.VCheckBox();
            this.vTabGencods = new VegaControl.VTabPage();
            this.avGencods1 = new TelleLio.Gencod.AvGencods();
            this.vTabArrondi = new VegaControl.VTabPage();
            this.controlArrondi1 = new Parametrage.Controls.ControlArrondi();
            this.vBlock1 = new VegaControl.VSplitContainer();
            this.vBlock2 = new VegaControl.VSplitContainer();
            this.vPanelBlock = new VegaControl.VPanel();
            this.vTabPage4 = new VegaControl.VTabPage();
            this.vPanel2 = new VegaControl.VPanel();
            this.vPanelModele.SuspendLayout();
            this.vPanelMarque.SuspendLayout();
            this.vInfoModele.SuspendLayout();
            this.vInfoCritere.SuspendLayout();
            this.vFlowPanelInfosModele.SuspendLayout();
            this.vPanelZone.SuspendLayout();
            this.vPanelTVA.SuspendLayout();
            this.vPanelRFS.SuspendLayout();
            this.vPanelCat4.SuspendLayout();
            this.vPanelCat2.SuspendLayout();
            this.vPanelGT.SuspendLayout();
            this.vPanelEtiquette.SuspendLayout();
            this.vPanelCat1.SuspendLayout();
            this.vPanelCat3.SuspendLayout();
            this.vPanelLibelle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitPhoto)).BeginInit();
            this.vSplitPhoto.Panel1.SuspendLayout();
            this.vSplitPhoto.Panel2.SuspendLayout();
            this.vSplitPhoto.SuspendLayout();
            this.vTabControlQte.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.tabPageInfosGen.SuspendLayout();
            this.tabPageInfosCrits.SuspendLayout();
            this.tabPageInfosPlan.SuspendLayout();
            this.vTabPageInfoRenta.SuspendLayout();
            this.vTabSaisie.SuspendLayout();
            this.vTabQte.SuspendLayout();
            this.vFlowPanelResizeQte.SuspendLayout();
            this.vPanelFlow1.SuspendLayout();
            this.vPanelWarCP.SuspendLayout();
            this.vPanelFlowPlus.SuspendLayout();
            this.vPanelFlowDate.SuspendLayout();
            this.vPanelFlowMag.SuspendLayout();
            this.vPanelFlowCrit.SuspendLayout();
            this.vTabPrix.SuspendLayout();
            this.vPanel1.SuspendLayout();
            this.vTabGencods.SuspendLayout();
            this.vTabArrondi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vBlock1)).BeginInit();
            this.vBlock1.Panel1.SuspendLayout();
            this.vBlock1.Panel2.SuspendLayout();
            this.vBlock1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vBlock2)).BeginInit();
            this.vBlock2.Panel1.SuspendLayout();
            this.vBlock2.Panel2.SuspendLayout();
            this.vBlock2.SuspendLayout();
            this.vPanelBlock.SuspendLayout();
            this.vPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableSchema
            // 
            this.TableSchema.Table = "code";
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.Red;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.ColorStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.Color.Red;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vButtonTemplateDelete
            // 
            this.vButtonTemplateDelete.IconSize = 32;
            this.vButtonTemplateDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateDelete.ImageFromIconPack = "Supprimer";
            this.vButtonTemplateDelete.Location = new System.Drawing.Point(284, 4);
            this.vButtonTemplateDelete.MultiLineLabel = true;
            this.vButtonTemplateDelete.Name = "vButtonTemplateDelete";
            this.vButtonTemplateDelete.Size = new System.Drawing.Size(90, 35);
            this.vButtonTemplateDelete.TabIndex = 2;
            this.vButtonTemplateDelete.Text = "&Supprimer";
            this.vToolTip.SetToolTip(this.vButtonTemplateDelete, "Supprime l\'enregistrement actuellement sélectionné");
            this.vButtonTemplateDelete.UseVisualStyleBackColor = true;
            this.vButtonTemplateDelete.Click += new System.EventHandler(this.vButtonTemplateDelete_Click);
            // 
            // vButtonTemplateCreate
            // 
            this.vButtonTemplateCreate.IconSize = 32;
            this.vButtonTemplateCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCreate.ImageFromIconPack = "Creer";
            this.vButtonTemplateCreate.Location = new System.Drawing.Point(200, 4);
            this.vButtonTemplateCreate.MultiLineLabel = true;
            this.vButtonTemplateCreate.Name = "vButtonTemplateCreate";
            this.vButtonTemplateCreate.Size = new System.Drawing.Size(80, 36);
            this.vButtonTemplateCreate.TabIndex = 1;
            this.vButtonTemplateCreate.Text = "&Créer";
            this.vToolTip.SetToolTip(this.vButtonTemplateCreate, "Crée un nouvel enregistrement");
            this.vButtonTemplateCreate.UseVisualStyleBackColor = true;
            this.vButtonTemplateCreate.Click += new System.EventHandler(this.vButtonTemplateCreate_Click);
            // 
            // vPanelModele
            // 
            this.vPanelModele.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelModele.Controls.Add(this.avSelectModele1);
            this.vPanelModele.Controls.Add(this.vButtonReloadModele);
            this.vPanelModele.Controls.Add(this.vButtonModifyModele);
            this.vPanelModele.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelModele.Location = new System.Drawing.Point(0, 0);
            this.vPanelModele.Name = "vPanelModele";
            this.vPanelModele.Size = new System.Drawing.Size(900, 26);
            this.vPanelModele.TabIndex = 0;
            // 
            // avSelectModele1
            // 
            this.avSelectModele1.AutoLoad = false;
            this.avSelectModele1.AutoSelect = false;
            this.avSelectModele1.BackColor = System.Drawing.SystemColors.Control;
            this.avSelectModele1.Location = new System.Drawing.Point(3, 1);
            this.avSelectModele1.Name = "avSelectModele1";
            this.avSelectModele1.Size = new System.Drawing.Size(649, 23);
            this.avSelectModele1.TabIndex = 7;
            this.vToolTip.SetToolTip(this.avSelectModele1, "(F2) pour créer un modèle facilement");
            this.avSelectModele1.DataValidated += new System.EventHandler(this.avSelectModele1_DataValidated);
            this.avSelectModele1.AvNonValidated += new System.EventHandler(this.avSelectModele1_AvNonValidated);
            this.avSelectModele1.EvValidated += new System.EventHandler(this.avSelectModele1_EvValidated);
            this.avSelectModele1.EvAvantOpenFicheStock += new System.EventHandler(this.avSelectModele1_EvAvantOpenFicheStock);
            this.avSelectModele1.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.avSelectModele1_EvRechercheTerminee);
            // 
            // vButtonReloadModele
            // 
            this.vButtonReloadModele.IconSize = 32;
            this.vButtonReloadModele.ImageFromIconPack = "Reload";
            this.vButtonReloadModele.Location = new System.Drawing.Point(684, 0);
            this.vButtonReloadModele.MultiLineLabel = true;
            this.vButtonReloadModele.Name = "vButtonReloadModele";
            this.vButtonReloadModele.Size = new System.Drawing.Size(21, 21);
            this.vButtonReloadModele.TabIndex = 4;
            this.vButtonReloadModele.TabStop = false;
            this.vToolTip.SetToolTip(this.vButtonReloadModele, "Rafraîchir");
            this.vButtonReloadModele.UseVisualStyleBackColor = true;
            this.vButtonReloadModele.Click += new System.EventHandler(this.vButtonReloadModele_Click);
            // 
            // vButtonModifyModele
            // 
            this.vButtonModifyModele.Enabled = false;
            this.vButtonModifyModele.IconSize = 32;
            this.vButtonModifyModele.ImageFromIconPack = "VModifier";
            this.vButtonModifyModele.Location = new System.Drawing.Point(659, 0);
            this.vButtonModifyModele.MultiLineLabel = true;
            this.vButtonModifyModele.Name = "vButtonModifyModele";
            this.vButtonModifyModele.Size = new System.Drawing.Size(21, 21);
            this.vButtonModifyModele.TabIndex = 3;
            this.vButtonModifyModele.TabStop = false;
            this.vToolTip.SetToolTip(this.vButtonModifyModele, "Modifier");
            this.vButtonModifyModele.UseVisualStyleBackColor = true;
            this.vButtonModifyModele.Click += new System.EventHandler(this.vButtonModifyModele_Click);
            // 
            // fileCode
            // 
            this.fileCode.Table = "code";
            // 
            // vCheckBoxMemeParam
            // 
            this.vCheckBoxMemeParam.AutoSize = true;
            this.vCheckBoxMemeParam.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxMemeParam.ImageFromIconPack = null;
            this.vCheckBoxMemeParam.Location = new System.Drawing.Point(173, 22);
            this.vCheckBoxMemeParam.Name = "vCheckBoxMemeParam";
            this.vCheckBoxMemeParam.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.vCheckBoxMemeParam.Size = new System.Drawing.Size(120, 17);
            this.vCheckBoxMemeParam.TabIndex = 1;
            this.vCheckBoxMemeParam.TabStop = false;
            this.vCheckBoxMemeParam.Text = "Mêmes paramètres ";
            this.vToolTip.SetToolTip(this.vCheckBoxMemeParam, "Utiliser les paramètres du modèle précédemment crée");
            this.vCheckBoxMemeParam.UseVisualStyleBackColor = true;
            this.vCheckBoxMemeParam.CheckedChanged += new System.EventHandler(this.vCheckBoxMemeParam_CheckedChanged);
            // 
            // vCheckBoxMemeCrite
            // 
            this.vCheckBoxMemeCrite.AutoSize = true;
            this.vCheckBoxMemeCrite.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxMemeCrite.ImageFromIconPack = null;
            this.vCheckBoxMemeCrite.Location = new System.Drawing.Point(0, 23);
            this.vCheckBoxMemeCrite.Name = "vCheckBoxMemeCrite";
            this.vCheckBoxMemeCrite.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.vCheckBoxMemeCrite.Size = new System.Drawing.Size(99, 17);
            this.vCheckBoxMemeCrite.TabIndex = 3;
            this.vCheckBoxMemeCrite.Text = "Mêmes critères";
            this.vCheckBoxMemeCrite.UseVisualStyleBackColor = true;
            this.vCheckBoxMemeCrite.CheckedChanged += new System.EventHandler(this.vCheckBoxMemeCrite_CheckedChanged);
            // 
            // vCheckPhoto
            // 
            this.vCheckPhoto.AutoSize = true;
            this.vCheckPhoto.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckPhoto.ImageFromIconPack = null;
            this.vCheckPhoto.Location = new System.Drawing.Point(103, 23);
            this.vCheckPhoto.Name = "vCheckPhoto";
            this.vCheckPhoto.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.vCheckPhoto.Size = new System.Drawing.Size(56, 17);
            this.vCheckPhoto.TabIndex = 3;
            this.vCheckPhoto.Text = "Photo";
            this.vCheckPhoto.UseVisualStyleBackColor = true;
            this.vCheckPhoto.CheckedChanged += new System.EventHandler(this.vCheckPhoto_CheckedChanged);
            // 
            // vCheckBoxCreateModele
            // 
            this.vCheckBoxCreateModele.AutoSize = true;
            this.vCheckBoxCreateModele.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxCreateModele.ImageFromIconPack = null;
            this.vCheckBoxCreateModele.Location = new System.Drawing.Point(0, 23);
            this.vCheckBoxCreateModele.Name = "vCheckBoxCreateModele";
            this.vCheckBoxCreateModele.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.vCheckBoxCreateModele.Size = new System.Drawing.Size(153, 17);
            this.vCheckBoxCreateModele.TabIndex = 0;
            this.vCheckBoxCreateModele.Text = "Créer un nouvea&u modèle ";
            this.vCheckBoxCreateModele.UseVisualStyleBackColor = true;
            this.vCheckBoxCreateModele.CheckedChanged += new System.EventHandler(this.vCheckBoxCreateModele_CheckedChanged);
            // 
            // vPanelMarque
            // 
            this.vPanelMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelMarque.Controls.Add(this.avRechMarque);
            this.vPanelMarque.Controls.Add(this.vLabelMarque);
            this.vPanelMarque.ListPos = 0;
            this.vPanelMarque.Location = new System.Drawing.Point(0, 0);
            this.vPanelMarque.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelMarque.MinWidth = 250;
            this.vPanelMarque.Name = "vPanelMarque";
            this.vPanelMarque.Size = new System.Drawing.Size(250, 25);
            this.vPanelMarque.TabIndex = 0;
            // 
            // avRechMarque
            // 
            this.avRechMarque.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechMarque.BackColor = System.Drawing.SystemColors.Control;
            this.avRechMarque.BaseModifier = "BaseSetup.ParamMarques, BaseSetup";
            this.avRechMarque.Champ = "nom";
            this.avRechMarque.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bMarque1,
            this.bMarque2,
            this.bMarque3,
            this.bMarque4,
            this.bMarque5,
            this.bMarque6});
            this.avRechMarque.Distinct = true;
            this.avRechMarque.FormSize = new System.Drawing.Size(500, 300);
            this.avRechMarque.GuidBrowse = "{65A60C98-2C17-448E-A498-59F3107244DD}";
            this.avRechMarque.IgnoreRef = "";
            this.avRechMarque.Location = new System.Drawing.Point(112, 0);
            this.avRechMarque.MaxLength = 0;
            this.avRechMarque.Name = "avRechMarque";
            this.avRechMarque.PreActiveRechereche = false;
            this.avRechMarque.RefInterne = "marque.no_marque";
            this.avRechMarque.Size = new System.Drawing.Size(135, 23);
            this.avRechMarque.SQLAddJointure = "LEFT JOIN lienfourmarque AS lfm ON(marque.no_marque = lfm.no_marque)";
            this.avRechMarque.SqlAddTable = "marque AS m LEFT JOIN lienfourmarque AS lfm ON (m.no_marque = lfm.no_marque)";
            this.avRechMarque.SqlChampDeReference = "m.no_marque";
            this.avRechMarque.TabIndex = 1;
            this.avRechMarque.Table = "marque";
            this.avRechMarque.Titre = "Sélection d\'une marque";
            this.avRechMarque.DataValidated += new System.EventHandler(this.avRechMarque_DataValidated);
            // 
            // bMarque1
            // 
            this.bMarque1.AutoGt = true;
            this.bMarque1.ChampSQL = "nom";
            this.bMarque1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque1.ColForeColor = System.Drawing.Color.Black;
            this.bMarque1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque1.IconPackImg = null;
            this.bMarque1.ImageIndex = 0;
            this.bMarque1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque1.Text = "Désignation";
            this.bMarque1.Width = 120;
            // 
            // bMarque2
            // 
            this.bMarque2.AutoGt = true;
            this.bMarque2.ChampSQL = "adresse1";
            this.bMarque2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque2.ColForeColor = System.Drawing.Color.Black;
            this.bMarque2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque2.IconPackImg = null;
            this.bMarque2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque2.Text = "Adresse";
            this.bMarque2.Width = 75;
            // 
            // bMarque3
            // 
            this.bMarque3.AutoGt = true;
            this.bMarque3.ChampSQL = "adresse2";
            this.bMarque3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque3.ColForeColor = System.Drawing.Color.Black;
            this.bMarque3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque3.IconPackImg = null;
            this.bMarque3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque3.Text = "Adresse (2)";
            this.bMarque3.Width = 75;
            // 
            // bMarque4
            // 
            this.bMarque4.AutoGt = true;
            this.bMarque4.ChampSQL = "adresse3";
            this.bMarque4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque4.ColForeColor = System.Drawing.Color.Black;
            this.bMarque4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque4.IconPackImg = null;
            this.bMarque4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque4.Text = "Adresse (3)";
            this.bMarque4.Width = 75;
            // 
            // bMarque5
            // 
            this.bMarque5.AutoGt = true;
            this.bMarque5.ChampSQL = "code_postal";
            this.bMarque5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque5.ColForeColor = System.Drawing.Color.Black;
            this.bMarque5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque5.IconPackImg = null;
            this.bMarque5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque5.Text = "Code postal";
            this.bMarque5.Width = 80;
            // 
            // bMarque6
            // 
            this.bMarque6.AutoGt = true;
            this.bMarque6.ChampSQL = "ville";
            this.bMarque6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque6.ColForeColor = System.Drawing.Color.Black;
            this.bMarque6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque6.FormatChamp = RepCommon.ColumnCasing.Premiere;
            this.bMarque6.IconPackImg = null;
            this.bMarque6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque6.Text = "Ville";
            this.bMarque6.Width = 75;
            // 
            // vLabelMarque
            // 
            this.vLabelMarque.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMarque.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMarque.Location = new System.Drawing.Point(3, 0);
            this.vLabelMarque.Name = "vLabelMarque";
            this.vLabelMarque.Size = new System.Drawing.Size(103, 21);
            this.vLabelMarque.TabIndex = 0;
            this.vLabelMarque.Text = "Marque";
            this.vLabelMarque.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vInfoModele
            // 
            this.vInfoModele.Controls.Add(this.vlInfoModele);
            this.vInfoModele.Controls.Add(this.vCheckBoxMemeParam);
            this.vInfoModele.Controls.Add(this.vCheckBoxCreateModele);
            this.vInfoModele.Dock = System.Windows.Forms.DockStyle.Top;
            this.vInfoModele.Location = new System.Drawing.Point(0, 0);
            this.vInfoModele.Name = "vInfoModele";
            this.vInfoModele.Size = new System.Drawing.Size(415, 45);
            this.vInfoModele.TabIndex = 3;
            // 
            // vlInfoModele
            // 
            this.vlInfoModele.Dock = System.Windows.Forms.DockStyle.Top;
            this.vlInfoModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vlInfoModele.Location = new System.Drawing.Point(0, 0);
            this.vlInfoModele.Name = "vlInfoModele";
            this.vlInfoModele.Size = new System.Drawing.Size(415, 23);
            this.vlInfoModele.TabIndex = 0;
            this.vlInfoModele.Text = "&Informations sur le modèle : ";
            this.vlInfoModele.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vInfoCritere
            // 
            this.vInfoCritere.Controls.Add(this.vlInfoCritere);
            this.vInfoCritere.Controls.Add(this.vCheckBoxMemeCrite);
            this.vInfoCritere.Controls.Add(this.vCheckPhoto);
            this.vInfoCritere.Controls.Add(this.vButtonTemplateDelete);
            this.vInfoCritere.Controls.Add(this.vButtonTemplateCreate);
            this.vInfoCritere.Dock = System.Windows.Forms.DockStyle.Top;
            this.vInfoCritere.Location = new System.Drawing.Point(0, 0);
            this.vInfoCritere.Name = "vInfoCritere";
            this.vInfoCritere.Size = new System.Drawing.Size(481, 45);
            this.vInfoCritere.TabIndex = 2;
            // 
            // vlInfoCritere
            // 
            this.vlInfoCritere.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vlInfoCritere.Location = new System.Drawing.Point(0, 0);
            this.vlInfoCritere.Name = "vlInfoCritere";
            this.vlInfoCritere.Size = new System.Drawing.Size(200, 23);
            this.vlInfoCritere.TabIndex = 0;
            this.vlInfoCritere.Text = "&Critères liés au modèle : ";
            this.vlInfoCritere.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vButtonProgressif
            // 
            this.vButtonProgressif.IconSize = 32;
            this.vButtonProgressif.ImageFromIconPack = null;
            this.vButtonProgressif.Location = new System.Drawing.Point(249, 5);
            this.vButtonProgressif.MultiLineLabel = true;
            this.vButtonProgressif.Name = "vButtonProgressif";
            this.vButtonProgressif.Size = new System.Drawing.Size(75, 21);
            this.vButtonProgressif.TabIndex = 3;
            this.vButtonProgressif.Text = "Progressif";
            this.vButtonProgressif.UseVisualStyleBackColor = true;
            this.vButtonProgressif.Click += new System.EventHandler(this.vButtonProgressif_Click);
            // 
            // vNumericFournMulti
            // 
            this.vNumericFournMulti.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericFournMulti.DecimalPlaces = 2;
            this.vNumericFournMulti.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericFournMulti.Location = new System.Drawing.Point(107, 6);
            this.vNumericFournMulti.Name = "vNumericFournMulti";
            this.vNumericFournMulti.Size = new System.Drawing.Size(55, 20);
            this.vNumericFournMulti.TabIndex = 1;
            // 
            // vButtonUnique
            // 
            this.vButtonUnique.IconSize = 32;
            this.vButtonUnique.ImageFromIconPack = null;
            this.vButtonUnique.Location = new System.Drawing.Point(168, 5);
            this.vButtonUnique.MultiLineLabel = true;
            this.vButtonUnique.Name = "vButtonUnique";
            this.vButtonUnique.Size = new System.Drawing.Size(75, 21);
            this.vButtonUnique.TabIndex = 2;
            this.vButtonUnique.Text = "Unique";
            this.vButtonUnique.UseVisualStyleBackColor = true;
            this.vButtonUnique.Click += new System.EventHandler(this.vButtonUnique_Click);
            // 
            // vLabelMultiplicateur
            // 
            this.vLabelMultiplicateur.AutoSize = true;
            this.vLabelMultiplicateur.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelMultiplicateur.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMultiplicateur.Location = new System.Drawing.Point(3, 9);
            this.vLabelMultiplicateur.Name = "vLabelMultiplicateur";
            this.vLabelMultiplicateur.Size = new System.Drawing.Size(69, 13);
            this.vLabelMultiplicateur.TabIndex = 0;
            this.vLabelMultiplicateur.Text = "M&ultiplicateur";
            // 
            // vFlowPanelInfosModele
            // 
            this.vFlowPanelInfosModele.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelZone);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelMarque);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelTVA);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelRFS);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelCat4);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelCat2);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelGT);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelEtiquette);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelCat1);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelCat3);
            this.vFlowPanelInfosModele.Controls.Add(this.vPanelLibelle);
            this.vFlowPanelInfosModele.Dock = System.Windows.Forms.DockStyle.Top;
            this.vFlowPanelInfosModele.Enabled = false;
            this.vFlowPanelInfosModele.Location = new System.Drawing.Point(0, 45);
            this.vFlowPanelInfosModele.Name = "vFlowPanelInfosModele";
            this.vFlowPanelInfosModele.Size = new System.Drawing.Size(415, 158);
            this.vFlowPanelInfosModele.TabIndex = 2;
            this.vFlowPanelInfosModele.Resize += new System.EventHandler(this.vFlowPanelInfosModele_Resize);
            // 
            // vPanelZone
            // 
            this.vPanelZone.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelZone.Controls.Add(this.schemaZone);
            this.vPanelZone.Controls.Add(this.vLabel1);
            this.vPanelZone.ListPos = 10;
            this.vPanelZone.Location = new System.Drawing.Point(10, 133);
            this.vPanelZone.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelZone.MinWidth = 250;
            this.vPanelZone.Name = "vPanelZone";
            this.vPanelZone.Size = new System.Drawing.Size(250, 25);
            this.vPanelZone.TabIndex = 10;
            // 
            // schemaZone
            // 
            this.schemaZone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.schemaZone.Champs = "zonage";
            this.schemaZone.FileSchema = this.fileModele;
            this.schemaZone.ForceColor = false;
            this.schemaZone.Location = new System.Drawing.Point(112, 0);
            this.schemaZone.Name = "schemaZone";
            this.schemaZone.Size = new System.Drawing.Size(133, 20);
            this.schemaZone.SupportTransparency = false;
            this.schemaZone.TabIndex = 1;
            this.schemaZone.TextInterieur = "";
            this.schemaZone.TextChanged += new System.EventHandler(this.schemaZone_TextChanged);
            // 
            // fileModele
            // 
            this.fileModele.Table = "modele";
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 0);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(103, 21);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Zonage";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPanelTVA
            // 
            this.vPanelTVA.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelTVA.Controls.Add(this.avRechFileTVA);
            this.vPanelTVA.Controls.Add(this.vLabelTVA);
            this.vPanelTVA.ListPos = 7;
            this.vPanelTVA.Location = new System.Drawing.Point(250, 81);
            this.vPanelTVA.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelTVA.MinWidth = 250;
            this.vPanelTVA.Name = "vPanelTVA";
            this.vPanelTVA.Size = new System.Drawing.Size(250, 25);
            this.vPanelTVA.TabIndex = 7;
            // 
            // avRechFileTVA
            // 
            this.avRechFileTVA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileTVA.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileTVA.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileTVA.IgnoreRef = "";
            this.avRechFileTVA.Location = new System.Drawing.Point(112, 0);
            this.avRechFileTVA.MaxLength = 0;
            this.avRechFileTVA.Name = "avRechFileTVA";
            this.avRechFileTVA.Size = new System.Drawing.Size(135, 23);
            this.avRechFileTVA.TabIndex = 1;
            this.avRechFileTVA.TableToUse = AvTextBox.AvRechFile.table.TVA;
            this.avRechFileTVA.Tag = "";
            this.avRechFileTVA.DataValidated += new System.EventHandler(this.avRechFileTVA_DataValidated);
            // 
            // vLabelTVA
            // 
            this.vLabelTVA.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTVA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTVA.Location = new System.Drawing.Point(3, 0);
            this.vLabelTVA.Name = "vLabelTVA";
            this.vLabelTVA.Size = new System.Drawing.Size(103, 21);
            this.vLabelTVA.TabIndex = 0;
            this.vLabelTVA.Text = "Code TVA";
            this.vLabelTVA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPanelRFS
            // 
            this.vPanelRFS.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelRFS.Controls.Add(this.avRechFileRFS);
            this.vPanelRFS.Controls.Add(this.vLabelRFS);
            this.vPanelRFS.ListPos = 6;
            this.vPanelRFS.Location = new System.Drawing.Point(0, 81);
            this.vPanelRFS.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelRFS.MinWidth = 250;
            this.vPanelRFS.Name = "vPanelRFS";
            this.vPanelRFS.Size = new System.Drawing.Size(250, 25);
            this.vPanelRFS.TabIndex = 6;
            // 
            // avRechFileRFS
            // 
            this.avRechFileRFS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileRFS.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileRFS.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileRFS.IgnoreRef = "";
            this.avRechFileRFS.Location = new System.Drawing.Point(112, 0);
            this.avRechFileRFS.MaxLength = 0;
            this.avRechFileRFS.Name = "avRechFileRFS";
            this.avRechFileRFS.Size = new System.Drawing.Size(135, 23);
            this.avRechFileRFS.TabIndex = 0;
            this.avRechFileRFS.TableToUse = AvTextBox.AvRechFile.table.RFS;
            this.avRechFileRFS.Tag = "";
            this.avRechFileRFS.DataValidated += new System.EventHandler(this.avRechFileRFS_DataValidated);
            // 
            // vLabelRFS
            // 
            this.vLabelRFS.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelRFS.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelRFS.Location = new System.Drawing.Point(3, 0);
            this.vLabelRFS.Name = "vLabelRFS";
            this.vLabelRFS.Size = new System.Drawing.Size(103, 21);
            this.vLabelRFS.TabIndex = 0;
            this.vLabelRFS.Text = "Code RFS";
            this.vLabelRFS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPanelCat4
            // 
            this.vPanelCat4.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat4.Controls.Add(this.avCustomLabelCat4);
            this.vPanelCat4.Controls.Add(this.avRechFileCat4);
            this.vPanelCat4.ListPos = 5;
            this.vPanelCat4.Location = new System.Drawing.Point(250, 57);
            this.vPanelCat4.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelCat4.MinWidth = 250;
            this.vPanelCat4.Name = "vPanelCat4";
            this.vPanelCat4.Size = new System.Drawing.Size(250, 25);
            this.vPanelCat4.TabIndex = 5;
            // 
            // avCustomLabelCat4
            // 
            this.avCustomLabelCat4.BackColor = System.Drawing.SystemColors.Control;
            this.avCustomLabelCat4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avCustomLabelCat4.Location = new System.Drawing.Point(3, 0);
            this.avCustomLabelCat4.Name = "avCustomLabelCat4";
            this.avCustomLabelCat4.Size = new System.Drawing.Size(103, 21);
            this.avCustomLabelCat4.TabIndex = 0;
            this.avCustomLabelCat4.TableNumber = AvTextBox.AvCustomLabel.table.Cat4;
            this.avCustomLabelCat4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avRechFileCat4
            // 
            this.avRechFileCat4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileCat4.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileCat4.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileCat4.IgnoreRef = "";
            this.avRechFileCat4.Location = new System.Drawing.Point(112, 0);
            this.avRechFileCat4.MaxLength = 0;
            this.avRechFileCat4.ModeCreation = true;
            this.avRechFileCat4.Name = "avRechFileCat4";
            this.avRechFileCat4.Size = new System.Drawing.Size(135, 23);
            this.avRechFileCat4.TabIndex = 1;
            this.avRechFileCat4.TableToUse = AvTextBox.AvRechFile.table.CAT4;
            this.avRechFileCat4.Tag = "";
            this.avRechFileCat4.DataValidated += new System.EventHandler(this.avRechFileCat4_DataValidated);
            this.avRechFileCat4.AvValidated += new System.EventHandler(this.avRechFileCat4_AvValidated);
            // 
            // vPanelCat2
            // 
            this.vPanelCat2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat2.Controls.Add(this.avCustomLabelCat2);
            this.vPanelCat2.Controls.Add(this.avRechFileCat2);
            this.vPanelCat2.ListPos = 3;
            this.vPanelCat2.Location = new System.Drawing.Point(250, 27);
            this.vPanelCat2.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelCat2.MinWidth = 250;
            this.vPanelCat2.Name = "vPanelCat2";
            this.vPanelCat2.Size = new System.Drawing.Size(250, 25);
            this.vPanelCat2.TabIndex = 3;
            // 
            // avCustomLabelCat2
            // 
            this.avCustomLabelCat2.BackColor = System.Drawing.SystemColors.Control;
            this.avCustomLabelCat2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avCustomLabelCat2.Location = new System.Drawing.Point(3, 0);
            this.avCustomLabelCat2.Name = "avCustomLabelCat2";
            this.avCustomLabelCat2.Size = new System.Drawing.Size(103, 21);
            this.avCustomLabelCat2.TabIndex = 0;
            this.avCustomLabelCat2.TableNumber = AvTextBox.AvCustomLabel.table.Cat2;
            this.avCustomLabelCat2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avRechFileCat2
            // 
            this.avRechFileCat2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileCat2.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileCat2.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileCat2.IgnoreRef = "";
            this.avRechFileCat2.Location = new System.Drawing.Point(112, 0);
            this.avRechFileCat2.MaxLength = 0;
            this.avRechFileCat2.ModeCreation = true;
            this.avRechFileCat2.Name = "avRechFileCat2";
            this.avRechFileCat2.Size = new System.Drawing.Size(135, 23);
            this.avRechFileCat2.TabIndex = 1;
            this.avRechFileCat2.TableToUse = AvTextBox.AvRechFile.table.CAT2;
            this.avRechFileCat2.Tag = "";
            this.avRechFileCat2.DataValidated += new System.EventHandler(this.avRechFileCat2_DataValidated);
            this.avRechFileCat2.AvValidated += new System.EventHandler(this.avRechFileCat2_AvValidated);
            // 
            // vPanelGT
            // 
            this.vPanelGT.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelGT.Controls.Add(this.avRechFileGT);
            this.vPanelGT.Controls.Add(this.vLabelGT);
            this.vPanelGT.ListPos = 8;
            this.vPanelGT.Location = new System.Drawing.Point(0, 108);
            this.vPanelGT.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelGT.MinWidth = 250;
            this.vPanelGT.Name = "vPanelGT";
            this.vPanelGT.Size = new System.Drawing.Size(250, 25);
            this.vPanelGT.TabIndex = 8;
            // 
            // avRechFileGT
            // 
            this.avRechFileGT.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileGT.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileGT.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileGT.IgnoreRef = "";
            this.avRechFileGT.Location = new System.Drawing.Point(112, 0);
            this.avRechFileGT.MaxLength = 0;
            this.avRechFileGT.Name = "avRechFileGT";
            this.avRechFileGT.Size = new System.Drawing.Size(135, 23);
            this.avRechFileGT.TabIndex = 1;
            this.avRechFileGT.TableToUse = AvTextBox.AvRechFile.table.Grille_taille;
            this.avRechFileGT.Tag = "";
            this.avRechFileGT.DataValidated += new System.EventHandler(this.avRechFileGT_DataValidated);
            // 
            // vLabelGT
            // 
            this.vLabelGT.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelGT.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelGT.Location = new System.Drawing.Point(3, 0);
            this.vLabelGT.Name = "vLabelGT";
            this.vLabelGT.Size = new System.Drawing.Size(103, 21);
            this.vLabelGT.TabIndex = 0;
            this.vLabelGT.Text = "Grille de tailles";
            this.vLabelGT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPanelEtiquette
            // 
            this.vPanelEtiquette.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelEtiquette.Controls.Add(this.avRechFileEtiquette);
            this.vPanelEtiquette.Controls.Add(this.vLabelEtiquette);
            this.vPanelEtiquette.ListPos = 9;
            this.vPanelEtiquette.Location = new System.Drawing.Point(250, 108);
            this.vPanelEtiquette.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelEtiquette.MinWidth = 250;
            this.vPanelEtiquette.Name = "vPanelEtiquette";
            this.vPanelEtiquette.Size = new System.Drawing.Size(250, 25);
            this.vPanelEtiquette.TabIndex = 9;
            // 
            // avRechFileEtiquette
            // 
            this.avRechFileEtiquette.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileEtiquette.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileEtiquette.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileEtiquette.IgnoreRef = "";
            this.avRechFileEtiquette.Location = new System.Drawing.Point(112, 0);
            this.avRechFileEtiquette.MaxLength = 0;
            this.avRechFileEtiquette.Name = "avRechFileEtiquette";
            this.avRechFileEtiquette.Size = new System.Drawing.Size(135, 23);
            this.avRechFileEtiquette.TabIndex = 1;
            this.avRechFileEtiquette.TableToUse = AvTextBox.AvRechFile.table.ETQ2;
            this.avRechFileEtiquette.Tag = "";
            this.avRechFileEtiquette.DataValidated += new System.EventHandler(this.avRechFileEtiquette_DataValidated);
            // 
            // vLabelEtiquette
            // 
            this.vLabelEtiquette.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelEtiquette.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelEtiquette.Location = new System.Drawing.Point(3, 0);
            this.vLabelEtiquette.Name = "vLabelEtiquette";
            this.vLabelEtiquette.Size = new System.Drawing.Size(103, 21);
            this.vLabelEtiquette.TabIndex = 0;
            this.vLabelEtiquette.Text = "Code étiquette";
            this.vLabelEtiquette.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPanelCat1
            // 
            this.vPanelCat1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat1.Controls.Add(this.avRechFileCat1);
            this.vPanelCat1.Controls.Add(this.avCustomLabelCat1);
            this.vPanelCat1.ListPos = 2;
            this.vPanelCat1.Location = new System.Drawing.Point(0, 27);
            this.vPanelCat1.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelCat1.MinWidth = 250;
            this.vPanelCat1.Name = "vPanelCat1";
            this.vPanelCat1.Size = new System.Drawing.Size(250, 25);
            this.vPanelCat1.TabIndex = 2;
            // 
            // avRechFileCat1
            // 
            this.avRechFileCat1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileCat1.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileCat1.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileCat1.IgnoreRef = "";
            this.avRechFileCat1.Location = new System.Drawing.Point(112, 0);
            this.avRechFileCat1.MaxLength = 0;
            this.avRechFileCat1.ModeCreation = true;
            this.avRechFileCat1.Name = "avRechFileCat1";
            this.avRechFileCat1.Size = new System.Drawing.Size(135, 23);
            this.avRechFileCat1.TabIndex = 1;
            this.avRechFileCat1.TableToUse = AvTextBox.AvRechFile.table.Cat1;
            this.avRechFileCat1.Tag = "";
            this.avRechFileCat1.DataValidated += new System.EventHandler(this.avRechFileCat1_DataValidated);
            this.avRechFileCat1.AvValidated += new System.EventHandler(this.avRechFileCat1_AvValidated);
            // 
            // avCustomLabelCat1
            // 
            this.avCustomLabelCat1.BackColor = System.Drawing.SystemColors.Control;
            this.avCustomLabelCat1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avCustomLabelCat1.Location = new System.Drawing.Point(3, 0);
            this.avCustomLabelCat1.Name = "avCustomLabelCat1";
            this.avCustomLabelCat1.Size = new System.Drawing.Size(103, 21);
            this.avCustomLabelCat1.TabIndex = 0;
            this.avCustomLabelCat1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPanelCat3
            // 
            this.vPanelCat3.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelCat3.Controls.Add(this.avCustomLabelCat3);
            this.vPanelCat3.Controls.Add(this.avRechFileCat3);
            this.vPanelCat3.ListPos = 4;
            this.vPanelCat3.Location = new System.Drawing.Point(0, 54);
            this.vPanelCat3.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelCat3.MinWidth = 250;
            this.vPanelCat3.Name = "vPanelCat3";
            this.vPanelCat3.Size = new System.Drawing.Size(250, 26);
            this.vPanelCat3.TabIndex = 4;
            // 
            // avCustomLabelCat3
            // 
            this.avCustomLabelCat3.BackColor = System.Drawing.SystemColors.Control;
            this.avCustomLabelCat3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.avCustomLabelCat3.Location = new System.Drawing.Point(3, 0);
            this.avCustomLabelCat3.Name = "avCustomLabelCat3";
            this.avCustomLabelCat3.Size = new System.Drawing.Size(103, 21);
            this.avCustomLabelCat3.TabIndex = 0;
            this.avCustomLabelCat3.TableNumber = AvTextBox.AvCustomLabel.table.Cat3;
            this.avCustomLabelCat3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avRechFileCat3
            // 
            this.avRechFileCat3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.avRechFileCat3.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileCat3.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileCat3.IgnoreRef = "";
            this.avRechFileCat3.Location = new System.Drawing.Point(112, 0);
            this.avRechFileCat3.MaxLength = 0;
            this.avRechFileCat3.ModeCreation = true;
            this.avRechFileCat3.Name = "avRechFileCat3";
            this.avRechFileCat3.Size = new System.Drawing.Size(135, 23);
            this.avRechFileCat3.TabIndex = 1;
            this.avRechFileCat3.TableToUse = AvTextBox.AvRechFile.table.CAT3;
            this.avRechFileCat3.Tag = "";
            this.avRechFileCat3.DataValidated += new System.EventHandler(this.avRechFileCat3_DataValidated);
            this.avRechFileCat3.AvValidated += new System.EventHandler(this.avRechFileCat3_AvValidated);
            // 
            // vPanelLibelle
            // 
            this.vPanelLibelle.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelLibelle.Controls.Add(this.schemaTextBoxLibModele);
            this.vPanelLibelle.Controls.Add(this.vLabelLibModele);
            this.vPanelLibelle.ListPos = 1;
            this.vPanelLibelle.Location = new System.Drawing.Point(250, 0);
            this.vPanelLibelle.MinimumSize = new System.Drawing.Size(250, 25);
            this.vPanelLibelle.MinWidth = 250;
            this.vPanelLibelle.Name = "vPanelLibelle";
            this.vPanelLibelle.Size = new System.Drawing.Size(250, 25);
            this.vPanelLibelle.TabIndex = 1;
            // 
            // schemaTextBoxLibModele
            // 
            this.schemaTextBoxLibModele.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.schemaTextBoxLibModele.Champs = "libelle";
            this.schemaTextBoxLibModele.FileSchema = this.fileModele;
            this.schemaTextBoxLibModele.ForceColor = false;
            this.schemaTextBoxLibModele.Location = new System.Drawing.Point(112, 0);
            this.schemaTextBoxLibModele.Name = "schemaTextBoxLibModele";
            this.schemaTextBoxLibModele.Size = new System.Drawing.Size(133, 20);
            this.schemaTextBoxLibModele.SupportTransparency = false;
            this.schemaTextBoxLibModele.TabIndex = 1;
            this.schemaTextBoxLibModele.TextInterieur = "";
            this.schemaTextBoxLibModele.TextChanged += new System.EventHandler(this.schemaTextBoxLibModele_TextChanged);
            // 
            // vLabelLibModele
            // 
            this.vLabelLibModele.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelLibModele.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelLibModele.Location = new System.Drawing.Point(3, 0);
            this.vLabelLibModele.Name = "vLabelLibModele";
            this.vLabelLibModele.Size = new System.Drawing.Size(103, 21);
            this.vLabelLibModele.TabIndex = 0;
            this.vLabelLibModele.Text = "Libellé du modèle";
            this.vLabelLibModele.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vSplitPhoto
            // 
            this.vSplitPhoto.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitPhoto.Location = new System.Drawing.Point(0, 45);
            this.vSplitPhoto.Name = "vSplitPhoto";
            // 
            // vSplitPhoto.Panel1
            // 
            this.vSplitPhoto.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitPhoto.Panel1.Controls.Add(this.browseCriteres);
            // 
            // vSplitPhoto.Panel2
            // 
            this.vSplitPhoto.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitPhoto.Panel2.Controls.Add(this.diaporama1);
            this.vSplitPhoto.Size = new System.Drawing.Size(481, 155);
            this.vSplitPhoto.SplitterDistance = 309;
            this.vSplitPhoto.TabIndex = 3;
            this.vSplitPhoto.TabStop = false;
            // 
            // browseCriteres
            // 
            this.browseCriteres.ActiveLecture = false;
            this.browseCriteres.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseCriteres.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseCriteres.BClone = null;
            this.browseCriteres.BCreer = null;
            this.browseCriteres.BModifier = null;
            this.browseCriteres.BSelect = null;
            this.browseCriteres.BSupprimer = null;
            this.browseCriteres.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseCriteres.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseCriteres.ColorGrille = System.Drawing.Color.LightGray;
            this.browseCriteres.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browseCriteres.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseCriteres.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browseCriteres.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseCriteres.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColLibCrit,
            this.bNiveau1,
            this.bNiveau2,
            this.bNiveau3,
            this.bNiveau4,
            this.bSaison,
            this.bPrixDiff,
            this.bDateLiv1,
            this.bDateLiv2,
            this.bDateVte1,
            this.bDateVte2,
            this.bZonage});
            this.browseCriteres.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseCriteres.FenetrePop = false;
            this.browseCriteres.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseCriteres.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseCriteres.Location = new System.Drawing.Point(0, 0);
            this.browseCriteres.Metro = false;
            this.browseCriteres.Name = "browseCriteres";
            this.browseCriteres.NBColonne = 13;
            this.browseCriteres.NomDeSauveGarde = "RecCdeCritere";
            this.browseCriteres.SaisieBox = true;
            this.browseCriteres.SelectNiveauTree = 0;
            this.browseCriteres.Size = new System.Drawing.Size(309, 155);
            this.browseCriteres.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1});
            this.browseCriteres.TabIndex = 0;
            this.browseCriteres.TailleHeader = 20;
            this.browseCriteres.Tailleligne = 18;
            this.browseCriteres.TailleSupHeader = 20;
            this.browseCriteres.Text = "browse1";
            this.browseCriteres.TreeColumn = null;
            this.browseCriteres.TypeFormSaisie = "";
            this.browseCriteres.ApresConstructionListe += new Listes.EventBrowse(this.browseCriteres_ApresConstructionListe);
            this.browseCriteres.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.browseCriteres_EvCheckBoxChange);
            this.browseCriteres.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseCriteres_SelectedIndexChanged);
            this.browseCriteres.ChangeColonneDePlace += new Listes.BListView.PChangeColonneDePlace(this.browseCriteres_ChangeColonneDePlace);
            this.browseCriteres.ValideChampSaisie += new Listes.BListView.PEdit(this.browseCriteres_ValideChampSaisie);
            this.browseCriteres.CanEditLine += new Listes.BListView.PEdit(this.browseCriteres_CanEditLine);
            // 
            // bColLibCrit
            // 
            this.bColLibCrit.AutoGt = true;
            this.bColLibCrit.ChampSQL = "c.libelle";
            this.bColLibCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColLibCrit.ColForeColor = System.Drawing.Color.Black;
            this.bColLibCrit.ColonneEdit = true;
            this.bColLibCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColLibCrit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColLibCrit.IconPackImg = null;
            this.bColLibCrit.ListView = this.browseCriteres;
            this.bColLibCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColLibCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColLibCrit.Text = "Libellé";
            this.bColLibCrit.Width = 100;
            // 
            // bNiveau1
            // 
            this.bNiveau1.AutoGt = true;
            this.bNiveau1.ChampSQL = "n1.libelle, n1.no_niveau1";
            this.bNiveau1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau1.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau1.ColonneEdit = true;
            this.bNiveau1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau1.IconPackImg = null;
            this.bNiveau1.ImageIndex = 0;
            this.bNiveau1.ListView = this.browseCriteres;
            this.bNiveau1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau1.Text = "Niveau 1";
            this.bNiveau1.TypeSaisie = 1;
            this.bNiveau1.Width = 100;
            // 
            // bNiveau2
            // 
            this.bNiveau2.AutoGt = true;
            this.bNiveau2.ChampSQL = "n2.libelle, n2.no_niveau2";
            this.bNiveau2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau2.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau2.ColonneEdit = true;
            this.bNiveau2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau2.IconPackImg = null;
            this.bNiveau2.ImageIndex = 0;
            this.bNiveau2.ListView = this.browseCriteres;
            this.bNiveau2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau2.Text = "Niveau 2";
            this.bNiveau2.TypeSaisie = 2;
            this.bNiveau2.Width = 100;
            // 
            // bNiveau3
            // 
            this.bNiveau3.AutoGt = true;
            this.bNiveau3.ChampSQL = "n3.libelle, n3.no_niveau3";
            this.bNiveau3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau3.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau3.ColonneEdit = true;
            this.bNiveau3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau3.IconPackImg = null;
            this.bNiveau3.ImageIndex = 0;
            this.bNiveau3.ListView = this.browseCriteres;
            this.bNiveau3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau3.Text = "Niveau 3";
            this.bNiveau3.TypeSaisie = 3;
            this.bNiveau3.Width = 100;
            // 
            // bNiveau4
            // 
            this.bNiveau4.AutoGt = true;
            this.bNiveau4.ChampSQL = "n4.libelle, n4.no_niveau4";
            this.bNiveau4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau4.ColForeColor = System.Drawing.Color.Black;
            this.bNiveau4.ColonneEdit = true;
            this.bNiveau4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNiveau4.IconPackImg = null;
            this.bNiveau4.ImageIndex = 0;
            this.bNiveau4.ListView = this.browseCriteres;
            this.bNiveau4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bNiveau4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bNiveau4.Text = "Niveau 4";
            this.bNiveau4.TypeSaisie = 4;
            this.bNiveau4.Width = 100;
            // 
            // bSaison
            // 
            this.bSaison.AutoGt = true;
            this.bSaison.ChampSQL = "s.libelle, s.no_saison";
            this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSaison.ColForeColor = System.Drawing.Color.Black;
            this.bSaison.ColonneEdit = true;
            this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSaison.IconPackImg = null;
            this.bSaison.ListView = this.browseCriteres;
            this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bSaison.Text = "Saison";
            this.bSaison.TypeSaisie = 6;
            this.bSaison.Width = 100;
            // 
            // bPrixDiff
            // 
            this.bPrixDiff.AutoGt = true;
            this.bPrixDiff.AutoTrie = false;
            this.bPrixDiff.ChampSQL = "c.pm";
            this.bPrixDiff.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bPrixDiff.CheckBox = true;
            this.bPrixDiff.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixDiff.ColForeColor = System.Drawing.Color.Black;
            this.bPrixDiff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixDiff.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixDiff.FormatChamp = RepCommon.ColumnCasing.Logique;
            this.bPrixDiff.IconPackImg = null;
            this.bPrixDiff.InfoToolTip = "Inverse tous les prix différent par taille (F10)";
            this.bPrixDiff.ListView = this.browseCriteres;
            this.bPrixDiff.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixDiff.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixDiff.Text = "Prix différents par taille (F4)";
            this.bPrixDiff.Width = 85;
            // 
            // bDateLiv1
            // 
            this.bDateLiv1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv1.ColForeColor = System.Drawing.Color.Black;
            this.bDateLiv1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateLiv1.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateLiv1.IconPackImg = null;
            this.bDateLiv1.ListView = this.browseCriteres;
            this.bDateLiv1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateLiv1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv1.Text = "Première réception";
            this.bDateLiv1.Width = 60;
            // 
            // bDateLiv2
            // 
            this.bDateLiv2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv2.ColForeColor = System.Drawing.Color.Black;
            this.bDateLiv2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateLiv2.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateLiv2.IconPackImg = null;
            this.bDateLiv2.ListView = this.browseCriteres;
            this.bDateLiv2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateLiv2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateLiv2.Text = "Dernière réception";
            this.bDateLiv2.Width = 60;
            // 
            // bDateVte1
            // 
            this.bDateVte1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateVte1.ColForeColor = System.Drawing.Color.Black;
            this.bDateVte1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateVte1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateVte1.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateVte1.IconPackImg = null;
            this.bDateVte1.ListView = this.browseCriteres;
            this.bDateVte1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateVte1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateVte1.Text = "Première vente";
            this.bDateVte1.Width = 60;
            // 
            // bDateVte2
            // 
            this.bDateVte2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateVte2.ColForeColor = System.Drawing.Color.Black;
            this.bDateVte2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateVte2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bDateVte2.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bDateVte2.IconPackImg = null;
            this.bDateVte2.ListView = this.browseCriteres;
            this.bDateVte2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bDateVte2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bDateVte2.Text = "Dernière vente";
            this.bDateVte2.Width = 60;
            // 
            // bZonage
            // 
            this.bZonage.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bZonage.ColForeColor = System.Drawing.Color.Black;
            this.bZonage.ColonneEdit = true;
            this.bZonage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bZonage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bZonage.FormatChamp = RepCommon.ColumnCasing.Normal;
            this.bZonage.IconPackImg = null;
            this.bZonage.InfoToolTip = "Zone où se trouve le produit";
            this.bZonage.ListView = this.browseCriteres;
            this.bZonage.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bZonage.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bZonage.Text = "Zonage";
            this.bZonage.Width = 120;
            // 
            // diaporama1
            // 
            this.diaporama1.AllowDrop = true;
            this.diaporama1.BackColor = System.Drawing.SystemColors.Window;
            this.diaporama1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diaporama1.Location = new System.Drawing.Point(0, 0);
            this.diaporama1.Modifiable = SqlPhotosCollection.DiaporamaModifiableState.YesAll;
            this.diaporama1.Name = "diaporama1";
            this.diaporama1.PhotosSizeMax = 0;
            this.diaporama1.RepPriorities = RepCommon.Constantes.RepPriorities.RepPhotosActuel;
            this.diaporama1.Size = new System.Drawing.Size(168, 155);
            this.diaporama1.SlideTime = 2000;
            this.diaporama1.TabIndex = 0;
            this.diaporama1.TabStop = false;
            this.diaporama1.TitleDiaporamaByDefault = "Diaporama";
            this.diaporama1.DiaporamaBinded += new SqlPhotosCollection.StdDiaporamaEvent(this.diaporama1_DiaporamaBinded);
            // 
            // TableSchemaArticle
            // 
            this.TableSchemaArticle.Table = "article";
            // 
            // bStyleDisabledPrice
            // 
            this.bStyleDisabledPrice.BackColor = System.Drawing.Color.White;
            this.bStyleDisabledPrice.CadreColor = System.Drawing.Color.Black;
            this.bStyleDisabledPrice.EcritureStyleDefaut = false;
            this.bStyleDisabledPrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleDisabledPrice.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyleDisabledPrice.IconPackImg = null;
            this.bStyleDisabledPrice.IconSize = 32;
            this.bStyleDisabledPrice.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleDisabledPrice.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleDisabledPrice.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vTabControlQte
            // 
            this.vTabControlQte.Controls.Add(this.vTabPage1);
            this.vTabControlQte.Controls.Add(this.vTabPage2);
            this.vTabControlQte.Controls.Add(this.vTabPage3);
            this.vTabControlQte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControlQte.Location = new System.Drawing.Point(0, 92);
            this.vTabControlQte.Name = "vTabControlQte";
            this.vTabControlQte.SelectedIndex = 0;
            this.vTabControlQte.Size = new System.Drawing.Size(892, 252);
            this.vTabControlQte.TabIndex = 0;
            this.vTabControlQte.SelectedIndexChanged += new System.EventHandler(this.vTabControlQte_SelectedIndexChanged);
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.browseQte);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(884, 226);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Par défaut";
            this.vTabPage1.UseVisualStyleBackColor = true;
            // 
            // browseQte
            // 
            this.browseQte.ActiveLecture = false;
            this.browseQte.ActiveSelection = false;
            this.browseQte.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseQte.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseQte.BClone = null;
            this.browseQte.BCreer = null;
            this.browseQte.BModifier = null;
            this.browseQte.BSelect = null;
            this.browseQte.BSupprimer = null;
            this.browseQte.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseQte.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseQte.ColorGrille = System.Drawing.Color.LightGray;
            this.browseQte.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browseQte.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseQte.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browseQte.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseQte.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseQte.FenetrePop = false;
            this.browseQte.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseQte.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseQte.LigneTotal = true;
            this.browseQte.Location = new System.Drawing.Point(0, 0);
            this.browseQte.Metro = false;
            this.browseQte.Name = "browseQte";
            this.browseQte.NomDeSauveGarde = "RecCdeQte";
            this.browseQte.SaisieBox = true;
            this.browseQte.SelectNiveauTree = 0;
            this.browseQte.SelectParClickDroit = true;
            this.browseQte.Size = new System.Drawing.Size(884, 226);
            this.browseQte.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleDisabledQte,
            this.bStyleCde,
            this.bStyleCdeClient,
            this.bStyleVte,
            this.bStyleStock,
            this.bStyleSaisie});
            this.browseQte.SystemeMetrique = RepCommon.SystemeMetrique.Metre;
            this.browseQte.TabIndex = 0;
            this.browseQte.Taille = 1;
            this.browseQte.TailleConvert = 1;
            this.browseQte.TailleHeader = 20;
            this.browseQte.Tailleligne = 18;
            this.browseQte.TailleSupHeader = 20;
            this.browseQte.Text = "browse1";
            this.browseQte.TreeColumn = null;
            this.browseQte.TypeFormSaisie = "";
            this.browseQte.ApresGenerationList += new System.EventHandler(this.browseQte_ApresGenerationList);
            this.browseQte.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseQte_SelectedIndexChanged);
            this.browseQte.EvColonneEdit += new Listes.BListView.PEdit(this.browseQte_EvColonneEdit);
            this.browseQte.SelectEdit += new Listes.BListView.PEdit(this.browseQte_SelectEdit);
            this.browseQte.ValideEdit += new Listes.BListView.PEdit(this.browseQte_ValideEdit);
            this.browseQte.CanEditLine += new Listes.BListView.PEdit(this.browseQte_CanEditLine);
            // 
            // bStyleDisabledQte
            // 
            this.bStyleDisabledQte.BackColor = System.Drawing.Color.White;
            this.bStyleDisabledQte.CadreColor = System.Drawing.Color.Black;
            this.bStyleDisabledQte.EcritureStyleDefaut = false;
            this.bStyleDisabledQte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleDisabledQte.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyleDisabledQte.IconPackImg = null;
            this.bStyleDisabledQte.IconSize = 32;
            this.bStyleDisabledQte.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleDisabledQte.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleDisabledQte.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleCde
            // 
            this.bStyleCde.BackColor = System.Drawing.Color.White;
            this.bStyleCde.CadreColor = System.Drawing.Color.Black;
            this.bStyleCde.EcritureStyleDefaut = false;
            this.bStyleCde.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCde.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyleCde.IconPackImg = null;
            this.bStyleCde.IconSize = 32;
            this.bStyleCde.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCde.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCde.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleCdeClient
            // 
            this.bStyleCdeClient.BackColor = System.Drawing.Color.White;
            this.bStyleCdeClient.CadreColor = System.Drawing.Color.Black;
            this.bStyleCdeClient.EcritureStyleDefaut = false;
            this.bStyleCdeClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeClient.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyleCdeClient.IconPackImg = null;
            this.bStyleCdeClient.IconSize = 32;
            this.bStyleCdeClient.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleCdeClient.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleCdeClient.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleVte
            // 
            this.bStyleVte.BackColor = System.Drawing.Color.White;
            this.bStyleVte.CadreColor = System.Drawing.Color.Black;
            this.bStyleVte.EcritureStyleDefaut = false;
            this.bStyleVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleVte.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyleVte.IconPackImg = null;
            this.bStyleVte.IconSize = 32;
            this.bStyleVte.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleVte.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleVte.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleStock
            // 
            this.bStyleStock.BackColor = System.Drawing.Color.White;
            this.bStyleStock.CadreColor = System.Drawing.Color.Black;
            this.bStyleStock.EcritureStyleDefaut = false;
            this.bStyleStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleStock.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.bStyleStock.IconPackImg = null;
            this.bStyleStock.IconSize = 32;
            this.bStyleStock.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleStock.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleStock.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleSaisie
            // 
            this.bStyleSaisie.BackColor = System.Drawing.Color.White;
            this.bStyleSaisie.CadreColor = System.Drawing.Color.Black;
            this.bStyleSaisie.ColorStyleBackDefaut = false;
            this.bStyleSaisie.ColorStyleDefaut = false;
            this.bStyleSaisie.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleSaisie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleSaisie.IconPackImg = null;
            this.bStyleSaisie.IconSize = 32;
            this.bStyleSaisie.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleSaisie.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleSaisie.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vTabPage2
            // 
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new System.Drawing.Size(884, 226);
            this.vTabPage2.TabIndex = 1;
            this.vTabPage2.Text = "Par critères / magasins";
            this.vTabPage2.UseVisualStyleBackColor = true;
            // 
            // vTabPage3
            // 
            this.vTabPage3.Location = new System.Drawing.Point(4, 22);
            this.vTabPage3.Name = "vTabPage3";
            this.vTabPage3.Size = new System.Drawing.Size(884, 226);
            this.vTabPage3.TabIndex = 2;
            this.vTabPage3.Text = "Par magasins / critères";
            // 
            // tabPageInfosGen
            // 
            this.tabPageInfosGen.Controls.Add(this.vAfficheurDonnee);
            this.tabPageInfosGen.Location = new System.Drawing.Point(4, 22);
            this.tabPageInfosGen.Name = "tabPageInfosGen";
            this.tabPageInfosGen.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInfosGen.Size = new System.Drawing.Size(892, 344);
            this.tabPageInfosGen.TabIndex = 1;
            this.tabPageInfosGen.Text = "Générales (Alt + N)";
            this.tabPageInfosGen.UseVisualStyleBackColor = true;
            // 
            // vAfficheurDonnee
            // 
            this.vAfficheurDonnee.AutoScroll = true;
            this.vAfficheurDonnee.BackColor = System.Drawing.SystemColors.Control;
            this.vAfficheurDonnee.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vAfficheurDonnee.Location = new System.Drawing.Point(3, 3);
            this.vAfficheurDonnee.MinimumSize = new System.Drawing.Size(647, 139);
            this.vAfficheurDonnee.Name = "vAfficheurDonnee";
            this.vAfficheurDonnee.Size = new System.Drawing.Size(886, 338);
            this.vAfficheurDonnee.SystemeMetrique = RepCommon.SystemeMetrique.Metre;
            this.vAfficheurDonnee.TabIndex = 0;
            this.vAfficheurDonnee.Taille = 1;
            this.vAfficheurDonnee.TailleConvert = 1;
            // 
            // tabPageInfosCrits
            // 
            this.tabPageInfosCrits.Controls.Add(this.browseInfos);
            this.tabPageInfosCrits.Controls.Add(this.vPanel2);
            this.tabPageInfosCrits.Location = new System.Drawing.Point(4, 22);
            this.tabPageInfosCrits.Name = "tabPageInfosCrits";
            this.tabPageInfosCrits.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInfosCrits.Size = new System.Drawing.Size(892, 344);
            this.tabPageInfosCrits.TabIndex = 0;
            this.tabPageInfosCrits.Text = "Critères (Alt +T)";
            this.tabPageInfosCrits.UseVisualStyleBackColor = true;
            // 
            // vCheckBoxInfoCdeCli
            // 
            this.vCheckBoxInfoCdeCli.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckBoxInfoCdeCli.AutoSize = true;
            this.vCheckBoxInfoCdeCli.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxInfoCdeCli.Checked = true;
            this.vCheckBoxInfoCdeCli.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxInfoCdeCli.ImageFromIconPack = null;
            this.vCheckBoxInfoCdeCli.Location = new System.Drawing.Point(215, 7);
            this.vCheckBoxInfoCdeCli.Name = "vCheckBoxInfoCdeCli";
            this.vCheckBoxInfoCdeCli.Size = new System.Drawing.Size(112, 17);
            this.vCheckBoxInfoCdeCli.TabIndex = 4;
            this.vCheckBoxInfoCdeCli.Text = "Commandes client";
            this.vCheckBoxInfoCdeCli.UseVisualStyleBackColor = true;
            this.vCheckBoxInfoCdeCli.Click += new System.EventHandler(this.vCheckBoxInfoChange);
            // 
            // vCheckBoxInfoStocks
            // 
            this.vCheckBoxInfoStocks.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckBoxInfoStocks.AutoSize = true;
            this.vCheckBoxInfoStocks.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxInfoStocks.Checked = true;
            this.vCheckBoxInfoStocks.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxInfoStocks.ImageFromIconPack = null;
            this.vCheckBoxInfoStocks.Location = new System.Drawing.Point(155, 7);
            this.vCheckBoxInfoStocks.Name = "vCheckBoxInfoStocks";
            this.vCheckBoxInfoStocks.Size = new System.Drawing.Size(54, 17);
            this.vCheckBoxInfoStocks.TabIndex = 3;
            this.vCheckBoxInfoStocks.Text = "Stock";
            this.vCheckBoxInfoStocks.UseVisualStyleBackColor = true;
            this.vCheckBoxInfoStocks.Click += new System.EventHandler(this.vCheckBoxInfoChange);
            // 
            // vCheckBoxInfoVentes
            // 
            this.vCheckBoxInfoVentes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckBoxInfoVentes.AutoSize = true;
            this.vCheckBoxInfoVentes.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxInfoVentes.Checked = true;
            this.vCheckBoxInfoVentes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxInfoVentes.ImageFromIconPack = null;
            this.vCheckBoxInfoVentes.Location = new System.Drawing.Point(90, 7);
            this.vCheckBoxInfoVentes.Name = "vCheckBoxInfoVentes";
            this.vCheckBoxInfoVentes.Size = new System.Drawing.Size(59, 17);
            this.vCheckBoxInfoVentes.TabIndex = 2;
            this.vCheckBoxInfoVentes.Text = "Ventes";
            this.vCheckBoxInfoVentes.UseVisualStyleBackColor = true;
            this.vCheckBoxInfoVentes.Click += new System.EventHandler(this.vCheckBoxInfoChange);
            // 
            // vCheckBoxInfoCommandes
            // 
            this.vCheckBoxInfoCommandes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckBoxInfoCommandes.AutoSize = true;
            this.vCheckBoxInfoCommandes.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckBoxInfoCommandes.Checked = true;
            this.vCheckBoxInfoCommandes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxInfoCommandes.ImageFromIconPack = null;
            this.vCheckBoxInfoCommandes.Location = new System.Drawing.Point(0, 7);
            this.vCheckBoxInfoCommandes.Name = "vCheckBoxInfoCommandes";
            this.vCheckBoxInfoCommandes.Size = new System.Drawing.Size(84, 17);
            this.vCheckBoxInfoCommandes.TabIndex = 1;
            this.vCheckBoxInfoCommandes.Text = "Commandes";
            this.vCheckBoxInfoCommandes.UseVisualStyleBackColor = true;
            this.vCheckBoxInfoCommandes.Click += new System.EventHandler(this.vCheckBoxInfoChange);
            // 
            // browseInfos
            // 
            this.browseInfos.ActiveLecture = false;
            this.browseInfos.ActiveSelection = false;
            this.browseInfos.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseInfos.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseInfos.BClone = null;
            this.browseInfos.BCreer = null;
            this.browseInfos.BModifier = null;
            this.browseInfos.BSelect = null;
            this.browseInfos.BSupprimer = null;
            this.browseInfos.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseInfos.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseInfos.ColorGrille = System.Drawing.Color.LightGray;
            this.browseInfos.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browseInfos.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseInfos.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browseInfos.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseInfos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseInfos.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseInfos.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseInfos.Location = new System.Drawing.Point(3, 3);
            this.browseInfos.Metro = false;
            this.browseInfos.Name = "browseInfos";
            this.browseInfos.NomDeSauveGarde = "RecCdeInfo";
            this.browseInfos.SelectNiveauTree = 0;
            this.browseInfos.Size = new System.Drawing.Size(886, 311);
            this.browseInfos.SystemeMetrique = RepCommon.SystemeMetrique.Metre;
            this.browseInfos.TabIndex = 0;
            this.browseInfos.Taille = 1;
            this.browseInfos.TailleConvert = 1;
            this.browseInfos.TailleHeader = 20;
            this.browseInfos.Tailleligne = 18;
            this.browseInfos.TailleSupHeader = 20;
            this.browseInfos.Text = "listeAvecBouton1";
            this.browseInfos.TreeColumn = null;
            this.browseInfos.TypeFormSaisie = "";
            // 
            // tabPageInfosPlan
            // 
            this.tabPageInfosPlan.Controls.Add(this.infoPlan1);
            this.tabPageInfosPlan.Location = new System.Drawing.Point(4, 22);
            this.tabPageInfosPlan.Name = "tabPageInfosPlan";
            this.tabPageInfosPlan.Size = new System.Drawing.Size(892, 344);
            this.tabPageInfosPlan.TabIndex = 2;
            this.tabPageInfosPlan.Text = "Plan d\'achats";
            // 
            // infoPlan1
            // 
            this.infoPlan1.BackColor = System.Drawing.SystemColors.Control;
            this.infoPlan1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.infoPlan1.Location = new System.Drawing.Point(0, 0);
            this.infoPlan1.Name = "infoPlan1";
            this.infoPlan1.Size = new System.Drawing.Size(892, 344);
            this.infoPlan1.TabIndex = 0;
            // 
            // vTabPageInfoRenta
            // 
            this.vTabPageInfoRenta.Controls.Add(this.vInfosRenta);
            this.vTabPageInfoRenta.Location = new System.Drawing.Point(4, 22);
            this.vTabPageInfoRenta.Name = "vTabPageInfoRenta";
            this.vTabPageInfoRenta.Size = new System.Drawing.Size(892, 344);
            this.vTabPageInfoRenta.TabIndex = 3;
            this.vTabPageInfoRenta.Text = "Rentabilité";
            // 
            // vInfosRenta
            // 
            this.vInfosRenta.BackColor = System.Drawing.SystemColors.Control;
            this.vInfosRenta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vInfosRenta.Location = new System.Drawing.Point(0, 0);
            this.vInfosRenta.Name = "vInfosRenta";
            this.vInfosRenta.Size = new System.Drawing.Size(892, 344);
            this.vInfosRenta.TabIndex = 0;
            // 
            // vTabSaisie
            // 
            this.vTabSaisie.Controls.Add(this.vTabQte);
            this.vTabSaisie.Controls.Add(this.vTabPrix);
            this.vTabSaisie.Controls.Add(this.vTabGencods);
            this.vTabSaisie.Controls.Add(this.vTabArrondi);
            this.vTabSaisie.Controls.Add(this.tabPageInfosGen);
            this.vTabSaisie.Controls.Add(this.tabPageInfosCrits);
            this.vTabSaisie.Controls.Add(this.tabPageInfosPlan);
            this.vTabSaisie.Controls.Add(this.vTabPageInfoRenta);
            this.vTabSaisie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabSaisie.Location = new System.Drawing.Point(0, 0);
            this.vTabSaisie.Name = "vTabSaisie";
            this.vTabSaisie.SelectedIndex = 0;
            this.vTabSaisie.Size = new System.Drawing.Size(900, 370);
            this.vTabSaisie.TabIndex = 1;
            this.vTabSaisie.SelectedIndexChanged += new System.EventHandler(this.VTabSaisie_SelectedIndexChanged);
            // 
            // vTabQte
            // 
            this.vTabQte.Controls.Add(this.vTabControlQte);
            this.vTabQte.Controls.Add(this.vFlowPanelResizeQte);
            this.vTabQte.Location = new System.Drawing.Point(4, 22);
            this.vTabQte.Name = "vTabQte";
            this.vTabQte.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.vTabQte.Size = new System.Drawing.Size(892, 344);
            this.vTabQte.TabIndex = 0;
            this.vTabQte.Text = "Quantités (Alt + Q)";
            // 
            // vFlowPanelResizeQte
            // 
            this.vFlowPanelResizeQte.BackColor = System.Drawing.SystemColors.Control;
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelFlow1);
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelWarCP);
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelFlowPlus);
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelFlowDate);
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelFlowMag);
            this.vFlowPanelResizeQte.Controls.Add(this.vPanelFlowCrit);
            this.vFlowPanelResizeQte.Dock = System.Windows.Forms.DockStyle.Top;
            this.vFlowPanelResizeQte.Location = new System.Drawing.Point(0, 4);
            this.vFlowPanelResizeQte.Name = "vFlowPanelResizeQte";
            this.vFlowPanelResizeQte.Size = new System.Drawing.Size(892, 88);
            this.vFlowPanelResizeQte.TabIndex = 0;
            // 
            // vPanelFlow1
            // 
            this.vPanelFlow1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlow1.Controls.Add(this.avDateRef);
            this.vPanelFlow1.Controls.Add(this.vModeleSuivie);
            this.vPanelFlow1.ListPos = 3;
            this.vPanelFlow1.Location = new System.Drawing.Point(396, 54);
            this.vPanelFlow1.MinWidth = 261;
            this.vPanelFlow1.Name = "vPanelFlow1";
            this.vPanelFlow1.Size = new System.Drawing.Size(261, 25);
            this.vPanelFlow1.TabIndex = 6;
            // 
            // avDateRef
            // 
            this.avDateRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avDateRef.BackColor = System.Drawing.SystemColors.Control;
            this.avDateRef.DateMin = null;
            this.avDateRef.Enabled = false;
            this.avDateRef.Location = new System.Drawing.Point(157, 0);
            this.avDateRef.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDateRef.Name = "avDateRef";
            this.avDateRef.Size = new System.Drawing.Size(101, 22);
            this.avDateRef.TabIndex = 12;
            this.avDateRef.DataChanged += new System.EventHandler(this.avDateRef_DataChanged);
            // 
            // vModeleSuivie
            // 
            this.vModeleSuivie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vModeleSuivie.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.vModeleSuivie.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.vModeleSuivie.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.vModeleSuivie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vModeleSuivie.DropDownWidth = 222;
            this.vModeleSuivie.Enumeration = "";
            this.vModeleSuivie.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.vModeleSuivie.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.vModeleSuivie.FormattingEnabled = true;
            this.vModeleSuivie.Location = new System.Drawing.Point(3, 0);
            this.vModeleSuivie.Name = "vModeleSuivie";
            this.vModeleSuivie.Size = new System.Drawing.Size(148, 21);
            this.vModeleSuivie.TabIndex = 11;
            this.vModeleSuivie.SelectedIndexChanged += new System.EventHandler(this.vModeleSuivie_SelectedIndexChanged);
            // 
            // vPanelWarCP
            // 
            this.vPanelWarCP.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelWarCP.Controls.Add(this.vLWarningCP);
            this.vPanelWarCP.ListPos = 5;
            this.vPanelWarCP.Location = new System.Drawing.Point(463, 39);
            this.vPanelWarCP.MinWidth = 342;
            this.vPanelWarCP.Name = "vPanelWarCP";
            this.vPanelWarCP.Size = new System.Drawing.Size(342, 37);
            this.vPanelWarCP.TabIndex = 5;
            // 
            // vLWarningCP
            // 
            this.vLWarningCP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLWarningCP.ColorFix = true;
            this.vLWarningCP.ForeColor = System.Drawing.Color.Red;
            this.vLWarningCP.Location = new System.Drawing.Point(6, 0);
            this.vLWarningCP.Name = "vLWarningCP";
            this.vLWarningCP.Size = new System.Drawing.Size(333, 34);
            this.vLWarningCP.TabIndex = 0;
            this.vLWarningCP.Text = "Attention, les changements de prix ne changent pas et n\'ont jamais changé la val" +
    "orisation de votre stock. ";
            // 
            // vPanelFlowPlus
            // 
            this.vPanelFlowPlus.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlowPlus.Controls.Add(this.vButton1);
            this.vPanelFlowPlus.Controls.Add(this.vButton2);
            this.vPanelFlowPlus.ListPos = 6;
            this.vPanelFlowPlus.Location = new System.Drawing.Point(355, 55);
            this.vPanelFlowPlus.MinWidth = 60;
            this.vPanelFlowPlus.Name = "vPanelFlowPlus";
            this.vPanelFlowPlus.Size = new System.Drawing.Size(60, 25);
            this.vPanelFlowPlus.TabIndex = 4;
            // 
            // vButton1
            // 
            this.vButton1.IconSize = 32;
            this.vButton1.ImageFromIconPack = "Reload";
            this.vButton1.Location = new System.Drawing.Point(35, 1);
            this.vButton1.MultiLineLabel = true;
            this.vButton1.Name = "vButton1";
            this.vButton1.Size = new System.Drawing.Size(22, 21);
            this.vButton1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButton1, "Recherche une autre date déjà saisie");
            this.vButton1.UseVisualStyleBackColor = true;
            this.vButton1.Click += new System.EventHandler(this.vButton1_Click);
            // 
            // vButton2
            // 
            this.vButton2.IconSize = 32;
            this.vButton2.ImageFromIconPack = "Creer";
            this.vButton2.Location = new System.Drawing.Point(3, 1);
            this.vButton2.MultiLineLabel = true;
            this.vButton2.Name = "vButton2";
            this.vButton2.Size = new System.Drawing.Size(26, 21);
            this.vButton2.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vButton2, "Ressaisir une réception pour le même modèle");
            this.vButton2.UseVisualStyleBackColor = true;
            this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
            // 
            // vPanelFlowDate
            // 
            this.vPanelFlowDate.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlowDate.Controls.Add(this.vreloaddate);
            this.vPanelFlowDate.Controls.Add(this.vAutreDate);
            this.vPanelFlowDate.Controls.Add(this.vLabelDatePrevLiv);
            this.vPanelFlowDate.Controls.Add(this.avDatePrevLiv);
            this.vPanelFlowDate.ListPos = 4;
            this.vPanelFlowDate.Location = new System.Drawing.Point(0, 54);
            this.vPanelFlowDate.MinWidth = 327;
            this.vPanelFlowDate.Name = "vPanelFlowDate";
            this.vPanelFlowDate.Size = new System.Drawing.Size(352, 25);
            this.vPanelFlowDate.TabIndex = 3;
            // 
            // vreloaddate
            // 
            this.vreloaddate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vreloaddate.IconSize = 32;
            this.vreloaddate.ImageFromIconPack = "Reload";
            this.vreloaddate.Location = new System.Drawing.Point(327, 1);
            this.vreloaddate.MultiLineLabel = true;
            this.vreloaddate.Name = "vreloaddate";
            this.vreloaddate.Size = new System.Drawing.Size(22, 21);
            this.vreloaddate.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vreloaddate, "Recherche une autre date déjà saisie");
            this.vreloaddate.UseVisualStyleBackColor = true;
            this.vreloaddate.Click += new System.EventHandler(this.vreloaddate_Click);
            // 
            // vAutreDate
            // 
            this.vAutreDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vAutreDate.IconSize = 32;
            this.vAutreDate.ImageFromIconPack = "Creer";
            this.vAutreDate.Location = new System.Drawing.Point(295, 1);
            this.vAutreDate.MultiLineLabel = true;
            this.vAutreDate.Name = "vAutreDate";
            this.vAutreDate.Size = new System.Drawing.Size(26, 21);
            this.vAutreDate.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vAutreDate, "Ressaisir une commande pour le même modèle à une autre date");
            this.vAutreDate.UseVisualStyleBackColor = true;
            this.vAutreDate.Click += new System.EventHandler(this.vAutreDate_Click);
            // 
            // vLabelDatePrevLiv
            // 
            this.vLabelDatePrevLiv.AutoSize = true;
            this.vLabelDatePrevLiv.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelDatePrevLiv.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDatePrevLiv.Location = new System.Drawing.Point(3, 3);
            this.vLabelDatePrevLiv.Name = "vLabelDatePrevLiv";
            this.vLabelDatePrevLiv.Size = new System.Drawing.Size(97, 13);
            this.vLabelDatePrevLiv.TabIndex = 0;
            this.vLabelDatePrevLiv.Text = "&Date prévisionnelle";
            this.vToolTip.SetToolTip(this.vLabelDatePrevLiv, "Date prévisionnelle de livraison");
            // 
            // avDatePrevLiv
            // 
            this.avDatePrevLiv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avDatePrevLiv.BackColor = System.Drawing.SystemColors.Control;
            this.avDatePrevLiv.DateMin = null;
            this.avDatePrevLiv.Location = new System.Drawing.Point(118, 1);
            this.avDatePrevLiv.MinimumSize = new System.Drawing.Size(0, 22);
            this.avDatePrevLiv.Name = "avDatePrevLiv";
            this.avDatePrevLiv.Size = new System.Drawing.Size(171, 22);
            this.avDatePrevLiv.TabIndex = 0;
            this.avDatePrevLiv.Validating += new System.ComponentModel.CancelEventHandler(this.avDatePrevLiv_Validating);
            // 
            // vPanelFlowMag
            // 
            this.vPanelFlowMag.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlowMag.Controls.Add(this.avMagasinQTe);
            this.vPanelFlowMag.ListPos = 1;
            this.vPanelFlowMag.Location = new System.Drawing.Point(0, 27);
            this.vPanelFlowMag.MinWidth = 300;
            this.vPanelFlowMag.Name = "vPanelFlowMag";
            this.vPanelFlowMag.Size = new System.Drawing.Size(300, 25);
            this.vPanelFlowMag.TabIndex = 1;
            // 
            // avMagasinQTe
            // 
            this.avMagasinQTe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avMagasinQTe.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinQTe.Checked = true;
            this.avMagasinQTe.Location = new System.Drawing.Point(6, 0);
            this.avMagasinQTe.MinimumSize = new System.Drawing.Size(178, 0);
            this.avMagasinQTe.Name = "avMagasinQTe";
            this.avMagasinQTe.Size = new System.Drawing.Size(290, 21);
            this.avMagasinQTe.TabIndex = 0;
            this.avMagasinQTe.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Ecriture;
            this.avMagasinQTe.DataChanged += new System.EventHandler(this.avMagasinQTe_DataChanged);
            // 
            // vPanelFlowCrit
            // 
            this.vPanelFlowCrit.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelFlowCrit.Controls.Add(this.avCritereManuel1);
            this.vPanelFlowCrit.ListPos = 0;
            this.vPanelFlowCrit.Location = new System.Drawing.Point(0, 0);
            this.vPanelFlowCrit.MinWidth = 327;
            this.vPanelFlowCrit.Name = "vPanelFlowCrit";
            this.vPanelFlowCrit.Size = new System.Drawing.Size(300, 25);
            this.vPanelFlowCrit.TabIndex = 0;
            // 
            // avCritereManuel1
            // 
            this.avCritereManuel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avCritereManuel1.BackColor = System.Drawing.SystemColors.Control;
            this.avCritereManuel1.Checked = true;
            this.avCritereManuel1.HideCheckBox = false;
            this.avCritereManuel1.Intitule = "Tous les critères";
            this.avCritereManuel1.Location = new System.Drawing.Point(6, 0);
            this.avCritereManuel1.LongueurIntitule = 124;
            this.avCritereManuel1.MinimumSize = new System.Drawing.Size(178, 0);
            this.avCritereManuel1.Name = "avCritereManuel1";
            this.avCritereManuel1.Size = new System.Drawing.Size(290, 21);
            this.avCritereManuel1.TabIndex = 0;
            this.avCritereManuel1.DataChanged += new System.EventHandler(this.avCritereManuel1_DataChanged);
            // 
            // vTabPrix
            // 
            this.vTabPrix.Controls.Add(this.browsePrix);
            this.vTabPrix.Controls.Add(this.vPanel1);
            this.vTabPrix.Location = new System.Drawing.Point(4, 22);
            this.vTabPrix.Name = "vTabPrix";
            this.vTabPrix.Size = new System.Drawing.Size(892, 344);
            this.vTabPrix.TabIndex = 1;
            this.vTabPrix.Text = "Prix avancés (Alt + P)";
            // 
            // browsePrix
            // 
            this.browsePrix.ActiveLecture = false;
            this.browsePrix.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browsePrix.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browsePrix.BClone = null;
            this.browsePrix.BCreer = null;
            this.browsePrix.BModifier = null;
            this.browsePrix.BSelect = null;
            this.browsePrix.BSupprimer = null;
            this.browsePrix.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browsePrix.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browsePrix.ColorGrille = System.Drawing.Color.LightGray;
            this.browsePrix.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.browsePrix.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browsePrix.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.browsePrix.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browsePrix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browsePrix.FenetrePop = false;
            this.browsePrix.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browsePrix.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browsePrix.Location = new System.Drawing.Point(0, 32);
            this.browsePrix.Metro = false;
            this.browsePrix.Name = "browsePrix";
            this.browsePrix.NomDeSauveGarde = "RecCdePrix";
            this.browsePrix.SaisieBox = true;
            this.browsePrix.SelectNiveauTree = 0;
            this.browsePrix.Size = new System.Drawing.Size(892, 312);
            this.browsePrix.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleDisabledPrice});
            this.browsePrix.SystemeMetrique = RepCommon.SystemeMetrique.Metre;
            this.browsePrix.TabIndex = 6;
            this.browsePrix.Taille = 1;
            this.browsePrix.TailleConvert = 1;
            this.browsePrix.TailleHeader = 20;
            this.browsePrix.Tailleligne = 18;
            this.browsePrix.TailleSupHeader = 20;
            this.browsePrix.Text = "browse1";
            this.browsePrix.TreeColumn = null;
            this.browsePrix.TypeFormSaisie = "";
            this.browsePrix.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browsePrix_SelectedIndexChanged);
            this.browsePrix.ValideEdit += new Listes.BListView.PEdit(this.browsePrix_ValideEdit);
            this.browsePrix.CanEditLine += new Listes.BListView.PEdit(this.browsePrix_CanEditLine);
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.vLabelMultiplicateur);
            this.vPanel1.Controls.Add(this.vCheckGratuit);
            this.vPanel1.Controls.Add(this.vButtonUnique);
            this.vPanel1.Controls.Add(this.vButtonProgressif);
            this.vPanel1.Controls.Add(this.vNumericFournMulti);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(892, 32);
            this.vPanel1.TabIndex = 9;
            // 
            // vCheckGratuit
            // 
            this.vCheckGratuit.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckGratuit.ImageFromIconPack = null;
            this.vCheckGratuit.Location = new System.Drawing.Point(330, 8);
            this.vCheckGratuit.Name = "vCheckGratuit";
            this.vCheckGratuit.Size = new System.Drawing.Size(248, 17);
            this.vCheckGratuit.TabIndex = 8;
            this.vCheckGratuit.Text = "&Appliquer les \"gratuits\" à tous les magasins";
            this.vToolTip.SetToolTip(this.vCheckGratuit, "Appliquer les \"gratuits\" à tous les magasins");
            this.vCheckGratuit.UseVisualStyleBackColor = true;
            this.vCheckGratuit.CheckedChanged += new System.EventHandler(this.vCheckGratuit_CheckedChanged);
            // 
            // vTabGencods
            // 
            this.vTabGencods.Controls.Add(this.avGencods1);
            this.vTabGencods.Location = new System.Drawing.Point(4, 22);
            this.vTabGencods.Name = "vTabGencods";
            this.vTabGencods.Size = new System.Drawing.Size(892, 344);
            this.vTabGencods.TabIndex = 2;
            this.vTabGencods.Text = "Gencods (Alt + E)";
            // 
            // avGencods1
            // 
            this.avGencods1.BackColor = System.Drawing.SystemColors.Control;
            this.avGencods1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGencods1.Location = new System.Drawing.Point(0, 0);
            this.avGencods1.Name = "avGencods1";
            this.avGencods1.Size = new System.Drawing.Size(892, 344);
            this.avGencods1.TabIndex = 0;
            this.avGencods1.DataChanged += new System.EventHandler(this.avGencods1_DataChanged);
            // 
            // vTabArrondi
            // 
            this.vTabArrondi.Controls.Add(this.controlArrondi1);
            this.vTabArrondi.Location = new System.Drawing.Point(4, 22);
            this.vTabArrondi.Name = "vTabArrondi";
            this.vTabArrondi.Size = new System.Drawing.Size(892, 344);
            this.vTabArrondi.TabIndex = 3;
            this.vTabArrondi.Text = "Arrondis (Alt + R)";
            // 
            // controlArrondi1
            // 
            this.controlArrondi1.BackColor = System.Drawing.SystemColors.Control;
            this.controlArrondi1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlArrondi1.Location = new System.Drawing.Point(0, 0);
            this.controlArrondi1.Name = "controlArrondi1";
            this.controlArrondi1.Size = new System.Drawing.Size(892, 344);
            this.controlArrondi1.TabIndex = 0;
            // 
            // vBlock1
            // 
            this.vBlock1.Action = false;
            this.vBlock1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vBlock1.Location = new System.Drawing.Point(0, 0);
            this.vBlock1.Name = "vBlock1";
            this.vBlock1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vBlock1.Panel1
            // 
            this.vBlock1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vBlock1.Panel1.Controls.Add(this.vBlock2);
            this.vBlock1.Panel1MinSize = 200;
            // 
            // vBlock1.Panel2
            // 
            this.vBlock1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vBlock1.Panel2.Controls.Add(this.vTabSaisie);
            this.vBlock1.Panel2MinSize = 20;
            this.vBlock1.SavOrientation = false;
            this.vBlock1.Size = new System.Drawing.Size(900, 574);
            this.vBlock1.SplitterDistance = 200;
            this.vBlock1.TabIndex = 7;
            this.vBlock1.TabStop = false;
            this.vBlock1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.vBlock1_SplitterMoved);
            // 
            // vBlock2
            // 
            this.vBlock2.Action = false;
            this.vBlock2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vBlock2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.vBlock2.Location = new System.Drawing.Point(0, 0);
            this.vBlock2.Name = "vBlock2";
            // 
            // vBlock2.Panel1
            // 
            this.vBlock2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vBlock2.Panel1.Controls.Add(this.vFlowPanelInfosModele);
            this.vBlock2.Panel1.Controls.Add(this.vInfoModele);
            this.vBlock2.Panel1MinSize = 300;
            // 
            // vBlock2.Panel2
            // 
            this.vBlock2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vBlock2.Panel2.Controls.Add(this.vSplitPhoto);
            this.vBlock2.Panel2.Controls.Add(this.vInfoCritere);
            this.vBlock2.Panel2MinSize = 100;
            this.vBlock2.SavOrientation = false;
            this.vBlock2.Size = new System.Drawing.Size(900, 200);
            this.vBlock2.SplitterDistance = 415;
            this.vBlock2.TabIndex = 0;
            this.vBlock2.TabStop = false;
            this.vBlock2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.vBlock2_SplitterMoved);
            // 
            // vPanelBlock
            // 
            this.vPanelBlock.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelBlock.Controls.Add(this.vBlock1);
            this.vPanelBlock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanelBlock.Location = new System.Drawing.Point(0, 26);
            this.vPanelBlock.Name = "vPanelBlock";
            this.vPanelBlock.Size = new System.Drawing.Size(900, 574);
            this.vPanelBlock.TabIndex = 8;
            // 
            // vTabPage4
            // 
            this.vTabPage4.Location = new System.Drawing.Point(0, 0);
            this.vTabPage4.Name = "vTabPage4";
            this.vTabPage4.Size = new System.Drawing.Size(200, 100);
            this.vTabPage4.TabIndex = 0;
            // 
            // vPanel2
            // 
            this.vPanel2.Controls.Add(this.vCheckBoxInfoCommandes);
            this.vPanel2.Controls.Add(this.vCheckBoxInfoCdeCli);
            this.vPanel2.Controls.Add(this.vCheckBoxInfoVentes);
            this.vPanel2.Controls.Add(this.vCheckBoxInfoStocks);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vPanel2.Location = new System.Drawing.Point(3, 314);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(886, 27);
            this.vPanel2.TabIndex = 5;
            // 
            // SaisieCdeRec
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPanelBlock);
            this.Controls.Add(this.vPanelModele);
            this.MinimumSize = new System.Drawing.Size(600, 400);
            this.Name = "SaisieCdeRec";
            this.ParentResizable = true;
            this.Size = new System.Drawing.Size(900, 600);
            this.AvantSauvegardXml += new System.EventHandler(this.SaisieCdeRec_AvantSauvegardXml);
            this.ApresLectureXml += new System.EventHandler(this.SaisieCdeRec_ApresLectureXml);
            this.Load += new System.EventHandler(this.SaisieCommande_Load_Main);
            this.vPanelModele.ResumeLayout(false);
            this.vPanelMarque.ResumeLayout(false);
            this.vInfoModele.ResumeLayout(false);
            this.vInfoModele.PerformLayout();
            this.vInfoCritere.ResumeLayout(false);
            this.vInfoCritere.PerformLayout();
            this.vFlowPanelInfosModele.ResumeLayout(false);
            this.vPanelZone.ResumeLayout(false);
            this.vPanelZone.PerformLayout();
            this.vPanelTVA.ResumeLayout(false);
            this.vPanelRFS.ResumeLayout(false);
            this.vPanelCat4.ResumeLayout(false);
            this.vPanelCat2.ResumeLayout(false);
            this.vPanelGT.ResumeLayout(false);
            this.vPanelEtiquette.ResumeLayout(false);
            this.vPanelCat1.ResumeLayout(false);
            this.vPanelCat3.ResumeLayout(false);
            this.vPanelLibelle.ResumeLayout(false);
            this.vPanelLibelle.PerformLayout();
            this.vSplitPhoto.Panel1.ResumeLayout(false);
            this.vSplitPhoto.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitPhoto)).EndInit();
            this.vSplitPhoto.ResumeLayout(false);
            this.vTabControlQte.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.tabPageInfosGen.ResumeLayout(false);
            this.tabPageInfosCrits.ResumeLayout(false);
            this.tabPageInfosPlan.ResumeLayout(false);
            this.vTabPageInfoRenta.ResumeLayout(false);
            this.vTabSaisie.ResumeLayout(false);
            this.vTabQte.ResumeLayout(false);
            this.vFlowPanelResizeQte.ResumeLayout(false);
            this.vPanelFlow1.ResumeLayout(false);
            this.vPanelWarCP.ResumeLayout(false);
            this.vPanelFlowPlus.ResumeLayout(false);
            this.vPanelFlowDate.ResumeLayout(false);
            this.vPanelFlowDate.PerformLayout();
            this.vPanelFlowMag.ResumeLayout(false);
            this.vPanelFlowCrit.ResumeLayout(false);
            this.vTabPrix.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.vTabGencods.ResumeLayout(false);
            this.vTabArrondi.ResumeLayout(false);
            this.vBlock1.Panel1.ResumeLayout(false);
            this.vBlock1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vBlock1)).EndInit();
            this.vBlock1.ResumeLayout(false);
            this.vBlock2.Panel1.ResumeLayout(false);
            this.vBlock2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vBlock2)).EndInit();
            this.vBlock2.ResumeLayout(false);
            this.vPanelBlock.ResumeLayout(false);
            this.vPanel2.ResumeLayout(false);
            this.vPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
