/*
 * Lets the user enter transfer quantities between stores for one model picked in the criteria
 * list, with one row per store and one column per size of that model's size grid. SetBrowseContext
 * or the constructor supplies the transfer environment, and picking a model starts LoadModele.
 * LoadModele rolls back unsaved quantities and loads a WorkEnvironment in the background; Bind
 * then shows the size columns, and _DisplayVentes rebuilds the rows through GenererAffichage and
 * AddData. The row at _Index_LigneE is the sending store, and clicks or typed cells change
 * quantities through the transfer lines and then refresh the two affected rows. Appliquer saves
 * through the replicator and reloads, and closing the form rolls back and opens or refreshes the
 * transfer lines window.
 */
namespace Mouvements
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Text;

    using AvForm;
    using TelleLio.Lieur;
    using AvTextBox;
    using Browse;
    using DesignProgress;
    using static Mouvements.EnteteTransfert;
    using Filters;
    using Filters.Extractor;
    using ExtractionWindow;
    using GestionBase.ClassWrite;
    using InfosReaders;
    using IOLicence;
    using Listes;
    using LogApplicatif;
    using LoadResources;
    using LienSGBDM;
    using Parametre;
    using piu_Transferts;
    using RepClient;
    using RepCommon;
    using RepGestionBase;
    using RepGestionBase.Replication;
    using RepGestionBase.Utilitaire;
    using RepGestionSQL;
    using SelectionUniversel;
    using TemplateObjet;
    using utilitaires;
    using VegaControl;
    using VegaControl.Templates;

	/// <summary>
	/// Saisie des lignes de transferts entre magasins.
	/// </summary>
	internal class SaisieMultiMag : TemplateRecord.BrowseForm
	{
		/// <summary>
		/// Columns 0 to 3 hold store, performance, sales and stock; size columns start at index 4,
		/// and mouse handlers treat any column below this as outside the size grid.
		/// </summary>
		private const int	_ColumnBase								= 4; // Nombre de colonnes fixes dans la liste avant les colonnes tailles.

		// Apparences des cases de la liste.
		private const int	_ApparenceNormale						= 0;
		/// <summary>
		/// Values 2 to 8 follow the order of the styles added to listeTransferts.StyleCase in
		/// InitializeComponent, from bStyleBordDroit through bStyleEmetLocked.
		/// </summary>
		private const int	_ApparenceBordDroit						= 2;
		private const int	_ApparenceEmetteur						= 3;
		private const int	_ApparenceEmetIcone						= 4;
		private const int	_ApparenceEmetBordDroit					= 5;
		/// <summary>
		/// The two sales values alternate by row parity so that sold cells on neighbouring rows get
		/// different colours.
		/// </summary>
		private const int	_ApparenceVentePaire					= 6;
		private const int	_ApparenceVenteImpaire					= 7;
		private const int	_ApparenceEmetLocked					= 8;

		private IContainer	components;
		private BStyle bStyle1;
		private BColumnHeader bColumnHeader2;
		private BStyle bStyleBordDroit;
		private BStyle bStyle4;
		private BStyle bStyle5;
		private Listes.ListeAvecBouton listeTransferts;
		private BColumnHeader bColumnHeader1;
		private BColumnHeader bColumnHeader3;
		private BColumnHeader bColumnHeader4;
		private VButton vButtonReinit;
		private VButtonTemplate vButtonAppliquer;
		private VButtonTemplate vButtonFermer;
		private BStyle bStyleEmetteur;
		private ImageList imageList1;
		private BStyle bStyleEmetIcone;
		private BStyle bStyleEmetLocked;
		private BStyle bStyleEmetBordDroit;
		private VCheckBox vCheckBoxClic;
		private BStyle bStyleVente1;
		private AvDate avDateVentes;
		private VCheckBox vCheckBoxDisplayVentes;
		private VSplitContainer vSplitContainer1;
		private AvListeRecherCriteres avListeRecherCriteres1;
		private VTabControl vTabControl1;
		private VTabPage vTabPage1;
		private BStyle bStyleVente2;
		private OverallWorkEnv					_TransfertWork;
		private WorkEnvironment					_WorkEnv;
        /// <summary>
        /// Maps a store number to a dictionary of size order to quantity sold. The background query
        /// in _DisplayVentes replaces the whole dictionary only after it succeeds, and AddData
        /// reads it when sales display is on.
        /// </summary>
        private Dictionary<string, Dictionary<int, int>> _ArticlesVendusParNoMag = new Dictionary<string, Dictionary<int, int>>();
        /// <summary>
        /// Passed on to the LignesTransfert window that is opened when this form closes.
        /// </summary>
        private Browse                          _BrowseTraToRefresh;
		/// <summary>
		/// Set by SetBrowseContext when this form was opened from a lines window; otherwise it is
		/// created on close if the transfer exists.
		/// </summary>
		private LignesTransfert					_WindowLignesTra;
		/// <summary>
		/// One column per possible size, created in SaisieMultiMag_Load and reused for every model;
		/// the position in the array is the size order minus one.
		/// </summary>
		private BColumnHeader[]					_ListeTailleQte;

		/// <summary>
		/// Row index of the sending store. It starts at 0 and is changed by _ChangeEmetteur or by
		/// listeTransferts_ApresConstructionListe.
		/// </summary>
		private int		_Index_LigneE;
		/// <summary>
		/// Store number of the current service when the user lacks the right to choose any store.
		/// While it is empty, any row can become the sender.
		/// </summary>
		private string	_FixedEmet		= "";
        /// <summary>
        /// Background load started by LoadModele. It is kept so that picking another model can
        /// cancel a load still running.
        /// </summary>
        private Traitment                       _loadWorkEnv;

		
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.bStyle1 = new Listes.BStyle();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.avListeRecherCriteres1 = new SelectionUniversel.AvListeRecherCriteres();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.avDateVentes = new AvForm.AvDate();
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
            this.bStyleVente1 = new Listes.BStyle();
            this.bStyleVente2 = new Listes.BStyle();
            this.bStyleEmetLocked = new Listes.BStyle();
            this.vCheckBoxDisplayVentes = new VegaControl.VCheckBox();
            this.vCheckBoxClic = new VegaControl.VCheckBox();
            this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonAppliquer = new VegaControl.Templates.VButtonTemplate();
            this.vButtonReinit = new VegaControl.VButton();
            this.bStyle4 = new Listes.BStyle();
            this.bStyle5 = new Listes.BStyle();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.Red;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.ColorStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.Color.Red;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.vSplitContainer1.Panel2.Controls.Add(this.vTabControl1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.Size = new System.Drawing.Size(820, 311);
            this.vSplitContainer1.SplitterDistance = 155;
            this.vSplitContainer1.TabIndex = 0;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // avListeRecherCriteres1
            // 
            this.avListeRecherCriteres1.BackColor = System.Drawing.SystemColors.Control;
            this.avListeRecherCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avListeRecherCriteres1.Location = new System.Drawing.Point(0, 0);
            this.avListeRecherCriteres1.MinimumSize = new System.Drawing.Size(816, 110);
            this.avListeRecherCriteres1.Name = "avListeRecherCriteres1";
            this.avListeRecherCriteres1.Size = new System.Drawing.Size(820, 155);
            this.avListeRecherCriteres1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.avListeRecherCriteres1, "");
            this.avListeRecherCriteres1.DynamicFilterOnVentes += new SelectionUniversel.AvListeRecherCriteres.EventDynamicFilterOnVentes(this.avListeRecherCriteres1_DynamicFilterOnVentes);
            this.avListeRecherCriteres1.EvNewSelectModele += new System.EventHandler(this.avListeRecherCriteres1_EvNewSelectModele);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl1.Location = new System.Drawing.Point(0, 0);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(820, 152);
            this.vTabControl1.TabIndex = 0;
            this.vTabControl1.TabStop = false;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.avDateVentes);
            this.vTabPage1.Controls.Add(this.listeTransferts);
            this.vTabPage1.Controls.Add(this.vCheckBoxDisplayVentes);
            this.vTabPage1.Controls.Add(this.vCheckBoxClic);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(812, 126);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Transferts entre magasins";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // avDateVentes
            // 
            this.avDateVentes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.avDateVentes.BackColor = System.Drawing.SystemColors.Control;
            this.avDateVentes.DateMin = null;
            this.avDateVentes.Enabled = false;
            this.avDateVentes.Location = new System.Drawing.Point(708, 5);
            this.avDateVentes.Name = "avDateVentes";
            this.avDateVentes.Size = new System.Drawing.Size(101, 21);
            this.avDateVentes.TabIndex = 4;
            this.vToolTip.SetToolTip(this.avDateVentes, "");
            this.avDateVentes.DataChanged += new System.EventHandler(this.avDateVentes_DataChanged);
            // 
            // listeTransferts
            // 
            this.listeTransferts.ActiveLecture = false;
            this.listeTransferts.ActivePreSelection = false;
            this.listeTransferts.ActiveSelection = false;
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
            this.listeTransferts.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
            this.listeTransferts.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeTransferts.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(203)))), ((int)(((byte)(231)))));
            this.listeTransferts.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeTransferts.ColumnMove = false;
            this.listeTransferts.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader3,
            this.bColumnHeader4});
            this.listeTransferts.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeTransferts.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeTransferts.GrillHorizontal = true;
            this.listeTransferts.HeaderCliquable = false;
            this.listeTransferts.Location = new System.Drawing.Point(0, 32);
            this.listeTransferts.MenuSauve = false;
            this.listeTransferts.Name = "listeTransferts";
            this.listeTransferts.SaisieBox = true;
            this.listeTransferts.SauveColList = false;
            this.listeTransferts.SelectNiveauTree = 0;
            this.listeTransferts.Size = new System.Drawing.Size(812, 94);
            this.listeTransferts.SmallImageList = this.imageList1;
            this.listeTransferts.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyleBordDroit,
            this.bStyleEmetteur,
            this.bStyleEmetIcone,
            this.bStyleEmetBordDroit,
            this.bStyleVente1,
            this.bStyleVente2,
            this.bStyleEmetLocked});
            this.listeTransferts.TabIndex = 0;
            this.listeTransferts.TailleHeader = 20;
            this.listeTransferts.Tailleligne = 18;
            this.listeTransferts.TailleSupHeader = 20;
            this.listeTransferts.Text = "listeTransfert";
            this.vToolTip.SetToolTip(this.listeTransferts, "");
            this.listeTransferts.TreeColumn = null;
            this.listeTransferts.TypeFormSaisie = "";
            this.listeTransferts.ApresConstructionListe += new Listes.EventBrowse(this.listeTransferts_ApresConstructionListe);
            this.listeTransferts.Click += new System.EventHandler(this.listeTransfert_Click);
            this.listeTransferts.CanEditLine += new Listes.BListView.PEdit(this.listeTransfert_CanEditLine);
            this.listeTransferts.ValideChampSaisie += new Listes.BListView.PEdit(this.listeTransferts_ValideChampSaisie);
            this.listeTransferts.RightClick += new Listes.BListView.RightClickEventHandler(this.listeTransfert_RightClick);
            this.listeTransferts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listeTransfert_MouseDown);
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.AutoTrie = false;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ListView = this.listeTransferts;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader1.Text = "Magasin";
            this.bColumnHeader1.Width = 75;
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.AutoTrie = false;
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.ccPourCent;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.listeTransferts;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader2.Text = "Performance (en %)";
            this.bColumnHeader2.Width = 40;
            // 
            // bColumnHeader3
            // 
            this.bColumnHeader3.AutoTrie = false;
            this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader3.FormatChamp = RepCommon.ColumnCasing.ccNumber;
            this.bColumnHeader3.IconPackImg = null;
            this.bColumnHeader3.ListView = this.listeTransferts;
            this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader3.Text = "Ventes";
            this.bColumnHeader3.Width = 40;
            // 
            // bColumnHeader4
            // 
            this.bColumnHeader4.AutoTrie = false;
            this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader4.FormatChamp = RepCommon.ColumnCasing.ccNumber;
            this.bColumnHeader4.IconPackImg = null;
            this.bColumnHeader4.ListView = this.listeTransferts;
            this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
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
            this.bStyleBordDroit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleBordDroit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleBordDroit.IconPackImg = null;
            this.bStyleBordDroit.IconSize = 32;
            this.bStyleBordDroit.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleBordDroit.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleBordDroit.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetteur
            // 
            this.bStyleEmetteur.BackColor = System.Drawing.Color.Beige;
            this.bStyleEmetteur.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetteur.ColorStyleBackDefaut = false;
            this.bStyleEmetteur.ColorStyleDefaut = false;
            this.bStyleEmetteur.EcritureStyleDefaut = false;
            this.bStyleEmetteur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetteur.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetteur.IconPackImg = null;
            this.bStyleEmetteur.IconSize = 32;
            this.bStyleEmetteur.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetteur.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetteur.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetIcone
            // 
            this.bStyleEmetIcone.BackColor = System.Drawing.Color.Beige;
            this.bStyleEmetIcone.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetIcone.ColorStyleBackDefaut = false;
            this.bStyleEmetIcone.ColorStyleDefaut = false;
            this.bStyleEmetIcone.EcritureStyleDefaut = false;
            this.bStyleEmetIcone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetIcone.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetIcone.IconPackImg = null;
            this.bStyleEmetIcone.IconSize = 16;
            this.bStyleEmetIcone.ImageIndex = 0;
            this.bStyleEmetIcone.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetIcone.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetIcone.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetBordDroit
            // 
            this.bStyleEmetBordDroit.BackColor = System.Drawing.Color.Beige;
            this.bStyleEmetBordDroit.Bordure = System.Windows.Forms.AnchorStyles.Right;
            this.bStyleEmetBordDroit.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetBordDroit.ColorStyleBackDefaut = false;
            this.bStyleEmetBordDroit.ColorStyleDefaut = false;
            this.bStyleEmetBordDroit.EcritureStyleDefaut = false;
            this.bStyleEmetBordDroit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetBordDroit.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetBordDroit.IconPackImg = null;
            this.bStyleEmetBordDroit.IconSize = 32;
            this.bStyleEmetBordDroit.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetBordDroit.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetBordDroit.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleVente1
            // 
            this.bStyleVente1.BackColor = System.Drawing.Color.OliveDrab;
            this.bStyleVente1.CadreColor = System.Drawing.Color.Black;
            this.bStyleVente1.ColorStyleBackDefaut = false;
            this.bStyleVente1.ColorStyleDefaut = false;
            this.bStyleVente1.EcritureStyleDefaut = false;
            this.bStyleVente1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleVente1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleVente1.IconPackImg = null;
            this.bStyleVente1.IconSize = 32;
            this.bStyleVente1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleVente1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleVente1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleVente2
            // 
            this.bStyleVente2.BackColor = System.Drawing.Color.White;
            this.bStyleVente2.CadreColor = System.Drawing.Color.Black;
            this.bStyleVente2.ColorStyleBackDefaut = false;
            this.bStyleVente2.ColorStyleDefaut = false;
            this.bStyleVente2.EcritureStyleDefaut = false;
            this.bStyleVente2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleVente2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyleVente2.IconPackImg = null;
            this.bStyleVente2.IconSize = 32;
            this.bStyleVente2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleVente2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleVente2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyleEmetLocked
            // 
            this.bStyleEmetLocked.BackColor = System.Drawing.Color.LightGray;
            this.bStyleEmetLocked.CadreColor = System.Drawing.Color.Black;
            this.bStyleEmetLocked.ColorStyleBackDefaut = false;
            this.bStyleEmetLocked.ColorStyleDefaut = false;
            this.bStyleEmetLocked.EcritureStyleDefaut = false;
            this.bStyleEmetLocked.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetLocked.ForeColor = System.Drawing.Color.SteelBlue;
            this.bStyleEmetLocked.IconPackImg = null;
            this.bStyleEmetLocked.IconSize = 32;
            this.bStyleEmetLocked.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyleEmetLocked.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyleEmetLocked.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vCheckBoxDisplayVentes
            // 
            this.vCheckBoxDisplayVentes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.vCheckBoxDisplayVentes.AutoSize = true;
            this.vCheckBoxDisplayVentes.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxDisplayVentes.ImageFromIconPack = null;
            this.vCheckBoxDisplayVentes.Location = new System.Drawing.Point(541, 7);
            this.vCheckBoxDisplayVentes.Name = "vCheckBoxDisplayVentes";
            this.vCheckBoxDisplayVentes.Size = new System.Drawing.Size(161, 17);
            this.vCheckBoxDisplayVentes.TabIndex = 3;
            this.vCheckBoxDisplayVentes.Text = "Afficher les ventes depuis le ";
            this.vCheckBoxDisplayVentes.UseVisualStyleBackColor = true;
            this.vToolTip.SetToolTip(this.vCheckBoxDisplayVentes, "");
            this.vCheckBoxDisplayVentes.CheckedChanged += new System.EventHandler(this.vCheckBoxDisplayVentes_CheckedChanged);
            // 
            // vCheckBoxClic
            // 
            this.vCheckBoxClic.AutoSize = true;
            this.vCheckBoxClic.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxClic.Checked = true;
            this.vCheckBoxClic.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vCheckBoxClic.ImageFromIconPack = null;
            this.vCheckBoxClic.Location = new System.Drawing.Point(3, 7);
            this.vCheckBoxClic.Name = "vCheckBoxClic";
            this.vCheckBoxClic.Size = new System.Drawing.Size(475, 17);
            this.vCheckBoxClic.TabIndex = 5;
            this.vCheckBoxClic.Text = "Saisie par clic (Un clic gauche permet de rajouter une quantité, un clic droit per" +
                "met de la retirer.)";
            this.vCheckBoxClic.UseVisualStyleBackColor = true;
            this.vToolTip.SetToolTip(this.vCheckBoxClic, "");
            this.vCheckBoxClic.CheckedChanged += new System.EventHandler(this.vCheckBoxClic_CheckedChanged);
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonFermer.ButtonTemplate = VButtonTemplateType.btCancel_32x32;
            this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonFermer.IconSize = 32;
            this.vButtonFermer.Image = null;
            this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonFermer.ImageFromIconPack = "Fermer";
            this.vButtonFermer.Location = new System.Drawing.Point(757, 329);
            this.vButtonFermer.MultiLineLabel = true;
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.Size = new System.Drawing.Size(75, 23);
            this.vButtonFermer.TabIndex = 3;
            this.vButtonFermer.Text = "&Fermer";
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vButtonAppliquer
            // 
            this.vButtonAppliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonAppliquer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.btReturn_32x32;
            this.vButtonAppliquer.IconSize = 32;
            this.vButtonAppliquer.Image = null;
            this.vButtonAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonAppliquer.ImageFromIconPack = "Appliquer";
            this.vButtonAppliquer.Location = new System.Drawing.Point(573, 329);
            this.vButtonAppliquer.MultiLineLabel = true;
            this.vButtonAppliquer.Name = "vButtonAppliquer";
            this.vButtonAppliquer.Size = new System.Drawing.Size(75, 23);
            this.vButtonAppliquer.TabIndex = 1;
            this.vButtonAppliquer.Text = "Appli&quer";
            this.vButtonAppliquer.UseVisualStyleBackColor = true;
            this.vToolTip.SetToolTip(this.vButtonAppliquer, "Applique toutes les modifications sans fermer la fenêtre");
            this.vButtonAppliquer.Click += new System.EventHandler(this.vButtonAppliquer_Click);
            // 
            // vButtonReinit
            // 
            this.vButtonReinit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonReinit.IconSize = 32;
            this.vButtonReinit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonReinit.ImageFromIconPack = "Annuler";
            this.vButtonReinit.Location = new System.Drawing.Point(654, 329);
            this.vButtonReinit.MultiLineLabel = true;
            this.vButtonReinit.Name = "vButtonReinit";
            this.vButtonReinit.Size = new System.Drawing.Size(97, 23);
            this.vButtonReinit.TabIndex = 2;
            this.vButtonReinit.Text = "&Réinitialiser";
            this.vButtonReinit.UseVisualStyleBackColor = true;
            this.vToolTip.SetToolTip(this.vButtonReinit, "");
            this.vButtonReinit.Click += new System.EventHandler(this.vButtonReinit_Click);
            // 
            // bStyle4
            // 
            this.bStyle4.BackColor = System.Drawing.Color.MediumAquamarine;
            this.bStyle4.CadreColor = System.Drawing.Color.Black;
            this.bStyle4.ColorStyleBackDefaut = false;
            this.bStyle4.ColorStyleDefaut = false;
            this.bStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle4.IconPackImg = null;
            this.bStyle4.IconSize = 32;
            this.bStyle4.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle4.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle4.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle5
            // 
            this.bStyle5.BackColor = System.Drawing.Color.SaddleBrown;
            this.bStyle5.CadreColor = System.Drawing.Color.Black;
            this.bStyle5.ColorStyleBackDefaut = false;
            this.bStyle5.ColorStyleDefaut = false;
            this.bStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle5.IconPackImg = null;
            this.bStyle5.IconSize = 32;
            this.bStyle5.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle5.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bStyle5.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // SaisieMultiMag
            // 
            this.AcceptButton = this.vButtonAppliquer;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.vButtonFermer;
            this.ClientSize = new System.Drawing.Size(852, 366);
            this.Controls.Add(this.vSplitContainer1);
            this.Controls.Add(this.vButtonFermer);
            this.Controls.Add(this.vButtonAppliquer);
            this.Controls.Add(this.vButtonReinit);
            this.MinimumSize = new System.Drawing.Size(860, 400);
            this.Name = "SaisieMultiMag";
            this.Text = "Saisie des lignes de transferts";
            this.vToolTip.SetToolTip(this, "");
            this.ApresLectureXml += new System.EventHandler(this.SaisieMultiMag_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.SaisieMultiMag_AvantSauvegardXml);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SaisieMultiMag_FormClosed);
            this.Load += new System.EventHandler(this.SaisieMultiMag_Load);
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            this.vSplitContainer1.ResumeLayout(false);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vTabPage1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        #region constructeurs

		/// <summary>
		/// Constructeur.
		/// </summary>
		public SaisieMultiMag()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			this.InitializeComponent();
			// This is image 0 of the list, which bStyleEmetIcone shows through its ImageIndex of 0
			// in the store column of the sending row.
			imageList1.Images.Add(LoadPack.Images("transfert16"));

			// The list calls GenererAffichage to fill its rows whenever it is rebuilt, for example
			// by GeneListeNonThread.
			this.listeTransferts.ThreadStart = new global::Listes.ListeAvecBouton.ListDelegateOrder(this.GenererAffichage);

			AvRControlNumerique num		= new AvRControlNumerique();
			// The negative minimum lets a user type a value below zero;
			// listeTransferts_ValideChampSaisie turns the typed value into a relative change.
			num.AvNumerique.Minimum		= -100000;
			this.listeTransferts.ControlSaisies.Add(num);

			// En attendant la sélection d'un modèle de critère, griser les composants.
			this.Griser(true);
		}

        /// <summary>
        /// Sales cell colours come from the user's theme; the second colour is derived from the
        /// first so that even and odd rows differ.
        /// </summary>
        public override void UpdateIU()
		{
			if (Parametre.Params.DesignMode) 
				return;

			base.UpdateIU();

			bStyleVente1.BackColor		= Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant1;
			bStyleVente2.BackColor		= Drawsplus.HLSSelect(CurrentUser.Params.Theme.ParamsCouleurImportant1);
		}

		/// <summary>
		/// Size columns are built here rather than in the constructor because their count comes
		/// from the user's NombreMaxTaille.
		/// </summary>
		private void SaisieMultiMag_Load(object sender, System.EventArgs e)
		{
			// Créer les colonnes de taille pour accueillir la grille de taille.
			// Celles qui seront affichées viendront de la grille de taille.
			this._ListeTailleQte							= new BColumnHeader[CurrentUser.Params.Comportement.NombreMaxTaille];
			for (int i = 0;i < this._ListeTailleQte.Length; i++)
			{
				this._ListeTailleQte[i]						= new BColumnHeader();
				this._ListeTailleQte[i].AutoTrie			= false;
				this._ListeTailleQte[i].Width				= CurrentUser.Params.Comportement.TailleDefaut;
				this._ListeTailleQte[i].TypeSaisie	= 1;
				this._ListeTailleQte[i].ColonneEdit			= false;
				this._ListeTailleQte[i].FormatChamp			= RepCommon.ColumnCasing.ccNumber;
			}
			this.listeTransferts.Columns.AddRange(this._ListeTailleQte);

			// vCheckBoxClic_CheckedChanged returns early while _ListeTailleQte is null, so the
			// click-mode edit state is applied only now that the columns exist.
			this.vCheckBoxClic_CheckedChanged(this.vCheckBoxClic, EventArgs.Empty);
		}

		/// <summary>
		/// Constructor used when the caller already holds a transfer environment and the transfer
		/// browse to refresh later.
		/// </summary>
		public SaisieMultiMag(OverallWorkEnv transfertWork, Browse browseTraToRefresh):this()
		{
			this._TransfertWork							= transfertWork;
			this._BrowseTraToRefresh					= browseTraToRefresh;

			this.BindWithManageTransfert();
		}

        /// <summary>
        /// Data is an object array in one of two layouts. It is either LieurFiche, ManageTransfert
        /// and FrontEndFilterComponent, from which a new environment over the stores of
        /// LienSGBDM.SGBDM is built, or an existing OverallWorkEnv followed by the LignesTransfert
        /// window. Any other layout fails on the casts.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            object[] args = (object[])Data;
            if (args[0] is LieurFiche)
            {
                this._TransfertWork = new OverallWorkEnv(LienSGBDM.SGBDM.Magasins, (ManageTransfert)args[1]);
                this._TransfertWork.FilterComponent = (FrontEndFilterComponent)args[2];
                this._TransfertWork.LieurFiche = (LieurFiche)args[0];
            }
            else
            {
                this._TransfertWork = (OverallWorkEnv)args[0];
                this._WindowLignesTra = (LignesTransfert)args[1];
            }

            this.BindWithManageTransfert();
        }

		/// <summary>
		/// Passes the transfer's filter to the criteria list when there is one and titles the form
		/// by transfer type. Any other type keeps the current title.
		/// </summary>
		private void BindWithManageTransfert()
		{
			if (this._TransfertWork.FilterComponent != null)
				avListeRecherCriteres1.SetFilterComponent(this._TransfertWork.FilterComponent);
			switch (this._TransfertWork.Transfert.TypeTransfert)
			{
				case OpTra.OpTraDemande:
					this.Text			= LoadPack.Translate("Multi-magasins : demande de transfert");
					break;
				
				case OpTra.OpTraEnvoie:
					this.Text	= LoadPack.Translate("Multi-magasins : transfert direct");
					break;

				case OpTra.OpTraCommandeInterne:
					this.Text	= LoadPack.Translate("Multi-magasins : commande interne");
					break;
			}       
		}
		
		#endregion

		#region chargementModele
		/// <summary>
		/// Every new model choice reloads everything and discards quantities entered for the
		/// previous model.
		/// </summary>
		private void avListeRecherCriteres1_EvNewSelectModele(object sender, EventArgs e)
		{
			LoadModele();
		}

		/// <summary>
		/// Procéde au chargement complet du WorkEnv. 
		/// </summary>
		/// Permet de charger les différentes listes nécessaires au fonctionnement du composant.
		/// On commence par annuler le transfert en cours, puis on définit le modèle choisi.
		private void LoadModele()
		{
			// Annuler la saisie de transfert en cours.
			this._TransfertWork.Transfert.Rollback();

			// Annuler le traitement de chargement en cours.
            if (this._loadWorkEnv != null)
            {
                // Cancelling stops an older load from binding a stale environment after the newer
                // one has been created.
                this._loadWorkEnv.BeginCancel();
                this._loadWorkEnv = null;
            }

            // The new environment is assigned before the empty-model check, so with no model
            // _WorkEnv is an unloaded environment and the list is cleared.
            WorkEnvironment workEnv = new WorkEnvironment(this._TransfertWork.Magasins, this._TransfertWork.Transfert);
            this._WorkEnv = workEnv;
			
			//Recupérer le critère.
			string noCritmod = avListeRecherCriteres1.Choix;
			//Si le modèle est null
			if (noCritmod == "")
			{
				//vider la liste
				this.listeTransferts.Items.Clear();
                return;
			} 

            // setup for no critmod
            this._loadWorkEnv = new Traitment();
            // The lambda captures the local workEnv, so the background job fills exactly the
            // environment created by this call.
            this._loadWorkEnv.TraitmentProc += new Traitment.TraitmentEventHandler((T, s) =>
                {
                    workEnv.SetupForNoCritmod(T, LienSGBDM.SGBDM.ListeConnexions, noCritmod);
                });
            this._loadWorkEnv.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(this.LoadWorkEnv_TraitmentComplete);
            this._loadWorkEnv.BeginExecute(this.FindForm());
			
		}

		/// <summary>
		/// Binds only when the load raised no error and the current environment reports itself
		/// sanitized.
		/// </summary>
		private void LoadWorkEnv_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null && this._WorkEnv != null && this._WorkEnv.IsSanitized)
				this.Bind();
		}
		
		public void Griser(bool enable)
		{
		}

		#endregion

		#region Affichage


		/// <summary>
		/// Layout is resumed in finally so that an exception while building columns or rows does
		/// not leave the form suspended.
		/// </summary>
		private void Bind()
		{
            this.SuspendLayout();
            try
            {
				if (this._WorkEnv.IsSanitized)
				{
					this.Griser(false);
					GenerateColumnsGrilleDeTaille(_WorkEnv.Grille_Taille);
					this._DisplayVentes();
				}
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Generation des colonnes pour affichage des tailles.
		/// </summary>
		/// L'index est décallé de 1.
		private void GenerateColumnsGrilleDeTaille(GestionBase.ClassWrite.TGrille_Taille Grille)
		{
			if (Grille != null && Grille.LibTailles != null)
			{
				this.listeTransferts.BeginUpdate();
								
				// On vide les colonnes et on les désactive.
				for(int i = 0; i < this._ListeTailleQte.Length; i++)
				{
					_ListeTailleQte[i].Text					= "";
					_ListeTailleQte[i].ColAlign				= ContentAlignment.MiddleRight;
					_ListeTailleQte[i].ColonneEdit			= false;
				}
				
				// Ensuite on met à jours les colonnes pour la grille en cours.
				for (int i = 0;i < Grille.LibTailles.Count; i++)
				{
					if (Grille.LibTailles[i].Ordre <= this._ListeTailleQte.Length)
					{
						_ListeTailleQte[Grille.LibTailles[i].Ordre - 1].Text					= Grille.LibTailles[i].Libelle.ToUpper();
						this._ListeTailleQte[Grille.LibTailles[i].Ordre - 1].Tag				= Grille.LibTailles[i];
					}
				}
				
				for(int i = 0; i < this._ListeTailleQte.Length; i++)
				{
					if (_ListeTailleQte[i].Text == "")
					{
						_ListeTailleQte[i].Cacher();
					}
					else
					{
						_ListeTailleQte[i].Montrer();
					}
				}

				// Hidden columns have just changed, so the edit state for click mode is applied
				// again before the list redraws.
				this.vCheckBoxClic_CheckedChanged(this.vCheckBoxClic, EventArgs.Empty);
				this.listeTransferts.EndUpdate();
			}
		}

		#endregion

		#region generationListeAvecThread

		/// <summary>
		/// Builds one row per store, in the order of _WorkEnv.Magasins. A row is drawn as the
		/// sender when it is the fixed store, or when its position equals _Index_LigneE.
		/// </summary>
		private void GenererAffichage(ref BListViewItem IndexDeSelection, global::Listes.BListViewItemCollection ItemsTrie)
		{
            if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Right_Can_Choose_Every_Mag))
				this._FixedEmet			= LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin;

			int Cpt							= 0;
			BListViewItem ligne;
			bool Depot;
			foreach (InfosMagasin mag in this._WorkEnv.Magasins)
			{
				ligne						= new BListViewItem(listeTransferts.Columns.Count);
				Depot						= false;
				if (this._FixedEmet != string.Empty && mag.NoMagasin == this._FixedEmet)
					Depot					= true;
				if (Depot || (Cpt == this._Index_LigneE && !Depot))
				{       
					for (int c = 0; c < this.listeTransferts.Columns.Count; c++)
						if (ligne.data[c].Apparence != _ApparenceVentePaire
							&& ligne.data[c].Apparence != _ApparenceVenteImpaire)
							ligne.data[c].Apparence			= _ApparenceEmetteur;

					// Column 0 shows the transfer icon and column 3, the stock total, keeps the
					// sender's right border.
					ligne.data[0].Apparence					= _ApparenceEmetIcone;
					ligne.data[3].Apparence					= _ApparenceEmetBordDroit;
					AddData(mag, ligne, true, Cpt);
				}
				else
				{
					AddData(mag, ligne, false, Cpt);
				}

				ItemsTrie.Add(ligne);
				Cpt++;
			}
		}
		
		/// <summary>
		/// For example, size order 1 gives column 4 and order 3 gives column 6.
		/// </summary>
		private int GetPositionColonne(int ordre)
		{
			return _ColumnBase + (ordre - 1);
		}

		// Transfert normal ou demande.
		private void AddData(InfosMagasin mag, BListViewItem ligne, bool Depot, int Cpt)
		{
			ligne.data[0].Tag			= mag;
            ligne.data[0].donnee = mag.ToString(Parametre.CurrentUser.Params);
			decimal QtaTotalMagasin		= 0;
			decimal QtaTotalVentes		= 0;

			foreach (InfosArticle article in this._WorkEnv.GetArticlesForMagasin(mag.NoMagasin))
			{
				int colPos				= GetPositionColonne(article.Taille.Ordre);
				int data				= Math.Max(this._WorkEnv.ManageTransfert.GetQteEnStockApresTransfert(article), 0);// ne jamais descendre en dessous de 0.
				ligne.data[colPos].donnee = data;
				ligne.data[colPos].Tag = article;
				
				if (!vCheckBoxDisplayVentes.Checked && article.QteVendue > 0)
                {
					QtaTotalVentes			+= article.QteVendue;
					// Row 0 gets the even sales style and row 1 the odd one; (Cpt & 1) tests the
					// lowest bit.
					ligne.data[colPos].Apparence = ((Cpt & 1) == 0)
													? _ApparenceVentePaire
													: _ApparenceVenteImpaire;
				}
                else if (Depot)
					ligne.data[colPos].Apparence = _ApparenceEmetteur;
				else
					ligne.data[colPos].Apparence = _ApparenceNormale;

				QtaTotalMagasin			+= data;
			}

            // With sales display on, the article's own sold quantity is ignored and the total and
            // styling come from the date-filtered query results instead.
            if (vCheckBoxDisplayVentes.Checked)
			{
				QtaTotalVentes			= 0;
				if (_ArticlesVendusParNoMag.ContainsKey(mag.NoMagasin))
				{
					foreach (KeyValuePair<int, int> article in _ArticlesVendusParNoMag[mag.NoMagasin])
					{
						int colPos				= GetPositionColonne(article.Key);
						QtaTotalVentes			+= article.Value;
						ligne.data[colPos].Apparence = ((Cpt & 1) == 0)
													? _ApparenceVentePaire
													: _ApparenceVenteImpaire;
					}
				}
			}

			// Computed only when stock is positive. For example, stock 30 and sales 10 give 10 /
			// 40 = 0.25, which the column shows as a percentage.
			if (QtaTotalMagasin > 0)
				ligne.data[1].donnee	= (decimal)QtaTotalVentes / (QtaTotalMagasin + QtaTotalVentes);

			ligne.data[2].donnee		= QtaTotalVentes;
			ligne.data[3].donnee		= QtaTotalMagasin;

			if (!Depot)
				ligne.data[3].Apparence = _ApparenceBordDroit;
			else
				ligne.data[3].Apparence = _ApparenceEmetBordDroit;
		}
		#endregion

		#region Affichage ventes
		
		/// <summary>
		/// Toggling sales display enables the start date, rebuilds the sales filter and reloads the
		/// rows.
		/// </summary>
		private void vCheckBoxDisplayVentes_CheckedChanged(object sender, EventArgs e)
		{
			avDateVentes.Enabled = vCheckBoxDisplayVentes.Checked;
			this._ConstructionFiltre();
			this._DisplayVentes();
		}

		private void avDateVentes_DataChanged(object sender, EventArgs e)
		{
			this._ConstructionFiltre();
			this._DisplayVentes();
		}

		/// <summary>
		/// Checked: it turns on dynamic filtering and sets the sales date filter, created if
		/// absent, to the range from the chosen date to now. Unchecked: it clears that filter if
		/// present and turns off dynamic mode and calculation for "Modele".
		/// </summary>
		private void _ConstructionFiltre()
		{
			if (vCheckBoxDisplayVentes.Checked)
			{
				this.avListeRecherCriteres1.FilterComponent.ActifDynamique = true;
                DateFilter dateFilter = avListeRecherCriteres1.FilterComponent.GetRawDateFilter("Modele", "Ventes", "Date.Vte", true);
				if (dateFilter != null)
				{
					dateFilter.DateMode = FilterDateData.Interval;
					dateFilter.FirstDate = avDateVentes.Date;
					dateFilter.LastDate = DateTime.Now;
					avListeRecherCriteres1.FilterComponent.Invalidate();
					avListeRecherCriteres1.SelectedFilter();
				}
			}
			else
			{
                DateFilter dateFilter = avListeRecherCriteres1.FilterComponent.GetRawDateFilter("Modele", "Ventes", "Date.Vte", false);
				if (dateFilter != null)
				{
					dateFilter.DateMode = FilterDateData.None;
					avListeRecherCriteres1.FilterComponent.Invalidate();
					avListeRecherCriteres1.SelectedFilter();
				}

                // Plus de filtre dynamique.
                avListeRecherCriteres1.FilterComponent.SetModeDynamique("Modele", false);
                avListeRecherCriteres1.FilterComponent.SetCalculDynamique("Modele", false);
			}
		}

		/// <summary>
		/// Needs both a chosen model and an environment; otherwise it just clears the list. The
		/// sales query runs in the background and groups quantity sold by store and size order from
		/// the chosen date.
		/// </summary>
		private void _DisplayVentes()
		{
			if (avListeRecherCriteres1.Choix != "" && this._WorkEnv != null)
			{
                string no_critmod = this._WorkEnv.CritMod;
                // The date is read on the UI thread before the background job starts.
                DateTime date = avDateVentes.Date;
				if (vCheckBoxDisplayVentes.Checked)
				{
                    Dictionary<string, Dictionary<int, int>> articlesVendusParMag = new Dictionary<string, Dictionary<int, int>>();
                    Traitment t = new Traitment();
                    t.TraitmentProc += new Traitment.TraitmentEventHandler((Source, Stats) =>
                    {
					    StringBuilder sql = new StringBuilder();
					    sql.Append("SELECT a.no_magasin, SUM(d.qt_vte), lt.ordre FROM detvte AS d ");
					    sql.Append("LEFT JOIN article AS a ON (a.no_article = d.no_article) ");
					    sql.Append("LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) ");
					    // Single quotes in the model number are doubled so the value stays inside
					    // its SQL string literal.
					    sql.AppendFormat("WHERE d.no_critmod = '{0}' AND d.date_vte >= '{1}' AND a.no_magasin IS NOT NULL GROUP BY a.no_magasin, lt.ordre",
                            (no_critmod ?? "").Replace("'", "''"),
					        StringSQL.FormatSQLDate(vCheckBoxDisplayVentes.Checked ? date : DateTime.Today));
					    SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, sql.ToString());
					    reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler((Reader, SqlDataResult) =>
                        {
                            // Results are kept in a local dictionary and only replace the shared
                            // field in the completion handler, so a failed query leaves the
                            // previous sales data in place.
                            articlesVendusParMag.Clear();
                            while (SqlDataResult.DataReader.Read())
                            {
                                Reader.CancelCheck();
                                string noMag = SqlDataResult.DataReader.GetString(0);
                                int qty = SqlDataResult.DataReader.GetInt32(1);
                                int index = SqlDataResult.DataReader.GetInt32(2);
                                if (!articlesVendusParMag.ContainsKey(noMag))
                                    articlesVendusParMag.Add(noMag, new Dictionary<int, int>());
                                // GROUP BY gives one row per store and size order, so each key is
                                // added once.
                                articlesVendusParMag[noMag].Add(index, qty);
                            }
                        });
					    reader.Execute(Source);
                    });
                    t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler((Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                    {
                        if (Error == null)
                        {
                            this._ArticlesVendusParNoMag = articlesVendusParMag;
                            this.listeTransferts.GeneListeNonThread();
                        }
                    });
                    t.BeginExecute((Form)base.GetWindow());
				}
				else
				{
					// Without sales display, the rows are rebuilt with an empty sales map.
					_ArticlesVendusParNoMag = new Dictionary<string, Dictionary<int, int>>();
					this.listeTransferts.GeneListeNonThread();
				}
			}
			else
			{
				this.listeTransferts.Items.Clear();
			}
		}

		/// <summary>
		/// Takes the start date from the incoming XML filter, or keeps the current date when there
		/// is none. The date control is updated only while sales display is on.
		/// </summary>
		private void avListeRecherCriteres1_DynamicFilterOnVentes(string xmlFilter)
		{
			FrontEndFilterComponent filterVentes	= new FrontEndFilterComponent();
			filterVentes.FilterQuery("FROM entvte");
			filterVentes.XMLFilter					= xmlFilter;
			DateFilter raw							= filterVentes.GetRawDateFilter("Modele", "Ventes", "Date.Vte", false);
			DateTime dt								= (raw != null) ? raw.FirstDate : avDateVentes.Date;
			if (vCheckBoxDisplayVentes.Checked)
				avDateVentes.Date					= dt;
		}

		#endregion

		#region gestionListeMultiMag


		private void vButtonReinit_Click(object sender, System.EventArgs e)
		{
			ForceReloadModele();
		}

		/// <summary>
		/// Reloading rolls back every quantity entered for the current model.
		/// </summary>
		private void ForceReloadModele()
		{
			this.LoadModele();
		}

		/// <summary>
		/// In click mode no size column is editable, because quantities change by mouse. Otherwise
		/// visible size columns become editable and hidden ones stay read-only.
		/// </summary>
		private void vCheckBoxClic_CheckedChanged(object sender, EventArgs e)
		{
			if (this._ListeTailleQte == null)
				return;

			if (this.vCheckBoxClic.Checked)
			{
				for(int i = 0; i < this._ListeTailleQte.Length; i++)
				{
					this._ListeTailleQte[i].ColonneEdit			= false;
				}
			}
			else
			{
				for(int i = 0; i < this._ListeTailleQte.Length; i++)
				{
					if (!_ListeTailleQte[i].IsCacher())
					{
						_ListeTailleQte[i].ColonneEdit			= true;
					}
					// Si la liste est trop courte pour un modele donné,
					// il faut faire en sorte que la colonne soit pas editable
					else
					{
						_ListeTailleQte[i].ColonneEdit			= false;
					}
				}
			}
		}

		#endregion

		#region mouvement entre magasin

		/// <summary>
		/// A click in the store column makes that row the sender. A user without the right to
		/// choose every store can select only their own store.
		/// </summary>
		private void listeTransfert_Click(object sender, System.EventArgs e)
		{
			//Permet de selectionner linge avec le TreeColumn par defaut
			int PreSelect			= listeTransferts.PreSelect;
			int PreColSelect		= listeTransferts.PreColSelect;
			if (PreSelect < 0 || PreColSelect < 0)
				return;

            //Si clic = TreeColumn && le magsin n'est pas verouillé
			if (PreColSelect == 0)
			{
				if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Right_Can_Choose_Every_Mag)
					&& ((InfosMagasin)listeTransferts.Items[PreSelect].data[0].Tag).NoMagasin != LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin)
					return;
				this._ChangeEmetteur(PreSelect);
			}
		}

		/// <summary>
		/// Restores the old sender row to normal styles, then applies the sender styles to the new
		/// row. Sales cells keep their colouring in both rows.
		/// </summary>
		private void _ChangeEmetteur(int LineIndex)
		{
			// Déselectionner ligne courante
			for (int c = 0; c < this.listeTransferts.Columns.Count; c++)
				if (listeTransferts.Items[this._Index_LigneE].data[c].Apparence != _ApparenceVentePaire
					&& listeTransferts.Items[this._Index_LigneE].data[c].Apparence != _ApparenceVenteImpaire)
					listeTransferts.Items[_Index_LigneE].data[c].Apparence	= _ApparenceNormale;
			
			listeTransferts.Items[this._Index_LigneE].data[3].Apparence	= _ApparenceBordDroit;

			this._Index_LigneE											= LineIndex;

			// Sélectionner ligne courante
			for (int c = 0; c < this.listeTransferts.Columns.Count; c++)
				if (listeTransferts.Items[this._Index_LigneE].data[c].Apparence != _ApparenceVentePaire
					&& listeTransferts.Items[this._Index_LigneE].data[c].Apparence != _ApparenceVenteImpaire)
					listeTransferts.Items[LineIndex].data[c].Apparence	= _ApparenceEmetteur;

			listeTransferts.Items[LineIndex].data[0].Apparence			= _ApparenceEmetIcone;
			listeTransferts.Items[LineIndex].data[3].Apparence			= _ApparenceEmetBordDroit;

			this.listeTransferts.Invalidate();
		}

		//On crée une distinction entre PreSelection et Click
		private void listeTransfert_MouseDown(object sender, MouseEventArgs e)
		{
			int PreSelect			= listeTransferts.PreSelect;
			int PreColSelect		= listeTransferts.PreColSelect;
			if (PreSelect == _Index_LigneE)
				return; //Cas des branches
			if (PreSelect < 0 || PreColSelect < (int)_ColumnBase)
			{ //Off grille
				if ((MouseButtons.Right & e.Button) == MouseButtons.Right)
					listeTransferts.MBrowse.Show(listeTransferts, new Point(e.X, e.Y));
				return;
			}
			if (!this.vCheckBoxClic.Checked)
				return;

			if ((MouseButtons.Left & e.Button) == MouseButtons.Left)
			{
				InfosMagasin magasinE	= (InfosMagasin)listeTransferts.Items[_Index_LigneE].data[0].Tag;
				InfosMagasin magasinR	= (InfosMagasin)listeTransferts.Items[PreSelect].data[0].Tag;
				this.AddOneQty(magasinE, magasinR, this._Index_LigneE, PreSelect, PreColSelect);
			}
		}

		/// <summary>
		/// The opposite of a left click: one unit goes from the clicked store to the sender. The
		/// context menu is cancelled so it does not also open.
		/// </summary>
		private void listeTransfert_RightClick(BListView Source, BListView.RightClickEventArgs args)
		{
			int PreSelect			= listeTransferts.PreSelect;
			int PreColSelect		= listeTransferts.PreColSelect;
			if (PreSelect < 0 || PreColSelect < (int)_ColumnBase
				|| PreSelect == this._Index_LigneE) //Off grille ou Cas des branches
				return;
			if (!this.vCheckBoxClic.Checked)
				return;
			InfosMagasin magasinE			= (InfosMagasin)listeTransferts.Items[_Index_LigneE].data[0].Tag;
			InfosMagasin magasinR			= (InfosMagasin)listeTransferts.Items[PreSelect].data[0].Tag;
			this.AddOneQty(magasinR, magasinE, PreSelect, this._Index_LigneE, PreColSelect);
			args.CancelContextMenu			= true;
		}

		/// <summary>
		/// Finds the size from the column's TLibTaille and needs the source store to have that
		/// article. It makes sure the destination article exists, then raises the pair's quantity
		/// for that size by one, for example from 2 to 3.
		/// </summary>
		private void AddOneQty(InfosMagasin magasinE, InfosMagasin magasinR, int index_ligneE, int index_ligneR, int colonne)
		{
			string noTaille				= ((TLibTaille)listeTransferts.Columns[colonne].Tag).No_Interne;
            InfosArticle src = _WorkEnv.GetArticleForMagasinAndTaille(magasinE.NoMagasin, noTaille);
			if (src == null)
				return;

            InfosArticle dest = _WorkEnv.AssumeExistsArticleR((InfosArticle)listeTransferts.Items[index_ligneR].data[colonne].Tag, src, magasinR);

			ManageTransfertLigne ligne	= this._WorkEnv.ManageTransfert.CreerNouvelleLigne(magasinE, magasinR, src.Critmod);
			int QtaTransfert			= ligne.GetQteATransferer(src.Taille);
			QtaTransfert++;

			// QtaTransfert != 0 => modification
			if (ligne.ModifierQteATransferer(src, dest, QtaTransfert))
			{
				this.UpdateLigneMag(magasinE, magasinR);
				if (!this.avListeRecherCriteres1.HasBeenAModification)
					avListeRecherCriteres1.HasBeenAModification	= true;
			}
		}

		/// <summary>
		/// Mettre à jour les stocks d'une ligne magasin
		/// </summary>
		/// <param name="magasin"></param>
		private void UpdateLigneMagasin(InfosMagasin magasin)
		{
			// Rechercher emplacement ligne
			int		LigneCurOfMag		= -1;
			for (int j = 0; j < listeTransferts.Items.Count ; j++)
			{
				InfosMagasin MagTemp	= (InfosMagasin)listeTransferts.Items[j].data[0].Tag;
				if (magasin.NoMagasin == MagTemp.NoMagasin)
				{
					LigneCurOfMag		= j;
					break;	
				}
			}
			if (LigneCurOfMag < 0)
				return;

			foreach (InfosArticle article in this._WorkEnv.GetArticlesForMagasin(magasin.NoMagasin))
			{
				int colPosMag			= GetPositionColonne(article.Taille.Ordre);
				// Recalculer les soldes
				listeTransferts.Items[LigneCurOfMag].data[colPosMag].donnee			= article.QteEnStock
					- this._TransfertWork.Transfert.GetQteATransferer(magasin, article.Critmod, article.Taille, true)
					+ this._TransfertWork.Transfert.GetQteARecevoir(magasin, article.Critmod, article.Taille, true);
			}
			this.listeTransferts.Invalidate();
		}

		/// <summary>
		/// Mettre à jour les stocks des lignes des deux magasins
		/// </summary>
		private void UpdateLigneMag(InfosMagasin magasinE, InfosMagasin magasinR)
		{
			UpdateLigneMagasin(magasinE);
			UpdateLigneMagasin(magasinR);
		}

		#endregion

		#region VALIDATION SAISIE TRANFERT

		/// <summary>
		/// The sender row cannot be edited, since its stock changes only as the other side of a
		/// transfer.
		/// </summary>
		private void listeTransfert_CanEditLine(object sender, EventArgsEdit e)
		{
			if (e.Ligne == this._Index_LigneE)
				e.Valide							= false;
		}

		/// <summary>
		/// The cell shows resulting stock, so the difference from the previous value becomes a
		/// relative transfer. For example, changing 4 to 6 asks for 2 more units from the sender.
		/// </summary>
		private void listeTransferts_ValideChampSaisie(object sender, EventArgsEdit e)
		{
			InfosMagasin magasinE					= (InfosMagasin)listeTransferts.Items[_Index_LigneE].data[0].Tag;
			InfosMagasin magasinR					= (InfosMagasin)listeTransferts.Items[e.Ligne].data[0].Tag;
			int qtaNew								= Convert.ToInt32(listeTransferts.ControlSaisies[1].Donnee);
			string noTaille							= ((TLibTaille)listeTransferts.Columns[e.Colonne].Tag).No_Interne;

            InfosArticle src = _WorkEnv.GetArticleForMagasinAndTaille(magasinE.NoMagasin, noTaille);
            InfosArticle dest = _WorkEnv.AssumeExistsArticleR((InfosArticle)listeTransferts.Items[e.Ligne].data[e.Colonne].Tag, src, magasinR);

            int qtaTotalPrecedent = Convert.ToInt32(listeTransferts.Items[e.Ligne].data[e.Colonne].donnee);
			// Without a source or destination article, only an unchanged value is accepted.
			if (src == null || dest == null)
			{
				if (qtaTotalPrecedent != qtaNew)
				{
					e.NoError						= 150995008;
					e.Valide						= false;
				}
				return;
			}

            ManageTransfertLigne ligne = this._WorkEnv.ManageTransfert.CreerNouvelleLigne(magasinE, magasinR, src.Critmod);

			if (qtaTotalPrecedent == qtaNew)
				return;
			// From an empty cell, only a positive value can start a transfer.
			if (qtaTotalPrecedent == 0 && qtaNew <= 0)
			{
				e.Valide						= false;
				return;
			}

			if (ligne.ModifierQteATransfererRelatif(src, dest, qtaNew - qtaTotalPrecedent))
				this.UpdateLigneMag(magasinE, magasinR);
			else
			{
				// A refused change restores the previous value in the editor before the entry is
				// rejected.
				listeTransferts.ControlSaisies[1].Donnee		= qtaTotalPrecedent;
				listeTransferts.ControlSaisies[1].Invalidate();
				this.listeTransferts.Invalidate();
				e.Valide						= false;
				return;
			}

			this.listeTransferts.Invalidate();
		}

		private bool CheckData()
		{
			bool res					= true;

			if (this._TransfertWork.Transfert.DoIHaveQteToTransfert())
				res						= true;

			return res;
		}

		/// <summary>
		/// Quantities are optimized for the model before the save runs in the background.
		/// </summary>
		private void vButtonAppliquer_Click(object sender, EventArgs e)
		{
			if (this.CheckData())
			{
                this._WorkEnv.ManageTransfert.OptimizeTransfertForCritmod(this._WorkEnv);
                Traitment t = new Traitment();
                t.TraitmentProc += new Traitment.TraitmentEventHandler(Record_TraitmentProc);
                t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(Record_TraitmentComplete);
                t.BeginExecute(this);
			}
		}
		
		/// <summary>
		/// Sends the transfer to the replicator. ContextReturnData is set before each step that can
		/// throw, so that Record_TraitmentComplete can read the outcome. On success it commits and
		/// reloads the transfer by the number returned for "enttra"; a reload failure marks the
		/// transfer purged and rethrows.
		/// </summary>
		private void Record_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
            bool traPurged = false;

            // timecheck. Cancellation point.
            RepMessage returnMessage = LienSGBDM.SGBDM.SendToReplicateur(Source,
                this._TransfertWork.Transfert.Enregistrer(Source, LienSGBDM.SGBDM.ListeConnexions));
            Source.ContextReturnData = new object[] { returnMessage, traPurged };

            if (returnMessage.AnswerCode == RepClient.RepAnswerStatus.Succeed)
            {
                this._TransfertWork.Transfert.Commit();
                _EngOk = true;

                try // reload transfert
                {
                    // timecheck. Cancellation point.
                    this._TransfertWork.Transfert.ChargerTransfert(Source, LienSGBDM.SGBDM.ListeConnexions,
                        SerializableXml<NoReturns>.LoadFromXML(returnMessage.StrErr).ReturnNo_Interne("enttra"));
                }
                catch (Exception exc)
                {
                    traPurged = true;
                    Source.ContextReturnData = new object[] { returnMessage, traPurged };
                    throw new Exception(LoadPack.Translate("Erreur au rechargement du transfert."), exc);
                }

                Source.ContextReturnData = new object[] { returnMessage, traPurged };
            }
            else
                throw new RepGestionBase.RepException(returnMessage);
		}

		/// <summary>
		/// Shows the application log when the reply holds a log number. After success it reloads
		/// the model and lets a linked transfer sheet close the transfer; after a failed reload it
		/// closes this form and the lines window.
		/// </summary>
		private void Record_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
            // log
			object[] data = (object[])Source.ContextReturnData;
            if (data == null)
                return;
			RepMessage Res = (RepMessage)data[0];
            bool traPurged = (bool)data[1];

            NoReturn log = SerializableXml<NoReturns>.LoadFromXML(Res.StrErr).ReturnNoReturn("logapplicatif");
            if (log == null)
                return;

            log.Tag = this._TransfertWork.Transfert.LogWriter.NiveauErreur;
            ListeLog s1 = new ListeLog();
            s1.ControlErreurOnlyOnError(Convert.ToString(log.No_Interne), (Typeligne)log.Tag, this, false);

            if (Error == null)
            {
                this.ForceReloadModele();
                this.avListeRecherCriteres1.HasBeenAModification = false;
                avListeRecherCriteres1.Focus();
                if (this._TransfertWork.LieurFiche != null)
                    this._TransfertWork.LieurFiche.AllowCloturerTransfert();
            }
            else if (traPurged)  // close form to avoid this._TransfertWork.Transfert.Rollback();
            {
                this.Close();
                if (this._WindowLignesTra != null)
                    this._WindowLignesTra.Close();
            }
		}

		private void vButtonFermer_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		/// <summary>
		/// Rolls back unsaved quantities. If the transfer exists, it opens the lines window or
		/// refreshes the one already open.
		/// </summary>
		private void SaisieMultiMag_FormClosed(object sender, FormClosedEventArgs e)
		{
			this._TransfertWork.Transfert.Rollback();
			if (this._TransfertWork.Transfert.Exists)
			{
				if (this._WindowLignesTra == null)
				{
					this._WindowLignesTra		= new LignesTransfert(this._TransfertWork, this._BrowseTraToRefresh);
					this._WindowLignesTra.ShowOwned(this.Owner);
				}
				else
				{
					this._WindowLignesTra.RefreshBrowse();
				}
			}
		}
		#endregion
        /// <summary>
        /// The click-mode choice is restored from the user's saved settings, defaulting to checked.
        /// </summary>
        private void SaisieMultiMag_ApresLectureXml(object sender, EventArgs e)
        {
            this.vCheckBoxClic.Checked = (bool)CurrentUser.ConfortParams.GetParam(base.NomDeSauveGarde, "CheckBoxClic", true);
        }

        private void SaisieMultiMag_AvantSauvegardXml(object sender, EventArgs e)
        {
            CurrentUser.ConfortParams.SetParam(base.NomDeSauveGarde, "CheckBoxClic", this.vCheckBoxClic.Checked);
        }

        /// <summary>
        /// A user without the right to choose every store gets other stores' rows drawn as locked,
        /// and their own store's row becomes the sender.
        /// </summary>
        private void listeTransferts_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            if (!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.Right_Can_Choose_Every_Mag))
            {
                this._FixedEmet = LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin;
                foreach (BListViewItem item in listeTransferts.Items)
                {
                    if (((InfosMagasin)item.data[0].Tag).NoMagasin != LienSGBDM.SGBDM.Replicateur.CurrentService.NoMagasin)
                        item.data[0].Apparence = _ApparenceEmetLocked;
                    else
                        this._Index_LigneE = listeTransferts.Items.IndexOf(item);
                }
            }
        }
    }
}
