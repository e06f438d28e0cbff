/*
 * A dialog that lists supplier orders that still have quantity left to receive and lets the user
 * pick one order or, in multi-select mode, several. The constructors set the selection mode and a
 * starting SQL filter. On Load, a background Traitment fills the collection control and works out
 * a default collection; when it finishes, RefreshBrowse rebuilds the whole filter and reloads the
 * list. Confirming a valid pick copies the chosen row's values into public fields and the list
 * behind GetMultiCde; DialogResult stays Cancel unless that happens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using LanveTo;
using AvForm;
using Browse;
using AvTextBox;

using VegaControl.Templates;

using RepCommon;

using DesignProgress;
using TemplateObjet;

using norteRo.Metier.BaseSetup;

namespace Mouvements.ReceptionSurCommande
{
	/// <summary>
	/// Description résumée de SelectionCde.
	/// </summary>
	public class SelectionCde : AvForm.VForm
	{
		/// <summary>
		/// vSelect is also the browse's BSelect and the form's AcceptButton, and vBAnnule is the
		/// CancelButton, so Enter and Escape go through the two click handlers.
		/// </summary>
		private VegaControl.Templates.VButtonTemplate vBAnnule;
		private VegaControl.Templates.VButtonTemplate vSelect;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Collection number of the confirmed row, as text; it stays "" until a valid pick is made.
        /// </summary>
        private String _No_CollectionSelect = "";
        public String No_CollectionSelect
        {
            get { return this._No_CollectionSelect; }
            set { this._No_CollectionSelect = value; }
        }
        /// <summary>
        /// Set only in vSelect_Click, which is why the property has no setter.
        /// </summary>
        private long _Code_Ent = 0;
        public long Code_Ent
        {
            get { return this._Code_Ent; }
        }
        public string No_EntCde = "";
		/// <summary>
		/// Order references from the last confirmed pick; GetMultiCde hands out this same list, not
		/// a copy.
		/// </summary>
		private List<String> _BonCdes = new List<string>();
        public string Entmulti = "";
        /// <summary>
        /// The entmulti restriction passed to a constructor, kept so RefreshBrowse can add it
        /// again. Entmulti, by contrast, is the value read back from the selected row.
        /// </summary>
        private String _EntmultiFiltre = "";
		private Browse.Browse browseCde;
		private Browse.BrowseColumnHeader bColumnCdeCol;
		private Browse.BrowseColumnHeader bColumnCdeNoCom;
		private Browse.BrowseColumnHeader bColumnCdeDate;
		private Browse.BrowseColumnHeader bColumnCdeMag;
		private Browse.BrowseColumnHeader bColumnCdeFourn;
		private Browse.BrowseColumnHeader bColumnCdeType;
		private Browse.BrowseColumnHeader bColumnCdeLib;
		private Browse.BrowseColumnHeader bColumnCdeQtCom;
		private Browse.BrowseColumnHeader bColumnCdeQtRest;
		private Browse.BrowseColumnHeader bColumnCdeQtRec;
		private Browse.BrowseColumnHeader bColumnCdeQtAnn;
		private Browse.BrowseColumnHeader bColumnCdePa;
		private Browse.BrowseColumnHeader bColumnCdePvTheo;
		private Browse.BrowseColumnHeader bColumnCdePaRest;
		private Browse.BrowseColumnHeader bColumnCdePaTheo;
		private Browse.BrowseColumnHeader bColumnCdeSymb2;
		private Browse.BrowseColumnHeader browseColumnHeader1;
		private AvCollection avCollection1;
		private System.Nullable<long> _No_Collection = null;
		/// <summary>
		/// The setter rewrites browseCde.SqlAddWhere, so assigning it changes the list filter as a
		/// side effect. For example, 12 gives "e.no_collection = '12' AND ..." and null leaves only
		/// the remaining-quantity, maj and annulation conditions.
		/// </summary>
		private System.Nullable<long> No_Collection
		{
			get
			{
				return this._No_Collection;
			}
			set
			{
				this._No_Collection = value;
				if (this._No_Collection != null)
				{
					// Remaining is ordered minus received minus cancelled: 10, 4 and 2 leave 4, so
					// the row shows; 10, 6 and 4 leave 0, so it is hidden.
					this.browseCde.SqlAddWhere = String.Format(@"e.no_collection = '{0}' " +
															   @"AND e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
															   @"AND e.maj = 2 " + 
															   @"and e.annulation = false",
															   value);
				}
				else
				{
					this.browseCde.SqlAddWhere = @"e.qt_cde - e.qt_liv - e.qt_ann > 0 " +
														      @"AND e.maj = 2 " + 
														      @"and e.annulation = false";
				}
			}

		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its SQL literal, for example l'été
		/// becomes l''été. Null stays null, and String.Format writes it as an empty literal.
		/// </summary>
		private static String EchapperSql(String valeur)
		{
			return valeur == null ? null : valeur.Replace("'", "''");
		}

		public SelectionCde()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
			// Valeur par défaut pour besoin interne
			this.DialogResult = DialogResult.Cancel;
			
			AutoFormat.ForceFormat(this.bColumnCdeMag, FormatHeaderType.formatMagasin, "m");
			AutoFormat.ForceFormat(this.bColumnCdeNoCom, FormatHeaderType.formatNoCollBrCdeFrs, "e");
			AutoFormat.ForceFormat(this.bColumnCdeType, FormatHeaderType.formatTypeTarif, "e");
			AutoFormat.ForceFormat(this.bColumnCdePa, FormatHeaderType.formatPriceHT, "m");
			AutoFormat.ForceFormat(this.bColumnCdePaRest, FormatHeaderType.formatPriceHT, "m");
			AutoFormat.ForceFormat(this.bColumnCdePaTheo, FormatHeaderType.formatPriceHT, "m");
			AutoFormat.ForceFormat(this.bColumnCdePvTheo, FormatHeaderType.formatPriceHT, "m");
		}

		
		public SelectionCde(String entmulti) : this()
		{
			// Stored first because SelectionCde_Load later replaces the filter through
			// RefreshBrowse, which re-adds only this value.
			this._EntmultiFiltre = entmulti;
	        if (this.browseCde.SqlAddWhere == "")
            {
                // An empty entmulti adds no entmulti condition, so orders are not limited by that
                // column.
                if (entmulti != "")
                {
                    this.browseCde.SqlAddWhere = String.Format(@"e.entmulti = '{0}' " + 
															   @"AND e.maj = 2 " +
															   @"AND e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
															   @"and e.annulation = false",
															   EchapperSql(entmulti));
                }
                else
                {
                    this.browseCde.SqlAddWhere = @"e.qt_cde - e.qt_liv - e.qt_ann > 0 " +
														      @"AND e.maj = 2 " + 
														      @"and e.annulation = false";
                }
            }
            else
            {
                this.browseCde.SqlAddWhere = String.Format(@" AND e.entmulti = '{0}' " + 
														   @"AND e.maj = 2 " + 
														   @"AND e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
														   @"and e.annulation = false",
														   EchapperSql(entmulti));
            }
		}

        public SelectionCde(bool multiSelect, System.Nullable<long> no_collection)
            : this()
        {
            this.browseCde.MultiSelect = multiSelect;

			// Goes through the property so its setter writes the collection filter. It must come
			// after this(), which creates browseCde.
			this.No_Collection = no_collection;

            if (this.browseCde.SqlAddWhere == "")
            {
                this.browseCde.SqlAddWhere = @"e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
											 @"AND e.maj = 2 " +
											 @"and e.annulation = false";
            }
            else
            {
                this.browseCde.SqlAddWhere += String.Format(@" AND e.maj = 2 " + 
														   @"AND e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
														   @"and e.annulation = false");
            }
        }
        
		private void vBAnnule_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void vSelect_Click(object sender, System.EventArgs e)
		{
			// If SelectValide fails, only Close runs and the public fields keep their previous
			// values.
			if (this.browseCde.SelectValide())
			{
				this.DialogResult = DialogResult.OK;

                // By position in SqlAddColSelect, indices 0, 2 and 3 are e.entmulti, e.code_ent
                // and e.no_collection.
                this.Entmulti = Convert.ToString(this.browseCde.GetCustomData(0));
                this._Code_Ent = Convert.ToInt64(this.browseCde.GetCustomData(2));
                this._No_CollectionSelect = Convert.ToString(this.browseCde.GetCustomData(3));

                this.No_EntCde = Convert.ToString(this.browseCde.ChampDeReference);
				
                // Cleared so the list holds only this pick and never adds to an earlier one.
                this._BonCdes.Clear();
                
				// Multi-select takes every selected row. Otherwise the single reference comes from
				// ChampDeReference, which SqlChampDeReference maps to e.no_entcde.
				if (this.browseCde.MultiSelect)
					this._BonCdes.AddRange(this.browseCde.GetSelectedNoInterne());
				else
					this._BonCdes.Add(Convert.ToString(this.browseCde.ChampDeReference));
			}
			this.Close();
		}

		public List<String> GetMultiCde()
		{
			return this._BonCdes;
		}

        private void SelectionCde_Load(object sender, System.EventArgs e)
        {
            // A local copy that both delegates capture: the work step may fill it in, and the
            // completion step reads it.
            System.Nullable<long> no_collection = this.No_Collection;
            Traitment traitment = new Traitment();
            traitment.TraitmentProc += new Traitment.TraitmentEventHandler(
                delegate(Traitment Source, ProgressStats Stats)
                {
                    this.avCollection1.RemplissageTCollNoThread(Source);

                    if (!no_collection.HasValue)
                    {
                        // Asked for only when no collection was supplied, using the Traitment as
                        // the context.
                        no_collection = MetierCollection.AutoCollection(new LienSGBDM.ContexteFrontEnd(Source));
                    }
                }
            );
            traitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(
                delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    // On error nothing is set and the list is not loaded. A null collection turns
                    // into an empty Choix through ToString.
                    if (Error == null)
                    {
                        this.avCollection1.Choix = no_collection.ToString();
                        this.RefreshBrowse();
                    }
                }
            );
            traitment.BeginExecute(this);
        }

        private void RefreshBrowse()
        {
            String requeteAddWhere = "";

            // When the collection box is checked, no collection condition is added and every
            // collection is listed. Otherwise the list is limited to Choix, escaped.
            if (this.avCollection1.Checked == false)
            {
                requeteAddWhere = String.Format(@"e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
												@"AND e.maj = 2 " + 
												@"and e.annulation = false " + 
												@"and e.no_collection = '{0}'",
												EchapperSql(this.avCollection1.Choix));
            }
            else
            {
                requeteAddWhere = @"e.qt_cde - e.qt_liv - e.qt_ann > 0 " + 
								  @"AND e.maj = 2 " + 
								  @"and e.annulation = false";
            }

            // The entmulti restriction given to a constructor is kept in the rebuilt filter.
            if (!String.IsNullOrEmpty(this._EntmultiFiltre))
                requeteAddWhere += String.Format(@" AND e.entmulti = '{0}'", EchapperSql(this._EntmultiFiltre));

            // This replaces the whole filter once loading has completed or the collection changes.
            this.browseCde.SqlAddWhere = requeteAddWhere;

            // Reloads the rows with the filter just set; without this call the new filter would
            // not take effect until some other reload.
            this.browseCde.GeneListe();
        }

        /// <summary>
        /// Each change in the collection control rebuilds the filter and reloads the list.
        /// </summary>
        private void avCollection1_DataChanged(object sender, System.EventArgs e)
        {
            this.RefreshBrowse();
        }

		#region Dispose
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Code généré par le Concepteur Windows Forms
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionCde));
			this.vBAnnule = new VegaControl.Templates.VButtonTemplate();
			this.vSelect = new VegaControl.Templates.VButtonTemplate();
			this.browseCde = new Browse.Browse();
			this.bColumnCdeCol = new Browse.BrowseColumnHeader();
			this.bColumnCdeNoCom = new Browse.BrowseColumnHeader();
			this.bColumnCdeDate = new Browse.BrowseColumnHeader();
			this.bColumnCdeMag = new Browse.BrowseColumnHeader();
			this.bColumnCdeFourn = new Browse.BrowseColumnHeader();
			this.bColumnCdeType = new Browse.BrowseColumnHeader();
			this.bColumnCdeLib = new Browse.BrowseColumnHeader();
			this.bColumnCdeQtCom = new Browse.BrowseColumnHeader();
			this.bColumnCdeQtRest = new Browse.BrowseColumnHeader();
			this.bColumnCdeQtRec = new Browse.BrowseColumnHeader();
			this.bColumnCdeQtAnn = new Browse.BrowseColumnHeader();
			this.bColumnCdePa = new Browse.BrowseColumnHeader();
			this.bColumnCdePaRest = new Browse.BrowseColumnHeader();
			this.bColumnCdePaTheo = new Browse.BrowseColumnHeader();
			this.bColumnCdePvTheo = new Browse.BrowseColumnHeader();
			this.bColumnCdeSymb2 = new Browse.BrowseColumnHeader();
			this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
			this.avCollection1 = new AvTextBox.AvCollection();
			this.SuspendLayout();
			// 
			// vBAnnule
			// 
			this.vBAnnule.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
			this.vBAnnule.Location = new System.Drawing.Point(502, 301);
			this.vBAnnule.Name = "vBAnnule";
			this.vBAnnule.TabIndex = 2;
			this.vToolTip.SetToolTip(this.vBAnnule, "Annule la modification des données et revient aux valeurs précédentes");
			this.vBAnnule.UseVisualStyleBackColor = true;
			this.vBAnnule.Click += new System.EventHandler(this.vBAnnule_Click);
			// 
			// vSelect
			// 
			this.vSelect.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.OK;
			this.vSelect.Location = new System.Drawing.Point(405, 301);
			this.vSelect.Name = "vSelect";
			this.vSelect.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vSelect, "Sélectionne l\'élément");
			this.vSelect.UseVisualStyleBackColor = true;
			this.vSelect.Click += new System.EventHandler(this.vSelect_Click);
			// 
			// browseCde
			// 
			this.browseCde.ActiveGroupeBy = true;
			this.browseCde.ActiveLecture = false;
			this.browseCde.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.browseCde.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browseCde.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browseCde.BClone = null;
			this.browseCde.BCreer = null;
			this.browseCde.BLien = null;
			this.browseCde.BModifier = null;
			this.browseCde.BSelect = this.vSelect;
			this.browseCde.BSupprimer = null;
			this.browseCde.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browseCde.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browseCde.ColorGrille = System.Drawing.Color.LightGray;
			this.browseCde.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.browseCde.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browseCde.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.browseCde.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browseCde.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnCdeCol,
            this.bColumnCdeNoCom,
            this.bColumnCdeDate,
            this.bColumnCdeMag,
            this.bColumnCdeFourn,
            this.bColumnCdeType,
            this.bColumnCdeLib,
            this.bColumnCdeQtCom,
            this.bColumnCdeQtRest,
            this.bColumnCdeQtRec,
            this.bColumnCdeQtAnn,
            this.bColumnCdePa,
            this.bColumnCdePaRest,
            this.bColumnCdePaTheo,
            this.bColumnCdePvTheo,
            this.bColumnCdeSymb2,
            this.browseColumnHeader1});
			this.browseCde.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browseCde.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browseCde.GuidBrowse = "{6AC1025F-11B0-40AC-BD37-B105D74CC0C7}";
			this.browseCde.LinkedTabForms = null;
			this.browseCde.Location = new System.Drawing.Point(12, 12);
			this.browseCde.Metro = false;
			this.browseCde.Name = "browseCde";
			this.browseCde.SelectNiveauTree = 0;
			this.browseCde.Size = new System.Drawing.Size(565, 283);
			this.browseCde.SqlAddColSelect = "e.entmulti, e.maj, e.code_ent, e.no_collection";
			this.browseCde.SqlAddTable = resources.GetString("browseCde.SqlAddTable");
			this.browseCde.SqlChampDeReference = "e.no_entcde";
			this.browseCde.SQLLien = "";
			this.browseCde.SupHeaderVisible = true;
			this.browseCde.SupportLocalization = false;
			this.browseCde.TabIndex = 0;
			this.browseCde.TailleHeader = 20;
			this.browseCde.Tailleligne = 18;
			this.browseCde.TailleSupHeader = 20;
			this.browseCde.Text = "browse2";
			this.vToolTip.SetToolTip(this.browseCde, "");
			this.browseCde.TreeColumn = null;
			this.browseCde.TypeFormSaisie = "";
			// 
			// bColumnCdeCol
			// 
			this.bColumnCdeCol.AutoGt = true;
			this.bColumnCdeCol.ChampSQL = "c.libelle";
			this.bColumnCdeCol.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeCol.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeCol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeCol.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeCol.IconPackImg = null;
			this.bColumnCdeCol.ListView = this.browseCde;
			this.bColumnCdeCol.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeCol.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeCol.Text = "Collection";
			this.bColumnCdeCol.Width = 75;
			// 
			// bColumnCdeNoCom
			// 
			this.bColumnCdeNoCom.AutoGt = true;
			this.bColumnCdeNoCom.ChampSQL = "e.code_ent";
			this.bColumnCdeNoCom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeNoCom.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeNoCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeNoCom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeNoCom.FormatChamp = RepCommon.ColumnCasing.Alpha;
			this.bColumnCdeNoCom.IconPackImg = null;
			this.bColumnCdeNoCom.ImageIndex = 0;
			this.bColumnCdeNoCom.Lieur = 1;
			this.bColumnCdeNoCom.ListView = this.browseCde;
			this.bColumnCdeNoCom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeNoCom.ReturnLigne = true;
			this.bColumnCdeNoCom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeNoCom.Text = "N° de commande";
			this.bColumnCdeNoCom.Width = 75;
			// 
			// bColumnCdeDate
			// 
			this.bColumnCdeDate.AutoGt = true;
			this.bColumnCdeDate.ChampSQL = "e.date_ent";
			this.bColumnCdeDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeDate.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeDate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeDate.FormatChamp = RepCommon.ColumnCasing.Date;
			this.bColumnCdeDate.IconPackImg = null;
			this.bColumnCdeDate.ImageIndex = 1;
			this.bColumnCdeDate.Lieur = 2;
			this.bColumnCdeDate.ListView = this.browseCde;
			this.bColumnCdeDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeDate.ReturnLigne = true;
			this.bColumnCdeDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeDate.Text = "Date de commande";
			this.bColumnCdeDate.Width = 75;
			// 
			// bColumnCdeMag
			// 
			this.bColumnCdeMag.AutoGt = true;
			this.bColumnCdeMag.ChampSQL = "m.nom";
			this.bColumnCdeMag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeMag.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeMag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeMag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeMag.IconPackImg = null;
			this.bColumnCdeMag.Lieur = 3;
			this.bColumnCdeMag.ListView = this.browseCde;
			this.bColumnCdeMag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeMag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeMag.Text = "Magasin";
			this.bColumnCdeMag.Width = 75;
			// 
			// bColumnCdeFourn
			// 
			this.bColumnCdeFourn.AutoGt = true;
			this.bColumnCdeFourn.ChampSQL = "f.nom";
			this.bColumnCdeFourn.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeFourn.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeFourn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeFourn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeFourn.IconPackImg = null;
			this.bColumnCdeFourn.ImageIndex = 0;
			this.bColumnCdeFourn.Lieur = 4;
			this.bColumnCdeFourn.ListView = this.browseCde;
			this.bColumnCdeFourn.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeFourn.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeFourn.Text = "Fournisseur";
			this.bColumnCdeFourn.Width = 75;
			// 
			// bColumnCdeType
			// 
			this.bColumnCdeType.AutoGt = true;
			this.bColumnCdeType.ChampSQL = "e.flag_type";
			this.bColumnCdeType.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeType.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeType.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeType.IconPackImg = null;
			this.bColumnCdeType.Lieur = 5;
			this.bColumnCdeType.ListView = this.browseCde;
			this.bColumnCdeType.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeType.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeType.Text = "Type";
			this.bColumnCdeType.Width = 55;
			// 
			// bColumnCdeLib
			// 
			this.bColumnCdeLib.AutoGt = true;
			this.bColumnCdeLib.ChampSQL = "e.libelle";
			this.bColumnCdeLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeLib.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeLib.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeLib.IconPackImg = null;
			this.bColumnCdeLib.Lieur = 6;
			this.bColumnCdeLib.ListView = this.browseCde;
			this.bColumnCdeLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeLib.Text = "Libellé";
			this.bColumnCdeLib.Width = 75;
			// 
			// bColumnCdeQtCom
			// 
			this.bColumnCdeQtCom.AutoGt = true;
			this.bColumnCdeQtCom.ChampSQL = "e.qt_cde";
			this.bColumnCdeQtCom.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdeQtCom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtCom.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeQtCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtCom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeQtCom.FormatChamp = RepCommon.ColumnCasing.Alpha;
			this.bColumnCdeQtCom.IconPackImg = null;
			this.bColumnCdeQtCom.Lieur = 7;
			this.bColumnCdeQtCom.ListView = this.browseCde;
			this.bColumnCdeQtCom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeQtCom.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdeQtCom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtCom.Text = "Commandée";
			this.bColumnCdeQtCom.TitreSuperieur = "Quantité";
			this.bColumnCdeQtCom.Width = 75;
			// 
			// bColumnCdeQtRest
			// 
			this.bColumnCdeQtRest.AutoGt = true;
			this.bColumnCdeQtRest.ChampSQL = "e.qt_cde - e.qt_liv - e.qt_ann";
			this.bColumnCdeQtRest.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdeQtRest.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtRest.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeQtRest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtRest.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeQtRest.FormatChamp = RepCommon.ColumnCasing.Alpha;
			this.bColumnCdeQtRest.IconPackImg = null;
			this.bColumnCdeQtRest.Lieur = 7;
			this.bColumnCdeQtRest.ListView = this.browseCde;
			this.bColumnCdeQtRest.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeQtRest.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdeQtRest.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtRest.Text = "Restante";
			this.bColumnCdeQtRest.TitreSuperieur = "Quantité";
			this.bColumnCdeQtRest.Width = 75;
			// 
			// bColumnCdeQtRec
			// 
			this.bColumnCdeQtRec.AutoGt = true;
			this.bColumnCdeQtRec.ChampSQL = "e.qt_liv";
			this.bColumnCdeQtRec.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdeQtRec.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtRec.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeQtRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtRec.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeQtRec.FormatChamp = RepCommon.ColumnCasing.Alpha;
			this.bColumnCdeQtRec.IconPackImg = null;
			this.bColumnCdeQtRec.Lieur = 7;
			this.bColumnCdeQtRec.ListView = this.browseCde;
			this.bColumnCdeQtRec.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeQtRec.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdeQtRec.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtRec.Text = "Reçue totale";
			this.bColumnCdeQtRec.TitreSuperieur = "Quantité";
			this.bColumnCdeQtRec.Width = 75;
			// 
			// bColumnCdeQtAnn
			// 
			this.bColumnCdeQtAnn.AutoGt = true;
			this.bColumnCdeQtAnn.ChampSQL = "e.qt_ann";
			this.bColumnCdeQtAnn.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdeQtAnn.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtAnn.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeQtAnn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtAnn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeQtAnn.FormatChamp = RepCommon.ColumnCasing.Alpha;
			this.bColumnCdeQtAnn.IconPackImg = null;
			this.bColumnCdeQtAnn.Lieur = 7;
			this.bColumnCdeQtAnn.ListView = this.browseCde;
			this.bColumnCdeQtAnn.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeQtAnn.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdeQtAnn.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeQtAnn.Text = "Annulée";
			this.bColumnCdeQtAnn.TitreSuperieur = "Quantité";
			this.bColumnCdeQtAnn.Width = 75;
			// 
			// bColumnCdePa
			// 
			this.bColumnCdePa.AutoGt = true;
			this.bColumnCdePa.ChampSQL = "e.pa";
			this.bColumnCdePa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdePa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePa.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdePa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePa.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdePa.IconPackImg = null;
			this.bColumnCdePa.Lieur = 8;
			this.bColumnCdePa.ListView = this.browseCde;
			this.bColumnCdePa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdePa.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdePa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePa.Text = "Commandé";
			this.bColumnCdePa.TitreSuperieur = "Prix d\'achat HT";
			this.bColumnCdePa.Width = 75;
			// 
			// bColumnCdePaRest
			// 
			this.bColumnCdePaRest.AutoGt = true;
			this.bColumnCdePaRest.ChampSQL = "e.pa - e.patheo_liv - e.patheo_ann";
			this.bColumnCdePaRest.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdePaRest.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePaRest.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdePaRest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePaRest.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdePaRest.IconPackImg = null;
			this.bColumnCdePaRest.Lieur = 8;
			this.bColumnCdePaRest.ListView = this.browseCde;
			this.bColumnCdePaRest.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdePaRest.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdePaRest.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePaRest.Text = "Restant";
			this.bColumnCdePaRest.TitreSuperieur = "Prix d\'achat HT";
			this.bColumnCdePaRest.Width = 75;
			// 
			// bColumnCdePaTheo
			// 
			this.bColumnCdePaTheo.AutoGt = true;
			this.bColumnCdePaTheo.ChampSQL = "e.patheo_liv";
			this.bColumnCdePaTheo.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdePaTheo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePaTheo.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdePaTheo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePaTheo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdePaTheo.IconPackImg = null;
			this.bColumnCdePaTheo.InfoToolTip = "Théorique reçu total";
			this.bColumnCdePaTheo.Lieur = 8;
			this.bColumnCdePaTheo.ListView = this.browseCde;
			this.bColumnCdePaTheo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdePaTheo.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.bColumnCdePaTheo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePaTheo.Text = "PA HT reçu théorique";
			this.bColumnCdePaTheo.TitreSuperieur = "Prix d\'achat HT";
			this.bColumnCdePaTheo.Width = 75;
			// 
			// bColumnCdePvTheo
			// 
			this.bColumnCdePvTheo.AutoGt = true;
			this.bColumnCdePvTheo.ChampSQL = "e.pv";
			this.bColumnCdePvTheo.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bColumnCdePvTheo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePvTheo.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdePvTheo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePvTheo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdePvTheo.IconPackImg = null;
			this.bColumnCdePvTheo.InfoToolTip = "Prix de vente théorique";
			this.bColumnCdePvTheo.Lieur = 9;
			this.bColumnCdePvTheo.ListView = this.browseCde;
			this.bColumnCdePvTheo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdePvTheo.ReturnLigne = true;
			this.bColumnCdePvTheo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdePvTheo.Text = "PV théorique";
			this.bColumnCdePvTheo.Width = 55;
			// 
			// bColumnCdeSymb2
			// 
			this.bColumnCdeSymb2.AutoGt = true;
			this.bColumnCdeSymb2.ChampSQL = "mon2.symbole";
			this.bColumnCdeSymb2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeSymb2.ColForeColor = System.Drawing.Color.Black;
			this.bColumnCdeSymb2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeSymb2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnCdeSymb2.IconPackImg = null;
			this.bColumnCdeSymb2.Lieur = 10;
			this.bColumnCdeSymb2.ListView = this.browseCde;
			this.bColumnCdeSymb2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.bColumnCdeSymb2.ReturnLigne = true;
			this.bColumnCdeSymb2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.bColumnCdeSymb2.Text = "2de monnaie";
			this.bColumnCdeSymb2.Width = 75;
			// 
			// browseColumnHeader1
			// 
			this.browseColumnHeader1.AutoGt = true;
			this.browseColumnHeader1.ChampSQL = "e.tag";
			this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeader1.IconPackImg = null;
			this.browseColumnHeader1.ListView = this.browseCde;
			this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);

			this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.browseColumnHeader1.Text = "Tag";
			this.browseColumnHeader1.Width = 70;
			// 
			// avCollection1
			// 
			this.avCollection1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.avCollection1.BackColor = System.Drawing.SystemColors.Control;
			this.avCollection1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.avCollection1.HideCheckBox = false;
			this.avCollection1.Intitule = "Toutes les co&llections";
			this.avCollection1.Location = new System.Drawing.Point(12, 303);
			this.avCollection1.LongueurIntitule = 133;
			this.avCollection1.MinimumSize = new System.Drawing.Size(187, 0);
			this.avCollection1.Name = "avCollection1";
			this.avCollection1.Size = new System.Drawing.Size(305, 21);
			this.avCollection1.TabIndex = 3;
			this.vToolTip.SetToolTip(this.avCollection1, "");
			this.avCollection1.DataChanged += new System.EventHandler(this.avCollection1_DataChanged);
			// 
			// SelectionCde
			// 
			this.AcceptButton = this.vSelect;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.vBAnnule;
			this.ClientSize = new System.Drawing.Size(589, 336);
			this.Controls.Add(this.avCollection1);
			this.Controls.Add(this.browseCde);
			this.Controls.Add(this.vSelect);
			this.Controls.Add(this.vBAnnule);
			this.Name = "SelectionCde";
			this.Text = "Sélection d\'une commande";
			this.vToolTip.SetToolTip(this, "");
			this.Load += new System.EventHandler(this.SelectionCde_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
