/*
 * Lets the user review and set a replenishment code for each declination (no_critmod) of the model
 * picked in the model search control, and shows per-store statistics for the selected declination.
 * Picking a model reloads browseReapro filtered on that model. Once the list is built, a
 * background CalculPrioReapro run fills the proposed-code column and seeds the chosen column with
 * "P" (take the proposal) or "E" (keep the saved code). Selecting a row shows the store figures
 * that the same _CalcReappro instance kept from that run. Typed codes are checked against the
 * stores loaded in the constructor, and the save buttons turn rows into prioreappro insert or
 * update instructions sent through the replicator. Two further buttons push one code, or a freshly
 * computed code per declination, to every declination of every model in the search list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using FicheStock;
using Listes;
using LoadResources;
using norteRo.StockMini;
using Parametre;
using RepClient;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet.API;

namespace Mouvements.TransfertsAuto
{
    /// <summary>
    /// Fenêtre pour saisir les codes de réapprovisionnement manuellement et voir les statistiques par modèle de déclinaisons
    /// </summary>
    public class SaisiePrioReapro : VForm
    {
        private System.ComponentModel.IContainer components;
        private Browse.Browse browseReapro;
        private Browse.BrowseColumnHeader browseColumnHeaderModele;
        private Browse.BrowseColumnHeader browseColumnHeaderN1;
        private Browse.BrowseColumnHeader browseColumnHeaderN2;
        private Browse.BrowseColumnHeader browseColumnHeaderN3;
        private Browse.BrowseColumnHeader browseColumnHeaderN4;
        private VegaControl.VGroupBox vGroupBoxDecli;
        private VegaControl.VGroupBox vGroupBoxInfo;
        private Listes.ListeAvecBouton browseInfos;
        private SelectionUniversel.Control.AvListeRecherModeles avListeRecherModeles1;
        private Browse.BrowseColumnHeader browseColumnHeaderNoCritMod;
        private Browse.BrowseColumnHeader browseColumnHeaderLastCodeReapro;
        private Browse.BrowseColumnHeader browseColumnHeaderCodeAuto;
        private Browse.BrowseColumnHeader browseColumnHeaderCodeChoisi;
        private VegaControl.VLabel vLabelSaisie;
        private Listes.BColumnHeader bColumnHeaderMag;
        private Listes.BColumnHeader bColumnHeaderIndVte;
        private Listes.BColumnHeader bColumnHeaderPA;
        private Listes.BColumnHeader bColumnHeaderPV;
        private Listes.BColumnHeader bColumnHeaderStock;
        private Listes.BColumnHeader bColumnHeaderVte;
        private Listes.BColumnHeader bColumnHeaderLivr;
        private Browse.BrowseColumnHeader browseColumnHeaderNo_Prioreappro;
        private VegaControl.VSplitContainer vSplitContainer1;
        private Listes.BColumnHeader bColumnHeaderCommandes;
        private Listes.BColumnHeader bColumnHeaderPourcentVteMarque;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
        private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
        private VegaControl.VLabel vLabel1;
        private AvForm.AvDate avDateVentes;
        private VegaControl.VLabel vLabel2;
        private AvForm.AvDate avDateMvt;
        private VegaControl.VButton vButtonApplyNext;
        private VegaControl.VButton vButtonApply;
        private VegaControl.VSplitContainer vSplitContainer2;
        private VegaControl.VButton vButtonCopyCode;
        private VegaControl.VButton vButtonApplySelectedToAll;
        private VegaControl.VButton vButtonCalcForAll;
        private VegaControl.VButton vModif;

        /// <summary>
        /// Codes of every store with quarantaine = 0, filled once in the constructor.
        /// CheckCodeReappro accepts a typed code only if each dot-separated part is one of these
        /// strings, compared exactly.
        /// </summary>
        private List<string> _Codes_Magasins;
        /// <summary>
        /// Latest background calculation started by browseReapro_ApresConstructionListe. When a new
        /// list load starts another one, this one is asked to cancel.
        /// </summary>
        private DesignProgress.Traitment _CurrentCalculReaproTraitment;
        /// <summary>
        /// True until the model search control raises its first EvNewSelectModele. While it is set,
        /// the parameterless SelectionModele returns at once, so date changes before any model
        /// selection do not load the list.
        /// </summary>
        private bool _IsLoad = true;
        /// <summary>
        /// Shared calculator. Its Calcul fills the per-declination store statistics (InfosCritmod)
        /// that browseReapro_SelectedIndexChanged displays, and the date handlers clear its brand
        /// statistics before reloading.
        /// </summary>
        private CalculPrioReapro _CalcReappro = new CalculPrioReapro();

        /// <summary>
        /// Releases the designer components container before the base form cleanup.
        /// </summary>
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
        /// Designer layout. browseReapro columns are added in a fixed order: 0 no_critmod, 1-4 the
        /// four criteria labels, 5 declination label, 6 saved code, 7 proposed code, 8 chosen code,
        /// 9 no_prioreappro. The handlers read cells by these positions as well as by column Index,
        /// so reordering columns breaks them. The proposed and chosen columns come back from SQL as
        /// empty strings and are filled in code. The chosen column is the only one marked editable.
        /// </summary>
        private void InitializeComponent()
        {
            Listes.ORecherche oRecherche1 = new Listes.ORecherche();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaisiePrioReapro));
            this.browseColumnHeaderCodeChoisi = new Browse.BrowseColumnHeader();
            this.browseReapro = new Browse.Browse();
            this.browseColumnHeaderNoCritMod = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderN1 = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderN2 = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderN3 = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderN4 = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderModele = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderLastCodeReapro = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderCodeAuto = new Browse.BrowseColumnHeader();
            this.browseColumnHeaderNo_Prioreappro = new Browse.BrowseColumnHeader();
            this.vGroupBoxDecli = new VegaControl.VGroupBox();
            this.vButtonApplySelectedToAll = new VegaControl.VButton();
            this.vButtonCopyCode = new VegaControl.VButton();
            this.vButtonApplyNext = new VegaControl.VButton();
            this.vButtonApply = new VegaControl.VButton();
            this.vLabelSaisie = new VegaControl.VLabel();
            this.vGroupBoxInfo = new VegaControl.VGroupBox();
            this.browseInfos = new Listes.ListeAvecBouton();
            this.bColumnHeaderMag = new Listes.BColumnHeader();
            this.bColumnHeaderIndVte = new Listes.BColumnHeader();
            this.bColumnHeaderPA = new Listes.BColumnHeader();
            this.bColumnHeaderPV = new Listes.BColumnHeader();
            this.bColumnHeaderStock = new Listes.BColumnHeader();
            this.bColumnHeaderVte = new Listes.BColumnHeader();
            this.bColumnHeaderLivr = new Listes.BColumnHeader();
            this.bColumnHeaderCommandes = new Listes.BColumnHeader();
            this.bColumnHeaderPourcentVteMarque = new Listes.BColumnHeader();
            this.avListeRecherModeles1 = new SelectionUniversel.Control.AvListeRecherModeles();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
            this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
            this.vLabel1 = new VegaControl.VLabel();
            this.avDateVentes = new AvForm.AvDate();
            this.vLabel2 = new VegaControl.VLabel();
            this.avDateMvt = new AvForm.AvDate();
            this.vSplitContainer2 = new VegaControl.VSplitContainer();
            this.vButtonCalcForAll = new VegaControl.VButton();
            this.vModif = new VegaControl.VButton();
            this.vGroupBoxDecli.SuspendLayout();
            this.vGroupBoxInfo.SuspendLayout();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vSplitContainer2.Panel1.SuspendLayout();
            this.vSplitContainer2.Panel2.SuspendLayout();
            this.vSplitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseColumnHeaderCodeChoisi
            // 
            this.browseColumnHeaderCodeChoisi.ChampSQL = "''";
            this.browseColumnHeaderCodeChoisi.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderCodeChoisi.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderCodeChoisi.ColonneEdit = true;
            this.browseColumnHeaderCodeChoisi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderCodeChoisi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderCodeChoisi.IconPackImg = null;
            this.browseColumnHeaderCodeChoisi.ListView = this.browseReapro;
            this.browseColumnHeaderCodeChoisi.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderCodeChoisi.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderCodeChoisi.Text = "Code choisi";
            this.browseColumnHeaderCodeChoisi.Width = 101;
            // 
            // browseReapro
            // 
            this.browseReapro.ActiveLecture = false;
            this.browseReapro.AllowDrop = true;
            this.browseReapro.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseReapro.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseReapro.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseReapro.BCreer = null;
            this.browseReapro.BLien = null;
            this.browseReapro.BModifier = null;
            this.browseReapro.BSelect = null;
            this.browseReapro.BSupprimer = null;
            oRecherche1.ColonneRecherche = this.browseColumnHeaderCodeChoisi;
            oRecherche1.OrdreCroissant = false;
            this.browseReapro.ColonnesRecherche.Add(oRecherche1);
            this.browseReapro.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseReapro.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseReapro.ColorGrille = System.Drawing.Color.LightGray;
            this.browseReapro.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseReapro.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseReapro.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseReapro.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseReapro.Columns.AddRange(new Listes.BColumnHeader[] {
            this.browseColumnHeaderNoCritMod,
            this.browseColumnHeaderN1,
            this.browseColumnHeaderN2,
            this.browseColumnHeaderN3,
            this.browseColumnHeaderN4,
            this.browseColumnHeaderModele,
            this.browseColumnHeaderLastCodeReapro,
            this.browseColumnHeaderCodeAuto,
            this.browseColumnHeaderCodeChoisi,
            this.browseColumnHeaderNo_Prioreappro});
            this.browseReapro.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseReapro.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseReapro.LinkedTabForms = null;
            this.browseReapro.Location = new System.Drawing.Point(3, 48);
            this.browseReapro.Name = "browseReapro";
            this.browseReapro.SaisieBox = true;
            this.browseReapro.SelectNiveauTree = 0;
            this.browseReapro.Size = new System.Drawing.Size(828, 81);
            this.browseReapro.SqlAddTable = resources.GetString("browseReapro.SqlAddTable");
            this.browseReapro.SqlAddWhereAvancer = "";
            this.browseReapro.SqlHavingFiltre = "";
            this.browseReapro.SQLLien = "";
            this.browseReapro.SupportLocalization = false;
            this.browseReapro.TabIndex = 1;
            this.browseReapro.TailleHeader = 20;
            this.browseReapro.Tailleligne = 18;
            this.browseReapro.TailleSupHeader = 20;
            this.browseReapro.Text = "browseReapro";
            this.vToolTip.SetToolTip(this.browseReapro, "");
            this.browseReapro.TreeColumn = null;
            this.browseReapro.TypeFormSaisie = "";
            this.browseReapro.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.browseReapro_SelectedIndexChanged);
            this.browseReapro.DoubleClick += new System.EventHandler(this.browseReapro_DoubleClick);
            this.browseReapro.ValideChampSaisie += new Listes.BListView.PEdit(this.browseReapro_ValideChampSaisie);
            // 
            // browseColumnHeaderNoCritMod
            // 
            this.browseColumnHeaderNoCritMod.ChampSQL = "c.no_critmod";
            this.browseColumnHeaderNoCritMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderNoCritMod.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderNoCritMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderNoCritMod.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderNoCritMod.IconPackImg = null;
            this.browseColumnHeaderNoCritMod.ListView = this.browseReapro;
            this.browseColumnHeaderNoCritMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderNoCritMod.NonVisible = true;
            this.browseColumnHeaderNoCritMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderNoCritMod.Width = 0;
            // 
            // browseColumnHeaderN1
            // 
            this.browseColumnHeaderN1.ChampSQL = "n1.libelle";
            this.browseColumnHeaderN1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN1.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderN1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderN1.IconPackImg = null;
            this.browseColumnHeaderN1.ListView = this.browseReapro;
            this.browseColumnHeaderN1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderN1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN1.Text = "Matière";
            this.browseColumnHeaderN1.Width = 70;
            // 
            // browseColumnHeaderN2
            // 
            this.browseColumnHeaderN2.ChampSQL = "n2.libelle";
            this.browseColumnHeaderN2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN2.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderN2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderN2.IconPackImg = null;
            this.browseColumnHeaderN2.ListView = this.browseReapro;
            this.browseColumnHeaderN2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderN2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN2.Text = "Couleur";
            this.browseColumnHeaderN2.Width = 70;
            // 
            // browseColumnHeaderN3
            // 
            this.browseColumnHeaderN3.ChampSQL = "n3.libelle";
            this.browseColumnHeaderN3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN3.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderN3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderN3.IconPackImg = null;
            this.browseColumnHeaderN3.ListView = this.browseReapro;
            this.browseColumnHeaderN3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderN3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN3.Text = "Divers";
            this.browseColumnHeaderN3.Width = 70;
            // 
            // browseColumnHeaderN4
            // 
            this.browseColumnHeaderN4.ChampSQL = "n4.libelle";
            this.browseColumnHeaderN4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN4.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderN4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderN4.IconPackImg = null;
            this.browseColumnHeaderN4.ListView = this.browseReapro;
            this.browseColumnHeaderN4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderN4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderN4.Text = "Divers 2";
            this.browseColumnHeaderN4.Width = 70;
            // 
            // browseColumnHeaderModele
            // 
            this.browseColumnHeaderModele.AutoTrie = false;
            this.browseColumnHeaderModele.ChampSQL = "c.libelle";
            this.browseColumnHeaderModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderModele.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderModele.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderModele.FormatChamp = RepCommon.ColumnCasing.Style;
            this.browseColumnHeaderModele.IconPackImg = null;
            this.browseColumnHeaderModele.ListView = this.browseReapro;
            this.browseColumnHeaderModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderModele.Text = "Libellé déclinaison";
            this.browseColumnHeaderModele.Width = 80;
            // 
            // browseColumnHeaderLastCodeReapro
            // 
            this.browseColumnHeaderLastCodeReapro.ChampSQL = "pr.code_reappro";
            this.browseColumnHeaderLastCodeReapro.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderLastCodeReapro.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderLastCodeReapro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderLastCodeReapro.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderLastCodeReapro.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.browseColumnHeaderLastCodeReapro.IconPackImg = null;
            this.browseColumnHeaderLastCodeReapro.ListView = this.browseReapro;
            this.browseColumnHeaderLastCodeReapro.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderLastCodeReapro.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderLastCodeReapro.Text = "Code de réapprovisionnement enregistré";
            this.browseColumnHeaderLastCodeReapro.Width = 200;
            // 
            // browseColumnHeaderCodeAuto
            // 
            this.browseColumnHeaderCodeAuto.AutoTotal = true;
            this.browseColumnHeaderCodeAuto.ChampSQL = "''";
            this.browseColumnHeaderCodeAuto.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderCodeAuto.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderCodeAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderCodeAuto.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderCodeAuto.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.browseColumnHeaderCodeAuto.IconPackImg = null;
            this.browseColumnHeaderCodeAuto.ListView = this.browseReapro;
            this.browseColumnHeaderCodeAuto.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderCodeAuto.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderCodeAuto.Text = "Code proposé";
            this.browseColumnHeaderCodeAuto.Width = 130;
            // 
            // browseColumnHeaderNo_Prioreappro
            // 
            this.browseColumnHeaderNo_Prioreappro.ChampSQL = "pr.no_prioreappro";
            this.browseColumnHeaderNo_Prioreappro.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderNo_Prioreappro.ColForeColor = System.Drawing.Color.Black;
            this.browseColumnHeaderNo_Prioreappro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderNo_Prioreappro.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseColumnHeaderNo_Prioreappro.IconPackImg = null;
            this.browseColumnHeaderNo_Prioreappro.ListView = this.browseReapro;
            this.browseColumnHeaderNo_Prioreappro.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.browseColumnHeaderNo_Prioreappro.NonVisible = true;
            this.browseColumnHeaderNo_Prioreappro.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.browseColumnHeaderNo_Prioreappro.Width = 0;
            // 
            // vGroupBoxDecli
            // 
            this.vGroupBoxDecli.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBoxDecli.Controls.Add(this.vModif);
            this.vGroupBoxDecli.Controls.Add(this.vButtonApplySelectedToAll);
            this.vGroupBoxDecli.Controls.Add(this.vButtonCopyCode);
            this.vGroupBoxDecli.Controls.Add(this.vButtonApplyNext);
            this.vGroupBoxDecli.Controls.Add(this.vButtonApply);
            this.vGroupBoxDecli.Controls.Add(this.vLabelSaisie);
            this.vGroupBoxDecli.Controls.Add(this.browseReapro);
            this.vGroupBoxDecli.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBoxDecli.Location = new System.Drawing.Point(0, 0);
            this.vGroupBoxDecli.Name = "vGroupBoxDecli";
            this.vGroupBoxDecli.Size = new System.Drawing.Size(834, 164);
            this.vGroupBoxDecli.TabIndex = 0;
            this.vGroupBoxDecli.TabStop = false;
            this.vGroupBoxDecli.Text = "Déclinaisons";
            this.vToolTip.SetToolTip(this.vGroupBoxDecli, "");
            // 
            // vButtonApplySelectedToAll
            // 
            this.vButtonApplySelectedToAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonApplySelectedToAll.IconSize = 32;
            this.vButtonApplySelectedToAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonApplySelectedToAll.ImageFromIconPack = "Appliquer";
            this.vButtonApplySelectedToAll.Location = new System.Drawing.Point(100, 135);
            this.vButtonApplySelectedToAll.MultiLineLabel = true;
            this.vButtonApplySelectedToAll.Name = "vButtonApplySelectedToAll";
            this.vButtonApplySelectedToAll.Size = new System.Drawing.Size(176, 23);
            this.vButtonApplySelectedToAll.TabIndex = 5;
            this.vButtonApplySelectedToAll.Text = "Appliquer à tous les modèles";
            this.vToolTip.SetToolTip(this.vButtonApplySelectedToAll, "");
            this.vButtonApplySelectedToAll.UseVisualStyleBackColor = true;
            this.vButtonApplySelectedToAll.Click += new System.EventHandler(this.vButtonApplySelectedToAll_Click);
            // 
            // vButtonCopyCode
            // 
            this.vButtonCopyCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vButtonCopyCode.IconSize = 32;
            this.vButtonCopyCode.ImageFromIconPack = null;
            this.vButtonCopyCode.Location = new System.Drawing.Point(3, 135);
            this.vButtonCopyCode.MultiLineLabel = true;
            this.vButtonCopyCode.Name = "vButtonCopyCode";
            this.vButtonCopyCode.Size = new System.Drawing.Size(91, 23);
            this.vButtonCopyCode.TabIndex = 4;
            this.vButtonCopyCode.Text = "Affecter à tous";
            this.vToolTip.SetToolTip(this.vButtonCopyCode, "");
            this.vButtonCopyCode.UseVisualStyleBackColor = true;
            this.vButtonCopyCode.Click += new System.EventHandler(this.vButtonCopyCode_Click);
            // 
            // vButtonApplyNext
            // 
            this.vButtonApplyNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonApplyNext.IconSize = 32;
            this.vButtonApplyNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonApplyNext.ImageFromIconPack = "Appliquer";
            this.vButtonApplyNext.Location = new System.Drawing.Point(686, 135);
            this.vButtonApplyNext.MultiLineLabel = true;
            this.vButtonApplyNext.Name = "vButtonApplyNext";
            this.vButtonApplyNext.Size = new System.Drawing.Size(142, 23);
            this.vButtonApplyNext.TabIndex = 3;
            this.vButtonApplyNext.Text = "Appliquer et continuer";
            this.vToolTip.SetToolTip(this.vButtonApplyNext, "");
            this.vButtonApplyNext.UseVisualStyleBackColor = true;
            this.vButtonApplyNext.Click += new System.EventHandler(this.vButtonApplyNext_Click);
            // 
            // vButtonApply
            // 
            this.vButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonApply.IconSize = 32;
            this.vButtonApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonApply.ImageFromIconPack = "Appliquer";
            this.vButtonApply.Location = new System.Drawing.Point(605, 135);
            this.vButtonApply.MultiLineLabel = true;
            this.vButtonApply.Name = "vButtonApply";
            this.vButtonApply.Size = new System.Drawing.Size(75, 23);
            this.vButtonApply.TabIndex = 2;
            this.vButtonApply.Text = "Appliquer";
            this.vToolTip.SetToolTip(this.vButtonApply, "");
            this.vButtonApply.UseVisualStyleBackColor = true;
            this.vButtonApply.Click += new System.EventHandler(this.vButtonApply_Click);
            // 
            // vLabelSaisie
            // 
            this.vLabelSaisie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabelSaisie.AutoEllipsis = true;
            this.vLabelSaisie.BackColor = System.Drawing.Color.Transparent;
            this.vLabelSaisie.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelSaisie.Location = new System.Drawing.Point(3, 16);
            this.vLabelSaisie.MinimumSize = new System.Drawing.Size(570, 26);
            this.vLabelSaisie.Name = "vLabelSaisie";
            this.vLabelSaisie.Size = new System.Drawing.Size(828, 26);
            this.vLabelSaisie.TabIndex = 0;
            this.vLabelSaisie.Text = resources.GetString("vLabelSaisie.Text");
            this.vToolTip.SetToolTip(this.vLabelSaisie, "");
            // 
            // vGroupBoxInfo
            // 
            this.vGroupBoxInfo.BackColor = System.Drawing.Color.Transparent;
            this.vGroupBoxInfo.Controls.Add(this.browseInfos);
            this.vGroupBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vGroupBoxInfo.Location = new System.Drawing.Point(0, 0);
            this.vGroupBoxInfo.Name = "vGroupBoxInfo";
            this.vGroupBoxInfo.Size = new System.Drawing.Size(834, 100);
            this.vGroupBoxInfo.TabIndex = 0;
            this.vGroupBoxInfo.TabStop = false;
            this.vGroupBoxInfo.Text = "Informations pour la déclinaison sélectionnée";
            this.vToolTip.SetToolTip(this.vGroupBoxInfo, "");
            // 
            // browseInfos
            // 
            this.browseInfos.ActiveLecture = false;
            this.browseInfos.AllowDrop = true;
            this.browseInfos.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseInfos.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseInfos.BCreer = null;
            this.browseInfos.BModifier = null;
            this.browseInfos.BSelect = null;
            this.browseInfos.BSupprimer = null;
            this.browseInfos.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseInfos.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseInfos.ColorGrille = System.Drawing.Color.LightGray;
            this.browseInfos.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseInfos.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseInfos.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseInfos.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseInfos.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeaderMag,
            this.bColumnHeaderIndVte,
            this.bColumnHeaderPA,
            this.bColumnHeaderPV,
            this.bColumnHeaderStock,
            this.bColumnHeaderVte,
            this.bColumnHeaderLivr,
            this.bColumnHeaderCommandes,
            this.bColumnHeaderPourcentVteMarque});
            this.browseInfos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseInfos.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseInfos.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseInfos.Location = new System.Drawing.Point(3, 16);
            this.browseInfos.MonoLecture = true;
            this.browseInfos.Name = "browseInfos";
            this.browseInfos.Quarantaine = false;
            this.browseInfos.SelectNiveauTree = 0;
            this.browseInfos.Size = new System.Drawing.Size(828, 81);
            this.browseInfos.TabIndex = 0;
            this.browseInfos.TailleHeader = 20;
            this.browseInfos.Tailleligne = 18;
            this.browseInfos.TailleSupHeader = 20;
            this.browseInfos.Text = "browse1";
            this.vToolTip.SetToolTip(this.browseInfos, "");
            this.browseInfos.TreeColumn = null;
            this.browseInfos.TypeFormSaisie = "";
            // 
            // bColumnHeaderMag
            // 
            this.bColumnHeaderMag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderMag.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderMag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderMag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderMag.FormatChamp = RepCommon.ColumnCasing.Majuscule;
            this.bColumnHeaderMag.IconPackImg = null;
            this.bColumnHeaderMag.ListView = this.browseInfos;
            this.bColumnHeaderMag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderMag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderMag.Text = "Magasins";
            this.bColumnHeaderMag.Width = 90;
            // 
            // bColumnHeaderIndVte
            // 
            this.bColumnHeaderIndVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderIndVte.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderIndVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderIndVte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderIndVte.FormatChamp = RepCommon.ColumnCasing.Decimal;
            this.bColumnHeaderIndVte.IconPackImg = null;
            this.bColumnHeaderIndVte.ListView = this.browseInfos;
            this.bColumnHeaderIndVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderIndVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderIndVte.Text = "Indice de vente";
            this.bColumnHeaderIndVte.Width = 90;
            // 
            // bColumnHeaderPA
            // 
            this.bColumnHeaderPA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPA.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderPA.FormatChamp = RepCommon.ColumnCasing.Monetaire;
            this.bColumnHeaderPA.IconPackImg = null;
            this.bColumnHeaderPA.ListView = this.browseInfos;
            this.bColumnHeaderPA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderPA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPA.Text = "Prix d'achat moyen";
            this.bColumnHeaderPA.Width = 80;
            // 
            // bColumnHeaderPV
            // 
            this.bColumnHeaderPV.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPV.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderPV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPV.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderPV.FormatChamp = RepCommon.ColumnCasing.Monetaire;
            this.bColumnHeaderPV.IconPackImg = null;
            this.bColumnHeaderPV.ListView = this.browseInfos;
            this.bColumnHeaderPV.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderPV.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPV.Text = "Prix de vente moyen";
            this.bColumnHeaderPV.Width = 80;
            // 
            // bColumnHeaderStock
            // 
            this.bColumnHeaderStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderStock.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderStock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderStock.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColumnHeaderStock.IconPackImg = null;
            this.bColumnHeaderStock.ListView = this.browseInfos;
            this.bColumnHeaderStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderStock.Text = "Stock";
            this.bColumnHeaderStock.Width = 60;
            // 
            // bColumnHeaderVte
            // 
            this.bColumnHeaderVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderVte.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderVte.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderVte.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColumnHeaderVte.IconPackImg = null;
            this.bColumnHeaderVte.ListView = this.browseInfos;
            this.bColumnHeaderVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderVte.Text = "Ventes";
            this.bColumnHeaderVte.Width = 60;
            // 
            // bColumnHeaderLivr
            // 
            this.bColumnHeaderLivr.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderLivr.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderLivr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderLivr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderLivr.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColumnHeaderLivr.IconPackImg = null;
            this.bColumnHeaderLivr.ListView = this.browseInfos;
            this.bColumnHeaderLivr.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderLivr.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderLivr.Text = "Livraisons";
            this.bColumnHeaderLivr.Width = 80;
            // 
            // bColumnHeaderCommandes
            // 
            this.bColumnHeaderCommandes.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderCommandes.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderCommandes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderCommandes.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderCommandes.FormatChamp = RepCommon.ColumnCasing.Entier;
            this.bColumnHeaderCommandes.IconPackImg = null;
            this.bColumnHeaderCommandes.ListView = this.browseInfos;
            this.bColumnHeaderCommandes.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderCommandes.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderCommandes.Text = "Commandes";
            // 
            // bColumnHeaderPourcentVteMarque
            // 
            this.bColumnHeaderPourcentVteMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPourcentVteMarque.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeaderPourcentVteMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPourcentVteMarque.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeaderPourcentVteMarque.FormatChamp = RepCommon.ColumnCasing.Pourcentage;
            this.bColumnHeaderPourcentVteMarque.IconPackImg = null;
            this.bColumnHeaderPourcentVteMarque.ListView = this.browseInfos;
            this.bColumnHeaderPourcentVteMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeaderPourcentVteMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeaderPourcentVteMarque.Text = "Pourcentage des ventes de la marque";
            // 
            // avListeRecherModeles1
            // 
            this.avListeRecherModeles1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avListeRecherModeles1.BackColor = System.Drawing.SystemColors.Control;
            this.avListeRecherModeles1.Location = new System.Drawing.Point(4, 7);
            this.avListeRecherModeles1.MinimumSize = new System.Drawing.Size(816, 110);
            this.avListeRecherModeles1.Name = "avListeRecherModeles1";
            this.avListeRecherModeles1.Size = new System.Drawing.Size(827, 156);
            this.avListeRecherModeles1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.avListeRecherModeles1, "");
            this.avListeRecherModeles1.EvNewSelectModele += new System.EventHandler(this.avListeRecherModeles1_EvNewSelectModele);
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Action = false;
            this.vSplitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.vSplitContainer1.Name = "vSplitContainer1";
            this.vSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer1.Panel1.Controls.Add(this.vGroupBoxDecli);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer1.Panel2.Controls.Add(this.vGroupBoxInfo);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.SavOrientation = false;
            this.vSplitContainer1.Size = new System.Drawing.Size(834, 268);
            this.vSplitContainer1.SplitterDistance = 164;
            this.vSplitContainer1.TabIndex = 4;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // vButtonTemplateOK
            // 
            this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vButtonTemplateOK.IconSize = 32;
            this.vButtonTemplateOK.Image = null;
            this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateOK.ImageFromIconPack = "Ok";
            this.vButtonTemplateOK.Location = new System.Drawing.Point(683, 479);
            this.vButtonTemplateOK.MultiLineLabel = true;
            this.vButtonTemplateOK.Name = "vButtonTemplateOK";
            this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateOK.TabIndex = 5;
            this.vButtonTemplateOK.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
            this.vButtonTemplateOK.UseVisualStyleBackColor = true;
            this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
            // 
            // vButtonTemplateCancel
            // 
            this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
            this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vButtonTemplateCancel.IconSize = 32;
            this.vButtonTemplateCancel.Image = null;
            this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
            this.vButtonTemplateCancel.Location = new System.Drawing.Point(764, 479);
            this.vButtonTemplateCancel.MultiLineLabel = true;
            this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
            this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
            this.vButtonTemplateCancel.TabIndex = 6;
            this.vButtonTemplateCancel.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
            this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
            this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
            // 
            // vLabel1
            // 
            this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel1.BackColor = System.Drawing.Color.Transparent;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 169);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(265, 21);
            this.vLabel1.TabIndex = 1;
            this.vLabel1.Text = "Date à partir de laquelle prendre en compte les ventes";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // avDateVentes
            // 
            this.avDateVentes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.avDateVentes.BackColor = System.Drawing.SystemColors.Control;
            this.avDateVentes.DateMin = null;
            this.avDateVentes.Location = new System.Drawing.Point(273, 169);
            this.avDateVentes.Name = "avDateVentes";
            this.avDateVentes.Size = new System.Drawing.Size(101, 21);
            this.avDateVentes.TabIndex = 2;
            this.vToolTip.SetToolTip(this.avDateVentes, "");
            this.avDateVentes.DataChanged += new System.EventHandler(this.avDateVentes_DataChanged);
            // 
            // vLabel2
            // 
            this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vLabel2.BackColor = System.Drawing.Color.Transparent;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(380, 168);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(154, 21);
            this.vLabel2.TabIndex = 3;
            this.vLabel2.Text = "les mouvements";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // avDateMvt
            // 
            this.avDateMvt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.avDateMvt.BackColor = System.Drawing.SystemColors.Control;
            this.avDateMvt.DateMin = null;
            this.avDateMvt.Location = new System.Drawing.Point(540, 169);
            this.avDateMvt.Name = "avDateMvt";
            this.avDateMvt.Size = new System.Drawing.Size(101, 21);
            this.avDateMvt.TabIndex = 4;
            this.vToolTip.SetToolTip(this.avDateMvt, "");
            this.avDateMvt.DataChanged += new System.EventHandler(this.avDateMvt_DataChanged);
            // 
            // vSplitContainer2
            // 
            this.vSplitContainer2.Action = false;
            this.vSplitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vSplitContainer2.Location = new System.Drawing.Point(5, 5);
            this.vSplitContainer2.Margin = new System.Windows.Forms.Padding(6);
            this.vSplitContainer2.Name = "vSplitContainer2";
            this.vSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer2.Panel1
            // 
            this.vSplitContainer2.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer2.Panel1.Controls.Add(this.vButtonCalcForAll);
            this.vSplitContainer2.Panel1.Controls.Add(this.avListeRecherModeles1);
            this.vSplitContainer2.Panel1.Controls.Add(this.avDateMvt);
            this.vSplitContainer2.Panel1.Controls.Add(this.vLabel1);
            this.vSplitContainer2.Panel1.Controls.Add(this.vLabel2);
            this.vSplitContainer2.Panel1.Controls.Add(this.avDateVentes);
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel1, "");
            // 
            // vSplitContainer2.Panel2
            // 
            this.vSplitContainer2.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.vSplitContainer2.Panel2.Controls.Add(this.vSplitContainer1);
            this.vToolTip.SetToolTip(this.vSplitContainer2.Panel2, "");
            this.vSplitContainer2.SavOrientation = false;
            this.vSplitContainer2.Size = new System.Drawing.Size(834, 465);
            this.vSplitContainer2.SplitterDistance = 193;
            this.vSplitContainer2.TabIndex = 7;
            this.vSplitContainer2.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer2, "");
            // 
            // vButtonCalcForAll
            // 
            this.vButtonCalcForAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonCalcForAll.IconSize = 32;
            this.vButtonCalcForAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonCalcForAll.ImageFromIconPack = "Appliquer";
            this.vButtonCalcForAll.Location = new System.Drawing.Point(647, 167);
            this.vButtonCalcForAll.MultiLineLabel = true;
            this.vButtonCalcForAll.Name = "vButtonCalcForAll";
            this.vButtonCalcForAll.Size = new System.Drawing.Size(181, 23);
            this.vButtonCalcForAll.TabIndex = 5;
            this.vButtonCalcForAll.Text = "Calculer et appliquer pour tous";
            this.vToolTip.SetToolTip(this.vButtonCalcForAll, "");
            this.vButtonCalcForAll.UseVisualStyleBackColor = true;
            this.vButtonCalcForAll.Click += new System.EventHandler(this.vButtonCalcForAll_Click);
            // 
            // vModif
            // 
            this.vModif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vModif.IconSize = 32;
            this.vModif.ImageFromIconPack = null;
            this.vModif.Location = new System.Drawing.Point(282, 135);
            this.vModif.MultiLineLabel = true;
            this.vModif.Name = "vModif";
            this.vModif.Size = new System.Drawing.Size(91, 23);
            this.vModif.TabIndex = 6;
            this.vModif.Text = "Modifier";
            this.vToolTip.SetToolTip(this.vModif, "");
            this.vModif.UseVisualStyleBackColor = true;
            this.vModif.Click += new System.EventHandler(this.vModif_Click);
            // 
            // SaisiePrioReapro
            // 
            this.AcceptButton = this.vButtonTemplateOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.vButtonTemplateCancel;
            this.ClientSize = new System.Drawing.Size(846, 510);
            this.Controls.Add(this.vSplitContainer2);
            this.Controls.Add(this.vButtonTemplateCancel);
            this.Controls.Add(this.vButtonTemplateOK);
            this.MinimumSize = new System.Drawing.Size(854, 487);
            this.Name = "SaisiePrioReapro";
            this.Text = "Saisie des priorités de réapprovisionnement";
            this.vToolTip.SetToolTip(this, "");
            this.vGroupBoxDecli.ResumeLayout(false);
            this.vGroupBoxInfo.ResumeLayout(false);
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            this.vSplitContainer1.ResumeLayout(false);
            this.vSplitContainer2.Panel1.ResumeLayout(false);
            this.vSplitContainer2.Panel2.ResumeLayout(false);
            this.vSplitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public SaisiePrioReapro()
        {
            // Controls must exist before the list events below can be hooked.
            InitializeComponent();

            // action lors de la construction des listes
            browseInfos.ApresConstructionListe += new Listes.EventBrowse(browseInfos_ApresConstructionListe);
            // Each rebuild of browseReapro starts the replenishment-code calculation for the rows
            // it now holds.
            browseReapro.ApresConstructionListe += new Listes.EventBrowse(browseReapro_ApresConstructionListe);

            // récuperation de la liste des magasins
            _Codes_Magasins = new List<string>();
            DesignProgress.Traitment Traitment = new DesignProgress.Traitment();
            // Called through Execute rather than BeginExecute like the other treatments, so the
            // list is read while the form is built. Quarantined stores are left out and are
            // therefore rejected inside typed codes.
            SQLDirectReader SQLReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "SELECT code_magasin FROM magasin m WHERE quarantaine = 0");
            SQLReader.DatasTraitment += (Reader, SqlDataResult) =>
            {
                // Column 0 of each row is the store code, read as a string.
                while (SqlDataResult.DataReader.Read())
                    _Codes_Magasins.Add(SqlDataResult.DataReader.GetString(0));
            };
            SQLReader.Execute(Traitment);

            // Both periods default to midnight one month before today, since Date drops the time
            // part.
            avDateMvt.Date = System.DateTime.Now.AddMonths(-1).Date;
            avDateVentes.Date = System.DateTime.Now.AddMonths(-1).Date;
        }

        #endregion

        #region Evenements
        /// <summary>
        /// When browseInfos finishes building, it is refilled from the current browseReapro
        /// selection so it matches the selected declination.
        /// </summary>
        void browseInfos_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            browseReapro_SelectedIndexChanged(null, null);
        }

        private void browseModeles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // les declinaisons vont suivre 
            SelectionModele();
        }

        /// <summary>
        /// Sauvegarde les codes de réapprovisionnement des déclinaisons du modèle en cours
        /// </summary>
        private void SaveCodesModele(DesignProgress.Traitment Source)
        {
            // Instructions are gathered for the whole model and sent in one call at the end.
            RepGestionBase.Replication.Instructions Instructions = new RepGestionBase.Replication.Instructions();
            RepGestionBase.Replication.Fields champs;
            RepGestionBase.Replication.Field field;

            // Each row gives at most one instruction. Rows whose chosen column is "E", in any
            // case, keep their saved code and are skipped.
            foreach (Listes.BListViewItem item in browseReapro.Items)
            {
                if ((item.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString().ToUpper()) != "E")
                {
                    champs = new RepGestionBase.Replication.Fields();
                    champs.Add(new RepGestionBase.Replication.Field("no_critmod", item.data[0].donnee.ToString()));

                    field = null;
                    // "P" with a non-empty proposal writes the proposal. Otherwise, the chosen
                    // text is written only when it differs from the saved code. E.g. saved 1.2 and
                    // chosen 1.2 gives no field, so the row is ignored; chosen 3.1 gives
                    // code_reappro 3.1.
                    if (item.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString().ToUpper() == "P" && item.data[browseColumnHeaderCodeAuto.Index].donnee.ToString() != "")
                        field = new RepGestionBase.Replication.Field("code_reappro", item.data[browseColumnHeaderCodeAuto.Index].donnee.ToString());
                    else if (item.data[browseColumnHeaderLastCodeReapro.Index].donnee.ToString() != item.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString())
                        field = new RepGestionBase.Replication.Field("code_reappro", item.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString());

                    // With no field, nothing changed for this row, and the no_critmod field built
                    // above is discarded.
                    if (field != null)
                    {
                        champs.Add(field);
                        
                        // Column 9 is no_prioreappro. Empty means the declination has no
                        // prioreappro row yet and gets an insert; otherwise that row is updated
                        // through its key.
                        if (item.data[9].donnee.ToString() == "")
                        {
                            RepGestionBase.Replication.InstructionInsert instInsert = new RepGestionBase.Replication.InstructionInsert("prioreappro", champs);
                            Instructions.Add(instInsert);
                        }
                        else
                        {
                            RepGestionBase.Replication.InstructionUpdate instUpdate = new RepGestionBase.Replication.InstructionUpdate("prioreappro", champs, item.data[browseColumnHeaderNo_Prioreappro.Index].donnee.ToString());
                            Instructions.Add(instUpdate);
                        }
                    }
                }
            }

            // Last point where the progress treatment can stop the save before anything is sent.
            Source.CancelCheck();

            // A model with no change sends nothing. A reply other than Succeed is thrown as
            // RepException, and the callers act on success only when their completion handler sees
            // Error as null.
            if (Instructions.Count > 0)
            {
                RepMessage reply = LienSGBDM.SGBDM.SendToReplicateur(Source, Instructions);
                if (reply.AnswerCode != RepAnswerStatus.Succeed)
                    throw new RepGestionBase.RepException(reply);
            }
        }

        #endregion

        #region fonctions privées

        /// <summary>
        /// Passer les critères suivant le critmod choisi
        /// </summary>
        private void SelectionModele()
        {
            // Parameterless form used by the date handlers. Passing true lets it be skipped before
            // the first model selection.
            SelectionModele(true);
        }

        /// <summary>
        /// Passer les critères suivant le critmod choisi
        /// </summary>
        private void SelectionModele(Boolean isLoad)
        {
            // Returns early only when both _IsLoad and isLoad are true.
            // avListeRecherModeles1_EvNewSelectModele passes !_IsLoad, so its first call (false)
            // loads the list, and later calls pass true after _IsLoad has been cleared.
            if (_IsLoad)
                // si c'est l'evenement du controle refreshmodele (onload) qui passe ici on part
                if (isLoad)
                    return;

            // Choix is the selected model number, placed directly into the filter. With no model
            // chosen, the list keeps its current rows.
            if (avListeRecherModeles1.Choix != "")
            {
                browseReapro.SqlAddWhere = "c.no_modele=" + avListeRecherModeles1.Choix;
                // The rebuild raises ApresConstructionListe, which starts the calculation for the
                // new rows.
                browseReapro.GeneListe();
            }
        }

        #region Calculs et actions

        /// <summary>
        /// Details du calcul suivant les ventes, mouvements
        /// </summary>
        void browseReapro_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            // Collects the no_critmod of every row just loaded. An empty list starts no
            // calculation and leaves the previous figures in _CalcReappro.
            List<string> nos_critmod = new List<string>();
            foreach (Listes.BListViewItem item in e.Items)
                nos_critmod.Add(item.data[0].donnee.ToString());

            if (nos_critmod.Count > 0)
            {
                DesignProgress.Traitment Traitment = new DesignProgress.Traitment(LoadPack.Translate("Calcul des codes réapprovisionnement"));

                // Dates are read here on the form thread and captured, so the background procedure
                // works on fixed values.
                DateTime dateVte = avDateVentes.Date;
                DateTime dateMvt = avDateMvt.Date;
                Dictionary<string, string> codesReapro = null;

                Traitment.TraitmentProc +=
                    (Source, Stats) =>
                    {
                        // Returns a map from no_critmod to proposed code. Rows missing from the
                        // map keep their current columns.
                        codesReapro = _CalcReappro.Calcul(LienSGBDM.SGBDM.ListeConnexions, Source, nos_critmod, Parametre.CurrentUser.Params, dateVte, dateMvt);
                    };
                Traitment.TraitmentComplete +=
                    (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                    {
                        // codesReapro stays null when Calcul did not return, so no row is touched.
                        if (codesReapro != null)
                        {
                            string code;
                            foreach (Listes.BListViewItem item in e.Items)
                            {
                                if (codesReapro.ContainsKey(item.data[0].donnee.ToString()))
                                {
                                    code = codesReapro[item.data[0].donnee.ToString()].ToString();
                                    item.data[7].donnee = code;
                                    // Seeds the chosen column. With no saved code and a non-empty
                                    // proposal it becomes "P"; any saved code makes it "E" so a
                                    // save keeps it. E.g. saved empty and proposed 2.5 gives P;
                                    // saved 1.3 gives E whatever the proposal; saved and proposed
                                    // both empty leaves chosen as it was.
                                    if (item.data[6].donnee.ToString() == "")
                                    {
                                        if (code != "")
                                            item.data[8].donnee = "P";
                                    }
                                    else
                                        item.data[8].donnee = "E";
                                }
                            }
                            // Repaints the new codes and refreshes the store panel, since
                            // InfosCritmod now holds this run's figures.
                            browseReapro.Invalidate();
                            browseReapro_SelectedIndexChanged(null, null);
                        }
                    };

                // Only the newest calculation is tracked. The one it replaces gets a cancel
                // request.
                if (_CurrentCalculReaproTraitment != null)
                    _CurrentCalculReaproTraitment.BeginCancel();
                
                _CurrentCalculReaproTraitment = Traitment;
                // Runs in the background with this form as owner.
                Traitment.BeginExecute(this);
            }
        }

        #endregion

        #region actions des controles

        private void avListeRecherModeles1_EvNewSelectModele(object sender, EventArgs e)
        {
            // Clearing _IsLoad after the call lets later parameterless SelectionModele calls, such
            // as those from date changes, reload the list.
            SelectionModele(!_IsLoad);
            _IsLoad = false;
        }

        #endregion

        #region Verification du code saisi

        /// <summary>
        /// Validates the chosen column of a row. On rejection it shows a hotspot message on
        /// browseReapro and returns false. Accepted values are: empty; "P" in any case when a
        /// proposal exists; "E" in any case; or store codes joined by dots. E.g. with stores 1, 3
        /// and 5: "3.1" passes, "3.1." fails on its last character, "3.a" fails the character scan,
        /// "3.7" fails because 7 is not a store, and "3.5.3" fails on the repeated 3.
        /// </summary>
        private bool CheckCodeReappro(BListViewItem item)
        {
            // seul cas ou on peut vérifier
            string CodeReappro = item.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString();
            bool valide = true;

            // An empty choice is accepted here. SaveCodesModele then writes it only if it differs
            // from the saved code.
            if (CodeReappro == "")
                return true;

            // calculé par piureapprovisionnement, on est bon
            if (CodeReappro.ToUpper() == "P")
            {
                // Column 7 holds the proposal. Without one, "P" has nothing to save.
                if (item.data[7].donnee.ToString() == "")
                {
                    // pas calculé, impossible de prendre en compte ce choix
                    new VCtrlHotSpot(browseReapro, 150995033);
                    valide = false;
                }
                return valide;
            }

            // cas quand la casse n'est pas bonne
            if (CodeReappro.ToUpper() == "E")
                return valide;

            // le code saisi doit commencer ET finir par un chiffre
            if (!char.IsDigit(CodeReappro[0]) || !char.IsDigit(CodeReappro[CodeReappro.Length - 1]))
            {
                valide = false;
                new VCtrlHotSpot(browseReapro, 150995034);
                return valide;
            }

            // vérifier tous les carats
            foreach (char carat in CodeReappro)
            {
                if (!char.IsDigit(carat) && carat != '.')
                {
                    valide = false;
                    new VCtrlHotSpot(browseReapro, 150995034);
                    return valide;
                }
            }

            // protection sur les magasins
            Dictionary<string, bool> _mags_used = new Dictionary<string, bool>();

            // Vérifier les magasins
            foreach (string Code_Magasin in CodeReappro.Split('.'))
            {
                // Each part between dots must be a loaded store code. Comparison is on exact
                // strings, so a leading zero makes a different code.
                if (!_Codes_Magasins.Contains(Code_Magasin))
                {
                    valide = false;
                    new VCtrlHotSpot(browseReapro, 150995034);
                    return valide;
                }

                // code magasin utilisé plusieurs fois ?
                if (_mags_used.ContainsKey(Code_Magasin))
                {
                    valide = false;
                    new VCtrlHotSpot(browseReapro, 150995034);
                    return valide;
                }
                // Records the store so a second occurrence in the same code is caught.
                _mags_used.Add(Code_Magasin, true);

            }

            return valide;
        }
        /// <summary>
        /// Called when an edited cell is validated. e.Ligne gives the row, and the check result is
        /// returned through e.Valide.
        /// </summary>
        private void browseReapro_ValideChampSaisie(object sender, Listes.EventArgsEdit e)
        {
            Listes.BListViewItem item = browseReapro.Items[e.Ligne];

            e.Valide = CheckCodeReappro(item);
        }

        #endregion

        /// <summary>
        /// Affichage des details suivant le declinaison selectionné
        /// </summary>
        private void browseReapro_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Local reference to the shared calculator, so the lookups below all read the same
            // instance.
            CalculPrioReapro CalcReapproModele = _CalcReappro;
            if (CalcReapproModele is null)
                return;

            // Without a valid selection, the copy button is disabled and browseInfos keeps its
            // previous rows.
            if (browseReapro.SelectValide())
            {
                vButtonCopyCode.Enabled = true;

                browseInfos.BeginUpdate();
                try
                {
                    browseInfos.Items.Clear();

                    // Lookup by no_critmod. A declination the last calculation did not cover
                    // leaves browseInfos empty after the clear.
                    if (CalcReapproModele.InfosCritmod.ContainsKey(browseReapro.SelectedItem.data[0].donnee.ToString()))
                    {
                        BListViewItem item;
                        foreach (KeyValuePair<string, InfoPerfMag> mag_infos in CalcReapproModele.InfosCritmod[browseReapro.SelectedItem.data[0].donnee.ToString()])
                        {
                            // Nine cells, in the order of the browseInfos columns.
                            item = new BListViewItem(9);
                            // Store key followed by the store name formatted by
                            // FormatString.Style.
                            item.data[0].donnee = mag_infos.Key + " - " + FormatString.Style(mag_infos.Value.Magasin);
                            // The sales index is rounded to 4 decimals. The purchase and sale
                            // prices below use the user's decimal setting.
                            item.data[1].donnee = Math.Round(mag_infos.Value.IndVte, 4);
                            item.data[2].donnee = Math.Round(mag_infos.Value.PA, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                            item.data[3].donnee = Math.Round(mag_infos.Value.PV, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
                            item.data[4].donnee = mag_infos.Value.Stock;
                            item.data[5].donnee = mag_infos.Value.Ventes;
                            item.data[6].donnee = mag_infos.Value.Livres;
                            item.data[7].donnee = mag_infos.Value.Commandes;
                            // Divided by 100 for the percentage-formatted column, e.g. 25 becomes
                            // 0.25.
                            item.data[8].donnee = mag_infos.Value.PourcentMarque / 100;
                            browseInfos.Items.Add(item);
                        }
                    }
                }
                finally
                {
                    // In finally, so the list is unfrozen even if filling throws. OrderList
                    // re-sorts the rows added.
                    browseInfos.EndUpdate();
                    browseInfos.OrderList();
                }
            }
            else vButtonCopyCode.Enabled = false;
        }

        /// <summary>
        /// Opens the stock sheet for the selected declination's no_critmod as a separate, non-modal
        /// window.
        /// </summary>
        private void browseReapro_DoubleClick(object sender, EventArgs e)
        {
            if (!browseReapro.SelectValide())
                return;
            FSMere fsReappro = new FSMere();
            fsReappro.SelectModele(browseReapro.SelectedItem.data[0].donnee.ToString());
            fsReappro.Show();
        }

        /// <summary>
        /// Enregistrer le paramétrage
        /// </summary>
        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            // The save runs in the background, and the form closes only when it ends without
            // error. A failed save leaves the edits on screen.
            DesignProgress.Traitment Traitment = new DesignProgress.Traitment();
            Traitment.Title = LoadPack.Translate("Enregistrement des codes de réapprovisionnement pour ce modèle");
            Traitment.TraitmentProc +=
                (Source, Stats) =>
                {
                    SaveCodesModele(Source);
                };
            Traitment.TraitmentComplete +=
                (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                {
                    if (Error is null)
                        Close();
                };
            Traitment.BeginExecute(FindForm());
        }

        #endregion

        /// <summary>
        /// Annuler
        /// </summary>
        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving. Codes already sent by the other buttons stay saved.
            Close();
        }

        private void avDateVentes_DataChanged(object sender, EventArgs e)
        {
            // Clears brand statistics in the shared calculator, then reloads the list, which
            // reruns the calculation with the new date. Before the first model selection, the
            // reload is skipped.
            _CalcReappro.ClearBrandsStats();
            SelectionModele();
        }

        private void avDateMvt_DataChanged(object sender, EventArgs e)
        {
            // Same as the sales date: clears brand statistics and reloads with the new movement
            // date.
            _CalcReappro.ClearBrandsStats();
            SelectionModele();
        }

        private void vButtonApply_Click(object sender, EventArgs e)
        {
            // Saves the current model without closing, then aligns the screen with what was
            // written.
            DesignProgress.Traitment Traitment = new DesignProgress.Traitment();
            Traitment.Title = LoadPack.Translate("Enregistrement des codes de réapprovisionnement pour ce modèle");
            Traitment.TraitmentProc +=
                (Source, Stats) =>
                {
                    SaveCodesModele(Source);
                };
            Traitment.TraitmentComplete +=
                (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                {
                    if (Error is null)
                    {
                        // Mirrors SaveCodesModele. "P" rows take the proposal as saved code, other
                        // non-"E" rows take the chosen text, and all become "E", so a second save
                        // sends nothing for them. E.g. chosen P with proposal 2.4 becomes saved
                        // 2.4, chosen E.
                        foreach (Listes.BListViewItem item in browseReapro.Items)
                            if (item.data[8].donnee.ToString().ToUpper() != "E")
                            {
                                if (item.data[8].donnee.ToString().ToUpper() == "P")
                                    item.data[6].donnee = item.data[7].donnee;
                                else
                                    item.data[6].donnee = item.data[8].donnee;
                                item.data[8].donnee = "E";
                            }
                           
                        // Redraws the rows changed above.
                        browseReapro.Refresh();
                    }
                };
            Traitment.BeginExecute(FindForm());
        }

        private void vButtonApplyNext_Click(object sender, EventArgs e)
        {
            DesignProgress.Traitment Traitment = new DesignProgress.Traitment();
            Traitment.Title = LoadPack.Translate("Enregistrement des codes de réapprovisionnement pour ce modèle");
            Traitment.TraitmentProc +=
                (Source, Stats) =>
                {
                    SaveCodesModele(Source);
                };
            Traitment.TraitmentComplete +=
                (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                {
                    // On a successful save, the search control is asked to move to its next model.
                    if (Error is null)
                        avListeRecherModeles1.OnSuivant();
                };
            Traitment.BeginExecute(FindForm());
        }

        /// <summary>
        /// Copier la ligne courant sur les autres
        /// </summary>
        private void vButtonCopyCode_Click(object sender, EventArgs e)
        {
            // Needs a valid selection to read the source row.
            if (browseReapro.SelectValide())
            {
                // The selected row's chosen text is copied as-is to every row, the selected one
                // included. Nothing is saved until a save button runs.
                string choix = browseReapro.SelectedItem.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString();
                foreach (Listes.BListViewItem item in browseReapro.Items)
                    item.data[browseColumnHeaderCodeChoisi.Index].donnee = choix;

                browseReapro.Refresh();
            }
        }

        /// <summary>
        /// Appliquer le code reappro a tous les modèles de déclinaisons
        /// </summary>
        private void vButtonApplySelectedToAll_Click(object sender, EventArgs e)
        {
            // Needs a selected row to take the code from.
            if (!browseReapro.SelectValide())
                return;

            // Model numbers of every model in the search list, not only the displayed one. Their
            // count is shown in the confirmation.
            List<string> nos_modeles = avListeRecherModeles1.ToArrayNo();

            Listes.BListViewItem selectedItem = browseReapro.SelectedItem;

            // Vérification du code en cours
            if (!CheckCodeReappro(selectedItem))
                return;

            RepGestionBase.Replication.Field champCodeReapro = null;

            // "E" with no saved code has nothing to apply. "P" with no proposed code falls
            // through to the last branch, which sends the letter itself as the code.
            if (selectedItem.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString().ToUpper() == "E" &&
                selectedItem.data[browseColumnHeaderLastCodeReapro.Index].donnee.ToString() == "")
                return;

            // "E" with a saved code reapplies the saved code, and "P" with a proposal applies the
            // proposal. E.g. chosen E with saved 1.3 applies 1.3; chosen 4.2 applies 4.2 as typed.
            if (selectedItem.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString().ToUpper() == "E" &&
                selectedItem.data[browseColumnHeaderLastCodeReapro.Index].donnee.ToString() != "")
                champCodeReapro = new RepGestionBase.Replication.Field("code_reappro", selectedItem.data[browseColumnHeaderLastCodeReapro.Index].donnee.ToString());
            else if (selectedItem.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString().ToUpper() == "P" &&
                selectedItem.data[browseColumnHeaderCodeAuto.Index].donnee.ToString() != "")
                    champCodeReapro = new RepGestionBase.Replication.Field("code_reappro", selectedItem.data[browseColumnHeaderCodeAuto.Index].donnee.ToString());
            else
                champCodeReapro = new RepGestionBase.Replication.Field("code_reappro", selectedItem.data[browseColumnHeaderCodeChoisi.Index].donnee.ToString());

            // Confirmation de l'utilisateur
            if (MessageBox.Show(
                    LoadPack.StringFormat("Vous allez appliquer le code réapprovisionnement sélectionné à {0} modèle(s), êtes vous sur de vouloir continuer ?", new object[] { nos_modeles.Count }),
                    LoadPack.Translate("Appliquer à tous les modèles"), MessageBoxButtons.OKCancel)
                    == DialogResult.OK)
            {
                // Filled inside the background procedure from the query below.
                List<string> nos_critmod = new List<string>();

                // Sauvegarde de tous les codes reapproo
                DesignProgress.Traitment traitment = new DesignProgress.Traitment(LoadPack.Translate("Sauvegarde des priorités de réapprovisionnement pour les modèles choisis"));
                traitment.TraitmentProc +=
                    (Source, Stats) =>
                    {
                        // Every distinct declination of the listed models. The WHERE on m keeps
                        // only rows whose model matched.
                        string pSQLNoCritMod = string.Format("SELECT DISTINCT c.no_critmod FROM critmod AS c LEFT JOIN modele AS m ON (c.no_modele = m.no_modele) WHERE m.no_modele IN ({0})",
                                                            StringSQL.GenerationIN(nos_modeles));

                        SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, pSQLNoCritMod);
                        reader.DatasTraitment +=
                            (Reader, SqlDataResult) =>
                            {
                                while (SqlDataResult.DataReader.Read())
                                    nos_critmod.Add(SqlDataResult.DataReader.GetString(0));
                            };
                        reader.Execute(Source);

                        RepGestionBase.Replication.Instructions instructions = new RepGestionBase.Replication.Instructions();
                        // One InstInsToUpdate per declination, all sharing the same code_reappro
                        // field. They go out in one SendToReplicateur call, and a reply other than
                        // Succeed is thrown.
                        foreach (string no_critmod in nos_critmod)
                            instructions.Add(new InstInsToUpdate("prioreappro", new Field[] { new Field("no_critmod", no_critmod), champCodeReapro }));

                        RepMessage reply = LienSGBDM.SGBDM.SendToReplicateur(Source, instructions);
                        if (reply.AnswerCode != RepAnswerStatus.Succeed)
                            throw new RepGestionBase.RepException(reply);
                    };
                traitment.TraitmentComplete +=
                    (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                    {
                        // Mettre a jour interface utilisateur
                        if (Error is null)
                            foreach (Listes.BListViewItem item in browseReapro.Items)
                            {
                                // Only rows currently shown are updated on screen. Each gets the
                                // applied code as saved code and "E" as choice.
                                item.data[6].donnee = champCodeReapro.Value;
                                item.data[8].donnee = "E";
                            }
                           
                    };
                traitment.BeginExecute(FindForm());
            }
        }

        private void vButtonCalcForAll_Click(object sender, EventArgs e)
        {
            // Model numbers of every model in the search list. Their count is shown in the
            // confirmation.
            List<string> nos_modeles = avListeRecherModeles1.ToArrayNo();

            if (MessageBox.Show(
                LoadPack.StringFormat("Vous allez calculer et appliquer le code réapprovisionnement de {0} modèle(s), êtes vous sur de vouloir continuer ?", new object[] { nos_modeles.Count }),
                LoadPack.Translate("Calculer pour tous les modèles"), MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                List<string> nos_critmod = new List<string>();
                Dictionary<string, string> codes_reappro = null;

                // Sauvegarde de tous les codes reapproo
                DesignProgress.Traitment traitment = new DesignProgress.Traitment(LoadPack.Translate("Sauvegarde des priorités de réapprovisionnement pour les modèles choisis"));
                traitment.TraitmentProc +=
                    (Source, Stats) =>
                    {
                        string pSQLNoCritMod = string.Format("SELECT DISTINCT c.no_critmod FROM critmod AS c LEFT JOIN modele AS m ON (c.no_modele = m.no_modele) WHERE m.no_modele IN ({0})",
                                                            StringSQL.GenerationIN(nos_modeles));

                        SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, pSQLNoCritMod);
                        reader.DatasTraitment +=
                            (Reader, SqlDataResult) =>
                            {
                                while (SqlDataResult.DataReader.Read())
                                    nos_critmod.Add(SqlDataResult.DataReader.GetString(0));
                            };
                        reader.Execute(Source);

                        // A separate calculator, so _CalcReappro and the store figures shown for
                        // the current model are left as they were.
                        CalculPrioReapro prioReapro = new CalculPrioReapro();
                        // The dates are read from the controls inside the background procedure
                        // here.
                        codes_reappro = prioReapro.Calcul(LienSGBDM.SGBDM.ListeConnexions, Source, nos_critmod, CurrentUser.Params, avDateVentes.Date, avDateMvt.Date);

                        RepGestionBase.Replication.Instructions instructions = new RepGestionBase.Replication.Instructions();
                        // Only declinations for which the calculation produced a code are sent.
                        // The others keep their current prioreappro row.
                        foreach (string no_critmod in nos_critmod)
                            if (codes_reappro.ContainsKey(no_critmod))
                                instructions.Add(new InstInsToUpdate("prioreappro", new Field[] { new Field("no_critmod", no_critmod), new Field("code_reappro", codes_reappro[no_critmod]) }));
                    
                        RepMessage reply = LienSGBDM.SGBDM.SendToReplicateur(Source, instructions);
                        if (reply.AnswerCode != RepAnswerStatus.Succeed)
                            throw new RepGestionBase.RepException(reply);

                    };
                traitment.TraitmentComplete +=
                    (DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled) =>
                    {
                        // Mettre a jour interface utilisateur
                        if (Error is null && codes_reappro != null)
                        {
                            string no_critmod;
                            foreach (Listes.BListViewItem item in browseReapro.Items)
                            {
                                // Rows shown on screen that received a code take it as saved code
                                // and switch to "E". The others keep their columns.
                                no_critmod = item.data[0].donnee.ToString();
                                if (codes_reappro.ContainsKey(no_critmod))
                                {
                                    item.data[6].donnee = codes_reappro[no_critmod];
                                    item.data[8].donnee = "E";
                                }
                            }
                        }
                           
                    };
                traitment.BeginExecute(FindForm());
            }
        }

        /// <summary>
        /// Modifier le code en cours, le champ se met en saisie
        /// </summary>
        private void vModif_Click(object sender, EventArgs e)
        {
            // Needs a selected row to edit.
            if (browseReapro.SelectValide())
            {
                browseReapro.AnnuleSaisie();

                // Any edit in progress has just been cancelled. The chosen cell restarts from the
                // saved code, then focus returns to the list, and EditPremiereCase opens editing
                // on the chosen column, the only one marked editable.
                this.browseReapro.SelectedItem.data[this.browseColumnHeaderCodeChoisi.Index].donnee = this.browseReapro.SelectedItem.data[this.browseColumnHeaderLastCodeReapro.Index].donnee;
                browseReapro.Focus();
                browseReapro.EditPremiereCase();
            }
        }
    }
}
