/*
 * Shows, for the model picked in the parent stock sheet, a tree grid grouped by up to four
 * criterion levels, with one column per size and a Total column. Each group gets a Stocks row and
 * a Ventes row. A grand-total branch is put at the top. ContextControlChanged reads the store
 * choice and the tracking mode from the TabFicheStock and builds the sales column SQL and the
 * model filter. UpdateData then reloads the grid only when the resulting WHERE text changes, while
 * browse2_PTransformeGT fills rows and per-column sums that browse2_ApresConstructionListe turns
 * into the total branch.
 */
using System;
using System.ComponentModel;
using System.Data;
using Listes;
using System.Text;
using Browse;
using System.Collections.Generic;
using AvForm.FormFlottante;

namespace FicheStock
{
	/// <summary>
	/// Description résumée de Critere.
	/// </summary>
	internal class Critere : TabForm
	{
		private VegaControl.VPanel vPanel1;
		private VegaControl.VPanel vPanel2;
		public IModele infoModele1;
		private LanveTo.AvTreeSorter avTreeSorter1;
		private LanveTo.SorterItem sorterItem1;
		private LanveTo.SorterItem sorterItem2;
		private LanveTo.SorterItem sorterItem3;
		private LanveTo.SorterItem sorterItem4;
		/// <summary>
		/// Last WHERE text handed to the grid; UpdateData compares against it to skip needless
		/// reloads.
		/// </summary>
		private string _cacheRef = "";
		private string _baseQuery = "";
		Browse.Browse browse2;
		/// <summary>
		/// Grand-total sums keyed by grid column index, filled while rows are read and cleared
		/// before each build.
		/// </summary>
		private Dictionary<long, long> _Stocks = new Dictionary<long, long>();
		private Dictionary<long, long> _Ventes = new Dictionary<long, long>();
		private bool _AllMag = false;
		/// <summary>
		/// Empty until the first ContextControlChanged, which uses that to hook its handlers only
		/// once.
		/// </summary>
		private string _No_Magasin = "";
		private BStyle bStyle1;
		private BStyle bStyle2;
		BrowseColumnHeader browseColumnHeader1;
		BrowseColumnHeader browseColumnHeader2;
		private RepCommon.SystemeMetrique _systememetrique = 0;
		private int _tailleenvente = 1;
		private ModeleSuivi oldModeleSuivi = ModeleSuivi.VieTotal;
		/// <summary>
		/// Sales column SQL with a {0} slot for the store filter; empty in VieTotal mode.
		/// </summary>
		private string _colSelectModele = "";

		// le conteneur designer requis.
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The user's level names replace the N1–N4 labels set in InitializeComponent. The sorter
		/// button is handed to the tree column header, whose margin is narrowed by the button
		/// width, and it is placed once before the size handler takes over.
		/// </summary>
		public Critere()
		{
			InitializeComponent();
			sorterItem1.Libelle = Parametre.CurrentUser.Params.Comportement.Niveau1 ;
			sorterItem2.Libelle = Parametre.CurrentUser.Params.Comportement.Niveau2;
			sorterItem3.Libelle = Parametre.CurrentUser.Params.Comportement.Niveau3;
			sorterItem4.Libelle = Parametre.CurrentUser.Params.Comportement.Niveau4;

            this.browse2.TreeFormat = new TTreeFormat(FillEmptyBranche);
            this.browse2.procGT = new PTransformeGT(browse2_PTransformeGT);

            this.browseColumnHeader2.FormatChamp = RepCommon.ColumnCasing.Tout;
			this.browseColumnHeader2.procStyle = new RepCommon.ProcedureFormatage.PTransform(RepCommon.ProcedureFormatage.PSaisieMetrique);
			this.browseColumnHeader2.ColAlign = System.Drawing.ContentAlignment.MiddleRight;

			this.infoModele1			 = new IModele();
			this.vPanel1.Visible		 = false;
			this.vPanel1.Controls.Add(this.infoModele1);
			this.infoModele1.Dock		 = System.Windows.Forms.DockStyle.Top;
			this.vPanel1.Height			 = this.infoModele1.Height + 4;
			this.browseColumnHeader1.AddControl(this.avTreeSorter1);
			this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, - this.avTreeSorter1.Width, 0 );
			Control_SizeChanged(this.browseColumnHeader1, EventArgs.Empty);
			this.browseColumnHeader1.Control.SizeChanged += new EventHandler(Control_SizeChanged);
            this.browse2.NomDeSauveGarde = "browse2" + this.GetType().ToString();
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. 1'2
		/// becomes 1''2; null gives an empty string.
		/// </summary>
		private static string EchapperSql(string valeur)
		{
			return valeur == null ? "" : valeur.Replace("'", "''");
		}

		/// <summary>
		/// Keeps the sorter button square and flush right in the tree column header: with
		/// TailleHeader 20 and a column 150 wide, the button is 15×15 at x = 150 − 15 − 4 = 131.
		/// </summary>
		private void Control_SizeChanged(object sender, EventArgs e)
		{
			this.avTreeSorter1.Size = new System.Drawing.Size(browse2.TailleHeader - 5, browse2.TailleHeader - 5);
			this.avTreeSorter1.Location = new System.Drawing.Point(this.browseColumnHeader1.Width - this.avTreeSorter1.Width - 4, 1);
		}

		/// <summary>
		/// Grid procGT hook for each reader row carrying a size (ordre) with its stock and vt sums.
		/// It writes them into the Stocks and Ventes child rows of the last group line, adds them
		/// to that group's Total column and to the grand-total dictionaries.
		/// </summary>
		private void browse2_PTransformeGT(IDataReader Reader, int l, BrowseColumnHeader[] TmpTableColAdd, BListViewItemCollection items, BListViewItem Item)
		{

			bStyle1.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant2;
			bStyle2.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant3;
			// Kept in fields because the grand-total rows are formatted with the unit and size
			// factor of the last row read.
			this._systememetrique = (RepCommon.SystemeMetrique) Reader.GetInt32(Reader.GetOrdinal("unite"));
			this._tailleenvente = Reader.GetInt32(Reader.GetOrdinal("tailleenvente"));

			// With at most one item the list is starting over, so sums from a previous build are
			// dropped.
			if (items.Count <= 1)
				lock(this)
				{
					_Stocks.Clear();
					_Ventes.Clear();
				}

			// S'il n'a grille de taille, il n'y a pas deux lignes de visualisations
			if (items.Count > 0)
			{
				BListViewItem Item1, Item2;
				// Voir si il y aux deux nouvelles lignes de visualisation pour les
				// ventes et les stocks
				// S'il y a en, il n'y a plus lieu à la rajouter.
				Item1 = null;
				Item2 = null;
				BListViewItem ItemCreated = items [items.Count - 1];

				// A group line fresh from the grid has no Tag on its first cell. The child rows
				// get an empty-string Tag, so on the next reader row the last item is tagged and
				// the pair is reused instead of added again.
				if (ItemCreated.data[0].Tag == null)
				{
					Item1 = new BListViewItem(ItemCreated.data.Length);
					Item2 = new BListViewItem(ItemCreated.data.Length);
					Item1.Height = ItemCreated.Height;
					Item2.Height = ItemCreated.Height;
					// Item2 avant Item1 parce qu'on veut des vantes en dessous des stocks
					items.AddTree(Item2, ItemCreated);
					items.AddTree(Item1, ItemCreated);
					Item1.data[0].Tag = "";
					Item2.data[0].Tag = "";
					Item1.data[0].Text = LoadResources.LoadPack.Translate("Ventes");
					Item2.data[0].Text = LoadResources.LoadPack.Translate("Stocks");
					Item1.data[0].Apparence = 2;
					Item2.data[0].Apparence = 3;
					// The Total column starts at raw 0 so the running sum below can read it back.
					Item1.data[1].Donnee = new object[]{0, ""};
					Item2.data[1].Donnee = new object[]{0, ""};
				}
				else
				{
					// Item1 was added last, so the Ventes row is the last item and the Stocks row
					// the one before it.
					Item1 = items[items.Count - 1];
					Item2 = items[items.Count - 2];
				}

				int iOrdinal = Reader.GetOrdinal("ordre");
				// ordre is 1-based while TmpTableColAdd is 0-based: a size with ordre 3 lands in
				// TmpTableColAdd[2].
				long ordre = Listes.BListView.ConvertEntier(Reader.GetValue(iOrdinal)) - 1 ;
				// On rentre ces infos quand la colonne de valeur existe
				if (TmpTableColAdd[ordre] != null)
				{
					int i = TmpTableColAdd[ordre].Index;
					long stock = Reader.GetInt64(Reader.GetOrdinal("stock"));
					long vt		 = Reader.GetInt64(Reader.GetOrdinal("vt"));
					// Each cell holds the raw quantity and the display text AfficheQte gives for
					// the model's unit and size factor.
					Item2.data[i].Donnee = new object[]{stock, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, stock, this._tailleenvente)};
					Item1.data[i].Donnee = new object[]{vt, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, vt, this._tailleenvente)};
					Item1.data[i].Apparence = 2;
					Item2.data[i].Apparence = 3;

					// Totalisation des lignes de taille
					long totalisation = 0;
					// Column 1 is the Total column: its raw value is read back and increased, e.g.
					// stocks of 3 and 5 in two sizes leave 8 there.
					totalisation = Convert.ToInt64(((object[])Item1.data[1].Donnees)[0]) + vt;
					Item1.data[1].donnee = new object[]{totalisation, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, totalisation, this._tailleenvente)};
					totalisation = Convert.ToInt64(((object[])Item2.data[1].Donnees)[0]) + stock;
					Item2.data[1].donnee = new object[]{totalisation, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, totalisation, this._tailleenvente)};

					lock(this)
					{
						if (_Stocks.ContainsKey(i))
							_Stocks[i] = _Stocks[i] + stock;
						else
							_Stocks.Add(i, stock);

						if (_Ventes.ContainsKey(i))
							_Ventes[i] = _Ventes[i] + vt;
						else
							_Ventes.Add(i, vt);
					}
				}
			}
		}

		/// <summary>
		/// Tree format hook for the level labels in Champ: non-string entries become "" in the
		/// caller's array, and the branch path stops at the last non-empty level. With all levels
		/// empty there is one branch named by ToutesDonnees with an empty reference. Otherwise an
		/// empty level before the last filled one is labelled "Absence de : " plus that level's
		/// sorter label, e.g. {"A", "", "C", ""} gives A, Absence de : &lt;level 2 label&gt;, C.
		/// Reftree gets the same path and each Quarantaine entry is "0".
		/// </summary>
		private object[] FillEmptyBranche(object sender, object[] Champ, out object[] Reftree, out object[] Quarantaine)
		{
			object[] Retour;
			int iNbNotEmpty = -1;

			for (int i = 0; i < Champ.Length; i ++)
			{
                string val = null;
                if ((val = Champ[i] as string) != null)
                {
                    if (val != "")
                        iNbNotEmpty = i;
                }
                else Champ[i] = "";
			}

			string[] ret = null;
            string[] trees = null;
			if (iNbNotEmpty == -1)
			{
				ret = new string[1];
				trees = new string[1];
				ret[0] = this.avTreeSorter1.ToutesDonnees;  
                trees[0] = "";
                Quarantaine = new string[1];
                Quarantaine[0] = "0";
			}
			else
			{
				ret   = new string[iNbNotEmpty + 1];
				trees = new string[iNbNotEmpty + 1];
                Quarantaine = new string[iNbNotEmpty + 1];

                for (int i = 0; i <= iNbNotEmpty; i++)
				{
                    Quarantaine[i] = "0";
					if (i <= iNbNotEmpty)
					{
						if (Champ[i].ToString() == "")
							ret[i] = "Absence de : " + this.avTreeSorter1.SorterItems[i].Libelle;
						else
							ret[i] = Champ[i].ToString();
					}
					else
					{
						ret[i] = "";
					}
                    trees[i] = ret[i];
                }
            }
            Reftree = trees;
			Retour = ret;
                
			return Retour;
		}

		/// <summary>
		/// Keeps the all-stores flag and store number and refills the sales template (when the mode
		/// has one) with the store filter. When visible it reloads, and the changed WHERE makes
		/// UpdateData regenerate.
		/// </summary>
		private void CurrentMagasin_DataChanged(object sender, EventArgs e)
		{
			_AllMag = ((AvTextBox.AvMagasin)sender).Checked;
			if (!this._AllMag)
				this._No_Magasin = ((AvTextBox.AvMagasin)sender).Choix;
			if (this._colSelectModele != "")
				this.browse2.SqlAddColSelect = string.Format(this._colSelectModele, _AllMag ? "" : string.Format(" and aa.no_magasin = '{0}'", EchapperSql(_No_Magasin)));
            if (this.Visible)
                this.UpdateData();
		}

		#region ITabControl Membres

		/// <summary>
		/// When the context is a TabFicheStock, the store and info handlers are hooked on the first
		/// pass only, since _No_Magasin is at least "0" afterwards. The sales column depends on the
		/// tracking mode: VieTotal sums a.qvt. VieCollection sums sales from the collection start
		/// date. VieDateLivraison sums sales from the first movement of the collection with
		/// flag_type &lt;= 63.
		/// </summary>
		public override void ContextControlChanged(System.Windows.Forms.Control ContextControl, bool IsVisible)
		{
			if (ContextControl is TabFicheStock)
			{
				TabFicheStock fct = ContextControl as TabFicheStock;
				AvTextBox.AvMagasin mag = fct.CurrentMagasin;
				{
					if (_No_Magasin == "")
					{
						mag.DataChanged += new EventHandler(CurrentMagasin_DataChanged);
						fct.EvEventInfo += delegate(object sender, TabFicheStock.EventInfo e)
							{
								infoModele1.ModifInfo(e.InfoCurrentModele);
								this.browse2.Text = this.infoModele1.NomDuModele();
							};
					}
					_No_Magasin = "0";
					_AllMag = mag.Checked;
					if (!_AllMag)
						_No_Magasin = mag.Choix;

					// string.Format does not parse its arguments, so the {0} inside the subquery
					// survives the first format and becomes the store filter slot kept in
					// _colSelectModele.
					string s = "sum(a.stock) AS stock,{0} AS vt,lt.ordre, m.unite, m.tailleenvente, co.date_debut, a.no_critmod, co.no_collection, a.no_libtaille";
					switch ((ModeleSuivi)fct.vModeleSuivie.SelectedItem)
					{
						case ModeleSuivi.VieTotal :
							this.browse2.SqlAddColSelect = string.Format(s, "SUM(a.qvt)");
							_colSelectModele = "";
							break;
						case ModeleSuivi.VieCollection :
							s = string.Format(s,
							                  "COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) " +
							                  "LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) " +
							                  "WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND aa.no_magasin = ev.no_magasin " +
							                  "AND ev.date_vte >= co.date_debut), 0)");
							_colSelectModele = s;
							this.browse2.SqlAddColSelect = string.Format(s, _AllMag ? "" : string.Format(" and aa.no_magasin = '{0}'", EchapperSql(_No_Magasin)));
							break;
						case ModeleSuivi.VieDateLivraison :
							s = string.Format(s,
							                  "COALESCE((SELECT SUM(qt_vte) FROM detvte AS dv LEFT JOIN ligvte AS lv USING(no_ligvte) " +
							                  "LEFT JOIN entvte AS ev USING(no_entvte)  LEFT JOIN article AS aa USING(no_article) " +
							                  "WHERE aa.no_critmod = a.no_critmod AND aa.no_libtaille = a.no_libtaille{0} AND aa.no_magasin = ev.no_magasin " +
							                  "AND ev.date_vte >= (SELECT min(date_ent) FROM detmvt AS dd " +
							                  " LEFT JOIN ligmvt AS ld USING(no_ligmvt) LEFT JOIN entmvt AS ed USING(no_entmvt) LEFT JOIN article AS aa USING(no_article) " +
							                  "WHERE aa.no_critmod = a.no_critmod AND dd.flag_type <= 63 and ed.no_collection = co.no_collection)), 0)");
							_colSelectModele = s;
							this.browse2.SqlAddColSelect = string.Format(s, _AllMag ? "" : string.Format(" and aa.no_magasin = '{0}'", EchapperSql(_No_Magasin)));
							break;
					}

					if (IsVisible)
					{
						// A new tracking mode clears the cache so UpdateData reloads even when the
						// WHERE text is unchanged.
						if (this.oldModeleSuivi != (ModeleSuivi)fct.vModeleSuivie.SelectedItem)
						{
							this.oldModeleSuivi = (ModeleSuivi)fct.vModeleSuivie.SelectedItem;
							this._cacheRef      = "";
						}
						infoModele1.BrowseRef = fct.BrowseCritmod;
						// Only the first critmod number returned by the sheet selects the model.
						this._baseQuery = string.Format("c.no_modele IN (SELECT cm.no_modele FROM critmod AS cm WHERE cm.no_critmod = {0})", fct.GetNoCritmod()[0]);
						this.browse2.SqlWhereGT = this._baseQuery;
						this.avTreeSorter1.ApplyModifications();
						this.UpdateData();
					}
				}
			}
			base.ContextControlChanged (ContextControl, IsVisible);
		}
		/// <summary>
		/// Builds the WHERE from the model filter plus, unless all stores are shown, the store
		/// number, e.g. base + " AND a.no_magasin = '12'". Nothing runs before a model is set
		/// (empty base) or when the text matches the last one applied.
		/// </summary>
		private void UpdateData()
		{
			string newWhere = this._baseQuery;

			if (!_AllMag)
				newWhere += string.Format(" AND a.no_magasin = '{0}'", EchapperSql(this._No_Magasin));

			if (this._baseQuery != "")
				if (this._cacheRef != newWhere)
				{
                    this.browse2.SqlAddWhere = newWhere;
                    this._cacheRef = newWhere;
					this.browse2.GeneListe();
				}
		}
		#endregion

		/// <summary>
		/// The model info panel is shown only while the tab floats and hidden when it is docked
		/// again.
		/// </summary>
		private void Transfert_EventEncrage(object sender, EventArgs e)
		{
			this.vPanel1.Visible = false;
		}

		private void Transfert_EventFlottant(object sender, EventArgs e)
		{
			this.vPanel1.Visible = true;
		}

		/// <summary>
		/// Reloads only while visible; UpdateData still skips the query when the WHERE text is
		/// unchanged.
		/// </summary>
		private void avMagasin1_DataChanged(object sender, EventArgs e)
		{
			if (this.IsVisible)
			{
				UpdateData();
			}
		}

		/// <summary>
		/// Each size column gets the same alignment and metric formatting as the Total column, so
		/// its {raw, text} cells display alike.
		/// </summary>
		private void browse2_AvantAddColonneTaille(object sender, BrowseEventColonnneTaille e)
		{
			e.ColonneTaille.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			e.ColonneTaille.FormatChamp = RepCommon.ColumnCasing.Tout;
			e.ColonneTaille.procStyle = new RepCommon.ProcedureFormatage.PTransform(RepCommon.ProcedureFormatage.PSaisieMetrique);
		}

		/// <summary>
		/// Cleared before each list generation so a reload does not add onto the previous totals.
		/// </summary>
		private void browse2_EventAvantGesliste(object sender, EventArgs e)
		{
			lock(this)
			{
				_Stocks.Clear();
				_Ventes.Clear();
			}
		}

		/// <summary>
		/// Adds the grand-total branch above three items, or with two or three items whose first
		/// two share NiveauAbs. One group followed by its own two child rows is three items with
		/// the first two on different levels, so it gets no total.
		/// </summary>
		private void browse2_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			bool afficherTotal = false;
			if (browse2.Items.Count > 3)
				afficherTotal = true;
			else if (browse2.Items.Count >= 2)
			{
				if (browse2.Items[0].NiveauAbs == browse2.Items[1].NiveauAbs)
					afficherTotal = true;
			}

			{
				if (afficherTotal)
				{
					BListViewItem Item1 = new BListViewItem(browse2.Items[0].data.Length);
					BListViewItem Item2 = new BListViewItem(browse2.Items[0].data.Length);
					BListViewItem ItemTot = new BListViewItem(Item1.data.Length);

					long totstock = 0;
				foreach (KeyValuePair<long, long> kvp in this._Stocks)
				{
					totstock += kvp.Value;
					Item2.data[kvp.Key].donnee = new object[]{kvp.Value, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, kvp.Value,this._tailleenvente)};
					Item2.data[kvp.Key].Apparence = 3;
				}
				// The Total column of the grand-total Stocks row is the sum over all size columns.
				Item2.data[1].donnee = new object[]{totstock, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, totstock, this._tailleenvente)};
				totstock = 0;
				foreach (KeyValuePair<long, long> kvp in this._Ventes)
				{
					totstock += kvp.Value;
					Item1.data[kvp.Key].donnee = new object[]{kvp.Value, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, kvp.Value,this._tailleenvente)};
					Item1.data[kvp.Key].Apparence = 2;
				}
				Item1.data[1].donnee = new object[]{totstock, RepCommon.ConvertionMetrique.AfficheQte(this._systememetrique, totstock, this._tailleenvente)};
				
				BListViewItemCollection newsItems = new BListViewItemCollection();
				newsItems.AddTree(ItemTot, null, true);
				newsItems.AddTree(Item2, ItemTot);
				newsItems.AddTree(Item1, ItemTot);
				// Inserted at position 0 so the total line, with Stocks above Ventes under it,
				// heads the list.
				browse2.Items.InsertRangeTree(newsItems, null, 0, true);
				Item1.data[0].Text = LoadResources.LoadPack.Translate("Ventes");
				Item2.data[0].Text = LoadResources.LoadPack.Translate("Stocks");
				ItemTot.data[0].donnee = LoadResources.LoadPack.Translate("Totalisation des critères");
				}
			}
		}
		#region Code généré par le Concepteur de composants
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// The SqlAddColSelect set here is replaced in ContextControlChanged. The size columns come
		/// from the lt fields, ordered by lt.ordre.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Critere));
            this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
            this.browse2 = new Browse.Browse();
            this.browseColumnHeader2 = new Browse.BrowseColumnHeader();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.vPanel1 = new VegaControl.VPanel();
            this.avTreeSorter1 = new LanveTo.AvTreeSorter();
            this.sorterItem1 = new LanveTo.SorterItem();
            this.sorterItem2 = new LanveTo.SorterItem();
            this.sorterItem3 = new LanveTo.SorterItem();
            this.sorterItem4 = new LanveTo.SorterItem();
            this.vPanel2 = new VegaControl.VPanel();
            this.vPanel1.SuspendLayout();
            this.vPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseColumnHeader1
            // 
            this.browseColumnHeader1.AutoGt = true;
            this.browseColumnHeader1.AutoTrie = false;
            this.browseColumnHeader1.ChampSQL = "n1.libelle, n2.libelle, n3.libelle, n4.libelle";
            this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Min1MAJ2Normal3;
            this.browseColumnHeader1.IconPackImg = null;
            this.browseColumnHeader1.ListView = this.browse2;
            this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader1.Text = "Critères";
            this.browseColumnHeader1.Width = 150;
            // 
            // browse2
            // 
            this.browse2.ActiveGroupeBy = true;
            this.browse2.ActiveLecture = false;
            this.browse2.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browse2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browse2.BClone = null;
            this.browse2.BCreer = null;
            this.browse2.BLien = null;
            this.browse2.BModifier = null;
            this.browse2.BSelect = null;
            this.browse2.BSupprimer = null;
            this.browse2.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browse2.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browse2.ColorGrille = System.Drawing.Color.LightGray;
            this.browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browse2.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            this.browseColumnHeader1,
            this.browseColumnHeader2});
            this.browse2.CreeGT = true;
            this.browse2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browse2.LinkedTabForms = null;
            this.browse2.Location = new System.Drawing.Point(0, 0);
            this.browse2.Metro = false;
            this.browse2.Name = "browse2";
            this.browse2.Quarantaine = false;
            this.browse2.SelectNiveauTree = 0;
            this.browse2.Size = new System.Drawing.Size(545, 96);
            this.browse2.SqlAddColSelect = "sum(a.stock) AS stock,sum(a.qvt) AS vt,lt.ordre, m.unite, m.tailleenvente";
            this.browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            this.browse2.SqlADispoGT = "c.t_dispo";
            this.browse2.SqlChampGT = "lt.libelle";
            this.browse2.SqlDispoGT = "dp.dispo";
            this.browse2.SQLLien = "";
            this.browse2.SqlNoGT = "lt.no_grille_taille";
            this.browse2.SqlOrderGT = "lt.ordre";
            this.browse2.SqlPosGT = "lt.ordre";
            this.browse2.GuildBrowse = "{A600372A-7FE6-4F0D-B533-9E86925099BB}";
            this.browse2.SqlTableGT = resources.GetString("browse2.SqlTableGT");
            this.browse2.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle1,
            this.bStyle2});
            this.browse2.SupportLocalization = false;
            this.browse2.TabIndex = 4;
            this.browse2.TailleHeader = 20;
            this.browse2.Tailleligne = 18;
            this.browse2.TailleSupHeader = 20;
            this.browse2.Text = "browse1";
            this.vToolTip.SetToolTip(this.browse2, "");
            this.browse2.TreeColumn = this.browseColumnHeader1;
            this.browse2.TypeFormSaisie = "";
            this.browse2.AvantAddColonneTaille += new Listes.PEventAddColonneTaille(this.browse2_AvantAddColonneTaille);
            this.browse2.EventAvantGesliste += new System.EventHandler(this.browse2_EventAvantGesliste);
            this.browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            // 
            // browseColumnHeader2
            // 
            this.browseColumnHeader2.AutoGt = true;
            this.browseColumnHeader2.ChampSQL = "\'0\'";
            this.browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeader2.FormatChamp = RepCommon.ColumnCasing.Nombre;
            this.browseColumnHeader2.IconPackImg = null;
            this.browseColumnHeader2.ListView = this.browse2;
            this.browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeader2.Text = "Total";
            this.browseColumnHeader2.Width = 60;
            // 
            // bStyle1
            // 
            this.bStyle1.BackColor = System.Drawing.Color.White;
            this.bStyle1.CadreColor = System.Drawing.Color.Black;
            this.bStyle1.EcritureStyleDefaut = false;
            this.bStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.ForeColor = System.Drawing.Color.Tomato;
            this.bStyle1.IconPackImg = null;
            this.bStyle1.IconSize = 32;
            this.bStyle1.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle1.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle1.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.Color.Red;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // vPanel1
            // 
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.avTreeSorter1);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(545, 37);
            this.vPanel1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // avTreeSorter1
            // 
            this.avTreeSorter1.BackColor = System.Drawing.SystemColors.Control;
            this.avTreeSorter1.Browse = this.browse2;
            this.avTreeSorter1.Column = this.browseColumnHeader1;
            this.avTreeSorter1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.avTreeSorter1.Location = new System.Drawing.Point(3, 3);
            this.avTreeSorter1.Name = "avTreeSorter1";
            this.avTreeSorter1.Size = new System.Drawing.Size(21, 21);
            this.avTreeSorter1.SorterItems.Add(this.sorterItem1);
            this.avTreeSorter1.SorterItems.Add(this.sorterItem2);
            this.avTreeSorter1.SorterItems.Add(this.sorterItem3);
            this.avTreeSorter1.SorterItems.Add(this.sorterItem4);
            this.avTreeSorter1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.avTreeSorter1, "");
            this.avTreeSorter1.ToutesDonnees = "Total des critères";
            // 
            // sorterItem1
            // 
            this.sorterItem1.Field = "n1.libelle";
            this.sorterItem1.Libelle = "N1";
            this.sorterItem1.NoRef = "n1.no_niveau1";
            // 
            // sorterItem2
            // 
            this.sorterItem2.Field = "n2.libelle";
            this.sorterItem2.Libelle = "N2";
            this.sorterItem2.NoRef = "n2.no_niveau2";
            // 
            // sorterItem3
            // 
            this.sorterItem3.Field = "n3.libelle";
            this.sorterItem3.Libelle = "N3";
            this.sorterItem3.NoRef = "n3.no_niveau3";
            // 
            // sorterItem4
            // 
            this.sorterItem4.Field = "n4.libelle";
            this.sorterItem4.Libelle = "N4";
            this.sorterItem4.NoRef = "n4.no_niveau4";
            // 
            // vPanel2
            // 
            this.vPanel2.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel2.Controls.Add(this.browse2);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanel2.Location = new System.Drawing.Point(0, 37);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(545, 96);
            this.vPanel2.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vPanel2, "");
            // 
            // Critere
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoScroll = true;
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vPanel1);
            this.FormHeight = 300;
            this.FormMinimumSize = new System.Drawing.Size(624, 300);
            this.FormSize = new System.Drawing.Size(624, 300);
            this.FormWidth = 624;
            this.Name = "Critere";
            this.NomDeSauveGarde = "";
            this.Size = new System.Drawing.Size(545, 133);
            this.Titre = "Critères";
            this.vToolTip.SetToolTip(this, "");
            this.EventEncrage += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventEncrage);
            this.EventFlottant += new AvForm.FormFlottante.TabForm.EventMoveEncrage(this.Transfert_EventFlottant);
            this.vPanel1.ResumeLayout(false);
            this.vPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        #endregion
    }
}
