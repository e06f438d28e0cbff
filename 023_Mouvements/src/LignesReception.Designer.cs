using Browse;
using VegaControl;


namespace Mouvements
{
    partial class LignesReception
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LignesReception ) );
			this.vButtonDelete = new VegaControl.Templates.VButtonTemplate();
			this.vButtonModify = new VegaControl.Templates.VButtonTemplate();
			this.vButtonCreate = new VegaControl.Templates.VButtonTemplate();
			this.bMagasin = new Browse.BrowseColumnHeader();
			this.browse1 = new Browse.Browse();
			this.bLigne = new Browse.BrowseColumnHeader();
			this.bModeles = new Browse.BrowseColumnHeader();
			this.bpa = new Browse.BrowseColumnHeader();
			this.bpv = new Browse.BrowseColumnHeader();
			this.bpvht = new Browse.BrowseColumnHeader();
			this.bQte = new Browse.BrowseColumnHeader();
			this.bLibMod = new Browse.BrowseColumnHeader();
			this.bLibCrit = new Browse.BrowseColumnHeader();
			this.bRFS = new Browse.BrowseColumnHeader();
			this.bCategorie1 = new Browse.BrowseColumnHeader();
			this.bCategorie2 = new Browse.BrowseColumnHeader();
			this.bCategorie3 = new Browse.BrowseColumnHeader();
			this.bCategorie4 = new Browse.BrowseColumnHeader();
			this.bSaison = new Browse.BrowseColumnHeader();
			this.bCollection = new Browse.BrowseColumnHeader();
			this.bMarque = new Browse.BrowseColumnHeader();
			this.bPam = new Browse.BrowseColumnHeader();
			this.bPvm = new Browse.BrowseColumnHeader();
			this.bCodeRef = new Browse.BrowseColumnHeader();
			this.vTabControl1 = new VegaControl.VTabControl();
			this.vTabPage1 = new VegaControl.VTabPage();
			this.avMagasin1 = new AvTextBox.AvMagasin();
			this.vButtonCloturer = new VegaControl.VButton();
			this.vButtonFermer = new VegaControl.VButton();
			this.vTabControl1.SuspendLayout();
			this.vTabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vButtonDelete
			// 
			this.vButtonDelete.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Delete;
			this.vButtonDelete.Location = new System.Drawing.Point( 162, 225 );
			this.vButtonDelete.Name = "vButtonDelete";
			this.vButtonDelete.TabIndex = 3;
			this.vToolTip.SetToolTip( this.vButtonDelete, "Supprime l\'enregistrement actuellement sélectionné" );
			this.vButtonDelete.UseVisualStyleBackColor = true;
			// 
			// vButtonModify
			// 
			this.vButtonModify.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modify;
			this.vButtonModify.Location = new System.Drawing.Point( 81, 225 );
			this.vButtonModify.Name = "vButtonModify";
			this.vButtonModify.TabIndex = 2;
			this.vToolTip.SetToolTip( this.vButtonModify, "Modifie l\'enregistrement actuellement sélectionné" );
			this.vButtonModify.UseVisualStyleBackColor = true;
			// 
			// vButtonCreate
			// 
			this.vButtonCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Create;
			this.vButtonCreate.Location = new System.Drawing.Point( 0, 225 );
			this.vButtonCreate.Name = "vButtonCreate";
			this.vButtonCreate.TabIndex = 1;
			this.vToolTip.SetToolTip( this.vButtonCreate, "Crée un nouvel enregistrement" );
			this.vButtonCreate.UseVisualStyleBackColor = true;
			// 
			// bMagasin
			// 
			this.bMagasin.AutoGt = true;
			this.bMagasin.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bMagasin.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMagasin.IconPackImg = null;
			this.bMagasin.ImageIndex = 0;
			this.bMagasin.ListView = this.browse1;
			this.bMagasin.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bMagasin.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bMagasin.Text = "Magasins";
			this.bMagasin.Width = 120;
			// 
			// browse1
			// 
			this.browse1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb( ( ( int )( ( byte )( 220 ) ) ), ( ( int )( ( byte )( 232 ) ) ), ( ( int )( ( byte )( 255 ) ) ) );
			this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browse1.BClone = null;
			this.browse1.BCreer = this.vButtonCreate;
			this.browse1.BLien = null;
			this.browse1.BModifier = this.vButtonModify;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = this.vButtonDelete;
			this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browse1.ColorGrille = System.Drawing.Color.LightGray;
			this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb( ( ( int )( ( byte )( 224 ) ) ), ( ( int )( ( byte )( 238 ) ) ), ( ( int )( ( byte )( 249 ) ) ) );
			this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb( ( ( int )( ( byte )( 160 ) ) ), ( ( int )( ( byte )( 208 ) ) ), ( ( int )( ( byte )( 246 ) ) ) );
			this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browse1.Columns.AddRange( new Browse.BrowseColumnHeader[] {
            this.bLigne,
            this.bMagasin,
            this.bModeles,
            this.bpa,
            this.bpv,
            this.bpvht,
            this.bQte,
            this.bLibMod,
            this.bLibCrit,
            this.bRFS,
            this.bCategorie1,
            this.bCategorie2,
            this.bCategorie3,
            this.bCategorie4,
            this.bSaison,
            this.bCollection,
            this.bMarque,
            this.bPam,
            this.bPvm,
            this.bCodeRef} );
			this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browse1.GuidBrowse = "{19BDF8A8-0428-4F50-833C-602A2B0B2235}";
			this.browse1.LigneTotal = true;
			this.browse1.LinkedTabForms = null;
			this.browse1.Location = new System.Drawing.Point( 0, 0 );
			this.browse1.Metro = false;
			this.browse1.Name = "browse1";
			this.browse1.Rights = IOLicence.CSTRights.ACCES_MODIFICATION_BONS;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new System.Drawing.Size( 794, 219 );
			this.browse1.SqlAddColSelect = "m.no_modele, c.no_critmod, e.code_ent, l.ligmulti, mag.no_magasin , e.annulation";
			this.browse1.SqlAddTable = resources.GetString( "browse1.SqlAddTable" );
			this.browse1.SqlChampDeReference = "l.no_ligmvt";
			this.browse1.SQLLien = "";
			this.browse1.SupportLocalization = false;
			this.browse1.TabIndex = 0;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browse1";
			this.vToolTip.SetToolTip( this.browse1, "" );
			this.browse1.TreeColumn = null;
			this.browse1.TypeFormSaisie = "Mouvements.SaisieCdeRec, Mouvements";
			this.browse1.ApresConstructionListe += new Listes.EventBrowse( this.browse1_ApresConstructionListe );
			this.browse1.EventApresCreation += new Listes.PEventArpreConstructeur( this.browse1_EventApresCreation );
			this.browse1.EventCreation += new Listes.EventData( this.browse1_EventCreation );
			this.browse1.EventModification += new Listes.EventData( this.browse1_EventModification );
			this.browse1.EventSuppression += new Listes.EventData( this.browse1_EventSuppression );
			this.browse1.ApresRestaureColonnes += new System.EventHandler( this.browse1_ApresRestaureColonnes );
			this.browse1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged( this.browse1_SelectedIndexChanged );
			// 
			// bLigne
			// 
			this.bLigne.AutoGt = true;
			this.bLigne.ChampSQL = "l.code_ligne";
			this.bLigne.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bLigne.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLigne.ColForeColor = System.Drawing.Color.Black;
			this.bLigne.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLigne.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLigne.FormatChamp = RepCommon.ColumnCasing.Integer;
			this.bLigne.IconPackImg = null;
			this.bLigne.ImageIndex = 0;
			this.bLigne.ListView = this.browse1;
			this.bLigne.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bLigne.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLigne.Text = "Ligne";
			this.bLigne.Width = 60;
			// 
			// bModeles
			// 
			this.bModeles.AutoGt = true;
			this.bModeles.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bModeles.ColForeColor = System.Drawing.Color.Black;
			this.bModeles.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bModeles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bModeles.IconPackImg = null;
			this.bModeles.ListView = this.browse1;
			this.bModeles.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bModeles.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bModeles.Text = "Modèles";
			this.bModeles.Width = 90;
			// 
			// bpa
			// 
			this.bpa.AutoGt = true;
			this.bpa.AutoTotal = true;
			this.bpa.ChampSQL = "l.pa";
			this.bpa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bpa.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpa.ColForeColor = System.Drawing.Color.Black;
			this.bpa.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpa.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bpa.FormatChamp = RepCommon.ColumnCasing.Decimal;
			this.bpa.IconPackImg = null;
			this.bpa.InfoToolTip = "Somme des PA.HT de la ligne";
			this.bpa.ListView = this.browse1;
			this.bpa.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bpa.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpa.Text = "PA HT";
			this.bpa.Width = 75;
			// 
			// bpv
			// 
			this.bpv.AutoGt = true;
			this.bpv.AutoTotal = true;
			this.bpv.ChampSQL = "l.pv";
			this.bpv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bpv.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpv.ColForeColor = System.Drawing.Color.Black;
			this.bpv.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bpv.FormatChamp = RepCommon.ColumnCasing.Decimal;
			this.bpv.IconPackImg = null;
			this.bpv.InfoToolTip = "Somme des PV.TTC de la ligne";
			this.bpv.ListView = this.browse1;
			this.bpv.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bpv.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpv.Text = "PV TTC";
			this.bpv.Width = 75;
			// 
			// bpvht
			// 
			this.bpvht.AutoGt = true;
			this.bpvht.AutoTotal = true;
			this.bpvht.ChampSQL = "l.pvht";
			this.bpvht.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bpvht.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpvht.ColForeColor = System.Drawing.Color.Black;
			this.bpvht.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpvht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bpvht.FormatChamp = RepCommon.ColumnCasing.Decimal;
			this.bpvht.IconPackImg = null;
			this.bpvht.InfoToolTip = "Somme des PV.HT de la ligne";
			this.bpvht.ListView = this.browse1;
			this.bpvht.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bpvht.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bpvht.Text = "PV HT";
			this.bpvht.Width = 75;
			// 
			// bQte
			// 
			this.bQte.AutoGt = true;
			this.bQte.AutoTotal = true;
			this.bQte.ChampSQL = "l.qt_liv";
			this.bQte.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bQte.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bQte.ColForeColor = System.Drawing.Color.Black;
			this.bQte.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bQte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQte.FormatChamp = RepCommon.ColumnCasing.Integer;
			this.bQte.IconPackImg = null;
			this.bQte.ListView = this.browse1;
			this.bQte.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bQte.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bQte.Text = "Quantité";
			this.bQte.Width = 75;
			// 
			// bLibMod
			// 
			this.bLibMod.AutoGt = true;
			this.bLibMod.ChampSQL = "m.libelle";
			this.bLibMod.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLibMod.ColForeColor = System.Drawing.Color.Black;
			this.bLibMod.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLibMod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibMod.IconPackImg = null;
			this.bLibMod.ListView = this.browse1;
			this.bLibMod.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bLibMod.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLibMod.Text = "Libellé modèle";
			this.bLibMod.Width = 90;
			// 
			// bLibCrit
			// 
			this.bLibCrit.AutoGt = true;
			this.bLibCrit.ChampSQL = "c.libelle";
			this.bLibCrit.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLibCrit.ColForeColor = System.Drawing.Color.Black;
			this.bLibCrit.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLibCrit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibCrit.IconPackImg = null;
			this.bLibCrit.ListView = this.browse1;
			this.bLibCrit.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bLibCrit.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bLibCrit.Text = "Libellé critère";
			this.bLibCrit.Width = 90;
			// 
			// bRFS
			// 
			this.bRFS.AutoGt = true;
			this.bRFS.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bRFS.ColForeColor = System.Drawing.Color.Black;
			this.bRFS.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bRFS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bRFS.IconPackImg = null;
			this.bRFS.ListView = this.browse1;
			this.bRFS.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bRFS.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bRFS.Text = "Sous-famille";
			this.bRFS.Width = 90;
			// 
			// bCategorie1
			// 
			this.bCategorie1.AutoGt = true;
			this.bCategorie1.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie1.IconPackImg = null;
			this.bCategorie1.ListView = this.browse1;
			this.bCategorie1.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bCategorie1.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie1.Width = 60;
			// 
			// bCategorie2
			// 
			this.bCategorie2.AutoGt = true;
			this.bCategorie2.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie2.IconPackImg = null;
			this.bCategorie2.ListView = this.browse1;
			this.bCategorie2.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bCategorie2.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie2.Width = 60;
			// 
			// bCategorie3
			// 
			this.bCategorie3.AutoGt = true;
			this.bCategorie3.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie3.IconPackImg = null;
			this.bCategorie3.ListView = this.browse1;
			this.bCategorie3.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bCategorie3.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie3.Width = 60;
			// 
			// bCategorie4
			// 
			this.bCategorie4.AutoGt = true;
			this.bCategorie4.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie4.IconPackImg = null;
			this.bCategorie4.ListView = this.browse1;
			this.bCategorie4.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bCategorie4.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCategorie4.Width = 60;
			// 
			// bSaison
			// 
			this.bSaison.AutoGt = true;
			this.bSaison.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bSaison.ColForeColor = System.Drawing.Color.Black;
			this.bSaison.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSaison.IconPackImg = null;
			this.bSaison.ListView = this.browse1;
			this.bSaison.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bSaison.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bSaison.Width = 60;
			// 
			// bCollection
			// 
			this.bCollection.AutoGt = true;
			this.bCollection.ChampSQL = "col_libelle";
			this.bCollection.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCollection.ColForeColor = System.Drawing.Color.Black;
			this.bCollection.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCollection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCollection.IconPackImg = null;
			this.bCollection.ListView = this.browse1;
			this.bCollection.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bCollection.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCollection.Width = 60;
			// 
			// bMarque
			// 
			this.bMarque.AutoGt = true;
			this.bMarque.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bMarque.ColForeColor = System.Drawing.Color.Black;
			this.bMarque.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMarque.IconPackImg = null;
			this.bMarque.ListView = this.browse1;
			this.bMarque.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bMarque.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bMarque.Text = "Marque";
			this.bMarque.Width = 60;
			// 
			// bPam
			// 
			this.bPam.AutoGt = true;
			this.bPam.ChampSQL = "sdiv(l.pa, l.qt_liv)";
			this.bPam.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bPam.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bPam.ColForeColor = System.Drawing.Color.Black;
			this.bPam.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bPam.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPam.IconPackImg = null;
			this.bPam.InfoToolTip = "Ce prix correspond au prix d\'achat unitaire pour les critères en prix unique";
			this.bPam.ListView = this.browse1;
			this.bPam.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bPam.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bPam.Text = "PA HT moyen";
			this.bPam.Width = 60;
			// 
			// bPvm
			// 
			this.bPvm.AutoGt = true;
			this.bPvm.ChampSQL = "sdiv(l.pv, l.qt_liv)";
			this.bPvm.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bPvm.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bPvm.ColForeColor = System.Drawing.Color.Black;
			this.bPvm.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bPvm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvm.IconPackImg = null;
			this.bPvm.InfoToolTip = "Ce prix correspond au prix de vente unitaire pour les critères en prix unique";
			this.bPvm.ListView = this.browse1;
			this.bPvm.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bPvm.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bPvm.Text = "PV TTC Moyen";
			this.bPvm.Width = 60;
			// 
			// bCodeRef
			// 
			this.bCodeRef.AutoGt = true;
			this.bCodeRef.ColFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
			this.bCodeRef.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCodeRef.IconPackImg = null;
			this.bCodeRef.ListView = this.browse1;
			this.bCodeRef.MargeColumn = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			this.bCodeRef.SFont = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
			// 
			// vTabControl1
			// 
			this.vTabControl1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.vTabControl1.Controls.Add( this.vTabPage1 );
			this.vTabControl1.Location = new System.Drawing.Point( 12, 12 );
			this.vTabControl1.Name = "vTabControl1";
			this.vTabControl1.SelectedIndex = 0;
			this.vTabControl1.Size = new System.Drawing.Size( 802, 274 );
			this.vTabControl1.TabIndex = 0;
			this.vToolTip.SetToolTip( this.vTabControl1, "" );
			// 
			// vTabPage1
			// 
			this.vTabPage1.Controls.Add( this.browse1 );
			this.vTabPage1.Controls.Add( this.vButtonCreate );
			this.vTabPage1.Controls.Add( this.vButtonDelete );
			this.vTabPage1.Controls.Add( this.vButtonModify );
			this.vTabPage1.Location = new System.Drawing.Point( 4, 22 );
			this.vTabPage1.Name = "vTabPage1";
			this.vTabPage1.Size = new System.Drawing.Size( 794, 248 );
			this.vTabPage1.TabIndex = 0;
			this.vTabPage1.Text = "Lignes de réceptions";
			this.vToolTip.SetToolTip( this.vTabPage1, "" );
			// 
			// avMagasin1
			// 
			this.avMagasin1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.avMagasin1.BackColor = System.Drawing.SystemColors.Control;
			this.avMagasin1.Checked = true;
			this.avMagasin1.Intitule = "T&ous les magasins";
			this.avMagasin1.Location = new System.Drawing.Point( 12, 292 );
			this.avMagasin1.MinimumSize = new System.Drawing.Size( 178, 0 );
			this.avMagasin1.Name = "avMagasin1";
			this.avMagasin1.Size = new System.Drawing.Size( 344, 21 );
			this.avMagasin1.TabIndex = 1;
			this.avMagasin1.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Nouveau;
			this.vToolTip.SetToolTip( this.avMagasin1, "" );
			this.avMagasin1.DataChanged += new System.EventHandler( this.avMagasin1_DataChanged );
			// 
			// vButtonCloturer
			// 
			this.vButtonCloturer.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.vButtonCloturer.IconSize = 32;
			this.vButtonCloturer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonCloturer.ImageFromIconPack = "Appliquer";
			this.vButtonCloturer.Location = new System.Drawing.Point( 586, 292 );
			this.vButtonCloturer.MultiLineLabel = true;
			this.vButtonCloturer.Name = "vButtonCloturer";
			this.vButtonCloturer.Size = new System.Drawing.Size( 75, 23 );
			this.vButtonCloturer.TabIndex = 2;
			this.vButtonCloturer.Text = "Clô&turer";
			this.vToolTip.SetToolTip( this.vButtonCloturer, "Valide les réceptions, il ne sera plus possible de les modifier." );
			this.vButtonCloturer.UseVisualStyleBackColor = true;
			this.vButtonCloturer.Click += new System.EventHandler( this.vButtonCloturer_Click );
			// 
			// vButtonFermer
			// 
			this.vButtonFermer.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vButtonFermer.IconSize = 32;
			this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonFermer.ImageFromIconPack = "Fermer";
			this.vButtonFermer.Location = new System.Drawing.Point( 667, 292 );
			this.vButtonFermer.MultiLineLabel = true;
			this.vButtonFermer.Name = "vButtonFermer";
			this.vButtonFermer.Size = new System.Drawing.Size( 143, 23 );
			this.vButtonFermer.TabIndex = 3;
			this.vButtonFermer.Text = "&Fermer sans clôturer";
			this.vToolTip.SetToolTip( this.vButtonFermer, "" );
			this.vButtonFermer.UseVisualStyleBackColor = true;
			this.vButtonFermer.Click += new System.EventHandler( this.vButtonFermer_Click );
			// 
			// LignesReception
			// 
			this.AcceptButton = this.vButtonCreate;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.vButtonFermer;
			this.ClientSize = new System.Drawing.Size( 826, 327 );
			this.Controls.Add( this.vButtonFermer );
			this.Controls.Add( this.vButtonCloturer );
			this.Controls.Add( this.avMagasin1 );
			this.Controls.Add( this.vTabControl1 );
			this.MinimumSize = new System.Drawing.Size( 358, 266 );
			this.Name = "LignesReception";
			this.NomDeSauveGarde = "Mouvement-Ligne";
			this.Text = "Réceptions";
			this.vToolTip.SetToolTip( this, "" );
			this.Shown += new System.EventHandler( this.LignesReception_Shown );
			this.vTabControl1.ResumeLayout( false );
			this.vTabPage1.ResumeLayout( false );
			this.ResumeLayout( false );

        }

        #endregion

        private VegaControl.Templates.VButtonTemplate vButtonDelete;
        private VegaControl.Templates.VButtonTemplate vButtonModify;
        private VegaControl.Templates.VButtonTemplate vButtonCreate;
        private BrowseColumnHeader bQte;
        private BrowseColumnHeader bpa;
        private BrowseColumnHeader bpv;
        private BrowseColumnHeader bpvht;
        private BrowseColumnHeader bLigne;
        private BrowseColumnHeader bMagasin;
        private BrowseColumnHeader bModeles;
        private BrowseColumnHeader bLibMod;
        private BrowseColumnHeader bLibCrit;
        private BrowseColumnHeader bRFS;
        private BrowseColumnHeader bCategorie1;
        private BrowseColumnHeader bCategorie2;
        private BrowseColumnHeader bCategorie3;
        private BrowseColumnHeader bCategorie4;
        private BrowseColumnHeader bSaison;
        private BrowseColumnHeader bCollection;
        private BrowseColumnHeader bMarque;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabPage1;
        private AvTextBox.AvMagasin avMagasin1;
        private VegaControl.VButton vButtonCloturer;
        private VegaControl.VButton vButtonFermer;
        private BrowseColumnHeader bPam;
        private BrowseColumnHeader bPvm;
        private BrowseColumnHeader bCodeRef;
        public Browse.Browse browse1;

    }
}
