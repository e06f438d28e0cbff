/*
 * Shows a dialog where the user picks one cash-register utility from a list filtered by their
 * rights, then sets a date range, a set of stores and an optional register range, and runs that
 * utility. Control validates every input before anything runs. Most actions first pass through
 * OVentes.VerifieEtCloture, and its completion callback then dispatches on the selected action: it
 * prints a Z report or a sales edition, previews a journal or a day sheet, prints return labels,
 * or opens an analysis window. Background work runs through Traitment objects whose ContextData
 * carries the parameters by position, so the order in which values are packed must match the casts
 * in the proc that reads them. Per-user settings are read in ApresLectureXml and written in
 * AvantSauvegardXml and FormClosing, all under the form's NomDeSauveGarde key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using VegaControl;
using LienSGBDM.Impressions;
using LienSGBDM;
using AvForm;
using RepGestionBase;
using RepGestionSQL;
using EditionsSpec;
using EditionsSpec.Brouillard;
using EditionsSpec.FeuilleJournee;
using Filters;
using Port;
using ImpressionDirect;
using ImpressionDirect.Eltron;
using EditionsSpec.Etiquettes;
using VReport.Etiquette;
using VReport;
using DesignProgress;
using NetworkLayer.Comm;
using RepClient;
using RepCommon;
using LogApplicatif;
using LoadResources;
using TemplateObjet;
using IOLicence;
using Parametre;

namespace Ventes.Statistiques
{
    /// <summary>
    /// Each action keeps its extra options control in vPanel1, and OptionsPlus shows only the
    /// control that belongs to the selected action.
    /// </summary>
    public class Utilitaires : VForm
    {

        #region Options
        /// <summary>
        /// Holds the Z-report checkboxes and the journal options, serialized together as one XML
        /// value under the user parameter "En Options".
        /// </summary>
        public class Options : SerializableXml<Options>
        {
            /// <summary>
            /// RemiseBanque, RemiseEs and Bons mirror vBanque, vCheckEs and vBon; those checkbox
            /// states reach PrintZ as its seventh to ninth arguments.
            /// </summary>
            public bool RemiseBanque = false;
            public bool RemiseEs = false;
            public bool Bons = false;
            /// <summary>
            /// When no saved XML exists, GetParam returns a fresh Options, so the journal control
            /// gets All even though the designer sets it to Ventes.
            /// </summary>
            public RepGestionBase.Utilitaire.TacheCron.CronArgsBrouillard.BrouillardOptions Brouillard = RepGestionBase.Utilitaire.TacheCron.CronArgsBrouillard.BrouillardOptions.All;
        }
        #endregion


        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.Templates.VButtonTemplate vOk;
        /// <summary>
        /// Its GetListMags result is the store list passed to every action except Maj, which uses
        /// the stores checked in controlCorrection1.
        /// </summary>
        private LanveTo.AvMultiMag avMagasin;
        private AvDate avDateFin;
        private AvDate avDateDeb;
        /// <summary>
        /// Both register bounds are bound to the "caisse" field of table entvte through fileEntvte;
        /// their values are passed along even when vAllCaisse is checked.
        /// </summary>
        private LienSGBDM.UIs.SchemaNumericUpDown vCaisseDeb;
        private LienSGBDM.UIs.SchemaNumericUpDown vCaisseFin;
        private VLabel vLabel4;
        private VLabel vLabel3;
        private VLabel vLabel2;
        private VLabel vLabel1;
        private LienSGBDM.UIs.FileSchema fileEntvte;
        /// <summary>
        /// When checked, the register bounds are disabled and Control skips their range checks.
        /// </summary>
        private VCheckBox vAllCaisse;
        /// <summary>
        /// Its SelectedItem, cast to ListAction, drives OptionsPlus, Control, vOk_Click and the
        /// dispatch in verifdebitEnAttente_TraitmentComplete.
        /// </summary>
        private AvTextBox.AvListEnum avAction;
        private VLabel vLabel5;
        private VGroupBox vGroupBox1;
        private VTabControl vTabControl1;
        private VTabPage vTabPage1;
        private VSplitContainer vSplitContainer1;
        private VegaControl.Templates.VExplainations vExplainations1;
        private VPanel vPanel1;
        /// <summary>
        /// Holds the options for the Maj action; its values fill the ParameCaisse sent with the
        /// MAJVTE query.
        /// </summary>
        private ControlCorrection controlCorrection1;
        private CronDesigner.LocalControls.BrouillardCaisseParam brouillardCaisseParam1;
        private VCheckBox vBanque;
        /// <summary>
        /// Holds the label choice, sort order and sheet layout for the EtiquetteRetour action.
        /// </summary>
        private CronDesigner.EtiqSelecteur etiqSelecteur1;
        private BlockEditionModele blockEditionModele1;
        private VCheckBox vBon;
        private VCheckBox vCheckEs;

        /// <summary>
        /// Liste des n° de magasins 
        /// lorsque l'utilitaire est appelé depuis une fiche.
        /// </summary>
        List<string> _ListeMagasin = new List<string>();

        /// <summary>
        /// Replaced on each settings load and updated from the checkboxes just before each save.
        /// </summary>
        private Options _Param = new Options();

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because every following line uses controls that it
        /// creates.
        /// </summary>
        public Utilitaires()
        {
            InitializeComponent();

            // The enumeration is named by its assembly-qualified type name, so the list is filled
            // from the ListAction values.
            avAction.Enumeration = "Ventes.Statistiques.ListAction, Ventes";
            etiqSelecteur1.ToutesEtiquettes = true;


            // Brouillard and FeuilleJournee are added to the exclusion list only when the current
            // rights contain none of ModeIndependant, ModeON or ModeSSFICHIERS.
            List<object> filterNot = new List<object>();
            if (!SGBDM.Replicateur.CurrentRights.ContainsAtLeastOne(CSTRights.ModeIndependant, CSTRights.ModeON, CSTRights.ModeSSFICHIERS))
            {
                filterNot.Add(ListAction.Brouillard);
                filterNot.Add(ListAction.FeuilleJournee);
            }
            this.avAction.IFilter(filterNot.ToArray());

            // The range starts at 0 to 0 with all registers selected, so the bounds only matter
            // once the user unchecks vAllCaisse.
            this.vCaisseDeb.ValueInt = 0;
            this.vCaisseFin.ValueInt = 0;
            this.vAllCaisse.Checked = true;

            // Keeps each action for which the user holds every right returned by TagDroit.Return
            // for that action.
            List<object> on = new List<object>();
            foreach (ListAction action in Enum.GetValues(typeof(ListAction)))
                if (SGBDM.Replicateur.CurrentRights.ContainsAll(TagDroit.Return(action)))
                    on.Add(action);

            avAction.Filter(on.ToArray());

            // Saves the label sort order as soon as it changes, as integers each followed by ", ".
            // For example, sorts with values 3 and 1 give "3, 1, ". The trailing separator is
            // harmless because the loader skips blank pieces. Nothing is saved when Replicateur is
            // null, or for Administrateur, Supervisor and ChefDeRayon profiles.
            etiqSelecteur1.DataChanged += delegate(object snd, EventArgs e)
            {
                UtilisateurParam param = Parametre.CurrentUser.ConfortParams;
                if (SGBDM.Replicateur != null)
                {
                    ReplicateurLocal.Utilisateur user = SGBDM.Replicateur.CurrentUser;
                    if (user != null && user.ProfilToken != IOLicence.TokenKind.Administrateur
                    && user.ProfilToken != IOLicence.TokenKind.Supervisor
                    && user.ProfilToken != IOLicence.TokenKind.ChefDeRayon)
                    {
                        StringBuilder stringify = new StringBuilder();
                        foreach (EditionsSpec.Etiquettes.SortEtiquettesStock sortingToSave in etiqSelecteur1.SortEtiquettes)
                        {
                            stringify.Append(((int)sortingToSave));
                            stringify.Append(", ");
                        }
                        param.SetParam(base.NomDeSauveGarde, "etiqRetourSE", stringify.ToString());
                    } 
                }
            };
        }

        /// <summary>
        /// Closing still raises FormClosing, so the store list of controlCorrection1 is saved even
        /// on cancel.
        /// </summary>
        private void vAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vAllCaisse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.vAllCaisse.Checked == true)
            {
                this.vCaisseDeb.Enabled = false;
                this.vCaisseFin.Enabled = false;
            }
            else
            {
                this.vCaisseDeb.Enabled = true;
                this.vCaisseFin.Enabled = true;
            }
        }

        /// <summary>
        /// Control returns true when any input is invalid; the fields at fault are already
        /// highlighted by then.
        /// </summary>
        private void vOk_Click(object sender, EventArgs e)
        {
            if (Control() == true)
                return;

            // The shared criteria go into one ParameCaisse. Maj sends it as its ContextData, and
            // the verified actions hand it to VerifieEtCloture.
            RepCommon.ParameCaisse Parame = new RepCommon.ParameCaisse();

            Parame.DateDeb = this.avDateDeb.Date;
            Parame.DateFin = this.avDateFin.Date;
            Parame.ListMagasin = this.avMagasin.GetListMags();
            Parame.CaisseDeb = this.vCaisseDeb.ValueInt;
            Parame.CaisseFin = this.vCaisseFin.ValueInt;
            Parame.AllCaisse = this.vAllCaisse.Checked;

            switch ((ListAction)avAction.SelectedItem)
            {
                case ListAction.EditModele:
                case ListAction.Z:
                case ListAction.Brouillard:
                case ListAction.FeuilleJournee:
                case ListAction.CA:
                case ListAction.CAGeneral:
                case ListAction.CAHoraire:
                case ListAction.EtiquetteRetour:
                    // These actions continue in verifdebitEnAttente_TraitmentComplete. That
                    // callback reads avAction.SelectedItem again, so it uses the selection current
                    // at completion time.
                    OVentes.VerifieEtCloture(this, Parame, verifdebitEnAttente_TraitmentComplete);
                    break;

                // DebutTicket skips VerifieEtCloture and runs directly on the owner window;
                // close_TraitmentComplete closes the dialog when it succeeds.
                case ListAction.DebutTicket:
                    Traitment pc = new Traitment();
                    pc.TraitmentProc += new Traitment.TraitmentEventHandler(debutTicket_TraitmentProc);
                    pc.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(close_TraitmentComplete);
                    pc.BeginExecute(this.Owner);
                    break;
                
                case ListAction.Maj:
                    Traitment trait = new Traitment();
                    trait.TraitmentProc += new Traitment.TraitmentEventHandler(Maj_TraitmentProc);
                    trait.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(Maj_TraitmentComplete);

                    // The correction options are copied only when an automatic option is chosen;
                    // otherwise ParameCaisse keeps its own values for them.
                    if (controlCorrection1.OptionAuto != RepCommon.ParameCaisse.TOptionAuto.NonDefini)
                    {
                        Parame.OptionAuto = controlCorrection1.OptionAuto;

                        if (controlCorrection1.CheckRFS == true)
                            Parame.No_SousFamille = controlCorrection1.No_Sous_Famille;
                        else
                            Parame.No_SousFamille = "";

                        // Only the codes of stores checked in controlCorrection1 are sent,
                        // whatever is selected in avMagasin.
                        List<int> no_mag = new List<int>();
                        foreach (LanveTo.AvMagOrdre.DonneeMag ligne in controlCorrection1.ListMagasin)
                            if (ligne.Check)
                                no_mag.Add(ligne.Code_Magasin);


                        Parame.ListMagasinTra = no_mag;

                        Parame.Retour = controlCorrection1.CheckRetour;
                        Parame.Lot = controlCorrection1.CheckLot;
                    }
                    // The closing flag is always copied. When it is set, the warning defaults to
                    // No (Button2), and answering No returns before anything runs.
                    Parame.Cloture = controlCorrection1.CheckCloture;
                    if (Parame.Cloture == true)
                    {
                        if (MessageBox.Show(LoadPack.Translate("Votre ou vos journée(s) de ventes vont être cloturées.\nVoulez-vous continuer?"), LoadPack.Translate("Attention"),
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Warning,
                                                    MessageBoxDefaultButton.Button2) == DialogResult.No)

                            return;
                    }
                    // Maj_TraitmentProc casts ContextData back to ParameCaisse. The job runs with
                    // this form as owner, and the form stays open afterwards.
                    trait.ContextData = Parame;
                    trait.BeginExecute(this);
                    break;
            }
        }

        /// <summary>
        /// Does nothing when the verification failed. On success it builds the job for the selected
        /// action, mostly from fresh control values.
        /// </summary>
        private void verifdebitEnAttente_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                // The ParameCaisse is read from the first slot of ContextDatas; only the analysis
                // windows use it.
                RepCommon.ParameCaisse Parame = ((object[])Source.ContextDatas)[0] as RepCommon.ParameCaisse;

                switch ((ListAction)avAction.SelectedItem)
                {
                    case ListAction.EditModele:
                        Traitment tempEM = new Traitment();
                        // There are 13 slots, read by position in em_TraitmentProc: dates (0–1),
                        // stores (2), all-registers flag (3), register bounds (4–5), EditLibelle
                        // (6), hour filter and hours (7–9), and debit filter and bounds (10–12).
                        // Slots 8–9 must hold DateTime values and slots 11–12 long values, or the
                        // casts fail.
                        tempEM.ContextData = new object[] {  this.avDateDeb.Date,
                                                                        this.avDateFin.Date,
                                                                        this.avMagasin.GetListMags(),
                                                                        this.vAllCaisse.Checked,
                                                                        this.vCaisseDeb.ValueInt,
                                                                        this.vCaisseFin.ValueInt,
                                                                        blockEditionModele1.EditLibelle,
                                                                        blockEditionModele1.FiltreH,
                                                                        blockEditionModele1.HeureDeb,
                                                                        blockEditionModele1.HeureFin,
                                                                        blockEditionModele1.FiltreD,
                                                                        blockEditionModele1.DebitDeb,
                                                                        blockEditionModele1.DebitFin
                                                    };
                        tempEM.TraitmentProc += new Traitment.TraitmentEventHandler(em_TraitmentProc);
                        tempEM.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(close_TraitmentComplete);
                        tempEM.BeginExecute(this.Owner);
                        break;

                    case ListAction.Z:
                        Traitment tz = new Traitment();
                        // There are nine slots, read by position in tz_TraitmentProc; slots 6–8
                        // carry the bank, voucher and cash checkboxes in that order.
                        tz.ContextData = new object[] {   this.avDateDeb.Date,
                                                                    this.avDateFin.Date,
                                                                    this.avMagasin.GetListMags(),
                                                                    this.vAllCaisse.Checked,
                                                                    this.vCaisseDeb.ValueInt,
                                                                    this.vCaisseFin.ValueInt,
                                                                    this.vBanque.Checked,
                                                                    this.vBon.Checked,
                                                                    this.vCheckEs.Checked
                                                };
                        tz.TraitmentProc += new Traitment.TraitmentEventHandler(tz_TraitmentProc);
                        tz.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(close_TraitmentComplete);
                        tz.BeginExecute(this.Owner);
                        break;

                    case ListAction.Brouillard:
                        // The journal is built from the chosen options and an entvte filter over
                        // the same criteria, then previewed; the dialog stays open.
                        BrouillardCaisse brcaisse = new BrouillardCaisse(Parametre.CurrentUser.Params);
                        brcaisse.BrouillardOptions = brouillardCaisseParam1.Options;
                        brcaisse.Filters = FilterComponent.CreateForEntvte(SGBDM.ListeConnexions, Parametre.CurrentUser.Params, avDateDeb.Date, avDateFin.Date, vAllCaisse.Checked, vCaisseDeb.ValueInt, vCaisseFin.ValueInt, avMagasin.GetListMags());
                        VReporter.BuildAndPreview(this, brcaisse, LoadPack.CurrentCulture);
                        break;

                    case ListAction.FeuilleJournee:
                        FeuilleJournee fj = new FeuilleJournee(new LienSGBDM.ContexteFrontEnd(Source));
                        fj.Filter = FilterComponent.CreateForEntvte(SGBDM.ListeConnexions, Parametre.CurrentUser.Params, this.avDateDeb.Date, this.avDateFin.Date, this.vAllCaisse.Checked, this.vCaisseDeb.ValueInt, this.vCaisseFin.ValueInt, this.avMagasin.GetListMags());
                        VReporter.BuildAndPreview(this, fj, LoadPack.CurrentCulture);
                        break;

                    case ListAction.EtiquetteRetour:
                        // When the label selector rejects its state, nothing is printed.
                        if (etiqSelecteur1.Check() == false)
                        	break;
                        Traitment.TraitmentEventHandler handler = null;
                        Filters.FilterComponent filterEtiq = FilterComponent.CreateForEntvte(
                            SGBDM.ListeConnexions,
                            Parametre.CurrentUser.Params, avDateDeb.Date, avDateFin.Date,
                            vAllCaisse.Checked, vCaisseDeb.ValueInt, vCaisseFin.ValueInt,
                            avMagasin.GetListMags());
                        StringBuilder sqlQuery = new StringBuilder();
                        // Selects only return lines, meaning detail rows with an article and a
                        // negative quantity. It joins detail to line, header, criterion and model
                        // so that the label number m.no_etiquette is available.
                        sqlQuery.Append("FROM detvte AS d LEFT JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) LEFT JOIN entvte AS e ON (e.no_entvte = l.no_entvte) ");
                        sqlQuery.Append("LEFT JOIN critmod AS c ON (c.no_critmod = d.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) ");
                        sqlQuery.Append("WHERE d.no_article IS NOT NULL AND d.qt_vte < 0");
                        if (etiqSelecteur1.ToutesEtiquettes == false)
                        {
                            // Restricts to one label number; a null number becomes empty, and
                            // single quotes are doubled so the value stays a valid SQL literal.
                            sqlQuery.Append(" AND m.no_etiquette = '");
                            sqlQuery.Append((etiqSelecteur1.NoEtiquetteSpecial ?? "").Replace("'", "''"));
                            sqlQuery.Append("'");
                        }
                        // FilterQuery is given the query as built so far; the resulting SQLFilter
                        // is appended inside parentheses only when it is not empty.
                        filterEtiq.FilterQuery(sqlQuery.ToString());
                        if (filterEtiq.SQLFilter != "")
                        {
                            sqlQuery.Append(" AND (");
                            sqlQuery.Append(filterEtiq.SQLFilter);
                            sqlQuery.Append(")");
                        }
                        // The sort order is copied into a typed array once, before the jobs run,
                        // so both print paths use this snapshot.
                        List<SortEtiquettesStock> sortEtiqTmp = new List<SortEtiquettesStock>();
                        foreach (object itetiq in etiqSelecteur1.SortEtiquettes)
                            sortEtiqTmp.Add((SortEtiquettesStock)itetiq);
                        SortEtiquettesStock[] sortingEtq = sortEtiqTmp.ToArray();

                        if (ParamIDirect.OptionIDirect.EltronBon == true)
                        {
                            // Without a configured Eltron port, a message is shown and nothing
                            // runs.
                            if (ParamIDirect.OptionIDirect.PortEltron.TypeDePort == TypeDePort.None)
                            {
                                MessageBox.Show(this.FindForm(), LoadPack.Translate("Aucun port d'imprimante de paramétré"), LoadPack.Translate("Erreur de paramétrage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            else
                            {
                                Traitment etiqTra = new Traitment();
                                if(handler == null)
                                    handler = delegate(Traitment src, TemplateObjet.ProgressStats stats)
                                    {
                                        Dictionary<string, List<string>> artByEtq = new Dictionary<string, List<string>>();
                                        // The SELECT and GROUP BY are added inside the job, so
                                        // each row gives a label number, an article and the summed
                                        // quantity.
                                        sqlQuery.Insert(0, "SELECT m.no_etiquette, d.no_article, SUM(d.qt_vte) ");
                                        sqlQuery.Append(" GROUP BY m.no_etiquette, d.no_article");
                                        new SQLDirectReader(SGBDM.ListeConnexions, sqlQuery.ToString()).OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                                        {
                                            while(result.DataReader.Read())
                                            {
                                                // CancelCheck is called for each row so that a
                                                // cancelled job stops while it reads.
                                                reader.CancelCheck();
                                                string etq = result.DataReader.GetString(0);
                                                string art = result.DataReader.GetString(1);
                                                if (artByEtq.ContainsKey(etq) == false)
                                                    artByEtq.Add(etq, new List<string>());
                                                // Each article is repeated once per unit returned;
                                                // for example, a summed quantity of -3 adds the
                                                // article three times.
                                                for (int cpt = 0; cpt < Math.Abs(result.DataReader.GetInt32(2)); cpt++)
                                                    artByEtq[etq].Add(art);
                                            }
                                        }).Execute(src);
                                        OptionBons option;
                                        foreach (KeyValuePair<string, List<string>> kv in artByEtq)
                                        {
                                            // One voucher print per label number, with Qte 1 for
                                            // each list entry, so the repetitions above decide how
                                            // many labels are printed.
                                            option = new OptionBons();
                                            option.Ligne = kv.Value;
                                            option.SortingEtiquettesStock = sortingEtq;
                                            option.Mode = OptionBons.Modes.No_Etiquette;
                                            option.No_Etiquette = kv.Key;
                                            option.Intercalaire = false;
                                            option.Qte = 1;
                                            ParamIDirect.OptionIDirect.PortEltron.PrintEtiquetteBon(option, src);
                                        }
                                    };
                                // No completion handler is attached here, so the dialog stays open
                                // after printing.
                                etiqTra.OnDo(handler).BeginExecute(this);
                            }
                        }
                        else
                        {
                            // These dictionaries are keyed by label number. The worker delegate
                            // fills them, and the end delegate reads them.
                            Dictionary<string, ConfigurationPlanche> planches = new Dictionary<string, ConfigurationPlanche>();
                            Dictionary<string, string> formats = new Dictionary<string, string>();
                            Dictionary<string, List<string>> articles = new Dictionary<string, List<string>>();
                            Traitment etiqTra = new Traitment();
                            etiqTra.OnDo(delegate(Traitment src, TemplateObjet.ProgressStats stats)
                            {
                                // DISTINCT lists each article once per label, unlike the Eltron
                                // path, which repeats it by quantity.
                                sqlQuery.Insert(0, "SELECT DISTINCT m.no_etiquette, d.no_article ");
                                new SQLDirectReader(SGBDM.ListeConnexions, sqlQuery.ToString()).OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
                                {
                                    while (result.DataReader.Read())
                                    {
                                        reader.CancelCheck();
                                        String _numEtiquette = result.DataReader.GetString(0);
                                        if (planches.ContainsKey(_numEtiquette) == false)
                                            planches.Add(_numEtiquette, new ConfigurationPlanche());
                                        if (articles.ContainsKey(_numEtiquette) == false)
                                            articles.Add(_numEtiquette, new List<string>());
                                        articles[_numEtiquette].Add(result.DataReader.GetString(1));
                                    }
                                }).Execute(src);
                                Etiquettes ceEtq;
                                foreach (KeyValuePair<string, ConfigurationPlanche> kv in planches)
                                {
                                    // Loads the label format. Its Libelle names the preview, and
                                    // its Normal layout builds the sheet from that label's
                                    // articles and the filter XML.
                                    ceEtq = PlancheEtiquettes.LoadEtiquetteFormat(src, SGBDM.ListeConnexions, kv.Key, false);
                                    formats.Add(kv.Key, ceEtq.Libelle);
                                    kv.Value.ConstructPlancheRetourMarchandise(src, Parametre.CurrentUser.Params, SGBDM.ListeConnexions, ceEtq.Normal, articles[kv.Key], filterEtiq.XMLFilter, null, kv.Key);
                                }
                            })
                            .OnEnd(delegate(Traitment src, Exception error, ref bool exceptionHandled)
                            {
                                // This test reads the error parameter of this delegate, so the
                                // previews are only built when the label job itself succeeded.
                                if (error == null)
                                {
                                    foreach (KeyValuePair<string, ConfigurationPlanche> kv in planches)
                                    {
                                        // The selector's sort order, skipped rows and columns, and
                                        // sheet options are applied only after construction, just
                                        // before each sheet is created and previewed.
                                        kv.Value.SortingStock = sortingEtq;
                                        kv.Value.DecalageLine = etiqSelecteur1.NbLignesASauter;
                                        kv.Value.DecalageColumn = etiqSelecteur1.NbColonnesASauter;
                                        kv.Value.CalculOptions = etiqSelecteur1.PlancheOptions;
                                        PlancheEtiquettes plEtq = kv.Value.CreatePlanche(new LienSGBDM.ContexteFrontEnd(Source));

                                        plEtq.SetName(LoadPack.StringFormat("Etiquettes, format {0}, des articles en retours", formats[kv.Key]));
                                        VReporter.BuildAndPreview(this, plEtq, LoadPack.CurrentCulture);
                                    }
                                }
                            });
                            etiqTra.BeginExecute(this);
                        }
                        break;

                    /*********** ANALYSE *********/

                    case ListAction.CA:
                        // Each analysis window gets the verified ParameCaisse and is owned by this
                        // dialog, which stays open.
                        AnalyseRFS ana = new AnalyseRFS(Parame);
                        ana.ShowOwned(this);
                        break;

                    case ListAction.CAGeneral:
                        AnalyseGeneral ana2 = new AnalyseGeneral(Parame);
                        ana2.ShowOwned(this);
                        break;

                    case ListAction.CAHoraire:
                        AnalyseCaTrancheHoraire ana3 = new AnalyseCaTrancheHoraire(Parame);
                        ana3.ShowOwned(this);
                        break;
                }
            }
        }

        private void loadEtiquetteEnRetour_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {

        }

        /// <summary>
        /// On success, the replicator answer goes to ListeLog.ControlErreur for display; the dialog
        /// is not closed in either case.
        /// </summary>
        private void Maj_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                RepMessage reponse = Source.ContextReturnData as RepMessage;

                ListeLog NewLog = new ListeLog();
                NewLog.ControlErreur(reponse, this, false);
                return;
            }
        }

        /// <summary>
        /// Sends the parameters as XML in a MAJVTE query through the replicator. A non-OK answer
        /// becomes a RepException, so the completion handler receives it as Error.
        /// </summary>
        private void Maj_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            RepCommon.ParameCaisse param = Source.ContextData as RepCommon.ParameCaisse;

            VNWPacket query = VNWPacket.BuildQuery("MAJVTE", param.ToXml());
            RepMessage reponse = LienSGBDM.SGBDM.Replicateur.Send(Source, query);

            if (reponse.AnswerCode != Code_Answer.OK)
                throw new RepGestionBase.RepException(reponse);

            Source.ContextReturnData = reponse;
        }

        private void debutTicket_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            ParamIDirect.OptionIDirect.PortTiroir.DebutTicket(Source);
        }

        /// <summary>
        /// The dialog is killed only when the job succeeded; after a failure it stays open so the
        /// user can retry.
        /// </summary>
        private void close_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
                this.Kill();
        }

        /// <summary>
        /// Pas de threading nécessaire car affichage du dialogue sur le thread principal obligatoire
        /// </summary>
        private bool Control()
        {
            // reponse means "valid". The method returns its negation, so true means "stop". Every
            // check runs even after one fails, so all faulty fields are flagged at once.
            bool reponse = true;

            // With explicit registers, each bound must lie in 0 to 9999 and the end must not be
            // below the start; for example, start 5 and end 3 flags both fields.
            if (this.vAllCaisse.Checked == false)
            {
                if (this.vCaisseDeb.ValueInt < 0 || this.vCaisseDeb.ValueInt > 9999)
                {
                    new VCtrlHotSpot(this.vCaisseDeb, 0x09000001);
                    reponse = false;
                }

                if (this.vCaisseFin.ValueInt < 0 || this.vCaisseFin.ValueInt > 9999)
                {
                    new VCtrlHotSpot(this.vCaisseFin, 0x09000001);
                    reponse = false;

                }

                if (this.vCaisseFin.ValueInt < this.vCaisseDeb.ValueInt)
                {
                    new VCtrlHotSpot(this.vCaisseDeb, 0x09000001);
                    new VCtrlHotSpot(this.vCaisseFin, 0x09000001);
                    reponse = false;
                }
            }

            // Dates on or before 1 January 1800 count as unset. The string reads the same whether
            // the culture orders day or month first.
            if (this.avDateDeb.Date <= Convert.ToDateTime("01/01/1800"))
            {
                new VCtrlHotSpot(this.avDateDeb, 0x09000001);
                reponse = false;
            }

            if (this.avDateFin.Date <= Convert.ToDateTime("01/01/1800"))
            {
                new VCtrlHotSpot(this.avDateFin, 0x09000001);
                reponse = false;
            }

            if (this.avDateFin.Date < this.avDateDeb.Date)
            {
                new VCtrlHotSpot(this.avDateDeb, 0x09000001);
                new VCtrlHotSpot(this.avDateFin, 0x09000001);
                reponse = false;
            }

            // The store check runs with argument false for Maj and EtiquetteRetour and with true
            // otherwise; a true result counts as an error.
            switch ((ListAction)avAction.SelectedItem)
            {
                case ListAction.Maj:
                    if (avMagasin.ControlSaisie(false) == true)
                    {
                        reponse = false;
                    }
                    break;

                case ListAction.EtiquetteRetour:
                    if (avMagasin.ControlSaisie(false) == true)
                    {
                        reponse = false;
                    }
                    // With Eltron printing, "all labels" is rejected, so the Eltron path always
                    // filters on one label number.
                    if (etiqSelecteur1.ToutesEtiquettes == true)
                    {
                        if (ParamIDirect.OptionIDirect.EltronBon == true)
                        {
                            new VCtrlHotSpot(this.etiqSelecteur1, 0x09000051);
                            reponse = false;
                        }
                    }
                    break;

                default:
                    if (avMagasin.ControlSaisie(true) == true)
                    {
                        reponse = false;
                    }

                    break;
            }

            // Checks specific to one action; for Maj, a true result from CheckValidate means
            // invalid options.
            switch ((ListAction)avAction.SelectedItem)
            {
                case ListAction.EditModele:
                    blockEditionModele1.Check();
                    break;

                case ListAction.Maj:
                    // Controle Param
                    if (controlCorrection1.CheckValidate() == true)
                        reponse = false;
                    break;
            }

            return !reponse;
        }

        /// <summary>
        /// Unpacks the nine slots built in verifdebitEnAttente_TraitmentComplete, in that order,
        /// and prints the Z report on the ticket port.
        /// </summary>
        private void tz_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            object[] contextData = (object[])Source.ContextData;
            ParamIDirect.OptionIDirect.PortTicket.PrintZ((DateTime)contextData[0], (DateTime)contextData[1], (List<string>)contextData[2], 
                                                            (bool)contextData[3], (int)contextData[4], (int)contextData[5],
                                                            (bool)contextData[6], (bool)contextData[7], (bool)contextData[8],
                                                            Source);
        }

        /// <summary>
        /// Unpacks the thirteen slots built for EditModele; the casts must match the packing order
        /// exactly.
        /// </summary>
        private void em_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            object[] contextData = (object[])Source.ContextData;
            ParamIDirect.OptionIDirect.PortTicket.EditionDesVente((DateTime)contextData[0], (DateTime)contextData[1], (List<string>)contextData[2],
                                                            (bool)contextData[3], (int)contextData[4], (int)contextData[5],
                                                            (bool)contextData[6], (bool)contextData[7], (DateTime)contextData[8],
                                                            (DateTime)contextData[9], (bool)contextData[10], (long)contextData[11],
                                                            (long)contextData[12],
                                                            Source);

        }

        /// <summary>
        /// Presets the dialog for one store, one day and one register, used as both bounds. It
        /// unchecks all-registers, and the store takes effect at the next BrowseGenerated.
        /// </summary>
        public void DataContextChange(DateTime date, string no_magasin, int caisse)
        {
            this.vCaisseDeb.ValueInt = caisse;
            this.vCaisseFin.ValueInt = caisse;
            _ListeMagasin.Clear();
            _ListeMagasin.Add(no_magasin);
            this.avDateDeb.Date = date;
            this.avDateFin.Date = date;
            this.vAllCaisse.Checked = false;
        }

        /// <summary>
        /// With no preset store, all stores are selected; otherwise only the preset list is loaded.
        /// </summary>
        private void avMagasin_BrowseGenerated(object sender, EventArgs e)
        {
            if (_ListeMagasin.Count == 0)
            {
                avMagasin.SelectTousMagasin();
                return;
            }
            this.avMagasin.LoadListMags(_ListeMagasin);
        }

        private void avAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            OptionsPlus();
        }

        /// <summary>
        /// Hides every child of vPanel1, then shows only the controls for the selected action; the
        /// CA analyses show none. ResumeLayout sits in finally, so layout resumes even if the cast
        /// of SelectedItem throws.
        /// </summary>
        private void OptionsPlus()
        {
            try
            {
                this.SuspendLayout();
                foreach (Control ctrl in this.vPanel1.Controls)
                    ctrl.Visible = false;

                switch ((ListAction)avAction.SelectedItem)
                {
                    case ListAction.Z:
                        vBanque.Visible = true;
                        vBon.Visible = true;
                        vCheckEs.Visible = true;
                        break;

                    case ListAction.Brouillard:
                        this.brouillardCaisseParam1.Visible = true;
                        break;

                    case ListAction.Maj:
                        this.controlCorrection1.Visible = true;
                        // Maj also needs its docking set for the current panel height.
                        _ControleParam();
                        break;

                    case ListAction.EditModele:
                        this.blockEditionModele1.Visible = true;
                        break;

                    case ListAction.EtiquetteRetour:
                        this.etiqSelecteur1.Visible = true;
                        break;
                    case ListAction.CA:
                        break;

                    case ListAction.CAGeneral:
                        break;

                    case ListAction.CAHoraire:
                        break;
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Restores saved settings. The checkbox and journal options are restored for every user;
        /// the other keys only for profiles other than Administrateur, Supervisor and ChefDeRayon.
        /// </summary>
        private void Utilitaires_ApresLectureXml(object sender, EventArgs e)
        {
            // A missing key yields the XML of a fresh Options; a null parse result is also
            // replaced by defaults.
            this._Param = Options.LoadFromXML(Parametre.CurrentUser.ConfortParams.GetParam(base.NomDeSauveGarde, "En Options", new Options().ToXml()));
            if (this._Param == null)
                this._Param = new Options();
            this.vBanque.Checked = _Param.RemiseBanque;
            this.vCheckEs.Checked = _Param.RemiseEs;
            this.vBon.Checked = _Param.Bons;
            this.brouillardCaisseParam1.Options = _Param.Brouillard;
            UtilisateurParam param = Parametre.CurrentUser.ConfortParams;
            ReplicateurLocal.Utilisateur user = SGBDM.Replicateur.CurrentUser;
            if (user != null && user.ProfilToken != IOLicence.TokenKind.Administrateur
            && user.ProfilToken != IOLicence.TokenKind.Supervisor
            && user.ProfilToken != IOLicence.TokenKind.ChefDeRayon)
            {
                controlCorrection1.OptionAuto = param.GetParam(base.NomDeSauveGarde, "ParameCaisse.TOptionAuto", RepCommon.ParameCaisse.TOptionAuto.Depot);
                controlCorrection1.No_Sous_Famille = param.GetParam(base.NomDeSauveGarde, "No_Sous_Famille", "");
                controlCorrection1.CheckRFS = param.GetParam(base.NomDeSauveGarde, "CheckRFS", false);
                controlCorrection1.CheckRetour = param.GetParam(base.NomDeSauveGarde, "CheckRetour", false);
                controlCorrection1.CheckLot = param.GetParam(base.NomDeSauveGarde, "CheckLot", false);
                controlCorrection1.CheckCloture = param.GetParam(base.NomDeSauveGarde, "CheckCloture", false);

                string ligne = param.GetParam(base.NomDeSauveGarde, "ListMagasin", "");
                this.blockEditionModele1.EditLibelle = param.GetParam(base.NomDeSauveGarde, "EditLiBelle", false);

                // A store list that fails to parse is ignored, and controlCorrection1 keeps its
                // current list.
                try
                {
                    if (ligne != "")
                        controlCorrection1.ListMagasin = Utilitaires.SauveList.LoadFromXML(ligne).List;
                }
                catch
                { }

                // The sheet options are stored as an int and cast back to the enum.
                etiqSelecteur1.PlancheOptions = (PlancheEtiquettesOptions)param.GetParam(base.NomDeSauveGarde, "etiqRetourPlancheOptions", 0);
                List<SortEtiquettesStock> sortEtiqTmp = new List<SortEtiquettesStock>();
                // Splitting "3, 1, " on ',' gives "3", " 1" and " ". Blank pieces are skipped
                // after trimming, so the sort becomes 3 then 1.
                string[] sortEtiqStock = (param.GetParam(base.NomDeSauveGarde, "etiqRetourSE", "")).Split(',');
                for (int i = 0; i < sortEtiqStock.Length; i++)
                {
                    string etiqSort = sortEtiqStock[i];
                    if (etiqSort.Trim() != "")
                        sortEtiqTmp.Add((SortEtiquettesStock)Convert.ToInt32(etiqSort.Trim()));
                }
                etiqSelecteur1.SortEtiquettes = sortEtiqTmp.ToArray();

                // Defaults to all labels; the special label number is read only when that flag is
                // false.
                etiqSelecteur1.ToutesEtiquettes = param.GetParam(base.NomDeSauveGarde, "etiqRetourTEtq", true);
                if (etiqSelecteur1.ToutesEtiquettes == false)
                    etiqSelecteur1.NoEtiquetteSpecial = param.GetParam(base.NomDeSauveGarde, "etiqRetourEtqSpecial", "");
            }
        }

        /// <summary>
        /// The label sort order is not written here because the DataChanged handler saves it on
        /// each change. The store list is written in FormClosing.
        /// </summary>
        private void Utilitaires_AvantSauvegardXml(object sender, EventArgs e)
        {
            this._Param.RemiseBanque = vBanque.Checked;
            this._Param.RemiseEs = vCheckEs.Checked;
            this._Param.Bons = vBon.Checked;
            this._Param.Brouillard = this.brouillardCaisseParam1.Options;            
            Parametre.CurrentUser.ConfortParams.SetParam(base.NomDeSauveGarde, "En Options", _Param.ToXml());
            UtilisateurParam param = Parametre.CurrentUser.ConfortParams;
            ReplicateurLocal.Utilisateur user = SGBDM.Replicateur.CurrentUser;
            if (user != null && user.ProfilToken != IOLicence.TokenKind.Administrateur
            && user.ProfilToken != IOLicence.TokenKind.Supervisor
            && user.ProfilToken != IOLicence.TokenKind.ChefDeRayon)
            {
                param.SetParam(base.NomDeSauveGarde, "ParameCaisse.TOptionAuto", controlCorrection1.OptionAuto);
                param.SetParam(base.NomDeSauveGarde, "No_Sous_Famille", controlCorrection1.No_Sous_Famille);
                param.SetParam(base.NomDeSauveGarde, "CheckRFS", controlCorrection1.CheckRFS);
                param.SetParam(base.NomDeSauveGarde, "CheckRetour", controlCorrection1.CheckRetour);
                param.SetParam(base.NomDeSauveGarde, "CheckLot", controlCorrection1.CheckLot);
                param.SetParam(base.NomDeSauveGarde, "CheckCloture", controlCorrection1.CheckCloture);
                param.SetParam(base.NomDeSauveGarde, "EditLiBelle", this.blockEditionModele1.EditLibelle);
                param.SetParam(base.NomDeSauveGarde, "etiqRetourPlancheOptions", (int)etiqSelecteur1.PlancheOptions);
                param.SetParam(base.NomDeSauveGarde, "etiqRetourTEtq", etiqSelecteur1.ToutesEtiquettes);
                param.SetParam(base.NomDeSauveGarde, "etiqRetourEtqSpecial", etiqSelecteur1.NoEtiquetteSpecial);
            }
        }

        private void Utilitaires_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.controlCorrection1.CloseCheck();
        }

        /// <summary>
        /// A resize can change which docking controlCorrection1 needs.
        /// </summary>
        private void vPanel1_Resize(object sender, EventArgs e)
        {
            _ControleParam();
        }

        /// <summary>
        /// Only acts for Maj. When the panel is shorter than the control's minimum height (220 in
        /// the designer), it docks Top so the auto-scrolling panel can scroll. Otherwise it fills
        /// the panel. For example, a height of 137 gives Top.
        /// </summary>
        private void _ControleParam()
        {
            ListAction ListFonction = (ListAction)avAction.SelectedItem;

            if (ListFonction != ListAction.Maj)
                return;

            if (this.vPanel1.Height < this.controlCorrection1.MinimumSize.Height)
            {
                if (this.controlCorrection1.Dock != DockStyle.Top)
                {
                    this.controlCorrection1.Dock = DockStyle.Top;
                }
            }
            else
            {
                if (this.controlCorrection1.Dock != DockStyle.Fill)
                {
                    this.controlCorrection1.Dock = DockStyle.Fill;
                }
            }

        }

        /// <summary>
        /// Cash remittance can be chosen only together with bank remittance; the designer starts
        /// vCheckEs disabled.
        /// </summary>
        private void vBanque_CheckedChanged(object sender, EventArgs e)
        {
            vCheckEs.Enabled = vBanque.Checked;
        }

        /// <summary>
        /// Saves the count and the XML of controlCorrection1's store list for any logged-in user,
        /// whatever the profile, unlike the keys saved in AvantSauvegardXml.
        /// </summary>
        private void Utilitaires_FormClosing(object sender, FormClosingEventArgs e)
        {
            UtilisateurParam param = Parametre.CurrentUser.ConfortParams;
            ReplicateurLocal.Utilisateur user = SGBDM.Replicateur.CurrentUser;
            if (user != null)
            {
                param.SetParam(base.NomDeSauveGarde, "Taille", controlCorrection1.ListMagasin.Count);
                Utilitaires.SauveList s = new SauveList();
                s.List = controlCorrection1.ListMagasin;
                param.SetParam(base.NomDeSauveGarde, "ListMagasin", s.ToXml());	
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region codeDesigner
        /// <summary>
        /// Builds the layout. vOk is the accept button and the double-click target of the action
        /// list. avDateFin takes avDateDeb as its minimum date. The option controls in vPanel1 are
        /// all docked Top.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ventes.Statistiques.Utilitaires));
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vAllCaisse = new VegaControl.VCheckBox();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.vCaisseDeb = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.fileEntvte = new LienSGBDM.UIs.FileSchema(this.components);
            this.vCaisseFin = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.avMagasin = new LanveTo.AvMultiMag();
            this.avDateFin = new AvForm.AvDate();
            this.avDateDeb = new AvForm.AvDate();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vLabel5 = new VegaControl.VLabel();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vSplitContainer1 = new VegaControl.VSplitContainer();
            this.avAction = new AvTextBox.AvListEnum();
            this.vPanel1 = new VegaControl.VPanel();
            this.vBon = new VegaControl.VCheckBox();
            this.vCheckEs = new VegaControl.VCheckBox();
            this.vBanque = new VegaControl.VCheckBox();
            this.controlCorrection1 = new ControlCorrection();
            this.brouillardCaisseParam1 = new CronDesigner.LocalControls.BrouillardCaisseParam();
            this.etiqSelecteur1 = new CronDesigner.EtiqSelecteur();
            this.blockEditionModele1 = new BlockEditionModele();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vGroupBox1.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
            this.vSplitContainer1.Panel1.SuspendLayout();
            this.vSplitContainer1.Panel2.SuspendLayout();
            this.vSplitContainer1.SuspendLayout();
            this.vPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vAnnuler
            // 
            this.vAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.btn_Annuler;
            this.vAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vAnnuler.IconSize = VegaControl.Templates.TailleIcone.Taille_32x32;
            this.vAnnuler.Image = null;
            this.vAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAnnuler.ImageFromIconPack = "Annuler";
            this.vAnnuler.Location = new System.Drawing.Point(517, 571);
            this.vAnnuler.MultiLineLabel = true;
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.Size = new System.Drawing.Size(75, 23);
            this.vAnnuler.TabIndex = 3;
            this.vAnnuler.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vOk
            // 
            this.vOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.btn_Ok;
            this.vOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.vOk.IconSize = VegaControl.Templates.TailleIcone.Taille_32x32;
            this.vOk.Image = null;
            this.vOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vOk.ImageFromIconPack = "Ok";
            this.vOk.Location = new System.Drawing.Point(436, 571);
            this.vOk.MultiLineLabel = true;
            this.vOk.Name = "vOk";
            this.vOk.Size = new System.Drawing.Size(75, 23);
            this.vOk.TabIndex = 2;
            this.vOk.Text = "&Valider";
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
            // 
            // vAllCaisse
            // 
            this.vAllCaisse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vAllCaisse.BackColor = System.Drawing.SystemColors.Control;
            this.vAllCaisse.ImageFromIconPack = null;
            this.vAllCaisse.Location = new System.Drawing.Point(6, 174);
            this.vAllCaisse.Name = "vAllCaisse";
            this.vAllCaisse.Size = new System.Drawing.Size(206, 17);
            this.vAllCaisse.TabIndex = 5;
            this.vAllCaisse.Text = "&Sélectionner toutes les caisses";
            this.vToolTip.SetToolTip(this.vAllCaisse, "");
            this.vAllCaisse.UseVisualStyleBackColor = true;
            this.vAllCaisse.CheckedChanged += new System.EventHandler(this.vAllCaisse_CheckedChanged);
            // 
            // vLabel4
            // 
            this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(239, 171);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(100, 20);
            this.vLabel4.TabIndex = 6;
            this.vLabel4.Text = "Caisse de début";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vLabel3
            // 
            this.vLabel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(411, 171);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(81, 20);
            this.vLabel3.TabIndex = 8;
            this.vLabel3.Text = "Caisse de fin";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(3, 16);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(84, 20);
            this.vLabel2.TabIndex = 0;
            this.vLabel2.Text = "&Date de début";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(218, 16);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(64, 20);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Date de fin";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // vCaisseDeb
            // 
            this.vCaisseDeb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCaisseDeb.BackColor = System.Drawing.SystemColors.Window;
            this.vCaisseDeb.Champs = "caisse";
            this.vCaisseDeb.FileSchema = this.fileEntvte;
            this.vCaisseDeb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCaisseDeb.Location = new System.Drawing.Point(345, 171);
            this.vCaisseDeb.Name = "vCaisseDeb";
            this.vCaisseDeb.Size = new System.Drawing.Size(60, 20);
            this.vCaisseDeb.TabIndex = 7;
            this.vToolTip.SetToolTip(this.vCaisseDeb, "");
            // 
            // fileEntvte
            // 
            this.fileEntvte.Table = "entvte";
            // 
            // vCaisseFin
            // 
            this.vCaisseFin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCaisseFin.BackColor = System.Drawing.SystemColors.Window;
            this.vCaisseFin.Champs = "caisse";
            this.vCaisseFin.FileSchema = this.fileEntvte;
            this.vCaisseFin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCaisseFin.Location = new System.Drawing.Point(498, 171);
            this.vCaisseFin.Name = "vCaisseFin";
            this.vCaisseFin.Size = new System.Drawing.Size(63, 20);
            this.vCaisseFin.TabIndex = 9;
            this.vToolTip.SetToolTip(this.vCaisseFin, "");
            // 
            // avMagasin
            // 
            this.avMagasin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasin.Location = new System.Drawing.Point(6, 43);
            this.avMagasin.Name = "avMagasin";
            this.avMagasin.Size = new System.Drawing.Size(555, 122);
            this.avMagasin.TabIndex = 4;
            this.vToolTip.SetToolTip(this.avMagasin, "");
            this.avMagasin.BrowseGenerated += new System.EventHandler(this.avMagasin_BrowseGenerated);
            // 
            // avDateFin
            // 
            this.avDateFin.BackColor = System.Drawing.SystemColors.Control;
            this.avDateFin.DateMin = this.avDateDeb;
            this.avDateFin.Location = new System.Drawing.Point(288, 16);
            this.avDateFin.Name = "avDateFin";
            this.avDateFin.Size = new System.Drawing.Size(101, 21);
            this.avDateFin.TabIndex = 3;
            this.vToolTip.SetToolTip(this.avDateFin, "");
            // 
            // avDateDeb
            // 
            this.avDateDeb.BackColor = System.Drawing.SystemColors.Control;
            this.avDateDeb.DateMin = null;
            this.avDateDeb.Location = new System.Drawing.Point(93, 16);
            this.avDateDeb.Name = "avDateDeb";
            this.avDateDeb.Size = new System.Drawing.Size(101, 21);
            this.avDateDeb.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avDateDeb, "");
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vAllCaisse);
            this.vGroupBox1.Controls.Add(this.vLabel4);
            this.vGroupBox1.Controls.Add(this.vLabel3);
            this.vGroupBox1.Controls.Add(this.vLabel2);
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.vCaisseDeb);
            this.vGroupBox1.Controls.Add(this.vCaisseFin);
            this.vGroupBox1.Controls.Add(this.avMagasin);
            this.vGroupBox1.Controls.Add(this.avDateFin);
            this.vGroupBox1.Controls.Add(this.avDateDeb);
            this.vGroupBox1.Location = new System.Drawing.Point(0, 143);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(567, 197);
            this.vGroupBox1.TabIndex = 2;
            this.vGroupBox1.TabStop = false;
            this.vGroupBox1.Text = "Critères de recherche";
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vLabel5
            // 
            this.vLabel5.AutoSize = true;
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(5, 7);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(140, 13);
            this.vLabel5.TabIndex = 0;
            this.vLabel5.Text = "Choisissez ici votre &utilitaire :";
            this.vToolTip.SetToolTip(this.vLabel5, "");
            // 
            // vTabControl1
            // 
            this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vTabControl1.Controls.Add(this.vTabPage1);
            this.vTabControl1.Location = new System.Drawing.Point(12, 12);
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size(581, 552);
            this.vTabControl1.TabIndex = 0;
            this.vTabControl1.TabStop = false;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vSplitContainer1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.vTabPage1.Size = new System.Drawing.Size(573, 526);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Utilitaire et plage de données";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            this.vTabPage1.UseVisualStyleBackColor = true;
            // 
            // vSplitContainer1
            // 
            this.vSplitContainer1.Action = false;
            this.vSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vSplitContainer1.Location = new System.Drawing.Point(3, 3);
            this.vSplitContainer1.Name = "vSplitContainer1";
            this.vSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainer1.Panel1
            // 
            this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel1.Controls.Add(this.vGroupBox1);
            this.vSplitContainer1.Panel1.Controls.Add(this.avAction);
            this.vSplitContainer1.Panel1.Controls.Add(this.vLabel5);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
            this.vSplitContainer1.Panel1MinSize = 250;
            // 
            // vSplitContainer1.Panel2
            // 
            this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.vSplitContainer1.Panel2.Controls.Add(this.vPanel1);
            this.vSplitContainer1.Panel2.Controls.Add(this.vExplainations1);
            this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
            this.vSplitContainer1.SavOrientation = false;
            this.vSplitContainer1.Size = new System.Drawing.Size(567, 520);
            this.vSplitContainer1.SplitterDistance = 343;
            this.vSplitContainer1.TabIndex = 0;
            this.vSplitContainer1.TabStop = false;
            this.vToolTip.SetToolTip(this.vSplitContainer1, "");
            // 
            // avAction
            // 
            this.avAction.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avAction.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avAction.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.avAction.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.avAction.ColorGrille = System.Drawing.Color.LightGray;
            this.avAction.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.avAction.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.avAction.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.avAction.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.avAction.ColumnMove = false;
            this.avAction.DoubleClic = this.vOk;
            this.avAction.Enumeration = "";
            this.avAction.FenetrePop = false;
            this.avAction.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avAction.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avAction.GrillVertical = false;
            this.avAction.HeaderCliquable = false;
            this.avAction.HeaderVisible = false;
            this.avAction.Location = new System.Drawing.Point(151, 7);
            this.avAction.Metro = false;
            this.avAction.Name = "avAction";
            this.avAction.SelectedItem = null;
            this.avAction.Size = new System.Drawing.Size(410, 130);
            this.avAction.TabIndex = 1;
            this.avAction.TailleHeader = 20;
            this.avAction.Tailleligne = 18;
            this.avAction.TailleSupHeader = 20;
            this.vToolTip.SetToolTip(this.avAction, "");
            this.avAction.TreeColumn = null;
            this.avAction.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged(this.avAction_SelectedIndexChanged);
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.AutoScroll = true;
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.vBon);
            this.vPanel1.Controls.Add(this.vCheckEs);
            this.vPanel1.Controls.Add(this.vBanque);
            this.vPanel1.Controls.Add(this.controlCorrection1);
            this.vPanel1.Controls.Add(this.brouillardCaisseParam1);
            this.vPanel1.Controls.Add(this.etiqSelecteur1);
            this.vPanel1.Controls.Add(this.blockEditionModele1);
            this.vPanel1.Location = new System.Drawing.Point(0, 39);
            this.vPanel1.Margin = new System.Windows.Forms.Padding(10);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Size = new System.Drawing.Size(567, 137);
            this.vPanel1.TabIndex = 6;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            this.vPanel1.Resize += new System.EventHandler(this.vPanel1_Resize);
            // 
            // vBon
            // 
            this.vBon.BackColor = System.Drawing.SystemColors.Control;
            this.vBon.Dock = System.Windows.Forms.DockStyle.Top;
            this.vBon.ImageFromIconPack = null;
            this.vBon.Location = new System.Drawing.Point(0, 1124);
            this.vBon.Name = "vBon";
            this.vBon.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.vBon.Size = new System.Drawing.Size(550, 24);
            this.vBon.TabIndex = 4;
            this.vBon.Text = "Avoir, Acompte et Arrhes émis";
            this.vToolTip.SetToolTip(this.vBon, "Editer la remise en banque chèques et cartes");
            this.vBon.UseVisualStyleBackColor = true;
            // 
            // vCheckEs
            // 
            this.vCheckEs.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckEs.Dock = System.Windows.Forms.DockStyle.Top;
            this.vCheckEs.Enabled = false;
            this.vCheckEs.ImageFromIconPack = null;
            this.vCheckEs.Location = new System.Drawing.Point(0, 1100);
            this.vCheckEs.Name = "vCheckEs";
            this.vCheckEs.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.vCheckEs.Size = new System.Drawing.Size(550, 24);
            this.vCheckEs.TabIndex = 5;
            this.vCheckEs.Text = "Remise des espèces";
            this.vToolTip.SetToolTip(this.vCheckEs, "Editer la remise en banque espèces");
            this.vCheckEs.UseVisualStyleBackColor = true;
            // 
            // vBanque
            // 
            this.vBanque.BackColor = System.Drawing.SystemColors.Control;
            this.vBanque.Dock = System.Windows.Forms.DockStyle.Top;
            this.vBanque.ImageFromIconPack = null;
            this.vBanque.Location = new System.Drawing.Point(0, 1076);
            this.vBanque.Name = "vBanque";
            this.vBanque.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.vBanque.Size = new System.Drawing.Size(550, 24);
            this.vBanque.TabIndex = 0;
            this.vBanque.Text = "Remise en banque";
            this.vToolTip.SetToolTip(this.vBanque, "Editer la remise en banque chèques et cartes");
            this.vBanque.UseVisualStyleBackColor = true;
            this.vBanque.CheckedChanged += new System.EventHandler(this.vBanque_CheckedChanged);
            // 
            // controlCorrection1
            // 
            this.controlCorrection1.BackColor = System.Drawing.SystemColors.Control;
            this.controlCorrection1.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlCorrection1.Location = new System.Drawing.Point(0, 676);
            this.controlCorrection1.MinimumSize = new System.Drawing.Size(0, 220);
            this.controlCorrection1.Name = "controlCorrection1";
            this.controlCorrection1.Size = new System.Drawing.Size(550, 400);
            this.controlCorrection1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.controlCorrection1, "");
            // 
            // brouillardCaisseParam1
            // 
            this.brouillardCaisseParam1.BackColor = System.Drawing.SystemColors.Control;
            this.brouillardCaisseParam1.Dock = System.Windows.Forms.DockStyle.Top;
            this.brouillardCaisseParam1.Location = new System.Drawing.Point(0, 491);
            this.brouillardCaisseParam1.MinimumSize = new System.Drawing.Size(397, 164);
            this.brouillardCaisseParam1.Name = "brouillardCaisseParam1";
            this.brouillardCaisseParam1.Options = RepGestionBase.Utilitaire.TacheCron.CronArgsBrouillard.BrouillardOptions.Ventes;
            this.brouillardCaisseParam1.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.brouillardCaisseParam1.Size = new System.Drawing.Size(550, 185);
            this.brouillardCaisseParam1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.brouillardCaisseParam1, "");
            // 
            // etiqSelecteur1
            // 
            this.etiqSelecteur1.Dock = System.Windows.Forms.DockStyle.Top;
            this.etiqSelecteur1.Location = new System.Drawing.Point(0, 153);
            this.etiqSelecteur1.MinimumSize = new System.Drawing.Size(333, 338);
            this.etiqSelecteur1.Name = "etiqSelecteur1";
            this.etiqSelecteur1.NbColonnesASauter = 0;
            this.etiqSelecteur1.NbLignesASauter = 0;
            this.etiqSelecteur1.NoEtiquetteSpecial = "";
            this.etiqSelecteur1.Size = new System.Drawing.Size(550, 338);
            this.etiqSelecteur1.SortEtiquettes = new object[0];
            this.etiqSelecteur1.TabIndex = 1;
            this.vToolTip.SetToolTip(this.etiqSelecteur1, "");
            this.etiqSelecteur1.ToutesEtiquettes = false;
            this.etiqSelecteur1.Visible = false;
            // 
            // blockEditionModele1
            // 
            this.blockEditionModele1.BackColor = System.Drawing.SystemColors.Control;
            this.blockEditionModele1.Dock = System.Windows.Forms.DockStyle.Top;
            this.blockEditionModele1.EditLibelle = false;
            this.blockEditionModele1.Location = new System.Drawing.Point(0, 0);
            this.blockEditionModele1.MinimumSize = new System.Drawing.Size(394, 153);
            this.blockEditionModele1.Name = "blockEditionModele1";
            this.blockEditionModele1.Size = new System.Drawing.Size(550, 153);
            this.blockEditionModele1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.blockEditionModele1, "");
            // 
            // vExplainations1
            // 
            this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point(0, 0);
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size(567, 39);
            this.vExplainations1.TabIndex = 0;
            this.vExplainations1.Text = resources.GetString("vExplainations1.Text");
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vExplainations1, "");
            // 
            // Utilitaires
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(612, 606);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnuler);
            this.MinimumSize = new System.Drawing.Size(620, 500);
            this.Name = "Utilitaires";
            this.Text = "Statistiques et utilitaires de caisses";
            this.vToolTip.SetToolTip(this, "");
            this.ApresLectureXml += new System.EventHandler(this.Utilitaires_ApresLectureXml);
            this.AvantSauvegardXml += new System.EventHandler(this.Utilitaires_AvantSauvegardXml);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Utilitaires_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Utilitaires_FormClosed);
            this.vGroupBox1.ResumeLayout(false);
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.vSplitContainer1.Panel1.ResumeLayout(false);
            this.vSplitContainer1.Panel1.PerformLayout();
            this.vSplitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
            this.vSplitContainer1.ResumeLayout(false);
            this.vPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



        /// <summary>
        /// Wraps the store list of controlCorrection1 so it can be stored as XML under
        /// "ListMagasin" and read back in ApresLectureXml.
        /// </summary>
        public class SauveList : SerializableXml<SauveList>
        {
            /// <summary>
            /// Assigned straight to controlCorrection1.ListMagasin after loading.
            /// </summary>
            public List<LanveTo.AvMagOrdre.DonneeMag> List = null;
        }
    }
}
