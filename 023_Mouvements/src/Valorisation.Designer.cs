using LienSGBDM.UIs;
using LectureCodeBarres;
using norteRo;
using System.ComponentModel;
using System.Windows.Forms;
using VegaControl.Templates;
using AvTextBox;
using ExtractionWindow;

namespace Mouvements
{


    partial class Valorisation
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components = null;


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

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Valorisation));
            this.bModeleV = new Browse.Browse();
            this.bModele = new Browse.BrowseColumnHeader();
            this.bCategorie1 = new Browse.BrowseColumnHeader();
            this.bCategorie2 = new Browse.BrowseColumnHeader();
            this.bCategorie3 = new Browse.BrowseColumnHeader();
            this.bCategorie4 = new Browse.BrowseColumnHeader();
            this.bLibelleModele = new Browse.BrowseColumnHeader();
            this.bLibelleCrit = new Browse.BrowseColumnHeader();
            this.bMarque = new Browse.BrowseColumnHeader();
            this.bClassification = new Browse.BrowseColumnHeader();
            this.bLibtaille = new Browse.BrowseColumnHeader();
            this.bPcf = new Browse.BrowseColumnHeader();
            this.bPa = new Browse.BrowseColumnHeader();
            this.bvPvTTC = new Browse.BrowseColumnHeader();
            this.bvPvHT = new Browse.BrowseColumnHeader();
            this.filtreBoutonBon = new ExtractionWindow.FiltreBouton();
            this.frontEndFilterComponentBon = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.filtreBoutonModele = new ExtractionWindow.FiltreBouton();
            this.frontEndFilterComponentModele = new ExtractionWindow.FrontEndFilterComponent(this.components);
            this.vRModele = new VegaControl.VRadioButton();
            this.vRFiltre = new VegaControl.VRadioButton();
            this.vRBon = new VegaControl.VRadioButton();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vCheckAllMagasin = new VegaControl.VCheckBox();
            this.vCompteur = new VegaControl.VLabel();
            this.controlCode1 = new LectureCodeBarres.ControlCode();
            this.avRechFileBon = new AvTextBox.AvRechFile();
            this.vREncours = new VegaControl.VRadioButton();
            this.vZPA = new VegaControl.VCheckBox();
            this.vLinkLabel1 = new VegaControl.VLinkLabel();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.vBot = new VegaControl.VButton();
            this.vLabel4 = new VegaControl.VLabel();
            this.bMouvement = new Mouvements.BrowseMouvement();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vLabel2 = new VegaControl.VLabel();
            this.vTabPage2 = new VegaControl.VTabPage();
            this.vRSansPV = new VegaControl.VRadioButton();
            this.vZPV = new VegaControl.VCheckBox();
            this.vOkPVHT = new VegaControl.VRadioButton();
            this.vOkPVTTC = new VegaControl.VRadioButton();
            this.vLabel3 = new VegaControl.VLabel();
            this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonApplique = new VegaControl.VButton();
            this.vLabel1 = new VegaControl.VLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.vDeleteAll = new VegaControl.Templates.VButtonTemplate();
            this.vGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.vTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bModeleV
            // 
            this.bModeleV.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bModeleV.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bModeleV.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bModeleV.BClone = null;
            this.bModeleV.BCreer = null;
            this.bModeleV.BLien = null;
            this.bModeleV.BModifier = null;
            this.bModeleV.BSelect = null;
            this.bModeleV.BSupprimer = null;
            this.bModeleV.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bModeleV.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bModeleV.ColorGrille = System.Drawing.Color.LightGray;
            this.bModeleV.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.bModeleV.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bModeleV.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.bModeleV.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bModeleV.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bModele,
            this.bCategorie1,
            this.bCategorie2,
            this.bCategorie3,
            this.bCategorie4,
            this.bLibelleModele,
            this.bLibelleCrit,
            this.bMarque,
            this.bClassification,
            this.bLibtaille,
            this.bPcf,
            this.bPa,
            this.bvPvTTC,
            this.bvPvHT});
            this.bModeleV.DesActiveFiltre = true;
            this.bModeleV.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bModeleV.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bModeleV.GuidBrowse = "{3891BA2A-D6A6-4033-8423-8AC5DC25707A}";
            this.bModeleV.LinkedTabForms = null;
            this.bModeleV.Location = new System.Drawing.Point(0, 180);
            this.bModeleV.Metro = false;
            this.bModeleV.Name = "bModeleV";
            this.bModeleV.SaisieBox = true;
            this.bModeleV.SelectNiveauTree = 0;
            this.bModeleV.Size = new System.Drawing.Size(448, 292);
            this.bModeleV.SQLLien = "";
            this.bModeleV.SupportLocalization = false;
            this.bModeleV.TabIndex = 1;
            this.bModeleV.TailleHeader = 20;
            this.bModeleV.Tailleligne = 18;
            this.bModeleV.TailleSupHeader = 20;
            this.bModeleV.Text = "browse1";
            this.vToolTip.SetToolTip(this.bModeleV, "");
            this.bModeleV.TreeColumn = null;
            this.bModeleV.TypeFormSaisie = "";
            this.bModeleV.ValideChampSaisie += new Listes.BListView.PEdit(this.bModeleV_ValideChampSaisie);
            this.bModeleV.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.bModeleV_SelectedIndexChanged);
            this.bModeleV.ApresRestaureColonnes += new System.EventHandler(this.bModeleV_ApresRestaureColonnes);
            // 
            // bModele
            // 
            this.bModele.AutoGt = true;
            this.bModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModele.ColForeColor = System.Drawing.Color.Black;
            this.bModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bModele.IconPackImg = null;
            this.bModele.ImageIndex = 0;
            this.bModele.ListView = this.bModeleV;
            this.bModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bModele.Width = 120;
            // 
            // bCategorie1
            // 
            this.bCategorie1.AutoGt = true;
            this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie1.IconPackImg = null;
            this.bCategorie1.ListView = this.bModeleV;
            this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie1.Width = 90;
            // 
            // bCategorie2
            // 
            this.bCategorie2.AutoGt = true;
            this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie2.IconPackImg = null;
            this.bCategorie2.ListView = this.bModeleV;
            this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie2.Width = 90;
            // 
            // bCategorie3
            // 
            this.bCategorie3.AutoGt = true;
            this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie3.IconPackImg = null;
            this.bCategorie3.ListView = this.bModeleV;
            this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie3.Width = 90;
            // 
            // bCategorie4
            // 
            this.bCategorie4.AutoGt = true;
            this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
            this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bCategorie4.IconPackImg = null;
            this.bCategorie4.ListView = this.bModeleV;
            this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bCategorie4.Width = 90;
            // 
            // bLibelleModele
            // 
            this.bLibelleModele.AutoGt = true;
            this.bLibelleModele.ChampSQL = "m.libelle";
            this.bLibelleModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelleModele.ColForeColor = System.Drawing.Color.Black;
            this.bLibelleModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelleModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelleModele.IconPackImg = null;
            this.bLibelleModele.ListView = this.bModeleV;
            this.bLibelleModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelleModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelleModele.Text = "Libellé modèle";
            this.bLibelleModele.Width = 120;
            // 
            // bLibelleCrit
            // 
            this.bLibelleCrit.AutoGt = true;
            this.bLibelleCrit.ChampSQL = "c.libelle";
            this.bLibelleCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelleCrit.ColForeColor = System.Drawing.Color.Black;
            this.bLibelleCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelleCrit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibelleCrit.IconPackImg = null;
            this.bLibelleCrit.ListView = this.bModeleV;
            this.bLibelleCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibelleCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibelleCrit.Text = "Libellé critére";
            this.bLibelleCrit.Width = 120;
            // 
            // bMarque
            // 
            this.bMarque.AutoGt = true;
            this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.ColForeColor = System.Drawing.Color.Black;
            this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bMarque.IconPackImg = null;
            this.bMarque.ListView = this.bModeleV;
            this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bMarque.Width = 90;
            // 
            // bClassification
            // 
            this.bClassification.AutoGt = true;
            this.bClassification.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bClassification.ColForeColor = System.Drawing.Color.Black;
            this.bClassification.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bClassification.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bClassification.IconPackImg = null;
            this.bClassification.ListView = this.bModeleV;
            this.bClassification.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bClassification.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bClassification.Width = 120;
            // 
            // bLibtaille
            // 
            this.bLibtaille.AutoGt = true;
            this.bLibtaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibtaille.ColForeColor = System.Drawing.Color.Black;
            this.bLibtaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibtaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bLibtaille.IconPackImg = null;
            this.bLibtaille.ListView = this.bModeleV;
            this.bLibtaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bLibtaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bLibtaille.Text = "Taille";
            this.bLibtaille.Width = 60;
            // 
            // bPcf
            // 
            this.bPcf.AutoGt = true;
            this.bPcf.AutoTrie = false;
            this.bPcf.ChampSQL = "v.pcf";
            this.bPcf.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPcf.ColForeColor = System.Drawing.Color.Black;
            this.bPcf.ColonneEdit = true;
            this.bPcf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPcf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPcf.FormatChamp = RepCommon.ColumnCasing.Number;
            this.bPcf.IconPackImg = null;
            this.bPcf.InfoToolTip = "Nouveau prix d\'achat catalogue hors taxe";
            this.bPcf.ListView = this.bModeleV;
            this.bPcf.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPcf.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPcf.Text = "PCF HT";
            this.bPcf.TypeSaisie = 1;
            this.bPcf.Width = 60;
            // 
            // bPa
            // 
            this.bPa.AutoGt = true;
            this.bPa.AutoTrie = false;
            this.bPa.ChampSQL = "v.pa";
            this.bPa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa.ColForeColor = System.Drawing.Color.Black;
            this.bPa.ColonneEdit = true;
            this.bPa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPa.FormatChamp = RepCommon.ColumnCasing.Number;
            this.bPa.IconPackImg = null;
            this.bPa.InfoToolTip = "Nouveau prix d\'achat hors taxe";
            this.bPa.ListView = this.bModeleV;
            this.bPa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPa.Text = "P.A. HT";
            this.bPa.TypeSaisie = 1;
            this.bPa.Width = 60;
            // 
            // bvPvTTC
            // 
            this.bvPvTTC.AutoGt = true;
            this.bvPvTTC.AutoTrie = false;
            this.bvPvTTC.ChampSQL = "v.pvttc";
            this.bvPvTTC.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvPvTTC.ColForeColor = System.Drawing.Color.Black;
            this.bvPvTTC.ColonneEdit = true;
            this.bvPvTTC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvPvTTC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bvPvTTC.FormatChamp = RepCommon.ColumnCasing.Number;
            this.bvPvTTC.IconPackImg = null;
            this.bvPvTTC.ListView = this.bModeleV;
            this.bvPvTTC.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bvPvTTC.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvPvTTC.Text = "P.V. TTC";
            this.bvPvTTC.TypeSaisie = 1;
            this.bvPvTTC.Width = 60;
            // 
            // bvPvHT
            // 
            this.bvPvHT.AutoGt = true;
            this.bvPvHT.AutoTrie = false;
            this.bvPvHT.ChampSQL = "v.pvht";
            this.bvPvHT.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvPvHT.ColForeColor = System.Drawing.Color.Black;
            this.bvPvHT.ColonneEdit = true;
            this.bvPvHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvPvHT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bvPvHT.FormatChamp = RepCommon.ColumnCasing.Number;
            this.bvPvHT.IconPackImg = null;
            this.bvPvHT.ListView = this.bModeleV;
            this.bvPvHT.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bvPvHT.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bvPvHT.Text = "P.V. HT";
            this.bvPvHT.TypeSaisie = 1;
            this.bvPvHT.Width = 60;
            // 
            // filtreBoutonBon
            // 
            this.filtreBoutonBon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.filtreBoutonBon.BackColor = System.Drawing.SystemColors.Control;
            this.filtreBoutonBon.ButtonType = ExtractionWindow.FiltreBouton.FilterButtonType.ButtonType1;
            this.filtreBoutonBon.FilterComponent = this.frontEndFilterComponentBon;
            this.filtreBoutonBon.Location = new System.Drawing.Point(220, 141);
            this.filtreBoutonBon.Name = "filtreBoutonBon";
            this.filtreBoutonBon.Size = new System.Drawing.Size(176, 33);
            this.filtreBoutonBon.TabIndex = 2;
            this.vToolTip.SetToolTip(this.filtreBoutonBon, "");
            this.filtreBoutonBon.SelectedFilter += new System.EventHandler(this.filtreBoutonBon_SelectedFilter);
            // 
            // frontEndFilterComponentBon
            // 
            this.frontEndFilterComponentBon.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.NoQuarantine;
            this.frontEndFilterComponentBon.Name_OwnedFilter = "";
            this.frontEndFilterComponentBon.No_OwnedFilter = "";
            this.frontEndFilterComponentBon.XMLFilter = "";
            // 
            // filtreBoutonModele
            // 
            this.filtreBoutonModele.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filtreBoutonModele.BackColor = System.Drawing.SystemColors.Control;
            this.filtreBoutonModele.ButtonType = ExtractionWindow.FiltreBouton.FilterButtonType.ButtonType1;
            this.filtreBoutonModele.FilterComponent = this.frontEndFilterComponentModele;
            this.filtreBoutonModele.Location = new System.Drawing.Point(218, 42);
            this.filtreBoutonModele.Name = "filtreBoutonModele";
            this.filtreBoutonModele.Size = new System.Drawing.Size(228, 33);
            this.filtreBoutonModele.TabIndex = 3;
            this.vToolTip.SetToolTip(this.filtreBoutonModele, "");
            this.filtreBoutonModele.SelectedFilter += new System.EventHandler(this.filtreBoutonModele_SelectedFilter);
            // 
            // frontEndFilterComponentModele
            // 
            this.frontEndFilterComponentModele.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.NoQuarantine;
            this.frontEndFilterComponentModele.Name_OwnedFilter = "";
            this.frontEndFilterComponentModele.No_OwnedFilter = "";
            this.frontEndFilterComponentModele.XMLFilter = "";
            // 
            // vRModele
            // 
            this.vRModele.AutoSize = true;
            this.vRModele.Location = new System.Drawing.Point(6, 19);
            this.vRModele.Name = "vRModele";
            this.vRModele.Size = new System.Drawing.Size(115, 17);
            this.vRModele.TabIndex = 0;
            this.vRModele.TabStop = true;
            this.vRModele.Text = "Modèle par modèle";
            this.vToolTip.SetToolTip(this.vRModele, "");
            this.vRModele.UseVisualStyleBackColor = true;
            this.vRModele.CheckedChanged += new System.EventHandler(this.vRModele_CheckedChanged);
            // 
            // vRFiltre
            // 
            this.vRFiltre.AutoSize = true;
            this.vRFiltre.Location = new System.Drawing.Point(6, 52);
            this.vRFiltre.Name = "vRFiltre";
            this.vRFiltre.Size = new System.Drawing.Size(122, 17);
            this.vRFiltre.TabIndex = 2;
            this.vRFiltre.TabStop = true;
            this.vRFiltre.Text = "Filtre sur les modéles";
            this.vToolTip.SetToolTip(this.vRFiltre, "");
            this.vRFiltre.UseVisualStyleBackColor = true;
            this.vRFiltre.CheckedChanged += new System.EventHandler(this.vRFiltre_CheckedChanged);
            // 
            // vRBon
            // 
            this.vRBon.AutoSize = true;
            this.vRBon.Location = new System.Drawing.Point(6, 81);
            this.vRBon.Name = "vRBon";
            this.vRBon.Size = new System.Drawing.Size(109, 17);
            this.vRBon.TabIndex = 4;
            this.vRBon.TabStop = true;
            this.vRBon.Text = "Modèles d\'un bon";
            this.vToolTip.SetToolTip(this.vRBon, "");
            this.vRBon.UseVisualStyleBackColor = true;
            this.vRBon.CheckedChanged += new System.EventHandler(this.vRBon_CheckedChanged);
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vCheckAllMagasin);
            this.vGroupBox1.Controls.Add(this.vCompteur);
            this.vGroupBox1.Controls.Add(this.controlCode1);
            this.vGroupBox1.Controls.Add(this.avRechFileBon);
            this.vGroupBox1.Controls.Add(this.vREncours);
            this.vGroupBox1.Controls.Add(this.vRModele);
            this.vGroupBox1.Controls.Add(this.filtreBoutonModele);
            this.vGroupBox1.Controls.Add(this.vRBon);
            this.vGroupBox1.Controls.Add(this.vRFiltre);
            this.vGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(445, 131);
            this.vGroupBox1.TabIndex = 0;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Recherche par :";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vCheckAllMagasin
            // 
            this.vCheckAllMagasin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vCheckAllMagasin.AutoSize = true;
            this.vCheckAllMagasin.Enabled = false;
            this.vCheckAllMagasin.ImageFromIconPack = null;
            this.vCheckAllMagasin.Location = new System.Drawing.Point(352, 84);
            this.vCheckAllMagasin.Name = "vCheckAllMagasin";
            this.vCheckAllMagasin.Size = new System.Drawing.Size(80, 17);
            this.vCheckAllMagasin.TabIndex = 6;
            this.vCheckAllMagasin.Text = "Et bons liés";
            this.vToolTip.SetToolTip(this.vCheckAllMagasin, "Active les modifications sur tous les bons liés au bon sélectionné");
            this.vCheckAllMagasin.UseVisualStyleBackColor = false;
            this.vCheckAllMagasin.CheckedChanged += new System.EventHandler(this.vCheckAllMagasin_CheckedChanged);
            // 
            // vCompteur
            // 
            this.vCompteur.AutoSize = true;
            this.vCompteur.ColorFix = true;
            this.vCompteur.ForeColor = System.Drawing.Color.Red;
            this.vCompteur.Location = new System.Drawing.Point(247, 111);
            this.vCompteur.Name = "vCompteur";
            this.vCompteur.Size = new System.Drawing.Size(0, 13);
            this.vCompteur.TabIndex = 8;
            this.vToolTip.SetToolTip(this.vCompteur, "");
            // 
            // controlCode1
            // 
            this.controlCode1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.controlCode1.Champs = "code";
            this.controlCode1.ForceColor = false;
            this.controlCode1.KeepDisplay = false;
            this.controlCode1.Location = new System.Drawing.Point(226, 18);
            this.controlCode1.Name = "controlCode1";
            this.controlCode1.Size = new System.Drawing.Size(213, 20);
            this.controlCode1.SupportTransparency = false;
            this.controlCode1.TabIndex = 1;
            this.controlCode1.TextInterieur = "Rechercher par codes...";
            this.vToolTip.SetToolTip(this.controlCode1, "");
            this.controlCode1.TypeRecherche = LectureCodeBarres.TypeRecherche.Modele;
            this.controlCode1.EvRechercheTerminee += new System.EventHandler<norteRo.EventArgsSelect>(this.controlCode1_EvRechercheTerminee);
            // 
            // avRechFileBon
            // 
            this.avRechFileBon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avRechFileBon.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileBon.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileBon.IgnoreRef = "";
            this.avRechFileBon.Location = new System.Drawing.Point(226, 81);
            this.avRechFileBon.MaxLength = 32767;
            this.avRechFileBon.Name = "avRechFileBon";
            this.avRechFileBon.Size = new System.Drawing.Size(120, 20);
            this.avRechFileBon.TabIndex = 5;
            this.avRechFileBon.TableToUse = AvTextBox.AvRechFile.table.TABLE_ENT_MVT;
            this.vToolTip.SetToolTip(this.avRechFileBon, "");
            this.avRechFileBon.DataValidated += new System.EventHandler(this.avRechFileBon_DataValidated);
            this.avRechFileBon.AvNonValidated += new System.EventHandler(this.avRechFileBon_AvNonValidated);
            // 
            // vREncours
            // 
            this.vREncours.AutoSize = true;
            this.vREncours.Location = new System.Drawing.Point(6, 107);
            this.vREncours.Name = "vREncours";
            this.vREncours.Size = new System.Drawing.Size(225, 17);
            this.vREncours.TabIndex = 7;
            this.vREncours.TabStop = true;
            this.vREncours.Text = "Tous les modèles en cours de modification";
            this.vToolTip.SetToolTip(this.vREncours, "");
            this.vREncours.UseVisualStyleBackColor = true;
            this.vREncours.CheckedChanged += new System.EventHandler(this.vREncours_CheckedChanged);
            // 
            // vZPA
            // 
            this.vZPA.AutoSize = true;
            this.vZPA.ImageFromIconPack = null;
            this.vZPA.Location = new System.Drawing.Point(13, 3);
            this.vZPA.Name = "vZPA";
            this.vZPA.Size = new System.Drawing.Size(174, 17);
            this.vZPA.TabIndex = 0;
            this.vZPA.Text = "Autoriser les prix d\'achat à Zéro";
            this.vToolTip.SetToolTip(this.vZPA, "Autoriser les saisies de prix d\'achat à zéro");
            this.vZPA.UseVisualStyleBackColor = false;
            this.vZPA.CheckedChanged += new System.EventHandler(this.vCheckBox1_CheckedChanged);
            // 
            // vLinkLabel1
            // 
            this.vLinkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLinkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLinkLabel1.Location = new System.Drawing.Point(3, 55);
            this.vLinkLabel1.Name = "vLinkLabel1";
            this.vLinkLabel1.Size = new System.Drawing.Size(386, 53);
            this.vLinkLabel1.TabIndex = 1;
            this.vLinkLabel1.TabStop = true;
            this.vLinkLabel1.Text = "Consulter la documentation avant d\'utiliser ce programme !";
            this.vToolTip.SetToolTip(this.vLinkLabel1, "");
            this.vLinkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.vLinkLabel1_LinkClicked);
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.Location = new System.Drawing.Point(5, 5);
            this.vSplitContainer1.Name = "vSplitContainer1";
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.AutoScroll = true;
            this.vSplitContainer1.Panel1.Controls.Add(this.vBot);
            this.vSplitContainer1.Panel1.Controls.Add(this.vLabel4);
            this.vSplitContainer1.Panel1.Controls.Add(this.bModeleV);
            this.vSplitContainer1.Panel1.Controls.Add(this.vGroupBox1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            this.vSplitContainer1.Panel1MinSize = 250;
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.Controls.Add(this.bMouvement);
            this.vSplitContainer1.Panel2.Controls.Add(this.vTabControl1);
            this.vSplitContainer1.Panel2.Controls.Add(this.vLabel3);
            this.vSplitContainer1.Panel2.Controls.Add(this.filtreBoutonBon);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Panel2MinSize = 250;
            this.vSplitContainer1.Size = new System.Drawing.Size(854, 472);
            this.vSplitContainer1.SplitterDistance = 451;
            this.vSplitContainer1.TabIndex = 1;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // vBot
            // 
            this.vBot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vBot.Enabled = false;
            this.vBot.IconSize = 32;
            this.vBot.ImageFromIconPack = null;
            this.vBot.Location = new System.Drawing.Point(305, 151);
            this.vBot.MultiLineLabel = true;
            this.vBot.Name = "vBot";
            this.vBot.Size = new System.Drawing.Size(137, 23);
            this.vBot.TabIndex = 4;
            this.vBot.Text = "Automate de saisie";
            this.vToolTip.SetToolTip(this.vBot, "");
            this.vBot.UseVisualStyleBackColor = true;
            this.vBot.Click += new System.EventHandler(this.vBot_Click);
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel4.ColorFix = true;
            this.vLabel4.ForeColor = System.Drawing.Color.Red;
            this.vLabel4.Location = new System.Drawing.Point(6, 139);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(293, 40);
            this.vLabel4.TabIndex = 3;
            this.vLabel4.Text = "Saisir seulement les prix qui doivent être modifiés !";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // bMouvement
            // 
            this.bMouvement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bMouvement.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bMouvement.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bMouvement.BClone = null;
            this.bMouvement.BCreer = null;
            this.bMouvement.BLien = null;
            this.bMouvement.BModifier = null;
            this.bMouvement.BSelect = null;
            this.bMouvement.BSupprimer = null;
            this.bMouvement.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bMouvement.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bMouvement.ColorGrille = System.Drawing.Color.LightGray;
            this.bMouvement.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(238)))), ((int)(((byte)(249)))));
            this.bMouvement.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bMouvement.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(208)))), ((int)(((byte)(246)))));
            this.bMouvement.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bMouvement.DesActiveFiltre = true;
            this.bMouvement.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bMouvement.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bMouvement.GuidBrowse = "{808B0B54-C292-4E5E-A998-01EC6EAC9621}";
            this.bMouvement.LinkedTabForms = null;
            this.bMouvement.Location = new System.Drawing.Point(-1, 180);
            this.bMouvement.Metro = false;
            this.bMouvement.MultiSelect = true;
            this.bMouvement.Name = "bMouvement";
            this.bMouvement.Quarantaine = false;
            this.bMouvement.SelectNiveauTree = 0;
            this.bMouvement.Size = new System.Drawing.Size(400, 292);
            this.bMouvement.SqlAddColSelect = "vl.no_valorisationlien, e.maj, e.annulation, v.no_dispotaille, e.no_entmvt, COAL" +
    "ESCE(vl.quarantaine, 0)";
            this.bMouvement.SqlAddTable = resources.GetString("bMouvement.SqlAddTable");
            this.bMouvement.SqlAddWhere = "false";
            this.bMouvement.SqlChampDeReference = "l.no_ligmvt";
            this.bMouvement.SQLLien = "";
            this.bMouvement.SqlUseDistinct = true;
            this.bMouvement.SupportLocalization = false;
            this.bMouvement.TabIndex = 3;
            this.bMouvement.TailleHeader = 20;
            this.bMouvement.Tailleligne = 18;
            this.bMouvement.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.bMouvement, "");
            this.bMouvement.TreeColumn = null;
            this.bMouvement.TypeFormSaisie = "";
            this.bMouvement.ApresConstructionListe += new Listes.EventBrowse(this.bMouvement_ApresConstructionListe);
            this.bMouvement.EvMultiSelectCheckChange += new System.EventHandler(this.bMouvement_EvMultiSelectCheckChange);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Controls.Add(this.vTabPage2);
            this.vTabControl1.Location = new System.Drawing.Point(-1, 4);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(400, 137);
            this.vTabControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vLabel2);
            this.vTabPage1.Controls.Add(this.vLinkLabel1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(392, 111);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Aide";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel2.ColorFix = true;
            this.vLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel2.ForeColor = System.Drawing.Color.MediumBlue;
            this.vLabel2.Location = new System.Drawing.Point(3, 3);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(386, 52);
            this.vLabel2.TabIndex = 0;
            this.vLabel2.Text = "Ce programme sert à changer la valorisation du stock.";
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vTabPage2
            // 
            this.vTabPage2.Controls.Add(this.vRSansPV);
            this.vTabPage2.Controls.Add(this.vZPV);
            this.vTabPage2.Controls.Add(this.vOkPVHT);
            this.vTabPage2.Controls.Add(this.vOkPVTTC);
            this.vTabPage2.Controls.Add(this.vZPA);
            this.vTabPage2.Location = new System.Drawing.Point(4, 22);
            this.vTabPage2.Name = "vTabPage2";
            this.vTabPage2.Size = new System.Drawing.Size(392, 111);
            this.vTabPage2.TabIndex = 1;
            this.vTabPage2.Text = "Options";
            this.vToolTip.SetToolTip(this.vTabPage2, "");
            // 
            // vRSansPV
            // 
            this.vRSansPV.AutoSize = true;
            this.vRSansPV.Checked = true;
            this.vRSansPV.Location = new System.Drawing.Point(13, 35);
            this.vRSansPV.Name = "vRSansPV";
            this.vRSansPV.Size = new System.Drawing.Size(178, 17);
            this.vRSansPV.TabIndex = 4;
            this.vRSansPV.TabStop = true;
            this.vRSansPV.Text = "Ne pas modifier les prix de vente";
            this.vToolTip.SetToolTip(this.vRSansPV, "");
            this.vRSansPV.UseVisualStyleBackColor = false;
            this.vRSansPV.CheckedChanged += new System.EventHandler(this.vRSansPV_CheckedChanged);
            // 
            // vZPV
            // 
            this.vZPV.AutoSize = true;
            this.vZPV.ImageFromIconPack = null;
            this.vZPV.Location = new System.Drawing.Point(193, 3);
            this.vZPV.Name = "vZPV";
            this.vZPV.Size = new System.Drawing.Size(181, 17);
            this.vZPV.TabIndex = 1;
            this.vZPV.Text = "Autoriser les prix de vente à Zéro";
            this.vToolTip.SetToolTip(this.vZPV, "Autoriser les saisies de prix de vente à zéro");
            this.vZPV.UseVisualStyleBackColor = false;
            this.vZPV.CheckedChanged += new System.EventHandler(this.vZPV_CheckedChanged);
            // 
            // vOkPVHT
            // 
            this.vOkPVHT.AutoSize = true;
            this.vOkPVHT.Enabled = false;
            this.vOkPVHT.Location = new System.Drawing.Point(13, 81);
            this.vOkPVHT.Name = "vOkPVHT";
            this.vOkPVHT.Size = new System.Drawing.Size(163, 17);
            this.vOkPVHT.TabIndex = 3;
            this.vOkPVHT.Text = "Saisir les prix de vente en HT";
            this.vToolTip.SetToolTip(this.vOkPVHT, "");
            this.vOkPVHT.UseVisualStyleBackColor = false;
            this.vOkPVHT.CheckedChanged += new System.EventHandler(this.vOkPVHT_CheckedChanged);
            // 
            // vOkPVTTC
            // 
            this.vOkPVTTC.AutoSize = true;
            this.vOkPVTTC.Location = new System.Drawing.Point(13, 58);
            this.vOkPVTTC.Name = "vOkPVTTC";
            this.vOkPVTTC.Size = new System.Drawing.Size(169, 17);
            this.vOkPVTTC.TabIndex = 2;
            this.vOkPVTTC.Text = "Saisir les prix de vente en TTC";
            this.vToolTip.SetToolTip(this.vOkPVTTC, "");
            this.vOkPVTTC.UseVisualStyleBackColor = false;
            this.vOkPVTTC.CheckedChanged += new System.EventHandler(this.vOkPVTTC_CheckedChanged);
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel3.Location = new System.Drawing.Point(3, 144);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(211, 30);
            this.vLabel3.TabIndex = 1;
            this.vLabel3.Text = "Filtre sur les bons à ajouter au filtrage sur la période d\'exercice déjà existant";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.ButtonClose;
            this.vButtonFermer.Location = new System.Drawing.Point(784, 483);
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vButtonApplique
            // 
            this.vButtonApplique.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonApplique.IconSize = 32;
            this.vButtonApplique.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonApplique.ImageFromIconPack = "Appliquer";
            this.vButtonApplique.Location = new System.Drawing.Point(560, 483);
            this.vButtonApplique.MultiLineLabel = true;
            this.vButtonApplique.Name = "vButtonApplique";
            this.vButtonApplique.Size = new System.Drawing.Size(218, 23);
            this.vButtonApplique.TabIndex = 2;
            this.vButtonApplique.Text = "Appliquer à tous les modèles saisis";
            this.vToolTip.SetToolTip(this.vButtonApplique, "Applique toutes les modifications sans fermer la fenêtre");
            this.vButtonApplique.UseVisualStyleBackColor = true;
            this.vButtonApplique.Click += new System.EventHandler(this.vButtonApplique_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel1.ColorFix = true;
            this.vLabel1.ForeColor = System.Drawing.Color.Red;
            this.vLabel1.Location = new System.Drawing.Point(112, 480);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(442, 29);
            this.vLabel1.TabIndex = 1;
            this.vLabel1.Text = "Appliquer les modifications seulement quand toutes les modifications sont saisies" +
    " ->";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // vDeleteAll
            // 
            this.vDeleteAll.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.ButtonCancel;
            this.vDeleteAll.Location = new System.Drawing.Point(5, 483);
            this.vDeleteAll.Name = "vDeleteAll";
            this.vDeleteAll.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vDeleteAll, "Efface toutes les données présentées");
            this.vDeleteAll.UseVisualStyleBackColor = true;
            this.vDeleteAll.Click += new System.EventHandler(this.vDeleteAll_Click);
            // 
            // Valorisation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonFermer;
            this.ClientSize = new System.Drawing.Size(864, 511);
            this.Controls.Add(this.vDeleteAll);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vButtonApplique);
            this.Controls.Add(this.vButtonFermer);
            this.Controls.Add(this.vSplitContainer1);
            this.MinimumSize = new System.Drawing.Size(550, 550);
            this.Name = "Valorisation";
            this.Text = "Revalorisation du stock";
            this.vToolTip.SetToolTip(this, "");
            this.AvantSauvegardXml += new System.EventHandler(this.Valorisation_AvantSauvegardXml);
            this.ApresLectureXml += new System.EventHandler(this.Valorisation_ApresLectureXml);
            this.Load += new System.EventHandler(this.Valorisation_Load);
            this.vGroupBox1.ResumeLayout(false);
            this.vGroupBox1.PerformLayout();
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage2.ResumeLayout(false);
            this.vTabPage2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Designer Variables
        private Browse.Browse bModeleV;
        private FiltreBouton filtreBoutonBon;
        private FrontEndFilterComponent frontEndFilterComponentBon;
        private FiltreBouton filtreBoutonModele; 
        private FrontEndFilterComponent frontEndFilterComponentModele; 
        private VegaControl.VRadioButton vRModele;
        private VegaControl.VRadioButton vRFiltre;
        private VegaControl.VRadioButton vRBon;
        private VegaControl.VGroupBox vGroupBox1;
        private ControlCode controlCode1;
        private AvRechFile avRechFileBon;
        private VegaControl.VRadioButton vREncours;
        private VegaControl.VLinkLabel vLinkLabel1;
        private VegaControl.VSplitContainer vSplitContainer1;
        private VegaControl.Templates.VButtonTemplate vButtonFermer;
        private VegaControl.VButton vButtonApplique;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VLabel vLabel3;
        private Browse.BrowseColumnHeader bModele;
        private Browse.BrowseColumnHeader bLibelleModele;
        private Browse.BrowseColumnHeader bLibelleCrit;
        private Browse.BrowseColumnHeader bMarque;
        private Browse.BrowseColumnHeader bClassification;
        private Browse.BrowseColumnHeader bPcf;
        private Browse.BrowseColumnHeader bPa;
        private Browse.BrowseColumnHeader bCategorie1;
        private Browse.BrowseColumnHeader bCategorie2;
        private Browse.BrowseColumnHeader bCategorie3;
        private Browse.BrowseColumnHeader bCategorie4;
        private Browse.BrowseColumnHeader bLibtaille;
        private System.Windows.Forms.Timer timer1;
        private VegaControl.VLabel vCompteur;
        private VegaControl.Templates.VButtonTemplate vDeleteAll;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VCheckBox vZPA;
        private Browse.BrowseColumnHeader bvPvTTC;
        private Browse.BrowseColumnHeader bvPvHT;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabPage1;
        private VegaControl.VTabPage vTabPage2;
        private VegaControl.VCheckBox vZPV;
        private VegaControl.VRadioButton vOkPVHT;
        private VegaControl.VRadioButton vOkPVTTC;
        private VegaControl.VButton vBot;
        private BrowseMouvement bMouvement;
        private VegaControl.VRadioButton vRSansPV;
        private VegaControl.VCheckBox vCheckAllMagasin;

        #endregion
    }
}
