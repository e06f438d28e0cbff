/*
 * Shows sales days in an upper list (browse1) and, for the selected day, its debits in a lower
 * list (browse2), with buttons and menu items that open sale entry, debit detail, customer edit
 * and statistics windows. Selecting or rebuilding browse1 rewrites browse2's filter on l.no_entvte
 * and regenerates browse2. After browse2 is built, a background count query fills the
 * items-per-debit and gross-index labels, and browse2_AppelTraitement loads up to six payments per
 * debit into the Rg columns. The vTree checkbox switches browse1 to a tree of three levels, and
 * browse1_ApresConstructionListe rolls level-3 figures up into their parents. The XML-read handler
 * must run before checkbox changes take effect, because it allocates _SauveOrdre and then sets
 * _TestLecture.
 */
using System;
using System.Drawing;
using Listes;
using System.Windows.Forms;
using System.Data;
using RepGestionSQL;
using VegaControl.Templates;
using IOLicence;
using RepCommon;

namespace Ventes
{
	/// <summary>
	/// Description résumée de ListeVentes.
	/// </summary>
	public class ListeVentes : AvForm.VForm
	{
		private VegaControl.VSplitContainer vSplitContainer1;
		private VButtonTemplate vButtonTemplate2;
		private VegaControl.VTabControl vTabControl1;
		private VegaControl.VTabPage tabPage1;
		private VegaControl.VTabControl vTabControl2;
		private VegaControl.VTabPage tabPage3;
		private VegaControl.VButton vBDebit;
		private VButtonTemplate vBModif;
		private VButtonTemplate vBCreer;
		private Browse.Browse browse1;
		private Browse.Browse browse2;
		private Browse.BrowseColumnHeader browseColumnHeader1;
		private Browse.BrowseColumnHeader browseColumnHeader2;
		private Browse.BrowseColumnHeader browseColumnHeader3;
		private Browse.BrowseColumnHeader bCodedebit;
		private Browse.BrowseColumnHeader bTotalCa;
		private Browse.BrowseColumnHeader bQte;
		private Browse.BrowseColumnHeader browseColumnHeader7;
		private Listes.CheckBoxList vTree;
		private Listes.OInfoRecherche oDate;
		private Listes.OInfoRecherche oMag;
		private Listes.OInfoRecherche oCaisse;
		/// <summary>
		/// Positions of the objective, realised and percentage columns in browse1, cached so
		/// DonneeDeLArbre and the tree roll-up can index row data directly.
		/// </summary>
		private readonly int _IndexObjectif;
		private readonly int _IndexRealise;
		private readonly int _PoucentageObjectif;
		private VegaControl.VLabel vLabelNbart;
		private Browse.BrowseColumnHeader bCarte;
		private Browse.BrowseColumnHeader bNom;
		private Browse.BrowseColumnHeader bPrenom;
		/// <summary>
		/// Stays false until browse1_EventApresLectureXml has finished, so vTree_CheckedChanged
		/// ignores changes made while the saved layout is being restored.
		/// </summary>
		private bool _TestLecture = false;
		private VegaControl.VMenuItem _VMClient = null;
		private VegaControl.VMenuItem _VmStat = null;
		/// <summary>
		/// Tree sort direction: 1 sorts dates descending, 0 ascending. It is also used as the date
		/// header's image index.
		/// </summary>
		private int _OrdreArbre = 1;
		private Browse.BrowseColumnHeader cObjectif;
		private Browse.BrowseColumnHeader cRealise;
		private Browse.BrowseColumnHeader cPCent;
		private readonly int _IndexStyleMag;
		private readonly int _IndexStyleJournee;
		private Listes.BStyle bMagasin;
		private Listes.BStyle bJournee;
		private System.Windows.Forms.ImageList imageList;
		private readonly int _IndexStyleErr;
		private readonly int _IndexStyleOK;
		private readonly int _IndexDStyleErr;
		private readonly int _IndexDStyleOK;
		private readonly int _IndexDEnAttente;
		private Listes.BStyle bErr;
		private Listes.BStyle bOk;
		private VegaControl.VButton vStat;
		private VegaControl.VButton vDetailDebit;
		private VegaControl.VMenuItem _Modification = null;
		private VegaControl.VMenuItem _Separateur = null;
		private Browse.BrowseColumnHeader bRemise;
		private Browse.BrowseColumnHeader bNote;
		private Browse.BrowseColumnHeader bRg1;
		private Browse.BrowseColumnHeader bRg2;
		private Browse.BrowseColumnHeader bRg3;
		private Browse.BrowseColumnHeader bRg4;
		private Browse.BrowseColumnHeader bRg5;
		private Browse.BrowseColumnHeader bRg6;
		/// <summary>
		/// Maps payment slot i (0 to 5) to the column index of bRg1 to bRg6 in browse2.
		/// </summary>
		private int[] _IndexReg = new int[6];
		private Browse.BrowseColumnHeader cPassage;
		private VegaControl.VLabel vLabel1;
		/// <summary>
		/// Sale-day reference used by the payment query. It is set before each browse2 generation,
		/// and "0" when browse1 has no valid selection.
		/// </summary>
		private string _ChampNo = "0";
		private Listes.BStyle bClose;
		private Browse.BrowseColumnHeader browseColumnHeader4;
		private readonly int _IndexStyleCloture;
		private readonly int _IndexStyleFin;
		private readonly int _IndexStyleFinErr;
		private Listes.BStyle bFin;
		private Listes.BStyle bFinErr;

		private System.ComponentModel.IContainer components;

		public ListeVentes()
		{
			InitializeComponent();
			Browse.AutoFormat.ForceFormat(browseColumnHeader2, Browse.FormatHeaderType.Magasin, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(bCodedebit, Browse.FormatHeaderType.Utile, new string[] { "l" });
			bCodedebit.procStyle = _TransformeNdebit;
			// Embeds the tree checkbox in the date header. The negative margin keeps the header
			// text out of the checkbox area, and the direct call places the checkbox before any
			// resize event fires.
			browseColumnHeader1.AddControl(vTree);
			browseColumnHeader1.MargeColumn = new Rectangle(0, 0, -vTree.Width, 0);
			Control_SizeChanged(browseColumnHeader1, EventArgs.Empty);
			browseColumnHeader1.Control.SizeChanged += new EventHandler(Control_SizeChanged);

			// Per-row hooks: browse1 rows get state icons and tree styles, and browse2 rows get
			// update-status icons.
			browse1.procGT = DonneeDeLArbre;
			browse2.procGT = _DetailIcone;

			browse2.StyleCase.Add(bOk);
			browse2.StyleCase.Add(bErr);
			// Third browse2 style, using image 2 ("EnAttente"), for debits whose flag has bit 0
			// set.
			Listes.BStyle bStyle = new BStyle();
			bStyle.ImageIndex = 2;
			browse2.StyleCase.Add(bStyle);

			// The order of these additions sets the image indexes: 0 OK, 1 error, 2 waiting, 3
			// closed, 4 end of day, 5 day error. These match the ImageIndex values of bOk, bErr,
			// bClose, bFin and bFinErr.
			imageList.Images.Add(LoadResources.LoadPack.Images("MiseJourOK"));
			imageList.Images.Add(LoadResources.LoadPack.Images("MiseJourErr"));
			imageList.Images.Add(LoadResources.LoadPack.Images("EnAttente"));
			imageList.Images.Add(LoadResources.LoadPack.Images("MiseJourCloture"));
			imageList.Images.Add(LoadResources.LoadPack.Images("FinDeJournee"));
			imageList.Images.Add(LoadResources.LoadPack.Images("ErreurJournee"));

			bCodedebit.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<MiseJourOK> Débit mise à jour sans erreur\n?IMG<MiseJourErr> Débit avec au moins une erreur de mise à jour\n?IMG<EnAttente> Débit en attente");
			browseColumnHeader1.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<MiseJourOK> Journée sans erreur de mise à jour de stock\n?IMG<MiseJourErr> Journée avec des erreurs de mise à jour de stock");
			browseColumnHeader4.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<MiseJourCloture> Journée sans erreur de mise à jour de stock et clôturée\n?IMG<FinDeJournee> Journée validée par une fin de journée\n?IMG<ErreurJournee> Erreur sur la journée contactez la Hot line!!!");

			_IndexObjectif = cObjectif.Index;
			_IndexRealise = cRealise.Index;
			_PoucentageObjectif = cPCent.Index;

			// Style positions are looked up once so that the row hooks can assign Apparence by
			// index.
			_IndexStyleMag = browse1.StyleCase.IndexOf(bMagasin);
			_IndexStyleJournee = browse1.StyleCase.IndexOf(bJournee);

			_IndexStyleOK = browse1.StyleCase.IndexOf(bOk);
			_IndexStyleErr = browse1.StyleCase.IndexOf(bErr);
			_IndexStyleCloture = browse1.StyleCase.IndexOf(bClose);
			_IndexStyleFin = browse1.StyleCase.IndexOf(bFin);
			_IndexStyleFinErr = browse1.StyleCase.IndexOf(bFinErr);
			_IndexDStyleOK = browse2.StyleCase.IndexOf(bOk);
			_IndexDStyleErr = browse2.StyleCase.IndexOf(bErr);
			_IndexDEnAttente = browse2.StyleCase.IndexOf(bStyle);

			// The customer menu item is enabled or disabled each time the context menu opens, in
			// ContextMenu_Popup.
			_VMClient = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Modification du client"));
			_VMClient.Click += new System.EventHandler(this._VMClient_Click);
			((VegaControl.VContextMenu)browse2.ContextMenu).MenuItems.Add(_VMClient);
			browse2.ContextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup);

			browse2.SqlAddColSelect = string.Format(browse2.SqlAddColSelect, 0x7F80000, 0x100000);

			// Fills the SQL templates loaded from resources with the same six arguments, in the
			// same order, as the payment query in browse2_AppelTraitement.
			bRemise.ChampSQL = string.Format(bRemise.ChampSQL, 0x7F80000, 0x1000, 0x580000, StringSQL.FormatSQLDate(Parametre.CurrentUser.Params.Comportement.DateDActivation), Parametre.CurrentUser.Params.Comportement.RbRemise);
			bTotalCa.ChampSQL = string.Format(bTotalCa.ChampSQL, 0x7F80000, 0x1000, 0x580000, StringSQL.FormatSQLDate(Parametre.CurrentUser.Params.Comportement.DateDActivation), Parametre.CurrentUser.Params.Comportement.RbRemise);

			_Modification = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Détail du débit"));
			_Separateur = new VegaControl.VMenuItem("-");
			this._Modification.Click += new System.EventHandler(this._Modification_Click);
			browse2.MBrowse.Popup += new System.EventHandler(this.MBrowse_Popup);
			browse2.MBrowse.MenuItems.AddRange(new VegaControl.VMenuItem[] {
																				this._Modification,
																				this._Separateur});

			_VmStat = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Statistiques et utilitaires"));
			((VegaControl.VContextMenu)browse1.ContextMenu).MenuItems.Add(_VmStat);
			_VmStat.Click += new System.EventHandler(this._VmStat_Click);
			browse1.MBrowse.Popup += new System.EventHandler(this.MBrowse_Popup2);

			// Each of the six payment columns is formatted by TransformReg, and _IndexReg records
			// where each slot lives.
			bRg1.procStyle = TransformReg;
			bRg2.procStyle = TransformReg;
			bRg3.procStyle = TransformReg;
			bRg4.procStyle = TransformReg;
			bRg5.procStyle = TransformReg;
			bRg6.procStyle = TransformReg;
			_IndexReg[0] = bRg1.Index;
			_IndexReg[1] = bRg2.Index;
			_IndexReg[2] = bRg3.Index;
			_IndexReg[3] = bRg4.Index;
			_IndexReg[4] = bRg5.Index;
			_IndexReg[5] = bRg6.Index;
			// Only four payment columns are shown. browse2_ApresRestaureColonnes hides slots 5 and
			// 6 again after a column restore.
			bRg5.Cacher(); bRg6.Cacher();

			Browse.AutoFormat.ForceFormat(bTotalCa, Browse.FormatHeaderType.MontantMagasin, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(bRemise, Browse.FormatHeaderType.MontantMagasin, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(cObjectif, Browse.FormatHeaderType.MontantMagasin, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(cRealise, Browse.FormatHeaderType.MontantMagasin, new string[] { "mag" });

			// Adds a third SQL value to each payment column. TransformReg reads it as Reader[2],
			// and browse2_AppelTraitement keeps it when it overwrites the cell.
			bRg1.ChampSQL += ", mag.t_symbole";
			bRg2.ChampSQL += ", mag.t_symbole";
			bRg3.ChampSQL += ", mag.t_symbole";
			bRg4.ChampSQL += ", mag.t_symbole";
			bRg5.ChampSQL += ", mag.t_symbole";
			bRg6.ChampSQL += ", mag.t_symbole";
		}

		private void MBrowse_Popup2(object sender, EventArgs e)
		{
			// Sets the statistics item's position in browse1's menu each time the menu opens.
			_VmStat.Index = 2;
		}

		private void _VmStat_Click(object sender, EventArgs e)
		{
			// Runs the same code as the statistics button, but only when a browse1 row is
			// selected.
			if(browse1.SelectValide())
				vStat.PerformClick();
		}

		private void MBrowse_Popup(object sender, EventArgs e)
		{
			// Puts "Détail du débit" and its separator at the top of browse2's menu, enabled only
			// when the detail button is enabled.
			_Modification.Index = 0;
			_Separateur.Index = 1;
			_Modification.Enabled = vDetailDebit.Enabled;
		}

		private void _Modification_Click(object sender, System.EventArgs e)
		{
			vDetailDebit.PerformClick();
		}


		private string _TransformeNdebit(TemplateObjet.ParamsControl.IParamsValues UserParam, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
		{
			if (browse2.PrintTotal)
			{
				return Convert.ToString(Reader[0]);
			}
			else
			{
                return ProcedureFormatage.PCode(Parametre.CurrentUser.Params, IDonneeTransform, Reader);
			}
		}

		private void ContextMenu_Popup(object sender, System.EventArgs e)
		{
			this._VMClient.Index=1;
			if (browse2.SelectValide())
			{
				// Custom data 3 is COALESCE(m.no_membre, 0), so "0" means the debit has no
				// customer and the item stays disabled.
				string ID = browse2.GetCustomData(3).ToString();
				if (ID!="0")
				{
					_VMClient.Enabled=true;
				}
				else
				{
					_VMClient.Enabled=false;
				}
			}
			else
			{
				_VMClient.Enabled=false;
			}
		}
		
		private void _VMClient_Click(object sender, System.EventArgs e)
		{
			if (browse2.SelectValide())
			{
				string ID = browse2.GetCustomData(3).ToString();
				if (ID!="0")
				{
					// Opens the customer form as an owned window and loads the member by its id.
					// browse2 is refreshed only if the form reports a validated record.
					IBrowseRecordFormTemplate Fiche = new Clients.ClientsModif();
					AvForm.VForm FicheWindow = Fiche.CreateRecordWindow(this);
					FicheWindow.Owner = this;
					FicheWindow.ApresParentReactive += new EventHandler(this.Window_ApresParentReactive_Membre);
					Fiche.LoadData(ID,false);
				}
			}
		}

		private void Window_ApresParentReactive_Membre(object sender, EventArgs e)
		{
			IBrowseRecordFormTemplate Form = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
			if (Form.GetIfRecordValidated())
			{
				browse2.ActiveFocus = true;
				browse2.GeneListe();
			}
		}

		private void Control_SizeChanged(object sender, EventArgs e)
		{
			// Right-aligns the checkbox 4 pixels from the header edge and centres it vertically.
			// With a header width of 107 and a checkbox width of 15, x is 88.
			vTree.SetBounds(browseColumnHeader1.Width - vTree.Width - 4, (browseColumnHeader1.Control.Height - vTree.Height) / 2, vTree.Width, vTree.Height);
		}

		private void vTree_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ignores changes made during the initial XML restore, when _SauveOrdre may not be
			// allocated yet.
			if (!_TestLecture) return;
			
			EnArbre();
			// In tree mode the old flat rows are cleared before browse1 is regenerated.
			if (vTree.Checked)
				browse1.Items.Clear();
			browse1.ActiveFocus = true;
			browse1.GeneListe();
		}

		private void OrdreArbre()
		{
			// Mode 1 orders dates newest first, and mode 0 oldest first. Both then order by store
			// code and till.
			if (_OrdreArbre == 1)
			{
				browse1.SqlAddOrder = "e.Date_Vte DESC,mag.code_magasin,e.caisse";
				oDate.OrdreCroissant = false;
			}
			else
			{
				browse1.SqlAddOrder = "e.Date_Vte,mag.code_magasin,e.caisse";
				oDate.OrdreCroissant = true;
			}
			// The date header icon reflects the current sort direction.
			browseColumnHeader1.ImageIndex = _OrdreArbre;
		}
		
		private void EnArbre()
		{
			// Tree mode: the date column fetches the date, the store fields, the till and
			// e.no_entvte, and browse1_TreeFormat splits these into three levels.
			if (vTree.Checked)
			{
				browseColumnHeader1.ChampSQL = string.Format("e.Date_Vte, {0}, {1}, e.no_entvte", browseColumnHeader2.ChampSQL, browseColumnHeader7.ChampSQL);
				browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Utile;
				browse1.TreeColumn = browseColumnHeader1;
				browseColumnHeader1.Text = LoadResources.LoadPack.Translate("Journées de vente");
				browse1.TreeFormat = browse1_TreeFormat;
				// Saves each column's sort icon, then removes it and disables header sorting,
				// because the tree order comes only from SqlAddOrder.
				foreach(Browse.BrowseColumnHeader colonne in browse1.Columns)
				{
					colonne.AutoTrie = false;
					_SauveOrdre[colonne.Index] = colonne.ImageIndex;
					colonne.ImageIndex = -1;
				}
				OrdreArbre();
				oMag.ColumnCasing = browseColumnHeader2.FormatChamp;
				// Store and till are shown as tree levels, so their flat columns are hidden.
				browseColumnHeader2.Cacher(); browseColumnHeader7.Cacher();
				browse1.SelectReference = browse1.ChampDeReference;
				browse1.ChampRecherche = "";
			}
			else
			{
				// Flat mode restores the plain date column, the visible store and till columns,
				// and the saved sort icons.
				browseColumnHeader1.ChampSQL = "e.Date_Vte";
				browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Date;
				browse1.SqlAddOrder = "";
				browse1.TreeColumn = null;
				browseColumnHeader1.Text = LoadResources.LoadPack.Translate("Dates de vente");
				browse1.TreeFormat = null;
				browseColumnHeader2.Montrer(); browseColumnHeader7.Montrer();
				foreach(Browse.BrowseColumnHeader colonne in browse1.Columns)
				{
					colonne.AutoTrie = true;
					colonne.ImageIndex = _SauveOrdre[colonne.Index];
				}
			}
		}
				
		/// <summary>
		/// Builds the three tree labels from the row fields. Champ[0] is the date, Champ[1..4] are
		/// passed to NomMagasin for the store name, Champ[5] is the till, and Champ[6] is
		/// e.no_entvte.
		/// </summary>
		private object[] browse1_TreeFormat(object sender, object[] Champ, out object[] Reftree, out object[] Quarantaine)
		{
			string[]	RObjet = new string[3];
			string[]	RRef = new string[3];

			// All three levels share the same reference, e.no_entvte.
			RRef[0] = Champ[6].ToString(); RRef[1] = Champ[6].ToString(); RRef[2] = Champ[6].ToString();

			Quarantaine = new string[3];
			Quarantaine[0] = "0"; Quarantaine[1] = "0"; Quarantaine[2] = "0";

			RObjet[0] = Listes.BListView.ReturnDate(Champ[0]);
			RObjet[1] = ProcedureFormatage.NomMagasin(Parametre.CurrentUser.Params,null,new string[]{Champ[1].ToString(), Champ[2].ToString(), Champ[3].ToString(), Champ[4].ToString()});
			RObjet[2] = Listes.BListView.ReturnEntier0(Champ[5]);

			Reftree = RRef;

			return RObjet;
		}

		private void browse1_HeaderClickColumn(object sender, int Index)
		{
			// Only the date header, and only in tree mode, toggles the sort. The expression (x +
			// 1) & 1 maps 1 to 0 and 0 to 1.
			if (Index == browseColumnHeader1.PosIndex && vTree.Checked)
			{
				_OrdreArbre = (_OrdreArbre + 1) & 1;
				OrdreArbre();
				browse1.SelectReference = browse1.ChampDeReference;
				browse1.ActiveFocus = true;
				browse1.GeneListe();
			}
		}

		private void ListeVentes_AvantSauvegardXml(object sender, System.EventArgs e)
		{
			// Before the layout is saved, hidden columns and sort icons are restored so that the
			// flat layout is what gets stored.
			if (vTree.Checked)
			{
				browseColumnHeader2.Montrer(); browseColumnHeader7.Montrer();
				foreach(Browse.BrowseColumnHeader colonne in browse1.Columns)
				{
					colonne.AutoTrie = true;
					colonne.ImageIndex = _SauveOrdre[colonne.Index];
				}
			}

			// Persists the tree flag and sort direction. browse1_EventApresLectureXml reads both
			// back on the next load.
			Parametre.CurrentUser.ConfortParams.SetParam("Entête de ventes", "En Arbre", vTree.Checked);
			Parametre.CurrentUser.ConfortParams.SetParam("Entête de ventes", "Ordre de Arbre", _OrdreArbre);
		}

		/// <summary>
		/// Sort-icon image index of each browse1 column, saved when tree mode disables sorting.
		/// </summary>
		private int[] _SauveOrdre;
		private void browse1_EventApresLectureXml(object sender, System.EventArgs e)
		{
			// Allocates the array at the current column count and records each column's icon.
			// EnArbre depends on this array, so it must happen first.
			_SauveOrdre = new int[browse1.Columns.Count];
			foreach(Browse.BrowseColumnHeader colonne in browse1.Columns)
			{
				colonne.ImageIndex = _SauveOrdre[colonne.Index] = colonne.ImageIndex;
			}

			// The sort direction is restored only when the column list is saved. The tree flag is
			// always restored.
			if (browse1.SauveColList)
				_OrdreArbre = (int)Parametre.CurrentUser.ConfortParams.GetParam("Entête de ventes", "Ordre de Arbre", 0);

			vTree.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam("Entête de ventes", "En Arbre", false);
			EnArbre();
			if (vTree.Checked)
				browse1.Items.Clear();
			browse1.ActiveFocus = true;
			browse1.GeneListe();
			// From here on, checkbox changes regenerate the list.
			_TestLecture = true;
		}

		private void browse1_ApresDefautColonne(object sender, System.EventArgs e)
		{
			// Reapplies the tree settings after the columns are reset to defaults.
			if (vTree.Checked)
				EnArbre();
		}

		private void vBDebit_Click(object sender, System.EventArgs e)
		{
			try
			{
                if (browse1.SelectValide())
				{
					OVentes Vente = new OVentes();
					bool Cloture, FinDeJournee;

					// In flat mode, custom data indexes follow SqlAddColSelect: 2 date, 3 store
					// number, 4 till, 5 store code, 6 closed, 7 end of day.
					if (!vTree.Checked)
					{
						Cloture = Convert.ToBoolean(browse1.GetCustomData(6));
						FinDeJournee = Convert.ToBoolean(browse1.GetCustomData(7));
						if (VerificationCloture(Cloture, FinDeJournee, this))
							return;

						Vente.Run(Convert.ToString(browse1.ChampDeReference), this, (DateTime)browse1.GetCustomData(2), Convert.ToInt32(browse1.GetCustomData(5)), Convert.ToString(browse1.GetCustomData(3)), Convert.ToInt32(browse1.GetCustomData(4)), browse1);
					}
					else
					{
						// In tree mode, the search scans down from the selected row to the first
						// level-3 row, which carries the day's custom data. Selecting row 5 when
						// the first level-3 row is row 7 uses row 7. If no level-3 row is found,
						// nothing opens.
						BListViewItem Item = browse1.Items[browse1.Selected];
						int i = browse1.Selected;
						while (Item.NiveauAbs != 3)
						{
							++i;
							if (i >= browse1.Items.Count)
								break;
							Item = browse1.Items[i];
						}
						if (Item.NiveauAbs == 3)
						{
							Cloture = Convert.ToBoolean(browse1.GetCustomData(Item, 6));
							FinDeJournee = Convert.ToBoolean(browse1.GetCustomData(Item, 7));
							if (VerificationCloture(Cloture, FinDeJournee, this))
								return;

							Vente.Run(Convert.ToString(browse1.GetChampDeReference(Item)), this, (DateTime)browse1.GetCustomData(Item, 2), Convert.ToInt32(browse1.GetCustomData(Item, 5)), Convert.ToString(browse1.GetCustomData(Item, 3)), Convert.ToInt32(browse1.GetCustomData(Item, 4)), browse1);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure while opening the sale is logged, and the form stays open.
				logger.ULog.AppLog.Error(ex);
			}
		}

		private void vButtonTemplate2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void browse2_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			if (browse2.Items.Count == 0)
				vDetailDebit.Enabled = false;
			else
				vDetailDebit.Enabled = true;
			
			// Labels and the first total cell are cleared before the asynchronous count replaces
			// them.
			vLabelNbart.Text = "";
            vLabel1.Text = "";
			browse2.donneeTotal.data[0].donnee = new object[] { 0 };
			if (browse1.SelectValide())
			{
				// Counts distinct sale lines of the selected day, excluding lines with flag bit 0
				// or 1 set, quarantined details and typevente 1.
				var selectSql = new System.Text.StringBuilder();
				selectSql.Append("SELECT ");
				selectSql.Append("COUNT(distinct l.no_ligvte) ");
				selectSql.Append("FROM detvte AS d ");
				selectSql.Append("LEFT JOIN ligvte AS l ON(d.no_ligvte = l.no_ligvte) ");
				selectSql.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
				selectSql.AppendFormat("WHERE l.no_entvte IN({0}) ", browse1.ChampDeReference);
				selectSql.Append("AND l.flag & 3 = 0 AND d.quarantaine = 0 ");
				selectSql.AppendFormat("AND l.typevente <> {0}", 1);
				// Runs the query in the background. TraitmentProc executes it, and
				// TraitmentComplete updates the labels.
				var lookupTraitment = new DesignProgress.Traitment();
				lookupTraitment.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(rechecheNbDebit_TraitmentProc);
				lookupTraitment.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(rechecheNbDebit_TraitmentComplete);
				lookupTraitment.BeginExecute(this, selectSql.ToString());
			}
		}

		private void rechecheNbDebit_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			// On error, or when no row was returned, the labels keep the values cleared in
			// browse2_ApresConstructionListe.
			if (Error == null && Source.ContextReturnData != null)
			{
				int nb = (int)Source.ContextReturnData;
				// The count becomes the total of the first column.
				browse2.donneeTotal.data[0].donnee = new object[] { nb };
				if (nb != 0)
				{
					// Divides the quantity total (column 2) by the count. For example, 45 articles
					// over 10 debits shows 4.50.
					vLabelNbart.Text = LoadResources.LoadPack.StringFormat("Nombre d'articles par débit : {0:n2}", (double)(System.Convert.ToDouble(browse2.donneeTotal.data[2].donnee) / nb));
				}
				else
                {
					vLabelNbart.Text = "";
                }
                // Reads the passage count of the selected browse1 row. For example, 30 debits over
                // 120 passages shows 25 %. A zero count leaves the label empty.
                long AchatStock = (long) browse1.Items[browse1.Selected].data[cPassage.Index].Int64;
				if (AchatStock != 0)
				{
 					vLabel1.Text = LoadResources.LoadPack.StringFormat("Indice brut : {0:p}", (decimal)nb / AchatStock);
				}
				else
				{
					vLabel1.Text = "";
				}

				browse2.Invalidate();
			}
		}

		private void rechecheNbDebit_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
		{
			// The SQL text given to BeginExecute is read back as the first context item, and the
			// reader's result is passed up to the Traitment.
			var nb = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, (string)((object[])Source.ContextDatas)[0]);
			nb.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readnbdebit_DatasTraitment);
			nb.Execute(Source);
			Source.ContextReturnData = nb.ContextReturnData;
		}

		private void readnbdebit_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
		{
			// Only the first row is read. With no row, the result is null.
			if (SqlDataResult.DataReader.Read())
			{
				Reader.ContextReturnData = SqlDataResult.DataReader.GetInt32(0);
			}
			else
				Reader.ContextReturnData = null;
		}

		private void DonneeDeLArbre(IDataReader Reader, int l, Browse.BrowseColumnHeader[] TmpTableColAdd,Listes.BListViewItemCollection items, Listes.BListViewItem Item)
		{
			// Runs after each row is added, so the last item is the row just read.
			BListViewItem item = items[items.Count - 1];
			int detail = Reader.GetInt32(Reader.GetOrdinal("n_detail"));
			int maj = Reader.GetInt32(Reader.GetOrdinal("n_maj"));
			bool cloture = Reader.GetBoolean(Reader.GetOrdinal("cloture"));
			bool findejournee = Reader.GetBoolean(Reader.GetOrdinal("findejournee"));
            string controle = Reader.GetString(Reader.GetOrdinal("controle"));
            // State icon priority: a non-empty controle without end of day shows the day error,
            // otherwise closed, otherwise end of day, otherwise unchanged. controle "x" with both
            // flags set shows the closed icon.
            if (controle != "" && !findejournee)
				item.data[0].Apparence = _IndexStyleFinErr;
			else if (cloture) 
				item.data[0].Apparence = _IndexStyleCloture;
			else if (findejournee)
				item.data[0].Apparence = _IndexStyleFin;
			// The date cell shows OK when all details were updated (n_detail equals n_maj), and
			// error otherwise.
			if (detail == maj) 
			{
				item.data[1].Apparence = _IndexStyleOK;
			} else 
			{
				item.data[1].Apparence = _IndexStyleErr;
			}
			if (vTree.Checked)
			{
				// In tree mode, the row's parent and grandparent get the highlight styles on their
				// figure cells.
				if (item.Node != null)
				{
					BListViewItem Mag = item.Node;
					Mag.data[_IndexRealise].Apparence = _IndexStyleMag;
					Mag.data[_IndexObjectif].Apparence = _IndexStyleMag;
					Mag.data[_PoucentageObjectif].Apparence = _IndexStyleMag;
					if (Mag.Node != null)
					{
						BListViewItem Jour = Mag.Node;
						Jour.data[_IndexRealise].Apparence = _IndexStyleJournee;
						Jour.data[_IndexObjectif].Apparence = _IndexStyleJournee;
						Jour.data[_PoucentageObjectif].Apparence = _IndexStyleJournee;
					}
				}
			}
		}

		public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
		{
			// Skipped in design mode. Otherwise the level styles follow the user's theme colours
			// and line font.
			if (Parametre.Params.DesignMode) return;
			
			base.UpdateIU(UserConfort);

			bMagasin.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant1;
			bJournee.ForeColor = Parametre.CurrentUser.Params.Theme.ParamsCouleurImportant2;
			bMagasin.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;
			bJournee.Font = Parametre.CurrentUser.Params.Theme.ParamsFontLigne;
		}

		private void ListeVentes_Shown(object sender, System.EventArgs e)
		{
			// Without the GestionStock right the realised column is hidden, and without CASurMarge
			// the gross-index label is hidden.
			if(!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.GestionStock))
			{
				cRealise.NonVisible = true;
			}
			
			if(!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.CASurMarge))
			{
				vLabel1.Visible = false;
			}
		}

		private void _DetailIcone(IDataReader Reader, int l, Browse.BrowseColumnHeader[] TmpTableColAdd, Listes.BListViewItemCollection items, Listes.BListViewItem Item)
		{
			BListViewItem item = items[items.Count - 1];
			int detail = Reader.GetInt32(Reader.GetOrdinal("n_detail"));
			int maj = Reader.GetInt32(Reader.GetOrdinal("n_maj"));
			int flag = Reader.GetInt32(Reader.GetOrdinal("flag"));
			// Flag bit 0 takes precedence, so a flag of 3 shows the waiting icon whatever the
			// counts are. Otherwise equal detail and update counts show OK.
			if ((flag & 1) == 1)
			{
				item.data[0].Apparence = _IndexDEnAttente;
			}
			else if (detail == maj)
			{
				item.data[0].Apparence = _IndexDStyleOK;
			}
			else
			{
				item.data[0].Apparence = _IndexDStyleErr;
			}
		}

		private void browse1_EventCreationModification(object sender, Listes.BrowseEventDataArgs e)
		{
			// Before an edit opens, the day is checked with VerificationCloture and the edit is
			// cancelled when that returns true. In tree mode the first level-3 row at or below the
			// selection is used, and if none is found the edit proceeds.
			e.BrowseContext = browse1;

			bool Cloture, FinDeJournee;

			if (!vTree.Checked)
			{
				Cloture = Convert.ToBoolean(browse1.GetCustomData(6));
				FinDeJournee = Convert.ToBoolean(browse1.GetCustomData(7));
				if (VerificationCloture(Cloture, FinDeJournee, this))
				{
					e.Cancel = true; 
					return;
				}
			}
			else
			{
				BListViewItem Item = browse1.Items[browse1.Selected];
				int i = browse1.Selected;
				while (Item.NiveauAbs != 3)
				{
					++i;
					if (i >= browse1.Items.Count)
						break;
					Item = browse1.Items[i];
				}
				if (Item.NiveauAbs == 3)
				{
					Cloture = Convert.ToBoolean(browse1.GetCustomData(Item, 6));
					FinDeJournee = Convert.ToBoolean(browse1.GetCustomData(Item, 7));
					if (VerificationCloture(Cloture, FinDeJournee, this))
					{
						e.Cancel = true; 
						return;
					}
				}
			}
		}

		private void vStat_Click(object sender, System.EventArgs e)
		{
			// The window is created even without a selection, but it is shown only when a row is
			// selected and no exception occurs. Its closing refreshes browse1.
			Statistiques.Utilitaires ConsultationStats = new Statistiques.Utilitaires();
			ConsultationStats.ApresParentReactive += new EventHandler(u_ApresParentReactive);

			if (browse1.SelectValide())
			{
				try
				{
					if (!vTree.Checked)
					{
					    ConsultationStats.DataContextChange((DateTime)browse1.GetCustomData(2), browse1.GetCustomData(3).ToString(), Convert.ToInt32(browse1.GetCustomData(4)));
					}
					else
					{
						BListViewItem Item = browse1.Items[browse1.Selected];
						int i = browse1.Selected;
						while(Item.NiveauAbs != 3)
						{
							++i;
							if(i >= browse1.Items.Count)
								break;
							Item = browse1.Items[i];
						}
						if (Item.NiveauAbs == 3)
						{
                            ConsultationStats.DataContextChange((DateTime)browse1.GetCustomData(Item, 2), browse1.GetCustomData(Item, 3).ToString(), Convert.ToInt32(browse1.GetCustomData(Item, 4)));
						}
					}

					ConsultationStats.ShowOwned(this);
				} 
				catch
				{
				}
			}
		}

		private void u_ApresParentReactive(object sender, EventArgs e)
		{
			browse1.ActiveFocus = true;
			browse1.GeneListe();
		}

		private void browse1_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			// The debits button needs a non-empty list and a valid selection.
			if (browse1.Items.Count == 0 || !browse1.SelectValide())
			{
				vBDebit.Enabled = false;
			}
			else
			{
				vBDebit.Enabled = true;
			}

			if (browse1.SelectValide())
			{
				// Quotes are doubled in the reference, and "0" is used when nothing is selected.
				// Each browse1 rebuild regenerates browse2.
				browse2.SqlAddWhere = string.Format("l.no_entvte = '{0}'", Convert.ToString(browse1.ChampDeReference).Replace("'", "''"));
			}
			else
			{
				browse2.SqlAddWhere = string.Format("l.no_entvte = '{0}'", 0);
			}
			browse2.GeneListe();

			// Walks the tree bottom-up. Level-3 rows accumulate, a level-2 row receives its
			// children's totals, and a level-1 row receives the totals of its level-2 rows.
			if (vTree.Checked && browse1.Items.ListTree != null )
			{
				bool MemeVendeur = true;
				string lastVendeur = "";
				decimal CAPrev = 0;
				decimal CAReel = 0;
				int passage = 0;
				int NbJourMag = 0;

				bool Meme = true;
				string lastCa = "";
				decimal CAPrev_jour = 0;
				decimal CAReel_jour = 0;
				int AchatStock = 0;
				int	NbJour = 0;
				for (int i = browse1.Items.ListTree.Count - 1; i >= 0; i--)
				{
					switch (browse1.Items.ListTree[i].NiveauAbs)
					{
                        case 3:
							// The two figure cells hold [amount, tag]. The tags must all match for
							// a roll-up to be written.
							if (lastCa != "" && lastCa != (string)((object[])browse1.Items.ListTree[i].data[_IndexObjectif].Donnees)[1])
								Meme = false;

							lastCa = (string)((object[])browse1.Items.ListTree[i].data[_IndexObjectif].Donnees)[1];
							// The objective and passage count are assigned, not summed, so the
							// last level-3 row visited (the top one in display order) supplies
							// them. Realised amounts are added.
							CAPrev_jour = Convert.ToDecimal(((object[])browse1.Items.ListTree[i].data[_IndexObjectif].Donnees)[0]);
							CAReel_jour += Convert.ToDecimal(((object[])browse1.Items.ListTree[i].data[_IndexRealise].Donnees)[0]);
                            AchatStock = System.Convert.ToInt32(browse1.Items.ListTree[i].data[cPassage.Index].Donnee);
							++NbJour;
							break;
						case 2:
							CAPrev += CAPrev_jour;
							CAReel += CAReel_jour;
							passage += AchatStock;
							NbJourMag += NbJour;
							if (lastVendeur != "" &&  lastVendeur != lastCa)
								MemeVendeur = false;

							lastVendeur = lastCa;

							// A parent is written only when it has more than one child with the
							// same tag. For example, children with realised 100 and 150 and
							// objective 300 give 300, 250 and 250 / 300 ≈ 0.833. A zero objective
							// gives 0 %.
							if (Meme && NbJour > 1)
							{
								browse1.Items.ListTree[i].data[_IndexObjectif].donnee = new object[] { CAPrev_jour, lastCa };
								browse1.Items.ListTree[i].data[_IndexRealise].donnee = new object[] { CAReel_jour, lastCa };
                                browse1.Items.ListTree[i].data[cPassage.Index].Donnee = AchatStock;
								if (CAPrev_jour != 0)
									browse1.Items.ListTree[i].data[_PoucentageObjectif].Donnee = CAReel_jour / CAPrev_jour;
								else
									browse1.Items.ListTree[i].data[_PoucentageObjectif].Donnee = 0;
							}

							// The level-3 accumulators are reset before the next level-2 group.
							Meme = true;
							lastCa = "";
							CAPrev_jour = 0; CAReel_jour = 0; AchatStock = 0; NbJour = 0;

							break;
						case 1:
							// Level 1 uses the same rule over its level-2 groups. It needs a
							// common tag and more than one level-3 row in total.
							if (MemeVendeur && NbJourMag > 1)
							{
								browse1.Items.ListTree[i].data[_IndexObjectif].donnee = new object[] { CAPrev, lastVendeur };
								browse1.Items.ListTree[i].data[_IndexRealise].donnee = new object[] { CAReel, lastVendeur };
								browse1.Items.ListTree[i].data[cPassage.Index].Donnee = passage;
								if (CAPrev != 0)
									browse1.Items.ListTree[i].data[_PoucentageObjectif].Donnee = CAReel / CAPrev;
								else
									browse1.Items.ListTree[i].data[_PoucentageObjectif].Donnee = 0;
							}

							MemeVendeur = true;
							lastVendeur = "";
							CAPrev = 0; CAReel = 0; passage = 0; NbJourMag = 0;
							break;
					}
				}

			}
		}

		private void browse1_EventApresSuppression(object sender, Listes.EventRecord e)
		{
			if (browse1.Items.Count == 0 || !browse1.SelectValide())
			{
				vBDebit.Enabled = false;
			}
			else
			{
				vBDebit.Enabled = true;
			}
		}

		private void browse1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (browse1.Items.Count == 0 || !browse1.SelectValide())
			{
				vBDebit.Enabled = false;
			}
			else
			{
				vBDebit.Enabled = true;
			}

			if (browse1.SelectValide())
			{
				browse2.SqlAddWhere = string.Format("l.no_entvte = '{0}'", Convert.ToString(browse1.ChampDeReference).Replace("'", "''"));
			}
			else
			{
				browse2.SqlAddWhere = string.Format("l.no_entvte = '{0}'", 0);
			}
			browse2.GeneListe();
		}

		private void vDetailDebit_Click(object sender, System.EventArgs e)
		{
			try
			{
                if (browse2.SelectValide() && browse1.SelectValide())
				{
					OVentes Vente = new OVentes();
					Vente.PluginVente = "Ventes.ModificationVte, Ventes";

					if (vTree.Checked)
					{
						// In tree mode, the day data comes from the end of the selected branch.
						// browse2's reference selects the debit to open in ModificationVte.
						Listes.BListViewItem itemBranche = browse1.Items.ReturnBoutBranche(browse1.Items[browse1.Selected]);
						Vente.Run(Convert.ToString(browse1.ChampDeReference), this, (DateTime) browse1.GetCustomData(itemBranche, 2), Convert.ToInt32(browse1.GetCustomData(itemBranche, 5)), Convert.ToString(browse1.GetCustomData(itemBranche, 3)), Convert.ToInt32(browse1.GetCustomData(itemBranche, 4)), browse1, browse2.ChampDeReference as string);
					}
					else
					{
						Vente.Run(Convert.ToString(browse1.ChampDeReference), this, (DateTime) browse1.GetCustomData(2), Convert.ToInt32(browse1.GetCustomData(5)), Convert.ToString(browse1.GetCustomData(3)), Convert.ToInt32(browse1.GetCustomData(4)), browse1, browse2.ChampDeReference as string);
					}
				}
			}
			catch (Exception ex)
			{
				logger.ULog.AppLog.Error(ex);
			}
		}

		private void browse2_DoubleClick(object sender, System.EventArgs e)
		{
			vDetailDebit.PerformClick();
		}

		private void browse2_AppelTraitement(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats, ref Listes.BListViewItem IndexDeSelection, Listes.BListViewItemCollection Items)
		{
			// Loads the payments of every line of the day in _ChampNo. Within each line they are
			// sorted by descending rg, so Rg 1 receives the largest.
			ISqlConnectionsPool pool = LienSGBDM.SGBDM.ListeConnexions;
			string sql = 
                "SELECT " +
                "mo.rg, " +
                "r.type_reg, " +
                "mo.no_ligvte " +
                "FROM modreg AS mo " +
                "LEFT JOIN reglement AS r ON(mo.no_reglement = r.no_reglement) " +
                "LEFT JOIN ligvte AS l ON(mo.no_ligvte = l.no_ligvte) " +
                "LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) " +
                "WHERE l.no_entvte = '{0}' " +
                "AND (r.flag & {2} != {2} AND NOT(r.flag & {1} = {3} AND e.date_vte >= '{4}' AND {5})) " +
                "AND mo.quarantaine = 0 " +
                "ORDER BY mo.no_ligvte, mo.rg DESC ";

			SQLDirectReader LecturereglementVte = new SQLDirectReader(pool, string.Format(sql, (_ChampNo ?? "").Replace("'", "''"), 0x7F80000, 0x1000, 0x580000, StringSQL.FormatSQLDate(Parametre.CurrentUser.Params.Comportement.DateDActivation), Parametre.CurrentUser.Params.Comportement.RbRemise));
			LecturereglementVte.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
			LecturereglementVte.Execute(Source);
			System.Collections.Generic.Dictionary<string, _Ligne> dico = (System.Collections.Generic.Dictionary<string, _Ligne>) LecturereglementVte.ContextReturnData;

			foreach (BListViewItem item in Items)
			{
				// The line key is stored just past the last visible column and is matched against
				// mo.no_ligvte.
				string nolig = Convert.ToString(item.data[browse2.Columns.Count].donnee);
				if (dico.ContainsKey(nolig))
				{
					// At most six payments are placed. With 3 payments, slots 4 to 6 keep their
					// SQL defaults ('' and '0'), which TransformReg shows as empty. Donnees[2] is
					// kept from the existing cell.
					for (int i = 0; i < dico[nolig].Regs.Count && i < 6; i++)
					{
						item.data[_IndexReg[i]].donnee = new object[] { dico[nolig].Regs[i].Type, dico[nolig].Regs[i].Rg, ((object[])item.data[_IndexReg[i]].Donnees)[2] };
					}
				}
			}
		}

		/// <summary>
		/// All payments of one sale line, in query order.
		/// </summary>
		private class _Ligne
		{
			public string No_LigVte = "";
			public System.Collections.Generic.List<_Reg> Regs = new System.Collections.Generic.List<_Reg>();
		}

		/// <summary>
		/// One payment: its rg value and its type.
		/// </summary>
		private class _Reg
		{
			public decimal Rg;
			public string Type = "";
		}

		private void reader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
		{
			System.Collections.Generic.Dictionary<string, _Ligne> dic = new System.Collections.Generic.Dictionary<string, _Ligne>();
			while (SqlDataResult.DataReader.Read())
			{
				// Checks for cancellation on every row, so a stopped background job ends the read
				// early.
				Reader.CancelCheck();
				_Reg _reg = new _Reg();
				_reg.Rg = SqlDataResult.DataReader.GetDecimal(0);
				_reg.Type = SqlDataResult.DataReader.GetString(1);
				string nolig = SqlDataResult.DataReader.GetString(2);
				// Rows are grouped by line number, keeping their order within each line.
				if (!dic.ContainsKey(nolig))
				{
					_Ligne li = new _Ligne();
					li.No_LigVte = nolig;
					dic.Add(nolig, li);
				}
				dic[nolig].Regs.Add(_reg);
			}
			Reader.ContextReturnData = dic;
		}

        private string TransformReg(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
		{
			// Reader holds type, amount and the value appended in the constructor. An empty type
			// gives an empty cell. Otherwise the cell is the upper-cased type, " : " and the price
			// from PPrix.
			if ((string)Reader[0] != "")
			{
				return string.Format("{0} : {1}", ((string)Reader[0]).ToUpper(), ProcedureFormatage.PPrix(UserParams, IDonneeTransform, new object[] { Reader[1], Reader[2] }));
			} else return "";
		}

		private void browse2_ApresRestaureColonnes(object sender, System.EventArgs e)
		{
			// Restoring the columns would show slots 5 and 6 again, so they are hidden once more.
			bRg5.Cacher();
			bRg6.Cacher();
		}

		private void browse2_EventAvantGesliste(object sender, System.EventArgs e)
		{
			// Captures the selected day before browse2 generates, because the payment query runs
			// in the background and reads this field.
			if (browse1.SelectValide())
			{
				_ChampNo = (string)browse1.ChampDeReference;
			}
			else
			{
				_ChampNo = "0";
			}
		}

		public static bool VerificationCloture(bool Cloture, bool FinDeJournee, Form Form)
		{
			// Returns true to block the change. A closed day blocks a vendor token or any profile
			// other than "16384". That profile only gets a warning and may proceed. When the day
			// is not closed, end of day blocks only a vendor token.
			if (Cloture && (LienSGBDM.SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.Vendeur || LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil != "16384"))
			{
				MessageBox.Show(Form, LoadResources.LoadPack.Translate("La journée est clôturée. Seul l'administrateur peut modifier cette journée."), LoadResources.LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return true;
			}
			else if (Cloture)
			{
				MessageBox.Show(Form, LoadResources.LoadPack.Translate("La journée est clôturée."), LoadResources.LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else if (FinDeJournee && LienSGBDM.SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.Vendeur)
			{
				MessageBox.Show(Form, LoadResources.LoadPack.Translate("La journée est terminée. Les postes caisses ne peuvent plus la compléter."), LoadResources.LoadPack.Translate("Stop"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return true;
			}
			return false;
		}

		private void browse1_EventCreation(object sender, Listes.BrowseEventDataArgs e)
		{
			// Gives the creation form the browse1 context, without the closure check that
			// modification gets.
			e.BrowseContext = browse1;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are disposed only on an explicit dispose, before the base form releases
			// its own resources.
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
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListeVentes));
            vSplitContainer1 = new VegaControl.VSplitContainer();
            vTabControl1 = new VegaControl.VTabControl();
            tabPage1 = new VegaControl.VTabPage();
            browse1 = new Browse.Browse();
            vBCreer = new VButtonTemplate();
            vBModif = new VButtonTemplate();
            browseColumnHeader4 = new Browse.BrowseColumnHeader();
            browseColumnHeader1 = new Browse.BrowseColumnHeader();
            browseColumnHeader2 = new Browse.BrowseColumnHeader();
            browseColumnHeader7 = new Browse.BrowseColumnHeader();
            browseColumnHeader3 = new Browse.BrowseColumnHeader();
            cObjectif = new Browse.BrowseColumnHeader();
            cRealise = new Browse.BrowseColumnHeader();
            cPCent = new Browse.BrowseColumnHeader();
            cPassage = new Browse.BrowseColumnHeader();
            oDate = new Listes.OInfoRecherche();
            oMag = new Listes.OInfoRecherche();
            oCaisse = new Listes.OInfoRecherche();
            imageList = new System.Windows.Forms.ImageList(components);
            bMagasin = new Listes.BStyle();
            bJournee = new Listes.BStyle();
            bErr = new Listes.BStyle();
            bOk = new Listes.BStyle();
            bClose = new Listes.BStyle();
            bFin = new Listes.BStyle();
            bFinErr = new Listes.BStyle();
            vBDebit = new VegaControl.VButton();
            vTabControl2 = new VegaControl.VTabControl();
            tabPage3 = new VegaControl.VTabPage();
            vLabel1 = new VegaControl.VLabel();
            vDetailDebit = new VegaControl.VButton();
            vLabelNbart = new VegaControl.VLabel();
            browse2 = new Browse.Browse();
            bCodedebit = new Browse.BrowseColumnHeader();
            bTotalCa = new Browse.BrowseColumnHeader();
            bQte = new Browse.BrowseColumnHeader();
            bRemise = new Browse.BrowseColumnHeader();
            bRg1 = new Browse.BrowseColumnHeader();
            bRg2 = new Browse.BrowseColumnHeader();
            bRg3 = new Browse.BrowseColumnHeader();
            bRg4 = new Browse.BrowseColumnHeader();
            bRg5 = new Browse.BrowseColumnHeader();
            bRg6 = new Browse.BrowseColumnHeader();
            bCarte = new Browse.BrowseColumnHeader();
            bNom = new Browse.BrowseColumnHeader();
            bPrenom = new Browse.BrowseColumnHeader();
            bNote = new Browse.BrowseColumnHeader();
            vButtonTemplate2 = new VButtonTemplate();
            vTree = new Listes.CheckBoxList();
            vStat = new VegaControl.VButton();
            ((System.ComponentModel.ISupportInitialize)(vSplitContainer1)).BeginInit();
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel1.SuspendLayout();
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel2.SuspendLayout();
            ((System.Windows.Forms.Control)this.vSplitContainer1).SuspendLayout();
            ((System.Windows.Forms.Control)this.vTabControl1).SuspendLayout();
            ((System.Windows.Forms.Control)this.tabPage1).SuspendLayout();
            ((System.Windows.Forms.Control)this.vTabControl2).SuspendLayout();
            ((System.Windows.Forms.Control)this.tabPage3).SuspendLayout();
            ((System.Windows.Forms.Control)this).SuspendLayout();
            vSplitContainer1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            vSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
            vSplitContainer1.Location = new System.Drawing.Point(12, 12);
            ((System.Windows.Forms.Control)this.vSplitContainer1).Name = "vSplitContainer1";
            vSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel1.BackColor = System.Drawing.SystemColors.Control;
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel1.Controls.Add(this.vTabControl1);
            vToolTip.SetToolTip(((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel1, "");
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel1MinSize = 100;
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel2.BackColor = System.Drawing.SystemColors.Control;
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel2.Controls.Add(this.vTabControl2);
            vToolTip.SetToolTip(((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel2, "");
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel2MinSize = 100;
            vSplitContainer1.Size = new System.Drawing.Size(632, 405);
            vSplitContainer1.SplitterDistance = 194;
            ((System.Windows.Forms.Control)this.vSplitContainer1).TabIndex = 0;
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).TabStop = false;
            vToolTip.SetToolTip(this.vSplitContainer1, "");
            ((System.Windows.Forms.Control)this.vTabControl1).Controls.Add(this.tabPage1);
            ((System.Windows.Forms.Control)this.vTabControl1).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)this.vTabControl1).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)this.vTabControl1).Name = "vTabControl1";
            ((System.Windows.Forms.TabControl)this.vTabControl1).SelectedIndex = 0;
            ((System.Windows.Forms.Control)this.vTabControl1).Size = new System.Drawing.Size(632, 194);
            ((System.Windows.Forms.Control)this.vTabControl1).TabIndex = 0;
            vToolTip.SetToolTip(this.vTabControl1, "");
            ((System.Windows.Forms.Control)this.tabPage1).Controls.Add(this.browse1);
            ((System.Windows.Forms.Control)this.tabPage1).Controls.Add(this.vBDebit);
            ((System.Windows.Forms.Control)this.tabPage1).Controls.Add(this.vBModif);
            ((System.Windows.Forms.Control)this.tabPage1).Controls.Add(this.vBCreer);
            ((System.Windows.Forms.TabPage)this.tabPage1).Location = new System.Drawing.Point(4, 22);
            ((System.Windows.Forms.Control)this.tabPage1).Name = "tabPage1";
            ((System.Windows.Forms.Control)this.tabPage1).Padding = new System.Windows.Forms.Padding(3);
            ((System.Windows.Forms.Control)this.tabPage1).Size = new System.Drawing.Size(624, 168);
            ((System.Windows.Forms.TabPage)this.tabPage1).TabIndex = 0;
            ((System.Windows.Forms.Control)this.tabPage1).Text = "Journées de ventes";
            vToolTip.SetToolTip(this.tabPage1, "");
            ((System.Windows.Forms.TabPage)this.tabPage1).UseVisualStyleBackColor = true;
            browse1.ActiveGroupeBy = true;
            browse1.ActiveLecture = false;
            ((System.Windows.Forms.Control)this.browse1).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            browse1.BClone = null;
            browse1.BCreer = vBCreer;
            browse1.BLien = null;
            browse1.BModifier = vBModif;
            browse1.BSelect = null;
            browse1.BSupprimer = null;
            browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
            browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
            browse1.ColorGrille = System.Drawing.Color.LightGray;
            browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            browse1.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
            browse1.Columns.AddRange(new Listes.BColumnHeader[] {
            browseColumnHeader4,
            browseColumnHeader1,
            browseColumnHeader2,
            browseColumnHeader7,
            browseColumnHeader3,
            cObjectif,
            cRealise,
            cPCent,
            cPassage});
            browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            browse1.GuildBrowse = "{11FA117C-922D-4659-9D28-DD6CF3E492C5}";
            browse1.LinkedTabForms = null;
            ((System.Windows.Forms.Control)this.browse1).Location = new System.Drawing.Point(0, 0);
            browse1.Metro = false;
            browse1.MultiSelect = true;
            ((System.Windows.Forms.Control)this.browse1).Name = "browse1";
            browse1.OInfoRecherches.AddRange(new Listes.OInfoRecherche[] {
            oDate,
            oMag,
            oCaisse});
            browse1.SelectNiveauTree = 0;
            ((System.Windows.Forms.Control)this.browse1).Size = new System.Drawing.Size(624, 139);
            browse1.SmallImageList = imageList;
            browse1.SqlAddColSelect = "e.n_detail, e.n_maj, e.date_vte, e.no_magasin, e.caisse, mag.code_magasin, e.cloture, e.findejournee, e.controle";
            browse1.SqlAddTable = resources.GetString("browse1.SqlAddTable");
            browse1.SqlChampDeReference = "e.no_entvte";
            browse1.SQLLien = "";
            browse1.StyleCase.AddRange(new Listes.BStyle[] {
            bMagasin,
            bJournee,
            bErr,
            bOk,
            bClose,
            bFin,
            bFinErr});
            browse1.SupportLocalization = false;
            ((System.Windows.Forms.Control)this.browse1).TabIndex = 4;
            browse1.TailleHeader = 20;
            browse1.Tailleligne = 18;
            browse1.TailleSupHeader = 20;
            ((System.Windows.Forms.Control)this.browse1).Text = "browse1";
            vToolTip.SetToolTip(this.browse1, "");
            browse1.TreeColumn = null;
            browse1.TypeFormSaisie = "Ventes.ModifVente,Ventes";
            browse1.EventApresSuppression += new Listes.PEventArpreConstructeur(this.browse1_EventApresSuppression);
            browse1.EventCreation += new Listes.EventData(this.browse1_EventCreation);
            browse1.EventModification += new Listes.EventData(this.browse1_EventCreationModification);
            browse1.ApresConstructionListe += new Listes.EventBrowse(this.browse1_ApresConstructionListe);
            browse1.EventApresLectureXml += new System.EventHandler(this.browse1_EventApresLectureXml);
            browse1.ApresDefautColonne += new System.EventHandler(this.browse1_ApresDefautColonne);
            browse1.HeaderClickColumn += new Listes.BListView.PHeaderClickColumn(this.browse1_HeaderClickColumn);
            browse1.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browse1_SelectedIndexChanged);
            vBCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
            ((System.Windows.Forms.Control)this.vBCreer).Location = new System.Drawing.Point(0, 145);
            ((System.Windows.Forms.Control)this.vBCreer).Name = "vBCreer";
            ((System.Windows.Forms.Control)this.vBCreer).TabIndex = 0;
            vToolTip.SetToolTip(this.vBCreer, "Crée un nouvel enregistrement");
            ((System.Windows.Forms.ButtonBase)this.vBCreer).UseVisualStyleBackColor = true;
            vBModif.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
            ((System.Windows.Forms.Control)this.vBModif).Location = new System.Drawing.Point(81, 145);
            ((System.Windows.Forms.Control)this.vBModif).Name = "vBModif";
            ((System.Windows.Forms.Control)this.vBModif).TabIndex = 1;
            vToolTip.SetToolTip(this.vBModif, "Modifie l'enregistrement actuellement sélectionné");
            ((System.Windows.Forms.ButtonBase)this.vBModif).UseVisualStyleBackColor = true;
            browseColumnHeader4.AutoGt = true;
            browseColumnHeader4.ChampSQL = "''";
            browseColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader4.ColForeColor = System.Drawing.Color.Black;
            browseColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
            browseColumnHeader4.IconPackImg = null;
            browseColumnHeader4.InfoToolTip = "Etat de la journée";
            browseColumnHeader4.ListView = browse1;
            browseColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            browseColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader4.Width = 20;
            browseColumnHeader1.AutoGt = true;
            browseColumnHeader1.ChampSQL = "e.Date_Vte";
            browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.Date;
            browseColumnHeader1.IconPackImg = null;
            browseColumnHeader1.ImageIndex = 1;
            browseColumnHeader1.ListView = browse1;
            browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader1.Text = "Dates de vente";
            browseColumnHeader1.Width = 107;
            browseColumnHeader2.AutoGt = true;
            browseColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            browseColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            browseColumnHeader2.IconPackImg = null;
            browseColumnHeader2.ImageIndex = 0;
            browseColumnHeader2.ListView = browse1;
            browseColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            browseColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader2.Text = "Magasins";
            browseColumnHeader2.Width = 100;
            browseColumnHeader7.AutoGt = true;
            browseColumnHeader7.ChampSQL = "e.caisse";
            browseColumnHeader7.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            browseColumnHeader7.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader7.ColForeColor = System.Drawing.Color.Black;
            browseColumnHeader7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader7.ForeColor = System.Drawing.SystemColors.ControlText;
            browseColumnHeader7.FormatChamp = RepCommon.ColumnCasing.NomProgiciel;
            browseColumnHeader7.IconPackImg = null;
            browseColumnHeader7.ImageIndex = 0;
            browseColumnHeader7.ListView = browse1;
            browseColumnHeader7.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            browseColumnHeader7.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader7.Text = "Caisses";
            browseColumnHeader7.Width = 40;
            browseColumnHeader3.AutoGt = true;
            browseColumnHeader3.ChampSQL = "e.libelle";
            browseColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader3.ColForeColor = System.Drawing.Color.Black;
            browseColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
            browseColumnHeader3.IconPackImg = null;
            browseColumnHeader3.ListView = browse1;
            browseColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            browseColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeader3.Text = "Libellés";
            browseColumnHeader3.Width = 150;
            cObjectif.AutoGt = true;
            cObjectif.ChampSQL = "o.ca_prev";
            cObjectif.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            cObjectif.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cObjectif.ColForeColor = System.Drawing.Color.Black;
            cObjectif.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cObjectif.ForeColor = System.Drawing.SystemColors.ControlText;
            cObjectif.FormatChamp = RepCommon.ColumnCasing.Montant;
            cObjectif.IconPackImg = null;
            cObjectif.InfoToolTip = "C.A prévisionnel de la journée";
            cObjectif.ListView = browse1;
            cObjectif.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            cObjectif.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cObjectif.Text = "Objectif";
            cObjectif.Width = 60;
            cRealise.AutoGt = true;
            cRealise.ChampSQL = "e.ca_reel";
            cRealise.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            cRealise.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cRealise.ColForeColor = System.Drawing.Color.Black;
            cRealise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cRealise.ForeColor = System.Drawing.SystemColors.ControlText;
            cRealise.FormatChamp = RepCommon.ColumnCasing.Montant;
            cRealise.IconPackImg = null;
            cRealise.InfoToolTip = "C.A. réalisé de la journée";
            cRealise.ListView = browse1;
            cRealise.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            cRealise.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cRealise.Text = "Réalisé";
            cRealise.Width = 60;
            cPCent.AutoGt = true;
            cPCent.ChampSQL = "SDIV(e.ca_reel,o.ca_prev)";
            cPCent.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            cPCent.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cPCent.ColForeColor = System.Drawing.Color.Black;
            cPCent.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cPCent.ForeColor = System.Drawing.SystemColors.ControlText;
            cPCent.FormatChamp = RepCommon.ColumnCasing.Pourcentage;
            cPCent.IconPackImg = null;
            cPCent.InfoToolTip = "Pourcentage de l\'objectif réalisé";
            cPCent.ListView = browse1;
            cPCent.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            cPCent.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cPCent.Text = "% Objectif";
            cPassage.AutoGt = true;
            cPassage.ChampSQL = "SUM(CASE WHEN cp.passage > 0 THEN cp.passage ELSE 0 END)";
            cPassage.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cPassage.ColForeColor = System.Drawing.Color.Black;
            cPassage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cPassage.ForeColor = System.Drawing.SystemColors.ControlText;
            cPassage.FormatChamp = RepCommon.ColumnCasing.Entier;
            cPassage.IconPackImg = null;
            cPassage.InfoToolTip = "Compteur de passages";
            cPassage.ListView = browse1;
            cPassage.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            cPassage.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            cPassage.Text = "Passage";
            cPassage.Width = 60;
            oDate.ColumnCasing = RepCommon.ColumnCasing.Date;
            oDate.OrdreCroissant = true;
            oMag.ColumnCasing = RepCommon.ColumnCasing.Utile;
            oMag.OrdreCroissant = true;
            oCaisse.ColumnCasing = RepCommon.ColumnCasing.Entier;
            oCaisse.OrdreCroissant = true;
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            imageList.ImageSize = new System.Drawing.Size(32, 32);
            imageList.TransparentColor = System.Drawing.Color.Transparent;
            bMagasin.BackColor = System.Drawing.Color.White;
            bMagasin.CadreColor = System.Drawing.Color.Black;
            bMagasin.EcritureStyleDefaut = false;
            bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMagasin.ForeColor = System.Drawing.Color.MidnightBlue;
            bMagasin.IconPackImg = null;
            bMagasin.IconSize = 32;
            bMagasin.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bMagasin.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMagasin.SelectForeColor = System.Drawing.SystemColors.ControlText;
            bJournee.BackColor = System.Drawing.Color.White;
            bJournee.CadreColor = System.Drawing.Color.Black;
            bJournee.EcritureStyleDefaut = false;
            bJournee.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bJournee.ForeColor = System.Drawing.Color.DarkSlateBlue;
            bJournee.IconPackImg = null;
            bJournee.IconSize = 32;
            bJournee.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bJournee.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bJournee.SelectForeColor = System.Drawing.SystemColors.ControlText;
            bErr.BackColor = System.Drawing.Color.White;
            bErr.CadreColor = System.Drawing.Color.Black;
            bErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bErr.ForeColor = System.Drawing.SystemColors.ControlText;
            bErr.IconPackImg = null;
            bErr.IconSize = 32;
            bErr.ImageIndex = 1;
            bErr.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bErr.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bErr.SelectForeColor = System.Drawing.SystemColors.ControlText;
            bOk.BackColor = System.Drawing.Color.White;
            bOk.CadreColor = System.Drawing.Color.Black;
            bOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bOk.ForeColor = System.Drawing.SystemColors.ControlText;
            bOk.IconPackImg = null;
            bOk.IconSize = 32;
            bOk.ImageIndex = 0;
            bOk.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bOk.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bOk.SelectForeColor = System.Drawing.SystemColors.ControlText;
            bClose.BackColor = System.Drawing.Color.White;
            bClose.CadreColor = System.Drawing.Color.Black;
            bClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bClose.ForeColor = System.Drawing.SystemColors.ControlText;
            bClose.IconPackImg = null;
            bClose.IconSize = 32;
            bClose.ImageIndex = 3;
            bClose.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bClose.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bClose.SelectForeColor = System.Drawing.SystemColors.ControlText;
            bFin.BackColor = System.Drawing.Color.White;
            bFin.CadreColor = System.Drawing.Color.Black;
            bFin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bFin.ForeColor = System.Drawing.SystemColors.ControlText;
            bFin.IconPackImg = null;
            bFin.IconSize = 32;
            bFin.ImageIndex = 4;
            bFin.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bFin.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bFin.SelectForeColor = System.Drawing.SystemColors.ControlText;
            bFinErr.BackColor = System.Drawing.Color.White;
            bFinErr.CadreColor = System.Drawing.Color.Black;
            bFinErr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bFinErr.ForeColor = System.Drawing.SystemColors.ControlText;
            bFinErr.IconPackImg = null;
            bFinErr.IconSize = 32;
            bFinErr.ImageIndex = 5;
            bFinErr.SelectBackColor = System.Drawing.SystemColors.Highlight;
            bFinErr.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bFinErr.SelectForeColor = System.Drawing.SystemColors.ControlText;
            vBDebit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            ((System.Windows.Forms.Control)this.vBDebit).Enabled = false;
            vBDebit.IconSize = 32;
            vBDebit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            vBDebit.ImageFromIconPack = "Modifier";
            ((System.Windows.Forms.Control)this.vBDebit).Location = new System.Drawing.Point(549, 145);
            vBDebit.MultiLineLabel = true;
            ((System.Windows.Forms.Control)this.vBDebit).Name = "vBDebit";
            ((System.Windows.Forms.Control)this.vBDebit).Size = new System.Drawing.Size(75, 23);
            ((System.Windows.Forms.Control)this.vBDebit).TabIndex = 3;
            ((System.Windows.Forms.Control)this.vBDebit).Text = "&Débits";
            vToolTip.SetToolTip(this.vBDebit, "");
            ((System.Windows.Forms.ButtonBase)this.vBDebit).UseVisualStyleBackColor = true;
            vBDebit.Click += new System.EventHandler(this.vBDebit_Click);
            ((System.Windows.Forms.Control)this.vTabControl2).Controls.Add(this.tabPage3);
            ((System.Windows.Forms.Control)this.vTabControl2).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)this.vTabControl2).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)this.vTabControl2).Name = "vTabControl2";
            ((System.Windows.Forms.TabControl)this.vTabControl2).SelectedIndex = 0;
            ((System.Windows.Forms.Control)this.vTabControl2).Size = new System.Drawing.Size(632, 207);
            ((System.Windows.Forms.Control)this.vTabControl2).TabIndex = 0;
            vToolTip.SetToolTip(this.vTabControl2, "");
            ((System.Windows.Forms.Control)this.tabPage3).Controls.Add(this.vLabel1);
            ((System.Windows.Forms.Control)this.tabPage3).Controls.Add(this.vDetailDebit);
            ((System.Windows.Forms.Control)this.tabPage3).Controls.Add(this.vLabelNbart);
            ((System.Windows.Forms.Control)this.tabPage3).Controls.Add(this.browse2);
            ((System.Windows.Forms.TabPage)this.tabPage3).Location = new System.Drawing.Point(4, 22);
            ((System.Windows.Forms.Control)this.tabPage3).Name = "tabPage3";
            ((System.Windows.Forms.Control)this.tabPage3).Padding = new System.Windows.Forms.Padding(3);
            ((System.Windows.Forms.Control)this.tabPage3).Size = new System.Drawing.Size(624, 181);
            ((System.Windows.Forms.TabPage)this.tabPage3).TabIndex = 0;
            ((System.Windows.Forms.Control)this.tabPage3).Text = "Débits";
            vToolTip.SetToolTip(this.tabPage3, "");
            ((System.Windows.Forms.TabPage)this.tabPage3).UseVisualStyleBackColor = true;
            ((System.Windows.Forms.Control)this.vLabel1).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            ((System.Windows.Forms.Control)this.vLabel1).BackColor = System.Drawing.SystemColors.Control;
            ((System.Windows.Forms.Control)this.vLabel1).ForeColor = System.Drawing.SystemColors.WindowText;
            ((System.Windows.Forms.Control)this.vLabel1).Location = new System.Drawing.Point(246, 159);
            ((System.Windows.Forms.Control)this.vLabel1).Name = "vLabel1";
            ((System.Windows.Forms.Control)this.vLabel1).Size = new System.Drawing.Size(183, 23);
            ((System.Windows.Forms.Control)this.vLabel1).TabIndex = 2;
            ((System.Windows.Forms.Control)this.vLabel1).Text = "Indice brut";
            ((System.Windows.Forms.Label)this.vLabel1).TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            vToolTip.SetToolTip(this.vLabel1, "");
            vDetailDebit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            vDetailDebit.IconSize = 32;
            vDetailDebit.ImageFromIconPack = null;
            ((System.Windows.Forms.Control)this.vDetailDebit).Location = new System.Drawing.Point(0, 159);
            vDetailDebit.MultiLineLabel = true;
            ((System.Windows.Forms.Control)this.vDetailDebit).Name = "vDetailDebit";
            ((System.Windows.Forms.Control)this.vDetailDebit).Size = new System.Drawing.Size(96, 23);
            ((System.Windows.Forms.Control)this.vDetailDebit).TabIndex = 1;
            ((System.Windows.Forms.Control)this.vDetailDebit).Text = "Dét&ail du débit";
            vToolTip.SetToolTip(this.vDetailDebit, "");
            ((System.Windows.Forms.ButtonBase)this.vDetailDebit).UseVisualStyleBackColor = true;
            vDetailDebit.Click += new System.EventHandler(this.vDetailDebit_Click);
            ((System.Windows.Forms.Control)this.vLabelNbart).Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            ((System.Windows.Forms.Control)this.vLabelNbart).BackColor = System.Drawing.SystemColors.Control;
            ((System.Windows.Forms.Control)this.vLabelNbart).ForeColor = System.Drawing.SystemColors.WindowText;
            ((System.Windows.Forms.Control)this.vLabelNbart).Location = new System.Drawing.Point(435, 158);
            ((System.Windows.Forms.Control)this.vLabelNbart).Name = "vLabelNbart";
            ((System.Windows.Forms.Control)this.vLabelNbart).Size = new System.Drawing.Size(183, 23);
            ((System.Windows.Forms.Control)this.vLabelNbart).TabIndex = 0;
            ((System.Windows.Forms.Control)this.vLabelNbart).Text = "Nombre d\'articles par débit";
            ((System.Windows.Forms.Label)this.vLabelNbart).TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            vToolTip.SetToolTip(this.vLabelNbart, "");
            browse2.ActiveGroupeBy = true;
            browse2.ActiveLecture = false;
            ((System.Windows.Forms.Control)this.browse2).Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            browse2.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            browse2.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            browse2.BClone = null;
            browse2.BCreer = null;
            browse2.BLien = null;
            browse2.BModifier = null;
            browse2.BSelect = null;
            browse2.BSupprimer = null;
            browse2.ColorDisable = System.Drawing.SystemColors.GrayText;
            browse2.ColorFondTotal = System.Drawing.SystemColors.Window;
            browse2.ColorGrille = System.Drawing.Color.LightGray;
            browse2.ColorPreSelectFond = System.Drawing.Color.FromArgb(233, 242, 250);
            browse2.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            browse2.ColorSelectFond = System.Drawing.Color.FromArgb(189, 219, 248);
            browse2.ColorTotal = System.Drawing.SystemColors.WindowText;
            browse2.Columns.AddRange(new Listes.BColumnHeader[] {
            bCodedebit,
            bTotalCa,
            bQte,
            bRemise,
            bRg1,
            bRg2,
            bRg3,
            bRg4,
            bRg5,
            bRg6,
            bCarte,
            bNom,
            bPrenom,
            bNote});
            browse2.DesActiveFiltre = true;
            browse2.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            browse2.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            browse2.GuildBrowse = "{3440CFF5-EE68-4D0D-8041-64335C4163BE}";
            browse2.LigneTotal = true;
            browse2.LinkedTabForms = null;
            ((System.Windows.Forms.Control)this.browse2).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)this.browse2).Margin = new System.Windows.Forms.Padding(0);
            browse2.Metro = false;
            ((System.Windows.Forms.Control)this.browse2).Name = "browse2";
            browse2.SelectNiveauTree = 0;
            ((System.Windows.Forms.Control)this.browse2).Size = new System.Drawing.Size(624, 155);
            browse2.SmallImageList = imageList;
            browse2.SqlAddColSelect = "l.n_detail, l.n_maj, l.flag, COALESCE(m.no_membre, 0), c.no_carte";
            browse2.SqlAddTable = resources.GetString("browse2.SqlAddTable");
            browse2.SqlAddWhere = "d.quarantaine = 0";
            browse2.SqlChampDeReference = "l.no_ligvte";
            browse2.SQLLien = "";
            browse2.SupportLocalization = false;
            ((System.Windows.Forms.Control)this.browse2).TabIndex = 0;
            browse2.TailleHeader = 20;
            browse2.Tailleligne = 18;
            browse2.TailleSupHeader = 20;
            ((System.Windows.Forms.Control)this.browse2).Text = "browse2";
            vToolTip.SetToolTip(this.browse2, "");
            browse2.TreeColumn = null;
            browse2.TypeFormSaisie = "Ventes.DetailVente,Ventes";
            browse2.UneLigneSur_2 = true;
            browse2.AppelTraitement += new Listes.PAppelTraitement(this.browse2_AppelTraitement);
            browse2.EventAvantGesliste += new System.EventHandler(this.browse2_EventAvantGesliste);
            browse2.ApresConstructionListe += new Listes.EventBrowse(this.browse2_ApresConstructionListe);
            browse2.ApresRestaureColonnes += new System.EventHandler(this.browse2_ApresRestaureColonnes);
            ((System.Windows.Forms.Control)this.browse2).DoubleClick += new System.EventHandler(this.browse2_DoubleClick);
            bCodedebit.AutoGt = true;
            bCodedebit.ChampSQL = "l.n_debit";
            bCodedebit.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            bCodedebit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bCodedebit.ColForeColor = System.Drawing.Color.Black;
            bCodedebit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bCodedebit.ForeColor = System.Drawing.SystemColors.ControlText;
            bCodedebit.FormatChamp = RepCommon.ColumnCasing.Entier;
            bCodedebit.IconPackImg = null;
            bCodedebit.ImageIndex = 0;
            bCodedebit.ListView = browse2;
            bCodedebit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bCodedebit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bCodedebit.Text = "Numéro de débit";
            bCodedebit.Width = 77;
            bTotalCa.AutoGt = true;
            bTotalCa.AutoTotal = true;
            bTotalCa.ChampSQL = resources.GetString("bTotalCa.ChampSQL");
            bTotalCa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            bTotalCa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bTotalCa.ColForeColor = System.Drawing.Color.Black;
            bTotalCa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bTotalCa.ForeColor = System.Drawing.SystemColors.ControlText;
            bTotalCa.FormatChamp = RepCommon.ColumnCasing.Montant;
            bTotalCa.IconPackImg = null;
            bTotalCa.ListView = browse2;
            bTotalCa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bTotalCa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bTotalCa.Text = "Total C.A";
            bTotalCa.Width = 59;
            bQte.AutoGt = true;
            bQte.AutoTotal = true;
            bQte.ChampSQL = "SUM(d.qt_vte)";
            bQte.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            bQte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bQte.ColForeColor = System.Drawing.Color.Black;
            bQte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bQte.ForeColor = System.Drawing.SystemColors.ControlText;
            bQte.FormatChamp = RepCommon.ColumnCasing.Entier;
            bQte.IconPackImg = null;
            bQte.ListView = browse2;
            bQte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bQte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bQte.Text = "Nombre d\'articles";
            bQte.Width = 66;
            bRemise.AutoGt = true;
            bRemise.ChampSQL = resources.GetString("bRemise.ChampSQL");
            bRemise.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRemise.ColForeColor = System.Drawing.Color.Black;
            bRemise.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRemise.ForeColor = System.Drawing.SystemColors.ControlText;
            bRemise.FormatChamp = RepCommon.ColumnCasing.Montant;
            bRemise.IconPackImg = null;
            bRemise.ListView = browse2;
            bRemise.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRemise.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRemise.Text = "Remises";
            bRemise.Width = 60;
            bRg1.AutoGt = true;
            bRg1.ChampSQL = "'','0' ";
            bRg1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg1.ColForeColor = System.Drawing.Color.Black;
            bRg1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg1.ForeColor = System.Drawing.SystemColors.ControlText;
            bRg1.FormatChamp = RepCommon.ColumnCasing.UID;
            bRg1.IconPackImg = null;
            bRg1.InfoToolTip = "Règlement 1";
            bRg1.ListView = browse2;
            bRg1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRg1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg1.Text = "Rg 1";
            bRg1.Width = 60;
            bRg2.AutoGt = true;
            bRg2.ChampSQL = "'','0' ";
            bRg2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg2.ColForeColor = System.Drawing.Color.Black;
            bRg2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg2.ForeColor = System.Drawing.SystemColors.ControlText;
            bRg2.FormatChamp = RepCommon.ColumnCasing.UID;
            bRg2.IconPackImg = null;
            bRg2.InfoToolTip = "Règlement 2";
            bRg2.ListView = browse2;
            bRg2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRg2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg2.Text = "Rg 2";
            bRg2.Width = 60;
            bRg3.AutoGt = true;
            bRg3.ChampSQL = "'','0' ";
            bRg3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg3.ColForeColor = System.Drawing.Color.Black;
            bRg3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg3.ForeColor = System.Drawing.SystemColors.ControlText;
            bRg3.FormatChamp = RepCommon.ColumnCasing.UID;
            bRg3.IconPackImg = null;
            bRg3.InfoToolTip = "Règlement 3";
            bRg3.ListView = browse2;
            bRg3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRg3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg3.Text = "Rg 3";
            bRg3.Width = 60;
            bRg4.AutoGt = true;
            bRg4.ChampSQL = "'','0' ";
            bRg4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg4.ColForeColor = System.Drawing.Color.Black;
            bRg4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg4.ForeColor = System.Drawing.SystemColors.ControlText;
            bRg4.FormatChamp = RepCommon.ColumnCasing.UID;
            bRg4.IconPackImg = null;
            bRg4.InfoToolTip = "Règlement 4";
            bRg4.ListView = browse2;
            bRg4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRg4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg4.Text = "Rg 4";
            bRg4.Width = 60;
            bRg5.AutoGt = true;
            bRg5.ChampSQL = "'','0' ";
            bRg5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg5.ColForeColor = System.Drawing.Color.Black;
            bRg5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg5.ForeColor = System.Drawing.SystemColors.ControlText;
            bRg5.FormatChamp = RepCommon.ColumnCasing.UID;
            bRg5.IconPackImg = null;
            bRg5.InfoToolTip = "Règlement 5";
            bRg5.ListView = browse2;
            bRg5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRg5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg5.Text = "Rg 5";
            bRg5.Width = 60;
            bRg6.AutoGt = true;
            bRg6.ChampSQL = "'','0' ";
            bRg6.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg6.ColForeColor = System.Drawing.Color.Black;
            bRg6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg6.ForeColor = System.Drawing.SystemColors.ControlText;
            bRg6.FormatChamp = RepCommon.ColumnCasing.UID;
            bRg6.IconPackImg = null;
            bRg6.InfoToolTip = "Règlement 6";
            bRg6.ListView = browse2;
            bRg6.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bRg6.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bRg6.Text = "Rg 6";
            bRg6.Width = 60;
            bCarte.AutoGt = true;
            bCarte.ChampSQL = "(SELECT max(co.code) FROM code AS co LEFT JOIN codecarte AS cc ON(cc.no_code = co.no_code)  WHERE cc.no_carte = c.no_carte )";
            bCarte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bCarte.ColForeColor = System.Drawing.Color.Black;
            bCarte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bCarte.ForeColor = System.Drawing.SystemColors.ControlText;
            bCarte.FormatChamp = RepCommon.ColumnCasing.Utile;
            bCarte.IconPackImg = null;
            bCarte.InfoToolTip = "Code de la carte de fidélité";
            bCarte.ListView = browse2;
            bCarte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bCarte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bCarte.Text = "Carte";
            bCarte.Width = 80;
            bNom.AutoGt = true;
            bNom.ChampSQL = "m.nom";
            bNom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNom.ColForeColor = System.Drawing.Color.Black;
            bNom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNom.ForeColor = System.Drawing.SystemColors.ControlText;
            bNom.FormatChamp = RepCommon.ColumnCasing.Alpha;
            bNom.IconPackImg = null;
            bNom.ListView = browse2;
            bNom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bNom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNom.Text = "Nom";
            bNom.Width = 70;
            bPrenom.AutoGt = true;
            bPrenom.ChampSQL = "m.prenom";
            bPrenom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bPrenom.ColForeColor = System.Drawing.Color.Black;
            bPrenom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bPrenom.ForeColor = System.Drawing.SystemColors.ControlText;
            bPrenom.IconPackImg = null;
            bPrenom.ListView = browse2;
            bPrenom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bPrenom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bPrenom.Text = "Prénom";
            bPrenom.Width = 70;
            bNote.AutoGt = true;
            bNote.ChampSQL = "l.libelle";
            bNote.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNote.ColForeColor = System.Drawing.Color.Black;
            bNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNote.ForeColor = System.Drawing.SystemColors.ControlText;
            bNote.IconPackImg = null;
            bNote.ListView = browse2;
            bNote.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bNote.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNote.Text = "Notes";
            bNote.Width = 90;
            vButtonTemplate2.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            ((System.Windows.Forms.Control)this.vButtonTemplate2).Location = new System.Drawing.Point(569, 423);
            ((System.Windows.Forms.Control)this.vButtonTemplate2).Name = "vButtonTemplate2";
            ((System.Windows.Forms.Control)this.vButtonTemplate2).TabIndex = 3;
            vToolTip.SetToolTip(this.vButtonTemplate2, "Ferme la fenêtre");
            ((System.Windows.Forms.ButtonBase)this.vButtonTemplate2).UseVisualStyleBackColor = true;
            vButtonTemplate2.Click += new System.EventHandler(this.vButtonTemplate2_Click);
            vTree.AutoSize = true;
            vTree.BackColor = System.Drawing.SystemColors.Control;
            vTree.ImageFromIconPack = null;
            ((System.Windows.Forms.Control)this.vTree).Location = new System.Drawing.Point(468, 428);
            ((System.Windows.Forms.Control)this.vTree).Name = "vTree";
            ((System.Windows.Forms.Control)this.vTree).Size = new System.Drawing.Size(15, 14);
            ((System.Windows.Forms.Control)this.vTree).TabIndex = 2;
            ((System.Windows.Forms.ButtonBase)this.vTree).TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            vToolTip.SetToolTip(this.vTree, "Afficher les données sous forme d'arbre");
            ((System.Windows.Forms.ButtonBase)this.vTree).UseVisualStyleBackColor = true;
            vTree.CheckedChanged += new System.EventHandler(this.vTree_CheckedChanged);
            vStat.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            vStat.IconSize = 32;
            vStat.ImageFromIconPack = null;
            ((System.Windows.Forms.Control)this.vStat).Location = new System.Drawing.Point(12, 423);
            vStat.MultiLineLabel = true;
            ((System.Windows.Forms.Control)this.vStat).Name = "vStat";
            ((System.Windows.Forms.Control)this.vStat).Size = new System.Drawing.Size(132, 23);
            ((System.Windows.Forms.Control)this.vStat).TabIndex = 1;
            ((System.Windows.Forms.Control)this.vStat).Text = "S&tatistiques et utilitaires";
            vToolTip.SetToolTip(this.vStat, "");
            ((System.Windows.Forms.ButtonBase)this.vStat).UseVisualStyleBackColor = true;
            vStat.Click += new System.EventHandler(this.vStat_Click);
            AcceptButton = this.vBDebit;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            CancelButton = this.vButtonTemplate2;
            ((System.Windows.Forms.Form)this).ClientSize = new System.Drawing.Size(656, 458);
            ((System.Windows.Forms.Control)this).Controls.Add(this.vStat);
            ((System.Windows.Forms.Control)this).Controls.Add(this.vTree);
            ((System.Windows.Forms.Control)this).Controls.Add(this.vButtonTemplate2);
            ((System.Windows.Forms.Control)this).Controls.Add(this.vSplitContainer1);
            ((System.Windows.Forms.Control)this).MinimumSize = new System.Drawing.Size(400, 400);
            ((System.Windows.Forms.Control)this).Name = "ListeVentes";
            ((System.Windows.Forms.Control)this).Text = "Liste des journées de ventes";
            vToolTip.SetToolTip(this, "");
            this.AvantSauvegardXml += new System.EventHandler(this.ListeVentes_AvantSauvegardXml);
            ((System.Windows.Forms.Form)this).Shown += new System.EventHandler(this.ListeVentes_Shown);
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel1.ResumeLayout(false);
            ((System.Windows.Forms.SplitContainer)this.vSplitContainer1).Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(vSplitContainer1)).EndInit();
            ((System.Windows.Forms.Control)this.vSplitContainer1).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.vTabControl1).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.tabPage1).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.vTabControl2).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.tabPage3).ResumeLayout(false);
            ((System.Windows.Forms.Control)this).ResumeLayout(false);
            ((System.Windows.Forms.Control)this).PerformLayout();
            
        }
		#endregion

		
	}
}
