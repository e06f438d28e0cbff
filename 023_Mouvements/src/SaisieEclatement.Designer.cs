namespace Mouvements
{
 partial class SaisieEclatement
 {
		/// //////////////////////////////////////////////////////////////
		/// Nettoyage des ressources utilisées.
		/// //////////////////////////////////////////////////////////////
		protected override void Dispose(bool disposing)
		{
		    if (disposing && (components != null))
		    {
		        components.Dispose();
		    }
		    base.Dispose(disposing);
		}

		/// //////////////////////////////////////////////////////////////
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// //////////////////////////////////////////////////////////////
		private void InitializeComponent()
		{
			this.vButtonAppliquer = new VegaControl.Templates.VButtonTemplate();
			this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
			this.vSplitContainerEclatement = new VegaControl.VSplitContainer();
			this.avListeRecherCriteres1 = new SelectionUniversel.AvListeRecherCriteres();
			this.vTabControlListeEclatement = new VegaControl.VTabControl();
			this.vTabPageEclatDepot = new VegaControl.VTabPage();
			this.listeTransferts = new Listes.ListeAvecBouton();
			this.bColMagasin = new Listes.BColumnHeader();
			this.bColPerformance = new Listes.BColumnHeader();
			this.bColStock = new Listes.BColumnHeader();
			this.bColPourcent = new Listes.BColumnHeader();
			this.bStyleBordDroit = new Listes.BStyle();
			this.bStyleDepotTop = new Listes.BStyle();
			this.bStyleDepotDroitTop = new Listes.BStyle();
			this.bStyleDepotRepart = new Listes.BStyle();
			this.bStyleRepart = new Listes.BStyle();
			this.vCheckBoxShowVte = new VegaControl.VCheckBox();
			this.vButtonReinit = new VegaControl.VButton();
			this.bStyle1 = new Listes.BStyle();
			this.bStyle4 = new Listes.BStyle();
			this.bStyle5 = new Listes.BStyle();
			this.vSplitContainerEclatement.Panel1.SuspendLayout();
			this.vSplitContainerEclatement.Panel2.SuspendLayout();
			this.vSplitContainerEclatement.SuspendLayout();
			this.vTabControlListeEclatement.SuspendLayout();
			this.vTabPageEclatDepot.SuspendLayout();
			this.SuspendLayout();
			//
			// vButtonAppliquer
			//
			this.vButtonAppliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonAppliquer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
			this.vButtonAppliquer.IconSize = 32;
			this.vButtonAppliquer.Image = null;
			this.vButtonAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonAppliquer.ImageFromIconPack = "Appliquer";
			this.vButtonAppliquer.Location = new System.Drawing.Point(573, 329);
			this.vButtonAppliquer.MultiLineLabel = true;
			this.vButtonAppliquer.Name = "vButtonAppliquer";
			this.vButtonAppliquer.Size = new System.Drawing.Size(75, 23);
			this.vButtonAppliquer.TabIndex = 1;
			this.vButtonAppliquer.Text = "A&ppliquer";
			this.vToolTip.SetToolTip(this.vButtonAppliquer, "Applique toutes les modifications sans fermer la fenêtre");
			this.vButtonAppliquer.UseVisualStyleBackColor = true;
			this.vButtonAppliquer.Click += new System.EventHandler(this.vButtonAppliquer_Click);
			//
			// vButtonFermer
			//
			this.vButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Supprimer;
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
			this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
			this.vButtonFermer.UseVisualStyleBackColor = true;
			this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
			//
			// vSplitContainerEclatement
			//
			this.vSplitContainerEclatement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.vSplitContainerEclatement.BackColor = System.Drawing.Color.Transparent;
			this.vSplitContainerEclatement.Location = new System.Drawing.Point(12, 12);
			this.vSplitContainerEclatement.Name = "vSplitContainerEclatement";
			this.vSplitContainerEclatement.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			// vSplitContainerEclatement.Panel1
			//
			this.vSplitContainerEclatement.Panel1.BackColor = System.Drawing.Color.Transparent;
			this.vSplitContainerEclatement.Panel1.Controls.Add(this.avListeRecherCriteres1);
			this.vToolTip.SetToolTip(this.vSplitContainerEclatement.Panel1, "");
			//
			// vSplitContainerEclatement.Panel2
			//
			this.vSplitContainerEclatement.Panel2.BackColor = System.Drawing.Color.Transparent;
			this.vSplitContainerEclatement.Panel2.Controls.Add(this.vTabControlListeEclatement);
			this.vToolTip.SetToolTip(this.vSplitContainerEclatement.Panel2, "");
			this.vSplitContainerEclatement.Size = new System.Drawing.Size(820, 311);
			this.vSplitContainerEclatement.SplitterDistance = 155;
			this.vSplitContainerEclatement.TabIndex = 0;
			this.vSplitContainerEclatement.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainerEclatement, "");
			//
			// avListeRecherCriteres1
			//
			this.avListeRecherCriteres1.BackColor = System.Drawing.SystemColors.Control;
			this.avListeRecherCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.avListeRecherCriteres1.HasBeenAModification = false;
			this.avListeRecherCriteres1.Location = new System.Drawing.Point(0, 0);
			this.avListeRecherCriteres1.MinimumSize = new System.Drawing.Size(816, 110);
			this.avListeRecherCriteres1.Name = "avListeRecherCriteres1";
			this.avListeRecherCriteres1.Size = new System.Drawing.Size(820, 155);
			this.avListeRecherCriteres1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.avListeRecherCriteres1, "");
			this.avListeRecherCriteres1.EvNewSelectModele += new System.EventHandler(this.avListeRecherCriteres1_EvNewSelectModele);
			//
			// vTabControlListeEclatement
			//
			this.vTabControlListeEclatement.Controls.Add(this.vTabPageEclatDepot);
			this.vTabControlListeEclatement.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vTabControlListeEclatement.Location = new System.Drawing.Point(0, 0);
			this.vTabControlListeEclatement.Name = "vTabControlListeEclatement";
			this.vTabControlListeEclatement.SelectedIndex = 0;
			this.vTabControlListeEclatement.Size = new System.Drawing.Size(820, 152);
			this.vTabControlListeEclatement.TabIndex = 0;
			this.vTabControlListeEclatement.TabStop = false;
			this.vToolTip.SetToolTip(this.vTabControlListeEclatement, "");
			//
			// vTabPageEclatDepot
			//
			this.vTabPageEclatDepot.Controls.Add(this.listeTransferts);
			this.vTabPageEclatDepot.Controls.Add(this.vCheckBoxShowVte);
			this.vTabPageEclatDepot.Location = new System.Drawing.Point(4, 22);
			this.vTabPageEclatDepot.Name = "vTabPageEclatDepot";
			this.vTabPageEclatDepot.Size = new System.Drawing.Size(812, 126);
			this.vTabPageEclatDepot.TabIndex = 0;
			this.vTabPageEclatDepot.Text = "Eclatement dépôt";
			this.vToolTip.SetToolTip(this.vTabPageEclatDepot, "");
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
			this.bColMagasin,
			this.bColPerformance,
			this.bColStock,
			this.bColPourcent});
			this.listeTransferts.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.listeTransferts.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.listeTransferts.HeaderCliquable = false;
			this.listeTransferts.Location = new System.Drawing.Point(0, 32);
			this.listeTransferts.Name = "listeTransferts";
			this.listeTransferts.SaisieBox = true;
			this.listeTransferts.SelectNiveauTree = Listes.BListView.SelectionNiveau.None;
			this.listeTransferts.Size = new System.Drawing.Size(812, 94);
			this.listeTransferts.StyleCase.AddRange(new Listes.BStyle[] {
			this.bStyleBordDroit,
			this.bStyleDepotTop,
			this.bStyleDepotDroitTop,
			this.bStyleDepotRepart,
			this.bStyleRepart});
			this.listeTransferts.SupHeaderVisible = true;
			this.listeTransferts.TabIndex = 3;
			this.listeTransferts.TailleHeader = 20;
			this.listeTransferts.Tailleligne = 18;
			this.listeTransferts.TailleSupHeader = 20;
			this.listeTransferts.Text = "listeAvecBouton1";
			this.vToolTip.SetToolTip(this.listeTransferts, "");
			this.listeTransferts.TreeColumn = null;
			this.listeTransferts.TypeFormSaisie = "";
			this.listeTransferts.ApresRestaureColonnes += new System.EventHandler(this.listeTransfert_ApresRestaureColonnes);
			this.listeTransferts.CanEditLine += new Listes.BListView.PEdit(this.listeTransfert_CanEditLine);
			this.listeTransferts.ValideChampSaisie += new Listes.BListView.PEdit(this.listeTransferts_ValideChampSaisie);
			//
			// bColMagasin
			//
			this.bColMagasin.AutoTrie = false;
			this.bColMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bColMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColMagasin.IconPackImg = null;
			this.bColMagasin.ListView = this.listeTransferts;
			this.bColMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColMagasin.Text = "Magasin";
			this.bColMagasin.Width = 75;
			//
			// bColPerformance
			//
			this.bColPerformance.AutoTrie = false;
			this.bColPerformance.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPerformance.ColForeColor = System.Drawing.Color.Black;
			this.bColPerformance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPerformance.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColPerformance.FormatChamp = RepCommon.ColumnCasing.ConvertirveryWord;
			this.bColPerformance.IconPackImg = null;
			this.bColPerformance.ListView = this.listeTransferts;
			this.bColPerformance.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColPerformance.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPerformance.Text = "Performance (en %)";
			this.bColPerformance.Width = 40;
			//
			// bColStock
			//
			this.bColStock.AutoTrie = false;
			this.bColStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColStock.ColForeColor = System.Drawing.Color.Black;
			this.bColStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColStock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColStock.FormatChamp = RepCommon.ColumnCasing.Majuscule;
			this.bColStock.IconPackImg = null;
			this.bColStock.ListView = this.listeTransferts;
			this.bColStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColStock.Text = "Stock";
			this.bColStock.Width = 40;
			//
			// bColPourcent
			//
			this.bColPourcent.AutoTrie = false;
			this.bColPourcent.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPourcent.ColForeColor = System.Drawing.Color.Black;
			this.bColPourcent.ColonneEdit = true;
			this.bColPourcent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPourcent.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColPourcent.FormatChamp = RepCommon.ColumnCasing.ConvertirveryWord;
			this.bColPourcent.IconPackImg = null;
			this.bColPourcent.ListView = this.listeTransferts;
			this.bColPourcent.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColPourcent.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColPourcent.Text = "Répartition";
			this.bColPourcent.TypeSaisie = 2;
			this.bColPourcent.Width = 40;
			//
			// bStyleBordDroit
			//
			this.bStyleBordDroit.BackColor = System.Drawing.Color.White;
			this.bStyleBordDroit.Bordure = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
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
			// bStyleDepotTop
			//
			this.bStyleDepotTop.BackColor = System.Drawing.Color.Beige;
			this.bStyleDepotTop.Bordure = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.bStyleDepotTop.CadreColor = System.Drawing.Color.Black;
			this.bStyleDepotTop.ColorStyleBackDefaut = false;
			this.bStyleDepotTop.ColorStyleDefaut = false;
			this.bStyleDepotTop.EcritureStyleDefaut = false;
			this.bStyleDepotTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleDepotTop.ForeColor = System.Drawing.Color.SteelBlue;
			this.bStyleDepotTop.IconPackImg = null;
			this.bStyleDepotTop.IconSize = 32;
			this.bStyleDepotTop.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleDepotTop.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleDepotTop.SelectForeColor = System.Drawing.SystemColors.ControlText;
			//
			// bStyleDepotDroitTop
			//
			this.bStyleDepotDroitTop.BackColor = System.Drawing.Color.Beige;
			this.bStyleDepotDroitTop.Bordure = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bStyleDepotDroitTop.CadreColor = System.Drawing.Color.Black;
			this.bStyleDepotDroitTop.ColorStyleBackDefaut = false;
			this.bStyleDepotDroitTop.ColorStyleDefaut = false;
			this.bStyleDepotDroitTop.EcritureStyleDefaut = false;
			this.bStyleDepotDroitTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleDepotDroitTop.ForeColor = System.Drawing.Color.SteelBlue;
			this.bStyleDepotDroitTop.IconPackImg = null;
			this.bStyleDepotDroitTop.IconSize = 32;
			this.bStyleDepotDroitTop.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleDepotDroitTop.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleDepotDroitTop.SelectForeColor = System.Drawing.SystemColors.ControlText;
			//
			// bStyleDepotRepart
			//
			this.bStyleDepotRepart.BackColor = System.Drawing.Color.Beige;
			this.bStyleDepotRepart.Bordure = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bStyleDepotRepart.CadreColor = System.Drawing.Color.Black;
			this.bStyleDepotRepart.ColorStyleBackDefaut = false;
			this.bStyleDepotRepart.ColorStyleDefaut = false;
			this.bStyleDepotRepart.EcritureStyleDefaut = false;
			this.bStyleDepotRepart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleDepotRepart.ForeColor = System.Drawing.Color.SteelBlue;
			this.bStyleDepotRepart.IconPackImg = null;
			this.bStyleDepotRepart.IconSize = 32;
			this.bStyleDepotRepart.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleDepotRepart.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleDepotRepart.SelectForeColor = System.Drawing.SystemColors.ControlText;
			//
			// bStyleRepart
			//
			this.bStyleRepart.BackColor = System.Drawing.Color.White;
			this.bStyleRepart.Bordure = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
			this.bStyleRepart.CadreColor = System.Drawing.Color.Black;
			this.bStyleRepart.EcritureStyleDefaut = false;
			this.bStyleRepart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleRepart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bStyleRepart.IconPackImg = null;
			this.bStyleRepart.IconSize = 32;
			this.bStyleRepart.SelectBackColor = System.Drawing.SystemColors.Highlight;
			this.bStyleRepart.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bStyleRepart.SelectForeColor = System.Drawing.SystemColors.ControlText;
			//
			// vCheckBoxShowVte
			//
			this.vCheckBoxShowVte.AutoSize = true;
			this.vCheckBoxShowVte.BackColor = System.Drawing.Color.Transparent;
			this.vCheckBoxShowVte.ImageFromIconPack = null;
			this.vCheckBoxShowVte.Location = new System.Drawing.Point(3, 7);
			this.vCheckBoxShowVte.Name = "vCheckBoxShowVte";
			this.vCheckBoxShowVte.Size = new System.Drawing.Size(179, 17);
			this.vCheckBoxShowVte.TabIndex = 0;
			this.vCheckBoxShowVte.Text = "Afficher les colonnes des ventes";
			this.vToolTip.SetToolTip(this.vCheckBoxShowVte, "");
			this.vCheckBoxShowVte.UseVisualStyleBackColor = true;
			this.vCheckBoxShowVte.CheckedChanged += new System.EventHandler(this.vCheckBoxShowVte_CheckedChanged);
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
			this.vToolTip.SetToolTip(this.vButtonReinit, "");
			this.vButtonReinit.UseVisualStyleBackColor = true;
			this.vButtonReinit.Click += new System.EventHandler(this.vButtonReinit_Click);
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
			// SaisieEclatement
			//
			this.AcceptButton = this.vButtonAppliquer;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.vButtonFermer;
			this.ClientSize = new System.Drawing.Size(844, 364);
			this.Controls.Add(this.vSplitContainerEclatement);
			this.Controls.Add(this.vButtonAppliquer);
			this.Controls.Add(this.vButtonReinit);
			this.Controls.Add(this.vButtonFermer);
			this.MinimumSize = new System.Drawing.Size(860, 400);
			this.Name = "SaisieEclatement";
			this.Text = "Saisie des lignes de transferts";
			this.vToolTip.SetToolTip(this, "");
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SaisieEclatement_FormClosed);
			this.Load += new System.EventHandler(this.SaisieEclatement_Load);
			this.vSplitContainerEclatement.Panel1.ResumeLayout(false);
			this.vSplitContainerEclatement.Panel2.ResumeLayout(false);
			this.vSplitContainerEclatement.ResumeLayout(false);
			this.vTabControlListeEclatement.ResumeLayout(false);
			this.vTabPageEclatDepot.ResumeLayout(false);
			this.vTabPageEclatDepot.PerformLayout();
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components;
		private Listes.BStyle bStyle1;
		private Listes.BStyle bStyle4;
		private Listes.BStyle bStyle5;
		private Listes.BStyle bStyleBordDroit;
		private Listes.BStyle bStyleDepotTop;
		private Listes.BStyle bStyleDepotDroitTop;
		private Listes.BStyle bStyleRepart;
		private Listes.BStyle bStyleDepotRepart;
		private Listes.ListeAvecBouton listeTransferts;
		private Listes.BColumnHeader bColMagasin;
		private Listes.BColumnHeader bColPerformance;
		private Listes.BColumnHeader bColStock;
		private Listes.BColumnHeader bColPourcent;
		private VegaControl.VButton vButtonReinit;
		private VegaControl.VCheckBox vCheckBoxShowVte;
		private VegaControl.Templates.VButtonTemplate vButtonAppliquer;
		private VegaControl.Templates.VButtonTemplate vButtonFermer;
		private VegaControl.VSplitContainer vSplitContainerEclatement;
		private SelectionUniversel.AvListeRecherCriteres avListeRecherCriteres1;
		private VegaControl.VTabControl vTabControlListeEclatement;
		private VegaControl.VTabPage vTabPageEclatDepot;
 }
}
