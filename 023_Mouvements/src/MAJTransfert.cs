/*
 * Lets the user choose which lines of one stock transfer to update, and how, then submits that
 * update. On load, a background task reads the transfer and, for internal transfers, the supplier
 * list whose order sets priorities. When the task succeeds, the form shows or hides the
 * internal-order options tab and filters the line list. Radio buttons pick the scope (all lines,
 * by store, by line range, or the list selection), and check boxes enable the matching inputs.
 * Validation checks the inputs, builds a MiseAJourArgs and sends it at once in automatic mode. In
 * manual mode it first walks the lines through one SaisieManuelle dialog each and sends only the
 * lines the user confirmed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Text;

using TemplateObjet;
using TemplateRecord;

using AvForm;
using TelleLio;
using TelleLio.Lieur;

using Browse;


using Parametre;
using Parametrage;


using RepCommon;
using LogApplicatif;

using NetworkLayer;
using NetworkLayer.Comm;


using RepGestionBase;

using Transferts = piu_Transferts;

using RepGestionSQL;
using LienSGBDM;

using RepMetier;
using RepClient;


using LoadResources;

using ExtractionWindow;


namespace Mouvements
{

    /// <summary>
    /// Built only through the public constructor, which takes the transfer number; the private
    /// constructor prepares controls and columns.
    /// </summary>
    public class MAJTransfert : BrowseForm
    {
        /// <summary>
        /// Error marker on the supplier list; kept so that ticking a supplier can close it.
        /// </summary>
        private VCtrlHotSpot _VFour = null;
        /// <summary>
        /// Assigned only when the load task completes without error, so it stays null if loading
        /// failed.
        /// </summary>
        private EnteteTransfert.OverallWorkEnv _TransfertWork = null;
        private GenericLieurFiche _Lieur = null;

        #region Erreurs utilisateurs
        /// <summary>
        /// Markers raised when the sending and receiving stores are the same; they are closed when
        /// the scope radio changes or the two stores differ again.
        /// </summary>
        private VCtrlHotSpot _ErrorEmet = null;
        private VCtrlHotSpot _ErrorRec = null;
        #endregion

        #region Privée
        /// <summary>
        /// Message identifiers handed to VCtrlHotSpot: the first is used wherever a required input
        /// is missing, the second when both stores are identical.
        /// </summary>
        private const int MessageDonneeRequise = 150994945;
        private const int MessageMagasinsIdentiques = 150994962;

        /// <summary>
        /// Supplier list for internal transfers; its current order becomes PrioriteFournisseurs in
        /// Validation, and the Up and Down buttons reorder it.
        /// </summary>
        private norteRo.StockMini.ManagePrioFourn _ManagePrioFourns = new norteRo.StockMini.ManagePrioFourn();
        /// <summary>
        /// Replaced by a new instance on each Validation; the manual loop later overwrites its
        /// NoLigTras and sends the same instance.
        /// </summary>
        private Transferts.MiseAJourArgs _ArgsDeMAJ = new Transferts.MiseAJourArgs(Transferts.OptionsMiseAJour.None);

        /// <summary>
        /// Filled in the background in manual mode and drained one line per SaisieManuelle dialog.
        /// </summary>
        private Queue<Transferts.ManageTransfertLigne> _LinesForManualMaJ = null;
        /// <summary>
        /// NumeroMAJ of each manual dialog closed with OK; cleared at the start of every manual
        /// run.
        /// </summary>
        private List<string> _NumerosMAJ = new List<string>();
        /// <summary>
        /// Set by the public constructor and read once in the Load handler.
        /// </summary>
        private string _No_Transfert = "";
        #endregion
        
        #region Variables WinForms

        private System.ComponentModel.IContainer components;
        private VegaControl.Templates.VButtonTemplate vButtonFermer;
        private VegaControl.Templates.VButtonTemplate vButtonValider;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabPageModeSaisie;
        private VegaControl.VRadioButton vRadioSelectionInListe;
        private VegaControl.VRadioButton vRadioSelonMag;
        private VegaControl.VRadioButton vRadioAllTransferts;
        private VegaControl.VPanel vPanelModeSaisie;
        private VegaControl.VRadioButton vRadioModeAuto;
        private VegaControl.VRadioButton vRadioModeManuel;
        private VegaControl.VCheckBox vCheckDisplayAll;
        private LanveTo.ControlCode vLigneFin;
        private LanveTo.ControlCode vLigneDeb;
        private VegaControl.VLabel vLabelLigFin;
        private VegaControl.VLabel vLabelLigDeb;
        private VegaControl.VSeparator vSeparator2;
        private VegaControl.VSeparator vSeparator1;
        private VegaControl.VLabel vLabelMagE;
        private AvTextBox.AvMagasin avMagasinE;
        private VegaControl.VButton vButtonLigFin;
        private VegaControl.VButton vButtonLigDeb;
        private VegaControl.VSeparator vSeparator3;
        private VegaControl.VLabel vLabelMagR;
        private AvTextBox.AvMagasin avMagasinR; 
        private Browse.Browse browseLigTra;
        private Browse.BrowseColumnHeader bColumnLigTraMagE;
        private Browse.BrowseColumnHeader bColumnLigTraMagR;
        private Browse.BrowseColumnHeader bColumnLigTraCodeMod;
        private Browse.BrowseColumnHeader bColumnLigTraQtDem;
        private Browse.BrowseColumnHeader bColumnLigTraQtAnn;
        private Browse.BrowseColumnHeader bColumnLigTraQtTra;
        private Browse.BrowseColumnHeader bColumnLigTraPaE;
        private Browse.BrowseColumnHeader bColumnLigTraPaR;
        private Browse.BrowseColumnHeader bColumnLigTraCodeLig;
        private Browse.BrowseColumnHeader bColumnLigTraPvE;
        private Browse.BrowseColumnHeader bColumnLigTraPvR;
        private Browse.BrowseColumnHeader bColumnLigTraLibMod;
        private Browse.BrowseColumnHeader bColumnLigTraLibCrit;
        private Browse.BrowseColumnHeader bColumnLigTraNiv1;
        private Browse.BrowseColumnHeader bColumnLigTraNiv2;
        private Browse.BrowseColumnHeader bColumnLigTraNiv3;
        private Browse.BrowseColumnHeader bColumnLigTraNiv4;
        private Browse.BrowseColumnHeader bColumnLigTraRFS;
        private Browse.BrowseColumnHeader bColumnLigTraMarque;
        private Browse.BrowseColumnHeader bColumnLigTraCat1;
        private Browse.BrowseColumnHeader bColumnLigTraCat2;
        private Browse.BrowseColumnHeader bColumnLigTraCat3;
        private Browse.BrowseColumnHeader bColumnLigTraCat4;
        private Browse.BrowseColumnHeader bColumnLigTraSaison;
        private Browse.BrowseColumnHeader bColumnLigTraCol;
        private VegaControl.VLabel vLabelDate;
        private AvForm.AvDate avDateTra;
        private VegaControl.VCheckBox vCheckBoxEnableMagE;
        private VegaControl.VRadioButton vRadioSelonLigne;
        private VegaControl.VCheckBox vCheckBoxEnableLines;
        private VegaControl.VCheckBox vCheckBoxEnableMagR;
        private VegaControl.VCheckBox vCheckBoxGenererCdes;
        private VegaControl.VTabPage vTabPageOptionsCI;
        private VegaControl.VLabel vLabelDatePrev;
        private AvForm.AvDate avDatePrev;
        private VegaControl.VGroupBox vGroupBoxKeepReliquat;
        private BrowseFourn browseFourn1;
        private VegaControl.VGroupBox vGroupBoxPrioFourns;
        private VegaControl.BoutonSansFocus vButtonPrioFourn_Down;
        private VegaControl.BoutonSansFocus vButtonPrioFourn_Up;
        private Listes.BColumnHeader bColPrioFournisseur;
        private VegaControl.VCheckBox vCheckBoxKeepReliquats; 
        #endregion
  
        #region Constructeur

        private MAJTransfert()
        {
            InitializeComponent();

            // Starting the three enable boxes Indeterminate means the first CheckChangements call
            // moves each one to a definite Checked or Unchecked state.
            this.vCheckBoxEnableLines.CheckState = CheckState.Indeterminate;
            this.vCheckBoxEnableMagE.CheckState = CheckState.Indeterminate;
            this.vCheckBoxEnableMagR.CheckState = CheckState.Indeterminate;
            
            // The second arguments are SQL aliases: "l" is the same alias the WHERE clauses in
            // this form use for transfer lines, and "md"/"mc" match the ChampSQL of the two store
            // columns.
            this.bColumnLigTraCodeLig.ForceFormat(Browse.FormatHeaderType.CodeAlpha, "l");

            this.bColumnLigTraMagE.ForceFormat(Browse.FormatHeaderType.Magasins, "md", "sd");
            this.bColumnLigTraMagE.Text = "Magasin émetteur";

            this.bColumnLigTraMagR.ForceFormat(Browse.FormatHeaderType.Magasins, "mc", "sc");
            this.bColumnLigTraMagR.Text = "Magasin récepteur";

            this.bColumnLigTraPaE.ForceFormat(FormatHeaderType.Money, "mond");
            this.bColumnLigTraPaR.ForceFormat(FormatHeaderType.Money, "monc");
            this.bColumnLigTraPvE.ForceFormat(FormatHeaderType.Money, "mond");
            this.bColumnLigTraPvR.ForceFormat(FormatHeaderType.Money, "monc");
            this.bColumnLigTraCodeMod.ForceFormat(Browse.FormatHeaderType.CodeAnalyse, "_v");
            this.bColumnLigTraSaison.ForceFormat(Browse.FormatHeaderType.ArticleSaison, "_v");
            this.bColumnLigTraCol.ForceFormat(Browse.FormatHeaderType.ArticleCollection, "_v");
            this.bColumnLigTraRFS.ForceFormat(Browse.FormatHeaderType.ArticleSousFamille, "_v");
            this.bColumnLigTraMarque.ForceFormat(Browse.FormatHeaderType.ArticleMarque, "_v");
            this.bColumnLigTraLibMod.ForceFormat(Browse.FormatHeaderType.LibelleAlpha, "_v");
            this.bColumnLigTraLibCrit.ForceFormat(Browse.FormatHeaderType.LibelleCritere, "_v");

            this.bColumnLigTraNiv1.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueNiv1, "_v");
            this.bColumnLigTraNiv2.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueNiv2, "_v");
            this.bColumnLigTraNiv3.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueNiv3, "_v");
            this.bColumnLigTraNiv4.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueNiv4, "_v");

            this.bColumnLigTraCat1.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueCategorie1, "_v");
            this.bColumnLigTraCat2.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueCategorie2, "_v");
            this.bColumnLigTraCat3.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueCategorie3, "_v");
            this.bColumnLigTraCat4.ForceFormat(Browse.FormatHeaderType.ArticleCaracteristiqueCategorie4, "_v");

            this._Lieur = GenericLieurFiche.CreateForAddCol(this.browseLigTra, 0);
            this.browseLigTra.CurrentFilter.ExcludeId.Add("Magasin");
        }

        /// <summary>
        /// Chains to the private constructor so all controls exist before the number is stored; the
        /// data itself is read later, in the Load handler.
        /// </summary>
        public MAJTransfert(string no_enttra) : this()
        {
            this._No_Transfert = no_enttra;
        } 
        #endregion

        #region Load Methods

        /// <summary>
        /// Starts the asynchronous load, so the form can appear before the transfer data arrives.
        /// </summary>
        private void MAJTransfert_Load(object sender, EventArgs e)
        {
            this.LoadEnttraDatas(this._No_Transfert);
        }

        /// <summary>
        /// The local transfertWork is captured by both delegates: the work delegate fills it, and
        /// the completion delegate publishes it to _TransfertWork only when Error is null.
        /// </summary>
        private void LoadEnttraDatas(string no_enttra)
        {
            EnteteTransfert.OverallWorkEnv transfertWork = null;
            DesignProgress.Traitment load = new DesignProgress.Traitment();

            // Source is the progress context and is passed to every read call made in this
            // delegate.
            load.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                // Transfer options are read first because the ManageTransfert constructor takes
                // them.
                RepGestionBase.Utilitaire.OptionTra opt =
                            new RepGestionBase.Utilitaire.OptionTra(Parametre.CurrentUser.Params);
                opt.Lecture(Source,
                            LienSGBDM.SGBDM.ListeConnexions);

                transfertWork = new EnteteTransfert.OverallWorkEnv(
                        null, new Transferts.ManageTransfert(Parametre.CurrentUser.Params, InfosReaders.InfosCollection.Empty,opt));
                transfertWork.Transfert.ChargerTransfert(Source, LienSGBDM.SGBDM.ListeConnexions, no_enttra);

                // Suppliers are loaded only for internal transfers and only while the list is
                // still empty, so an already loaded priority order is not replaced.
                if (transfertWork.Transfert.TypeTransfert == OpTra.Interne
                    && _ManagePrioFourns.Fournisseurs.Count == 0)
                {
                    this._ManagePrioFourns.LoadAllFourns(Source,
                            Parametre.CurrentUser.Params,
                            FrontEndFilterComponent.CurrentSessionFF.ToXML(),
                            LienSGBDM.SGBDM.ListeConnexions);
                }
                
            };

            load.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    this._TransfertWork = transfertWork;

                    // The internal-order options tab is shown only for internal transfers; for
                    // other types it is removed.
                    if (this._TransfertWork.Transfert.TypeTransfert == OpTra.Interne)
                    {
                        this.browseFourn1.Liste = this._ManagePrioFourns.Fournisseurs;
                        this.browseFourn1.GeneListe();

                        // The Contains check keeps the page from being added twice.
                        if (!this.vTabControl1.TabPages.Contains(this.vTabPageOptionsCI))
                            this.vTabControl1.TabPages.Add(this.vTabPageOptionsCI);
                    }
                    else
                    {
                        this.vTabControl1.TabPages.Remove(this.vTabPageOptionsCI);
                    }

                    // Called directly to apply the line filter now that the transfer number is
                    // known; before this point the handler returns early because _TransfertWork is
                    // null.
                    this.vCheckDisplayAll_CheckedChanged(this.vCheckDisplayAll, EventArgs.Empty);
                }
            };

            load.BeginExecute(this.GetWindow());

        }
         
        #endregion

        #region Activation / Désactivation

        /// <summary>
        /// Raised for both the radio being cleared and the one being set, so CheckChangements runs
        /// twice per switch; it reads only the current Checked flags, so the outcome is the same.
        /// The store markers are closed only when both exist.
        /// </summary>
        private void vRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (this._ErrorEmet != null && this._ErrorRec != null)
            {
                this._ErrorEmet.Close();
                this._ErrorRec.Close();
            }
            this.CheckChangements();
        }

        /// <summary>
        /// Maps the scope to the enable boxes. All lines or list selection: all three boxes are
        /// unchecked and disabled. By store: all are enabled, both store boxes are checked and
        /// lines are unchecked. By line: all are enabled, only lines is checked. Each branch
        /// returns so that only one mapping applies.
        /// </summary>
        private void CheckChangements()
        {
            if (this.vRadioAllTransferts.Checked || this.vRadioSelectionInListe.Checked)
            {
                // The boxes are unchecked before being disabled, so their CheckedChanged handlers
                // still disable and clear the linked inputs.
                this.vCheckBoxEnableMagE.CheckState = CheckState.Unchecked;
                this.vCheckBoxEnableMagR.CheckState = CheckState.Unchecked;
                this.vCheckBoxEnableLines.CheckState = CheckState.Unchecked;

                this.vCheckBoxEnableMagE.Enabled =
                this.vCheckBoxEnableMagR.Enabled =
                this.vCheckBoxEnableLines.Enabled = false;
                return;
            }

            if (this.vRadioSelonMag.Checked)
            {
                bool enable = true;

                this.vCheckBoxEnableMagE.Enabled =
                this.vCheckBoxEnableMagR.Enabled =
                this.vCheckBoxEnableLines.Enabled =  enable;

                this.vCheckBoxEnableMagE.CheckState = CheckState.Checked;
                this.vCheckBoxEnableMagR.CheckState = CheckState.Checked;
                this.vCheckBoxEnableLines.CheckState = CheckState.Unchecked;

                return;
            }

            if (this.vRadioSelonLigne.Checked)
            {
                bool enable = true;

                this.vCheckBoxEnableMagE.Enabled =
                this.vCheckBoxEnableMagR.Enabled =
                this.vCheckBoxEnableLines.Enabled =  enable;

                this.vCheckBoxEnableMagE.CheckState = CheckState.Unchecked;
                this.vCheckBoxEnableMagR.CheckState = CheckState.Unchecked;
                this.vCheckBoxEnableLines.CheckState = CheckState.Checked;
            }
        }
      
        /// <summary>
        /// Unchecking disables the sending-store field and clears its choice, so a hidden value
        /// cannot pass the store checks in CheckData.
        /// </summary>
        private void vCheckBoxEnableMagE_CheckedChanged(object sender, EventArgs e)
        {
            this.avMagasinE.Enabled = this.vCheckBoxEnableMagE.Checked;
            if (this.vCheckBoxEnableMagE.Checked == false)
                this.avMagasinE.ResetObject();
        }

        private void vCheckBoxEnableMagR_CheckedChanged(object sender, EventArgs e)
        {
            this.avMagasinR.Enabled = this.vCheckBoxEnableMagR.Checked;
            if (this.vCheckBoxEnableMagR.Checked == false)
                this.avMagasinR.ResetObject();
        }

        /// <summary>
        /// Enables or disables the line bounds and their pick buttons together; the entered values
        /// are kept.
        /// </summary>
        private void vCheckBoxEnableLines_CheckedChanged(object sender, EventArgs e)
        {
            this.vLigneDeb.Enabled = this.vCheckBoxEnableLines.Checked;
            this.vLigneFin.Enabled = this.vCheckBoxEnableLines.Checked;
            this.vButtonLigDeb.Enabled = this.vCheckBoxEnableLines.Checked;
            this.vButtonLigFin.Enabled = this.vCheckBoxEnableLines.Checked;
        }        
        #endregion

        #region AvMagasin

        private void avMagasinE_DataChanged(object sender, EventArgs e)
        {
            this.MagasinsChanged();
        }

        private void avMagasinR_DataChanged(object sender, EventArgs e)
        {
           this.MagasinsChanged();
        }

        /// <summary>
        /// Closes the identical-store markers as soon as the two choices differ; while they are
        /// still equal the markers stay open.
        /// </summary>
        private void MagasinsChanged()
        {
            if (this._ErrorRec != null && this._ErrorEmet!= null && this.avMagasinR.Choix != this.avMagasinE.Choix)
            {
                this._ErrorEmet.Close();
                this._ErrorRec.Close();
            }
        }

        #endregion

        #region Options Affichage

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal, for example
        /// O'Neil becomes O''Neil; null stays null, which String.Format renders as empty.
        /// </summary>
        private static string EchapperSql(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }

        /// <summary>
        /// Restricts the list to this transfer's lines; when the box is unchecked it also excludes
        /// rows whose maj equals 2. For transfer T1 that gives "l.no_enttra = 'T1' AND l.maj != 2".
        /// The list is regenerated only when the clause actually changes, which avoids a reload
        /// with an identical query.
        /// </summary>
        private void vCheckDisplayAll_CheckedChanged(object sender, EventArgs e)
        {
            if (this._TransfertWork == null || this._TransfertWork.Transfert == null)
                return;

            string sqlAddWhereLast = this.browseLigTra.SqlAddWhere;

            if (this.vCheckDisplayAll.Checked)
            {
                this.browseLigTra.SqlAddWhere = String.Format(
                    CultureInfo.InvariantCulture,
                    "l.no_enttra = '{0}'", EchapperSql(this._TransfertWork.Transfert.NoTransfert));
            }
            else
            {
                this.browseLigTra.SqlAddWhere = String.Format(
                    CultureInfo.InvariantCulture,
                    "l.no_enttra = '{0}' AND l.maj != {1}", EchapperSql(this._TransfertWork.Transfert.NoTransfert), 2);
            }

            if (sqlAddWhereLast != this.browseLigTra.SqlAddWhere)
            {
                this.browseLigTra.GeneListe();
            }
        } 

        #endregion

        #region Options Lignes
        #region DoubleClick

        /// <summary>
        /// Switching to list-selection scope first runs CheckChangements through the radio handler,
        /// then validates with the clicked rows as the selection.
        /// </summary>
        private void browseLigTra_DoubleClick(object sender, EventArgs e)
        {
            this.vRadioSelectionInListe.Checked = true;
            this.Validation();
        }
        #endregion 
        #endregion

        #region Methods Options CommandeInterne

        /// <summary>
        /// Orders can be generated only when remainders are kept, and the tooltip of
        /// vCheckBoxGenererCdes states this. Unchecking here disables the box and clears its
        /// Checked state.
        /// </summary>
        private void vCheckBoxKeepReliquats_CheckedChanged(object sender, EventArgs e)
        {
            this.vCheckBoxGenererCdes.Enabled = this.vCheckBoxKeepReliquats.Checked;
            if (!this.vCheckBoxKeepReliquats.Checked)
                this.vCheckBoxGenererCdes.Checked = false;
        }

        /// <summary>
        /// The expected delivery date is usable only while order generation is ticked.
        /// </summary>
        private void vCheckBoxGenererCdes_CheckedChanged(object sender, EventArgs e)
        {
            this.vLabelDatePrev.Enabled = this.vCheckBoxGenererCdes.Checked;
            this.avDatePrev.Enabled = this.vCheckBoxGenererCdes.Checked;
        }

        /// <summary>
        /// The supplier object is stored in the item's extra data slot at index Columns.Count, one
        /// past the visible columns.
        /// </summary>
        private void vButtonPrioFourn_Up_Click(object sender, EventArgs e)
        {
            if (this.browseFourn1.SelectValide())
            {
                int i = this.browseFourn1.Selected;
                norteRo.StockMini.Fournisseur four = (norteRo.StockMini.Fournisseur)
                    this.browseFourn1.Items[i].data[this.browseFourn1.Columns.Count].donnee;

                // The Up button passes -1 and the Down button passes +1; the list is then rebuilt
                // from the reordered priorities, given the moved supplier.
                this._ManagePrioFourns.UpdatePrioFournisseur(four, -1);

                this.browseFourn1.GeneListe(four);
            }
        }

        private void vButtonPrioFourn_Down_Click(object sender, EventArgs e)
        {
            if (this.browseFourn1.SelectValide())
            {
                int i = this.browseFourn1.Selected;
                norteRo.StockMini.Fournisseur four = (norteRo.StockMini.Fournisseur)
                    this.browseFourn1.Items[i].data[this.browseFourn1.Columns.Count].donnee;

                this._ManagePrioFourns.UpdatePrioFournisseur(four, 1);

                this.browseFourn1.GeneListe(four);
            }
        }


        #endregion

        #region Interaction lignes

        /// <summary>
        /// Builds an optional filter from the enabled, non-empty store fields and opens the line
        /// picker with it. For example, with only the receiving store R1 set, the filter is
        /// "l.no_magasinc = 'R1'".
        /// </summary>
        private void vButtonLigDeb_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            if (this.vCheckBoxEnableMagE.Checked && this.avMagasinE.Choix != "")
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "l.no_magasind = '{0}'",
                    EchapperSql(this.avMagasinE.Choix));
                
            }

            if (this.vCheckBoxEnableMagR.Checked && this.avMagasinR.Choix != "")
            {
                // An empty builder means no sending-store clause was added, so the receiving
                // clause goes first without AND.
                if (sb.ToString() == "")
                    sb.AppendFormat(CultureInfo.InvariantCulture, "l.no_magasinc = '{0}'",
                        EchapperSql(this.avMagasinR.Choix));
                else
                    sb.AppendFormat(CultureInfo.InvariantCulture, "AND l.no_magasinc = '{0}'",
                        EchapperSql(this.avMagasinR.Choix));
                
            }

            // The picker is shown as an owned window, and its result is read in
            // ApresParentReactive rather than right after this call.
            SelectLigneTra form = new SelectLigneTra(
                this._TransfertWork.Transfert.NoTransfert, sb.ToString());
            form.ApresParentReactive += new EventHandler(selectLigTraD_ApresParentReactive);
            form.ShowOwned(this);
        }

        /// <summary>
        /// On OK, the picked line becomes the start bound and its store becomes the sending store;
        /// the end bound is raised if it falls below the start. Example: picking start 40 while the
        /// end is 25 sets the end to 40.
        /// </summary>
        void selectLigTraD_ApresParentReactive(object sender, EventArgs e)
        {
            SelectLigneTra form = (SelectLigneTra)sender;

            if (form.DialogResult == DialogResult.OK)
            {
                this.vLigneDeb.Value = form.Code_Ligne;
                this.avMagasinE.SetNoMagasin(form.No_Magasin);
                if (this.vLigneFin.Value < this.vLigneDeb.Value)
                    this.vLigneFin.Value = this.vLigneDeb.Value;
            }
        }

        /// <summary>
        /// Same filter building as for the start bound, but the result feeds the end bound.
        /// </summary>
        private void vButtonLigFin_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            if (this.vCheckBoxEnableMagE.Checked && this.avMagasinE.Choix != "")
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, "l.no_magasind = '{0}'",
                    EchapperSql(this.avMagasinE.Choix));
                
            }

            if (this.vCheckBoxEnableMagR.Checked && this.avMagasinR.Choix != "")
            {
                if (sb.ToString() == "")
                    sb.AppendFormat(CultureInfo.InvariantCulture, "l.no_magasinc = '{0}'",
                        EchapperSql(this.avMagasinR.Choix));
                else
                    sb.AppendFormat(CultureInfo.InvariantCulture, "AND l.no_magasinc = '{0}'",
                        EchapperSql(this.avMagasinR.Choix));
                
            }

            SelectLigneTra form = new SelectLigneTra(
                this._TransfertWork.Transfert.NoTransfert, sb.ToString());
            form.ApresParentReactive += new EventHandler(selectLigTraF_ApresParentReactive);
            form.ShowOwned(this);
        }

        /// <summary>
        /// On OK, the picked line becomes the end bound and its store becomes the receiving store;
        /// the start is lowered if needed. Example: end 10 with start 30 sets the start to 10.
        /// </summary>
        void selectLigTraF_ApresParentReactive(object sender, EventArgs e)
        {
            SelectLigneTra form = (SelectLigneTra)sender;

            if (form.DialogResult == DialogResult.OK)
            {
                this.vLigneFin.Value = form.Code_Ligne;
                this.avMagasinR.SetNoMagasin(form.No_Magasin);
                if (this.vLigneFin.Value < this.vLigneDeb.Value)
                    this.vLigneDeb.Value = this.vLigneFin.Value;
            }
        }

        /// <summary>
        /// Keeps start &lt;= end after a typed edit: an end below the start pulls the start down to
        /// it.
        /// </summary>
        private void LigneFin_Validated(object sender, EventArgs e)
        {
            if (this.vLigneFin.Value < this.vLigneDeb.Value)
                this.vLigneDeb.Value = this.vLigneFin.Value;
        }

        /// <summary>
        /// The mirror rule: a start above the end pushes the end up to it.
        /// </summary>
        private void Lignedeb_Validated(object sender, EventArgs e)
        {
            if (this.vLigneFin.Value < this.vLigneDeb.Value)
                    this.vLigneFin.Value = this.vLigneDeb.Value;
        }

        #endregion

        #region Methods Sauvegarde Lecture Xml

        /// <summary>
        /// Restores saved choices with defaults of automatic mode, updated lines hidden and scope
        /// 0. A scope code outside 0 to 3 leaves the designer default (all lines). CheckChangements
        /// is called explicitly so the enable boxes match the restored scope even if no radio
        /// changed state.
        /// </summary>
        private void MAJTransfert_ApresLectureXml(object sender, EventArgs e)
        {
            bool auto = (bool)
                Parametre.CurrentUser.ConfortParams.GetParamStruct(
                    this.NomDeSauveGarde, "Automatique", true);
            if (auto)
                this.vRadioModeAuto.Checked = true;
            else
                this.vRadioModeManuel.Checked = true;

            this.vCheckDisplayAll.Checked = (bool)
                Parametre.CurrentUser.ConfortParams.GetParamStruct(
                this.NomDeSauveGarde, "Affiche", false);

            int optDeSaisie = (int)
                Parametre.CurrentUser.ConfortParams.GetParamStruct(
                this.NomDeSauveGarde, "OptionDeSaisie", 0);

            switch (optDeSaisie)
            {
                case 0:
                    this.vRadioAllTransferts.Checked = true;
                    break;

                case 1:
                    this.vRadioSelonMag.Checked = true;
                    break;

                case 2:
                    this.vRadioSelonLigne.Checked = true;
                    break;

                case 3:
                    this.vRadioSelectionInListe.Checked = true;
                    break;
            }

            this.CheckChangements();
        }

        /// <summary>
        /// The scope codes written here (0 all, 1 by store, 2 by line, 3 list selection) must match
        /// the switch in MAJTransfert_ApresLectureXml.
        /// </summary>
        private void MAJTransfert_AvantSauvegardXml(object sender, EventArgs e)
        {
            Parametre.CurrentUser.ConfortParams.SetParamStruct(
                this.NomDeSauveGarde, "Automatique", this.vRadioModeAuto.Checked);

            Parametre.CurrentUser.ConfortParams.SetParamStruct(
                this.NomDeSauveGarde, "Affiche", this.vCheckDisplayAll.Checked);

            int opt = 0;
            if (this.vRadioAllTransferts.Checked)
                opt = 0;
            else if (this.vRadioSelonMag.Checked)
                opt = 1;
            else if (this.vRadioSelonLigne.Checked)
                opt = 2;
            else if (this.vRadioSelectionInListe.Checked)
                opt =3;

            Parametre.CurrentUser.ConfortParams.SetParamStruct(
                this.NomDeSauveGarde, "OptionDeSaisie", opt);
        }

        #endregion

        #region Méthodes liées à la validation
        /// <summary>
        /// Raises one error marker per problem and keeps checking, so the user sees every problem
        /// at once; returns false if any check failed.
        /// </summary>
        private Boolean CheckData()
        {
            Boolean flagOk = true;

            // Store and line-range rules apply only to the by-store and by-line scopes.
            if (this.vRadioSelonMag.Checked || this.vRadioSelonLigne.Checked)
            {
                // By-store scope needs at least one store box ticked; CheckChangements ticks both
                // on entry, so this fires only after the user clears both.
                if(this.vRadioSelonMag.Checked && !this.vCheckBoxEnableMagE.Checked && 
                    !this.vCheckBoxEnableMagR.Checked)
                {
                    new VCtrlHotSpot(this.vCheckBoxEnableMagE, MessageDonneeRequise);
                    new VCtrlHotSpot(this.vCheckBoxEnableMagR, MessageDonneeRequise);
                    flagOk = false;
                }

                if(this.vRadioSelonLigne.Checked && !this.vCheckBoxEnableLines.Checked)
                {
                    new VCtrlHotSpot(this.vCheckBoxEnableLines, MessageDonneeRequise);
                    flagOk = false;
                }

                // An enabled store box with no store chosen triggers the field's own must-exist
                // check.
                if (this.vCheckBoxEnableMagE.Checked && this.avMagasinE.Choix == "")
                {
                    this.avMagasinE.CheckMustExist(true);
                    flagOk = false;
                }

                if (this.vCheckBoxEnableMagR.Checked && this.avMagasinR.Choix == "")
                {
                    this.avMagasinR.CheckMustExist(true);
                    flagOk = false;
                }

                // The same store on both sides is rejected; the markers are kept in fields so that
                // vRadio_CheckedChanged and MagasinsChanged can close them.
                if (this.vCheckBoxEnableMagE.Checked && this.vCheckBoxEnableMagR.Checked &&
                    this.avMagasinE.Choix == this.avMagasinR.Choix &&
                    this.avMagasinE.Choix != "" && this.avMagasinR.Choix != "")
                {
                    this._ErrorEmet = new VCtrlHotSpot(this.avMagasinE, MessageMagasinsIdentiques);

                    this._ErrorRec = new VCtrlHotSpot(this.avMagasinR, MessageMagasinsIdentiques);

                    flagOk = false;
                }


                // An enabled line range fails only when both bounds are empty; one filled bound is
                // accepted.
                if (this.vCheckBoxEnableLines.Checked && this.vLigneDeb.Text == "" && this.vLigneFin.Text =="")
                {
                    new VCtrlHotSpot(this.vLigneDeb, MessageDonneeRequise);
                    new VCtrlHotSpot(this.vLigneFin, MessageDonneeRequise);
                    flagOk = false;
                }
            }
            
            // List-selection scope needs at least one selected row.
            if(this.vRadioSelectionInListe.Checked && this.browseLigTra.GetMultiSelect().Length < 1)
            {
                new VCtrlHotSpot(this.browseLigTra, MessageDonneeRequise);
                flagOk = false;
            }

            // Internal transfers need at least one active supplier. The loop stops at the first
            // active one, so iFourOk ends as 0 or 1.
            if (this._TransfertWork.Transfert.TypeTransfert == OpTra.Interne)
            {
                int iFourOk = 0;
                foreach (Listes.BListViewItem item in this.browseFourn1.Items)
                {
                    norteRo.StockMini.Fournisseur f = (norteRo.StockMini.Fournisseur)
                        this.browseFourn1.GetChampDeReference(item);

                    if (f.Actif)
                    {
                        iFourOk++;
                        break;
                    }
                }

                if (iFourOk == 0)
                {
                    flagOk = false;
                    this._VFour = new VCtrlHotSpot(this.browseFourn1, MessageDonneeRequise);
                }
            }

            return flagOk;
        } 
        #endregion

        #region Validation et MaJ

        private void vButtonValider_Click(object sender, EventArgs e)
        {
            this.Validation();
        }

        /// <summary>
        /// Runs CheckData, then fills the update arguments from the scope, options and supplier
        /// order, and either sends them directly or starts the manual per-line loop.
        /// </summary>
        private void Validation()
        {
            if (this.CheckData() == false)
                return;

            // A fresh instance keeps the store and line filters of a previous run from carrying
            // over.
            this._ArgsDeMAJ = new Transferts.MiseAJourArgs();
            this._ArgsDeMAJ.NoEntTra = this._TransfertWork.Transfert.NoTransfert;

            // Store filters are taken only in by-store scope, and the line range only in by-line
            // scope with its box ticked.
            if (this.vRadioSelonMag.Checked)
            {
                if (this.vCheckBoxEnableMagE.Checked)
                    this._ArgsDeMAJ.NoMagasinE = this.avMagasinE.Choix;

                if (this.vCheckBoxEnableMagR.Checked)
                    this._ArgsDeMAJ.NoMagasinR = this.avMagasinR.Choix;
            }
            if (this.vRadioSelonLigne.Checked && this.vCheckBoxEnableLines.Checked)
            {
                this._ArgsDeMAJ.CodeLigTraDebut = this.vLigneDeb.Text;
                this._ArgsDeMAJ.CodeLigTraFin = this.vLigneFin.Text;
            }

            // List scope sends the selected internal numbers; every other scope sends every row
            // currently listed (reference field l.no_ligtra). The display filter therefore limits
            // what is sent, for example hiding already updated lines.
            if (this.vRadioSelectionInListe.Checked)
                this._ArgsDeMAJ.NoLigTras = this.browseLigTra.GetSelectedNoInterne();
            else
            {
                List<String> lst = new List<String>();
                foreach (Listes.BListViewItem item in this.browseLigTra.Items)
                    lst.Add(this.browseLigTra.GetChampDeReference(item).ToString());
                this._ArgsDeMAJ.NoLigTras = lst.ToArray();
            }

            // Options are assigned, not combined; order generation sets both flags itself. When
            // neither box is ticked, Options keeps the default of the parameterless constructor.
            if (this.vCheckBoxKeepReliquats.Checked)
                this._ArgsDeMAJ.Options = Transferts.OptionsMiseAJour.ConserverLesReliquats;

            if (this.vCheckBoxGenererCdes.Checked)
                this._ArgsDeMAJ.Options = Transferts.OptionsMiseAJour.ConserverLesReliquats |
                    Transferts.OptionsMiseAJour.GenererLesCommandesInternes;

            // Supplier codes are copied in the current list order, so index 0 is the top priority;
            // a non-internal transfer with no suppliers loaded gives an empty array.
            int i = 0;
            this._ArgsDeMAJ.PrioriteFournisseurs = new string[this._ManagePrioFourns.Fournisseurs.Count];
            foreach(norteRo.StockMini.Fournisseur f in this._ManagePrioFourns.Fournisseurs)
            {
                this._ArgsDeMAJ.PrioriteFournisseurs[i++] = f.No_Fournisseur;
            }
            

            if (this.vRadioModeAuto.Checked)
                this.MettreAJour(this._ArgsDeMAJ);
            else if (this.vRadioModeManuel.Checked)
            {
                // Manual mode: a fresh queue and cleared numbers, then the background task queues
                // the lines from GetLinesToMaj. If some are queued the per-line dialogs start;
                // otherwise the list is simply refreshed.
                this._LinesForManualMaJ = new Queue<Transferts.ManageTransfertLigne>();
                this._NumerosMAJ.Clear();

                DesignProgress.Traitment maj = new DesignProgress.Traitment();
                maj.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
                {
                    foreach (Transferts.ManageTransfertLigne ligne in
                        this._TransfertWork.Transfert.GetLinesToMaj(
                        Source, LienSGBDM.SGBDM.ListeConnexions, this._ArgsDeMAJ))
                    {
                        this._LinesForManualMaJ.Enqueue(ligne);
                    }
                };

                maj.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        if (this._LinesForManualMaJ.Count > 0)
                            this.LoopOnSaisieManuelle();
                        else
                            this.browseLigTra.GeneListe();
                    }
                };

                maj.BeginExecute(this);
            }
        }
        #region Mise à jour des demandes auto

        /// <summary>
        /// Runs the update as a progress task that shows a waiting message; the arguments travel in
        /// ContextData so the work delegate can read them.
        /// </summary>
        private void MettreAJour(Transferts.MiseAJourArgs args)
        {
            // la mise à jour
            DesignProgress.Traitment maj = new DesignProgress.Traitment(LoadPack.Translate(
                "Mise à jour du transfert..."));


            maj.Stats.AddStep(new TemplateObjet.ProgressStep(LoadPack.Translate(
                "Mise à jour du transfert en cours..."),
                LoadPack.Translate("La mise à jour du transfert a été commandée sur le service de réplication. "
                + "Cette opération peut durer quelques minutes si votre transfert est volumineux, merci de bien vouloir patienter.")));


            maj.ContextData = args;
            maj.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(majAuto_TraitmentProc);
            maj.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(majAuto_TraitmentComplete);
            maj.BeginExecute(this);
        }

        /// <summary>
        /// Sends a TRAITMENT query carrying "MAJTransfert " plus the XML of the arguments. The
        /// answer is stored in ContextReturnData before the status check because the completion
        /// handler reads it. A non-success status throws RepException; on success the transfer is
        /// reloaded.
        /// </summary>
        private void majAuto_TraitmentProc(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
        {
            Transferts.MiseAJourArgs args = (Transferts.MiseAJourArgs)Source.ContextData;
            RepMessage answer = LienSGBDM.SGBDM.Replicateur.Send(Source,
                VNWPacket.BuildQuery("TRAITMENT", "MAJTransfert " + args.ToXml()));

            Source.ContextReturnData = answer;

            if (answer.AnswerCode != RepAnswerStatus.Succeed)
                throw new RepException(answer);

            this._TransfertWork.Transfert.ChargerTransfert(Source, LienSGBDM.SGBDM.ListeConnexions, this._TransfertWork.Transfert.NoTransfert);
        }

        /// <summary>
        /// Only on success: refreshes the lines, loads the server's returned errors from StrErr,
        /// and shows them through ListeLog owned by the progress window's form.
        /// </summary>
        private void majAuto_TraitmentComplete(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                this.browseLigTra.GeneListe();

                // gestion de l'erreur côté serveur
                RepMessage answer = (RepMessage)Source.ContextReturnData;
                RepGestionBase.Replication.NoReturns.LoadFromXML(answer.StrErr);

                new ListeLog() { Owner = (Form)Source.GraphicsInvokeControl }.ControlErreur(answer, (Form)Source.GraphicsInvokeControl, false);
                
            }
        }
        #endregion

        #region Mise à jour interactive des demandes
        /// <summary>
        /// Shows the dialog for the next queued line. The queue must not be empty, because Dequeue
        /// throws on an empty Queue; both callers check Count first. SetAgainFlag tells the dialog
        /// whether more lines remain.
        /// </summary>
        private void LoopOnSaisieManuelle()
        {
            SaisieManuelle saisieManuelle = new
                SaisieManuelle(this._TransfertWork, this._LinesForManualMaJ.Dequeue().NoLigneTransfert);

            saisieManuelle.ApresParentReactive += new EventHandler(saisieManuelle_ApresParentReactive);


            if (this._LinesForManualMaJ.Count > 0)
                saisieManuelle.SetAgainFlag(true);
            else
                saisieManuelle.SetAgainFlag(false);

            saisieManuelle.ShowOwned(this);

        }

        /// <summary>
        /// After each dialog: an OK adds its update number. The loop continues if lines remain and
        /// the dialog asks to be recalled. Otherwise, if any dialog so far ended with OK, only the
        /// collected numbers are sent; if none did, the list is just refreshed. Example: three
        /// lines, OK on the first, then a cancel without recall on the second: the third is never
        /// shown and one number is sent.
        /// </summary>
        private void saisieManuelle_ApresParentReactive(object sender, EventArgs e)
        {
            SaisieManuelle saisieMan = (SaisieManuelle)sender;

            if (saisieMan.DialogResult == DialogResult.OK)
            {
                this._NumerosMAJ.Add(saisieMan.NumeroMAJ);

            }
            
            if (this._LinesForManualMaJ.Count > 0 && saisieMan.GetIfWantToBeRecalled())
            {
                this.LoopOnSaisieManuelle();
            }
            else if (saisieMan.DialogResult == DialogResult.OK || this._NumerosMAJ.Count > 0)
            {
                // Only NoLigTras is replaced; the other arguments built in Validation stay as they
                // were.
                this._ArgsDeMAJ.NoLigTras = this._NumerosMAJ.ToArray();
                this.MettreAJour(this._ArgsDeMAJ);
            }
            else
                this.browseLigTra.GeneListe();
        }


        #endregion
        #endregion

        #region Fermeture de la fenêtre
        private void vButtonFermer_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region EvenementListe

        /// <summary>
        /// Copies each supplier's first-column check state into its Actif flag, for every row, then
        /// closes the supplier error marker, if one is open.
        /// </summary>
        private void browseFourn1_EvCheckBoxChange(object sender, Listes.EventArgsCheckBox e)
        {
            foreach (Listes.BListViewItem item in this.browseFourn1.Items)
            {
                norteRo.StockMini.Fournisseur f = (norteRo.StockMini.Fournisseur)
                    this.browseFourn1.GetChampDeReference(item);

                f.Actif = item.data[0].Check == CheckState.Checked;
            }

            if (this._VFour != null)
                this._VFour.Close();

            this._VFour = null;
        } 
        #endregion

        #region Libération des ressources

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion

        /// <summary>
        /// Creates and wires the controls. The line list is keyed on l.no_ligtra, which Validation
        /// reads through GetChampDeReference, and allows multi-selection for list scope. "All
        /// lines" is checked by default, order generation and the delivery date start disabled, and
        /// the form's Load, ApresLectureXml and AvantSauvegardXml events are hooked here.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MAJTransfert));
            this.vButtonValider = new VegaControl.Templates.VButtonTemplate();
            this.vButtonFermer = new VegaControl.Templates.VButtonTemplate();
            this.vCheckDisplayAll = new VegaControl.VCheckBox();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPageModeSaisie = new VegaControl.VTabPage();
            this.vCheckBoxKeepReliquats = new VegaControl.VCheckBox();
            this.vCheckBoxEnableMagR = new VegaControl.VCheckBox();
            this.vCheckBoxEnableLines = new VegaControl.VCheckBox();
            this.vCheckBoxEnableMagE = new VegaControl.VCheckBox();
            this.vRadioSelonLigne = new VegaControl.VRadioButton();
            this.avDateTra = new AvForm.AvDate();
            this.vLabelDate = new VegaControl.VLabel();
            this.vLabelMagR = new VegaControl.VLabel();
            this.avMagasinR = new AvTextBox.AvMagasin();
            this.vButtonLigFin = new VegaControl.VButton();
            this.vButtonLigDeb = new VegaControl.VButton();
            this.vLabelMagE = new VegaControl.VLabel();
            this.avMagasinE = new AvTextBox.AvMagasin();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vLigneFin = new LanveTo.ControlCode();
            this.vLigneDeb = new LanveTo.ControlCode();
            this.vLabelLigFin = new VegaControl.VLabel();
            this.vLabelLigDeb = new VegaControl.VLabel();
            this.vPanelModeSaisie = new VegaControl.VPanel();
            this.vRadioModeAuto = new VegaControl.VRadioButton();
            this.vRadioModeManuel = new VegaControl.VRadioButton();
            this.vRadioSelectionInListe = new VegaControl.VRadioButton();
            this.vRadioSelonMag = new VegaControl.VRadioButton();
            this.vRadioAllTransferts = new VegaControl.VRadioButton();
            this.vSeparator3 = new VegaControl.VSeparator();
            this.vTabPageOptionsCI = new VegaControl.VTabPage();
            this.vGroupBoxPrioFourns = new VegaControl.VGroupBox();
            this.vButtonPrioFourn_Down = new VegaControl.BoutonSansFocus();
            this.vButtonPrioFourn_Up = new VegaControl.BoutonSansFocus();
            this.browseFourn1 = new BrowseFourn();
            this.bColPrioFournisseur = new Listes.BColumnHeader();
            this.vGroupBoxKeepReliquat = new VegaControl.VGroupBox();
            this.vCheckBoxGenererCdes = new VegaControl.VCheckBox();
            this.vLabelDatePrev = new VegaControl.VLabel();
            this.avDatePrev = new AvForm.AvDate();
            this.browseLigTra = new Browse.Browse();
            this.bColumnLigTraCodeLig = new Browse.BrowseColumnHeader();
            this.bColumnLigTraMagE = new Browse.BrowseColumnHeader();
            this.bColumnLigTraMagR = new Browse.BrowseColumnHeader();
            this.bColumnLigTraCodeMod = new Browse.BrowseColumnHeader();
            this.bColumnLigTraNiv1 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraNiv2 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraNiv3 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraNiv4 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraQtTra = new Browse.BrowseColumnHeader();
            this.bColumnLigTraQtDem = new Browse.BrowseColumnHeader();
            this.bColumnLigTraQtAnn = new Browse.BrowseColumnHeader();
            this.bColumnLigTraPaE = new Browse.BrowseColumnHeader();
            this.bColumnLigTraPaR = new Browse.BrowseColumnHeader();
            this.bColumnLigTraPvE = new Browse.BrowseColumnHeader();
            this.bColumnLigTraPvR = new Browse.BrowseColumnHeader();
            this.bColumnLigTraLibMod = new Browse.BrowseColumnHeader();
            this.bColumnLigTraLibCrit = new Browse.BrowseColumnHeader();
            this.bColumnLigTraRFS = new Browse.BrowseColumnHeader();
            this.bColumnLigTraCat1 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraCat2 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraCat3 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraCat4 = new Browse.BrowseColumnHeader();
            this.bColumnLigTraSaison = new Browse.BrowseColumnHeader();
            this.bColumnLigTraCol = new Browse.BrowseColumnHeader();
            this.bColumnLigTraMarque = new Browse.BrowseColumnHeader();
            this.vTabControl1.SuspendLayout();
            this.vTabPageModeSaisie.SuspendLayout();
            this.vPanelModeSaisie.SuspendLayout();
            this.vTabPageOptionsCI.SuspendLayout();
            this.vGroupBoxPrioFourns.SuspendLayout();
            this.vGroupBoxKeepReliquat.SuspendLayout();
            this.SuspendLayout();
            // 
            // vButtonValider
            // 
            this.vButtonValider.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonValider.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonValider.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonValider.IconSize = 32;
            this.vButtonValider.Image = null;
            this.vButtonValider.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonValider.ImageFromIconPack = "Ok";
            this.vButtonValider.Location = new System.Drawing.Point(496, 359);
            this.vButtonValider.MultiLineLabel = true;
            this.vButtonValider.Name = "vButtonValider";
            this.vButtonValider.Size = new System.Drawing.Size(75, 23);
            this.vButtonValider.TabIndex = 3;
            this.vButtonValider.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonValider, "Valide les modifications et ferme la fenêtre");
            this.vButtonValider.UseVisualStyleBackColor = true;
            this.vButtonValider.Click += new System.EventHandler(this.vButtonValider_Click);
            // 
            // vButtonFermer
            // 
            this.vButtonFermer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonFermer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
            this.vButtonFermer.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonFermer.IconSize = 32;
            this.vButtonFermer.Image = null;
            this.vButtonFermer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonFermer.ImageFromIconPack = "Fermer";
            this.vButtonFermer.Location = new System.Drawing.Point(577, 359);
            this.vButtonFermer.MultiLineLabel = true;
            this.vButtonFermer.Name = "vButtonFermer";
            this.vButtonFermer.Size = new System.Drawing.Size(75, 23);
            this.vButtonFermer.TabIndex = 4;
            this.vButtonFermer.Text = "&Fermer";
            this.vToolTip.SetToolTip(this.vButtonFermer, "Ferme la fenêtre");
            this.vButtonFermer.UseVisualStyleBackColor = true;
            this.vButtonFermer.Click += new System.EventHandler(this.vButtonFermer_Click);
            // 
            // vCheckDisplayAll
            // 
            this.vCheckDisplayAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCheckDisplayAll.AutoSize = true;
            this.vCheckDisplayAll.BackColor = System.Drawing.Color.Transparent;
            this.vCheckDisplayAll.ImageFromIconPack = null;
            this.vCheckDisplayAll.Location = new System.Drawing.Point(12, 365);
            this.vCheckDisplayAll.Name = "vCheckDisplayAll";
            this.vCheckDisplayAll.Size = new System.Drawing.Size(166, 17);
            this.vCheckDisplayAll.TabIndex = 2;
            this.vCheckDisplayAll.Text = "Affic&her les lignes mises à jour";
            this.vToolTip.SetToolTip(this.vCheckDisplayAll, "");
            this.vCheckDisplayAll.UseVisualStyleBackColor = true;
            this.vCheckDisplayAll.CheckedChanged += new System.EventHandler(this.vCheckDisplayAll_CheckedChanged);
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPageModeSaisie);
            this.vTabControl1.Controls.Add(this.vTabPageOptionsCI);
            this.vTabControl1.Location = new System.Drawing.Point(12, 12);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(640, 229);
            this.vTabControl1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPageModeSaisie
            // 
            this.vTabPageModeSaisie.Controls.Add(this.vCheckBoxKeepReliquats);
            this.vTabPageModeSaisie.Controls.Add(this.vCheckBoxEnableMagR);
            this.vTabPageModeSaisie.Controls.Add(this.vCheckBoxEnableLines);
            this.vTabPageModeSaisie.Controls.Add(this.vCheckBoxEnableMagE);
            this.vTabPageModeSaisie.Controls.Add(this.vRadioSelonLigne);
            this.vTabPageModeSaisie.Controls.Add(this.avDateTra);
            this.vTabPageModeSaisie.Controls.Add(this.vLabelDate);
            this.vTabPageModeSaisie.Controls.Add(this.vLabelMagR);
            this.vTabPageModeSaisie.Controls.Add(this.avMagasinR);
            this.vTabPageModeSaisie.Controls.Add(this.vButtonLigFin);
            this.vTabPageModeSaisie.Controls.Add(this.vButtonLigDeb);
            this.vTabPageModeSaisie.Controls.Add(this.vLabelMagE);
            this.vTabPageModeSaisie.Controls.Add(this.avMagasinE);
            this.vTabPageModeSaisie.Controls.Add(this.vSeparator2);
            this.vTabPageModeSaisie.Controls.Add(this.vSeparator1);
            this.vTabPageModeSaisie.Controls.Add(this.vLigneFin);
            this.vTabPageModeSaisie.Controls.Add(this.vLigneDeb);
            this.vTabPageModeSaisie.Controls.Add(this.vLabelLigFin);
            this.vTabPageModeSaisie.Controls.Add(this.vLabelLigDeb);
            this.vTabPageModeSaisie.Controls.Add(this.vPanelModeSaisie);
            this.vTabPageModeSaisie.Controls.Add(this.vRadioSelectionInListe);
            this.vTabPageModeSaisie.Controls.Add(this.vRadioSelonMag);
            this.vTabPageModeSaisie.Controls.Add(this.vRadioAllTransferts);
            this.vTabPageModeSaisie.Controls.Add(this.vSeparator3);
            this.vTabPageModeSaisie.Location = new System.Drawing.Point(4, 22);
            this.vTabPageModeSaisie.Name = "vTabPageModeSaisie";
            this.vTabPageModeSaisie.Size = new System.Drawing.Size(632, 203);
            this.vTabPageModeSaisie.TabIndex = 0;
            this.vTabPageModeSaisie.Text = "Mode de saisie";
            this.vToolTip.SetToolTip(this.vTabPageModeSaisie, "");
            // 
            // vCheckBoxKeepReliquats
            // 
            this.vCheckBoxKeepReliquats.AutoSize = true;
            this.vCheckBoxKeepReliquats.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxKeepReliquats.ImageFromIconPack = null;
            this.vCheckBoxKeepReliquats.Location = new System.Drawing.Point(15, 177);
            this.vCheckBoxKeepReliquats.Name = "vCheckBoxKeepReliquats";
            this.vCheckBoxKeepReliquats.Size = new System.Drawing.Size(132, 17);
            this.vCheckBoxKeepReliquats.TabIndex = 26;
            this.vCheckBoxKeepReliquats.Text = "Conserver les reliquats";
            this.vToolTip.SetToolTip(this.vCheckBoxKeepReliquats, "");
            this.vCheckBoxKeepReliquats.UseVisualStyleBackColor = true;
            this.vCheckBoxKeepReliquats.CheckedChanged += new System.EventHandler(this.vCheckBoxKeepReliquats_CheckedChanged);
            // 
            // vCheckBoxEnableMagR
            // 
            this.vCheckBoxEnableMagR.AutoSize = true;
            this.vCheckBoxEnableMagR.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxEnableMagR.ImageFromIconPack = null;
            this.vCheckBoxEnableMagR.Location = new System.Drawing.Point(279, 76);
            this.vCheckBoxEnableMagR.Name = "vCheckBoxEnableMagR";
            this.vCheckBoxEnableMagR.Size = new System.Drawing.Size(15, 14);
            this.vCheckBoxEnableMagR.TabIndex = 24;
            this.vToolTip.SetToolTip(this.vCheckBoxEnableMagR, "");
            this.vCheckBoxEnableMagR.UseVisualStyleBackColor = true;
            this.vCheckBoxEnableMagR.CheckedChanged += new System.EventHandler(this.vCheckBoxEnableMagR_CheckedChanged);
            // 
            // vCheckBoxEnableLines
            // 
            this.vCheckBoxEnableLines.AutoSize = true;
            this.vCheckBoxEnableLines.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxEnableLines.ImageFromIconPack = null;
            this.vCheckBoxEnableLines.Location = new System.Drawing.Point(279, 115);
            this.vCheckBoxEnableLines.Name = "vCheckBoxEnableLines";
            this.vCheckBoxEnableLines.Size = new System.Drawing.Size(15, 14);
            this.vCheckBoxEnableLines.TabIndex = 23;
            this.vToolTip.SetToolTip(this.vCheckBoxEnableLines, "");
            this.vCheckBoxEnableLines.UseVisualStyleBackColor = true;
            this.vCheckBoxEnableLines.CheckedChanged += new System.EventHandler(this.vCheckBoxEnableLines_CheckedChanged);
            // 
            // vCheckBoxEnableMagE
            // 
            this.vCheckBoxEnableMagE.AutoSize = true;
            this.vCheckBoxEnableMagE.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxEnableMagE.ImageFromIconPack = null;
            this.vCheckBoxEnableMagE.Location = new System.Drawing.Point(279, 49);
            this.vCheckBoxEnableMagE.Name = "vCheckBoxEnableMagE";
            this.vCheckBoxEnableMagE.Size = new System.Drawing.Size(15, 14);
            this.vCheckBoxEnableMagE.TabIndex = 22;
            this.vToolTip.SetToolTip(this.vCheckBoxEnableMagE, "");
            this.vCheckBoxEnableMagE.UseVisualStyleBackColor = true;
            this.vCheckBoxEnableMagE.CheckedChanged += new System.EventHandler(this.vCheckBoxEnableMagE_CheckedChanged);
            // 
            // vRadioSelonLigne
            // 
            this.vRadioSelonLigne.AutoSize = true;
            this.vRadioSelonLigne.BackColor = System.Drawing.Color.Transparent;
            this.vRadioSelonLigne.Location = new System.Drawing.Point(15, 98);
            this.vRadioSelonLigne.Name = "vRadioSelonLigne";
            this.vRadioSelonLigne.Size = new System.Drawing.Size(98, 17);
            this.vRadioSelonLigne.TabIndex = 21;
            this.vRadioSelonLigne.Text = "Sel&on les lignes";
            this.vToolTip.SetToolTip(this.vRadioSelonLigne, "");
            this.vRadioSelonLigne.UseVisualStyleBackColor = true;
            this.vRadioSelonLigne.CheckedChanged += new System.EventHandler(this.vRadio_CheckedChanged);
            // 
            // avDateTra
            // 
            this.avDateTra.BackColor = System.Drawing.SystemColors.Control;
            this.avDateTra.DateMin = null;
            this.avDateTra.Location = new System.Drawing.Point(441, 174);
            this.avDateTra.Name = "avDateTra";
            this.avDateTra.Size = new System.Drawing.Size(133, 21);
            this.avDateTra.TabIndex = 20;
            this.vToolTip.SetToolTip(this.avDateTra, "");
            // 
            // vLabelDate
            // 
            this.vLabelDate.AutoSize = true;
            this.vLabelDate.BackColor = System.Drawing.Color.Transparent;
            this.vLabelDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDate.Location = new System.Drawing.Point(306, 178);
            this.vLabelDate.Name = "vLabelDate";
            this.vLabelDate.Size = new System.Drawing.Size(130, 13);
            this.vLabelDate.TabIndex = 19;
            this.vLabelDate.Text = "&Date effective du transfert";
            this.vToolTip.SetToolTip(this.vLabelDate, "");
            // 
            // vLabelMagR
            // 
            this.vLabelMagR.AutoSize = true;
            this.vLabelMagR.BackColor = System.Drawing.Color.Transparent;
            this.vLabelMagR.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMagR.Location = new System.Drawing.Point(306, 76);
            this.vLabelMagR.Name = "vLabelMagR";
            this.vLabelMagR.Size = new System.Drawing.Size(95, 13);
            this.vLabelMagR.TabIndex = 17;
            this.vLabelMagR.Text = "Magasin &récepteur";
            this.vToolTip.SetToolTip(this.vLabelMagR, "");
            // 
            // avMagasinR
            // 
            this.avMagasinR.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinR.HideCheckBox = true;
            this.avMagasinR.Location = new System.Drawing.Point(441, 72);
            this.avMagasinR.MinimumSize = new System.Drawing.Size(178, 0);
            this.avMagasinR.Name = "avMagasinR";
            this.avMagasinR.Size = new System.Drawing.Size(178, 21);
            this.avMagasinR.TabIndex = 18;
            this.avMagasinR.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.ChampSimple;
            this.vToolTip.SetToolTip(this.avMagasinR, "");
            this.avMagasinR.DataChanged += new System.EventHandler(this.avMagasinR_DataChanged);
            // 
            // vButtonLigFin
            // 
            this.vButtonLigFin.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButtonLigFin.IconSize = 32;
            this.vButtonLigFin.ImageFromIconPack = null;
            this.vButtonLigFin.Location = new System.Drawing.Point(554, 124);
            this.vButtonLigFin.MultiLineLabel = true;
            this.vButtonLigFin.Name = "vButtonLigFin";
            this.vButtonLigFin.Size = new System.Drawing.Size(20, 21);
            this.vButtonLigFin.TabIndex = 13;
            this.vButtonLigFin.TabStop = false;
            this.vButtonLigFin.Text = "?";
            this.vToolTip.SetToolTip(this.vButtonLigFin, "");
            this.vButtonLigFin.UseVisualStyleBackColor = true;
            this.vButtonLigFin.Click += new System.EventHandler(this.vButtonLigFin_Click);
            // 
            // vButtonLigDeb
            // 
            this.vButtonLigDeb.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButtonLigDeb.IconSize = 32;
            this.vButtonLigDeb.ImageFromIconPack = null;
            this.vButtonLigDeb.Location = new System.Drawing.Point(554, 98);
            this.vButtonLigDeb.MultiLineLabel = true;
            this.vButtonLigDeb.Name = "vButtonLigDeb";
            this.vButtonLigDeb.Size = new System.Drawing.Size(20, 21);
            this.vButtonLigDeb.TabIndex = 10;
            this.vButtonLigDeb.TabStop = false;
            this.vButtonLigDeb.Text = "?";
            this.vToolTip.SetToolTip(this.vButtonLigDeb, "");
            this.vButtonLigDeb.UseVisualStyleBackColor = true;
            this.vButtonLigDeb.Click += new System.EventHandler(this.vButtonLigDeb_Click);
            // 
            // vLabelMagE
            // 
            this.vLabelMagE.AutoSize = true;
            this.vLabelMagE.BackColor = System.Drawing.Color.Transparent;
            this.vLabelMagE.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelMagE.Location = new System.Drawing.Point(306, 49);
            this.vLabelMagE.Name = "vLabelMagE";
            this.vLabelMagE.Size = new System.Drawing.Size(91, 13);
            this.vLabelMagE.TabIndex = 6;
            this.vLabelMagE.Text = "Ma&gasin émetteur";
            this.vToolTip.SetToolTip(this.vLabelMagE, "");
            // 
            // avMagasinE
            // 
            this.avMagasinE.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinE.HideCheckBox = true;
            this.avMagasinE.Location = new System.Drawing.Point(441, 45);
            this.avMagasinE.MinimumSize = new System.Drawing.Size(178, 0);
            this.avMagasinE.Name = "avMagasinE";
            this.avMagasinE.Size = new System.Drawing.Size(178, 21);
            this.avMagasinE.TabIndex = 7;
            this.avMagasinE.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.ChampSimple;
            this.vToolTip.SetToolTip(this.avMagasinE, "");
            this.avMagasinE.DataChanged += new System.EventHandler(this.avMagasinE_DataChanged);
            // 
            // vSeparator2
            // 
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.Location = new System.Drawing.Point(259, 44);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(10, 108);
            this.vSeparator2.TabIndex = 5;
            this.vSeparator2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator2, "");
            this.vSeparator2.VerticalSeparator = true;
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(3, 29);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(626, 10);
            this.vSeparator1.TabIndex = 1;
            this.vSeparator1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator1, "");
            // 
            // vLigneFin
            // 
            this.vLigneFin.ForceColor = false;
            this.vLigneFin.Location = new System.Drawing.Point(441, 125);
            this.vLigneFin.Name = "vLigneFin";
            this.vLigneFin.Size = new System.Drawing.Size(112, 20);
            this.vLigneFin.TabIndex = 12;
            this.vToolTip.SetToolTip(this.vLigneFin, "");
            this.vLigneFin.Value = ((long)(0));
            this.vLigneFin.Validated += new System.EventHandler(this.LigneFin_Validated);
            // 
            // vLigneDeb
            // 
            this.vLigneDeb.ForceColor = false;
            this.vLigneDeb.Location = new System.Drawing.Point(441, 99);
            this.vLigneDeb.Name = "vLigneDeb";
            this.vLigneDeb.Size = new System.Drawing.Size(112, 20);
            this.vLigneDeb.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vLigneDeb, "");
            this.vLigneDeb.Value = ((long)(0));
            this.vLigneDeb.Validated += new System.EventHandler(this.Lignedeb_Validated);
            // 
            // vLabelLigFin
            // 
            this.vLabelLigFin.AutoSize = true;
            this.vLabelLigFin.BackColor = System.Drawing.Color.Transparent;
            this.vLabelLigFin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelLigFin.Location = new System.Drawing.Point(306, 128);
            this.vLabelLigFin.Name = "vLabelLigFin";
            this.vLabelLigFin.Size = new System.Drawing.Size(49, 13);
            this.vLabelLigFin.TabIndex = 11;
            this.vLabelLigFin.Text = "à la lign&e";
            this.vToolTip.SetToolTip(this.vLabelLigFin, "");
            // 
            // vLabelLigDeb
            // 
            this.vLabelLigDeb.AutoSize = true;
            this.vLabelLigDeb.BackColor = System.Drawing.Color.Transparent;
            this.vLabelLigDeb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelLigDeb.Location = new System.Drawing.Point(306, 102);
            this.vLabelLigDeb.Name = "vLabelLigDeb";
            this.vLabelLigDeb.Size = new System.Drawing.Size(57, 13);
            this.vLabelLigDeb.TabIndex = 8;
            this.vLabelLigDeb.Text = "De la lig&ne";
            this.vToolTip.SetToolTip(this.vLabelLigDeb, "");
            // 
            // vPanelModeSaisie
            // 
            this.vPanelModeSaisie.BackColor = System.Drawing.SystemColors.Control;
            this.vPanelModeSaisie.Controls.Add(this.vRadioModeAuto);
            this.vPanelModeSaisie.Controls.Add(this.vRadioModeManuel);
            this.vPanelModeSaisie.Location = new System.Drawing.Point(0, 3);
            this.vPanelModeSaisie.Name = "vPanelModeSaisie";
            this.vPanelModeSaisie.Size = new System.Drawing.Size(288, 22);
            this.vPanelModeSaisie.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vPanelModeSaisie, "");
            // 
            // vRadioModeAuto
            // 
            this.vRadioModeAuto.AutoSize = true;
            this.vRadioModeAuto.BackColor = System.Drawing.Color.Transparent;
            this.vRadioModeAuto.Location = new System.Drawing.Point(15, 3);
            this.vRadioModeAuto.Name = "vRadioModeAuto";
            this.vRadioModeAuto.Size = new System.Drawing.Size(84, 17);
            this.vRadioModeAuto.TabIndex = 0;
            this.vRadioModeAuto.TabStop = true;
            this.vRadioModeAuto.Text = "&Automatique";
            this.vToolTip.SetToolTip(this.vRadioModeAuto, "");
            this.vRadioModeAuto.UseVisualStyleBackColor = true;
            // 
            // vRadioModeManuel
            // 
            this.vRadioModeManuel.AutoSize = true;
            this.vRadioModeManuel.BackColor = System.Drawing.Color.Transparent;
            this.vRadioModeManuel.Location = new System.Drawing.Point(199, 3);
            this.vRadioModeManuel.Name = "vRadioModeManuel";
            this.vRadioModeManuel.Size = new System.Drawing.Size(60, 17);
            this.vRadioModeManuel.TabIndex = 1;
            this.vRadioModeManuel.TabStop = true;
            this.vRadioModeManuel.Text = "&Manuel";
            this.vToolTip.SetToolTip(this.vRadioModeManuel, "");
            this.vRadioModeManuel.UseVisualStyleBackColor = true;
            // 
            // vRadioSelectionInListe
            // 
            this.vRadioSelectionInListe.AutoSize = true;
            this.vRadioSelectionInListe.BackColor = System.Drawing.Color.Transparent;
            this.vRadioSelectionInListe.Location = new System.Drawing.Point(15, 121);
            this.vRadioSelectionInListe.Name = "vRadioSelectionInListe";
            this.vRadioSelectionInListe.Size = new System.Drawing.Size(182, 17);
            this.vRadioSelectionInListe.TabIndex = 4;
            this.vRadioSelectionInListe.Text = "La sé&lection de la liste ci dessous";
            this.vToolTip.SetToolTip(this.vRadioSelectionInListe, "");
            this.vRadioSelectionInListe.UseVisualStyleBackColor = true;
            this.vRadioSelectionInListe.CheckedChanged += new System.EventHandler(this.vRadio_CheckedChanged);
            // 
            // vRadioSelonMag
            // 
            this.vRadioSelonMag.AutoSize = true;
            this.vRadioSelonMag.BackColor = System.Drawing.Color.Transparent;
            this.vRadioSelonMag.Location = new System.Drawing.Point(15, 75);
            this.vRadioSelonMag.Name = "vRadioSelonMag";
            this.vRadioSelonMag.Size = new System.Drawing.Size(115, 17);
            this.vRadioSelonMag.TabIndex = 3;
            this.vRadioSelonMag.Text = "&Selon les magasins";
            this.vToolTip.SetToolTip(this.vRadioSelonMag, "");
            this.vRadioSelonMag.UseVisualStyleBackColor = true;
            this.vRadioSelonMag.CheckedChanged += new System.EventHandler(this.vRadio_CheckedChanged);
            // 
            // vRadioAllTransferts
            // 
            this.vRadioAllTransferts.AutoSize = true;
            this.vRadioAllTransferts.BackColor = System.Drawing.Color.Transparent;
            this.vRadioAllTransferts.Checked = true;
            this.vRadioAllTransferts.Location = new System.Drawing.Point(15, 52);
            this.vRadioAllTransferts.Name = "vRadioAllTransferts";
            this.vRadioAllTransferts.Size = new System.Drawing.Size(111, 17);
            this.vRadioAllTransferts.TabIndex = 2;
            this.vRadioAllTransferts.TabStop = true;
            this.vRadioAllTransferts.Text = "&Tous les transferts";
            this.vToolTip.SetToolTip(this.vRadioAllTransferts, "");
            this.vRadioAllTransferts.UseVisualStyleBackColor = true;
            this.vRadioAllTransferts.CheckedChanged += new System.EventHandler(this.vRadio_CheckedChanged);
            // 
            // vSeparator3
            // 
            this.vSeparator3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.Location = new System.Drawing.Point(3, 158);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new System.Drawing.Size(626, 10);
            this.vSeparator3.TabIndex = 14;
            this.vSeparator3.TabStop = false;
            this.vToolTip.SetToolTip(this.vSeparator3, "");
            // 
            // vTabPageOptionsCI
            // 
            this.vTabPageOptionsCI.Controls.Add(this.vGroupBoxPrioFourns);
            this.vTabPageOptionsCI.Controls.Add(this.vGroupBoxKeepReliquat);
            this.vTabPageOptionsCI.Location = new System.Drawing.Point(4, 22);
            this.vTabPageOptionsCI.Name = "vTabPageOptionsCI";
            this.vTabPageOptionsCI.Size = new System.Drawing.Size(632, 203);
            this.vTabPageOptionsCI.TabIndex = 1;
            this.vTabPageOptionsCI.Text = "Options des commandes internes";
            this.vToolTip.SetToolTip(this.vTabPageOptionsCI, "");
            // 
            // vGroupBoxPrioFourns
            // 
            this.vGroupBoxPrioFourns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxPrioFourns.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBoxPrioFourns.Controls.Add(this.vButtonPrioFourn_Down);
            this.vGroupBoxPrioFourns.Controls.Add(this.vButtonPrioFourn_Up);
            this.vGroupBoxPrioFourns.Controls.Add(this.browseFourn1);
            this.vGroupBoxPrioFourns.Location = new System.Drawing.Point(3, 69);
            this.vGroupBoxPrioFourns.Name = "vGroupBoxPrioFourns";
            this.vGroupBoxPrioFourns.Size = new System.Drawing.Size(456, 131);
            this.vGroupBoxPrioFourns.TabIndex = 37;
            this.vGroupBoxPrioFourns.TabStop = false;
            this.vGroupBoxPrioFourns.Text = "Priorité des fournisseurs";
            this.vToolTip.SetToolTip(this.vGroupBoxPrioFourns, "");
            // 
            // vButtonPrioFourn_Down
            // 
            this.vButtonPrioFourn_Down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrioFourn_Down.IconSize = 32;
            this.vButtonPrioFourn_Down.ImageFromIconPack = "FlecheDown";
            this.vButtonPrioFourn_Down.Location = new System.Drawing.Point(429, 77);
            this.vButtonPrioFourn_Down.MultiLineLabel = true;
            this.vButtonPrioFourn_Down.Name = "vButtonPrioFourn_Down";
            this.vButtonPrioFourn_Down.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioFourn_Down.TabIndex = 37;
            this.vToolTip.SetToolTip(this.vButtonPrioFourn_Down, "");
            this.vButtonPrioFourn_Down.UseVisualStyleBackColor = true;
            this.vButtonPrioFourn_Down.Click += new System.EventHandler(this.vButtonPrioFourn_Down_Click);
            // 
            // vButtonPrioFourn_Up
            // 
            this.vButtonPrioFourn_Up.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonPrioFourn_Up.IconSize = 32;
            this.vButtonPrioFourn_Up.ImageFromIconPack = "FlecheUp";
            this.vButtonPrioFourn_Up.Location = new System.Drawing.Point(429, 23);
            this.vButtonPrioFourn_Up.MultiLineLabel = true;
            this.vButtonPrioFourn_Up.Name = "vButtonPrioFourn_Up";
            this.vButtonPrioFourn_Up.Size = new System.Drawing.Size(20, 48);
            this.vButtonPrioFourn_Up.TabIndex = 36;
            this.vToolTip.SetToolTip(this.vButtonPrioFourn_Up, "");
            this.vButtonPrioFourn_Up.UseVisualStyleBackColor = true;
            this.vButtonPrioFourn_Up.Click += new System.EventHandler(this.vButtonPrioFourn_Up_Click);
            // 
            // browseFourn1
            // 
            this.browseFourn1.ActiveColleEntete = true;
            this.browseFourn1.AllowDrop = true;
            this.browseFourn1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseFourn1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseFourn1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseFourn1.BCreer = null;
            this.browseFourn1.BModifier = null;
            this.browseFourn1.BSelect = null;
            this.browseFourn1.BSupprimer = null;
            this.browseFourn1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseFourn1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseFourn1.ColorGrille = System.Drawing.Color.LightGray;
            this.browseFourn1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseFourn1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseFourn1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseFourn1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseFourn1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColPrioFournisseur});
            this.browseFourn1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseFourn1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseFourn1.Location = new System.Drawing.Point(6, 19);
            this.browseFourn1.Name = "browseFourn1";
            this.browseFourn1.SelectNiveauTree = 0;
            this.browseFourn1.Size = new System.Drawing.Size(417, 106);
            this.browseFourn1.TabIndex = 35;
            this.browseFourn1.TailleHeader = 20;
            this.browseFourn1.Tailleligne = 18;
            this.browseFourn1.TailleSupHeader = 20;
            this.browseFourn1.Text = "browseFourn1";
            this.vToolTip.SetToolTip(this.browseFourn1, "");
            this.browseFourn1.TreeColumn = null;
            this.browseFourn1.TypeFormSaisie = "";
            this.browseFourn1.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.browseFourn1_EvCheckBoxChange);
            // 
            // bColPrioFournisseur
            // 
            this.bColPrioFournisseur.CheckBox = true;
            this.bColPrioFournisseur.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColPrioFournisseur.ColForeColor = System.Drawing.Color.Black;
            this.bColPrioFournisseur.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColPrioFournisseur.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColPrioFournisseur.IconPackImg = null;
            this.bColPrioFournisseur.ListView = this.browseFourn1;
            this.bColPrioFournisseur.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColPrioFournisseur.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColPrioFournisseur.Text = "Fournisseur";
            this.bColPrioFournisseur.Width = 412;
            // 
            // vGroupBoxKeepReliquat
            // 
            this.vGroupBoxKeepReliquat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBoxKeepReliquat.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBoxKeepReliquat.Controls.Add(this.vCheckBoxGenererCdes);
            this.vGroupBoxKeepReliquat.Controls.Add(this.vLabelDatePrev);
            this.vGroupBoxKeepReliquat.Controls.Add(this.avDatePrev);
            this.vGroupBoxKeepReliquat.Location = new System.Drawing.Point(3, 13);
            this.vGroupBoxKeepReliquat.Name = "vGroupBoxKeepReliquat";
            this.vGroupBoxKeepReliquat.Size = new System.Drawing.Size(456, 50);
            this.vGroupBoxKeepReliquat.TabIndex = 36;
            this.vGroupBoxKeepReliquat.TabStop = false;
            this.vGroupBoxKeepReliquat.Text = "Conservations des reliquats";
            this.vToolTip.SetToolTip(this.vGroupBoxKeepReliquat, "");
            // 
            // vCheckBoxGenererCdes
            // 
            this.vCheckBoxGenererCdes.AutoSize = true;
            this.vCheckBoxGenererCdes.BackColor = System.Drawing.Color.Transparent;
            this.vCheckBoxGenererCdes.Enabled = false;
            this.vCheckBoxGenererCdes.ImageFromIconPack = null;
            this.vCheckBoxGenererCdes.Location = new System.Drawing.Point(6, 22);
            this.vCheckBoxGenererCdes.Name = "vCheckBoxGenererCdes";
            this.vCheckBoxGenererCdes.Size = new System.Drawing.Size(140, 17);
            this.vCheckBoxGenererCdes.TabIndex = 26;
            this.vCheckBoxGenererCdes.Text = "Générer les commandes";
            this.vToolTip.SetToolTip(this.vCheckBoxGenererCdes, "Il faut impérativement conserver les reliquats pour pouvoir générer des commandes" +
                    "");
            this.vCheckBoxGenererCdes.UseVisualStyleBackColor = true;
            this.vCheckBoxGenererCdes.CheckedChanged += new System.EventHandler(this.vCheckBoxGenererCdes_CheckedChanged);
            // 
            // vLabelDatePrev
            // 
            this.vLabelDatePrev.AutoSize = true;
            this.vLabelDatePrev.BackColor = System.Drawing.Color.Transparent;
            this.vLabelDatePrev.Enabled = false;
            this.vLabelDatePrev.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelDatePrev.Location = new System.Drawing.Point(176, 23);
            this.vLabelDatePrev.Name = "vLabelDatePrev";
            this.vLabelDatePrev.Size = new System.Drawing.Size(159, 13);
            this.vLabelDatePrev.TabIndex = 33;
            this.vLabelDatePrev.Text = "&Date prévisionnelle de livraison :";
            this.vToolTip.SetToolTip(this.vLabelDatePrev, "");
            // 
            // avDatePrev
            // 
            this.avDatePrev.BackColor = System.Drawing.SystemColors.Control;
            this.avDatePrev.DateMin = null;
            this.avDatePrev.Enabled = false;
            this.avDatePrev.Location = new System.Drawing.Point(348, 19);
            this.avDatePrev.Name = "avDatePrev";
            this.avDatePrev.Size = new System.Drawing.Size(101, 21);
            this.avDatePrev.TabIndex = 34;
            this.vToolTip.SetToolTip(this.avDatePrev, "");
            // 
            // browseLigTra
            // 
            this.browseLigTra.ActiveGroupeBy = true;
            this.browseLigTra.ActiveLecture = false;
            this.browseLigTra.AllowDrop = true;
            this.browseLigTra.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseLigTra.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseLigTra.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseLigTra.BCreer = null;
            this.browseLigTra.BLien = null;
            this.browseLigTra.BModifier = null;
            this.browseLigTra.BSelect = null;
            this.browseLigTra.BSupprimer = null;
            this.browseLigTra.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseLigTra.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseLigTra.ColorGrille = System.Drawing.Color.LightGray;
            this.browseLigTra.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseLigTra.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseLigTra.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseLigTra.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseLigTra.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnLigTraCodeLig,
            this.bColumnLigTraMagE,
            this.bColumnLigTraMagR,
            this.bColumnLigTraCodeMod,
            this.bColumnLigTraNiv1,
            this.bColumnLigTraNiv2,
            this.bColumnLigTraNiv3,
            this.bColumnLigTraNiv4,
            this.bColumnLigTraQtTra,
            this.bColumnLigTraQtDem,
            this.bColumnLigTraQtAnn,
            this.bColumnLigTraPaE,
            this.bColumnLigTraPaR,
            this.bColumnLigTraPvE,
            this.bColumnLigTraPvR,
            this.bColumnLigTraLibMod,
            this.bColumnLigTraLibCrit,
            this.bColumnLigTraRFS,
            this.bColumnLigTraCat1,
            this.bColumnLigTraCat2,
            this.bColumnLigTraCat3,
            this.bColumnLigTraCat4,
            this.bColumnLigTraSaison,
            this.bColumnLigTraCol,
            this.bColumnLigTraMarque});
            this.browseLigTra.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseLigTra.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseLigTra.LinkedTabForms = null;
            this.browseLigTra.Location = new System.Drawing.Point(12, 247);
            this.browseLigTra.MultiSelect = true;
            this.browseLigTra.Name = "browseLigTra";
            this.browseLigTra.SelectNiveauTree = 0;
            this.browseLigTra.Size = new System.Drawing.Size(640, 106);
            this.browseLigTra.SqlAddColSelect = "l.no_critmod";
            this.browseLigTra.SqlAddTable = resources.GetString("browseLigTra.SqlAddTable");
            this.browseLigTra.SqlAddWhereAvancer = "";
            this.browseLigTra.SqlChampDeReference = "l.no_ligtra";
            this.browseLigTra.SqlHavingFiltre = "";
            this.browseLigTra.SQLLien = "";
            this.browseLigTra.SupportLocalization = false;
            this.browseLigTra.TabIndex = 5;
            this.browseLigTra.TailleHeader = 20;
            this.browseLigTra.Tailleligne = 18;
            this.browseLigTra.TailleSupHeader = 20;
            this.browseLigTra.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseLigTra, "");
            this.browseLigTra.TreeColumn = null;
            this.browseLigTra.TypeFormSaisie = "";
            this.browseLigTra.DoubleClick += new System.EventHandler(this.browseLigTra_DoubleClick);
            // 
            // bColumnLigTraCodeLig
            // 
            this.bColumnLigTraCodeLig.ChampSQL = "l.code_ligne";
            this.bColumnLigTraCodeLig.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCodeLig.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCodeLig.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCodeLig.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCodeLig.FormatChamp = RepCommon.ColumnCasing.UpperCase;
            this.bColumnLigTraCodeLig.IconPackImg = null;
            this.bColumnLigTraCodeLig.ImageIndex = 0;
            this.bColumnLigTraCodeLig.ListView = this.browseLigTra;
            this.bColumnLigTraCodeLig.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCodeLig.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCodeLig.Text = "Ligne";
            this.bColumnLigTraCodeLig.Width = 60;
            // 
            // bColumnLigTraMagE
            // 
            this.bColumnLigTraMagE.ChampSQL = "md.nom";
            this.bColumnLigTraMagE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMagE.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraMagE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMagE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraMagE.IconPackImg = null;
            this.bColumnLigTraMagE.ListView = this.browseLigTra;
            this.bColumnLigTraMagE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraMagE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMagE.Text = "Magasin émetteur";
            this.bColumnLigTraMagE.Width = 75;
            // 
            // bColumnLigTraMagR
            // 
            this.bColumnLigTraMagR.ChampSQL = "mc.nom";
            this.bColumnLigTraMagR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMagR.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraMagR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMagR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraMagR.IconPackImg = null;
            this.bColumnLigTraMagR.ListView = this.browseLigTra;
            this.bColumnLigTraMagR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraMagR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMagR.Text = "Magasin récepteur";
            this.bColumnLigTraMagR.Width = 75;
            // 
            // bColumnLigTraCodeMod
            // 
            this.bColumnLigTraCodeMod.ChampSQL = "mod.code_modele";
            this.bColumnLigTraCodeMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCodeMod.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCodeMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCodeMod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCodeMod.IconPackImg = null;
            this.bColumnLigTraCodeMod.ListView = this.browseLigTra;
            this.bColumnLigTraCodeMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCodeMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCodeMod.Text = "Modèle";
            this.bColumnLigTraCodeMod.Width = 75;
            // 
            // bColumnLigTraNiv1
            // 
            this.bColumnLigTraNiv1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraNiv1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraNiv1.IconPackImg = null;
            this.bColumnLigTraNiv1.ListView = this.browseLigTra;
            this.bColumnLigTraNiv1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraNiv1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv1.Text = "Niveau 1";
            this.bColumnLigTraNiv1.Width = 75;
            // 
            // bColumnLigTraNiv2
            // 
            this.bColumnLigTraNiv2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraNiv2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraNiv2.IconPackImg = null;
            this.bColumnLigTraNiv2.ListView = this.browseLigTra;
            this.bColumnLigTraNiv2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraNiv2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv2.Text = "Niveau 2";
            this.bColumnLigTraNiv2.Width = 75;
            // 
            // bColumnLigTraNiv3
            // 
            this.bColumnLigTraNiv3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraNiv3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraNiv3.IconPackImg = null;
            this.bColumnLigTraNiv3.ListView = this.browseLigTra;
            this.bColumnLigTraNiv3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraNiv3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv3.Text = "Niveau 3";
            this.bColumnLigTraNiv3.Width = 75;
            // 
            // bColumnLigTraNiv4
            // 
            this.bColumnLigTraNiv4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraNiv4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraNiv4.IconPackImg = null;
            this.bColumnLigTraNiv4.ListView = this.browseLigTra;
            this.bColumnLigTraNiv4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraNiv4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraNiv4.Text = "Niveau 4";
            this.bColumnLigTraNiv4.Width = 75;
            // 
            // bColumnLigTraQtTra
            // 
            this.bColumnLigTraQtTra.ChampSQL = "l.qt_t";
            this.bColumnLigTraQtTra.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraQtTra.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtTra.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraQtTra.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtTra.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraQtTra.FormatChamp = RepCommon.ColumnCasing.UpperCase;
            this.bColumnLigTraQtTra.IconPackImg = null;
            this.bColumnLigTraQtTra.ListView = this.browseLigTra;
            this.bColumnLigTraQtTra.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraQtTra.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtTra.Text = "Qté transférée";
            this.bColumnLigTraQtTra.Width = 75;
            // 
            // bColumnLigTraQtDem
            // 
            this.bColumnLigTraQtDem.ChampSQL = "l.qt_d";
            this.bColumnLigTraQtDem.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraQtDem.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtDem.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraQtDem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtDem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraQtDem.FormatChamp = RepCommon.ColumnCasing.UpperCase;
            this.bColumnLigTraQtDem.IconPackImg = null;
            this.bColumnLigTraQtDem.ListView = this.browseLigTra;
            this.bColumnLigTraQtDem.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraQtDem.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtDem.Text = "Qté demandée";
            this.bColumnLigTraQtDem.Width = 75;
            // 
            // bColumnLigTraQtAnn
            // 
            this.bColumnLigTraQtAnn.ChampSQL = "l.qt_a";
            this.bColumnLigTraQtAnn.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraQtAnn.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtAnn.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraQtAnn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtAnn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraQtAnn.FormatChamp = RepCommon.ColumnCasing.UpperCase;
            this.bColumnLigTraQtAnn.IconPackImg = null;
            this.bColumnLigTraQtAnn.ListView = this.browseLigTra;
            this.bColumnLigTraQtAnn.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraQtAnn.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraQtAnn.Text = "Qté annulée";
            this.bColumnLigTraQtAnn.Width = 75;
            // 
            // bColumnLigTraPaE
            // 
            this.bColumnLigTraPaE.ChampSQL = "l.pad";
            this.bColumnLigTraPaE.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraPaE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPaE.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraPaE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPaE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraPaE.IconPackImg = null;
            this.bColumnLigTraPaE.InfoToolTip = "Prix d\'achat HT pour le magasin émetteur";
            this.bColumnLigTraPaE.ListView = this.browseLigTra;
            this.bColumnLigTraPaE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraPaE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPaE.Text = "PA HT émetteur";
            this.bColumnLigTraPaE.Width = 75;
            // 
            // bColumnLigTraPaR
            // 
            this.bColumnLigTraPaR.ChampSQL = "l.pac";
            this.bColumnLigTraPaR.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraPaR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPaR.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraPaR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPaR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraPaR.IconPackImg = null;
            this.bColumnLigTraPaR.InfoToolTip = "Prix d\'achat HT pour le magasin récepteur";
            this.bColumnLigTraPaR.ListView = this.browseLigTra;
            this.bColumnLigTraPaR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraPaR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPaR.Text = "PA HT récepteur";
            this.bColumnLigTraPaR.Width = 75;
            // 
            // bColumnLigTraPvE
            // 
            this.bColumnLigTraPvE.ChampSQL = "l.pvd";
            this.bColumnLigTraPvE.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraPvE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPvE.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraPvE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPvE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraPvE.IconPackImg = null;
            this.bColumnLigTraPvE.InfoToolTip = "Prix de vente TTC pour le magasin émetteur";
            this.bColumnLigTraPvE.ListView = this.browseLigTra;
            this.bColumnLigTraPvE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraPvE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPvE.Text = "PV TTC émetteur";
            this.bColumnLigTraPvE.Width = 75;
            // 
            // bColumnLigTraPvR
            // 
            this.bColumnLigTraPvR.ChampSQL = "l.pvc";
            this.bColumnLigTraPvR.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnLigTraPvR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPvR.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraPvR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPvR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraPvR.IconPackImg = null;
            this.bColumnLigTraPvR.InfoToolTip = "Prix de vente TTC pour le magasin récepteur";
            this.bColumnLigTraPvR.ListView = this.browseLigTra;
            this.bColumnLigTraPvR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraPvR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraPvR.Text = "PV TTC récepteur";
            this.bColumnLigTraPvR.Width = 75;
            // 
            // bColumnLigTraLibMod
            // 
            this.bColumnLigTraLibMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraLibMod.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraLibMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraLibMod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraLibMod.IconPackImg = null;
            this.bColumnLigTraLibMod.ListView = this.browseLigTra;
            this.bColumnLigTraLibMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraLibMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraLibMod.Text = "Libellé modèle";
            this.bColumnLigTraLibMod.Width = 75;
            // 
            // bColumnLigTraLibCrit
            // 
            this.bColumnLigTraLibCrit.ChampSQL = "_v";
            this.bColumnLigTraLibCrit.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraLibCrit.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraLibCrit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraLibCrit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraLibCrit.IconPackImg = null;
            this.bColumnLigTraLibCrit.ListView = this.browseLigTra;
            this.bColumnLigTraLibCrit.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraLibCrit.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraLibCrit.Text = "Libellé critère";
            this.bColumnLigTraLibCrit.Width = 75;
            // 
            // bColumnLigTraRFS
            // 
            this.bColumnLigTraRFS.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraRFS.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraRFS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraRFS.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraRFS.IconPackImg = null;
            this.bColumnLigTraRFS.ListView = this.browseLigTra;
            this.bColumnLigTraRFS.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraRFS.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraRFS.Text = "Sous famille";
            this.bColumnLigTraRFS.Width = 75;
            // 
            // bColumnLigTraCat1
            // 
            this.bColumnLigTraCat1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCat1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCat1.IconPackImg = null;
            this.bColumnLigTraCat1.ListView = this.browseLigTra;
            this.bColumnLigTraCat1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCat1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat1.Text = "Catégorie 1";
            this.bColumnLigTraCat1.Width = 75;
            // 
            // bColumnLigTraCat2
            // 
            this.bColumnLigTraCat2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCat2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCat2.IconPackImg = null;
            this.bColumnLigTraCat2.ListView = this.browseLigTra;
            this.bColumnLigTraCat2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCat2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat2.Text = "Catégorie 2";
            this.bColumnLigTraCat2.Width = 75;
            // 
            // bColumnLigTraCat3
            // 
            this.bColumnLigTraCat3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat3.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCat3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCat3.IconPackImg = null;
            this.bColumnLigTraCat3.ListView = this.browseLigTra;
            this.bColumnLigTraCat3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCat3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat3.Text = "Catégorie 3";
            this.bColumnLigTraCat3.Width = 75;
            // 
            // bColumnLigTraCat4
            // 
            this.bColumnLigTraCat4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat4.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCat4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCat4.IconPackImg = null;
            this.bColumnLigTraCat4.ListView = this.browseLigTra;
            this.bColumnLigTraCat4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCat4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCat4.Text = "Catégorie 4";
            this.bColumnLigTraCat4.Width = 75;
            // 
            // bColumnLigTraSaison
            // 
            this.bColumnLigTraSaison.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraSaison.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraSaison.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraSaison.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraSaison.IconPackImg = null;
            this.bColumnLigTraSaison.ListView = this.browseLigTra;
            this.bColumnLigTraSaison.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraSaison.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraSaison.Text = "Saison";
            this.bColumnLigTraSaison.Width = 75;
            // 
            // bColumnLigTraCol
            // 
            this.bColumnLigTraCol.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCol.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraCol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraCol.IconPackImg = null;
            this.bColumnLigTraCol.ListView = this.browseLigTra;
            this.bColumnLigTraCol.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraCol.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraCol.Text = "Collection";
            this.bColumnLigTraCol.Width = 75;
            // 
            // bColumnLigTraMarque
            // 
            this.bColumnLigTraMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMarque.ColForeColor = System.Drawing.Color.Black;
            this.bColumnLigTraMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnLigTraMarque.IconPackImg = null;
            this.bColumnLigTraMarque.ListView = this.browseLigTra;
            this.bColumnLigTraMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnLigTraMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.bColumnLigTraMarque.Text = "Marque";
            this.bColumnLigTraMarque.Width = 75;
            // 
            // MAJTransfert
            // 
            this.AcceptButton = this.vButtonValider;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vButtonFermer;
            this.ClientSize = new System.Drawing.Size(664, 394);
            this.Controls.Add(this.browseLigTra);
            this.Controls.Add(this.vCheckDisplayAll);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vButtonValider);
            this.Controls.Add(this.vButtonFermer);
            this.MinimumSize = new System.Drawing.Size(680, 430);
            this.Name = "MAJTransfert";
            this.Text = "Mise à jour des demandes de transferts";
            this.vToolTip.SetToolTip(this, "");
            this.Load += new System.EventHandler(this.MAJTransfert_Load);
            this.ApresLectureXml += new System.EventHandler(this.MAJTransfert_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.MAJTransfert_AvantSauvegardXml);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPageModeSaisie.ResumeLayout(false);
            this.vTabPageModeSaisie.PerformLayout();
            this.vPanelModeSaisie.ResumeLayout(false);
            this.vPanelModeSaisie.PerformLayout();
            this.vTabPageOptionsCI.ResumeLayout(false);
            this.vGroupBoxPrioFourns.ResumeLayout(false);
            this.vGroupBoxKeepReliquat.ResumeLayout(false);
            this.vGroupBoxKeepReliquat.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
