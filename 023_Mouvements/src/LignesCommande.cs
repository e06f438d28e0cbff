/*
 * Shows the order lines of one order header in a browse list that can be filtered by store, and
 * lets the user add, modify, cancel or close them. The header data comes in one of two ways:
 * through LoadMvt, which looks up the header from a line number and reloads it, or through the
 * constructor, which receives data the caller has already loaded. _CheckRights and the selection
 * handler decide which buttons are enabled. They use the current rights, the order type, the
 * closure mode and whether the header number matches the current base. The browse events pass an
 * object array with the header data and the selected row's values to the entry form named in
 * TypeFormSaisie. Closing calls Cloture, and closing the window refreshes the caller's order list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using AvForm;
using AvForm.FormFlottante;
using TelleLio;
using TelleLio.Lieur;
using AvTextBox;
using IOLicence;
using Browse;
using DesignProgress;
using ExtractionWindow;
using LienSGBDM;
using Listes;
using LoadResources;
using Parametre;
using norteRo.Metier;
using norteRo.Metier.Mouvement;
using RepCommon;
using RepGestionBase;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements
{
	internal class LignesCommande : VForm, ILigneMouvement
	{
		/// <summary>
		/// Holds the loaded header data. Nearly every handler dereferences MetierEntrer on it, so
		/// it must be set before the form is shown.
		/// </summary>
		public DatasCdeRec DatasCdeRec
		{
			get
			{
				return this._DatasCdeRec;
			}
			set
			{
				this._DatasCdeRec = value;
			}
		}

		public LignesCommande()
		{
			this.Init();
		}

		/// <summary>
		/// Finds the header of line NoLig and reloads it. It selects that line and the store
		/// filter, then shows the form owned by Parent. The first delegate does the database work
		/// and stores its results in the captured locals, and the second delegate applies them to
		/// the form.
		/// </summary>
		public void LoadMvt(string NoLig, string NoMag, VForm Parent)
		{
			long? noEnt = null;
			DatasCdeRec datasCdeRec = null;
			SGBDM.Action(Parent, delegate(ContexteFrontEnd c)
			{
				ContexteMetier contexteMetier = c;
				long noLigValue;
				long.TryParse(NoLig, out noLigValue);
				// The result is cast to long?, so a missing line gives null and the exception just
				// below.
				noEnt = (long?)contexteMetier.SQLReader("SELECT no_entcde FROM ligcde WHERE ligcde.no_ligcde = " + noLigValue.ToString());
				if (noEnt == null)
				{
					throw new ArgumentException(LoadPack.Translate("Impossible de trouver l'entête de commande !", new object[0]));
				}
				// Closure mode (ModifFull) is carried over from the data already held, so a reload
				// keeps the form in the same mode.
				bool modifNecessaireFull = false;
				if (this.DatasCdeRec != null && this.DatasCdeRec.MetierEntrer != null)
				{
					modifNecessaireFull = this.DatasCdeRec.MetierEntrer.ModifFull;
				}
				datasCdeRec = DatasCdeRec.LoadEntete(c, MetierMvt.TypeRealMvt.BonReception, noEnt.Value, false, modifNecessaireFull);
			}, delegate(Traitment t)
			{
				this.DatasCdeRec = datasCdeRec;
				this._LastNo_EntCde = noEnt;
				if (!this.DatasCdeRec.MetierEntrer.IsOneEntete)
				{
					throw new ArgumentException(LoadPack.Translate("Impossible d'éditer le bon, aucun entête !", new object[0]));
				}
				this._CheckRights();
				// An empty NoMag leaves the store selector untouched, "0" selects every store, and
				// any other value selects that single store.
				if (NoMag != string.Empty)
				{
					if (NoMag == "0")
					{
						this.avMagasin1.SetAllMagasinActive();
					}
					else
					{
						this.avMagasin1.SetNoMagasin(NoMag, false);
					}
				}
				// Cleared so that the Shown handler does not click the create button
				// automatically.
				this._GetIfWantToBeRecalled = false;
				this.browse1.SelectReference = NoLig;
				this.RefreshBrowse();
				this.browse1.GeneListe();
				this.ShowOwned(Parent);
			}, null, true);
		}

		/// <summary>
		/// Sets _EntLock and the button states. Closure mode unlocks everything. Otherwise flag2
		/// becomes true when the user holds the credit-note right that matches the order type and
		/// also holds Mouvements_SAISIE.
		/// </summary>
		private void _CheckRights()
		{
			if (this.DatasCdeRec.MetierEntrer.ModifFull)
			{
				this.vButtonDelete.Enabled = true;
				this.vButtonModify.Enabled = true;
				this.vButtonCreate.Enabled = true;
				this._EntLock = false;
				return;
			}
			bool flag = false;
			bool flag2 = false;
			// The flag type comes back as an object and is converted to int before it is matched
			// against TypeCde values.
			TypeCde type = (TypeCde)Convert.ToInt32(this.DatasCdeRec.MetierEntrer.GetAllCdeFlagType());
			if (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]
			{
				CSTRights.DevisSaisieAvoirRetour
			}) && (type == TypeCde.AvoirNonRetour || type == TypeCde.DevisAvoirNonRetour || type == TypeCde.DevisAvoirRetour || type == TypeCde.CmdAvoirNonRetour || type == TypeCde.CmdAvoirRetour))
			{
				flag2 = true;
			}
			else if (SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]
			{
				CSTRights.BLCardsSaisieAvoirRetour
			}) && (type == TypeCde.AvoirRetour || type == TypeCde.BLAvoirNonRetourCards || type == TypeCde.BLAvoirRetourCards || type == TypeCde.CdeAvoirNonRetourCards || type == TypeCde.CdeAvoirRetourCards))
			{
				flag2 = true;
			}
			if (!SGBDM.Replicateur.CurrentRights.ContainsAll(new CSTRights[]
			{
				CSTRights.Mouvements_SAISIE
			}))
			{
				flag2 = false;
			}
			// Only the low 14 bits of the header number are compared with BaseNUR; for example,
			// 16390 & 16383 = 6. A null header number converts to 0. On a matching base, the
			// header is locked when flag2 is false; on any other base, it is always locked.
			if (LienSGBDM.SGBDM.Replicateur.CurrentService.BaseNUR == (Convert.ToInt64(this._LastNo_EntCde) & 16383L))
			{
				flag = !flag2;
			}
			else
			{
				flag = true;
			}
			this._EntLock = flag;
			if (flag)
			{
				this.vButtonDelete.Enabled = false;
				this.vButtonModify.Enabled = false;
				this.vButtonValider.Enabled = false;
				this.vButtonCreate.Enabled = false;
				return;
			}
			// Creating is still refused on a closed order (CdeCloturees) that is not in closure
			// mode.
			this.vButtonCreate.Enabled = (this.DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.CdeCloturees && !this._EntLock);
		}

		/// <summary>
		/// Used when the caller already holds the loaded header. no_entCde must convert to a long,
		/// and GetIfWantToBeRecalled makes the Shown handler open the create form straight away.
		/// </summary>
		public LignesCommande(DatasCdeRec objentete, string no_entCde, bool GetIfWantToBeRecalled)
		{
			this.Init();
			this.DatasCdeRec = objentete;
			this._LastNo_EntCde = new long?(Convert.ToInt64(no_entCde));
			if (!this.DatasCdeRec.MetierEntrer.IsOneEntete)
			{
				throw new ArgumentException(LoadPack.Translate("Impossible d'éditer le bon, aucun entête !", new object[0]));
			}
			this._GetIfWantToBeRecalled = GetIfWantToBeRecalled;
			this.RefreshBrowse();
			if (this.DatasCdeRec != null && this.DatasCdeRec.MetierEntrer != null && this.DatasCdeRec.MetierEntrer.ModifFull)
			{
				base.Text += " (Clôture)";
			}
		}

		/// <summary>
		/// Shared by both constructors. It builds the controls and applies column formats, sets the
		/// confirmation texts shown before lines are cancelled, and attaches the second Shown
		/// handler and the Closed handler.
		/// </summary>
		private void Init()
		{
			this.InitializeComponent();
			AutoFormat.ForceFormat(this.bCodeRef, FormatHeaderType.CODEGRAPHIQUE, new string[]
			{
				"m",
				"c"
			});
			this.browse1.ChaineMessage = "Les quantités en commande de la ligne vont être annulées";
			this.browse1.ChaineMessageMulti = "Les quantités en commande des lignes sélectionnées vont être annulées";
			this._Lieur = GenericLieurFiche.CreateForAddCol(this.browse1, 3);
			AutoFormat.ForceFormat(this.browseColumnHeaderLigCde0, FormatHeaderType.NOLIGNE_TPID, new string[]
			{
				"l"
			});
			AutoFormat.ForceFormat(this.bMagasin, FormatHeaderType.MAGASIN, new string[]
			{
				"mag"
			});
			AutoFormat.ForceFormat(this.bModeles, FormatHeaderType.MODELECOULEUR, new string[]
			{
				"m",
				"n1",
				"n2",
				"n3",
				"n4",
				"c"
			});
			AutoFormat.ForceFormat(this.bCodeRef, FormatHeaderType.CODEGRAPHIQUE, new string[]
			{
				"m",
				"c"
			});
			AutoFormat.ForceFormat(this.bCategorie1, FormatHeaderType.CATEGORIE1, new string[]
			{
				"c1"
			});
			AutoFormat.ForceFormat(this.bCategorie2, FormatHeaderType.CATEGORIE2, new string[]
			{
				"c2"
			});
			AutoFormat.ForceFormat(this.bCategorie3, FormatHeaderType.CATEGORIE3, new string[]
			{
				"c3"
			});
			AutoFormat.ForceFormat(this.bCategorie4, FormatHeaderType.CATEGORIE4, new string[]
			{
				"c4"
			});
			AutoFormat.ForceFormat(this.bSaison, FormatHeaderType.SAISON, new string[]
			{
				"s"
			});
			AutoFormat.ForceFormat(this.bCollection, FormatHeaderType.COLLECTION, new string[]
			{
				"col"
			});
			AutoFormat.ForceFormat(this.bRFS, FormatHeaderType.SF, new string[]
			{
				"rfs"
			});
			AutoFormat.ForceFormat(this.bMarque, FormatHeaderType.MARQUE, new string[]
			{
				"mf"
			});
			AutoFormat.ForceFormat(this.bLibCrit, FormatHeaderType.LIBCRITERE, new string[]
			{
				"c"
			});
			AutoFormat.ForceFormat(this.bLibMod, FormatHeaderType.LIBMODELE, new string[]
			{
				"m"
			});
			AutoFormat.ForceFormat(this.bPa, FormatHeaderType.CODECALCULBONMOUVEMENT, new string[]
			{
				"mag"
			});
			AutoFormat.ForceFormat(this.bPv, FormatHeaderType.CODECALCULBONMOUVEMENT, new string[]
			{
				"mag"
			});
			AutoFormat.ForceFormat(this.bPvHT, FormatHeaderType.CODECALCULBONMOUVEMENT, new string[]
			{
				"mag"
			});
			AutoFormat.ForceFormat(this.bPam, FormatHeaderType.CODECALCULBONMOUVEMENT, new string[]
			{
				"mag"
			});
			AutoFormat.ForceFormat(this.bPvm, FormatHeaderType.CODECALCULBONMOUVEMENT, new string[]
			{
				"mag"
			});
			// The Shown handler subscribed in InitializeComponent is attached before this one, so
			// LignesCommande_Shown runs before DetailsLignesCommande_Shown.
			base.Shown += this.DetailsLignesCommande_Shown;
			base.Closed += this.LignesCommande_Closed;
		}

		/// <summary>
		/// Regenerates the caller's order list after this form closes. The list is focused on the
		/// header number when the data holds exactly one header, and fully regenerated otherwise.
		/// </summary>
		private void LignesCommande_Closed(object sender, EventArgs e)
		{
			if (this.DatasCdeRec.toUpdate != null)
			{
				if (!this.DatasCdeRec.MetierEntrer.IsOneEntete)
				{
					this.DatasCdeRec.toUpdate.browseCde.GeneListe();
					return;
				}
				this.DatasCdeRec.toUpdate.browseCde.GeneListe(this.DatasCdeRec.MetierEntrer.GetOneNoEntete());
			}
		}

		/// <summary>
		/// Rebuilds the WHERE clause from the store selector and regenerates the list. In
		/// all-stores mode, only the entmulti value filters the rows and the store column is shown.
		/// For a single store, the store number is added with quotes doubled, and the column is
		/// hidden.
		/// </summary>
		public void RefreshBrowse()
		{
			StringBuilder stringBuilder = new StringBuilder();
			if (this.avMagasin1.Checked)
			{
				stringBuilder.AppendFormat("e.annulation = false and e.entmulti = '{0}'", this.DatasCdeRec.MetierEntrer.GetAllEntMulti());
				this.bMagasin.Montrer();
			}
			else
			{
				stringBuilder.AppendFormat("e.annulation = false and e.entmulti = '{0}' AND e.no_magasin = '{1}'", this.DatasCdeRec.MetierEntrer.GetAllEntMulti(), Convert.ToString(this.avMagasin1.Choix).Replace("'", "''"));
				this.bMagasin.Cacher();
			}
			this.browse1.SqlAddWhere = stringBuilder.ToString();
			this.browse1.GeneListe();
		}

		/// <summary>
		/// Sets the available stores before _Test becomes 1. Any DataChanged raised before this
		/// point, including during SetActivity, therefore does not trigger a refresh.
		/// </summary>
		private void DetailsLignesCommande_Shown(object sender, EventArgs e)
		{
			this.avMagasin1.SetActivity(this.DatasCdeRec.ListeMagasins, false);
			this._Test++;
		}

		private void avMagasin1_DataChanged(object sender, EventArgs e)
		{
			if (this._Test >= 1)
			{
				this.RefreshBrowse();
			}
		}

		/// <summary>
		/// For a new line, the context carries empty strings where a modification passes the
		/// selected row's values.
		/// </summary>
		private void browse1_EventCreation(object sender, BrowseEventDataArgs e)
		{
			e.BrowseContext = new object[]
			{
				this.DatasCdeRec,
				"",
				"",
				"",
				this
			};
		}

		/// <summary>
		/// Asks the entry form to reopen after the first creation only, because the flag is cleared
		/// here.
		/// </summary>
		private void browse1_EventApresCreation(object sender, EventRecord e)
		{
			if (this._GetIfWantToBeRecalled)
			{
				e.CtrlModif.SetAgainFlag(true);
				this._GetIfWantToBeRecalled = false;
			}
		}

		private void browse1_EventModification(object sender, BrowseEventDataArgs e)
		{
			e.BrowseContext = new object[]
			{
				this.DatasCdeRec,
				this.browse1.GetCustomData(0).ToString(),
				this.browse1.GetCustomData(3).ToString(),
				this.browse1.GetCustomData(5).ToString(),
				this
			};
		}

		/// <summary>
		/// Editing is allowed only when the header is not locked and custom value 7 is false.
		/// Modify additionally requires custom value 2 to be zero. With no valid selection, every
		/// action button is disabled.
		/// </summary>
		private void browse1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.browse1.SelectValide())
			{
				bool isLigneASupprimer = (bool)this.browse1.GetCustomData(7);
				int num = Convert.ToInt32(this.browse1.GetCustomData(2));
				if (!this._EntLock && !isLigneASupprimer)
				{
					this.vButtonModify.Enabled = (num == 0);
					this.vButtonDelete.Enabled = true;
					this.vButtonCreate.Enabled = (this.DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.CdeCloturees || this.DatasCdeRec.MetierEntrer.ModifFull);
					return;
				}
				this.vButtonDelete.Enabled = false;
				this.vButtonModify.Enabled = false;
				this.vButtonValider.Enabled = false;
				this.vButtonCreate.Enabled = false;
				return;
			}
			else
			{
				this.vButtonDelete.Enabled = false;
				this.vButtonModify.Enabled = false;
				this.vButtonValider.Enabled = false;
				this.vButtonCreate.Enabled = false;
			}
		}

		private void vButtonFermer_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// An empty list gets a plain title. Otherwise the title shows the code from custom value 4
		/// of the first row, formatted by PCode.
		/// </summary>
		private void browse1_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			if (this.browse1.Items.Count == 0)
			{
				this.vTabPage1.Text = LoadPack.StringFormat("Lignes de commandes", new object[0]);
			}
			else
			{
				this.vTabPage1.Text = LoadPack.StringFormat("Lignes de commandes du bon : {0}", new object[]
				{
					ProcedureFormatage.PCode(Parametre.CurrentUser.Params, null, new object[]
					{
						Convert.ToInt64(this.browse1.GetCustomData(0, 4))
					})
				});
			}
			this._ReloadDatas();
		}

		/// <summary>
		/// Deleting cancels the quantities of the selected line through AutoAnnuleLigne, keyed by
		/// l.no_ligcde, and then regenerates the list. e.Cancel stops the browse from running its
		/// own deletion.
		/// </summary>
		private void browse1_EventSuppression(object sender, BrowseEventDataArgs e)
		{
			e.BrowseContext = new object[]
			{
				this.DatasCdeRec,
				this.browse1.GetCustomData(0).ToString(),
				this.browse1.GetCustomData(3).ToString(),
				this.browse1.GetCustomData(5).ToString(),
				this
			};
			SGBDM.Action(base.FindForm(), delegate(ContexteFrontEnd c)
			{
				this.DatasCdeRec.MetierEntrer.AutoAnnuleLigne(c, Convert.ToInt64(this.browse1.ChampDeReference));
			}, delegate(Traitment t)
			{
				this.browse1.GeneListe();
			}, null, true);
			e.Cancel = true;
		}

		private void _ReloadDatas()
		{
		}

		/// <summary>
		/// Runs Cloture when entmulti is set. A null result keeps the form open and explains that
		/// reference numbering must come back first. A non-empty result is shown as a message
		/// before closing, and an empty result closes directly.
		/// </summary>
		private void vButtonValider_Click(object sender, EventArgs e)
		{
			if (this.DatasCdeRec.MetierEntrer.GetAllEntMulti() != null)
			{
				string erreur = "";
				SGBDM.Action(base.FindForm(), delegate(ContexteFrontEnd c)
				{
					erreur = this.DatasCdeRec.MetierEntrer.Cloture(c, false, false);
				}, delegate(Traitment t)
				{
					if (erreur == null)
					{
						MessageBox.Show(base.FindForm(), LoadPack.Translate("Il n'est pas possible de clôturer les bons pour le moment. Le programme doit attendre le retour sur la numérotation des références", new object[0]), LoadPack.Translate("Alert", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}
					if (erreur != "")
					{
						MessageBox.Show(base.FindForm(), LoadPack.Translate(erreur, new object[0]), LoadPack.Translate("Etiquette et changement de prix", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						base.Close();
						return;
					}
					base.Close();
				}, null, true);
				return;
			}
			base.Close();
		}

		/// <summary>
		/// Keeps the store column hidden in single-store mode after saved column settings are
		/// restored.
		/// </summary>
		private void browse1_ApresRestaureColonnes(object sender, EventArgs e)
		{
			if (!this.avMagasin1.Checked)
			{
				this.bMagasin.Cacher();
			}
		}

		/// <summary>
		/// If recall was requested, it clicks create at once. EventApresCreation then sets the
		/// again flag and clears the request.
		/// </summary>
		private void LignesCommande_Shown(object sender, EventArgs e)
		{
			this.vButtonCreate.Enabled = (this.DatasCdeRec.MetierEntrer.GetAllFlagMaj() != OpMaj.CdeCloturees && !this._EntLock);
			if (this._GetIfWantToBeRecalled)
			{
				((IButtonControl)this.browse1.BCreer).PerformClick();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the form. The browse's FROM part is read from resources, the entry form is
		/// named by TypeFormSaisie, and the average-price columns divide through sdiv by the
		/// quantity ordered minus the quantity cancelled.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(LignesCommande));
			this.vButtonDelete = new VButtonTemplate();
			this.vButtonModify = new VButtonTemplate();
			this.vButtonCreate = new VButtonTemplate();
			this.browse1 = new Browse.Browse();
			this.browseColumnHeaderLigCde0 = new BrowseColumnHeader();
			this.bMagasin = new BrowseColumnHeader();
			this.bModeles = new BrowseColumnHeader();
			this.browseColumnHeaderLigCde4 = new BrowseColumnHeader();
			this.browseColumnHeaderLigCde5 = new BrowseColumnHeader();
			this.browseColumnHeaderLigCde10 = new BrowseColumnHeader();
			this.browseColumnHeaderLigCde7 = new BrowseColumnHeader();
			this.browseColumnHeaderLigCde6 = new BrowseColumnHeader();
			this.browseColumnHeaderLigCde3 = new BrowseColumnHeader();
			this.bLibMod = new BrowseColumnHeader();
			this.bPa = new BrowseColumnHeader();
			this.bPv = new BrowseColumnHeader();
			this.bPvHT = new BrowseColumnHeader();
			this.bLibCrit = new BrowseColumnHeader();
			this.bCategorie2 = new BrowseColumnHeader();
			this.bCategorie1 = new BrowseColumnHeader();
			this.bRFS = new BrowseColumnHeader();
			this.bCategorie3 = new BrowseColumnHeader();
			this.bCollection = new BrowseColumnHeader();
			this.bSaison = new BrowseColumnHeader();
			this.bCategorie4 = new BrowseColumnHeader();
			this.bMarque = new BrowseColumnHeader();
			this.bPam = new BrowseColumnHeader();
			this.bPvm = new BrowseColumnHeader();
			this.bCodeRef = new BrowseColumnHeader();
			this.avMagasin1 = new AvMagasin();
			this.vTabControl1 = new VTabControl();
			this.vTabPage1 = new VTabPage();
			this.vButtonFermer = new VButton();
			this.vButtonValider = new VButton();
			this.vTabControl1.SuspendLayout();
			this.vTabPage1.SuspendLayout();
			base.SuspendLayout();
			this.vButtonDelete.ButtonTemplate = VButtonTemplateType.Retirer;
			this.vButtonDelete.Location = new Point(162, 236);
			this.vButtonDelete.Name = "vButtonDelete";
			this.vButtonDelete.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l'enregistrement actuellement sélectionné");
			this.vButtonDelete.UseVisualStyleBackColor = true;
			this.vButtonModify.ButtonTemplate = VButtonTemplateType.Modifier;
			this.vButtonModify.Location = new Point(81, 236);
			this.vButtonModify.Name = "vButtonModify";
			this.vButtonModify.TabIndex = 2;
			this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l'enregistrement actuellement sélectionné");
			this.vButtonModify.UseVisualStyleBackColor = true;
			this.vButtonCreate.ButtonTemplate = VButtonTemplateType.Ajouter;
			this.vButtonCreate.Location = new Point(0, 236);
			this.vButtonCreate.Name = "vButtonCreate";
			this.vButtonCreate.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
			this.vButtonCreate.UseVisualStyleBackColor = true;
			this.browse1.ActiveLecture = false;
			this.browse1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.browse1.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
			this.browse1.BackColor_ligne2 = SystemColors.Window;
			this.browse1.BClone = null;
			this.browse1.BCreer = this.vButtonCreate;
			this.browse1.BLien = null;
			this.browse1.BModifier = this.vButtonModify;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = this.vButtonDelete;
			this.browse1.ColorDisable = SystemColors.GrayText;
			this.browse1.ColorFondTotal = SystemColors.Window;
			this.browse1.ColorGrille = Color.LightGray;
			this.browse1.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
			this.browse1.ColorSelectContour = SystemColors.Highlight;
			this.browse1.ColorSelectFond = Color.FromArgb(189, 219, 248);
			this.browse1.ColorTotal = SystemColors.WindowText;
			this.browse1.Columns.AddRange(new BColumnHeader[]
			{
				this.browseColumnHeaderLigCde0,
				this.bMagasin,
				this.bModeles,
				this.browseColumnHeaderLigCde4,
				this.browseColumnHeaderLigCde5,
				this.browseColumnHeaderLigCde10,
				this.browseColumnHeaderLigCde7,
				this.browseColumnHeaderLigCde6,
				this.browseColumnHeaderLigCde3,
				this.bLibMod,
				this.bPa,
				this.bPv,
				this.bPvHT,
				this.bLibCrit,
				this.bCategorie2,
				this.bCategorie1,
				this.bRFS,
				this.bCategorie3,
				this.bCollection,
				this.bSaison,
				this.bCategorie4,
				this.bMarque,
				this.bPam,
				this.bPvm,
				this.bCodeRef
			});
			this.browse1.ForeColor_ligne1 = SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = SystemColors.WindowText;
			this.browse1.GuidBrowse = "{4A97DAEC-4B37-465B-A54F-36690F47732D}";
			this.browse1.LigneTotal = true;
			this.browse1.LinkedTabForms = null;
			this.browse1.Location = new Point(0, 0);
			this.browse1.Metro = false;
			this.browse1.Name = "browse1";
			this.browse1.Rights = CSTRights.Mouvements_SAISIE;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new Size(821, 230);
			this.browse1.SqlAddColSelect = "l.ligmulti, l.qt_ann, l.qt_liv,l.no_critmod, e.code_ent, mag.no_magasin,l.qt_cde, e.annulation";
			this.browse1.SqlAddTable = (string)componentResourceManager.GetObject("browse1.SqlAddTable");
			this.browse1.SqlAddWhere = "e.annulation = false";
			this.browse1.SqlChampDeReference = "l.no_ligcde";
			this.browse1.SQLLien = "";
			this.browse1.SupportLocalization = false;
			this.browse1.TabIndex = 0;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browse1";
			this.vToolTip.SetToolTip(this.browse1, "");
			this.browse1.TreeColumn = null;
			this.browse1.TypeFormSaisie = "Mouvements.SaisieCdeRec, Mouvements";
			this.browse1.EventApresCreation += this.browse1_EventApresCreation;
			this.browse1.EventCreation += this.browse1_EventCreation;
			this.browse1.EventModification += this.browse1_EventModification;
			this.browse1.EventSuppression += this.browse1_EventSuppression;
			this.browse1.ApresConstructionListe += this.browse1_ApresConstructionListe;
			this.browse1.ApresRestaureColonnes += this.browse1_ApresRestaureColonnes;
			this.browse1.SelectedIndexChanged += this.browse1_SelectedIndexChanged;
			this.browseColumnHeaderLigCde0.AutoGt = true;
			this.browseColumnHeaderLigCde0.ChampSQL = "l.code_ligne";
			this.browseColumnHeaderLigCde0.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde0.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde0.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde0.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde0.FormatChamp = ColumnCasing.UseNUR;
			this.browseColumnHeaderLigCde0.IconPackImg = null;
			this.browseColumnHeaderLigCde0.ImageIndex = 0;
			this.browseColumnHeaderLigCde0.ListView = this.browse1;
			this.browseColumnHeaderLigCde0.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde0.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde0.Text = "Ligne";
			this.browseColumnHeaderLigCde0.Width = 60;
			this.bMagasin.AutoGt = true;
			this.bMagasin.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bMagasin.ColForeColor = Color.Black;
			this.bMagasin.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bMagasin.ForeColor = SystemColors.ControlText;
			this.bMagasin.IconPackImg = null;
			this.bMagasin.ImageIndex = 0;
			this.bMagasin.ListView = this.browse1;
			this.bMagasin.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bMagasin.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bMagasin.Text = "Magasins";
			this.bMagasin.Width = 120;
			this.bModeles.AutoGt = true;
			this.bModeles.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bModeles.ColForeColor = Color.Black;
			this.bModeles.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bModeles.ForeColor = SystemColors.ControlText;
			this.bModeles.IconPackImg = null;
			this.bModeles.ListView = this.browse1;
			this.bModeles.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bModeles.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bModeles.Text = "Modèles";
			this.bModeles.Width = 90;
			this.browseColumnHeaderLigCde4.AutoGt = true;
			this.browseColumnHeaderLigCde4.AutoTotal = true;
			this.browseColumnHeaderLigCde4.ChampSQL = "l.qt_cde";
			this.browseColumnHeaderLigCde4.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde4.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde4.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde4.FormatChamp = ColumnCasing.UseNUR;
			this.browseColumnHeaderLigCde4.IconPackImg = null;
			this.browseColumnHeaderLigCde4.ListView = this.browse1;
			this.browseColumnHeaderLigCde4.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde4.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde4.Text = "Qté commandée";
			this.browseColumnHeaderLigCde4.Width = 55;
			this.browseColumnHeaderLigCde5.AutoGt = true;
			this.browseColumnHeaderLigCde5.AutoTotal = true;
			this.browseColumnHeaderLigCde5.ChampSQL = "l.qt_cde - l.qt_liv - l.qt_ann";
			this.browseColumnHeaderLigCde5.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde5.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde5.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde5.FormatChamp = ColumnCasing.UseNUR;
			this.browseColumnHeaderLigCde5.IconPackImg = null;
			this.browseColumnHeaderLigCde5.ListView = this.browse1;
			this.browseColumnHeaderLigCde5.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde5.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde5.Text = "Qté restante";
			this.browseColumnHeaderLigCde5.Width = 55;
			this.browseColumnHeaderLigCde10.AutoGt = true;
			this.browseColumnHeaderLigCde10.AutoTotal = true;
			this.browseColumnHeaderLigCde10.ChampSQL = "l.qt_liv";
			this.browseColumnHeaderLigCde10.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde10.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde10.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde10.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde10.FormatChamp = ColumnCasing.UseNUR;
			this.browseColumnHeaderLigCde10.IconPackImg = null;
			this.browseColumnHeaderLigCde10.ListView = this.browse1;
			this.browseColumnHeaderLigCde10.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde10.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde10.Text = "Qté livrée";
			this.browseColumnHeaderLigCde10.Width = 55;
			this.browseColumnHeaderLigCde7.AutoGt = true;
			this.browseColumnHeaderLigCde7.AutoTotal = true;
			this.browseColumnHeaderLigCde7.ChampSQL = "l.qt_ann";
			this.browseColumnHeaderLigCde7.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde7.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde7.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde7.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde7.FormatChamp = ColumnCasing.UseNUR;
			this.browseColumnHeaderLigCde7.IconPackImg = null;
			this.browseColumnHeaderLigCde7.ListView = this.browse1;
			this.browseColumnHeaderLigCde7.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde7.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde7.Text = "Qté annulée";
			this.browseColumnHeaderLigCde7.Width = 55;
			this.browseColumnHeaderLigCde6.AutoGt = true;
			this.browseColumnHeaderLigCde6.AutoTotal = true;
			this.browseColumnHeaderLigCde6.ChampSQL = "l.qtreel_liv";
			this.browseColumnHeaderLigCde6.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde6.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde6.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde6.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde6.FormatChamp = ColumnCasing.UseNUR;
			this.browseColumnHeaderLigCde6.IconPackImg = null;
			this.browseColumnHeaderLigCde6.ListView = this.browse1;
			this.browseColumnHeaderLigCde6.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde6.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde6.Text = "Qté reçue totale";
			this.browseColumnHeaderLigCde6.Width = 55;
			this.browseColumnHeaderLigCde3.AutoGt = true;
			this.browseColumnHeaderLigCde3.ChampSQL = "l.date_liv";
			this.browseColumnHeaderLigCde3.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde3.ColForeColor = Color.Black;
			this.browseColumnHeaderLigCde3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde3.ForeColor = SystemColors.ControlText;
			this.browseColumnHeaderLigCde3.FormatChamp = ColumnCasing.Date;
			this.browseColumnHeaderLigCde3.IconPackImg = null;
			this.browseColumnHeaderLigCde3.ListView = this.browse1;
			this.browseColumnHeaderLigCde3.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLigCde3.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseColumnHeaderLigCde3.Text = "Date de livraison";
			this.browseColumnHeaderLigCde3.Width = 75;
			this.bLibMod.AutoGt = true;
			this.bLibMod.ChampSQL = "m.libelle";
			this.bLibMod.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bLibMod.ColForeColor = Color.Black;
			this.bLibMod.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bLibMod.ForeColor = SystemColors.ControlText;
			this.bLibMod.IconPackImg = null;
			this.bLibMod.ListView = this.browse1;
			this.bLibMod.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bLibMod.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bLibMod.Text = "Libellé modèle";
			this.bLibMod.Width = 90;
			this.bPa.AutoGt = true;
			this.bPa.AutoTotal = true;
			this.bPa.ChampSQL = "l.pa - l.patheo_ann";
			this.bPa.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPa.ColForeColor = Color.Black;
			this.bPa.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPa.ForeColor = SystemColors.ControlText;
			this.bPa.FormatChamp = ColumnCasing.IsPrice;
			this.bPa.IconPackImg = null;
			this.bPa.InfoToolTip = "Somme des PA.HT de la ligne";
			this.bPa.ListView = this.browse1;
			this.bPa.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bPa.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPa.Text = "PA HT";
			this.bPa.Width = 75;
			this.bPv.AutoGt = true;
			this.bPv.AutoTotal = true;
			this.bPv.ChampSQL = "l.pv";
			this.bPv.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPv.ColForeColor = Color.Black;
			this.bPv.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPv.ForeColor = SystemColors.ControlText;
			this.bPv.FormatChamp = ColumnCasing.IsPrice;
			this.bPv.IconPackImg = null;
			this.bPv.InfoToolTip = "Somme des PV.TTC de la ligne";
			this.bPv.ListView = this.browse1;
			this.bPv.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bPv.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPv.Text = "PV TTC";
			this.bPv.Width = 75;
			this.bPvHT.AutoGt = true;
			this.bPvHT.AutoTotal = true;
			this.bPvHT.ChampSQL = "l.pvht";
			this.bPvHT.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPvHT.ColForeColor = Color.Black;
			this.bPvHT.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPvHT.ForeColor = SystemColors.ControlText;
			this.bPvHT.FormatChamp = ColumnCasing.IsPrice;
			this.bPvHT.IconPackImg = null;
			this.bPvHT.InfoToolTip = "Somme des PV.HT de la ligne";
			this.bPvHT.ListView = this.browse1;
			this.bPvHT.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bPvHT.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPvHT.Text = "PV HT";
			this.bPvHT.Width = 75;
			this.bLibCrit.AutoGt = true;
			this.bLibCrit.ChampSQL = "c.libelle";
			this.bLibCrit.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bLibCrit.ColForeColor = Color.Black;
			this.bLibCrit.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bLibCrit.ForeColor = SystemColors.ControlText;
			this.bLibCrit.IconPackImg = null;
			this.bLibCrit.ListView = this.browse1;
			this.bLibCrit.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bLibCrit.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bLibCrit.Text = "Libellé critère";
			this.bLibCrit.Width = 90;
			this.bCategorie2.AutoGt = true;
			this.bCategorie2.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie2.ColForeColor = Color.Black;
			this.bCategorie2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie2.ForeColor = SystemColors.ControlText;
			this.bCategorie2.IconPackImg = null;
			this.bCategorie2.ListView = this.browse1;
			this.bCategorie2.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bCategorie2.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie2.Width = 60;
			this.bCategorie1.AutoGt = true;
			this.bCategorie1.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie1.ColForeColor = Color.Black;
			this.bCategorie1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie1.ForeColor = SystemColors.ControlText;
			this.bCategorie1.IconPackImg = null;
			this.bCategorie1.ListView = this.browse1;
			this.bCategorie1.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bCategorie1.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie1.Width = 60;
			this.bRFS.AutoGt = true;
			this.bRFS.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bRFS.ColForeColor = Color.Black;
			this.bRFS.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bRFS.ForeColor = SystemColors.ControlText;
			this.bRFS.IconPackImg = null;
			this.bRFS.ListView = this.browse1;
			this.bRFS.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bRFS.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bRFS.Text = "Sous-famille";
			this.bRFS.Width = 90;
			this.bCategorie3.AutoGt = true;
			this.bCategorie3.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie3.ColForeColor = Color.Black;
			this.bCategorie3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie3.ForeColor = SystemColors.ControlText;
			this.bCategorie3.IconPackImg = null;
			this.bCategorie3.ListView = this.browse1;
			this.bCategorie3.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bCategorie3.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie3.Width = 60;
			this.bCollection.AutoGt = true;
			this.bCollection.ChampSQL = "col_libelle";
			this.bCollection.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCollection.ColForeColor = Color.Black;
			this.bCollection.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCollection.ForeColor = SystemColors.ControlText;
			this.bCollection.IconPackImg = null;
			this.bCollection.ListView = this.browse1;
			this.bCollection.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bCollection.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCollection.Width = 60;
			this.bSaison.AutoGt = true;
			this.bSaison.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bSaison.ColForeColor = Color.Black;
			this.bSaison.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bSaison.ForeColor = SystemColors.ControlText;
			this.bSaison.IconPackImg = null;
			this.bSaison.ListView = this.browse1;
			this.bSaison.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bSaison.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bSaison.Width = 60;
			this.bCategorie4.AutoGt = true;
			this.bCategorie4.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie4.ColForeColor = Color.Black;
			this.bCategorie4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie4.ForeColor = SystemColors.ControlText;
			this.bCategorie4.IconPackImg = null;
			this.bCategorie4.ListView = this.browse1;
			this.bCategorie4.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bCategorie4.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCategorie4.Width = 60;
			this.bMarque.AutoGt = true;
			this.bMarque.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bMarque.ColForeColor = Color.Black;
			this.bMarque.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bMarque.ForeColor = SystemColors.ControlText;
			this.bMarque.IconPackImg = null;
			this.bMarque.ListView = this.browse1;
			this.bMarque.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bMarque.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bMarque.Text = "Marque";
			this.bMarque.Width = 60;
			this.bPam.AutoGt = true;
			this.bPam.ChampSQL = "sdiv(l.pa - l.patheo_ann, l.qt_cde - l.qt_ann)";
			this.bPam.ColAlign = ContentAlignment.MiddleRight;
			this.bPam.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPam.ColForeColor = Color.Black;
			this.bPam.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPam.ForeColor = SystemColors.ControlText;
			this.bPam.FormatChamp = ColumnCasing.IsUnitPrice;
			this.bPam.IconPackImg = null;
			this.bPam.InfoToolTip = "Ce prix correspond au prix d'achat unitaire pour les critères en prix unique";
			this.bPam.ListView = this.browse1;
			this.bPam.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bPam.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPam.Text = "PA HT moyen";
			this.bPam.Width = 60;
			this.bPvm.AutoGt = true;
			this.bPvm.ChampSQL = "sdiv(l.pv, l.qt_cde - l.qt_ann)";
			this.bPvm.ColAlign = ContentAlignment.MiddleRight;
			this.bPvm.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPvm.ColForeColor = Color.Black;
			this.bPvm.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPvm.ForeColor = SystemColors.ControlText;
			this.bPvm.FormatChamp = ColumnCasing.IsUnitPrice;
			this.bPvm.IconPackImg = null;
			this.bPvm.InfoToolTip = "Ce prix correspond au prix de vente unitaire pour les critères en prix unique";
			this.bPvm.ListView = this.browse1;
			this.bPvm.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bPvm.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bPvm.Text = "PV TTC Moyen";
			this.bPvm.Width = 60;
			this.bCodeRef.AutoGt = true;
			this.bCodeRef.ColFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCodeRef.ColForeColor = Color.Black;
			this.bCodeRef.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.bCodeRef.ForeColor = SystemColors.ControlText;
			this.bCodeRef.IconPackImg = null;
			this.bCodeRef.ListView = this.browse1;
			this.bCodeRef.MargeColumn = new Rectangle(0, 0, 0, 0);
			this.bCodeRef.SFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.avMagasin1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.avMagasin1.BackColor = SystemColors.Control;
			this.avMagasin1.Checked = true;
			this.avMagasin1.Intitule = "T&ous les magasins";
			this.avMagasin1.Location = new Point(12, 303);
			this.avMagasin1.MinimumSize = new Size(178, 0);
			this.avMagasin1.Name = "avMagasin1";
			this.avMagasin1.Size = new Size(344, 21);
			this.avMagasin1.TabIndex = 1;
			this.avMagasin1.TMagasin = AvMagasin.TypeAvMagasin.InitParametre;
			this.vToolTip.SetToolTip(this.avMagasin1, "");
			this.avMagasin1.DataChanged += this.avMagasin1_DataChanged;
			this.vTabControl1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.vTabControl1.Controls.Add(this.vTabPage1);
			this.vTabControl1.Location = new Point(12, 12);
			this.vTabControl1.Name = "vTabControl1";
			this.vTabControl1.SelectedIndex = 0;
			this.vTabControl1.Size = new Size(829, 285);
			this.vTabControl1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.vTabControl1, "");
			this.vTabPage1.Controls.Add(this.browse1);
			this.vTabPage1.Controls.Add(this.vButtonCreate);
			this.vTabPage1.Controls.Add(this.vButtonModify);
			this.vTabPage1.Controls.Add(this.vButtonDelete);
			this.vTabPage1.Location = new Point(4, 22);
			this.vTabPage1.Name = "vTabPage1";
			this.vTabPage1.Size = new Size(821, 259);
			this.vTabPage1.TabIndex = 0;
			this.vTabPage1.Text = "Lignes de  commandes";
			this.vToolTip.SetToolTip(this.vTabPage1, "");
			this.vButtonFermer.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.vButtonFermer.DialogResult = DialogResult.Cancel;
			this.vButtonFermer.IconSize = 32;
			this.vButtonFermer.ImageAlign = ContentAlignment.MiddleLeft;
			this.vButtonFermer.ImageFromIconPack = "Fermer";
			this.vButtonFermer.Location = new Point(666, 303);
			this.vButtonFermer.MultiLineLabel = true;
			this.vButtonFermer.Name = "vButtonFermer";
			this.vButtonFermer.Size = new Size(175, 23);
			this.vButtonFermer.TabIndex = 3;
			this.vButtonFermer.Text = "&Enregistrer comme brouillon";
			this.vToolTip.SetToolTip(this.vButtonFermer, "");
			this.vButtonFermer.UseVisualStyleBackColor = true;
			this.vButtonFermer.Click += this.vButtonFermer_Click;
			this.vButtonValider.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.vButtonValider.DialogResult = DialogResult.OK;
			this.vButtonValider.IconSize = 32;
			this.vButtonValider.ImageAlign = ContentAlignment.MiddleLeft;
			this.vButtonValider.ImageFromIconPack = "Appliquer";
			this.vButtonValider.Location = new Point(585, 303);
			this.vButtonValider.MultiLineLabel = true;
			this.vButtonValider.Name = "vButtonValider";
			this.vButtonValider.Size = new Size(75, 23);
			this.vButtonValider.TabIndex = 4;
			this.vButtonValider.Text = "Clô&turer";
			this.vToolTip.SetToolTip(this.vButtonValider, "Valide les commandes, il ne sera plus possible de les modifier, mais seulement d’annuler des pièces.");
			this.vButtonValider.UseVisualStyleBackColor = true;
			this.vButtonValider.Click += this.vButtonValider_Click;
			base.AcceptButton = this.vButtonCreate;
			base.AutoScaleMode = AutoScaleMode.None;
			base.CancelButton = this.vButtonFermer;
			base.ClientSize = new Size(854, 338);
			base.Controls.Add(this.vButtonValider);
			base.Controls.Add(this.vButtonFermer);
			base.Controls.Add(this.vTabControl1);
			base.Controls.Add(this.avMagasin1);
			base.MinimumSize = new Size(358, 266);
			base.Name = "LignesCommande";
			this.Text = "Commandes";
			this.vToolTip.SetToolTip(this, "");
			base.Shown += this.LignesCommande_Shown;
			this.vTabControl1.ResumeLayout(false);
			this.vTabPage1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Set only by the second constructor. It drives the automatic create click and
		/// SetAgainFlag, and is cleared after its first use.
		/// </summary>
		private bool _GetIfWantToBeRecalled;

		/// <summary>
		/// Stays 0 until the first DetailsLignesCommande_Shown call. Until then, store changes do
		/// not refresh the list.
		/// </summary>
		private int _Test;

		private GenericLieurFiche _Lieur;

		/// <summary>
		/// The header number used by the base check in _CheckRights.
		/// </summary>
		private long? _LastNo_EntCde;

		private DatasCdeRec _DatasCdeRec;

		/// <summary>
		/// True when _CheckRights locked the header. It overrides the button states chosen on
		/// selection.
		/// </summary>
		private bool _EntLock;

		private IContainer components;

		private VButtonTemplate vButtonDelete;

		private VButtonTemplate vButtonModify;

		private VButtonTemplate vButtonCreate;

		private BrowseColumnHeader browseColumnHeaderLigCde0;

		private BrowseColumnHeader browseColumnHeaderLigCde3;

		private BrowseColumnHeader browseColumnHeaderLigCde4;

		private BrowseColumnHeader browseColumnHeaderLigCde5;

		private BrowseColumnHeader browseColumnHeaderLigCde6;

		private BrowseColumnHeader browseColumnHeaderLigCde7;

		private BrowseColumnHeader bPa;

		private BrowseColumnHeader bPv;

		private BrowseColumnHeader bPvHT;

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

		private AvMagasin avMagasin1;

		private Browse.Browse browse1;

		private BrowseColumnHeader browseColumnHeaderLigCde10;

		private VTabControl vTabControl1;

		private VTabPage vTabPage1;

		private VButton vButtonFermer;

		private VButton vButtonValider;

		private BrowseColumnHeader bPam;

		private BrowseColumnHeader bPvm;

		private BrowseColumnHeader bCodeRef;
	}
}
