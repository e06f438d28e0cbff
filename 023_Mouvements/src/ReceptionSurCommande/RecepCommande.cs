/*
 * Receives goods against a purchase order. A browse list shows the order's lines, filtered by SQL.
 * The user picks a scope (the whole order, a line range for one order shop, or the rows selected
 * in the list) and an automatic or manual mode. Assigning EntCdeMvt, normally through
 * SetBrowseContext, sets the list filter and the two shop pickers, and it must happen before any
 * other handler runs. On OK the scope becomes a WHERE clause through
 * MetierRecCde.ReceptionAutoWhere. Automatic mode then runs ReceptionAuto inside SGBDM.Action.
 * Manual mode queues the lines that still have quantity to receive and opens one ModificationCde
 * per line, chained through ApresParentReactive. The user's choices are kept in ConfortParams
 * under the form's save name.
 */
using LanveTo;
using AvForm;
using AvForm.VirtualForms;
using TelleLio;
using TelleLio.Lieur;
using AvTextBox;
using Browse;
using DesignProgress;
using LienSGBDM;
using logger;
using Listes;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TemplateRecord;
using utilitaires;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements.ReceptionSurCommande
{
	internal class RecepCommande : BrowseForm
	{
		/// <summary>
		/// Binder built in the constructor over browseLigCde, with 0 passed, after every column has
		/// been formatted.
		/// </summary>
		private GenericLieurFiche _Lieur;

		/// <summary>
		/// Order context for the whole form; it stays null until EntCdeMvt is assigned, and most
		/// handlers dereference it without a check.
		/// </summary>
		private TEntCdeMvt _EntCdeMvt = null;

		/// <summary>
		/// Marker shown on the list when the selection scope has no valid selection; each path
		/// closes and clears the old one before showing a new one, and FormClosed closes it too.
		/// </summary>
		private VCtrlHotSpot _HotSpotList;

		/// <summary>
		/// Queue of order-line ids (no_ligcde as strings) filled by CodeManuel; _AppelModification
		/// takes ids from the front until the queue is empty.
		/// </summary>
		private List<string> _ListLigCde = new List<string>();

		/// <summary>
		/// Marker on the start-line field; vBOk_Click closes it on every click before validating
		/// again.
		/// </summary>
		private VCtrlHotSpot _Buff1;

		/// <summary>
		/// Marker on the end-line field, handled the same way as _Buff1.
		/// </summary>
		private VCtrlHotSpot _Buff2;

		private IContainer components;

		private VButtonTemplate vBClose;

		private VButtonTemplate vBOk;

		private VTabControl vTabControl1;

		private VTabPage vTabPage1;

		private VRadioButton vRadioSelection;

		private VRadioButton vRadioMag;

		private VRadioButton vRadioAllcde;

		private VPanel vPanel1;

		private VRadioButton vRadioAuto;

		private VRadioButton vRadioManuel;

		private VCheckBox vCheckAffiche;

		private ControlCode vLigneFin;

		private ControlCode vLigneDeb;

		private VLabel vLabel2;

		private VLabel vLabel1;

		private AvMagasin avMagasinRec;

		private VSeparator vSeparator2;

		private VSeparator vSeparator1;

		private VLabel vLabel3;

		private VLabel vLabel4;

		private AvMagasin avMagasinCde;

		private VButton vBRLigFin;

		private VButton vBRLigDeb;

		private Browse.Browse browseLigCde;

		private BrowseColumnHeader bColumnLigCdeCodeLigne;

		private BrowseColumnHeader bColumnLigCdeCodeMod;

		private BrowseColumnHeader bColumnLigCdeRFS;

		private BrowseColumnHeader bColumnLigCdeDateLiv;

		private BrowseColumnHeader bColumnLigCdeQtCde;

		private BrowseColumnHeader bColumnLigCdeQtRest;

		private BrowseColumnHeader bColumnLigCdeQtRLiv;

		private BrowseColumnHeader bColumnLigCdeQtAnn;

		private BrowseColumnHeader bColumnLigCdePa;

		private BrowseColumnHeader bColumnLigCdePv;

		private BrowseColumnHeader bColumnLigCdeLibMod;

		private BrowseColumnHeader bColumnLigCdeLibCrit;

		private BrowseColumnHeader bColumnLigCdeCategorie1;

		private BrowseColumnHeader bColumnLigCdeCategorie2;

		private BrowseColumnHeader bColumnLigCdeCategorie3;

		private BrowseColumnHeader bColumnLigCdeCategorie4;

		private BrowseColumnHeader bColumnLigCdeSaison;

		private BrowseColumnHeader bColumnLigCdeCollection;

		private BrowseColumnHeader bColumnLigCdeMarque;

		private BrowseColumnHeader bColumnLigCdeMag;

		private VLabel vLabel5;

		private VSeparator vSeparator3;

		private BrowseColumnHeader bPam;

		private BrowseColumnHeader bPvm;

		private BrowseColumnHeader bCodeRef;

		public TEntCdeMvt EntCdeMvt
		{
			get
			{
				return _EntCdeMvt;
			}
			set
			{
				// The field must be stored before _Filtre runs, because the filter reads
				// AllMagasin, EntMultiCde and No_EntCde from it.
				_EntCdeMvt = value;
				_Filtre();
				// The whole shop setup runs while holding a lock on the order's ListMag; the early
				// return below still releases the lock.
				lock (_EntCdeMvt.ListMag)
				{
					foreach (InfosReaders.InfosMagasin MagasinsDispo in avMagasinCde.MagasinsDispo)
					{
						// In the order-shop picker, only the shops found in ListMag stay active.
						avMagasinCde.SetActivity(MagasinsDispo, _EntCdeMvt.ListMag.Contains(MagasinsDispo.NoMagasin));
					}
					// In PriorisationMagasin mode the order's own shops are passed to the
					// reception picker with false; in any other mode every shop is made active
					// there.
					if (_EntCdeMvt.AllMagasin == RepCommon.TSaisieRecCde.PriorisationMagasin)
					{
						avMagasinRec.SetActivity(_EntCdeMvt.ListMag, false);
					}
					else
					{
						avMagasinRec.SetAllMagasinActive();
					}
					// The picker starts on the home shop, and the order's shop replaces it only
					// when No_MagasinCde is not empty.
					avMagasinCde.SetHome();
					if (_EntCdeMvt.No_MagasinCde != "")
					{
						avMagasinCde.SetNoMagasin(_EntCdeMvt.No_MagasinCde, false);
					}
					// By default the reception shop mirrors the order shop; the blocks below can
					// override it.
					avMagasinRec.SelectedMagasin = avMagasinCde.SelectedMagasin;
					if (_EntCdeMvt.MetierEntrer != null)
					{
						// When the reception entity already has a header number, No_MagasinRec is
						// applied even if it is empty, and the method returns at once.
						long? oneNoEntete = _EntCdeMvt.MetierEntrer.GetOneNoEntete();
						if (oneNoEntete.HasValue)
						{
							avMagasinRec.SetNoMagasin(_EntCdeMvt.No_MagasinRec, false);
							return;
						}
					}
					if (_EntCdeMvt.No_MagasinRec != "")
					{
						avMagasinRec.SetNoMagasin(_EntCdeMvt.No_MagasinRec, false);
					}
				}
			}
		}

		/// <summary>
		/// Each column gets a fixed format type plus the alias strings passed with it, for example
		/// "l" for the line-code column; this must run after InitializeComponent has created the
		/// columns.
		/// </summary>
		public RecepCommande()
		{
			InitializeComponent();
			AutoFormat.ForceFormat(bColumnLigCdeCodeLigne, Browse.FormatHeaderType.LigneDeCommande, "l");
			AutoFormat.ForceFormat(bColumnLigCdeCodeMod, Browse.FormatHeaderType.ModeleComplet, "m", "n1", "n2", "n3", "n4", "c");
			AutoFormat.ForceFormat(bCodeRef, Browse.FormatHeaderType.ReferenceFourni, "m", "c");
			AutoFormat.ForceFormat(bColumnLigCdeCategorie1, Browse.FormatHeaderType.CategorieTarif1, "c1");
			AutoFormat.ForceFormat(bColumnLigCdeCategorie2, Browse.FormatHeaderType.CategorieTarif2, "c2");
			AutoFormat.ForceFormat(bColumnLigCdeCategorie3, Browse.FormatHeaderType.CategorieTarif3, "c3");
			AutoFormat.ForceFormat(bColumnLigCdeCategorie4, Browse.FormatHeaderType.CategorieTarif4, "c4");
			AutoFormat.ForceFormat(bColumnLigCdeSaison, Browse.FormatHeaderType.SaisonTarif, "s");
			AutoFormat.ForceFormat(bColumnLigCdeCollection, Browse.FormatHeaderType.Collection, "col");
			AutoFormat.ForceFormat(bColumnLigCdeRFS, Browse.FormatHeaderType.SousFamille, "rfs");
			AutoFormat.ForceFormat(bColumnLigCdeMarque, Browse.FormatHeaderType.Marque, "mf");
			AutoFormat.ForceFormat(bColumnLigCdeLibMod, Browse.FormatHeaderType.Modele, "m");
			AutoFormat.ForceFormat(bColumnLigCdeLibCrit, Browse.FormatHeaderType.CritereModele, "c");
			AutoFormat.ForceFormat(bColumnLigCdePa, Browse.FormatHeaderType.Montant, "mag");
			AutoFormat.ForceFormat(bColumnLigCdePv, Browse.FormatHeaderType.Montant, "mag");
			AutoFormat.ForceFormat(bColumnLigCdeMag, Browse.FormatHeaderType.Magasin, "mag");
			AutoFormat.ForceFormat(bPam, Browse.FormatHeaderType.Montant, "mag");
			AutoFormat.ForceFormat(bPvm, Browse.FormatHeaderType.Montant, "mag");
			_Lieur = GenericLieurFiche.CreateForAddCol(browseLigCde, 0);
		}

		private void vBClose_Click(object sender, EventArgs e)
		{
			((Form)this).Close();
		}

		private void vBRLigDeb_Click(object sender, EventArgs e)
		{
			// Opens a line picker owned by this form; the chosen line is read back when this form
			// is reactivated.
			SelectLigneCde selectLigneCde = new SelectLigneCde();
			selectLigneCde.EntCdeMvt = _EntCdeMvt;
			selectLigneCde.ApresParentReactive += SelectLigneCde_ApresParentReactive;
			((VForm)selectLigneCde).ShowOwned((Form)(object)this);
		}

		private void SelectLigneCde_ApresParentReactive(object sender, EventArgs e)
		{
			SelectLigneCde selectLigneCde = (SelectLigneCde)sender;
			if (((Form)(object)selectLigneCde).DialogResult == DialogResult.OK)
			{
				// The picked line becomes the start of the range and its shop becomes the order
				// shop. The end is raised when needed so the range is never inverted: start 12
				// with end 5 gives end 12.
				vLigneDeb.Value = selectLigneCde.Code_Ligne;
				avMagasinCde.SetNoMagasin(selectLigneCde.No_Magasin, false);
				if (vLigneFin.Value < vLigneDeb.Value)
				{
					vLigneFin.Value = vLigneDeb.Value;
				}
			}
		}

		private void vBRLigFin_Click(object sender, EventArgs e)
		{
			// Same picker as vBRLigDeb_Click, but its answer sets the end of the range.
			SelectLigneCde selectLigneCde = new SelectLigneCde();
			selectLigneCde.EntCdeMvt = _EntCdeMvt;
			selectLigneCde.ApresParentReactive += SelectLigneCde_ApresParentReactive2;
			((VForm)selectLigneCde).ShowOwned((Form)(object)this);
		}

		private void SelectLigneCde_ApresParentReactive2(object sender, EventArgs e)
		{
			SelectLigneCde selectLigneCde = (SelectLigneCde)sender;
			if (((Form)(object)selectLigneCde).DialogResult == DialogResult.OK)
			{
				// Mirror of the start case: end 5 with start 12 lowers the start to 5.
				vLigneFin.Value = selectLigneCde.Code_Ligne;
				avMagasinCde.SetNoMagasin(selectLigneCde.No_Magasin, false);
				if (vLigneFin.Value < vLigneDeb.Value)
				{
					vLigneDeb.Value = vLigneFin.Value;
				}
			}
		}

		/// <summary>
		/// Keeps start ≤ end after the end field is edited by hand, by pulling the start down.
		/// </summary>
		private void LigneFin_Validated(object sender, EventArgs e)
		{
			if (vLigneFin.Value < vLigneDeb.Value)
			{
				vLigneDeb.Value = vLigneFin.Value;
			}
		}

		/// <summary>
		/// Keeps start ≤ end after the start field is edited by hand, by pushing the end up.
		/// </summary>
		private void Lignedeb_Validated(object sender, EventArgs e)
		{
			if (vLigneFin.Value < vLigneDeb.Value)
			{
				vLigneFin.Value = vLigneDeb.Value;
			}
		}

		/// <summary>
		/// Builds the extra WHERE clause for the list. Single quotes in the id are doubled before
		/// it is embedded. In PriorisationMagasin mode the filter uses the order group (entmulti);
		/// in other modes it uses the single order (no_entcde).
		/// </summary>
		private void _Filtre()
		{
			string text = "";
			if (_EntCdeMvt.AllMagasin == RepCommon.TSaisieRecCde.PriorisationMagasin)
			{
				text = $"e.annulation = false and e.entmulti = '{Convert.ToString(_EntCdeMvt.EntMultiCde).Replace("'", "''")}'";
			}
			else
			{
				text = $"e.annulation = false and e.no_entcde = '{Convert.ToString(_EntCdeMvt.No_EntCde).Replace("'", "''")}'";
			}
			if (!((CheckBox)vCheckAffiche).Checked)
			{
				// With the box unchecked, fully handled lines are hidden. For example qt_cde 10,
				// qt_liv 6, qt_ann 4 gives 0, so that line is dropped.
				text += " AND l.qt_cde - l.qt_liv - l.qt_ann > 0";
			}
			// The list is regenerated only when the clause actually changed, which avoids a reload
			// when the same context is set again.
			if (text != browseLigCde.SqlAddWhere)
			{
				browseLigCde.SqlAddWhere = text;
				((ListeAvecBouton)browseLigCde).GeneListe();
			}
		}

		private void vCheckAffiche_CheckedChanged(object sender, EventArgs e)
		{
			_Filtre();
		}

		/// <summary>
		/// Enables controls from the order's entry mode and the chosen scope. FormurleResa turns
		/// off automatic mode and forces manual. Each of the three listed modes disables the
		/// reception shop; any other AllMagasin value leaves those two controls as they were.
		/// </summary>
		private void _ControlAffiche()
		{
			switch (_EntCdeMvt.AllMagasin)
			{
			case RepCommon.TSaisieRecCde.ReceptionSeule:
				((Control)vRadioAuto).Enabled = true;
				avMagasinRec.Enabled = false;
				break;
			case RepCommon.TSaisieRecCde.PriorisationMagasin:
				((Control)vRadioAuto).Enabled = true;
				avMagasinRec.Enabled = false;
				break;
			case RepCommon.TSaisieRecCde.FormurleResa:
				((Control)vRadioAuto).Enabled = false;
				((RadioButton)vRadioManuel).Checked = true;
				avMagasinRec.Enabled = false;
				break;
			}
			// The line range, its picker buttons and the order shop can be edited only in the
			// per-shop scope.
			if (((RadioButton)vRadioMag).Checked)
			{
				avMagasinCde.Enabled = true;
				((Control)vLigneDeb).Enabled = true;
				((Control)vLigneFin).Enabled = true;
				((Control)vBRLigDeb).Enabled = true;
				((Control)vBRLigFin).Enabled = true;
			}
			else
			{
				avMagasinCde.Enabled = false;
				((Control)vLigneDeb).Enabled = false;
				((Control)vLigneFin).Enabled = false;
				((Control)vBRLigDeb).Enabled = false;
				((Control)vBRLigFin).Enabled = false;
			}
			// Multi-selection in the list is on only in the selection scope.
			if (((RadioButton)vRadioSelection).Checked)
			{
				browseLigCde.MultiSelect = true;
			}
			else
			{
				browseLigCde.MultiSelect = false;
			}
		}

		private void vRadio_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged fires for both the radio being cleared and the one being set; acting
			// only on the set one runs _ControlAffiche once per switch.
			if (((RadioButton)(object)(VRadioButton)sender).Checked)
			{
				_ControlAffiche();
			}
		}

		private void RecepCommande_ApresLectureXml(object sender, EventArgs e)
		{
			// Restores the saved choices, defaulting to manual mode, received lines hidden and
			// whole-order scope. Checking a scope radio here also triggers _ControlAffiche through
			// vRadio_CheckedChanged.
			if ((bool)Parametre.CurrentUser.ConfortParams.GetParam(base.NomDeSauveGarde, "Automatique", (object)false))
			{
				((RadioButton)vRadioAuto).Checked = true;
			}
			else
			{
				((RadioButton)vRadioManuel).Checked = true;
			}
			((CheckBox)vCheckAffiche).Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(base.NomDeSauveGarde, "Affiche", (object)false);
			// Codes 0, 1 and 2 match the mapping written in AvantSauvegardXml; any other stored
			// value leaves the scope radios as they are.
			switch ((int)Parametre.CurrentUser.ConfortParams.GetParam(base.NomDeSauveGarde, "OptionDeSaisie", (object)0))
			{
			case 0:
				((RadioButton)vRadioAllcde).Checked = true;
				break;
			case 1:
				((RadioButton)vRadioMag).Checked = true;
				break;
			case 2:
				((RadioButton)vRadioSelection).Checked = true;
				break;
			}
		}

		private void RecepCommande_AvantSauvegardXml(object sender, EventArgs e)
		{
			// Stores the mode, the display box and the scope code under the form's save name, so
			// that ApresLectureXml can restore them.
			Parametre.CurrentUser.ConfortParams.SetParam(base.NomDeSauveGarde, "Automatique", (object)((RadioButton)vRadioAuto).Checked);
			Parametre.CurrentUser.ConfortParams.SetParam(base.NomDeSauveGarde, "Affiche", (object)((CheckBox)vCheckAffiche).Checked);
			// 0 = whole order, 1 = per shop, 2 = list selection; it stays 0 if no scope radio is
			// checked.
			int num = 0;
			if (((RadioButton)vRadioAllcde).Checked)
			{
				num = 0;
			}
			else if (((RadioButton)vRadioMag).Checked)
			{
				num = 1;
			}
			else if (((RadioButton)vRadioSelection).Checked)
			{
				num = 2;
			}
			Parametre.CurrentUser.ConfortParams.SetParam(base.NomDeSauveGarde, "OptionDeSaisie", (object)num);
		}

		private void avMagasinCde_DataChanged(object sender, EventArgs e)
		{
			// Keeps the reception shop following the order shop whenever the order shop changes.
			avMagasinRec.SelectedMagasin = avMagasinCde.SelectedMagasin;
		}

		private void vBOk_Click(object sender, EventArgs e)
		{
			// Clears the markers left by the previous click so that only current errors are shown.
			if (_Buff1 != null)
			{
				((VVirtualForm)_Buff1).Close();
				_Buff1 = null;
			}
			if (_Buff2 != null)
			{
				((VVirtualForm)_Buff2).Close();
				_Buff2 = null;
			}
			// Each failed check sets this flag while the remaining checks still run, so the user
			// sees every marker in one pass; nothing is received while it is set.
			bool flag = false;
			List<long> list = null;
			int noOptionDeSaisie = 0;
			long? num = null;
			long? num2 = default(long?);
			if (((RadioButton)vRadioAllcde).Checked)
			{
				noOptionDeSaisie = 0;
				// The whole-order scope takes both shops from the order context and ignores the
				// pickers.
				num = Convert.ToInt64(_EntCdeMvt.No_MagasinRec);
				num2 = Convert.ToInt64(_EntCdeMvt.No_MagasinCde);
			}
			else if (((RadioButton)vRadioMag).Checked)
			{
				// An empty choice or "0" counts as no shop chosen.
				if (avMagasinRec.Choix == "" || avMagasinRec.Choix == "0")
				{
					avMagasinRec.CheckMustExist(true);
					flag = true;
				}
				noOptionDeSaisie = 1;
				// The range needs non-zero bounds with start ≤ end. Start 0 flags the start field;
				// start 8 with end 5 flags both fields.
				if (vLigneDeb.Value == 0L || vLigneDeb.Value > vLigneFin.Value)
				{
					_Buff1 = new VCtrlHotSpot(vLigneDeb, 150994946);
					flag = true;
				}
				if (vLigneFin.Value == 0L || vLigneFin.Value < vLigneDeb.Value)
				{
					_Buff2 = new VCtrlHotSpot(vLigneFin, 150994946);
					flag = true;
				}
				if (avMagasinCde.Choix == "" || avMagasinCde.Choix == "0")
				{
					avMagasinCde.CheckMustExist(true);
					flag = true;
				}
				// An empty choice becomes a null string, which Convert.ToInt64 turns into 0; this
				// case is already flagged above.
				num = Convert.ToInt64(avMagasinRec.Choix == "" ? null : avMagasinRec.Choix);
				num2 = Convert.ToInt64(avMagasinCde.Choix == "" ? null : avMagasinCde.Choix);
			}
			else if (((RadioButton)vRadioSelection).Checked)
			{
				noOptionDeSaisie = 2;
				if (_HotSpotList != null)
				{
					((VVirtualForm)_HotSpotList).Close();
					_HotSpotList = null;
				}
				// A selection is accepted only if SelectValide passes and at least one internal id
				// comes back.
				if (!((ListeAvecBouton)browseLigCde).SelectValide())
				{
					_HotSpotList = new VCtrlHotSpot(browseLigCde, 150994945);
					flag = true;
				}
				else
				{
					string[] selectedNoInterne = ((ListeAvecBouton)browseLigCde).GetSelectedNoInterne();
					if (selectedNoInterne != null && selectedNoInterne.Length != 0)
					{
						list = new List<long>();
						string[] array = selectedNoInterne;
						foreach (string text in array)
						{
							// Selected rows carry their ids as strings, which are parsed to long
							// for ReceptionAutoWhere.
							list.Add(Convert.ToInt64(text));
						}
					}
					else
					{
						_HotSpotList = new VCtrlHotSpot(browseLigCde, 150994945);
						flag = true;
					}
				}
				num = Convert.ToInt64(_EntCdeMvt.No_MagasinRec);
				num2 = Convert.ToInt64(_EntCdeMvt.No_MagasinCde);
			}
			if (!flag)
			{
				if (_HotSpotList != null)
				{
					((VVirtualForm)_HotSpotList).Close();
					_HotSpotList = null;
				}
				string querywhere = "";
				// PriorisationMagasin passes the order group and no order number; the other modes
				// pass the order number and no group. The line range is always passed, and the
				// per-scope code decides what ReceptionAutoWhere uses.
				if (_EntCdeMvt.AllMagasin == RepCommon.TSaisieRecCde.PriorisationMagasin)
				{
					querywhere = MetierRecCde.ReceptionAutoWhere(noOptionDeSaisie, Convert.ToInt64(_EntCdeMvt.EntMultiCde), null, list, num2, vLigneDeb.Value, vLigneFin.Value);
				}
				else
				{
					querywhere = MetierRecCde.ReceptionAutoWhere(noOptionDeSaisie, null, Convert.ToInt64(_EntCdeMvt.No_EntCde), list, num2, vLigneDeb.Value, vLigneFin.Value);
				}
				// Kept in a local so the delegate can replace it with a newly created entity and
				// the completion delegate can store that entity back into the context.
				MetierEntrer metierentrerliv = _EntCdeMvt.MetierEntrer;
				if (((RadioButton)vRadioAuto).Checked)
				{
					SGBDM.Action(((Control)(object)this).FindForm(), delegate(ContexteFrontEnd c)
					{
						metierentrerliv = MetierEntrerLiv(c, metierentrerliv);
						if (_EntCdeMvt.AllMagasin == RepCommon.TSaisieRecCde.PriorisationMagasin)
						{
							// In PriorisationMagasin mode no reception shop is given to
							// ReceptionAuto.
							metierentrerliv.ReceptionAuto((ContexteMetier)(object)c, null, querywhere);
						}
						else
						{
							metierentrerliv.ReceptionAuto((ContexteMetier)(object)c, num, querywhere);
						}
					}, delegate(Traitment t)
					{
						// Completion step: saves the entity, marks the entry as done, keeps one
						// header number and reloads the list.
						_EntCdeMvt.MetierEntrer = metierentrerliv;
						_EngOk = true;
						_No_Interne = metierentrerliv.GetOneNoEntete();
						((ListeAvecBouton)browseLigCde).GeneListe();
					}, (Func<Traitment, Exception, bool>)null, true);
				}
				else
				{
					// Manual mode hands the chosen reception shop and the clause to CodeManuel.
					CodeManuel(num, querywhere);
				}
			}
		}

		/// <summary>
		/// Returns the given entity, or creates a reception entity when it is null and copies the
		/// order's header values into it. An empty No_Fournisseur becomes null. AchatCentrale maps
		/// to ReceptionCentrale, and every other order type maps to ReceptionsFourn.
		/// </summary>
		private MetierEntrer MetierEntrerLiv(ContexteMetier ContecteMetier, MetierEntrer metierentrerliv)
		{
			if (metierentrerliv == null)
			{
				metierentrerliv = MetierEntrer.CreateReception(ContecteMetier);
				metierentrerliv.SetSaisieRecCde(_EntCdeMvt.AllMagasin);
				metierentrerliv.SetAllLibelle(_EntCdeMvt.Libelle);
				metierentrerliv.SetAllMemo(_EntCdeMvt.Memo);
				metierentrerliv.SetAllFrais(_EntCdeMvt.Frais);
				metierentrerliv.SetAllCoefPa(_EntCdeMvt.CoefPa);
				metierentrerliv.SetAllDateEnt(_EntCdeMvt.DateMvt);
				metierentrerliv.SetAllMulti(false);
				metierentrerliv.SetAllParite(0m);
				metierentrerliv.SetAllNoCollection(Convert.ToInt64(_EntCdeMvt.No_Collection));
				metierentrerliv.SetAllNoFournisseur(_EntCdeMvt.No_Fournisseur == "" ? (long?)null : Convert.ToInt64(_EntCdeMvt.No_Fournisseur));
				switch (_EntCdeMvt.TypeCde)
				{
				case RepCommon.TypeCde.Achat:
					metierentrerliv.SetAllFlagType(RepCommon.TypeMvt.ReceptionsFourn);
					break;
				case RepCommon.TypeCde.AchatCentrale:
					metierentrerliv.SetAllFlagType(RepCommon.TypeMvt.ReceptionCentrale);
					break;
				default:
					metierentrerliv.SetAllFlagType(RepCommon.TypeMvt.ReceptionsFourn);
					break;
				}
			}
			return metierentrerliv;
		}

		/// <summary>
		/// Fills _ListLigCde with the lines that still have quantity to receive and opens the first
		/// editor. When magrec is null, ReceptionManuelInit is skipped and the lines are only read.
		/// </summary>
		private void CodeManuel(long? magrec, string querywhere)
		{
			lock (this)
			{
				_ListLigCde.Clear();
				MetierEntrer metierentrerliv = _EntCdeMvt.MetierEntrer;
				SGBDM.Action(((Control)(object)this).FindForm(), delegate(ContexteFrontEnd c)
				{
					metierentrerliv = MetierEntrerLiv(c, metierentrerliv);
					if (magrec.HasValue)
					{
						metierentrerliv.ReceptionManuelInit((ContexteMetier)(object)c, magrec, querywhere);
					}
					// Sums the remaining quantity over each line's detail rows and keeps lines
					// above zero, ordered by shop code then line code. For example, details
					// 5-2-1=2 and 3-3-0=0 sum to 2, so the line is kept.
					c.SQLReader(string.Format("SELECT l.no_ligcde, l.code_ligne, m.code_magasin, SUM(d.qt_cde - d.qt_liv - d.qt_ann) AS cde FROM detcde AS d LEFT JOIN ligcde AS l ON(l.no_ligcde = d.no_ligcde) LEFT JOIN entcde AS e ON(l.no_entcde = e.no_entcde) LEFT JOIN magasin AS m ON(e.no_magasin = m.no_magasin) WHERE {0} GROUP BY l.no_ligcde, l.code_ligne, m.code_magasin HAVING SUM(d.qt_cde - d.qt_liv - d.qt_ann) > 0 ORDER BY m.code_magasin, l.code_ligne", querywhere), delegate(SQLReaderResult data)
					{
						_ListLigCde.Add(data.DataReader.GetString(0));
					});
				}, delegate
				{
					// The entity is stored before the editor opens, because the editor receives
					// _EntCdeMvt as its context.
					_EntCdeMvt.MetierEntrer = metierentrerliv;
					if (_ListLigCde.Count > 0)
					{
						_AppelModification();
					}
				}, (Func<Traitment, Exception, bool>)null, true);
			}
		}

		/// <summary>
		/// Deselects list rows whose id is not queued, then opens ModificationCde on the id at the
		/// front of the queue. The queue [41, 57] opens 41, leaves [57] and sets the again flag.
		/// </summary>
		private void _AppelModification()
		{
			List<BListViewItem> list = new List<BListViewItem>();
			foreach (BListViewItem item in ((BListView)browseLigCde).GetMultiSelect().Select(i => browseLigCde.Items[i]))
			{
				// The row id is read from the cell just after the last visible column.
				string text = Convert.ToString(item.data[browseLigCde.Columns.Count].donnee);
				if (!_ListLigCde.Contains(text))
				{
					list.Add(item);
				}
			}
			foreach (BListViewItem item2 in list)
			{
				((BListView)browseLigCde).SetAnnuleMultiSelect(item2);
			}
			if (list.Count > 0)
			{
				((BListView)browseLigCde).Invalidate();
			}
			ModificationCde modificationCde = new ModificationCde();
			((IBrowseRecordFormTemplate)(object)modificationCde).SetBrowseContext((object)new object[4]
			{
				_EntCdeMvt,
				"",
				"",
				_ListLigCde[0]
			});
			((VForm)modificationCde).ApresParentReactive += ModificationCde_ApresParentReactive;
			// The id is removed before the editor is shown, so the reactivation handler sees only
			// the lines still to do.
			_ListLigCde.RemoveAt(0);
			if (_ListLigCde.Count > 0)
			{
				((IBrowseRecordFormTemplate)(object)modificationCde).SetAgainFlag(true);
			}
			else
			{
				((IBrowseRecordFormTemplate)(object)modificationCde).SetAgainFlag(false);
			}
			((VForm)modificationCde).ShowOwned((Form)(object)this);
		}

		/// <summary>
		/// Runs when an editor closes. A validated record sets _EngOk. If the editor does not ask
		/// to be recalled, the list is reloaded and the remaining queue is not opened; otherwise
		/// the next queued line opens. Any exception is logged, not thrown.
		/// </summary>
		private void ModificationCde_ApresParentReactive(object sender, EventArgs e)
		{
			try
			{
				IBrowseRecordFormTemplate contain = ((IBrowseRecordFormTemplateContainer)sender).GetContain();
				if (contain.GetIfRecordValidated())
				{
					_EngOk = true;
				}
				if (!contain.GetIfWantToBeRecalled())
				{
					((ListeAvecBouton)browseLigCde).GeneListe();
				}
				else if (_ListLigCde.Count > 0)
				{
					_AppelModification();
				}
			}
			catch (Exception value)
			{
				logger.ULog.AppLog.Error(value);
			}
		}

		private void RecepCommande_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Closes the list marker so that it does not outlive the form.
			if (_HotSpotList != null)
			{
				((VVirtualForm)_HotSpotList).Close();
				_HotSpotList = null;
			}
		}

		public override void SetBrowseContext(object Data)
		{
			// Routes the context through the EntCdeMvt setter so the filter and the shop pickers
			// are set; Data must be a TEntCdeMvt or the cast throws.
			EntCdeMvt = (TEntCdeMvt)Data;
		}

		private void browseLigCde_DoubleClick(object sender, EventArgs e)
		{
			// Manual mode with the selection scope sends the selected rows straight to CodeManuel.
			// Automatic mode with the selection scope behaves like pressing OK. Any other
			// combination does nothing.
			if (!((RadioButton)vRadioAuto).Checked && ((RadioButton)vRadioSelection).Checked)
			{
				lock (this)
				{
					if (_HotSpotList != null)
					{
						((VVirtualForm)_HotSpotList).Close();
						_HotSpotList = null;
					}
					int noOptionDeSaisie = 2;
					List<long> list = null;
					string[] selectedNoInterne = ((ListeAvecBouton)browseLigCde).GetSelectedNoInterne();
					if (selectedNoInterne != null && selectedNoInterne.Length != 0)
					{
						list = new List<long>();
						string[] array = selectedNoInterne;
						foreach (string text in array)
						{
							list.Add(Convert.ToInt64(text));
						}
					}
					else
					{
						// An empty selection only shows the marker and returns.
						_HotSpotList = new VCtrlHotSpot(browseLigCde, 150994945);
						return;
					}
					string querywhere = "";
					if (_EntCdeMvt.AllMagasin == RepCommon.TSaisieRecCde.PriorisationMagasin)
					{
						// Here the order shop comes from the picker, while vBOk_Click takes it
						// from the context in this scope.
						querywhere = MetierRecCde.ReceptionAutoWhere(noOptionDeSaisie, Convert.ToInt64(_EntCdeMvt.EntMultiCde), null, list, Convert.ToInt64(avMagasinCde.Choix), vLigneDeb.Value, vLigneFin.Value);
					}
					else
					{
						querywhere = MetierRecCde.ReceptionAutoWhere(noOptionDeSaisie, null, Convert.ToInt64(_EntCdeMvt.No_EntCde), list, Convert.ToInt64(avMagasinCde.Choix), vLigneDeb.Value, vLigneFin.Value);
					}
					_ListLigCde.Clear();
					// A null reception shop makes CodeManuel only read and queue the lines,
					// without ReceptionManuelInit.
					CodeManuel(null, querywhere);
				}
			}
			else if (((RadioButton)vRadioAuto).Checked && ((RadioButton)vRadioSelection).Checked)
			{
				((VButton)vBOk).PerformClick();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer components before the base class disposes the form.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires every handler used above. It also sets NomDeSauveGarde to
		/// "receptioncommande", the key under which the saved choices are read and written, and
		/// gives the list its reference field l.no_ligcde and its column SQL.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RecepCommande));
			vBOk = new VButtonTemplate();
			vBClose = new VButtonTemplate();
			vCheckAffiche = new VCheckBox();
			vTabControl1 = new VTabControl();
			vTabPage1 = new VTabPage();
			vLabel5 = new VLabel();
			vBRLigFin = new VButton();
			vBRLigDeb = new VButton();
			vLabel4 = new VLabel();
			avMagasinCde = new AvMagasin();
			vSeparator2 = new VSeparator();
			vSeparator1 = new VSeparator();
			vLabel3 = new VLabel();
			vLigneFin = new ControlCode();
			vLigneDeb = new ControlCode();
			vLabel2 = new VLabel();
			vLabel1 = new VLabel();
			avMagasinRec = new AvMagasin();
			vPanel1 = new VPanel();
			vRadioAuto = new VRadioButton();
			vRadioManuel = new VRadioButton();
			vRadioSelection = new VRadioButton();
			vRadioMag = new VRadioButton();
			vRadioAllcde = new VRadioButton();
			vSeparator3 = new VSeparator();
			browseLigCde = new Browse.Browse();
			bColumnLigCdeCodeLigne = new BrowseColumnHeader();
			bColumnLigCdeMag = new BrowseColumnHeader();
			bColumnLigCdeCodeMod = new BrowseColumnHeader();
			bColumnLigCdeRFS = new BrowseColumnHeader();
			bColumnLigCdeDateLiv = new BrowseColumnHeader();
			bColumnLigCdeQtCde = new BrowseColumnHeader();
			bColumnLigCdeQtRLiv = new BrowseColumnHeader();
			bColumnLigCdeQtRest = new BrowseColumnHeader();
			bColumnLigCdeQtAnn = new BrowseColumnHeader();
			bColumnLigCdePa = new BrowseColumnHeader();
			bColumnLigCdePv = new BrowseColumnHeader();
			bColumnLigCdeLibCrit = new BrowseColumnHeader();
			bColumnLigCdeLibMod = new BrowseColumnHeader();
			bColumnLigCdeCategorie1 = new BrowseColumnHeader();
			bColumnLigCdeCategorie2 = new BrowseColumnHeader();
			bColumnLigCdeCategorie4 = new BrowseColumnHeader();
			bColumnLigCdeCategorie3 = new BrowseColumnHeader();
			bColumnLigCdeSaison = new BrowseColumnHeader();
			bColumnLigCdeCollection = new BrowseColumnHeader();
			bColumnLigCdeMarque = new BrowseColumnHeader();
			bPam = new BrowseColumnHeader();
			bPvm = new BrowseColumnHeader();
			bCodeRef = new BrowseColumnHeader();
			vTabControl1.SuspendLayout();
			vTabPage1.SuspendLayout();
			vPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// vBOk
			// 
			vBOk.ButtonTemplate = VButtonTemplateType.Valider;
			vBOk.Location = new Point(490, 377);
			vBOk.Name = "vBOk";
			vBOk.TabIndex = 3;
			vToolTip.SetToolTip(vBOk, "Valide les modifications et ferme la fenêtre");
			vBOk.UseVisualStyleBackColor = true;
			vBOk.Click += new EventHandler(vBOk_Click);
			// 
			// vBClose
			// 
			vBClose.ButtonTemplate = VButtonTemplateType.Fermer;
			vBClose.Location = new Point(571, 377);
			vBClose.Name = "vBClose";
			vBClose.TabIndex = 4;
			vToolTip.SetToolTip(vBClose, "Ferme la fenêtre");
			vBClose.UseVisualStyleBackColor = true;
			vBClose.Click += new EventHandler(vBClose_Click);
			// 
			// vCheckAffiche
			// 
			vCheckAffiche.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			vCheckAffiche.AutoSize = true;
			vCheckAffiche.BackColor = SystemColors.Control;
			vCheckAffiche.ImageFromIconPack = null;
			vCheckAffiche.Location = new Point(12, 383);
			vCheckAffiche.Name = "vCheckAffiche";
			vCheckAffiche.Size = new Size(241, 17);
			vCheckAffiche.TabIndex = 2;
			vCheckAffiche.Text = "Affic&her les lignes de commandes déjà reçues";
			vToolTip.SetToolTip(vCheckAffiche, "");
			vCheckAffiche.UseVisualStyleBackColor = true;
			vCheckAffiche.CheckedChanged += new EventHandler(vCheckAffiche_CheckedChanged);
			// 
			// vTabControl1
			// 
			vTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			vTabControl1.Controls.Add(vTabPage1);
			vTabControl1.Location = new Point(12, 12);
			vTabControl1.Name = "vTabControl1";
			vTabControl1.SelectedIndex = 0;
			vTabControl1.Size = new Size(634, 191);
			vTabControl1.TabIndex = 0;
			vToolTip.SetToolTip(vTabControl1, "");
			// 
			// vTabPage1
			// 
			vTabPage1.Controls.Add(vLabel5);
			vTabPage1.Controls.Add(vBRLigFin);
			vTabPage1.Controls.Add(vBRLigDeb);
			vTabPage1.Controls.Add(vLabel4);
			vTabPage1.Controls.Add(avMagasinCde);
			vTabPage1.Controls.Add(vSeparator2);
			vTabPage1.Controls.Add(vSeparator1);
			vTabPage1.Controls.Add(vLabel3);
			vTabPage1.Controls.Add(vLigneFin);
			vTabPage1.Controls.Add(vLigneDeb);
			vTabPage1.Controls.Add(vLabel2);
			vTabPage1.Controls.Add(vLabel1);
			vTabPage1.Controls.Add(avMagasinRec);
			vTabPage1.Controls.Add(vPanel1);
			vTabPage1.Controls.Add(vRadioSelection);
			vTabPage1.Controls.Add(vRadioMag);
			vTabPage1.Controls.Add(vRadioAllcde);
			vTabPage1.Controls.Add(vSeparator3);
			vTabPage1.Location = new Point(4, 22);
			vTabPage1.Name = "vTabPage1";
			vTabPage1.Size = new Size(626, 165);
			vTabPage1.TabIndex = 0;
			vTabPage1.Text = "Mode de saisie";
			vToolTip.SetToolTip(vTabPage1, "");
			// 
			// vLabel5
			// 
			vLabel5.AutoSize = true;
			vLabel5.BackColor = SystemColors.Control;
			vLabel5.ForeColor = SystemColors.WindowText;
			vLabel5.Location = new Point(12, 144);
			vLabel5.Name = "vLabel5";
			vLabel5.Size = new Size(59, 13);
			vLabel5.TabIndex = 15;
			vLabel5.Text = "Tarificati&on";
			vToolTip.SetToolTip(vLabel5, "");
			// 
			// vBRLigFin
			// 
			vBRLigFin.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			vBRLigFin.IconSize = 32;
			vBRLigFin.ImageFromIconPack = null;
			vBRLigFin.Location = new Point(550, 97);
			vBRLigFin.MultiLineLabel = true;
			vBRLigFin.Name = "vBRLigFin";
			vBRLigFin.Size = new Size(20, 21);
			vBRLigFin.TabIndex = 13;
			vBRLigFin.TabStop = false;
			vBRLigFin.Text = "?";
			vToolTip.SetToolTip(vBRLigFin, "");
			vBRLigFin.UseVisualStyleBackColor = true;
			vBRLigFin.Click += new EventHandler(vBRLigFin_Click);
			// 
			// vBRLigDeb
			// 
			vBRLigDeb.Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
			vBRLigDeb.IconSize = 32;
			vBRLigDeb.ImageFromIconPack = null;
			vBRLigDeb.Location = new Point(550, 71);
			vBRLigDeb.MultiLineLabel = true;
			vBRLigDeb.Name = "vBRLigDeb";
			vBRLigDeb.Size = new Size(20, 21);
			vBRLigDeb.TabIndex = 10;
			vBRLigDeb.TabStop = false;
			vBRLigDeb.Text = "?";
			vToolTip.SetToolTip(vBRLigDeb, "");
			vBRLigDeb.UseVisualStyleBackColor = true;
			vBRLigDeb.Click += new EventHandler(vBRLigDeb_Click);
			// 
			// vLabel4
			// 
			vLabel4.AutoSize = true;
			vLabel4.BackColor = SystemColors.Control;
			vLabel4.ForeColor = SystemColors.WindowText;
			vLabel4.Location = new Point(306, 49);
			vLabel4.Name = "vLabel4";
			vLabel4.Size = new Size(122, 13);
			vLabel4.TabIndex = 6;
			vLabel4.Text = "Ma&gasin de commandes";
			vToolTip.SetToolTip(vLabel4, "");
			// 
			// avMagasinCde
			// 
			avMagasinCde.BackColor = SystemColors.Control;
			avMagasinCde.HideCheckBox = true;
			avMagasinCde.Location = new Point(437, 45);
			avMagasinCde.MinimumSize = new Size(178, 0);
			avMagasinCde.Name = "avMagasinCde";
			avMagasinCde.Size = new Size(178, 21);
			avMagasinCde.TabIndex = 7;
			avMagasinCde.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Normal;
			vToolTip.SetToolTip(avMagasinCde, "");
			avMagasinCde.DataChanged += new EventHandler(avMagasinCde_DataChanged);
			// 
			// vSeparator2
			// 
			vSeparator2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			vSeparator2.BackColor = SystemColors.Control;
			vSeparator2.ColorEnd = SystemColors.Control;
			vSeparator2.ColorStart = SystemColors.Control;
			vSeparator2.Location = new Point(278, 43);
			vSeparator2.Name = "vSeparator2";
			vSeparator2.Size = new Size(10, 75);
			vSeparator2.TabIndex = 5;
			vSeparator2.TabStop = false;
			vToolTip.SetToolTip(vSeparator2, "");
			vSeparator2.VerticalSeparator = true;
			// 
			// vSeparator1
			// 
			vSeparator1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			vSeparator1.BackColor = SystemColors.Control;
			vSeparator1.ColorEnd = SystemColors.Control;
			vSeparator1.ColorStart = SystemColors.Control;
			vSeparator1.Location = new Point(3, 29);
			vSeparator1.Name = "vSeparator1";
			vSeparator1.Size = new Size(620, 10);
			vSeparator1.TabIndex = 1;
			vSeparator1.TabStop = false;
			vToolTip.SetToolTip(vSeparator1, "");
			// 
			// vLabel3
			// 
			vLabel3.AutoSize = true;
			vLabel3.BackColor = SystemColors.Control;
			vLabel3.ForeColor = SystemColors.WindowText;
			vLabel3.Location = new Point(306, 144);
			vLabel3.Name = "vLabel3";
			vLabel3.Size = new Size(109, 13);
			vLabel3.TabIndex = 17;
			vLabel3.Text = "Magasin de réce&ption";
			vToolTip.SetToolTip(vLabel3, "");
			// 
			// vLigneFin
			// 
			vLigneFin.ForceColor = false;
			vLigneFin.Location = new Point(437, 98);
			vLigneFin.Name = "vLigneFin";
			vLigneFin.Size = new Size(112, 20);
			vLigneFin.SupportTransparency = false;
			vLigneFin.TabIndex = 12;
			vLigneFin.TextInterieur = "";
			vToolTip.SetToolTip(vLigneFin, "");
			vLigneFin.Value = 0L;
			vLigneFin.Validated += new EventHandler(LigneFin_Validated);
			// 
			// vLigneDeb
			// 
			vLigneDeb.ForceColor = false;
			vLigneDeb.Location = new Point(437, 72);
			vLigneDeb.Name = "vLigneDeb";
			vLigneDeb.Size = new Size(112, 20);
			vLigneDeb.SupportTransparency = false;
			vLigneDeb.TabIndex = 9;
			vLigneDeb.TextInterieur = "";
			vToolTip.SetToolTip(vLigneDeb, "");
			vLigneDeb.Value = 0L;
			vLigneDeb.Validated += new EventHandler(Lignedeb_Validated);
			// 
			// vLabel2
			// 
			vLabel2.AutoSize = true;
			vLabel2.BackColor = SystemColors.Control;
			vLabel2.ForeColor = SystemColors.WindowText;
			vLabel2.Location = new Point(306, 101);
			vLabel2.Name = "vLabel2";
			vLabel2.Size = new Size(49, 13);
			vLabel2.TabIndex = 11;
			vLabel2.Text = "à la lign&e";
			vToolTip.SetToolTip(vLabel2, "");
			// 
			// vLabel1
			// 
			vLabel1.AutoSize = true;
			vLabel1.BackColor = SystemColors.Control;
			vLabel1.ForeColor = SystemColors.WindowText;
			vLabel1.Location = new Point(306, 75);
			vLabel1.Name = "vLabel1";
			vLabel1.Size = new Size(57, 13);
			vLabel1.TabIndex = 8;
			vLabel1.Text = "De la lig&ne";
			vToolTip.SetToolTip(vLabel1, "");
			// 
			// avMagasinRec
			// 
			avMagasinRec.BackColor = SystemColors.Control;
			avMagasinRec.HideCheckBox = true;
			avMagasinRec.Location = new Point(437, 140);
			avMagasinRec.MinimumSize = new Size(178, 0);
			avMagasinRec.Name = "avMagasinRec";
			avMagasinRec.Size = new Size(178, 21);
			avMagasinRec.TabIndex = 18;
			avMagasinRec.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Normal;
			vToolTip.SetToolTip(avMagasinRec, "");
			// 
			// vPanel1
			// 
			vPanel1.BackColor = SystemColors.Control;
			vPanel1.Controls.Add(vRadioAuto);
			vPanel1.Controls.Add(vRadioManuel);
			vPanel1.Location = new Point(0, 3);
			vPanel1.Name = "vPanel1";
			vPanel1.Size = new Size(288, 22);
			vPanel1.TabIndex = 0;
			vToolTip.SetToolTip(vPanel1, "");
			// 
			// vRadioAuto
			// 
			vRadioAuto.AutoSize = true;
			vRadioAuto.BackColor = SystemColors.Control;
			vRadioAuto.Location = new Point(15, 3);
			vRadioAuto.Name = "vRadioAuto";
			vRadioAuto.Size = new Size(84, 17);
			vRadioAuto.TabIndex = 0;
			vRadioAuto.TabStop = true;
			vRadioAuto.Text = "&Automatique";
			vToolTip.SetToolTip(vRadioAuto, "");
			vRadioAuto.UseVisualStyleBackColor = true;
			// 
			// vRadioManuel
			// 
			vRadioManuel.AutoSize = true;
			vRadioManuel.BackColor = SystemColors.Control;
			vRadioManuel.Location = new Point(199, 3);
			vRadioManuel.Name = "vRadioManuel";
			vRadioManuel.Size = new Size(60, 17);
			vRadioManuel.TabIndex = 1;
			vRadioManuel.TabStop = true;
			vRadioManuel.Text = "&Manuel";
			vToolTip.SetToolTip(vRadioManuel, "");
			vRadioManuel.UseVisualStyleBackColor = true;
			// 
			// vRadioSelection
			// 
			vRadioSelection.AutoSize = true;
			vRadioSelection.BackColor = SystemColors.Control;
			vRadioSelection.Location = new Point(15, 97);
			vRadioSelection.Name = "vRadioSelection";
			vRadioSelection.Size = new Size(182, 17);
			vRadioSelection.TabIndex = 4;
			vRadioSelection.TabStop = true;
			vRadioSelection.Text = "La sé&lection de la liste ci dessous";
			vToolTip.SetToolTip(vRadioSelection, "");
			vRadioSelection.UseVisualStyleBackColor = true;
			vRadioSelection.CheckedChanged += new EventHandler(vRadio_CheckedChanged);
			// 
			// vRadioMag
			// 
			vRadioMag.AutoSize = true;
			vRadioMag.BackColor = SystemColors.Control;
			vRadioMag.Location = new Point(15, 75);
			vRadioMag.Name = "vRadioMag";
			vRadioMag.Size = new Size(105, 17);
			vRadioMag.TabIndex = 3;
			vRadioMag.TabStop = true;
			vRadioMag.Text = "&Selon le magasin";
			vToolTip.SetToolTip(vRadioMag, "");
			vRadioMag.UseVisualStyleBackColor = true;
			vRadioMag.CheckedChanged += new EventHandler(vRadio_CheckedChanged);
			// 
			// vRadioAllcde
			// 
			vRadioAllcde.AutoSize = true;
			vRadioAllcde.BackColor = SystemColors.Control;
			vRadioAllcde.Location = new Point(15, 52);
			vRadioAllcde.Name = "vRadioAllcde";
			vRadioAllcde.Size = new Size(119, 17);
			vRadioAllcde.TabIndex = 2;
			vRadioAllcde.TabStop = true;
			vRadioAllcde.Text = "&Toute la commande";
			vToolTip.SetToolTip(vRadioAllcde, "");
			vRadioAllcde.UseVisualStyleBackColor = true;
			vRadioAllcde.CheckedChanged += new EventHandler(vRadio_CheckedChanged);
			// 
			// vSeparator3
			// 
			vSeparator3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			vSeparator3.BackColor = SystemColors.Control;
			vSeparator3.ColorEnd = SystemColors.Control;
			vSeparator3.ColorStart = SystemColors.Control;
			vSeparator3.Location = new Point(-5, 124);
			vSeparator3.Name = "vSeparator3";
			vSeparator3.Size = new Size(620, 10);
			vSeparator3.TabIndex = 14;
			vSeparator3.TabStop = false;
			vToolTip.SetToolTip(vSeparator3, "");
			// 
			// browseLigCde
			// 
			browseLigCde.ActiveGroupeBy = true;
			browseLigCde.ActiveLecture = false;
			browseLigCde.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			browseLigCde.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
			browseLigCde.BackColor_ligne2 = SystemColors.Window;
			browseLigCde.BClone = null;
			browseLigCde.BCreer = null;
			browseLigCde.BLien = null;
			browseLigCde.BModifier = null;
			browseLigCde.BSelect = null;
			browseLigCde.BSupprimer = null;
			browseLigCde.ColorDisable = SystemColors.GrayText;
			browseLigCde.ColorFondTotal = SystemColors.Window;
			browseLigCde.ColorGrille = Color.LightGray;
			browseLigCde.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
			browseLigCde.ColorSelectContour = SystemColors.Highlight;
			browseLigCde.ColorSelectFond = Color.FromArgb(189, 219, 248);
			browseLigCde.ColorTotal = SystemColors.WindowText;
			browseLigCde.Columns.AddRange(new BColumnHeader[]
			{
				bColumnLigCdeCodeLigne,
				bColumnLigCdeMag,
				bColumnLigCdeCodeMod,
				bColumnLigCdeRFS,
				bColumnLigCdeDateLiv,
				bColumnLigCdeQtCde,
				bColumnLigCdeQtRLiv,
				bColumnLigCdeQtRest,
				bColumnLigCdeQtAnn,
				bColumnLigCdePa,
				bColumnLigCdePv,
				bColumnLigCdeLibCrit,
				bColumnLigCdeLibMod,
				bColumnLigCdeCategorie1,
				bColumnLigCdeCategorie2,
				bColumnLigCdeCategorie4,
				bColumnLigCdeCategorie3,
				bColumnLigCdeSaison,
				bColumnLigCdeCollection,
				bColumnLigCdeMarque,
				bPam,
				bPvm,
				bCodeRef
			});
			browseLigCde.ForeColor_ligne1 = SystemColors.WindowText;
			browseLigCde.ForeColor_ligne2 = SystemColors.WindowText;
			browseLigCde.GuidBrowse = "{5A0C6A02-DAAD-45F6-A778-C588590075A6}";
			browseLigCde.LigneTotal = true;
			browseLigCde.LinkedTabForms = null;
			browseLigCde.Location = new Point(12, 209);
			browseLigCde.Metro = false;
			browseLigCde.MultiSelect = true;
			browseLigCde.Name = "browseLigCde";
			browseLigCde.SelectNiveauTree = 0;
			browseLigCde.Size = new Size(634, 162);
			browseLigCde.SqlAddColSelect = "c.no_critmod";
			browseLigCde.SqlAddTable = resources.GetString("browseLigCde.SqlAddTable");
			browseLigCde.SqlChampDeReference = "l.no_ligcde";
			browseLigCde.SQLLien = "";
			browseLigCde.SupHeaderVisible = true;
			browseLigCde.SupportLocalization = false;
			browseLigCde.TabIndex = 1;
			browseLigCde.TailleHeader = 20;
			browseLigCde.Tailleligne = 18;
			browseLigCde.TailleSupHeader = 20;
			browseLigCde.Text = "browse1";
			vToolTip.SetToolTip(browseLigCde, "");
			browseLigCde.TreeColumn = null;
			browseLigCde.TypeFormSaisie = "";
			browseLigCde.UneLigneSur_2 = true;
			browseLigCde.DoubleClick += new EventHandler(browseLigCde_DoubleClick);
			// 
			// bColumnLigCdeCodeLigne
			// 
			bColumnLigCdeCodeLigne.AutoGt = true;
			bColumnLigCdeCodeLigne.ChampSQL = "l.code_ligne";
			bColumnLigCdeCodeLigne.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCodeLigne.ColForeColor = Color.Black;
			bColumnLigCdeCodeLigne.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCodeLigne.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCodeLigne.FormatChamp = RepCommon.ColumnCasing.Entier;
			bColumnLigCdeCodeLigne.IconPackImg = null;
			bColumnLigCdeCodeLigne.ImageIndex = 1;
			bColumnLigCdeCodeLigne.ListView = browseLigCde;
			bColumnLigCdeCodeLigne.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCodeLigne.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCodeLigne.Text = "Ligne";
			bColumnLigCdeCodeLigne.Width = 60;
			// 
			// bColumnLigCdeMag
			// 
			bColumnLigCdeMag.AutoGt = true;
			bColumnLigCdeMag.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeMag.ColForeColor = Color.Black;
			bColumnLigCdeMag.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeMag.ForeColor = SystemColors.ControlText;
			bColumnLigCdeMag.IconPackImg = null;
			bColumnLigCdeMag.Lieur = 1;
			bColumnLigCdeMag.ListView = browseLigCde;
			bColumnLigCdeMag.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeMag.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeMag.Text = "Magasins";
			bColumnLigCdeMag.Width = 90;
			// 
			// bColumnLigCdeCodeMod
			// 
			bColumnLigCdeCodeMod.AutoGt = true;
			bColumnLigCdeCodeMod.ChampSQL = "mod.code_modele";
			bColumnLigCdeCodeMod.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCodeMod.ColForeColor = Color.Black;
			bColumnLigCdeCodeMod.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCodeMod.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCodeMod.IconPackImg = null;
			bColumnLigCdeCodeMod.Lieur = 2;
			bColumnLigCdeCodeMod.ListView = browseLigCde;
			bColumnLigCdeCodeMod.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCodeMod.ReturnLigne = true;
			bColumnLigCdeCodeMod.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCodeMod.Text = "Code modèle";
			bColumnLigCdeCodeMod.Width = 85;
			// 
			// bColumnLigCdeRFS
			// 
			bColumnLigCdeRFS.AutoGt = true;
			bColumnLigCdeRFS.ChampSQL = "sf.libelle";
			bColumnLigCdeRFS.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeRFS.ColForeColor = Color.Black;
			bColumnLigCdeRFS.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeRFS.ForeColor = SystemColors.ControlText;
			bColumnLigCdeRFS.IconPackImg = null;
			bColumnLigCdeRFS.Lieur = 1;
			bColumnLigCdeRFS.ListView = browseLigCde;
			bColumnLigCdeRFS.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeRFS.ReturnLigne = true;
			bColumnLigCdeRFS.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeRFS.Text = "Sous famille";
			bColumnLigCdeRFS.Width = 75;
			// 
			// bColumnLigCdeDateLiv
			// 
			bColumnLigCdeDateLiv.AutoGt = true;
			bColumnLigCdeDateLiv.ChampSQL = "l.date_liv";
			bColumnLigCdeDateLiv.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeDateLiv.ColForeColor = Color.Black;
			bColumnLigCdeDateLiv.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeDateLiv.ForeColor = SystemColors.ControlText;
			bColumnLigCdeDateLiv.FormatChamp = RepCommon.ColumnCasing.Date;
			bColumnLigCdeDateLiv.IconPackImg = null;
			bColumnLigCdeDateLiv.Lieur = 2;
			bColumnLigCdeDateLiv.ListView = browseLigCde;
			bColumnLigCdeDateLiv.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeDateLiv.ReturnLigne = true;
			bColumnLigCdeDateLiv.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeDateLiv.Text = "Date de réception prévisionnelle";
			bColumnLigCdeDateLiv.Width = 75;
			// 
			// bColumnLigCdeQtCde
			// 
			bColumnLigCdeQtCde.AutoGt = true;
			bColumnLigCdeQtCde.AutoTotal = true;
			bColumnLigCdeQtCde.ChampSQL = "l.qt_cde";
			bColumnLigCdeQtCde.ColAlign = ContentAlignment.MiddleRight;
			bColumnLigCdeQtCde.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtCde.ColForeColor = Color.Black;
			bColumnLigCdeQtCde.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtCde.ForeColor = SystemColors.ControlText;
			bColumnLigCdeQtCde.FormatChamp = RepCommon.ColumnCasing.Entier;
			bColumnLigCdeQtCde.IconPackImg = null;
			bColumnLigCdeQtCde.Lieur = 9;
			bColumnLigCdeQtCde.ListView = browseLigCde;
			bColumnLigCdeQtCde.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeQtCde.SAlign = ContentAlignment.MiddleCenter;
			bColumnLigCdeQtCde.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtCde.Text = "Commandée";
			bColumnLigCdeQtCde.TitreSuperieur = "Quantité";
			bColumnLigCdeQtCde.Width = 55;
			// 
			// bColumnLigCdeQtRLiv
			// 
			bColumnLigCdeQtRLiv.AutoGt = true;
			bColumnLigCdeQtRLiv.AutoTotal = true;
			bColumnLigCdeQtRLiv.ChampSQL = "l.qtreel_liv";
			bColumnLigCdeQtRLiv.ColAlign = ContentAlignment.MiddleRight;
			bColumnLigCdeQtRLiv.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtRLiv.ColForeColor = Color.Black;
			bColumnLigCdeQtRLiv.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtRLiv.ForeColor = SystemColors.ControlText;
			bColumnLigCdeQtRLiv.FormatChamp = RepCommon.ColumnCasing.Entier;
			bColumnLigCdeQtRLiv.IconPackImg = null;
			bColumnLigCdeQtRLiv.Lieur = 9;
			bColumnLigCdeQtRLiv.ListView = browseLigCde;
			bColumnLigCdeQtRLiv.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeQtRLiv.SAlign = ContentAlignment.MiddleCenter;
			bColumnLigCdeQtRLiv.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtRLiv.Text = "Reçue totale";
			bColumnLigCdeQtRLiv.TitreSuperieur = "Quantité";
			bColumnLigCdeQtRLiv.Width = 55;
			// 
			// bColumnLigCdeQtRest
			// 
			bColumnLigCdeQtRest.AutoGt = true;
			bColumnLigCdeQtRest.AutoTotal = true;
			bColumnLigCdeQtRest.ChampSQL = "l.qt_cde - l.qt_liv - l.qt_ann";
			bColumnLigCdeQtRest.ColAlign = ContentAlignment.MiddleRight;
			bColumnLigCdeQtRest.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtRest.ColForeColor = Color.Black;
			bColumnLigCdeQtRest.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtRest.ForeColor = SystemColors.ControlText;
			bColumnLigCdeQtRest.FormatChamp = RepCommon.ColumnCasing.Entier;
			bColumnLigCdeQtRest.IconPackImg = null;
			bColumnLigCdeQtRest.Lieur = 9;
			bColumnLigCdeQtRest.ListView = browseLigCde;
			bColumnLigCdeQtRest.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeQtRest.SAlign = ContentAlignment.MiddleCenter;
			bColumnLigCdeQtRest.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtRest.Text = "Restante";
			bColumnLigCdeQtRest.TitreSuperieur = "Quantité";
			bColumnLigCdeQtRest.Width = 55;
			// 
			// bColumnLigCdeQtAnn
			// 
			bColumnLigCdeQtAnn.AutoGt = true;
			bColumnLigCdeQtAnn.AutoTotal = true;
			bColumnLigCdeQtAnn.ChampSQL = "l.qt_ann";
			bColumnLigCdeQtAnn.ColAlign = ContentAlignment.MiddleRight;
			bColumnLigCdeQtAnn.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtAnn.ColForeColor = Color.Black;
			bColumnLigCdeQtAnn.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtAnn.ForeColor = SystemColors.ControlText;
			bColumnLigCdeQtAnn.FormatChamp = RepCommon.ColumnCasing.Entier;
			bColumnLigCdeQtAnn.IconPackImg = null;
			bColumnLigCdeQtAnn.Lieur = 9;
			bColumnLigCdeQtAnn.ListView = browseLigCde;
			bColumnLigCdeQtAnn.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeQtAnn.SAlign = ContentAlignment.MiddleCenter;
			bColumnLigCdeQtAnn.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeQtAnn.Text = "Annulée";
			bColumnLigCdeQtAnn.TitreSuperieur = "Quantité";
			bColumnLigCdeQtAnn.Width = 55;
			// 
			// bColumnLigCdePa
			// 
			bColumnLigCdePa.AutoGt = true;
			bColumnLigCdePa.AutoTotal = true;
			bColumnLigCdePa.ChampSQL = "l.pa - l.patheo_ann";
			bColumnLigCdePa.ColAlign = ContentAlignment.MiddleRight;
			bColumnLigCdePa.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdePa.ColForeColor = Color.Black;
			bColumnLigCdePa.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdePa.ForeColor = SystemColors.ControlText;
			bColumnLigCdePa.IconPackImg = null;
			bColumnLigCdePa.InfoToolTip = "PA HT original de la commande";
			bColumnLigCdePa.Lieur = 10;
			bColumnLigCdePa.ListView = browseLigCde;
			bColumnLigCdePa.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdePa.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdePa.Text = "PA HT";
			bColumnLigCdePa.Width = 55;
			// 
			// bColumnLigCdePv
			// 
			bColumnLigCdePv.AutoGt = true;
			bColumnLigCdePv.AutoTotal = true;
			bColumnLigCdePv.ChampSQL = "l.pv";
			bColumnLigCdePv.ColAlign = ContentAlignment.MiddleRight;
			bColumnLigCdePv.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdePv.ColForeColor = Color.Black;
			bColumnLigCdePv.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdePv.ForeColor = SystemColors.ControlText;
			bColumnLigCdePv.IconPackImg = null;
			bColumnLigCdePv.Lieur = 11;
			bColumnLigCdePv.ListView = browseLigCde;
			bColumnLigCdePv.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdePv.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdePv.Text = "PV TTC";
			bColumnLigCdePv.Width = 55;
			// 
			// bColumnLigCdeLibCrit
			// 
			bColumnLigCdeLibCrit.AutoGt = true;
			bColumnLigCdeLibCrit.ChampSQL = "c.libelle";
			bColumnLigCdeLibCrit.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeLibCrit.ColForeColor = Color.Black;
			bColumnLigCdeLibCrit.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeLibCrit.ForeColor = SystemColors.ControlText;
			bColumnLigCdeLibCrit.IconPackImg = null;
			bColumnLigCdeLibCrit.Lieur = 12;
			bColumnLigCdeLibCrit.ListView = browseLigCde;
			bColumnLigCdeLibCrit.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeLibCrit.ReturnLigne = true;
			bColumnLigCdeLibCrit.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeLibCrit.Text = "Libellé critère";
			// 
			// bColumnLigCdeLibMod
			// 
			bColumnLigCdeLibMod.AutoGt = true;
			bColumnLigCdeLibMod.ChampSQL = "m.libelle";
			bColumnLigCdeLibMod.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeLibMod.ColForeColor = Color.Black;
			bColumnLigCdeLibMod.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeLibMod.ForeColor = SystemColors.ControlText;
			bColumnLigCdeLibMod.IconPackImg = null;
			bColumnLigCdeLibMod.Lieur = 13;
			bColumnLigCdeLibMod.ListView = browseLigCde;
			bColumnLigCdeLibMod.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeLibMod.ReturnLigne = true;
			bColumnLigCdeLibMod.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeLibMod.Text = "Libellé modèle";
			bColumnLigCdeLibMod.Width = 90;
			// 
			// bColumnLigCdeCategorie1
			// 
			bColumnLigCdeCategorie1.AutoGt = true;
			bColumnLigCdeCategorie1.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie1.ColForeColor = Color.Black;
			bColumnLigCdeCategorie1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie1.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCategorie1.IconPackImg = null;
			bColumnLigCdeCategorie1.Lieur = 14;
			bColumnLigCdeCategorie1.ListView = browseLigCde;
			bColumnLigCdeCategorie1.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCategorie1.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie1.Width = 60;
			// 
			// bColumnLigCdeCategorie2
			// 
			bColumnLigCdeCategorie2.AutoGt = true;
			bColumnLigCdeCategorie2.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie2.ColForeColor = Color.Black;
			bColumnLigCdeCategorie2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie2.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCategorie2.IconPackImg = null;
			bColumnLigCdeCategorie2.Lieur = 15;
			bColumnLigCdeCategorie2.ListView = browseLigCde;
			bColumnLigCdeCategorie2.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCategorie2.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie2.Width = 60;
			// 
			// bColumnLigCdeCategorie4
			// 
			bColumnLigCdeCategorie4.AutoGt = true;
			bColumnLigCdeCategorie4.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie4.ColForeColor = Color.Black;
			bColumnLigCdeCategorie4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie4.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCategorie4.IconPackImg = null;
			bColumnLigCdeCategorie4.Lieur = 16;
			bColumnLigCdeCategorie4.ListView = browseLigCde;
			bColumnLigCdeCategorie4.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCategorie4.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie4.Width = 60;
			// 
			// bColumnLigCdeCategorie3
			// 
			bColumnLigCdeCategorie3.AutoGt = true;
			bColumnLigCdeCategorie3.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie3.ColForeColor = Color.Black;
			bColumnLigCdeCategorie3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie3.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCategorie3.IconPackImg = null;
			bColumnLigCdeCategorie3.Lieur = 17;
			bColumnLigCdeCategorie3.ListView = browseLigCde;
			bColumnLigCdeCategorie3.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCategorie3.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCategorie3.Width = 60;
			// 
			// bColumnLigCdeSaison
			// 
			bColumnLigCdeSaison.AutoGt = true;
			bColumnLigCdeSaison.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeSaison.ColForeColor = Color.Black;
			bColumnLigCdeSaison.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeSaison.ForeColor = SystemColors.ControlText;
			bColumnLigCdeSaison.IconPackImg = null;
			bColumnLigCdeSaison.Lieur = 18;
			bColumnLigCdeSaison.ListView = browseLigCde;
			bColumnLigCdeSaison.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeSaison.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeSaison.Width = 60;
			// 
			// bColumnLigCdeCollection
			// 
			bColumnLigCdeCollection.AutoGt = true;
			bColumnLigCdeCollection.ChampSQL = "col_libelle";
			bColumnLigCdeCollection.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCollection.ColForeColor = Color.Black;
			bColumnLigCdeCollection.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCollection.ForeColor = SystemColors.ControlText;
			bColumnLigCdeCollection.IconPackImg = null;
			bColumnLigCdeCollection.Lieur = 19;
			bColumnLigCdeCollection.ListView = browseLigCde;
			bColumnLigCdeCollection.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeCollection.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeCollection.Width = 60;
			// 
			// bColumnLigCdeMarque
			// 
			bColumnLigCdeMarque.AutoGt = true;
			bColumnLigCdeMarque.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeMarque.ColForeColor = Color.Black;
			bColumnLigCdeMarque.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeMarque.ForeColor = SystemColors.ControlText;
			bColumnLigCdeMarque.IconPackImg = null;
			bColumnLigCdeMarque.Lieur = 20;
			bColumnLigCdeMarque.ListView = browseLigCde;
			bColumnLigCdeMarque.MargeColumn = new Rectangle(0, 0, 0, 0);
			bColumnLigCdeMarque.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bColumnLigCdeMarque.Text = "Marque";
			bColumnLigCdeMarque.Width = 60;
			// 
			// bPam
			// 
			bPam.AutoGt = true;
			bPam.ChampSQL = "sdiv(l.pa - l.patheo_ann, l.qt_cde - l.qt_ann)";
			bPam.ColAlign = ContentAlignment.MiddleRight;
			bPam.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bPam.ColForeColor = Color.Black;
			bPam.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bPam.ForeColor = SystemColors.ControlText;
			bPam.IconPackImg = null;
			bPam.InfoToolTip = "Ce prix correspond au prix d'achat unitaire pour les critères en prix unique";
			bPam.ListView = browseLigCde;
			bPam.MargeColumn = new Rectangle(0, 0, 0, 0);
			bPam.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bPam.Text = "PA HT moyen";
			bPam.Width = 60;
			// 
			// bPvm
			// 
			bPvm.AutoGt = true;
			bPvm.ChampSQL = "sdiv(l.pv, l.qt_cde - l.qt_ann)";
			bPvm.ColAlign = ContentAlignment.MiddleRight;
			bPvm.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bPvm.ColForeColor = Color.Black;
			bPvm.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bPvm.ForeColor = SystemColors.ControlText;
			bPvm.IconPackImg = null;
			bPvm.InfoToolTip = "Ce prix correspond au prix de vente unitaire pour les critères en prix unique";
			bPvm.ListView = browseLigCde;
			bPvm.MargeColumn = new Rectangle(0, 0, 0, 0);
			bPvm.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bPvm.Text = "PV TTC Moyen";
			bPvm.Width = 60;
			// 
			// bCodeRef
			// 
			bCodeRef.AutoGt = true;
			bCodeRef.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bCodeRef.ColForeColor = Color.Black;
			bCodeRef.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			bCodeRef.ForeColor = SystemColors.ControlText;
			bCodeRef.IconPackImg = null;
			bCodeRef.ListView = browseLigCde;
			bCodeRef.MargeColumn = new Rectangle(0, 0, 0, 0);
			bCodeRef.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			// 
			// RecepCommande
			// 
			AcceptButton = vBOk;
			AutoScaleDimensions = new SizeF(6F, 13F);
			base.AutoScaleMode = AutoScaleMode.Font;
			CancelButton = vBClose;
			ClientSize = new Size(658, 412);
			Controls.Add(browseLigCde);
			Controls.Add(vCheckAffiche);
			Controls.Add(vTabControl1);
			Controls.Add(vBOk);
			Controls.Add(vBClose);
			MinimumSize = new Size(666, 446);
			Name = "RecepCommande";
			base.NomDeSauveGarde = "receptioncommande";
			Text = "Réceptions sur commandes";
			vToolTip.SetToolTip(this, "");
			base.ApresLectureXml += new EventHandler(RecepCommande_ApresLectureXml);
			base.AvantSauvegardXml += new EventHandler(RecepCommande_AvantSauvegardXml);
			FormClosed += new FormClosedEventHandler(RecepCommande_FormClosed);
			vTabControl1.ResumeLayout(false);
			vTabPage1.ResumeLayout(false);
			vTabPage1.PerformLayout();
			vPanel1.ResumeLayout(false);
			vPanel1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
