/*
 * Drives a window for entering stock-correction lines for one style (a model with several sizes)
 * across one or more stores. Choosing a model in the search control runs ChangeModele, which reads
 * stock and prices per store and size, makes sure each active movement line has a detail per size,
 * and stores the result in _Infos keyed by MagTailleKey. _BuildBrowse turns _Infos into three grid
 * rows per store (correction, before, after) and recomputes the running totals. Cell edits go
 * through browseAjust_ValideEdit and _UpdateCase, which change the detail quantity and patch the
 * totals in place. On save, quantities are copied into the details, and after the write the next
 * step (close, next model, list or barcode search) is posted back to the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Listes;
using VegaControl;

using logger;

using RepGestionSQL;
using RepCommon;
using RepMetier;
using RepGestionBase;
using RepGestionBase.Replication;
using Parametre;
using DesignProgress;
using norteRo.Metier.Mouvement;
using LoadResources;
using AvForm;
using LienSGBDM;
using TemplateRecord;
using InfosReaders;
using AvTextBox;

namespace Mouvements
{
	/// <summary>
	/// Record form whose business object is always the MetierEntrer held by _DatasCdeRec; nearly
	/// every method reads movement type, sizes and model from that shared object, so _DatasCdeRec
	/// must be set before any of them run.
	/// </summary>
	internal class SaisieAjustement : RecordMetier
	{
        #region Constantes
        /// <summary>
        /// Dictionary key for one store and one size; as a struct of two longs it compares by
        /// value, so keys built separately from the same store and size number find the same _Infos
        /// entry.
        /// </summary>
        private struct MagTailleKey 
        {
            public long No_Magasin;
            public long No_LibTaille;

            public MagTailleKey(long No_Magasin, long No_Libtaille)
            {
                this.No_Magasin = No_Magasin;
                this.No_LibTaille = No_Libtaille;
            }
        }
        #endregion

        #region Propriétés
        /// <summary>
        /// Write-only pass-through that hands the model's unit system to the quantity entry control
        /// used in the grid.
        /// </summary>
        public RepCommon.SystemeMetrique SystemeMetrique
        {
            set
            {
                _AvRControlQte.SystemeMetrique = value;
            }
        }
        /// <summary>
        /// Only in the 140/133/134 flag group does the purchase size become the control's Taille;
        /// in every group TailleConvert is set from the current _TailleV, so calling TailleA before
        /// TailleV leaves TailleConvert at the new sale size once TailleV runs.
        /// </summary>
        public int TailleA
        {
            set
            {
                if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134)
                {
                    _AvRControlQte.Taille = value;
                    _AvRControlQte.TailleConvert = _TailleV;
                }
                else
                    _AvRControlQte.TailleConvert = _TailleV;
            }
        }
        /// <summary>
        /// Stores the sale size and, outside the 140/133/134 flag group, also makes it the
        /// control's Taille. Example: with TailleA = 6 and then TailleV = 1 in that group, Taille
        /// ends at 6 and TailleConvert at 1; in other groups both end at 1.
        /// </summary>
        public int TailleV
        {
            set
            {
                _TailleV = value;
                if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() != 140 && (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() != 133 && (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() != 134)
                {
                    _AvRControlQte.Taille = _TailleV;
                    _AvRControlQte.TailleConvert = _TailleV;
                }
                else
                    _AvRControlQte.TailleConvert = _TailleV;
            }
        }
        #endregion

        #region Membres privés
        /// <summary>
        /// Counter for focusing the grid: 1 means the next full _BuildBrowse focuses the grid and
        /// opens the first cell, then resets it to 0; values above 1 are decremented by each
        /// rebuild or cleared choice until they reach 1.
        /// </summary>
        int _AutoSelect;
        /// <summary>
        /// What happens after a save: 0 moves to the next model, 1 returns to the list search, 2
        /// returns to the barcode search; it is set by the three radio buttons and stored in the
        /// user settings.
        /// </summary>
        int _OptionSuivant = 1;
        /// <summary>
        /// Last sale size given to TailleV; TailleA reads it, so its value depends on the order of
        /// the two setters.
        /// </summary>
        int _TailleV = 1;

        LignesReception _LignesRec;
        DatasCdeRec _DatasCdeRec;
        /// <summary>
        /// Number of fixed grid columns (store, row label) before the size columns, so size slot i
        /// is grid column i + 2.
        /// </summary>
        const int _NbColBrowseAjust = 2;

        /// <summary>
        /// Multi-line number of an existing entry being edited; empty means a new entry. When set,
        /// the search is locked to that line's model and the form closes after the write.
        /// </summary>
        string _LigMulti = "";

        /// <summary>
        /// Per store and size working data, replaced as a whole by ChangeModele; every grid
        /// rebuild, edit and stock-return menu action reads or changes the details it holds.
        /// </summary>
        Dictionary<MagTailleKey, DetMvtInfo> _Infos = new Dictionary<MagTailleKey, DetMvtInfo>();
        /// <summary>
        /// Size numbers that exist as articles for the model in stores sharing a currency with the
        /// listed stores, rebuilt with _Infos.
        /// </summary>
        HashSet<long> _TailleExiste = new HashSet<long>();

        /// <summary>
        /// Holds the store's article stock and its three candidate purchase prices next to the
        /// movement line and detail they feed; entries created only from a movement line keep zero
        /// stock and prices and a null article number.
        /// </summary>
        class DetMvtInfo
        {
            public norteRo.Metier.Mouvement.MetierEntrer.Ligne Ligne;
            public norteRo.Metier.Mouvement.MetierEntrer.Detail Detail;
            public long No_Magasin;
            public long No_LibTaille;
            public long? No_Article;
            public int Stock;
            public decimal PA;
            public decimal PCF;
            public decimal PAMP;
        }

        /// <summary>
        /// Size column headers created once by _BuildColumns, indexed by size order minus one, and
        /// relabelled or hidden by _CalColumns for each model.
        /// </summary>
        BColumnHeader[] _ListTaille;
        BColumnHeader browseColumnHeaderAjust = new BColumnHeader();
        BColumnHeader browseColumnHeaderMag = new BColumnHeader();

        /// <summary>
        /// The three translated labels double as row markers: the edit checks compare a row's label
        /// column with _TextLine0 to tell the editable correction row from the before and after
        /// rows.
        /// </summary>
        string _TextLine0 = LoadResources.LoadPack.Translate("Correction de stock");
        string _TextLine1 = LoadResources.LoadPack.Translate("Avant");
        string _TextLine2 = LoadResources.LoadPack.Translate("Après");

        VMenuItem _StockMag;
        VMenuItem _AllStock;
        VMenuItem _Separateur;

        AvRControlQte _AvRControlQte = new AvRControlQte();

        string _MonnaieDefaut = "";
        /// <summary>
        /// Running totals for the footer: stock before, quantity entered, purchase value and sale
        /// value; _BuildBrowse recomputes them from scratch and _UpdateCase adjusts them per edited
        /// cell.
        /// </summary>
        int _Stock;
        int _Saisie;

        decimal _Pa;
        decimal _Pv;
        #endregion

        #region Variables générées par le Concepteur
        private System.Windows.Forms.Form _Owner;
        private System.ComponentModel.IContainer components;
        private Listes.BStyle bStyle1;
        private Listes.ListeAvecBouton browseAjust;
        private Listes.BStyle bStyle2;
        private Listes.BStyle bStyle3;
        private VegaControl.VGroupBox vGroupBoxApAjust;
        private VegaControl.VLabel vLabelTotalPV;
        private VegaControl.VLabel vLabelTotalPA;
        private VegaControl.VLabel vNumericStkAvant;
        private VegaControl.VLabel vNumericStkApres;
        private VegaControl.VLabel vLabelStkApres;
        private VegaControl.VLabel vLabelQteAjust;
        private VegaControl.VLabel vLabelStkAvant;
        private VegaControl.VLabel vNumericQteAjust;
        private VegaControl.VLabel vNumericTotalPA;
        private VegaControl.VLabel vNumericTotalPV;
        private AvTextBox.AvMagasin avMagasinAjust;
        private LienSGBDM.UIs.FileSchema fileCode;
        private VegaControl.VSplitContainer vSplitContainer2;
        private SelectionUniversel.AvListeRecherCriteres avListeRecherCriteres1;
        private LienSGBDM.UIs.FileSchema fileArticle;
        private VegaControl.VRadioButton vPAMP;
        private VegaControl.VRadioButton vPCF;
        private VegaControl.VRadioButton vPa;
        private VegaControl.VPanel vPanel1;
        private VegaControl.VRadioButton vRadioButton3;
        private VegaControl.VRadioButton vRadioButton2;
        private VegaControl.VRadioButton vRadioButton1;
        #endregion

        /// <summary>
        /// Builds the grid, adds the two stock-return menu entries and keeps the window open after
        /// a save so several models can be entered in turn.
        /// </summary>
        public SaisieAjustement()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

            // The quantity control is registered as a grid entry control before the columns exist,
            // so size cells are edited through it.
            browseAjust.ControlSaisies.Add(_AvRControlQte);

            browseAjust.Columns.AddRange( _BuildColumns(new BColumnHeader[] { browseColumnHeaderMag, browseColumnHeaderAjust }));

            _MonnaieDefaut = Parametre.CurrentUser.Params.LocalComportement.MonnaieDefaut;
            CloseWindowAfterSave = false;

            _StockMag = new VMenuItem(LoadResources.LoadPack.Translate("Retour du stock dans tout le magasin"));
            _StockMag.Click += new EventHandler(_StockMag_Click);

            _AllStock = new VMenuItem(LoadResources.LoadPack.Translate("Retour du stock dans tous les magasins"));
            _AllStock.Click += new EventHandler(_AllStock_Click);

            _Separateur = new VMenuItem("-");

            browseAjust.MBrowse.MenuItems.AddRange(new VMenuItem[] { _StockMag, _AllStock, _Separateur});

            // The two stock-return entries are enabled only while a model is chosen in the search
            // control; with an empty choice there is nothing in _Infos to act on.
            browseAjust.MBrowse.Popup += delegate 
            {
                if (avListeRecherCriteres1.Choix != "")
                {
                    _StockMag.Enabled = true;
                    _AllStock.Enabled = true;
                }
                else
                {
                    _StockMag.Enabled = false;
                    _AllStock.Enabled = false;
                }
            };
            this.browseAjust.AutoFocus = false;
        }

        /// <summary>
        /// Sets every detail in _Infos to remove its whole stock: the quantity becomes minus the
        /// stock, the catalogue price is copied and the purchase price follows the chosen price
        /// option. Example: stock 7 gives quantity -7 and an after value of 0. Entries without a
        /// detail are skipped, and the grid is rebuilt to show the result.
        /// </summary>
        void _AllStock_Click(object sender, EventArgs e)
        {
            foreach (var Cle in this._Infos)
            {
                if (Cle.Value.Detail != null)
                {
                    Cle.Value.Detail.PCF = Cle.Value.PCF;
                    if (vPa.Checked == true)
                        Cle.Value.Detail.PA = Cle.Value.PA;
                    else if (vPCF.Checked == true)
                        Cle.Value.Detail.PA = Cle.Value.PCF;
                    else if (vPAMP.Checked == true) 
                        Cle.Value.Detail.PA = Cle.Value.PAMP;
                    Cle.Value.Detail.Qt_Liv = -Cle.Value.Stock;
                }
            }
            _BuildBrowse();
        }

        /// <summary>
        /// Same as the all-stores action, limited to the store of the selected row; it does nothing
        /// unless a row is selected.
        /// </summary>
        void _StockMag_Click(object sender, EventArgs e)
        {
            if (this.browseAjust.SelectValide() == true)
            {
                // Every row of a store carries the store number in its first cell tag, so
                // selecting any of the three rows picks that store; the match is done on the
                // number's string form.
                string strNoMagasin = this.browseAjust.Items[this.browseAjust.Selected].data[0].Tag.ToString();

                foreach (var Cle in this._Infos)
                {
                    MagTailleKey key = Cle.Key;

                    if (key.No_Magasin.ToString() != strNoMagasin)
                        continue;

                    if (Cle.Value.Detail != null)
                    {
                        Cle.Value.Detail.PCF = Cle.Value.PCF;
                        if (vPa.Checked == true)
                            Cle.Value.Detail.PA = Cle.Value.PA;
                        else if (vPCF.Checked == true)
                            Cle.Value.Detail.PA = Cle.Value.PCF;
                        else if (vPAMP.Checked == true)
                            Cle.Value.Detail.PA = Cle.Value.PAMP;
                        Cle.Value.Detail.Qt_Liv = -Cle.Value.Stock;
                    }
                }
                _BuildBrowse();
            }
        }

        /// <summary>
        /// Context used when the form is opened directly on an entry header; in the 140/133/134
        /// flag group the model search is limited to brands linked to the entry's supplier.
        /// </summary>
        internal SaisieAjustement(DatasCdeRec objentete) : this()
        {
            this._DatasCdeRec = objentete;

            if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134)
            {
                this.avListeRecherCriteres1.SQLAddWhere = String.Format("m.no_marque IN(SELECT m.no_marque " +
                                                        "FROM marque AS m " +
                                                        "LEFT JOIN lienfourmarque AS lfm ON(lfm.no_marque = m.no_marque) " +
                                                        "WHERE lfm.no_fournisseur = '{0}')", _DatasCdeRec.MetierEntrer.GetAllNoFournisseur());
            }

            this.avListeRecherCriteres1.SetFilterComponent(objentete.FilterComponent);
            // Called last, once _DatasCdeRec and the search filters are in place, since the
            // opening work reads them.
            OnOpeningCreation();
        }

        /// <summary>
        /// Both creation and modification return the same shared MetierEntrer; the loading reader
        /// is not consulted.
        /// </summary>
        protected override RepMetier.CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
        {
            return _DatasCdeRec.MetierEntrer;
        }

        protected override RepMetier.CMetier CreationMetier()
        {
            return _DatasCdeRec.MetierEntrer;
        }

        protected override void PrepareData()
        {
            base.PrepareData();
        }
        
        protected override void DataLoaded(object LoadedData)
        {
        }
        
        /// <summary>
        /// After the base write, the follow-up step is queued with BeginInvoke so it runs on the
        /// form's thread after the current save handling returns.
        /// </summary>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            base.WritingData(WritingTraitment, Data);
            this.BeginInvoke(new ThreadStart(_InvokeOpenDetailsLignes));
        }

        /// <summary>
        /// Hooks Shown so the model search starts only once the window is visible.
        /// </summary>
        public override AvForm.VForm CreateRecordWindow(Form Parent)
        {
            AvForm.VForm f = base.CreateRecordWindow(Parent);
            f.Shown += new EventHandler(LignesAjustement_Shown);
            return f;
        }

        /// <summary>
        /// When editing an existing multi-line entry, the search and the after-save choices are
        /// disabled, since only that line's model can be edited.
        /// </summary>
        void LignesAjustement_Shown(object sender, EventArgs e)
        {
            if (this._LigMulti != "")
            {
                avListeRecherCriteres1.ModeRecherche = false;
                avListeRecherCriteres1.Enabled = false;
                vRadioButton1.Visible = false;
                vRadioButton2.Visible = false;
                vRadioButton3.Visible = false;
            }
            string no_critmod = "0";
            SGBDM.Action(this.FindForm(), c =>
            {
                if (_LigMulti != "")
                {
                    // Looks up the model of the edited multi-line entry so the search can be
                    // pre-filtered to it.
                    long lNo_CritMod = (long)c.SQLReader(string.Format("SELECT no_critmod FROM ligmvt WHERE ligmulti = {0}", Convert.ToInt64(_LigMulti)));

                    no_critmod = lNo_CritMod.ToString();
                }
            }, delegate(Traitment t)
            {
                // Runs after the lookup: it sets the enabled stores, clears any loaded model, then
                // either filters the search to the found model with _AutoSelect = 1 so the grid
                // takes focus once it is built, or lists all models.
                avMagasinAjust.SetActivity(_DatasCdeRec.ListeMagasins, false);

                _DatasCdeRec.MetierEntrer.RazModele();

                if (no_critmod != "0")
                {
                    _AutoSelect = 1;
                    avListeRecherCriteres1.SetFiltreCritmod(no_critmod);
                    return;
                }
                avListeRecherCriteres1.GeneListe();
            }
            );
        }

        #region Evenement
        private void avCritmod1_DataValidated(object sender, EventArgs e)
        {
            _ValidationModele();
        }

        /// <summary>
        /// Handles a new search selection: unit and sizes are first reset to neutral values
        /// (TailleA before TailleV, see their setters), then the model is reloaded only if it
        /// differs from the one already loaded.
        /// </summary>
        private void _ValidationModele()
        {
            SystemeMetrique = SystemeMetrique.aucun;
            TailleA = 1;
            TailleV = 1;
            
            if (avListeRecherCriteres1.Choix != "")
            {
                // Compares the choice with the loaded model's number as text; a null MetierModele
                // or critmod forces a reload.
                if (_DatasCdeRec.MetierEntrer.MetierModele == null || avListeRecherCriteres1.Choix != _DatasCdeRec.MetierEntrer.MetierModele.GetCritMod()?.No_CritMod+"")
                    ChangeModele(avListeRecherCriteres1.Choix);
            }
            else
            {
                // With no choice the model is cleared and the grid emptied; the pending focus
                // counter still steps down toward 1.
                if(_AutoSelect>1)
                {
                    _AutoSelect--;
                }
                _DatasCdeRec.MetierEntrer.RazModele();
                this._BuildBrowse();
            }
        }

        private void avMagasinAjust_DataChanged(object sender, EventArgs e)
        {
            this._BuildBrowse();
        }
        #endregion

        #region BuildBrowse
        /// <summary>
        /// Loads one model: active movement lines, existing sizes, and per store and size stock and
        /// prices, then makes sure every active line has a detail for each size with a number.
        /// Everything is built into local collections and assigned to _Infos and _TailleExiste only
        /// in the completion delegate, which also sets unit and sizes from the model before
        /// rebuilding the grid. "" and "0" mean no model and are ignored.
        /// </summary>
        public void ChangeModele(string reference)
        {
            if (reference == "" || reference == "0")
                return;
            Dictionary<MagTailleKey, DetMvtInfo> infos = new Dictionary<MagTailleKey, DetMvtInfo>();
            HashSet<long> tailleExiste = new HashSet<long>();
            long no_critmod = Convert.ToInt64(reference);

            SGBDM.Action(this.FindForm(), c =>
            {
                List<norteRo.Metier.Mouvement.MetierEntrer.Ligne> LignesActives;

                LignesActives = _DatasCdeRec.MetierEntrer.LoadLigneCritmod(c, no_critmod, null, true);

                // Sizes are taken from articles of the model in any store whose currency matches
                // one of the listed stores, not only from the listed stores themselves.
                foreach (long No_LibTaille in c.SqlList<long>(String.Format("SELECT distinct no_libtaille FROM article LEFT JOIN magasin as m USING(no_magasin) WHERE no_critmod = {1} and no_monnaies IN(SELECT no_monnaies FROM magasin WHERE no_magasin in({0}))",
                                                                                                                                                        StringSQL.GenerationIN(_DatasCdeRec.ListeMagasins),
                                                                                                                                                        no_critmod)))
                {
                    tailleExiste.Add(No_LibTaille);
                }

                StringBuilder os = new StringBuilder();

                // Column indices used below: 0 article, 1 store, 2 size, 3 stock, 4 pa, 5 pva, 6
                // pa_hc, 7 pamp, 8 pvaht.
                os.Append("SELECT a.no_article, a.no_magasin, a.no_libtaille, a.stock, ");
                os.Append("a.pa, ");
                os.Append("a.pva, a.pa_hc, ");
                os.Append("a.pamp, a.pvaht ");
                os.Append("FROM article AS a ");
                os.Append("LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) ");
                os.AppendFormat("WHERE (a.no_critmod = '{0}')", no_critmod);
                os.AppendFormat(" AND a.no_magasin IN({0})", StringSQL.GenerationIN(_DatasCdeRec.ListeMagasins));

                // One entry per store and size; if the query returns the same pair twice, the
                // later row overwrites the earlier values.
                c.SQLReader(os.ToString(), data =>
                {
                    MagTailleKey key = new MagTailleKey(data.DataReader.GetInt64(1),
                                                        data.DataReader.GetInt64(2));
                    DetMvtInfo info = null;

                    if (!infos.ContainsKey(key))
                    {
                        info = new DetMvtInfo();
                        infos.Add(key, info);
                    }
                    else
                        info = infos[key]; 

                    info.No_Magasin = data.DataReader.GetInt64(1);
                    info.No_LibTaille = data.DataReader.GetInt64(2);
                    info.Stock = data.DataReader.GetInt32(3);
                    info.PA = data.DataReader.GetDecimal(4);
                    info.PAMP = data.DataReader.GetDecimal(7);
                    // PCF is filled from pa_hc (index 6) and PAMP from index 7.
                    info.PCF = data.DataReader.GetDecimal(6);
                    info.No_Article = data.DataReader.GetInt64(0);
                });

                // Each active line is crossed with every model size that has a number; existing
                // details are reused and missing ones are added, so after this loop each such
                // store and size pair on an active line has a detail and its line in infos.
                foreach (norteRo.Metier.Mouvement.MetierEntrer.Ligne ligne in LignesActives)
                {
                    foreach(norteRo.Metier.Mouvement.MetierModele.Taille taille in _DatasCdeRec.MetierEntrer.Tailles)
                    {
                        if(taille.No_LibTaille != null)
                        {
                            MagTailleKey key = new MagTailleKey(ligne.No_Magasin, (long)taille.No_LibTaille);
                            norteRo.Metier.Mouvement.MetierEntrer.Detail detail;

                            if (infos.ContainsKey(key))
                            {
                                detail = ligne.GetDetail((long)taille.No_LibTaille);
                                if (detail == null)
                                {
                                    detail = ligne.AddDetail(c,
                                                            null,
                                                            (long)taille.No_LibTaille,
                                                            null,
                                                            null,
                                                            null,
                                                            null);
                                }
                                infos[key].Detail = detail;
                            }
                            else
                            {
                                DetMvtInfo info = new DetMvtInfo();
                                infos.Add(key, info);
                                info.No_Magasin = ligne.No_Magasin;
                                info.No_LibTaille = (long)taille.No_LibTaille;
                                detail = ligne.GetDetail((long)taille.No_LibTaille);
                                if (detail == null)
                                    detail = ligne.AddDetail(c,
                                                            null,
                                                            (long)taille.No_LibTaille,
                                                            null,
                                                            null,
                                                            null,
                                                            null);
                                infos[key].Detail = detail;
                            } 
                            // When several active lines share a store, the last one processed owns
                            // the entry's Ligne and Detail.
                            infos[key].Ligne = ligne;
                        }
                    }
                }
            },
            delegate(Traitment t)
            {
                // Unit system, purchase size and sale size must be applied before _BuildBrowse,
                // because quantities are formatted through the entry control they configure.
                SystemeMetrique = _DatasCdeRec.MetierEntrer.MetierModele.GetModeleUnite();
                TailleA = _DatasCdeRec.MetierEntrer.MetierModele.GetModeleTailleEnAchat();
                TailleV = _DatasCdeRec.MetierEntrer.MetierModele.GetModeleTailleEnVente();
                _Infos = infos;
                _TailleExiste = tailleExiste;
                this._BuildBrowse();
            }
             , delegate(Traitment t, Exception ee)
             {
                 // On failure everything goes back to the no-model state: empty collections, reset
                 // search, cleared model and neutral sizes; returning true tells the action helper
                 // the error was handled here.
                 _Infos = new Dictionary<MagTailleKey, DetMvtInfo>();
                 _TailleExiste = new HashSet<long>();

                 avListeRecherCriteres1.ResetObject();
                 _DatasCdeRec.MetierEntrer.RazModele();
                 SystemeMetrique = SystemeMetrique.aucun;
                 TailleA = 1;
                 TailleV = 1;

                 return true;
             });
        }

        /// <summary>
        /// Produces the two fixed columns followed by NombreMaxTaille size columns, all
        /// non-sorting, and keeps the size headers in _ListTaille for later relabelling.
        /// </summary>
        private BColumnHeader[] _BuildColumns(BColumnHeader[] crits)
        {
            List<BColumnHeader> cols = new List<BColumnHeader>();

            for (int i = 0; i < crits.Length; i++)
            {
                crits[i].VideSiDouble = true;
                crits[i].Width = 90;
                crits[i].AutoTrie = false;

                cols.Add(crits[i]);
            }

            // The number of size slots comes from the user's settings, so each model's size order
            // must stay between 1 and that maximum.
            _ListTaille = new BColumnHeader[Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille];

            for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
            {
                BColumnHeader h = new BColumnHeader();
                h.Width = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                h.SauvWidth = Parametre.CurrentUser.Params.LocalComportement.TailleDefaut;
                h.FormatChamp = RepCommon.ColumnCasing.Metrique;
                h.TypeSaisie = BColumnHeader.TypeDeSaisie.STSMetrique;
                h.ColonneEdit = true;
                h.AutoTrie = false;
                h.FormatChamp = RepCommon.ColumnCasing.SaisieMetrique;
                h.procStyle = ProcedureFormatage.PSaisieMetrique;
                cols.Add(h);

                _ListTaille[i] = h;
            }

            return cols.ToArray();
        }

        /// <summary>
        /// Maps a size number to its slot in _ListTaille (grid column minus 2); filled by
        /// _CalColumns and read by _BuildBrowse to place cells and pick the starting column.
        /// </summary>
        Dictionary<long,int> positionTailles = new Dictionary<long, int>();
        /// <summary>
        /// Hides and clears all size columns, then shows one per model size at slot OrdreTaille -
        /// 1. Sizes need a number and distinct numbers, as both are used in Dictionary.Add.
        /// Example: a size with order 3 and number 57 shows in slot 2 (grid column 4) and maps 57
        /// to 2.
        /// </summary>
        private void _CalColumns(ref Dictionary<long, int> PositionTailles)
        {
            if (_DatasCdeRec.MetierEntrer.MetierModele == null)
                return;

            PositionTailles.Clear();

            if (_DatasCdeRec.MetierEntrer.MetierModele != null)
            {
                for(int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
                {
                    _ListTaille[i].Text = "";
                    _ListTaille[i].NonVisible = true;
                    _ListTaille[i].ColonneEdit = false;
                    _ListTaille[i].ImageIndex = -1;
                }
                                                          
                foreach (var T in _DatasCdeRec.MetierEntrer.Tailles)
                {
                    // When the model tracks availability, a size whose highest availability is
                    // INTERDICTION_DISPO is still shown and editable, but without the icon and
                    // tooltip.
                    if(_DatasCdeRec.MetierEntrer.MetierModele.GetCritMod().Dispo == true)
                    {
                        DispoLed PosDispo = (DispoLed)_DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                GetDisponibiliteTypeDispoMax((long)T.No_LibTaille);

                        if (PosDispo != DispoLed.INTERDICTION_DISPO)
                        {
                            _ListTaille[T.OrdreTaille - 1].Text = T.LibTaille.ToUpper().ToString();
                            _ListTaille[T.OrdreTaille - 1].NonVisible = false;
                            _ListTaille[T.OrdreTaille - 1].ColonneEdit = true;
                            // The icon index is the bulk availability type plus 3, so type 2 shows
                            // image 5.
                            _ListTaille[T.OrdreTaille - 1].ImageIndex =
                                                    (int)_DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                      GetDisponibiliteTypeDispoVrac((long)T.No_LibTaille) + 3;
                            _ListTaille[T.OrdreTaille - 1].
                                InfoToolTip = Listes.ListeAvecBouton.ChampsGrille.InfoBulle((int)_DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                                        GetDisponibiliteTypeDispoVrac((long)T.No_LibTaille),
                                                                     (int)_DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                                        GetDisponibiliteTypeDispoPack((long)T.No_LibTaille),
                                                                     _DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                                        GetDisponibiliteDateDispoVrac((long)T.No_LibTaille),
                                                                     _DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                                        GetDisponibiliteDateDispoPack((long)T.No_LibTaille),
                                                                     _DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                                        GetDisponibiliteDateMEP((long)T.No_LibTaille),
                                                                     _DatasCdeRec.MetierEntrer.MetierDisponibilite.
                                                                        GetDisponibiliteVracTaille((long)T.No_LibTaille));
                        }
                        else
                        {
                            _ListTaille[T.OrdreTaille - 1].Text = T.LibTaille.ToUpper().ToString();
                            _ListTaille[T.OrdreTaille - 1].NonVisible = false;
                            _ListTaille[T.OrdreTaille - 1].ColonneEdit = true;
                            _ListTaille[T.OrdreTaille - 1].ImageIndex = -1;
                            _ListTaille[T.OrdreTaille - 1].InfoToolTip = "";
                        }
                    }
                    else 
                    {
                        _ListTaille[T.OrdreTaille - 1].Text = T.LibTaille.ToUpper().ToString();
                        _ListTaille[T.OrdreTaille - 1].NonVisible = false;
                        _ListTaille[T.OrdreTaille - 1].ColonneEdit = true;
                        _ListTaille[T.OrdreTaille - 1].ImageIndex = -1;
                        _ListTaille[T.OrdreTaille - 1].InfoToolTip = "";
                    }

                    PositionTailles.Add((long)T.No_LibTaille, T.OrdreTaille - 1);
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid from _Infos: three rows per listed store (entered quantity, stock
        /// before, stock after) and the footer totals. With no model the grid is left empty, and
        /// the early return also skips the selection and focus handling after the try block.
        /// </summary>
        private void _BuildBrowse()
        {
            browseAjust.BeginUpdate();
            try
            {
                _Stock = 0;
                _Saisie = 0;
                
                _Pa = 0;
                _Pv = 0;
                   
                browseAjust.Items.Clear();

                if (_DatasCdeRec.MetierEntrer.MetierModele == null)
                    return;

                _CalColumns(ref positionTailles);

                //Magasins     
                browseColumnHeaderMag.Text = LoadResources.LoadPack.Translate("Magasin");

                string No_Magasin = "";

                // When "all stores" is unchecked, only the chosen store is shown.
                if (!avMagasinAjust.Checked)
                    No_Magasin = avMagasinAjust.Choix;

                foreach (long magasin in _DatasCdeRec.ListeMagasins)
                {
                    if(No_Magasin != "" && magasin.ToString() != No_Magasin)
                        continue;

                    bStyle2.ForeColor = Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurImportant1;
                    bStyle3.ForeColor = Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurImportant2;

                    // Every row has one cell per size slot plus the two fixed columns, and all
                    // size cells start at zero so hidden or missing sizes still hold a value.
                    BListViewItem li1 = new BListViewItem(Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + _NbColBrowseAjust);
                    BListViewItem li2 = new BListViewItem(Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + _NbColBrowseAjust);
                    BListViewItem li3 = new BListViewItem(Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + _NbColBrowseAjust);

                    li1.data[0].donnee = SGBDM.Magasins.GetByNoSafe(magasin+"").ToString(Parametre.CurrentUser.Params);
                    li1.data[1].donnee = _TextLine0;
                    li2.data[1].donnee = _TextLine1;
                    li3.data[1].donnee = _TextLine2;

                    li1.data[0].Tag = magasin;
                    li2.data[0].Tag = magasin;
                    li3.data[0].Tag = magasin;

                    // The before row is styled as information and the after row as a total; the
                    // correction row keeps the default look.
                    for (int c = 0; c < li1.data.Length; c++)
                    {
                        li2.data[c].Apparence = BListViewItem.DataApparenceLigne.Info;
                        li3.data[c].Apparence = BListViewItem.DataApparenceLigne.Total;
                    }

                    //On insére les valeur nulles
                    for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
                    {
                        li1.data[i + _NbColBrowseAjust].donnee = _DatasCdeRec.MetierEntrer.GetQte((decimal)0);
                        li2.data[i + _NbColBrowseAjust].donnee = _DatasCdeRec.MetierEntrer.GetQte((decimal)0);
                        li3.data[i + _NbColBrowseAjust].donnee = _DatasCdeRec.MetierEntrer.GetQte((decimal)0);
                    }

                    // Sizes are read from positionTailles, so only the current model's sizes are
                    // filled. A size missing from _Infos for any shown store hides that column for
                    // all stores, because the header is shared.
                    foreach (KeyValuePair<long,int> CletailleExiste in positionTailles)
                    {
                        MagTailleKey Cle = new MagTailleKey(magasin, (long)CletailleExiste.Key);
                        int index = CletailleExiste.Value + _NbColBrowseAjust;

                        if (_Infos.ContainsKey(Cle))
                        {
                            DetMvtInfo info = _Infos[Cle];
                            if(info != null)
                            {
                                int Saisie = 0;

                                if (info.Detail != null)
                                {
                                    li1.data[index].donnee = _DatasCdeRec.MetierEntrer.GetQte(info.Detail.Qt_Liv);
                                    _Saisie += info.Detail.Qt_Liv;

                                    // The price option also rewrites each detail's PA, so changing
                                    // the option and rebuilding updates what will be saved.
                                    // Example: quantity -2 at PA 10 adds -20 to the purchase
                                    // total.
                                    if (vPa.Checked == true)
                                    {
                                        _Pa += info.Detail.Qt_Liv * info.PA;
                                        info.Detail.PA = info.PA;
                                    }
                                    else if (vPCF.Checked == true)
                                    {
                                        _Pa += info.Detail.Qt_Liv * info.PCF;
                                        info.Detail.PA = info.PCF;
                                    }
                                    else if (vPAMP.Checked == true)
                                    {
                                        _Pa += info.Detail.Qt_Liv * info.PAMP;
                                        info.Detail.PA = info.PAMP;
                                    }

                                    _Pv += info.Detail.Qt_Liv * (decimal)info.Detail.PV;
                                    Saisie = info.Detail.Qt_Liv;
                                }

                                //Stock avant
                                li2.data[index].donnee = _DatasCdeRec.MetierEntrer.GetQte(info.Stock);
                                // The after value is stock plus entry: stock 5 with an entry of -2
                                // shows 3, and 5 is added to the before total.
                                li3.data[index].donnee = _DatasCdeRec.MetierEntrer.GetQte(info.Stock + Saisie);
                                _Stock += info.Stock;
                            }
                            else
                                _ListTaille[CletailleExiste.Value].NonVisible = true;
                        }
                        else
                            _ListTaille[CletailleExiste.Value].NonVisible = true;

                       // The correction cell's tag holds the store and size key, which the edit
                       // handler reads to find its _Infos entry.
                       li1.data[index].Tag = Cle;
                    }

                    browseAjust.Items.Add(li1);
                    browseAjust.Items.Add(li2);
                    browseAjust.Items.Add(li3);
                }
                vNumericStkAvant.Text = ProcedureFormatage.PSaisieMetrique(Parametre.CurrentUser.Params, null, (object[])_DatasCdeRec.MetierEntrer.GetQte(_Stock));
                vNumericStkApres.Text = ProcedureFormatage.PSaisieMetrique(Parametre.CurrentUser.Params, null, (object[])_DatasCdeRec.MetierEntrer.GetQte(_Stock + _Saisie));
                vNumericQteAjust.Text = ProcedureFormatage.PSaisieMetrique(Parametre.CurrentUser.Params, null, (object[])_DatasCdeRec.MetierEntrer.GetQte(_Saisie));

                vNumericTotalPA.Text = ProcedureFormatage.PPrixVide(Parametre.CurrentUser.Params, null, new Object[] { _Pa, "" });
                vNumericTotalPV.Text = ProcedureFormatage.PPrixVide(Parametre.CurrentUser.Params, null, new Object[] { _Pv, "" });
            }
            finally
            {
                browseAjust.EndUpdate();
            }

            // The grid starts on the first row and the first size column, unless the search
            // control reports a size present in this model; that value is then cleared so it
            // applies only once.
            browseAjust.Selected = 0;
            browseAjust.ColSelect = _NbColBrowseAjust;

            if (positionTailles.ContainsKey(this.avListeRecherCriteres1.No_LibTaille.Value))
            {
                browseAjust.ColSelect = positionTailles[this.avListeRecherCriteres1.No_LibTaille.Value] + _NbColBrowseAjust;
            }
            this.avListeRecherCriteres1.No_LibTaille = 0;

            // A pending value of 1 puts the cursor straight into the first cell; larger values
            // count down, one per rebuild.
            if(_AutoSelect == 1)
            {
                this.browseAjust.Focus();
                this.browseAjust.EditPremiereCase();
                _AutoSelect = 0;
            }
            else if(_AutoSelect > 1)
            {
                _AutoSelect--;
            }
        }

        /// <summary>
        /// Only rows labelled with _TextLine0 (the correction rows) accept edits; before and after
        /// rows are refused.
        /// </summary>
        private void browseAjust_CanEditLine(object sender, EventArgsEdit e)
        {
            if (e.Ligne > -1 )
            {
                if (browseAjust.Items[e.Ligne].data[1].donnee.ToString() != _TextLine0)
                    e.Valide = false;
                else
                {
                    browseAjust.Columns[e.Colonne].ColonneEdit = true;
                    e.Valide = true;
                }
            }
        }

        /// <summary>
        /// Swaps the old quantity of one cell for the new one in the totals without a full rebuild.
        /// The coordinates are {row, column, quantity}; the row given is the after row of the
        /// edited store. Example: PA 10, quantity -2 changed to -5: _Pa gains 20, then loses 50;
        /// _Saisie goes from -2 to -5; _Stock is unchanged.
        /// </summary>
        private void _UpdateCase(DetMvtInfo Info, int[] CoordAndSaisie)
        {
            int Saisie = CoordAndSaisie[2];

            //on retire de P A et PV de l'ancienne saisie
            _Pa -= Info.Detail.PA * Info.Detail.Qt_Liv;
            _Pv -= (decimal)Info.Detail.PV * Info.Detail.Qt_Liv;
            
            _Saisie -= Info.Detail.Qt_Liv;

            // The new quantity is written before the after cell is redrawn, so that cell shows
            // stock plus the new quantity.
            Info.Detail.Qt_Liv = Saisie;

            browseAjust.Items[CoordAndSaisie[0]].data[CoordAndSaisie[1]].donnee = _DatasCdeRec.MetierEntrer.GetQte(Info.Detail.Qt_Liv + Info.Stock);

            _Saisie += Info.Detail.Qt_Liv;
            
            _Pa += (decimal)Info.Detail.PA * Info.Detail.Qt_Liv;
            _Pv += (decimal)Info.Detail.PV * Info.Detail.Qt_Liv;

            vNumericStkAvant.Text = ProcedureFormatage.PSaisieMetrique(Parametre.CurrentUser.Params, null, (object[])_DatasCdeRec.MetierEntrer.GetQte(_Stock));
            vNumericStkApres.Text = ProcedureFormatage.PSaisieMetrique(Parametre.CurrentUser.Params, null, (object[])_DatasCdeRec.MetierEntrer.GetQte(_Stock + _Saisie));
            vNumericQteAjust.Text = ProcedureFormatage.PSaisieMetrique(Parametre.CurrentUser.Params, null, (object[])_DatasCdeRec.MetierEntrer.GetQte(_Saisie));

            vNumericTotalPA.Text = ProcedureFormatage.PPrixVide(Parametre.CurrentUser.Params, null, new Object[] {_Pa, ""});
            vNumericTotalPV.Text = ProcedureFormatage.PPrixVide(Parametre.CurrentUser.Params, null, new Object[] { _Pv, "" });

            browseAjust.Invalidate();
        }

        /// <summary>
        /// Validates one edited cell, normalises its sign and limit, syncs the detail's price with
        /// the chosen option, then updates totals through _UpdateCase. Errors are logged, not
        /// rethrown.
        /// </summary>
        private void browseAjust_ValideEdit(object sender, EventArgsEdit e)
        {
            try
            {
                if (browseAjust.Items[e.Ligne].data[1].donnee.ToString() != _TextLine0)
                {
                    e.Valide = false;
                    return;
                }

                // The value is read from the entry control at index 1 of ControlSaisies once it
                // accepts its own validation.
                if (browseAjust.ControlSaisies[1].OnValidating())
                {
                    int val = Convert.ToInt32(((object[])browseAjust.ControlSaisies[1].Donnee)[ 0]);

                    // In the 140/133/134 flag group, every entry becomes a removal: 3 and -3 both
                    // give -3, and both the control and the cell show the negated value.
                    if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134)
                    {
                        val = -Math.Abs(val);
                        browseAjust.ControlSaisies[1].Donnee = _DatasCdeRec.MetierEntrer.GetQte(val);

                        browseAjust.Items[e.Ligne].data[e.Colonne].donnee = _DatasCdeRec.MetierEntrer.GetQte(val);
                    }
                    
                    // The column's Index gives the cell that holds the MagTailleKey tag; an
                    // untagged or unknown key leaves the edit without effect.
                    BListViewItem Item = browseAjust.Items[e.Ligne];
                    int Pos = browseAjust.Columns[e.Colonne].Index;
                    MagTailleKey Cle = (MagTailleKey)Item.data[Pos].Tag;
                    DetMvtInfo info = null;

                    if(_Infos.ContainsKey(Cle))
                    {
                        info = _Infos[Cle];
                        if (info.Detail != null)
                        {
                            if (vPa.Checked == true)
                                info.Detail.PA = info.PA;
                            else if (vPCF.Checked == true)
                                info.Detail.PA = info.PCF;
                            else if (vPAMP.Checked == true)
                                info.Detail.PA = info.PAMP;
                        }

                        // Outside the 140/133/134 flag group, a removal cannot exceed the current
                        // stock. Example: stock 4 with -7 becomes -4; a negative stock of -2 with
                        // -7 becomes 0. Positive entries are never capped.
                        if (val < 0 && Math.Abs(val) > info.Stock && !((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134))
                        {
                            val = -(info.Stock < 0 ? 0 : info.Stock);
                            browseAjust.Items[e.Ligne].data[e.Colonne].donnee = _DatasCdeRec.MetierEntrer.GetQte(val);
                            browseAjust.ControlSaisies[1].Donnee = _DatasCdeRec.MetierEntrer.GetQte(val);
                        }

                        // The row passed is two below the correction row, which is that store's
                        // after row.
                        _UpdateCase(info, new int[] { e.Ligne + _NbColBrowseAjust, e.Colonne, val });
                    }
                }
            }
            catch (Exception x)
            { ULog.AppLog.Error(x); }
        }

        protected override object PrepareSaving(ref bool Cancel)
        {
            foreach (DetMvtInfo i in _Infos.Values) if (i.Detail != null) i.Detail.Qte = i.Detail.Qt_Liv; // the slip saves Qte as detmvt.qt_liv
            object instr = base.PrepareSaving(ref Cancel);

            // Only a null result or an empty Instructions list counts as nothing to save; any
            // other result is returned untouched. In that case the search focus follows the
            // after-save option and the grid is set to take focus on the next rebuild.
            if (instr == null || (instr as Instructions)?.Count == 0)
            {
                switch (_OptionSuivant)
                {
                    case 0: //Modèle suivant
                        _AutoSelect = 1;
                        this.avListeRecherCriteres1.FocusRecherche(false);
                        return instr;
                    case 1: //List
                        _AutoSelect = 1;
                        this.avListeRecherCriteres1.FocusRecherche(true);
                        return instr;
                    case 2: //code bard
                        this.avListeRecherCriteres1.FocusCodeBarres();
                        _AutoSelect = 1;
                        return instr;
                }
            }
            return instr;
        }

        /// <summary>
        /// Context from the lines list: item 0 is the entry header, item 1 the multi-line number
        /// ("" for new) and item 4 the lines window to refresh on close. The supplier brand filter
        /// is applied as in the header constructor.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            object[] oData = (object[])Data;
            this._DatasCdeRec = (DatasCdeRec)oData[0];
            this._LigMulti = (string)oData[1];

            _LignesRec = (LignesReception)oData[4];

            if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134)
            {
                this.avListeRecherCriteres1.SQLAddWhere = String.Format("m.no_marque IN(SELECT m.no_marque " +
                                                        "FROM marque AS m LEFT JOIN lienfourmarque AS lfm ON(lfm.no_marque = m.no_marque) " +
                                                        "WHERE lfm.no_fournisseur = '{0}')", _DatasCdeRec.MetierEntrer.GetAllNoFournisseur());
            }

            this.avListeRecherCriteres1.SetFilterComponent(_DatasCdeRec.FilterComponent);
        }

		/// <summary>
		/// Records of this form belong to the ligmvt table.
		/// </summary>
		protected override string GetSQLTableName()
		{
			return "ligmvt";
		}

        /// <summary>
        /// Window titles depend on the movement type; types not listed keep the base title.
        /// </summary>
        protected override string GetTitleOnCreate()
        {
            switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
            {
                case TypeMvt.AJUSTEMENT_PLUS:
                case TypeMvt.AJUSTEMENT_MOINS:
                    return LoadResources.LoadPack.Translate("Saisie des nouvelles lignes de corrections de stock");
                case TypeMvt.RETOUR_FOURNISSEUR:
                case TypeMvt.FACTURE_AVOIR_FOURNISSEUR:
                case TypeMvt.RETOUR_EN_FACTURE:
                    return LoadResources.LoadPack.Translate("Saisie des nouvelles lignes de retours fournisseurs");
            }
            return base.GetTitleOnCreate();
        }

        protected override string GetTitleOnUpdate()
        {
            switch (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType())
            {
                case TypeMvt.AJUSTEMENT_PLUS:
                case TypeMvt.AJUSTEMENT_MOINS:
                    return LoadResources.LoadPack.Translate("Modification des lignes de corrections de stock");
                case TypeMvt.RETOUR_FOURNISSEUR:
                case TypeMvt.FACTURE_AVOIR_FOURNISSEUR:
                case TypeMvt.RETOUR_EN_FACTURE:
                    return LoadResources.LoadPack.Translate("Modification des lignes de retours fournisseurs");
            }
            return base.GetTitleOnUpdate();
        }
        #endregion

        #region Design
        /// <summary>
        /// Fixes the order of the three menu entries, keeps the owner window for reopening the
        /// lines list, and adjusts the bottom panel of the host window.
        /// </summary>
        private void SaisieAjustement_Load(object sender, EventArgs e)
        {
            _StockMag.Index = 0;
            _AllStock.Index = 1;
            _Separateur.Index = 2;

            GetWindow().FormClosed += new System.Windows.Forms.FormClosedEventHandler(SaisieAjustement_FormClosed);
            _Owner = GetWindow().Owner;

            VForm f3 = GetWindow() as VForm;

            // Only the control named vPanelBottom is searched, and the loop stops at the first
            // match.
            foreach (Control c in GetWindow().Controls)
            {
                if (c.Name == "vPanelBottom")
                {
                    foreach (Control c2 in c.Controls)
                    {
                        if (c2.Name == "vCheckBox_AutoGetBack")
                        {
                            c2.Visible = false;
                            // The auto-return checkbox is hidden and hidden again each time its
                            // visibility changes, so other code showing it has no visible effect.
                            c2.VisibleChanged += delegate
                            {
                                c2.Visible = false;
                            };
                        }
                        if (c2.Name == "vButtonCancel")
                        {
                            ((VegaControl.Templates.VButtonTemplate)c2).ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel56;
                            f3.vToolTip.SetToolTip(c2, LoadResources.LoadPack.Translate("Ferme la fenêtre"), true);
                        }
                        if (c2.Name == "vButtonOk")
                        {
                            f3.vToolTip.SetToolTip(c2, LoadResources.LoadPack.Translate("Enregistre la saisie"), true);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// If no lines window was passed in, a new one is opened, owned by the window that owned
        /// this form; exceptions during that are caught and ignored so closing goes on. Otherwise
        /// the existing lines list is reloaded to show what was saved.
        /// </summary>
        private void SaisieAjustement_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_LignesRec == null)
            {
                try
                {
                    _LignesRec = new LignesReception(_DatasCdeRec, base.GetIfWantToBeRecalled());
                    this._LignesRec.ShowOwned(this._Owner);
                }
                catch
                {
                }
            }
            else
                _LignesRec.browse1.GeneListe();
        }
        
        /// <summary>
        /// Any rebuild of the list control's own contents is followed by a refill from _Infos so
        /// the three-row layout is kept.
        /// </summary>
        private void browseAjust_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            _BuildBrowse(); 
        }
        
        /// <summary>
        /// Runs after each write. In edit mode it marks the record as validated and closes.
        /// Otherwise, for the next-model option, focus is pre-armed before moving on. For the list
        /// and barcode options, the model is cleared and the grid emptied with _AutoSelect = 2, so
        /// the countdown in _ValidationModele and _BuildBrowse reaches 1 by the time the next model
        /// is loaded.
        /// </summary>
        private void _InvokeOpenDetailsLignes()
        {
            if (_LigMulti != "")
            {
                _ValidatedRecord = true;
                FindForm().Close();
                return;
            }
            switch (_OptionSuivant)
            {
                case 0: //Modèle suivant
                    _AutoSelect = 1;
                    avListeRecherCriteres1.OnSuivant();
                    return;
                case 1: //List
                    _AutoSelect = 2;
                    _DatasCdeRec.MetierEntrer.RazModele();
                    this._ValidationModele();
                    avListeRecherCriteres1.FocusRecherche(true);
                    return;
                case 2: //code bard
                    _DatasCdeRec.MetierEntrer.RazModele();
                    this._ValidationModele();
                    this.avListeRecherCriteres1.FocusCodeBarres();
                    _AutoSelect = 2;
                    return;
            }
        }

        /// <summary>
        /// Reads the price option and after-save option from the user settings; the 140/133/134
        /// flag group uses the supplier-return section and all other types use the stock-correction
        /// section. Defaults are PA and the list search.
        /// </summary>
        private void SaisieAjustement_ApresLectureXml(object sender, EventArgs e)
        {
            string ParamFonction = "";

            if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134)
            {
                ParamFonction = (string)"retour fournisseur (RF)";
            }
            else
            {
                ParamFonction = (string)"correction de stock (AE)";
            }

            vPa.Checked = (bool)(Parametre.CurrentUser.ConfortParams.GetParam(ParamFonction, "pa", true));
            vPCF.Checked = (bool)(Parametre.CurrentUser.ConfortParams.GetParam(ParamFonction, "pcf", false));
            vPAMP.Checked = (bool)(Parametre.CurrentUser.ConfortParams.GetParam(ParamFonction, "pamp", false));

            // A stored value other than 0, 1 or 2 is kept in _OptionSuivant but checks no radio
            // button.
            _OptionSuivant = (int)Parametre.CurrentUser.ConfortParams.GetParam(ParamFonction, "OptionSuivant", 1);
            switch (_OptionSuivant)
            {
                case 0: //Modèle suivant
                    vRadioButton1.Checked = true;
                    return;
                case 1: //List
                    vRadioButton2.Checked = true;
                    return;
                case 2: //code bard
                    vRadioButton3.Checked = true;
                    return;
            }
        }

        /// <summary>
        /// Writes back the same keys, in the same section, that ApresLectureXml reads.
        /// </summary>
        private void SaisieAjustement_AvantSauvegardXml(object sender, EventArgs e)
        {
            string ParamFonction = "";

            if ((int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 140 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 133 || (int)_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == 134)
            {
                ParamFonction = (string)"retour fournisseur (RF)";
            }
            else
            {
                ParamFonction = (string)"correction de stock (AE)";
            }

            Parametre.CurrentUser.ConfortParams.SetParam(ParamFonction, "pa", vPa.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamFonction, "pcf", vPCF.Checked);
            Parametre.CurrentUser.ConfortParams.SetParam(ParamFonction, "pamp", vPAMP.Checked);

            Parametre.CurrentUser.ConfortParams.SetParam(ParamFonction, "OptionSuivant", _OptionSuivant);
        }

        /// <summary>
        /// Shared by the three price options; only the newly checked one rebuilds, since the one
        /// being unchecked also raises the event.
        /// </summary>
        private void vPa_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                _BuildBrowse();
            }

        }

        #endregion
        #region Nettoyage des ressources
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
        /// <summary>
        /// Designer-built layout: search control on top, then the store and price bar, the grid and
        /// the totals panel. The search selection event is wired to avCritmod1_DataValidated, and
        /// the three price radios share vPa_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bStyle1 = new Listes.BStyle();
            this.bStyle2 = new Listes.BStyle();
            this.bStyle3 = new Listes.BStyle();
            this.browseAjust = new Listes.ListeAvecBouton();
            this.vGroupBoxApAjust = new VegaControl.VGroupBox();
            this.vRadioButton3 = new VegaControl.VRadioButton();
            this.vRadioButton2 = new VegaControl.VRadioButton();
            this.vRadioButton1 = new VegaControl.VRadioButton();
            this.vNumericQteAjust = new VegaControl.VLabel();
            this.vNumericTotalPA = new VegaControl.VLabel();
            this.vNumericTotalPV = new VegaControl.VLabel();
            this.vLabelTotalPV = new VegaControl.VLabel();
            this.vLabelTotalPA = new VegaControl.VLabel();
            this.vNumericStkAvant = new VegaControl.VLabel();
            this.vNumericStkApres = new VegaControl.VLabel();
            this.vLabelStkApres = new VegaControl.VLabel();
            this.vLabelQteAjust = new VegaControl.VLabel();
            this.vLabelStkAvant = new VegaControl.VLabel();
            this.fileArticle = new LienSGBDM.UIs.FileSchema(this.components);
            this.avMagasinAjust = new AvTextBox.AvMagasin();
            this.fileCode = new LienSGBDM.UIs.FileSchema(this.components);
            this.vSplitContainer2 = new VegaControl.VSplitContainer();
            this.avListeRecherCriteres1 = new SelectionUniversel.AvListeRecherCriteres();
            this.vPanel1 = new VegaControl.VPanel();
            this.vPa = new VegaControl.VRadioButton();
            this.vPAMP = new VegaControl.VRadioButton();
            this.vPCF = new VegaControl.VRadioButton();
            this.vGroupBoxApAjust.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).BeginInit();
            this.vSplitContainer2.Panel1.SuspendLayout();
            this.vSplitContainer2.Panel2.SuspendLayout();
            this.vSplitContainer2.SuspendLayout();
            this.vPanel1.SuspendLayout();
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
            // bStyle2
            // 
            this.bStyle2.BackColor = System.Drawing.Color.White;
            this.bStyle2.CadreColor = System.Drawing.Color.Black;
            this.bStyle2.EcritureStyleDefaut = false;
            this.bStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle2.IconPackImg = null;
            this.bStyle2.IconSize = 32;
            this.bStyle2.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle2.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle2.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.Bordure = System.Windows.Forms.AnchorStyles.Bottom;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.EcritureStyleDefaut = false;
            this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // browseAjust
            // 
            this.browseAjust.ActiveLecture = false;
            this.browseAjust.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseAjust.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseAjust.BClone = null;
            this.browseAjust.BCreer = null;
            this.browseAjust.BModifier = null;
            this.browseAjust.BSelect = null;
            this.browseAjust.BSupprimer = null;
            this.browseAjust.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseAjust.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseAjust.ColorGrille = System.Drawing.Color.LightGray;
            this.browseAjust.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseAjust.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseAjust.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseAjust.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseAjust.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseAjust.FenetrePop = false;
            this.browseAjust.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseAjust.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseAjust.Location = new System.Drawing.Point(0, 23);
            this.browseAjust.Metro = false;
            this.browseAjust.Name = "browseAjust";
            this.browseAjust.SaisieBox = true;
            this.browseAjust.SelectNiveauTree = 0;
            this.browseAjust.Size = new System.Drawing.Size(845, 324);
            this.browseAjust.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle2,
            this.bStyle3});
            this.browseAjust.TabIndex = 0;
            this.browseAjust.TailleHeader = 20;
            this.browseAjust.Tailleligne = 4;
            this.browseAjust.TailleSupHeader = 6;
            this.browseAjust.Text = "browse1";
            this.browseAjust.TreeColumn = null;
            this.browseAjust.TypeFormSaisie = "";
            this.browseAjust.ApresConstructionListe += new Listes.EventBrowse(this.browseAjust_ApresConstructionListe);
            this.browseAjust.ValideEdit += new Listes.BListView.PEdit(this.browseAjust_ValideEdit);
            this.browseAjust.CanEditLine += new Listes.BListView.PEdit(this.browseAjust_CanEditLine);
            // 
            // vGroupBoxApAjust
            // 
            this.vGroupBoxApAjust.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxApAjust.Controls.Add(this.vRadioButton3);
            this.vGroupBoxApAjust.Controls.Add(this.vRadioButton2);
            this.vGroupBoxApAjust.Controls.Add(this.vRadioButton1);
            this.vGroupBoxApAjust.Controls.Add(this.vNumericQteAjust);
            this.vGroupBoxApAjust.Controls.Add(this.vNumericTotalPA);
            this.vGroupBoxApAjust.Controls.Add(this.vNumericTotalPV);
            this.vGroupBoxApAjust.Controls.Add(this.vLabelTotalPV);
            this.vGroupBoxApAjust.Controls.Add(this.vLabelTotalPA);
            this.vGroupBoxApAjust.Controls.Add(this.vNumericStkAvant);
            this.vGroupBoxApAjust.Controls.Add(this.vNumericStkApres);
            this.vGroupBoxApAjust.Controls.Add(this.vLabelStkApres);
            this.vGroupBoxApAjust.Controls.Add(this.vLabelQteAjust);
            this.vGroupBoxApAjust.Controls.Add(this.vLabelStkAvant);
            this.vGroupBoxApAjust.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vGroupBoxApAjust.Location = new System.Drawing.Point(0, 347);
            this.vGroupBoxApAjust.Name = "vGroupBoxApAjust";
            this.vGroupBoxApAjust.Size = new System.Drawing.Size(845, 85);
            this.vGroupBoxApAjust.TabIndex = 2;
            this.vGroupBoxApAjust.TabStop = false;
            this.vGroupBoxApAjust.Text = "Après corrections de stock";
            // 
            // vRadioButton3
            // 
            this.vRadioButton3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vRadioButton3.AutoSize = true;
            this.vRadioButton3.Location = new System.Drawing.Point(679, 61);
            this.vRadioButton3.Name = "vRadioButton3";
            this.vRadioButton3.Size = new System.Drawing.Size(163, 17);
            this.vRadioButton3.TabIndex = 12;
            this.vRadioButton3.TabStop = true;
            this.vRadioButton3.Text = "Rechercher par codes barres";
            this.vToolTip.SetToolTip(this.vRadioButton3, "Après l\'enregistrement, rechercher une autre modèle par codes barres");
            this.vRadioButton3.UseVisualStyleBackColor = true;
            this.vRadioButton3.CheckedChanged += new System.EventHandler(this.vRadioButton3_CheckedChanged);
            // 
            // vRadioButton2
            // 
            this.vRadioButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vRadioButton2.AutoSize = true;
            this.vRadioButton2.Location = new System.Drawing.Point(679, 40);
            this.vRadioButton2.Name = "vRadioButton2";
            this.vRadioButton2.Size = new System.Drawing.Size(139, 17);
            this.vRadioButton2.TabIndex = 11;
            this.vRadioButton2.TabStop = true;
            this.vRadioButton2.Text = "Rechercher dans la liste";
            this.vToolTip.SetToolTip(this.vRadioButton2, "Après l\'enregistrement, rechercher dans la liste de modèle");
            this.vRadioButton2.UseVisualStyleBackColor = true;
            this.vRadioButton2.CheckedChanged += new System.EventHandler(this.vRadioButton2_CheckedChanged);
            // 
            // vRadioButton1
            // 
            this.vRadioButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vRadioButton1.AutoSize = true;
            this.vRadioButton1.Location = new System.Drawing.Point(679, 17);
            this.vRadioButton1.Name = "vRadioButton1";
            this.vRadioButton1.Size = new System.Drawing.Size(146, 17);
            this.vRadioButton1.TabIndex = 10;
            this.vRadioButton1.TabStop = true;
            this.vRadioButton1.Text = "Passer au modèle suivant";
            this.vToolTip.SetToolTip(this.vRadioButton1, "Après l\'enregistrement, passer au modèle suivant");
            this.vRadioButton1.UseVisualStyleBackColor = true;
            this.vRadioButton1.CheckedChanged += new System.EventHandler(this.vRadioButton1_CheckedChanged);
            // 
            // vNumericQteAjust
            // 
            this.vNumericQteAjust.BackColor = System.Drawing.SystemColors.Control;
            this.vNumericQteAjust.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericQteAjust.Location = new System.Drawing.Point(501, 11);
            this.vNumericQteAjust.Name = "vNumericQteAjust";
            this.vNumericQteAjust.Size = new System.Drawing.Size(118, 21);
            this.vNumericQteAjust.TabIndex = 5;
            this.vNumericQteAjust.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vNumericTotalPA
            // 
            this.vNumericTotalPA.BackColor = System.Drawing.SystemColors.Control;
            this.vNumericTotalPA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericTotalPA.Location = new System.Drawing.Point(501, 38);
            this.vNumericTotalPA.Name = "vNumericTotalPA";
            this.vNumericTotalPA.Size = new System.Drawing.Size(118, 21);
            this.vNumericTotalPA.TabIndex = 7;
            this.vNumericTotalPA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vNumericTotalPV
            // 
            this.vNumericTotalPV.BackColor = System.Drawing.SystemColors.Control;
            this.vNumericTotalPV.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericTotalPV.Location = new System.Drawing.Point(501, 59);
            this.vNumericTotalPV.Name = "vNumericTotalPV";
            this.vNumericTotalPV.Size = new System.Drawing.Size(118, 21);
            this.vNumericTotalPV.TabIndex = 9;
            this.vNumericTotalPV.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabelTotalPV
            // 
            this.vLabelTotalPV.AutoSize = true;
            this.vLabelTotalPV.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTotalPV.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTotalPV.Location = new System.Drawing.Point(390, 64);
            this.vLabelTotalPV.Name = "vLabelTotalPV";
            this.vLabelTotalPV.Size = new System.Drawing.Size(57, 13);
            this.vLabelTotalPV.TabIndex = 8;
            this.vLabelTotalPV.Text = "Total P.V. ";
            // 
            // vLabelTotalPA
            // 
            this.vLabelTotalPA.AutoSize = true;
            this.vLabelTotalPA.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTotalPA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTotalPA.Location = new System.Drawing.Point(390, 42);
            this.vLabelTotalPA.Name = "vLabelTotalPA";
            this.vLabelTotalPA.Size = new System.Drawing.Size(57, 13);
            this.vLabelTotalPA.TabIndex = 6;
            this.vLabelTotalPA.Text = "Total P.A. ";
            // 
            // vNumericStkAvant
            // 
            this.vNumericStkAvant.BackColor = System.Drawing.SystemColors.Control;
            this.vNumericStkAvant.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericStkAvant.Location = new System.Drawing.Point(147, 33);
            this.vNumericStkAvant.Name = "vNumericStkAvant";
            this.vNumericStkAvant.Size = new System.Drawing.Size(144, 21);
            this.vNumericStkAvant.TabIndex = 1;
            this.vNumericStkAvant.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vNumericStkApres
            // 
            this.vNumericStkApres.BackColor = System.Drawing.SystemColors.Control;
            this.vNumericStkApres.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericStkApres.Location = new System.Drawing.Point(147, 60);
            this.vNumericStkApres.Name = "vNumericStkApres";
            this.vNumericStkApres.Size = new System.Drawing.Size(144, 21);
            this.vNumericStkApres.TabIndex = 3;
            this.vNumericStkApres.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabelStkApres
            // 
            this.vLabelStkApres.AutoSize = true;
            this.vLabelStkApres.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelStkApres.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelStkApres.Location = new System.Drawing.Point(22, 63);
            this.vLabelStkApres.Name = "vLabelStkApres";
            this.vLabelStkApres.Size = new System.Drawing.Size(118, 13);
            this.vLabelStkApres.TabIndex = 2;
            this.vLabelStkApres.Text = "Stock après corrections de stock";
            // 
            // vLabelQteAjust
            // 
            this.vLabelQteAjust.AutoSize = true;
            this.vLabelQteAjust.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelQteAjust.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelQteAjust.Location = new System.Drawing.Point(390, 19);
            this.vLabelQteAjust.Name = "vLabelQteAjust";
            this.vLabelQteAjust.Size = new System.Drawing.Size(84, 13);
            this.vLabelQteAjust.TabIndex = 4;
            this.vLabelQteAjust.Text = "Quantité ajustée";
            // 
            // vLabelStkAvant
            // 
            this.vLabelStkAvant.AutoSize = true;
            this.vLabelStkAvant.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelStkAvant.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelStkAvant.Location = new System.Drawing.Point(22, 37);
            this.vLabelStkAvant.Name = "vLabelStkAvant";
            this.vLabelStkAvant.Size = new System.Drawing.Size(119, 13);
            this.vLabelStkAvant.TabIndex = 0;
            this.vLabelStkAvant.Text = "Stock avant corrections de stock";
            // 
            // fileArticle
            // 
            this.fileArticle.Table = "article";
            // 
            // avMagasinAjust
            // 
            this.avMagasinAjust.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinAjust.Checked = true;
            this.avMagasinAjust.Intitule = "T&ous les magasins";
            this.avMagasinAjust.Location = new System.Drawing.Point(3, 0);
            this.avMagasinAjust.Name = "avMagasinAjust";
            this.avMagasinAjust.Size = new System.Drawing.Size(338, 21);
            this.avMagasinAjust.TabIndex = 0;
            this.avMagasinAjust.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Magasin;
            this.avMagasinAjust.DataChanged += new System.EventHandler(this.avMagasinAjust_DataChanged);
            // 
            // fileCode
            // 
            this.fileCode.Table = "code";
            // 
            // vSplitContainer2
            // 
            this.vSplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainer2.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainer2.Name = "vSplitContainer2";
            this.vSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer2.Panel1
            // 
            this.vSplitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel1.Controls.Add(this.avListeRecherCriteres1);
            // 
            // vSplitContainer2.Panel2
            // 
            this.vSplitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer2.Panel2.Controls.Add(this.browseAjust);
            this.vSplitContainer2.Panel2.Controls.Add(this.vPanel1);
            this.vSplitContainer2.Panel2.Controls.Add(this.vGroupBoxApAjust);
            this.vSplitContainer2.Size = new System.Drawing.Size(845, 585);
            this.vSplitContainer2.SplitterDistance = 149;
            this.vSplitContainer2.TabIndex = 0;
            this.vSplitContainer2.TabStop = false;
            // 
            // avListeRecherCriteres1
            // 
            this.avListeRecherCriteres1.ActiveLecture = false;
            this.avListeRecherCriteres1.BackColor = System.Drawing.SystemColors.Control;
            this.avListeRecherCriteres1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avListeRecherCriteres1.Location = new System.Drawing.Point(0, 0);
            this.avListeRecherCriteres1.MinimumSize = new System.Drawing.Size(816, 110);
            this.avListeRecherCriteres1.Name = "avListeRecherCriteres1";
            this.avListeRecherCriteres1.No_LibTaille = 0;
            this.avListeRecherCriteres1.Size = new System.Drawing.Size(845, 149);
            this.avListeRecherCriteres1.TabIndex = 0;
            this.avListeRecherCriteres1.EvNewSelectModele += new System.EventHandler(this.avCritmod1_DataValidated);
            // 
            // vPanel1
            // 
            this.vPanel1.Controls.Add(this.avMagasinAjust);
            this.vPanel1.Controls.Add(this.vPa);
            this.vPanel1.Controls.Add(this.vPAMP);
            this.vPanel1.Controls.Add(this.vPCF);
            this.vPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel1.Location = new System.Drawing.Point(0, 0);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(845, 23);
            this.vPanel1.TabIndex = 1;
            // 
            // vPa
            // 
            this.vPa.AutoSize = true;
            this.vPa.BackColor = System.Drawing.SystemColors.Control;
            this.vPa.Checked = true;
            this.vPa.Location = new System.Drawing.Point(357, 2);
            this.vPa.Name = "vPa";
            this.vPa.Size = new System.Drawing.Size(89, 17);
            this.vPa.TabIndex = 1;
            this.vPa.TabStop = true;
            this.vPa.Text = "Retour au PA";
            this.vToolTip.SetToolTip(this.vPa, "Retour ou correction de stock au dernier prix d\'achat");
            this.vPa.UseVisualStyleBackColor = true;
            this.vPa.CheckedChanged += new System.EventHandler(this.vPa_CheckedChanged);
            // 
            // vPAMP
            // 
            this.vPAMP.AutoSize = true;
            this.vPAMP.BackColor = System.Drawing.SystemColors.Control;
            this.vPAMP.Location = new System.Drawing.Point(561, 2);
            this.vPAMP.Name = "vPAMP";
            this.vPAMP.Size = new System.Drawing.Size(105, 17);
            this.vPAMP.TabIndex = 3;
            this.vPAMP.Text = "Retour au PAMP";
            this.vToolTip.SetToolTip(this.vPAMP, "Retour ou correction de stock au prix d\'achat moyen pondéré");
            this.vPAMP.UseVisualStyleBackColor = true;
            this.vPAMP.CheckedChanged += new System.EventHandler(this.vPa_CheckedChanged);
            // 
            // vPCF
            // 
            this.vPCF.AutoSize = true;
            this.vPCF.BackColor = System.Drawing.SystemColors.Control;
            this.vPCF.Location = new System.Drawing.Point(459, 2);
            this.vPCF.Name = "vPCF";
            this.vPCF.Size = new System.Drawing.Size(95, 17);
            this.vPCF.TabIndex = 2;
            this.vPCF.Text = "Retour au PCF";
            this.vToolTip.SetToolTip(this.vPCF, "Retour ou correction de stock au dernier prix catalogue fournisseur");
            this.vPCF.UseVisualStyleBackColor = true;
            this.vPCF.CheckedChanged += new System.EventHandler(this.vPa_CheckedChanged);
            // 
            // SaisieAjustement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vSplitContainer2);
            this.MinimumSize = new System.Drawing.Size(557, 266);
            this.Name = "SaisieAjustement";
            this.ParentResizable = true;
            this.Size = new System.Drawing.Size(845, 585);
            this.AvantSauvegardXml += new System.EventHandler(this.SaisieAjustement_AvantSauvegardXml);
            this.ApresLectureXml += new System.EventHandler(this.SaisieAjustement_ApresLectureXml);
            this.Load += new System.EventHandler(this.SaisieAjustement_Load);
            this.vGroupBoxApAjust.ResumeLayout(false);
            this.vGroupBoxApAjust.PerformLayout();
            this.vSplitContainer2.Panel1.ResumeLayout(false);
            this.vSplitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).EndInit();
            this.vSplitContainer2.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.vPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each after-save radio sets its option value (0, 1 or 2) only when it becomes checked.
        /// </summary>
        private void vRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (vRadioButton1.Checked)
            {
                _OptionSuivant = 0;
            }
        }

        private void vRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (vRadioButton2.Checked)
            {
                _OptionSuivant = 1;
            }
        }

        private void vRadioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (vRadioButton3.Checked)
            {
                _OptionSuivant = 2;
            }
        }
    }
}
