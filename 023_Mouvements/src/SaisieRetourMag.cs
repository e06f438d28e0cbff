/*
 * Builds a store-return transfer. Once a selection model is picked, the form loads each store's
 * stock and sales in the background and shows one row per store, with a column per size. On Apply,
 * each sending store's full stock becomes a transfer line toward either a chosen store or that
 * store's own depot. The context comes from SetBrowseContext or the two-argument constructor;
 * LoadModele then starts the load, and its completion handler ct calls Bind to build the size
 * columns and rows. Applying saves the transfer through the replicator in a background Traitment,
 * commits and reloads it, then reloads the model; unsaved changes are rolled back on each model
 * reload and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using TelleLio;
using LienSGBDM;
using LogApplicatif;
using LoadResources;
using RepClient;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Utilitaire;
using GestionBase.ClassWrite;
using InfosReaders;
using AvTextBox;
using Listes;
using System.ComponentModel;
using DesignProgress;
using static Mouvements.EnteteTransfert;
using TemplateRecord;
using RepGestionBase.Replication;
using TemplateObjet;
using ExtractionWindow;

namespace Mouvements
{
    /// <summary>
    /// Description résumée de SaisieRetourMag.
    /// </summary>
    class SaisieRetourMag : BrowseForm        // fiche avec lignes
    {
        #region Déclaration
        /// <summary>
        /// Count of fixed leading columns (store, percentage, sales, stock); AddData uses the
        /// literal 4 for the same offset, so both must change together if fixed columns are added.
        /// </summary>
        private const int _ColumnBase = 4;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ListeAvecBouton listeTransferts;
        private BColumnHeader bColumnHeader1;
        private BColumnHeader bColumnHeader2;
        private BColumnHeader bColumnHeader3;
        private BColumnHeader bColumnHeader4;
        private BStyle bStyle1;
        private BStyle bStyle4;
        private BStyle bStyle5;
        private BStyle bStyleEmetteur;
        private BStyle bStyleBordDroit;
        private BStyle bStyleEmetIcone;
        private BStyle bStyleEmetBordDroit;
        private VegaControl.Templates.VButtonTemplate vButtonAppliquer;
        private VegaControl.Templates.VButtonTemplate vButtonFermer;
        private ImageList imageList1;
        private VegaControl.VCheckBox vCheckBoxDepot;
        private VegaControl.VLabel vLabelRetourMag;
        private AvTextBox.AvRechFile avRechFileMagasin;
        private VegaControl.VSplitContainer vSplitContainer1;
        private SelectionUniversel.AvListeRecherCriteres avListeRecherCriteres1;
        private VegaControl.VTabControl vTabControlTransferts;
        private VegaControl.VTabPage vTabPageTransfert;
        /// <summary>
        /// Shared context for the edited transfer, its stores, the filter and the optional linked
        /// fiche; set by the constructor or SetBrowseContext and dereferenced by nearly every
        /// handler, including FormClosed.
        /// </summary>
        private OverallWorkEnv _TransfertWork = null;
        /// <summary>
        /// Stock and sales data for the currently selected model; replaced by each LoadModele
        /// before its background setup finishes, which is why ct checks it for null and IsSanitized
        /// before binding.
        /// </summary>
        private piu_Transferts.WorkEnvironment _WorkEnv = null;
        private Browse.Browse _BrowseTraToRefresh = null;
        /// <summary>
        /// Lines window of the same transfer; received through SetBrowseContext in the non-fiche
        /// case, otherwise created in FormClosed once the transfer exists.
        /// </summary>
        private LignesTransfert _WindowLignesTra = null;
        /// <summary>
        /// Size quantity columns created in Load, one per allowed size; a size with Ordre n uses
        /// index n-1 here and list column 4+n-1.
        /// </summary>
        private BColumnHeader[] _ListeTailleQte = null;
        /// <summary>
        /// One transfer line per sending store, filled by TransfertAllLigne and emptied by
        /// LoadModele, so lines are reused only within the same loaded model.
        /// </summary>
        private Dictionary<InfosMagasin, piu_Transferts.ManageTransfertLigne> _LinesPerMagasin = new Dictionary<InfosMagasin, piu_Transferts.ManageTransfertLigne>();
        #endregion
        #region Cycle de vie
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bStyle1 = new Listes.BStyle();
            this.vCheckBoxDepot = new VegaControl.VCheckBox();
            this.vLabelRetourMag = new VegaControl.VLabel();
            this.avRechFileMagasin = new AvTextBox.AvRechFile();
            this.listeTransferts = new Listes.ListeAvecBouton();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.bColumnHeader3 = new Listes.BColumnHeader();
            this.bColumnHeader4 = new Listes.BColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.bStyleBordDroit = new Listes.BStyle();
            this.bStyleEmetteur = new Listes.BStyle();
            this.bStyleEmetIcone = new Listes.BStyle();
            this.bStyleEmetBordDroit = new Listes.BStyle();
            this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonAppliquer = new VegaControl.Templates.VButtonTemplate();
            this.bStyle4 = new Listes.BStyle();
            this.bStyle5 = new Listes.BStyle();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.avListeRecherCriteres1 = new SelectionUniversel.AvListeRecherCriteres();
            this.vTabControlTransferts = new VegaControl.VTabControl();
            this.vTabPageTransfert = new VegaControl.VTabPage();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vTabControlTransferts.SuspendLayout();
            this.vTabPageTransfert.SuspendLayout();
            this.SuspendLayout();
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
            // vCheckBoxDepot
            // 
            this.vCheckBoxDepot.AutoSize = true;
            this.vCheckBoxDepot.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxDepot.ImageFromIconPack = null;
            this.vCheckBoxDepot.Location = new System.Drawing.Point(264, 7);
            this.vCheckBoxDepot.Name = "vCheckBoxDepot";
            this.vCheckBoxDepot.Size = new System.Drawing.Size(132, 17);
            this.vCheckBoxDepot.TabIndex = 4;
            this.vCheckBoxDepot.Text = "Retour vers les &dépôts";
            this.vToolTip.SetToolTip(this.vCheckBoxDepot, "");
            this.vCheckBoxDepot.UseVisualStyleBackColor = true;
            this.vCheckBoxDepot.CheckedChanged += new System.EventHandler(this.vCheckBoxDepot_CheckedChanged);
            // 
            // vLabelRetourMag
            // 
            this.vLabelRetourMag.AutoSize = true;
            this.vLabelRetourMag.BackColor = System.Drawing.Color.Transparent;
            this.vLabelRetourMag.ColorFix = true;
            this.vLabelRetourMag.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelRetourMag.Location = new System.Drawing.Point(8, 8);
            this.vLabelRetourMag.Name = "vLabelRetourMag";
            this.vLabelRetourMag.Size = new System.Drawing.Size(115, 13);
            this.vLabelRetourMag.TabIndex = 2;
            this.vLabelRetourMag.Text = "Retour vers le ma&gasin";
            this.vToolTip.SetToolTip(this.vLabelRetourMag, "");
            // 
            // avRechFileMagasin
            // 
            this.avRechFileMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileMagasin.FormSize = new System.Drawing.Size(0, 0);
            this.avRechFileMagasin.IgnoreRef = "";
            this.avRechFileMagasin.Location = new System.Drawing.Point(129, 4);
            this.avRechFileMagasin.Name = "avRechFileMagasin";
            this.avRechFileMagasin.Size = new System.Drawing.Size(129, 21);
            this.avRechFileMagasin.TabIndex = 3;
            this.avRechFileMagasin.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.avRechFileMagasin.Titre = "";
            this.vToolTip.SetToolTip(this.avRechFileMagasin, "");
            // 
            // listeTransferts
            // 
            this.listeTransferts.ActiveLecture = false;
            this.listeTransferts.AllowDrop = true;
            this.listeTransferts.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listeTransferts.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.listeTransferts.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeTransferts.BCreer = null;
            this.listeTransferts.BModifier = null;
            this.listeTransferts.BSelect = null;
            this.listeTransferts.BSupprimer = null;
            this.listeTransferts.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeTransferts.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeTransferts.ColorGrille = System.Drawing.Color.LightGray;
            this.listeTransferts.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.listeTransferts.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeTransferts.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.listeTransferts.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeTransferts.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader3,
            this.bColumnHeader4});
            this.listeTransferts.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeTransferts.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeTransferts.HeaderCliquable = false;
            this.listeTransferts.Location = new System.Drawing.Point(-1, 31);
            this.listeTransferts.Name = "listeTransferts";
            this.listeTransferts.SaisieBox = true;
            this.listeTransferts.SelectNiveauTree = 0;
            this.listeTransferts.Size = new System.Drawing.Size(934, 144);
            this.listeTransferts.SmallImageList = this.imageList1;
            this.listeTransferts.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleBordDroit,
            this.bStyleEmetteur,
            this.bStyleEmetIcone,
            this.bStyleEmetBordDroit});
            this.listeTransferts.TabIndex = 5;
            this.listeTransferts.TailleHeader = 20;
            this.listeTransferts.Tailleligne = 18;
            this.listeTransferts.TailleSupHeader = 20;
            this.listeTransferts.Text = "listeTransfert";
            this.vToolTip.SetToolTip(this.listeTransferts, "");
            this.listeTransferts.TreeColumn = null;
            this.listeTransferts.TypeFormSaisie = "";
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.AutoTrie = false;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.listeTransferts;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Magasin";
            this.bColumnHeader1.Width = 75;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.AutoTrie = false;
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.POURCENTAGE;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.listeTransferts;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Performance (en %)";
            this.bColumnHeader2.Width = 40;
            // 
            // bColumnHeader3
            // 
            this.bColumnHeader3.AutoTrie = false;
            this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader3.FormatChamp = RepCommon.ColumnCasing.ENTIERNEGATIF;
            this.bColumnHeader3.IconPackImg = null;
            this.bColumnHeader3.ListView = this.listeTransferts;
            this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader3.Text = "Ventes";
            this.bColumnHeader3.Width = 40;
            // 
            // bColumnHeader4
            // 
            this.bColumnHeader4.AutoTrie = false;
            this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader4.FormatChamp = RepCommon.ColumnCasing.ENTIERNEGATIF;
            this.bColumnHeader4.IconPackImg = null;
            this.bColumnHeader4.ListView = this.listeTransferts;
            this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader4.Text = "Stock";
            this.bColumnHeader4.Width = 40;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // bStyleBordDroit
            // 
            this.bStyleBordDroit.BackColor = System.Drawing.Color.White;
            this.bStyleBordDroit.Bordure = System.Windows.Forms.AnchorStyles.Right;
            this.bStyleBordDroit.CadreColor = System.Drawing.SystemColors.ControlDarkDark;
            this.bStyleBordDroit.EcritureStyleDefaut = false;
            this.bStyleBordDroit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleBordDroit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleBordDroit.IconPackImg = null;
            this.bStyleBordDroit.IconSize = 32;
            this.bStyleBordDroit.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleBordDroit.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleBordDroit.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetteur
            // 
            this.bStyleEmetteur.BackColor = System.Drawing.Color.White;
            this.bStyleEmetteur.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetteur.EcritureStyleDefaut = false;
            this.bStyleEmetteur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmetteur.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetteur.IconPackImg = null;
            this.bStyleEmetteur.IconSize = 32;
            this.bStyleEmetteur.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetteur.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmetteur.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetIcone
            // 
            this.bStyleEmetIcone.BackColor = System.Drawing.Color.White;
            this.bStyleEmetIcone.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetIcone.EcritureStyleDefaut = false;
            this.bStyleEmetIcone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmetIcone.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetIcone.IconPackImg = null;
            this.bStyleEmetIcone.IconSize = 16;
            this.bStyleEmetIcone.ImageIndex = 0;
            this.bStyleEmetIcone.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetIcone.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmetIcone.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetBordDroit
            // 
            this.bStyleEmetBordDroit.BackColor = System.Drawing.Color.White;
            this.bStyleEmetBordDroit.Bordure = System.Windows.Forms.AnchorStyles.Right;
            this.bStyleEmetBordDroit.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetBordDroit.EcritureStyleDefaut = false;
            this.bStyleEmetBordDroit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmetBordDroit.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetBordDroit.IconPackImg = null;
            this.bStyleEmetBordDroit.IconSize = 32;
            this.bStyleEmetBordDroit.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetBordDroit.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyleEmetBordDroit.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonFermer.IconSize = 32;
            this.vButtonFermer.Image = null;
            this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonFermer.ImageFromIconPack = "Fermer";
            this.vButtonFermer.Location = new System.Drawing.Point(877, 426);
            this.vButtonFermer.MultiLineLabel = true;
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.Size = new System.Drawing.Size(75, 23);
            this.vButtonFermer.TabIndex = 2;
            this.vButtonFermer.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vButtonAppliquer
            // 
            this.vButtonAppliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonAppliquer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Appliquer;
            this.vButtonAppliquer.IconSize = 32;
            this.vButtonAppliquer.Image = null;
            this.vButtonAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonAppliquer.ImageFromIconPack = "Appliquer";
            this.vButtonAppliquer.Location = new System.Drawing.Point(796, 426);
            this.vButtonAppliquer.MultiLineLabel = true;
            this.vButtonAppliquer.Name = "vButtonAppliquer";
            this.vButtonAppliquer.Size = new System.Drawing.Size(75, 23);
            this.vButtonAppliquer.TabIndex = 1;
            this.vButtonAppliquer.Text = "A&ppliquer";
            this.vToolTip.SetToolTip(this.vButtonAppliquer, "Applique toutes les modifications sans fermer la fenêtre");
            this.vButtonAppliquer.UseVisualStyleBackColor = true;
            this.vButtonAppliquer.Click += new System.EventHandler(this.vButtonAppliquer_Click);
            // 
            // bStyle4
            // 
            this.bStyle4.BackColor = System.Drawing.Color.MediumAquamarine;
            this.bStyle4.CadreColor = System.Drawing.Color.Black;
            this.bStyle4.ColorStyleBackDefaut = false;
            this.bStyle4.ColorStyleDefaut = false;
            this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle4.IconPackImg = null;
            this.bStyle4.IconSize = 32;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle5
            // 
            this.bStyle5.BackColor = System.Drawing.Color.SaddleBrown;
            this.bStyle5.CadreColor = System.Drawing.Color.Black;
            this.bStyle5.ColorStyleBackDefaut = false;
            this.bStyle5.ColorStyleDefaut = false;
            this.bStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle5.IconPackImg = null;
            this.bStyle5.IconSize = 32;
            this.bStyle5.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle5.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle5.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer1.Location = new System.Drawing.Point(12, 12);
            this.vSplitContainer1.Name = "vSplitContainer1";
            this.vSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer1.Panel1.Controls.Add(this.avListeRecherCriteres1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer1.Panel2.Controls.Add(this.vTabControlTransferts);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Size = new System.Drawing.Size(940, 408);
            this.vSplitContainer1.SplitterDistance = 204;
            this.vSplitContainer1.TabIndex = 0;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // avListeRecherCriteres1
            // 
            this.avListeRecherCriteres1.BackColor = System.Drawing.SystemColors.Control;
            this.avListeRecherCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avListeRecherCriteres1.HasBeenAModification = false;
            this.avListeRecherCriteres1.Location = new System.Drawing.Point(0, 0);
            this.avListeRecherCriteres1.MinimumSize = new System.Drawing.Size(816, 110);
            this.avListeRecherCriteres1.Name = "avListeRecherCriteres1";
            this.avListeRecherCriteres1.Size = new System.Drawing.Size(940, 204);
            this.avListeRecherCriteres1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.avListeRecherCriteres1, "");
            this.avListeRecherCriteres1.EvNewSelectModele += new System.EventHandler(this.avListeRecherCriteres1_EvNewSelectModele);
            // 
            // vTabControlTransferts
            // 
            this.vTabControlTransferts.Controls.Add(this.vTabPageTransfert);
            this.vTabControlTransferts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControlTransferts.Location = new System.Drawing.Point(0, 0);
            this.vTabControlTransferts.Name = "vTabControlTransferts";
            this.vTabControlTransferts.SelectedIndex = 0;
            this.vTabControlTransferts.Size = new System.Drawing.Size(940, 200);
            this.vTabControlTransferts.TabIndex = 0;
            this.vTabControlTransferts.TabStop = false;
            this.vToolTip.SetToolTip(this.vTabControlTransferts, "");
            // 
            // vTabPageTransfert
            // 
            this.vTabPageTransfert.Controls.Add(this.listeTransferts);
            this.vTabPageTransfert.Controls.Add(this.vCheckBoxDepot);
            this.vTabPageTransfert.Controls.Add(this.vLabelRetourMag);
            this.vTabPageTransfert.Controls.Add(this.avRechFileMagasin);
            this.vTabPageTransfert.Location = new System.Drawing.Point(4, 22);
            this.vTabPageTransfert.Name = "vTabPageTransfert";
            this.vTabPageTransfert.Size = new System.Drawing.Size(932, 174);
            this.vTabPageTransfert.TabIndex = 0;
            this.vTabPageTransfert.Text = "Transferts entre magasins";
            this.vToolTip.SetToolTip(this.vTabPageTransfert, "");
            // 
            // SaisieRetourMag
            // 
            this.AcceptButton = this.vButtonAppliquer;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.vButtonFermer;
            this.ClientSize = new System.Drawing.Size(964, 461);
            this.Controls.Add(this.vSplitContainer1);
            this.Controls.Add(this.vButtonFermer);
            this.Controls.Add(this.vButtonAppliquer);
            this.MinimumSize = new System.Drawing.Size(679, 323);
            this.Name = "SaisieRetourMag";
            this.Text = "Saisie des lignes de transferts";
            this.vToolTip.SetToolTip(this, "");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SaisieRetourMag_FormClosed);
            this.Load += new System.EventHandler(this.SaisieRetourMag_Load);
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            this.vSplitContainer1.ResumeLayout(false);
            this.vTabControlTransferts.ResumeLayout(false);
            this.vTabPageTransfert.ResumeLayout(false);
            this.vTabPageTransfert.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


        public SaisieRetourMag()
        {
            InitializeComponent();
            // First image of the list, index 0, which bStyleEmetIcone references through its
            // ImageIndex.
            imageList1.Images.Add(LoadResources.LoadPack.Images("transfert16"));

            // The list builds its rows by calling GenererAffichage through this delegate rather
            // than having items added directly.
            this.listeTransferts.ThreadStart = GenererAffichage;
            this.listeTransferts.ControlSaisies.Add(new AvTextBox.AvRControlNumerique());
            // Passing true disables the tab control holding the list; it stays disabled until Bind
            // finds a sanitized environment.
            Griser(true);
        }

        public SaisieRetourMag(OverallWorkEnv transfertWork, Browse.Browse browseTraToRefresh)
            : this()
        {
            _TransfertWork = transfertWork;
            _BrowseTraToRefresh = browseTraToRefresh;


            // Pushes the filter and sets the title; this path is used when the context is already
            // built, while the parameterless path relies on SetBrowseContext.
            BindWithManageTransfert();
        }

        private void SaisieRetourMag_Load(object sender, System.EventArgs e)
        {
            // Size columns are added at load time after the four designer columns, so their list
            // index is 4 plus their position; their count and width come from the current user's
            // settings.
            _ListeTailleQte = new BColumnHeader[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];
            for (int i = 0; i < _ListeTailleQte.Length; i++)
            {
                _ListeTailleQte[i] = new BColumnHeader();
                _ListeTailleQte[i].AutoTrie = false;
                _ListeTailleQte[i].Width = Parametre.CurrentUser.Params.Comportement.TailleDefaut;
                _ListeTailleQte[i].TypeSaisie = 1;
                _ListeTailleQte[i].ColonneEdit = false;
                _ListeTailleQte[i].FormatChamp = ColumnCasing.ENTIERNEGATIF;
            }
            listeTransferts.Columns.AddRange(_ListeTailleQte);
        }

        public override void SetBrowseContext(object Data)
        {
            // The array's shape depends on the caller: [LieurFiche, ManageTransfert,
            // FrontEndFilterComponent] from a transfer fiche, or [OverallWorkEnv, LignesTransfert]
            // otherwise; the type of the first element selects the case.
            object[] array = (object[])Data;

            if (array[0] is TelleLio.Lieur.LieurFiche)
            {
                //  Appel à partir d'une fiche transfert
                _TransfertWork = new OverallWorkEnv(SGBDM.Magasins, (piu_Transferts.ManageTransfert)array[1]);
                _TransfertWork.FilterComponent = (FrontEndFilterComponent)array[2];
                _TransfertWork.LieurFiche = (TelleLio.Lieur.LieurFiche)array[0];
            }
            else
            {
                //  Suite à une intégration depuis libre-service
                _TransfertWork = (OverallWorkEnv)array[0];
                _WindowLignesTra = (LignesTransfert)array[1];
            }

            BindWithManageTransfert();
        }

        private void BindWithManageTransfert()
        {
            //  Balance le filtre dans le composant de choix de recherche
            if (_TransfertWork.FilterComponent != null)
            {
                avListeRecherCriteres1.SetFilterComponent(_TransfertWork.FilterComponent);
            }

            // Only these two transfer types change the title; any other type keeps the designer
            // title.
            switch(_TransfertWork.Transfert.TypeTransfert)
            {
                case OpTra.Regulation:
                    Text = LoadPack.Translate("Retour magasin : demande de transfert");
                    break;
                case OpTra.RetourMagasin:
                    Text = LoadPack.Translate("Retour magasin : transfert direct");
                    break;
            }
        }

        private void avListeRecherCriteres1_EvNewSelectModele(object sender, EventArgs e)
        {
            LoadModele();
        }

        private DesignProgress.Traitment _loadWorkEnv = null;

        private void LoadModele()
        {
            // The rollback and the cache clear go together, otherwise TransfertAllLigne would
            // reuse lines created for the previous model.
            _TransfertWork.Transfert.Rollback();
            _LinesPerMagasin.Clear();

            // A load still running for an earlier choice is asked to cancel before the new one
            // starts.
            if (_loadWorkEnv != null)
            {
                _loadWorkEnv.BeginCancel();
                _loadWorkEnv = null;
            }

            string noCritmod = avListeRecherCriteres1.Choix;
            // An empty choice empties the list and starts no load, leaving _WorkEnv on the
            // previous environment.
            if (noCritmod == "")
            {
                listeTransferts.Items.Clear();
                return;
            }

            // The lambda captures this local rather than the field, so a later LoadModele that
            // replaces _WorkEnv does not redirect a setup already running.
            piu_Transferts.WorkEnvironment newWorkEnv = new piu_Transferts.WorkEnvironment(_TransfertWork.Magasins, _TransfertWork.Transfert);
            _WorkEnv = newWorkEnv;

            _loadWorkEnv = new DesignProgress.Traitment();
            _loadWorkEnv.TraitmentProc += (Source, Stats) =>
                {
                    newWorkEnv.SetupForNoCritmod(Source, SGBDM.ListeConnexions, noCritmod);
                };
            _loadWorkEnv.TraitmentComplete += ct;
            _loadWorkEnv.BeginExecute(FindForm());
        }

        public void Griser(bool enable)
        {
            vTabControlTransferts.Enabled = !enable;
        }

        /// <summary>
        /// Called from ct after a load. The depot checkbox follows IsThereDepot even for an
        /// unsanitized environment; only a sanitized one unlocks the tabs and rebuilds columns and
        /// rows.
        /// </summary>
        private void Bind()
        {
            vCheckBoxDepot.Enabled = _WorkEnv.IsThereDepot();

            SuspendLayout();
            try
            {
                if (_WorkEnv.IsSanitized)
                {
                    Griser(false);

                    //  Génère les colonnes pour les tailles
                    GenerateColumnsGrilleDeTaille(_WorkEnv.Grille_Taille);

                    // Columns are set up first because each row built by GenererAffichage is sized
                    // to the current column count.
                    listeTransferts.GeneListeNonThread();
                }
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Clears rows, then, when the grid has labels, blanks every size header, names each one
        /// whose Ordre fits, and hides the blank ones. Example: with 10 size columns and labels at
        /// Ordre 1 to 3, columns 1 to 3 show the upper-cased labels and 4 to 10 are hidden. With a
        /// null grid, headers keep their previous text and visibility.
        /// </summary>
        private void GenerateColumnsGrilleDeTaille(TGrille_Taille Grille)
        {
            listeTransferts.Items.Clear();

            if (Grille != null && Grille.LibTailles != null)
            {
                listeTransferts.BeginUpdate();
                //  Créé les entêtes de colonnes
                for (int h = 0; h < _ListeTailleQte.Length; h++)
                {
                    _ListeTailleQte[h].Text = "";
                    _ListeTailleQte[h].ColAlign = System.Drawing.ContentAlignment.MiddleRight;
                    _ListeTailleQte[h].ColonneEdit = false;
                }

                for (int j = 0; j < Grille.LibTailles.Count; j++)
                {
                    // A size whose Ordre exceeds the column count gets no column; AddData likewise
                    // skips its quantity but still counts it in the totals.
                    if (Grille.LibTailles[j].Ordre <= _ListeTailleQte.Length)
                    {
                        _ListeTailleQte[Grille.LibTailles[j].Ordre - 1].Text = Grille.LibTailles[j].Libelle.ToUpper();
                        _ListeTailleQte[Grille.LibTailles[j].Ordre - 1].Tag = Grille.LibTailles[j];
                    }
                }

                for (int j = 0; j < _ListeTailleQte.Length; j++)
                {
                    if (_ListeTailleQte[j].Text == "")
                    {
                        _ListeTailleQte[j].Cacher();
                    }
                    else
                    {
                        _ListeTailleQte[j].Montrer();
                    }
                }
                listeTransferts.EndUpdate();
            }
        }

        /// <summary>
        /// Adds one row per store in the environment's order; every cell of a depot row gets
        /// appearance 3 before its data is filled.
        /// </summary>
        private void GenererAffichage(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            BListViewItem bItem;
            foreach (InfosMagasin mag in _WorkEnv.Magasins)
            {
                bItem = new BListViewItem(listeTransferts.Columns.Count);

                if (mag.IsDepot)
                {
                    //  Griser la base
                    for (int j = 0; j < listeTransferts.Columns.Count; j++)
                    {
                        bItem.data[j].Apparence = 3;
                    }
                }

                AddData(mag, bItem);

                ItemsTrie.Add(bItem);
            }
        }

        /// <summary>
        /// Fills a row: the store in column 0, each article's stock in its size column, then the
        /// sales-to-stock ratio and the sales and stock totals summed over all the store's
        /// articles.
        /// </summary>
        void AddData(InfosMagasin mag, BListViewItem ligne)
        {
            ligne.data[0].Tag = mag;
            ligne.data[0].donnee = mag.ToString(Parametre.CurrentUser.Params);

            decimal nbrVte = 0;
            decimal nbrStock = 0;

            //  Lignes stock + quantités / taille
            foreach (piu_Transferts.InfosArticle art in _WorkEnv.GetArticlesForMagasin(mag.NoMagasin))
            {
                // Ordre 1 lands in column 4, just after the fixed columns; Ordre 3 lands in column
                // 6.
                int i = 4 + (art.Taille.Ordre - 1);

                if (art.Taille.Ordre <= _ListeTailleQte.Length)
                {
                    ligne.data[i].donnee = art.QteEnStock;
                    ligne.data[i].Tag = art;
                }

                nbrVte += art.QteVendue;
                nbrStock += art.QteEnStock;
            }

            //  %
            if (nbrStock > 0)
            {
                // With no positive stock the ratio cell stays empty rather than dividing by zero.
                // Example: 6 sold and 24 in stock give 0.25, shown with the Performance column's
                // percentage format.
                ligne.data[1].donnee = nbrVte / nbrStock;
            }

            //  Ventes
            ligne.data[2].donnee = nbrVte;

            //  Stock
            ligne.data[3].donnee = nbrStock;
            // Gives the stock total cell appearance 2, replacing the 3 that depot rows received in
            // GenererAffichage.
            ligne.data[3].Apparence = 2;
        }

        /// <summary>
        /// Depot mode and a target store exclude each other: checking the box disables and clears
        /// the store field and closes any pending missing-store warning.
        /// </summary>
        private void vCheckBoxDepot_CheckedChanged(object sender, System.EventArgs e)
        {
            avRechFileMagasin.Enabled = !vCheckBoxDepot.Checked;
            if (vCheckBoxDepot.Checked)
            {
                avRechFileMagasin.ResetObject();
                if (_ErrorNoMag != null)
                    _ErrorNoMag.Close();
            }
        }

        private void ForceReloadModele()
        {
            LoadModele();
        }

        /// <summary>
        /// Warning attached to the store field by CheckData; kept so it can be closed when depot
        /// mode is chosen.
        /// </summary>
        private AvForm.VCtrlHotSpot _ErrorNoMag = null;

        /// <summary>
        /// Valid when depot mode is on or a store is chosen; otherwise a warning is attached to the
        /// store field and false stops Apply.
        /// </summary>
        private bool CheckData()
        {
            bool ok = true;
            if (!vCheckBoxDepot.Checked)
            {
                if (avRechFileMagasin.Choix == "")
                {
                    _ErrorNoMag = new VCtrlHotSpot(avRechFileMagasin, 150994945);
                    ok = false;
                }
            }
            return ok;
        }

        private void TransfertAllLigne(InfosMagasin MagE, InfosMagasin MagR)
        {
            // One transfer line is kept per sending store. A second Apply on the same selection
            // reuses that line instead of creating a duplicate.
            if (!_LinesPerMagasin.ContainsKey(MagE))
            {
                _LinesPerMagasin.Add(MagE, _TransfertWork.Transfert.CreerNouvelleLigne(MagE, MagR, _WorkEnv.CritMod));
            }

            piu_Transferts.ManageTransfertLigne ligne = _LinesPerMagasin[MagE];

            foreach (piu_Transferts.InfosArticle art in _WorkEnv.GetArticlesForMagasin(MagE.NoMagasin))
            {                
                // The receiving article is matched by the size's internal number, then passed to
                // AssumeExistsArticleR with the sending article and receiving store before use.
                piu_Transferts.InfosArticle artR = _WorkEnv.GetArticleForMagasinAndTaille(MagR.NoMagasin, art.Taille.No_Interne);
                artR = _WorkEnv.AssumeExistsArticleR(artR, art, MagR);

                // The quantity to transfer is the sending store's whole stock for that size; only
                // a true result marks the criteria component as modified.
                if (ligne.ModifierQteATransferer(art, artR, art.QteEnStock))
                {
                    if (!avListeRecherCriteres1.HasBeenAModification)
                        avListeRecherCriteres1.HasBeenAModification = true;
                }
            }
        }

        /// <summary>
        /// In depot mode, each non-depot store with a depot sends to its own depot; otherwise every
        /// store other than the chosen one, depots included, sends to it. Example: stores A, B and
        /// chosen C give lines A to C and B to C.
        /// </summary>
        private void ApplyTransfert()
        {
            if (vCheckBoxDepot.Checked)
            {
                foreach (InfosMagasin magE in _WorkEnv.Magasins)
                {
                    if (!magE.IsDepot && magE.Depot != null)
                    {
                        TransfertAllLigne(magE, magE.Depot);
                    }
                }
            }
            else
            {
                // CheckData has ensured Choix is not empty in this branch.
                InfosMagasin magR = _WorkEnv.GetMagasin(avRechFileMagasin.Choix);

                foreach (InfosMagasin magE in _WorkEnv.Magasins)
                {
                    if (magE.NoMagasin != magR.NoMagasin)
                    {
                        TransfertAllLigne(magE, magR);
                    }
                }
            }
        }

        /// <summary>
        /// Lines are written into the in-memory transfer on the UI thread first; only the save runs
        /// in the background.
        /// </summary>
        private void vButtonAppliquer_Click(object sender, System.EventArgs e)
        {
            if (CheckData())
            {
                ApplyTransfert();

                Traitment control = new Traitment();

                control.TraitmentProc += Record_TraitmentProc;

                control.TraitmentComplete += Record_TraitmentComplete;
                control.BeginExecute(this);
            }
        }

        /// <summary>
        /// Runs in the background: saves the transfer, sends it to the replicator, and stores the
        /// reply plus a reload-failure flag in ContextReturnData for Record_TraitmentComplete.
        /// </summary>
        private void Record_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            bool reloadError = false;

            //  Envoie
            RepMessage retour = SGBDM.SendToReplicateur(Source, _TransfertWork.Transfert.Enregistrer(Source, SGBDM.ListeConnexions));
            // Stored before the status check so the completion handler still receives the reply
            // when a failure is thrown below.
            Source.ContextReturnData = new object[] { retour, reloadError };
            if (retour.AnswerCode == RepAnswerStatus.Succeed)
            {
                //  Valide le transfert définitivement
                _TransfertWork.Transfert.Commit();

                _EngOk = true;

				try
				{
                    // The reply's StrErr holds XML from which the saved transfer's internal number
                    // for enttra is read; the transfer is then reloaded from it.
                    string noReturn = NoReturns.LoadFromXML(retour.StrErr).ReturnNo_Interne("enttra");
                    _TransfertWork.Transfert.ChargerTransfert(Source, SGBDM.ListeConnexions, noReturn);
				}
				catch(Exception ex)
				{
                    // The flag is stored before rethrowing so the completion handler closes the
                    // windows instead of reloading the model.
                    reloadError = true;
                    Source.ContextReturnData = new object[] { retour, reloadError };

					throw new Exception(LoadPack.Translate("Erreur au rechargement du transfert."), ex);
				}
            }
            else
                throw new RepGestionBase.RepException(retour);

            Source.ContextReturnData = new object[] { retour, reloadError };
        }

        private void Record_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // Reads the data stored by Record_TraitmentProc. That data is missing only when the
            // procedure threw before replication answered.
            object[] retour = (object[])Source.ContextReturnData;
            if (retour == null)
                return;
            RepMessage msg = (RepMessage)retour[0];
            bool reloadError = (bool)retour[1];

            //  Affche les messages du web
            NoReturn noReturn = NoReturns.LoadFromXML(msg.StrErr).ReturnNoReturn("logapplicatif");
            // Without a log entry the method returns before any refresh or close, so the model is
            // not reloaded in that case.
            if (noReturn == null)
                return;
            // The transfer's log level travels in Tag and is used as the line type for the log
            // display.
            noReturn.Tag = _TransfertWork.Transfert.LogWriter.NiveauErreur;

            ListeLog log = new ListeLog();
            log.ControlErreurOnlyOnError(Convert.ToString(noReturn.No_Interne), (Typeligne)noReturn.Tag, this, false);

            // On success, the model is reloaded, which also rolls back and clears cached lines,
            // and then the modified flag is reset.
            if (Error == null)
            {
                //  Génère les lignes
                ForceReloadModele();
                avListeRecherCriteres1.HasBeenAModification = false;
                avListeRecherCriteres1.Focus();

				//	Met à jour l'état de clôture
				if (_TransfertWork.LieurFiche != null)
                    _TransfertWork.LieurFiche.AllowCloturerTransfert();
            }
            else
            {
                // Other errors leave the form open; only a failed reload after a successful save
                // closes this form and the lines window.
                if (reloadError)
                {
                    Close();

                    if (_WindowLignesTra != null)
                        _WindowLignesTra.Close();
                }
            }
        }

        private void vButtonFermer_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rolls back unsaved changes; then, if the transfer exists, opens a new lines window owned
        /// by this form's owner, or refreshes the one passed in.
        /// </summary>
        private void SaisieRetourMag_FormClosed(object sender, FormClosedEventArgs e)
        {
            _TransfertWork.Transfert.Rollback();

            if (_TransfertWork.Transfert.Exists)    // Si le transfert a été créé on le montre par la suite
            {
                if (_WindowLignesTra == null)
                {
                    _WindowLignesTra = new LignesTransfert(_TransfertWork, _BrowseTraToRefresh);
                    _WindowLignesTra.ShowOwned(Owner);
                }
                else
                {
                    _WindowLignesTra.RefreshBrowse();
                }
            }
        }

        /// <summary>
        /// Completion of LoadModele's background setup. Binds only when no error occurred and the
        /// current _WorkEnv is sanitized; otherwise the list and tab state stay as they were.
        /// </summary>
        private void ct(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                if (_WorkEnv != null && _WorkEnv.IsSanitized)
                {
                    Bind();
                }
            }
        }
    }
}
