/*
 * Lists the lines of a reception-on-order movement and drives the dialogs that create, edit,
 * cancel and close it. When the form is shown, a new receipt opens EntRC directly. An existing one
 * (_No_Interne set) is first loaded in a background Traitment into the shared _EntCdeMvt holder
 * and its MetierEntrer, and then EntRC reopens prefilled. EntRC_ApresParentReactive copies the
 * dialog result back, then either reads the store list through _LectureInfo and opens
 * RecepCommande, or refilters browse1. Row events send edits to ModificationCde or, through
 * Lecture and OpenSaisi, to a direct-reception form, while _CheckRights and the selection handler
 * turn the action buttons on and off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using AvTextBox;

namespace Mouvements.ReceptionSurCommande {
	/// <summary>
	/// Window over the lines of one reception movement. It relies on members inherited from
	/// BrowseForm, such as _No_Interne, _EngOk, Kill and ForceVisible, and exposes the current
	/// header number through the No_EntMvt property.
	/// </summary>
	internal class LignesRepCde : TemplateRecord.BrowseForm , TelleLio.Lieur.ILigneMouvement {
		/// <summary>
		/// Built once in the constructor from browse1 and the value 3, and held for the lifetime of
		/// the form.
		/// </summary>
		private TelleLio.Lieur.GenericLieurFiche _Lieur=null;

		/// <summary>
		/// Order header code given by the caller before the form is shown; only a non-zero value is
		/// forwarded to EntRC when a new receipt is started.
		/// </summary>
		private long _Code_EntCde=0;
		/// <summary>
		/// Header number of the reception last seen. LoadMvt, the background load in Shown and
		/// every list rebuild set it, and _CheckRights compares its low 14 bits with the current
		/// service's BaseNUR.
		/// </summary>
		private long? _LastNo_EntRec;
		/// <summary>
		/// Lock flag computed by _CheckRights; while true, browse1_SelectedIndexChanged keeps every
		/// action button disabled whatever row is selected.
		/// </summary>
		private bool _EntLock;
		private System.ComponentModel.IContainer components=null;
		/// <summary>
		/// The create, modify and delete buttons are handed to browse1 as BCreer, BModifier and
		/// BSupprimer in InitializeComponent, so the browse itself reacts to their clicks.
		/// </summary>
		private VegaControl.Templates.VButtonTemplate vButtonDelete;
		private VegaControl.Templates.VButtonTemplate vButtonModify;
		private VegaControl.Templates.VButtonTemplate vButtonCreate;
		/// <summary>
		/// Store picker: Checked means all stores, otherwise Choix holds one store number that
		/// SetEntMulti adds to the browse filter.
		/// </summary>
		private AvTextBox.AvMagasin avMagasin1;
		/// <summary>
		/// Grid of movement lines; its filter (SqlAddWhere) is rebuilt here, and GeneListe reloads
		/// it from the database.
		/// </summary>
		private Browse.Browse browse1;
		private VegaControl.VTabControl vTabControl1;
		private VegaControl.VTabPage vTabPage1;
		private VegaControl.VTabPage tabPage1;
		private VegaControl.VTabPage tabPage2;
		private Browse.BrowseColumnHeader bLigne;
		private Browse.BrowseColumnHeader bMagasin;
		private Browse.BrowseColumnHeader bModeles;
		private Browse.BrowseColumnHeader bQte;
		private Browse.BrowseColumnHeader bpa;
		private Browse.BrowseColumnHeader bpv;
		private Browse.BrowseColumnHeader bpvht;
		private Browse.BrowseColumnHeader bLibMod;
		private Browse.BrowseColumnHeader bLibCrit;
		private Browse.BrowseColumnHeader bRFS;
		private Browse.BrowseColumnHeader bCategorie1;
		private Browse.BrowseColumnHeader bCategorie2;
		private Browse.BrowseColumnHeader bCategorie3;
		private Browse.BrowseColumnHeader bCategorie4;
		private Browse.BrowseColumnHeader bSaison;
		private Browse.BrowseColumnHeader bCollection;
		private Browse.BrowseColumnHeader bMarque;
		/// <summary>
		/// Opens an empty direct-reception entry through Lecture, without going through the browse
		/// events.
		/// </summary>
		private VegaControl.VButton vRecDirecte;
		/// <summary>
		/// Runs the closing of the whole multi-header reception through MetierEntrer.Cloture.
		/// </summary>
		private VegaControl.VButton vButtonCloturer;
		/// <summary>
		/// Closes the form without closing the reception; it is also the CancelButton, so Escape
		/// does the same.
		/// </summary>
		private VegaControl.VButton vButtonFermer;
		private Browse.BrowseColumnHeader bPam;
		private Browse.BrowseColumnHeader bPvm;
		private Browse.BrowseColumnHeader bCodeRef;

		/// <summary>
		/// Collection number passed to EntRC only when a new receipt is created in
		/// LignesRepCde_Shown.
		/// </summary>
		private string _No_Collection="";
		/// <summary>
		/// Shared state for the whole form: header fields, the MetierEntrer business object and the
		/// store list. It is also the lock object used when background readers and dialogs write to
		/// it, and it is handed by reference to RecepCommande and to the browse entry forms.
		/// </summary>
		private TEntCdeMvt _EntCdeMvt=new TEntCdeMvt();
		/// <summary>
		/// Plain accessor over _No_Collection; set it before the form is shown, because Shown reads
		/// it when it opens EntRC.
		/// </summary>
		public string No_Collection {
			get { return _No_Collection; }
			set { _No_Collection = value; }
		}

		/// <summary>
		/// Plain accessor over _Code_EntCde; like No_Collection, it only has an effect if it is set
		/// before Shown runs.
		/// </summary>
		public long Code_EntCde {
			get { return _Code_EntCde; }
			set { _Code_EntCde = value; }
		}

		/// <summary>
		/// Rebuilds the browse filter from the multi number of the business object. For example,
		/// with multi 42, all stores unchecked and store 01 chosen, it gives "e.annulation = false
		/// and e.entmulti = '42' AND e.no_magasin = '01'". With no business object or no multi
		/// number, it filters on entmulti '0'. It does not call GeneListe; callers reload the list
		/// themselves.
		/// </summary>
		public void SetEntMulti () {
			// The "is long" pattern on the nullable result only matches when GetAllEntMulti has a
			// value, so a null multi falls through to the else branch.
			if(_EntCdeMvt.MetierEntrer is not null && _EntCdeMvt.MetierEntrer.GetAllEntMulti() is long entMulti) {
				if(avMagasin1.Checked)
					browse1.SqlAddWhere = $"e.annulation = false and e.entmulti = '{entMulti}'";
				else
					browse1.SqlAddWhere = $"e.annulation = false and e.entmulti = '{entMulti}' AND e.no_magasin = '{_SqlText(avMagasin1.Choix)}'";
			} else
				browse1.SqlAddWhere = $"e.annulation = false and e.entmulti = '{0}'";
		}

		/// <summary>
		/// Header number of the loaded reception as text, or "" when there is no business object or
		/// no single header; GetOneNoEntete is called once to test and once to format.
		/// </summary>
		public string No_EntMvt {
			get {
				if(_EntCdeMvt is not null && _EntCdeMvt.MetierEntrer is not null && _EntCdeMvt.MetierEntrer.GetOneNoEntete() is not null)
					return	_EntCdeMvt.MetierEntrer.GetOneNoEntete().ToString();

				return "";
			}
		}

		/// <summary>
		/// Binds each column to its display format and SQL aliases, then attaches the column helper
		/// to browse1.
		/// </summary>
		public LignesRepCde () {
			InitializeComponent();

			// ForceFormat ties a column to a format type and to the table aliases it reads from,
			// here alias l for the line reference.
			Browse.AutoFormat.ForceFormat(this.bLigne, Browse.FormatHeaderType.NumRef, new string[] { "l" });
			Browse.AutoFormat.ForceFormat(this.bMagasin, Browse.FormatHeaderType.NumMagasin, new string[] { "mag" });
			// The models column draws on six aliases (m, n1 to n4, c), so its display combines the
			// model, level and characteristic tables joined in SqlAddTable.
			Browse.AutoFormat.ForceFormat(this.bModeles, Browse.FormatHeaderType.Multi, new string[] { "m", "n1", "n2", "n3", "n4", "c" });
			Browse.AutoFormat.ForceFormat(this.bCodeRef, Browse.FormatHeaderType.RefEtCrt, new string[] { "m", "c" });
			Browse.AutoFormat.ForceFormat(this.bCategorie1, Browse.FormatHeaderType.Categorie1, new string[] { "c1" });
			Browse.AutoFormat.ForceFormat(this.bCategorie2, Browse.FormatHeaderType.Categorie2, new string[] { "c2" });
			Browse.AutoFormat.ForceFormat(this.bCategorie3, Browse.FormatHeaderType.Categorie3, new string[] { "c3" });
			Browse.AutoFormat.ForceFormat(this.bCategorie4, Browse.FormatHeaderType.Categorie4, new string[] { "c4" });
			Browse.AutoFormat.ForceFormat(this.bSaison, Browse.FormatHeaderType.Saison, new string[] { "s" });
			Browse.AutoFormat.ForceFormat(this.bCollection, Browse.FormatHeaderType.Collection, new string[] { "col" });
			Browse.AutoFormat.ForceFormat(this.bRFS, Browse.FormatHeaderType.CategParent, new string[] { "rfs" });
			Browse.AutoFormat.ForceFormat(this.bMarque, Browse.FormatHeaderType.MarqueFrs, new string[] { "mf" });
			Browse.AutoFormat.ForceFormat(bLibCrit, Browse.FormatHeaderType.LibelleCaracteristique, new string[] { "c" });
			Browse.AutoFormat.ForceFormat(bLibMod, Browse.FormatHeaderType.LibelleModele, new string[] { "m" });
			// All five price columns are formatted as Prix and keyed on the mag alias.
			Browse.AutoFormat.ForceFormat(bpa, Browse.FormatHeaderType.Prix, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(bpv, Browse.FormatHeaderType.Prix, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(bpvht, Browse.FormatHeaderType.Prix, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(bPam, Browse.FormatHeaderType.Prix, new string[] { "mag" });
			Browse.AutoFormat.ForceFormat(bPvm, Browse.FormatHeaderType.Prix, new string[] { "mag" });

			// Created after InitializeComponent, because browse1 must already exist.
			_Lieur=TelleLio.Lieur.GenericLieurFiche.CreateForAddCol(browse1,3);
		}

		/// <summary>
		/// Makes a value safe to place inside a single-quoted SQL literal by doubling its quotes,
		/// so O'Brien becomes O''Brien. Convert.ToString gives "" for null.
		/// </summary>
		private static string _SqlText (object value) {
			return Convert.ToString(value).Replace("'", "''");
		}

		/// <summary>
		/// charge le browse
		/// </summary>
		/// <param name="Data"></param>
		public override void SetBrowseContext (object Data) {
			// récupération des infos
			object[] objs=(object[]) Data;
			// Data must be an object array whose item 1 is the collection number and item 2 the
			// movement header number, both strings; item 0 is not read here. The lock matches the
			// one taken by the background reader that also writes _EntCdeMvt.
			lock(_EntCdeMvt) {
				_EntCdeMvt.No_Collection=(string)objs[1];
				_EntCdeMvt.No_EntMvt=(string)objs[2];
			}
		}

		/// <summary>
		/// actualisation de la fenètre (après chargement des données)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LignesRepCde_Shown (object sender, EventArgs e) {
			// doit t on creer un nouveau bon ou editer un bon existant ?
			if(this._No_Interne is null || this._No_Interne=="") {
				// création d'un nouveau bon
				EntRC frm=new EntRC();

				// New-receipt path: EntRC is opened with the collection and, when known, the order
				// code. Its ApresParentReactive event brings control back to
				// EntRC_ApresParentReactive when the dialog closes.
				frm.No_Collection = this.No_Collection;
				if(_Code_EntCde!=0) {
					frm.Code_Ent=_Code_EntCde;
				}
				// The handler must be attached before ShowOwned, so that the return from the
				// dialog is always caught.
				frm.ApresParentReactive+=new EventHandler(EntRC_ApresParentReactive);
				frm.ShowOwned(this);
			} else {
				// on edite un bon existant
				RepCommon.OpMaj maj = RepCommon.OpMaj.MiseAJour;

				// chargement des infos
				DesignProgress.Traitment traitment=new DesignProgress.Traitment();

				// Runs inside the progress treatment. It reads the header rows of every movement
				// sharing the multi number of _No_Interne, loads the multi business object, then
				// reads the store list on the same treatment through _LectureInfo(Source), so all
				// of it completes before TraitmentComplete fires.
				void _TraitmentProc (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) {
					// on charge les infos du bon
					RepGestionSQL.SQLDirectReader Reader = new(LienSGBDM.SGBDM.ListeConnexions,
						$"SELECT e.entmulti, e.date_ent, e.frais, e.coef_pa, e.libelle, e.no_fournisseur, e.no_entcde, ec.entmulti, e.no_collection, ec.code_ent, ec.libelle, e.no_magasin, ec.no_magasin, e.flag, e.code_ent, ec.flag_type, e.maj, e.memo FROM entmvt AS e LEFT JOIN entcde AS ec ON(e.no_entcde = ec.no_entcde) WHERE e.entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt = '{_SqlText(_No_Interne)}')");

					// Only the first row returned is read; all headers of one multi share the
					// fields taken from it. No row at all raises a UEG_Exception, which reaches
					// TraitmentComplete as an error and closes the form.
					Reader.DatasTraitment+=new RepGestionSQL.SQLDirectReader.DataTraitmentEventHandler(delegate (RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult) {
						if(!SqlDataResult.DataReader.Read()) {
							throw new logger.UEG_Exception(0x100004E);
						}
						// Called once per handled row, so the running treatment gets a chance to
						// stop between steps.
						Reader.CancelCheck();
						// Writes go under the same lock as SetBrowseContext and
						// EntRC_ApresParentReactive, because this runs inside the treatment rather
						// than in a UI event.
						lock(_EntCdeMvt) {
							// on charge les infos si besoin
							_EntCdeMvt.EntMulti=SqlDataResult.DataReader.GetString(0);
							// Column indexes follow the SELECT list; frais is index 2 and coef_pa
							// index 3, which is why CoefPa reads 3 before Frais reads 2.
							_EntCdeMvt.DateMvt=SqlDataResult.DataReader.GetDateTime(1);
							_EntCdeMvt.CoefPa=SqlDataResult.DataReader.GetDecimal(3);
							_EntCdeMvt.Frais=SqlDataResult.DataReader.GetDecimal(2);
							_EntCdeMvt.Libelle=SqlDataResult.DataReader.GetString(4);
							_EntCdeMvt.No_Fournisseur=SqlDataResult.DataReader.GetString(5);
							_EntCdeMvt.No_EntCde=SqlDataResult.DataReader.GetString(6);
							_EntCdeMvt.EntMultiCde=SqlDataResult.DataReader.GetString(7);
							_EntCdeMvt.No_Collection=SqlDataResult.DataReader.GetString(8);
							_EntCdeMvt.Code_EntCde=SqlDataResult.DataReader.GetInt64(9);
							_EntCdeMvt.LibelleCde=SqlDataResult.DataReader.GetString(10);
							_EntCdeMvt.No_MagasinRec=SqlDataResult.DataReader.GetString(11);
							_EntCdeMvt.No_MagasinCde=SqlDataResult.DataReader.GetString(12);
							// Only the low three bits of e.flag give the store-entry mode. For
							// example, a flag of 13 (binary 1101) gives mode 5.
							_EntCdeMvt.AllMagasin=(RepCommon.TSaisieRecCde)(SqlDataResult.DataReader.GetInt32(13) & 7);
							_EntCdeMvt.Code_EntMvt=SqlDataResult.DataReader.GetInt64(14);
							_EntCdeMvt.TypeCde=(RepCommon.TypeCde)SqlDataResult.DataReader.GetInt32(15);
							_EntCdeMvt.Memo=SqlDataResult.DataReader.GetString(17);
							// Kept in a captured local so the completion handler can choose
							// between showing EntRC and going straight to a partial update.
							maj=(RepCommon.OpMaj)SqlDataResult.DataReader.GetInt32(16);
						}
					});
					// Runs the reader synchronously on the current treatment, so _EntCdeMvt is
					// filled before the multi load below reads EntMulti.
					Reader.Execute(Source);

					// Context built on the outer traitment object and used by the business load
					// below.
					LienSGBDM.ContexteFrontEnd Contexte = new(traitment);

					// The business object and _LastNo_EntRec are only set when the header has a
					// multi number. Otherwise MetierEntrer stays as it was.
					if(_EntCdeMvt.EntMulti!="") {
						// on recherche les informations pour le mouvement multi
						_EntCdeMvt.MetierEntrer=norteRo.Metier.Mouvement.MetierEntrer.LoadReceptionMulti(Contexte, Convert.ToInt64(_EntCdeMvt.EntMulti), null);
						// The store-entry mode read from the flag is pushed into the freshly
						// loaded object, so its headers follow the same mode as the screen.
						_EntCdeMvt.MetierEntrer.SetSaisieRecCde(_EntCdeMvt.AllMagasin);
						_LastNo_EntRec=_EntCdeMvt.MetierEntrer.GetOneNoEntete();
					}

					// chargement des informations des magasins
					_LectureInfo(Source);
				}

				// The same local function is used as the treatment body, and BeginExecute starts
				// it after both handlers are attached.
				traitment.TraitmentProc+=new DesignProgress.Traitment.TraitmentEventHandler(_TraitmentProc);
				// Runs when the treatment ends. On success it rebuilds EntRC from _EntCdeMvt. Any
				// error closes the form instead, so no half-loaded screen stays open.
				traitment.TraitmentComplete+=delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled) {
					if(Error is null) {
						EntRC frm=new EntRC();

						// EntRC receives both multi numbers: EntMulti takes the order's multi
						// (EntMultiCde), while EntMultiMvt takes the movement's multi.
						frm.EntMulti = _EntCdeMvt.EntMultiCde;
						frm.No_EntCde = _EntCdeMvt.No_EntCde;
						frm.Libelle=_EntCdeMvt.Libelle;
						frm.DateMvt=_EntCdeMvt.DateMvt;
						frm.AllMagasin=_EntCdeMvt.AllMagasin;
						frm.Frais=_EntCdeMvt.Frais;
						frm.CoefPA=_EntCdeMvt.CoefPa;
						frm.No_CollectionCde=_EntCdeMvt.No_Collection;
						frm.No_Fournisseur=_EntCdeMvt.No_Fournisseur;
						frm.Code_Ent=_EntCdeMvt.Code_EntCde;
						frm.LibelleCde=_EntCdeMvt.LibelleCde;
						frm.Memo=_EntCdeMvt.Memo;
						frm.MagCde=_EntCdeMvt.No_MagasinCde;
						frm.MagRec=_EntCdeMvt.No_MagasinRec;
						frm.EntMultiMvt=_EntCdeMvt.EntMulti;
						frm.Code_EntMvt=_EntCdeMvt.Code_EntMvt.ToString();
						// These three values are not filled by the query above, so they pass on
						// whatever _EntCdeMvt already holds.
						frm.ActiveCoefPA=_EntCdeMvt.ActiveCoefPA;
						frm.PCFPA=_EntCdeMvt.PCFPA;
						frm.CoefNet=_EntCdeMvt.CoefNet;

						// Both the dialog path and the direct path below end in
						// EntRC_ApresParentReactive.
						frm.ApresParentReactive+=new EventHandler(EntRC_ApresParentReactive);
						// When the header's maj flag marks a partial update, the dialog is
						// skipped. The handler is then called directly with DialogResult OK, as if
						// the user had confirmed EntRC unchanged.
						if(maj!=RepCommon.OpMaj.MiseAJourPartielle) {
							// mise a jour global si modification de l'entete
							frm.ShowOwned(this);
						} else {
							frm.DialogResult=DialogResult.OK;
							EntRC_ApresParentReactive(frm,EventArgs.Empty);
						}
					} else
						Close();
				};
				// Starts the treatment with this form as its owner; the form stays hidden until a
				// later ForceVisible or ShowOwned.
				traitment.BeginExecute(this);
			}
		}

		/// <summary>
		/// Return point of every EntRC dialog, whether real or simulated. There are three outcomes.
		/// OK with no movement multi yet (a new receipt) copies every header field and then starts
		/// _LectureInfo(null), which opens RecepCommande. OK with an existing multi updates only
		/// the editable fields and pushes them to all headers. Anything else kills the form.
		/// </summary>
		private void EntRC_ApresParentReactive (object sender, EventArgs e) {
			// on récupere le résultat de la form
			EntRC frm=(EntRC)sender;

			// EntMulti is still "" only when no movement has been loaded, which is how a new
			// receipt is told apart from an edited one.
			if(frm.DialogResult==DialogResult.OK && _EntCdeMvt.EntMulti=="") {
				// on change le libelle sur le form de recherche
				lock(_EntCdeMvt) {
					// EntMulti from the dialog is the order's multi, so it goes into EntMultiCde
					// and not into the movement's EntMulti.
					_EntCdeMvt.EntMultiCde=frm.EntMulti;
					_EntCdeMvt.No_EntCde=frm.No_EntCde;
					_EntCdeMvt.Libelle=frm.Libelle;
					_EntCdeMvt.Memo=frm.Memo;
					_EntCdeMvt.DateMvt=frm.DateMvt;
					_EntCdeMvt.AllMagasin=frm.AllMagasin;
					_EntCdeMvt.Frais=frm.Frais;
					_EntCdeMvt.CoefPa=frm.CoefPA;
					_EntCdeMvt.No_Collection=frm.No_CollectionCde;
					_EntCdeMvt.No_Fournisseur=frm.No_Fournisseur;
					_EntCdeMvt.No_MagasinCde=frm.MagCde;
					_EntCdeMvt.No_MagasinRec=frm.MagRec;
					_EntCdeMvt.TypeCde=frm.TypeCde;
					_EntCdeMvt.ActiveCoefPA=frm.ActiveCoefPA;
					_EntCdeMvt.PCFPA=frm.PCFPA;
					_EntCdeMvt.CoefNet=frm.CoefNet;
				}
				// on charge les infos du multi
				_LectureInfo(null);
			} else if(frm.DialogResult==DialogResult.OK && _EntCdeMvt.EntMulti!="") {
				// on change le libelle sur le form de recherche
				_EntCdeMvt.Libelle=frm.Libelle;
				// Only the label, memo, date, charges, PCFPA and CoefNet can change on an existing
				// receipt; store mode, supplier and order stay as loaded.
				_EntCdeMvt.Memo=frm.Memo;
				_EntCdeMvt.DateMvt=frm.DateMvt;
				_EntCdeMvt.Frais=frm.Frais;
				// The SetAll calls copy the new values into every header of the multi business
				// object, not only into the local holder.
				_EntCdeMvt.MetierEntrer.SetAllDateEnt(frm.DateMvt);
				_EntCdeMvt.MetierEntrer.SetAllLibelle(frm.Libelle);
				_EntCdeMvt.MetierEntrer.SetAllMemo(frm.Memo);
				_EntCdeMvt.MetierEntrer.SetAllFrais(frm.Frais);
				_EntCdeMvt.PCFPA=frm.PCFPA;
				_EntCdeMvt.CoefNet=frm.CoefNet;
				// The flag is only ever raised here, never cleared.
				if(frm.EngOk)
					_EngOk=true;
				// Refreshes the store picker, makes the hidden form visible, then filters the list
				// on the movement multi and reloads it.
				_MiseAJourMagasin();
				base.ForceVisible();
				// This filter ignores the store picker; the next DataChanged event rebuilds it
				// through SetEntMulti.
				browse1.SqlAddWhere=$"e.annulation = false and e.entmulti = '{_SqlText(_EntCdeMvt.EntMulti)}'";
				browse1.ActiveFocus=true;
				browse1.GeneListe();
			} else
				Kill();
		}

		/// <summary>
		/// Reacts to the store picker. It shows the store column only when all stores are selected,
		/// rebuilds the filter, and reloads the list only if the form is already visible, so
		/// changes made before it is shown do not query the database.
		/// </summary>
		private void avMagasin1_DataChanged (object sender, EventArgs e) {
			// on active ou désactive l'affichage du magasin
			if(avMagasin1.Checked) {
				this.bMagasin.Montrer();
			} else {
				this.bMagasin.Cacher();
			}
			// Must run before GeneListe, since GeneListe reads SqlAddWhere.
			SetEntMulti();
			if(this.Visible) {
				this.browse1.ActiveFocus=true;
				this.browse1.GeneListe();
			}
		}

		/// <summary>
		/// on recharge les informations
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RecepCommande_ApresParentReactive (object sender, EventArgs e) {
			// Return point of RecepCommande. If the business object now has a multi number, the
			// form is refreshed and filtered on it. Otherwise nothing was created and the form
			// closes.
			if(_EntCdeMvt.MetierEntrer is not null && _EntCdeMvt.MetierEntrer.GetAllEntMulti().HasValue) {
				// on actualise
				_MiseAJourMagasin();
				this.ForceVisible();
				// Like EntRC_ApresParentReactive, it filters on the multi only, whatever store is
				// chosen.
				browse1.SqlAddWhere=$"e.annulation = false and e.entmulti = '{_EntCdeMvt.MetierEntrer.GetAllEntMulti()}'";
				browse1.ActiveFocus=true;
				browse1.GeneListe();
			}
			// on ferme l'onglet
			else Close();
		}

		/// <summary>
		/// mise à jour completes des magaisins
		/// </summary>
		private void _LectureInfo (DesignProgress.Traitment Open) {
			// on recherche les magasins concernés
			string Where = _EntCdeMvt.AllMagasin switch
			{
				RepCommon.TSaisieRecCde.OneMagasin => _EntCdeMvt.EntMulti == ""
														? $"e.entmulti = '{0}'"
														: $"e.entmulti = '{_SqlText(_EntCdeMvt.EntMulti)}'",
				RepCommon.TSaisieRecCde.AllMagasinCde => $"e.entmulti = '{_SqlText(_EntCdeMvt.EntMultiCde)}'",
				RepCommon.TSaisieRecCde.AllMagasin => _EntCdeMvt.MetierEntrer is not null && _EntCdeMvt.MetierEntrer.GetOneNoEntete() is { } entete
														? $"e.no_entmvt = '{entete}'"
														: $"e.no_entmvt = '{0}'",
				_ => "",
			};
			// The Where above depends on the store mode. OneMagasin filters entmvt on the movement
			// multi, or on '0' before one exists. AllMagasinCde filters entcde on the order multi.
			// AllMagasin filters entmvt on the single header number.
			List<string> Listmag=new List<string>();
			DesignProgress.Traitment t=new DesignProgress.Traitment();
			// Only the AllMagasinCde mode reads stores from the order table; every other mode
			// reads them from the movement table.
			string query = "";
			// ajout du + magasin si besoin
			if(_EntCdeMvt.AllMagasin==RepCommon.TSaisieRecCde.AllMagasinCde)
				query = $"SELECT e.no_magasin FROM entcde AS e WHERE {Where}";
			else
				query = $"SELECT e.no_magasin FROM entmvt AS e WHERE {Where}";

			// Collects no_magasin from every returned row in query order; duplicates are kept as
			// they come.
			void _traitmentproc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) {
				RepGestionSQL.SQLDirectReader LoadMagasins=new RepGestionSQL.SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, query);
				LoadMagasins.DatasTraitment+=delegate (RepGestionSQL.SQLDirectReader Reader, RepGestionSQL.SQLReaderResult SqlDataResult) {
					// A new CancelCheck before each row lets a long store list be stopped between
					// rows.
					while(SqlDataResult.DataReader.Read()) {
						Reader.CancelCheck();
						Listmag.Add(SqlDataResult.DataReader.GetString(0));
					}
				};
				// Runs the reader on whichever treatment calls this local function: the new one in
				// the UI path, or the caller's own.
				LoadMagasins.Execute(Source);
			}

			// ajout des informations sur les magasins vendeurs
			if(_EntCdeMvt.AllMagasin==RepCommon.TSaisieRecCde.AllMagasin)
				Listmag.Add(_EntCdeMvt.No_MagasinCde);

			// In AllMagasin mode, the order's store is added to Listmag before the query runs, so
			// it comes first in the list. With no outer treatment (the call from
			// EntRC_ApresParentReactive), the query runs in a new asynchronous treatment, and
			// success opens RecepCommande on the shared holder.
			if(Open is null) {
				t.TraitmentProc+=new DesignProgress.Traitment.TraitmentEventHandler(_traitmentproc);
				t.TraitmentComplete+=delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled) {
					if(Error is null) {
						// The list is published to the holder only on success, so a failed read
						// leaves the previous ListMag in place.
						_EntCdeMvt.ListMag=Listmag;
						_MiseAJourMagasin();

						// RecepCommande gets the same _EntCdeMvt instance, so what it changes is
						// visible here when RecepCommande_ApresParentReactive runs.
						RecepCommande frm=new RecepCommande();

						frm.EntCdeMvt = _EntCdeMvt;
						frm.ApresParentReactive+=new EventHandler(RecepCommande_ApresParentReactive);
						frm.ShowOwned(this);
					}
				};
				// Asynchronous, so _LectureInfo returns before the stores are read.
				t.BeginExecute(this);

			} else {
				// Nested in the caller's treatment during the edit load: it runs synchronously on
				// that treatment and does not open RecepCommande, since the completion handler in
				// Shown then reopens EntRC.
				t.TraitmentProc+=new DesignProgress.Traitment.TraitmentEventHandler(_traitmentproc);
				t.TraitmentComplete+=delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled) {
					if(Error is null) {
						// The picker update is queued onto the form's UI thread with BeginInvoke.
						this.BeginInvoke(new ThreadStart(delegate () {
							_EntCdeMvt.ListMag=Listmag;
							_MiseAJourMagasin();
						}));
					}
				};
				// Synchronous run on the outer treatment, so the store list is read before
				// _TraitmentProc returns.
				t.Execute(Open);
			}
		}

		/// <summary>
		/// New lines are entered in RecepCommande, which the browse opens from this type name and
		/// gives the shared holder as its context.
		/// </summary>
		private void browse1_EventCreation (object sender, Listes.BrowseEventDataArgs e) {
			e.BrowseContext=_EntCdeMvt;
			this.browse1.TypeFormSaisie="Mouvements.ReceptionSurCommande.RecepCommande, Mouvements";
		}

		/// <summary>
		/// modification d'une ligne de reception sur commande
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void browse1_EventModification (object sender, Listes.BrowseEventDataArgs e) {
			// Custom value 1 is taken from the SqlAddColSelect list (l.no_ligcde). A line tied to
			// an order line opens ModificationCde with the holder, the line reference and the two
			// custom values. A line with no order link is shown as a direct reception instead.
			if(this.browse1.GetCustomData(1) is not DBNull) {
				e.BrowseContext = new object[] { _EntCdeMvt, this.browse1.ChampDeReference, this.browse1.GetCustomData(0), this.browse1.GetCustomData(1) };
				this.browse1.TypeFormSaisie = "Mouvements.ReceptionSurCommande.ModificationCde, Mouvements";
			} else {
				// Cancelling stops the browse from opening its own form; Lecture then opens the
				// direct-reception form with the line's values at custom indexes 0, 3 and 4.
				e.Cancel = true;
				Lecture(Convert.ToString(this.browse1.GetCustomData(0)),
					Convert.ToString(this.browse1.GetCustomData(3)),
					Convert.ToString(this.browse1.GetCustomData(4)));
			}
		}

		/// <summary>
		/// demande de suppression de la ligne de reception sur commande
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void browse1_EventSuppression (object sender, Listes.BrowseEventDataArgs e) {
			// Deleting goes through the business object: AutoAnnuleLigne runs on the selected
			// l.no_ligmvt reference, and once it finishes the list is rebuilt.
			e.BrowseContext=new object[] { _EntCdeMvt, this.browse1.ChampDeReference, this.browse1.GetCustomData(0), this.browse1.GetCustomData(1) };
			this.browse1.TypeFormSaisie="Mouvements.ReceptionSurCommande.ModificationCde, Mouvements";
			// Action runs the first lambda with a database context, then the second one
			// afterwards; the list rebuild is in the second, so it only runs after the line has
			// been cancelled.
			LienSGBDM.SGBDM.Action(
				FindForm(),
				c => _EntCdeMvt.MetierEntrer.AutoAnnuleLigne(c, Convert.ToInt64(browse1.ChampDeReference)),
				t => browse1.GeneListe(),
				null,
				true);
			// Setting Cancel keeps the browse from running its own deletion or opening
			// ModificationCde.
			e.Cancel=true;
			return;
		}
		/// <summary>
		/// après une réception sur commande on reactualise le temporaire
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void browse1_EventApresCreation (object sender, Listes.EventRecord e) {
			// on actualise le magasin en entregistrant la réception
			_MiseAJourMagasin();
		}

		/// <summary>
		/// ajout d'une ligne sur la reception directe
		/// </summary>
		private void vRecDirecte_Click (object sender, EventArgs e) {
			// pour les réception direct on envoie un mode vide avec la date de livraison
			this.Lecture("", "",
				"");
		}

		/// <summary>
		/// Opens the direct-reception entry form. The Create button passes three empty strings for
		/// a new entry, and the modification handler passes a line's values. It reloads the
		/// header's business object, then copies the header values from _EntCdeMvt into it.
		/// No_Collection and No_Fournisseur must hold numeric text, because Convert.ToInt64 parses
		/// them.
		/// </summary>
		private void Lecture(string args1, string args2, string args3) {
			// Filled in the first lambda and read in the second, which relies on Action running
			// them in that order.
			DatasCdeRec datar = null;
			// charge toutes les données nécessaires
			LienSGBDM.SGBDM.Action(
							this.FindForm(),
							c =>
							{
								// A separate business object, loaded from the current header
								// number, so the entry form's changes do not touch
								// _EntCdeMvt.MetierEntrer.
								var metierTmp = norteRo.Metier.Mouvement.MetierEntrer.LoadReceptionMultiEnt(c,
								Convert.ToInt64(_EntCdeMvt.MetierEntrer.GetOneNoEntete()));
								// The store mode is set at load time and again in the second step,
								// before the other header values are copied.
								metierTmp.SetSaisieRecCde(_EntCdeMvt.AllMagasin);
								datar = new DatasCdeRec(metierTmp);
							},
							t =>
							{
								// Every header of the copy is marked as a direct reception,
								// whatever type it was loaded with.
								datar.MetierEntrer.SetAllFlagType(RepCommon.TypeMvt.ReceptionDirecte);
								datar.MetierEntrer.SetAllCoefPa(_EntCdeMvt.CoefPa);
								datar.CoefNet = _EntCdeMvt.CoefNet;
								datar.ActiveCoefPA = _EntCdeMvt.ActiveCoefPA;
								datar.MetierEntrer.SetAllDateEnt(_EntCdeMvt.DateMvt);
								datar.MetierEntrer.SetSaisieRecCde(_EntCdeMvt.AllMagasin);
								datar.MetierEntrer.SetAllFrais(_EntCdeMvt.Frais);
								datar.MetierEntrer.SetAllLibelle(_EntCdeMvt.Libelle);
								datar.MetierEntrer.SetAllMemo(_EntCdeMvt.Memo);
								// Both numbers are parsed from the holder's strings at this point.
								datar.MetierEntrer.SetAllNoCollection(Convert.ToInt64(_EntCdeMvt.No_Collection));
								datar.MetierEntrer.SetAllNoDoubleMonnaie(null);
								datar.MetierEntrer.SetAllNoFournisseur(Convert.ToInt64(_EntCdeMvt.No_Fournisseur));
								// Parity 1 with no double-currency number means amounts are taken
								// as entered, with no conversion.
								datar.MetierEntrer.SetAllParite((decimal)1);
								datar.TypeEntete = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.ReceptionMultiple;
								datar.SauvegardeModele = null;

								// Only reached once the load has finished, so the form always gets
								// a filled DatasCdeRec.
								OpenSaisi(datar, args1, args2, args3);
							},
							null,
							true);

		}

		/// <summary>
		/// Builds the entry form, gives it an owned window, and reloads the list on the reference
		/// the form reports, but only if the user validated the record.
		/// </summary>
		private void OpenSaisi(DatasCdeRec dataCdeRec, string args1, string args2, string args3) {
			// Création de la fiche de saisie automatisée en local
			SaisieCdeRec frm = new SaisieCdeRec();
			// The record window is created with the form hosting this control as its parent.
			AvForm.VForm vForm = frm.CreateRecordWindow(this.FindForm());

			// The owner is set again explicitly, so the entry window stays above this one.
			vForm.Owner = this.FindForm();
			// Lorsqu'on revient de la saisie, on met à jour les données
			vForm.ApresParentReactive += (sender2, e2) =>
			{
				// The sender is expected to implement IBrowseRecordFormTemplateContainer;
				// GetContain gives access to the validation state and the active reference.
				var contain = ((Listes.IBrowseRecordFormTemplateContainer)sender2).GetContain();

				if (contain.GetIfRecordValidated())
				{
					// The active reference is passed to GeneListe as text, so the rebuilt list can
					// land on the line just saved.
					string actRef = Convert.ToString(contain.GetActiveReference());
					this.browse1.GeneListe(actRef);
				}
			};
			// The context order matters to SaisieCdeRec: data first, then the three arguments,
			// then this form.
			frm.SetBrowseContext(new object[] { dataCdeRec, args1, args2, args3, this });
			// LoadData gets the first argument as its key, so an empty string (the Create button)
			// starts a blank entry.
			frm.LoadData(args1, false, "");
		}

		/// <summary>
		/// Restoring a saved column layout can show the store column again, so it is hidden once
		/// more when one store is chosen.
		/// </summary>
		private void browse1_ApresRestaureColonnes(object sender, System.EventArgs e)
        {
			if (!avMagasin1.Checked)
				this.bMagasin.Cacher();
        }

		/// <summary>
		/// After each list build, the tab title is updated and the last header number is saved. The
		/// title shows the formatted value at custom index 2 of the first row (e.code_ent by
		/// SqlAddColSelect order), or a generic title when the list is empty.
		/// </summary>
		private void browse1_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			// The title is computed only from row 0, whatever row is selected.
			if (browse1.Items.Count == 0)
				vTabPage1.Text = LoadResources.LoadPack.StringFormat("Lignes de réceptions sur commandes");
			else
				vTabPage1.Text = LoadResources.LoadPack.StringFormat("Lignes de réceptions sur commandes du bon : {0}",
																	RepCommon.ProcedureFormatage.PCode(
																		Parametre.CurrentUser.Params, null, Convert.ToInt64(browse1.GetCustomData(0, 2))));
			// Dereferences MetierEntrer without a check, so the list must only be built after a
			// business object has been loaded.
			_LastNo_EntRec = _EntCdeMvt.MetierEntrer.GetOneNoEntete();
		}

		/// <summary>
		/// mise à jour des magasins
		/// </summary>
		private void _MiseAJourMagasin () {
			// Nothing to push before the first _LectureInfo has published a list.
			if(_EntCdeMvt.ListMag is null)
				return;
			// The list object itself is the lock, so a replacement list assigned by _LectureInfo
			// is locked on its own.
			lock(_EntCdeMvt.ListMag)
				avMagasin1.SetActivity(_EntCdeMvt.ListMag,false);
		}

		/// <summary>
		/// Closing needs a loaded header; without one, the button just closes the form. Cloture
		/// returns null when closing has to wait for reference numbering, so the form stays open
		/// with a notice. A non-empty text is shown translated before the form closes. An empty
		/// string means success, and the form closes.
		/// </summary>
		private void vButtonCloturer_Click (object sender, EventArgs e) {
			string erreur;
			// on tente la clôture
			if(this._EntCdeMvt.MetierEntrer is not null && this._EntCdeMvt.MetierEntrer.GetOneNoEntete() is not null) {
				// Preset to "" so the second step can tell apart null (set only by Cloture) from
				// any other result.
				erreur = "";
				LienSGBDM.SGBDM.Action(
						this.FindForm(),
						c => erreur = _EntCdeMvt.MetierEntrer.Cloture(c, false, false),
						t =>
						{
							// Null keeps the form open so the user can try again later.
							if (erreur is null) {
								MessageBox.Show(FindForm(),
											LoadResources.LoadPack.Translate("Il n'est pas possible de clôturer les bons pour le moment. Le programme doit attendre le retour sur la numérotation des références"),
											LoadResources.LoadPack.Translate("Alert"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							} else if (erreur != "") {
								// The message is shown before Close, so the user reads it while
								// the screen is still up.
								MessageBox.Show(FindForm(), LoadResources.LoadPack.Translate(erreur), LoadResources.LoadPack.Translate("Etiquette et changement de prix"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								this.Close();
							} else {
								// An empty string from Cloture means the closing went through with
								// nothing to report.
								this.Close();
							}
						},
						null,
						true);
			} else Close();
		}

		/// <summary>
		/// Closes without calling Cloture; the lines stay open for editing later.
		/// </summary>
		private void vButtonFermer_Click (object sender, EventArgs e) {
			Close();
		}

		/// <summary>
		/// chargement de toutes les données en fonction du mouvement
		/// </summary>
		/// <param name="NoLig"></param>
		/// <param name="NoMag"></param>
		/// <param name="Parent"></param>
		public void LoadMvt (string NoLig, string NoMag, AvForm.VForm Parent) {
			// Public entry to open the form on an existing line. It looks up the line's header,
			// loads that reception, sets _No_Interne so that Shown takes the edit path, applies
			// the rights, places the store picker and the selected line, and then shows the form
			// owned by Parent. NoLig must be numeric text.
			long? noEnt = null;
			LienSGBDM.SGBDM.Action(
				Parent,
				c =>
				{
					// A line with no header row returns null and stops the load with a translated
					// ArgumentException before anything is shown.
					noEnt = (long?)c.SQLReader("SELECT no_entmvt FROM ligmvt WHERE ligmvt.no_ligmvt = " + Convert.ToInt64(NoLig));
					if(noEnt is null)
						throw new ArgumentException(LoadResources.LoadPack.Translate("Impossible de trouver l'entête de réception !"));

					// Loads a single reception, not a multi, into the shared holder.
					_EntCdeMvt.MetierEntrer = norteRo.Metier.Mouvement.MetierEntrer.LoadReception(c, noEnt.Value);
				},
				t =>
				{
					// Set before _CheckRights, which compares its low bits with the current
					// service.
					_LastNo_EntRec = noEnt;
					// A non-empty _No_Interne makes LignesRepCde_Shown reload the full multi
					// header and reopen EntRC.
					this._No_Interne=noEnt.ToString();

					// initialisation
					if (!_EntCdeMvt.MetierEntrer.IsOneEntete)
						throw new ArgumentException(LoadResources.LoadPack.Translate("Impossible d'éditer le bon, aucun entête !"));

					// Buttons are locked before the form appears, so a locked movement never shows
					// them enabled.
					_CheckRights();

					// charge la fiche des magasins
					if (NoMag != string.Empty) {
						// An empty NoMag leaves the picker and the selection as they are; "0"
						// selects all stores, and any other value selects that one store.
						if (NoMag == "0")
							avMagasin1.SetAllMagasinActive();
						else
							avMagasin1.SetNoMagasin(NoMag, false);
						// on se place sur la bonne ligne
						this.browse1.SelectReference=NoLig;
					}

					// Shows the form owned by Parent, which raises Shown and starts the header
					// load.
					ShowOwned(Parent);
				},
				null,
				true);
		}

		/// <summary>
		/// permet de verrouiller/deverrouiller les boutons
		/// </summary>
		private void _CheckRights() {
			// reap means the user may edit this movement, and isverr means the movement is locked.
			bool isverr = false, reap = false;

			// on verrouille le mouvement si sa mise à jour est impossible
			// ou alors si l'entete a été créé sur le magasin distant et s'il ne peut pas mettre à jour
			RepCommon.TypeMvt Type = _EntCdeMvt.MetierEntrer.GetAllMvtFlagType();
			// Editing is allowed only with the WriteReceptionEnAttente right and a direct,
			// intercollection or on-order reception type.
			if(LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.WriteReceptionEnAttente)) {
				// Any other movement type leaves reap false, whatever the user's rights.
				if(Type == RepCommon.TypeMvt.ReceptionDirecte || Type == RepCommon.TypeMvt.Intercoll || Type == RepCommon.TypeMvt.ReceptionSurCommande)
					reap = true;
			}
			// dans tous les cas si l'utilisateur n'a pas le droit du bon
			if(!LienSGBDM.SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.EntreeEditerBon))
				reap = false;

			// A partial-update flag always locks. Otherwise the low 14 bits of the header number
			// must equal the current service's BaseNUR, and then the lock depends only on reap.
			// For example, header 81930 gives 81930 & 0x3FFF = 10, so BaseNUR 10 makes it editable
			// when reap is true. A null number is converted as 0.
			if(_EntCdeMvt.MetierEntrer.GetAllFlagMaj()==RepCommon.OpMaj.MiseAJourPartielle)
				isverr = true;
			else if(LienSGBDM.SGBDM.Replicateur.CurrentService.BaseNUR==(Convert.ToInt64(_LastNo_EntRec)&0x3FFF))
				isverr = !reap;
			else
				isverr = true;
			// Stored so that every later change of selection keeps the buttons disabled.
			_EntLock = isverr;

			// on active ou non les boutons en fonction du flag
			if(isverr) {
				// Only disables buttons; re-enabling is left to browse1_SelectedIndexChanged,
				// which also checks _EntLock.
				vButtonCloturer.Enabled=false;
				vButtonCreate.Enabled=false;
				vButtonDelete.Enabled=false;
				vButtonModify.Enabled=false;
				vRecDirecte.Enabled=false;
			}
		}

		/// <summary>
		/// Enables the five action buttons only when the movement is not locked and a selected row
		/// holds false at custom index 5 (e.annulation by SqlAddColSelect order). With no valid
		/// selection, Valide stays true and every button is disabled.
		/// </summary>
		private void browse1_SelectedIndexChanged (object sender, System.EventArgs e) {
			// Defaults to true, so having no selection counts as cancelled and keeps the buttons
			// off.
			bool Valide=true;

			// Custom value 5 is only read when the browse confirms a valid selected row.
			if(this.browse1.SelectValide())
				Valide = (bool)browse1.GetCustomData(5);

			// Clôturer and Réceptions directes follow the selection as well, even though they do
			// not act on the selected row.
			if(_EntLock || Valide) {
				this.vButtonCloturer.Enabled=false;
				this.vButtonCreate.Enabled=false;
				this.vButtonDelete.Enabled=false;
				this.vButtonModify.Enabled=false;
				this.vRecDirecte.Enabled=false;
			} else {
				this.vButtonCloturer.Enabled=true;
				this.vButtonCreate.Enabled=true;
				this.vButtonDelete.Enabled=true;
				this.vButtonModify.Enabled=true;
				this.vRecDirecte.Enabled=true;
			}
		}
		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose (bool disposing) {
			// Disposes the component container when there is one, then lets the base form release
			// its own resources.
			if(disposing && (this.components is not null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent () {
			// Builds the controls, the browse columns and their event wiring. The column order
			// given to browse1 and its SqlAddColSelect list are what the handlers above rely on
			// when they read custom values by index.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LignesRepCde));
			this.tabPage1 = new VegaControl.VTabPage();
			this.tabPage2 = new VegaControl.VTabPage();
			this.vButtonCreate = new VegaControl.Templates.VButtonTemplate();
			this.vTabControl1 = new VegaControl.VTabControl();
			this.vTabPage1 = new VegaControl.VTabPage();
			this.vRecDirecte = new VegaControl.VButton();
			this.browse1 = new Browse.Browse();
			this.vButtonModify = new VegaControl.Templates.VButtonTemplate();
			this.vButtonDelete = new VegaControl.Templates.VButtonTemplate();
			this.bLigne = new Browse.BrowseColumnHeader();
			this.bMagasin = new Browse.BrowseColumnHeader();
			this.bModeles = new Browse.BrowseColumnHeader();
			this.bQte = new Browse.BrowseColumnHeader();
			this.bpa = new Browse.BrowseColumnHeader();
			this.bpv = new Browse.BrowseColumnHeader();
			this.bpvht = new Browse.BrowseColumnHeader();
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
			this.avMagasin1 = new AvTextBox.AvMagasin();
			this.vButtonCloturer = new VegaControl.VButton();
			this.vButtonFermer = new VegaControl.VButton();
			this.bCodeRef = new Browse.BrowseColumnHeader();
			// Layout is suspended while the controls are built and resumed once at the end.
			this.vTabControl1.SuspendLayout();
			this.vTabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPage1
			// 
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(192, 74);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "tabPage1";
			this.vToolTip.SetToolTip(this.tabPage1, "");
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// tabPage2
			// 
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(192, 74);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "tabPage2";
			this.vToolTip.SetToolTip(this.tabPage2, "");
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// vButtonCreate
			// 
			this.vButtonCreate.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Create;
			this.vButtonCreate.Location = new System.Drawing.Point(0, 290);
			this.vButtonCreate.Name = "vButtonCreate";
			this.vButtonCreate.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vButtonCreate, "Crée un nouvel enregistrement");
			this.vButtonCreate.UseVisualStyleBackColor = true;
			// 
			// vTabControl1
			// 
			this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			// The two other tab pages are created but not added to the tab control, so only
			// vTabPage1 is displayed.
			this.vTabControl1.Controls.Add(this.vTabPage1);
			this.vTabControl1.Location = new System.Drawing.Point(12, 12);
			this.vTabControl1.Name = "vTabControl1";
			this.vTabControl1.SelectedIndex = 0;
			this.vTabControl1.Size = new System.Drawing.Size(784, 339);
			this.vTabControl1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.vTabControl1, "");
			// 
			// vTabPage1
			// 
			this.vTabPage1.Controls.Add(this.vRecDirecte);
			this.vTabPage1.Controls.Add(this.browse1);
			this.vTabPage1.Controls.Add(this.vButtonCreate);
			this.vTabPage1.Controls.Add(this.vButtonModify);
			this.vTabPage1.Controls.Add(this.vButtonDelete);
			this.vTabPage1.Location = new System.Drawing.Point(4, 22);
			this.vTabPage1.Name = "vTabPage1";
			this.vTabPage1.Size = new System.Drawing.Size(776, 313);
			this.vTabPage1.TabIndex = 0;
			this.vTabPage1.Text = "Lignes de réceptions sur commandes";
			this.vToolTip.SetToolTip(this.vTabPage1, "");
			// 
			// vRecDirecte
			// 
			this.vRecDirecte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vRecDirecte.IconSize = 32;
			this.vRecDirecte.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vRecDirecte.ImageFromIconPack = "Creer";
			this.vRecDirecte.Location = new System.Drawing.Point(81, 290);
			this.vRecDirecte.MultiLineLabel = true;
			this.vRecDirecte.Name = "vRecDirecte";
			this.vRecDirecte.Size = new System.Drawing.Size(128, 23);
			this.vRecDirecte.TabIndex = 2;
			this.vRecDirecte.Text = "&Réceptions directes";
			this.vToolTip.SetToolTip(this.vRecDirecte, "");
			this.vRecDirecte.UseVisualStyleBackColor = true;
			this.vRecDirecte.Click += new System.EventHandler(this.vRecDirecte_Click);
			// 
			// browse1
			// 
			this.browse1.ActiveLecture = false;
			this.browse1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			// Odd and even rows are drawn in two background colours.
			this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browse1.BClone = null;
			// These bindings let the browse run creation, modification and deletion itself,
			// through EventCreation, EventModification and EventSuppression.
			this.browse1.BCreer = this.vButtonCreate;
			this.browse1.BLien = null;
			this.browse1.BModifier = this.vButtonModify;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = this.vButtonDelete;
			// Twenty columns in display order; the category, season, collection and brand columns
			// get their header text from the ForceFormat calls in the constructor.
			this.browse1.Columns.AddRange(new Listes.BColumnHeader[] {
			this.bLigne,
			this.bMagasin,
			this.bModeles,
			this.bQte,
			this.bpa,
			this.bpv,
			this.bpvht,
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
			this.bCodeRef});
			this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browse1.ColorGrille = System.Drawing.Color.LightGray;
			this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browse1.GuidBrowse = "{884F236C-7C06-48DA-8EE7-F9C1659A5B1E}";
			this.browse1.LigneTotal = true;
			this.browse1.LinkedTabForms = null;
			this.browse1.Location = new System.Drawing.Point(0, 0);
			this.browse1.Metro = false;
			this.browse1.Name = "browse1";
			this.browse1.Rights = IOLicence.CSTRights.EntreeReceptions;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new System.Drawing.Size(776, 284);
			// The extra selected values are what GetCustomData reads by position: ligmulti,
			// no_ligcde, code_ent, no_critmod, no_magasin, annulation.
			this.browse1.SqlAddColSelect = "l.ligmulti, l.no_ligcde, e.code_ent, l.no_critmod, e.no_magasin, e.annulation";
			// The joined tables behind the m, c, mag and other aliases come from the form's
			// resources rather than from code.
			this.browse1.SqlAddTable = resources.GetString("browse1.SqlAddTable");
			// l.no_ligmvt is the row key that ChampDeReference returns, used by the delete handler
			// and by the line selection in LoadMvt.
			this.browse1.SqlChampDeReference = "l.no_ligmvt";
			this.browse1.SQLLien = "";
			this.browse1.SupportLocalization=false;
			this.browse1.TabIndex = 0;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browse1";
			this.vToolTip.SetToolTip(this.browse1, "");
			this.browse1.TreeColumn = null;
			// Left empty here; the creation and modification handlers set it just before the
			// browse opens a form.
			this.browse1.TypeFormSaisie = "";
			// Both the creation and the modification completion events call the same handler, so
			// either one refreshes the store picker.
			this.browse1.EventApresCreation += new Listes.PEventArpreConstructeur(this.browse1_EventApresCreation);
			// The handler is reused for EventApresModification.
			this.browse1.EventApresModification += new Listes.PEventArpreConstructeur(browse1_EventApresCreation);
			this.browse1.EventCreation += new Listes.EventData(this.browse1_EventCreation);
			this.browse1.EventModification += new Listes.EventData(this.browse1_EventModification);
			this.browse1.EventSuppression += new Listes.EventData(this.browse1_EventSuppression);
			this.browse1.ApresConstructionListe += new Listes.EventBrowse(this.browse1_ApresConstructionListe);
			this.browse1.ApresRestaureColonnes += new System.EventHandler(this.browse1_ApresRestaureColonnes);
			// Every change of selection re-evaluates the action buttons.
			this.browse1.SelectedIndexChanged+= new Listes.BListView.PSelectedIndexChanged(this.browse1_SelectedIndexChanged);
			// 
			// vButtonModify
			// 
			this.vButtonModify.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modify;
			this.vButtonModify.Location = new System.Drawing.Point(215, 290);
			this.vButtonModify.Name = "vButtonModify";
			this.vButtonModify.TabIndex = 3;
			this.vToolTip.SetToolTip(this.vButtonModify, "Modifie l'enregistrement actuellement sélectionné");
			this.vButtonModify.UseVisualStyleBackColor = true;
			// 
			// vButtonDelete
			// 
			this.vButtonDelete.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Delete;
			this.vButtonDelete.Location = new System.Drawing.Point(296, 290);
			this.vButtonDelete.Name = "vButtonDelete";
			this.vButtonDelete.TabIndex = 4;
			this.vToolTip.SetToolTip(this.vButtonDelete, "Supprime l'enregistrement actuellement sélectionné");
			this.vButtonDelete.UseVisualStyleBackColor = true;
			// 
			// bLigne
			// 
			this.bLigne.AutoGt = true;
			this.bLigne.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLigne.ColForeColor = System.Drawing.Color.Black;
			this.bLigne.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLigne.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLigne.IconPackImg = null;
			this.bLigne.ImageIndex = 1;
			this.bLigne.ListView = this.browse1;
			this.bLigne.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLigne.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLigne.Text = "Ligne";
			this.bLigne.Width = 60;
			// 
			// bMagasin
			// 
			this.bMagasin.AutoGt = true;
			this.bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMagasin.ColForeColor = System.Drawing.Color.Black;
			this.bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMagasin.IconPackImg = null;
			this.bMagasin.ImageIndex = 0;
			this.bMagasin.ListView = this.browse1;
			this.bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMagasin.Text = "Magasins";
			this.bMagasin.Width = 120;
			// 
			// bModeles
			// 
			this.bModeles.AutoGt = true;
			this.bModeles.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bModeles.ColForeColor = System.Drawing.Color.Black;
			this.bModeles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bModeles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bModeles.IconPackImg = null;
			this.bModeles.ListView = this.browse1;
			this.bModeles.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bModeles.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bModeles.Text = "Modèles";
			this.bModeles.Width = 90;
			// 
			// bQte
			// 
			this.bQte.AutoGt = true;
			this.bQte.AutoTotal = true;
			// Quantity column; with AutoTotal, the browse also shows its total on the total line
			// enabled by LigneTotal.
			this.bQte.ChampSQL = "l.qt_liv";
			this.bQte.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bQte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQte.ColForeColor = System.Drawing.Color.Black;
			this.bQte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bQte.FormatChamp = RepCommon.ColumnCasing.Quantite;
			this.bQte.IconPackImg = null;
			this.bQte.ListView = this.browse1;
			this.bQte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bQte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bQte.Text = "Quantité reçue";
			this.bQte.Width = 90;
			// 
			// bpa
			// 
			this.bpa.AutoGt = true;
			this.bpa.AutoTotal = true;
			// The purchase, sale and pre-tax sale columns are totalled in the same way.
			this.bpa.ChampSQL = "l.pa";
			this.bpa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bpa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpa.ColForeColor = System.Drawing.Color.Black;
			this.bpa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpa.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bpa.FormatChamp = RepCommon.ColumnCasing.Montant;
			this.bpa.IconPackImg = null;
			this.bpa.InfoToolTip = "Somme des PA.HT de la ligne";
			this.bpa.ListView = this.browse1;
			this.bpa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bpa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpa.Text = "PA.HT";
			this.bpa.Width = 75;
			// 
			// bpv
			// 
			this.bpv.AutoGt = true;
			this.bpv.AutoTotal = true;
			this.bpv.ChampSQL = "l.pv";
			this.bpv.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bpv.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpv.ColForeColor = System.Drawing.Color.Black;
			this.bpv.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpv.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bpv.FormatChamp = RepCommon.ColumnCasing.Montant;
			this.bpv.IconPackImg = null;
			this.bpv.InfoToolTip = "Somme des PV.TTC de la ligne";
			this.bpv.ListView = this.browse1;
			this.bpv.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bpv.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpv.Text = "PV.TTC";
			this.bpv.Width = 75;
			// 
			// bpvht
			// 
			this.bpvht.AutoGt = true;
			this.bpvht.AutoTotal = true;
			this.bpvht.ChampSQL = "l.pvht";
			this.bpvht.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bpvht.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpvht.ColForeColor = System.Drawing.Color.Black;
			this.bpvht.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpvht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bpvht.FormatChamp = RepCommon.ColumnCasing.Montant;
			this.bpvht.IconPackImg = null;
			this.bpvht.InfoToolTip = "Somme des PV.HT de la ligne";
			this.bpvht.ListView = this.browse1;
			this.bpvht.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bpvht.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bpvht.Text = "PV.HT";
			this.bpvht.Width = 75;
			// 
			// bLibMod
			// 
			this.bLibMod.AutoGt = true;
			this.bLibMod.ChampSQL = "m.libelle";
			this.bLibMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibMod.ColForeColor = System.Drawing.Color.Black;
			this.bLibMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibMod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibMod.IconPackImg = null;
			this.bLibMod.ListView = this.browse1;
			this.bLibMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLibMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibMod.Text = "Libellé modèle";
			this.bLibMod.Width = 90;
			// 
			// bLibCrit
			// 
			this.bLibCrit.AutoGt = true;
			this.bLibCrit.ChampSQL = "c.libelle";
			this.bLibCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibCrit.ColForeColor = System.Drawing.Color.Black;
			this.bLibCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibCrit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bLibCrit.IconPackImg = null;
			this.bLibCrit.ListView = this.browse1;
			this.bLibCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bLibCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bLibCrit.Text = "Libellé critère";
			this.bLibCrit.Width = 90;
			// 
			// bRFS
			// 
			this.bRFS.AutoGt = true;
			this.bRFS.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRFS.ColForeColor = System.Drawing.Color.Black;
			this.bRFS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRFS.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bRFS.IconPackImg = null;
			this.bRFS.ListView = this.browse1;
			this.bRFS.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bRFS.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bRFS.Text = "Sous-famille";
			this.bRFS.Width = 90;
			// 
			// bCategorie1
			// 
			this.bCategorie1.AutoGt = true;
			this.bCategorie1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie1.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie1.IconPackImg = null;
			this.bCategorie1.ListView = this.browse1;
			this.bCategorie1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie1.Width = 60;
			// 
			// bCategorie2
			// 
			this.bCategorie2.AutoGt = true;
			this.bCategorie2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie2.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie2.IconPackImg = null;
			this.bCategorie2.ListView = this.browse1;
			this.bCategorie2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie2.Width = 60;
			// 
			// bCategorie3
			// 
			this.bCategorie3.AutoGt = true;
			this.bCategorie3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie3.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie3.IconPackImg = null;
			this.bCategorie3.ListView = this.browse1;
			this.bCategorie3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie3.Width = 60;
			// 
			// bCategorie4
			// 
			this.bCategorie4.AutoGt = true;
			this.bCategorie4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie4.ColForeColor = System.Drawing.Color.Black;
			this.bCategorie4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCategorie4.IconPackImg = null;
			this.bCategorie4.ListView = this.browse1;
			this.bCategorie4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCategorie4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCategorie4.Width = 60;
			// 
			// bSaison
			// 
			this.bSaison.AutoGt = true;
			this.bSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bSaison.ColForeColor = System.Drawing.Color.Black;
			this.bSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bSaison.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bSaison.IconPackImg = null;
			this.bSaison.ListView = this.browse1;
			this.bSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bSaison.Width = 60;
			// 
			// bCollection
			// 
			this.bCollection.AutoGt = true;
			this.bCollection.ChampSQL = "col_libelle";
			this.bCollection.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCollection.ColForeColor = System.Drawing.Color.Black;
			this.bCollection.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCollection.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCollection.IconPackImg = null;
			this.bCollection.ListView = this.browse1;
			this.bCollection.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCollection.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCollection.Width = 60;
			// 
			// bMarque
			// 
			this.bMarque.AutoGt = true;
			this.bMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMarque.ColForeColor = System.Drawing.Color.Black;
			this.bMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMarque.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bMarque.IconPackImg = null;
			this.bMarque.ListView = this.browse1;
			this.bMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bMarque.Text = "Marque";
			this.bMarque.Width = 60;
			// 
			// bPam
			// 
			this.bPam.AutoGt = true;
			// The average unit purchase price is computed in SQL with sdiv over the line's
			// purchase total and its received quantity; it is not totalled.
			this.bPam.ChampSQL = "sdiv(l.pa, l.qt_liv)";
			this.bPam.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bPam.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPam.ColForeColor = System.Drawing.Color.Black;
			this.bPam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPam.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPam.IconPackImg = null;
			this.bPam.InfoToolTip = "Ce prix correspond au prix d\'achat unitaire pour les critères en prix unique";
			this.bPam.ListView = this.browse1;
			this.bPam.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPam.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPam.Text = "PA HT moyen";
			this.bPam.Width = 60;
			// 
			// bPvm
			// 
			this.bPvm.AutoGt = true;
			// The same computation for the average sale price, on l.pv.
			this.bPvm.ChampSQL = "sdiv(l.pv, l.qt_liv)";
			this.bPvm.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.bPvm.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvm.ColForeColor = System.Drawing.Color.Black;
			this.bPvm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bPvm.IconPackImg = null;
			this.bPvm.InfoToolTip = "Ce prix correspond au prix de vente unitaire pour les critères en prix unique";
			this.bPvm.ListView = this.browse1;
			this.bPvm.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bPvm.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bPvm.Text = "PV TTC Moyen";
			this.bPvm.Width = 60;
			// 
			// avMagasin1
			// 
			this.avMagasin1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.avMagasin1.BackColor = System.Drawing.SystemColors.Control;
			// Starts with all stores checked, so the store column is shown and no store filter
			// applies at first.
			this.avMagasin1.Checked = true;
			this.avMagasin1.Intitule = "T&ous les magasins";
			this.avMagasin1.Location = new System.Drawing.Point(12, 357);
			this.avMagasin1.MinimumSize = new System.Drawing.Size(178, 0);
			this.avMagasin1.Name = "avMagasin1";
			this.avMagasin1.Size = new System.Drawing.Size(344, 21);
			this.avMagasin1.TabIndex = 1;
			this.avMagasin1.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Mag;
			this.vToolTip.SetToolTip(this.avMagasin1, "");
			// Any change in the picker goes through avMagasin1_DataChanged, which refilters the
			// list.
			this.avMagasin1.DataChanged += new System.EventHandler(this.avMagasin1_DataChanged);
			// 
			// vButtonCloturer
			// 
			this.vButtonCloturer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonCloturer.IconSize = 32;
			this.vButtonCloturer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonCloturer.ImageFromIconPack = "Appliquer";
			this.vButtonCloturer.Location = new System.Drawing.Point(572, 357);
			this.vButtonCloturer.MultiLineLabel = true;
			this.vButtonCloturer.Name = "vButtonCloturer";
			this.vButtonCloturer.Size = new System.Drawing.Size(75, 23);
			this.vButtonCloturer.TabIndex = 2;
			this.vButtonCloturer.Text = "Clô&turer";
			this.vToolTip.SetToolTip(this.vButtonCloturer, "Valide les réceptions, il ne sera plus possible de les modifier.");
			this.vButtonCloturer.UseVisualStyleBackColor = true;
			this.vButtonCloturer.Click += new System.EventHandler(this.vButtonCloturer_Click);
			// 
			// vButtonFermer
			// 
			this.vButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			// Returns Cancel as the dialog result, in addition to its Click handler closing the
			// form.
			this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vButtonFermer.IconSize = 32;
			this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonFermer.ImageFromIconPack = "Fermer";
			this.vButtonFermer.Location = new System.Drawing.Point(653, 357);
			this.vButtonFermer.MultiLineLabel = true;
			this.vButtonFermer.Name = "vButtonFermer";
			this.vButtonFermer.Size = new System.Drawing.Size(143, 23);
			this.vButtonFermer.TabIndex = 3;
			this.vButtonFermer.Text = "&Fermer sans clôturer";
			this.vToolTip.SetToolTip(this.vButtonFermer, "");
			this.vButtonFermer.UseVisualStyleBackColor = true;
			this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
			// 
			// bCodeRef
			// 
			this.bCodeRef.AutoGt = true;
			this.bCodeRef.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCodeRef.ColForeColor = System.Drawing.Color.Black;
			this.bCodeRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bCodeRef.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bCodeRef.IconPackImg = null;
			this.bCodeRef.ListView = this.browse1;
			this.bCodeRef.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bCodeRef.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			// 
			// LignesRepCde
			// 
			this.AcceptButton = this.vButtonCreate;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			// The form is not shown automatically; it appears through ShowOwned in LoadMvt or
			// ForceVisible in the return handlers.
			this.AutoVisible = false;
			this.CancelButton = this.vButtonFermer;
			this.ClientSize = new System.Drawing.Size(808, 392);
			this.Controls.Add(this.vButtonCloturer);
			this.Controls.Add(this.vButtonFermer);
			this.Controls.Add(this.vTabControl1);
			this.Controls.Add(this.avMagasin1);
			this.MinimumSize = new System.Drawing.Size(358, 266);
			this.Name = "LignesRepCde";
			this.Text = "Réceptions sur commandes";
			this.vToolTip.SetToolTip(this, "");
			// Shown starts the whole load sequence, once the form has been shown.
			this.Shown += new System.EventHandler(this.LignesRepCde_Shown);
			// Layout resumes without an immediate layout pass, since sizes and anchors are already
			// set.
			this.vTabControl1.ResumeLayout(false);
			this.vTabPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
