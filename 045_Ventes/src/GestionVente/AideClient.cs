/*
 * Lets the operator look up a client, see that client's details as an HTML page, and hand back the
 * chosen client's number in Ret with DialogResult.OK. Input comes either from a selection made in
 * the search box (DataValidated) or from a typed numeric code (Validating). A typed code is
 * checked as an EAN13 when configured and then resolved by a barcode search. Both paths end in
 * _RechercheInfo, which reads the member, its cards, its OComptes and its OBons on a background
 * Traitment and returns them as an object array. The completion handler unpacks that array into
 * the fields that UpdateIU renders. The create and modify buttons open a client edit window, and a
 * record validated there is reloaded through the same path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using logger;

namespace Ventes.GestionVente
{
    public class AideClient : AvForm.VForm
    {
        #region Constructeur
        public AideClient()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps the sale context: its Date_Vte and No_Monnaies drive the account and bons reads,
        /// and it is passed to the HTML generators.
        /// </summary>
        public AideClient(InfoVente InfoVente, OVentes.PhaseDeVente PhaseDeVente)
            : this()
        {
            _InfoVente = InfoVente;
            _PhaseDeVente = PhaseDeVente;
        }
        #endregion Constructeur
        #region Variable
        private AvTextBox.AvRechFile avRechClient;
        private VegaControl.VGroupBox vGroupBox1;
        private VegaControl.VWebBrowser webBrowser1;
        private VegaControl.VLabel vLabel1;
        private VegaControl.VPanel vPanel1;
        private VegaControl.Templates.VButtonTemplate vCreer;
        private VegaControl.Templates.VButtonTemplate vModifier;
        /// <summary>
        /// These four fields are replaced together by the select completion handler; a non-null
        /// _Membre with ReadOk is the condition Select, Modify and the Modifier enabling check
        /// before using it.
        /// </summary>
        private GestionBase.ClassWrite.LMembre _Membre = null;
        private GestionBase.ClassWrite.LCartes _Cartes = null;
        private OComptes _Comptes = null;
        private OBons _Bons = null;
        /// <summary>
        /// One generator per page section, kept across refreshes; in UpdateIU each also adds its
        /// CSS to the page.
        /// </summary>
        private Ventes.HtmlFormat.HTMLReglement _HTMLReglement = new Ventes.HtmlFormat.HTMLReglement();
        private Ventes.HtmlFormat.HTMLCarte _HTMLCarte       = new Ventes.HtmlFormat.HTMLCarte();
        private Ventes.HtmlFormat.HTMLClient _HTMLClient     = new Ventes.HtmlFormat.HTMLClient();
        private Ventes.HtmlFormat.HTMLBons _HTMLBons         = new Ventes.HtmlFormat.HTMLBons();
        [ReadOnly(true)]
        public InfoVente _InfoVente = null;
        /// <summary>
        /// Client number handed to the caller: set to the requested number as soon as a read
        /// starts, then overwritten with _Membre.No_Interne when Select is pressed; empty if
        /// nothing was searched.
        /// </summary>
        public string Ret = "";
        private OVentes.PhaseDeVente _PhaseDeVente = OVentes.PhaseDeVente.EnAttente;
        private LienSGBDM.UIs.FileSchema fileLigvte;
        #region Labels
        private VegaControl.Templates.VButtonTemplate vAnnule;
        private VegaControl.Templates.VButtonTemplate vSelect;
        #endregion Labels
        #endregion Variable
        #region Fonction du control
        /// <summary>
        /// Rebuilds the whole page on each call. The title is last name then first name, the client
        /// block comes first, then one card block per card in _Cartes order, then the OComptes and
        /// OBons blocks when loaded. With no readable member, the browser gets the writer's output
        /// with nothing added.
        /// </summary>
        public override void UpdateIU(TemplateObjet.UserConfort UserConfort)
        {
            if (Parametre.Params.DesignMode) return;
            base.UpdateIU(UserConfort);

            Ventes.HtmlFormat.MiniHtmlWriter HtmlWriter = new Ventes.HtmlFormat.MiniHtmlWriter();
            if (_Membre != null && _Membre.ReadOk())
            {
                HtmlWriter.Titre = string.Format("{0} {1}", _Membre.Nom, _Membre.Prenom);
                HtmlWriter.Body.AddRange(_HTMLClient.Generation(_Membre));
                if (_Cartes != null)
                {
                    foreach (GestionBase.ClassWrite.LCarte Carte in _Cartes)
                    {
                        HtmlWriter.Body.AddRange(_HTMLCarte.Generation(Carte, _InfoVente, null));
                    }
                }
                if (_Comptes != null)
                {
                    HtmlWriter.Body.AddRange(_HTMLReglement.Generation(_Comptes, _InfoVente));
                }
                if (_Bons != null)
                {
                    HtmlWriter.Body.AddRange(_HTMLBons.Generation(_Bons, _InfoVente));
                }
                // Styles from all four generators are added.
                _HTMLClient.AddCSS(HtmlWriter.CSS);
                _HTMLCarte.AddCSS(HtmlWriter.CSS);
                _HTMLReglement.AddCSS(HtmlWriter.CSS);
                _HTMLBons.AddCSS(HtmlWriter.CSS);
            }
            webBrowser1.DocumentText = HtmlWriter.GenerationHtml();

        }
        private void vAnnule_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Does nothing until a member has been read, so pressing Enter (this button is the
        /// AcceptButton) on an empty search keeps the form open.
        /// </summary>
        private void vSelect_Click(object sender, EventArgs e)
        {
            if (_Membre != null && _Membre.ReadOk())
            {
                this.DialogResult = DialogResult.OK;
                Ret = _Membre.No_Interne;
                Close();
            }
        }
        /// <summary>
        /// A choice made in the search box starts a full read; an empty choice only resyncs the
        /// Modifier button with whether a member is loaded.
        /// </summary>
        private void avRechClient_DataValidated(object sender, EventArgs e)
        {
            if (avRechClient.Choix != "")
            {
                _RechercheInfo(avRechClient.Choix );
            }
            else
            {
                if (_Membre != null && _Membre.ReadOk()) vModifier.Enabled = true; else vModifier.Enabled = false;
            }
        }
        /// <summary>
        /// Completion callback of the barcode search started in avRechClient_Validating. Several
        /// matches open an ambiguity window whose selection starts a read; exactly one match is
        /// read directly; no match shows a message on the search box and disables Modifier. When
        /// Error is set, nothing is done here.
        /// </summary>
        private void _Traitment_TraitmentComplete_Add(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                LectureCodeBarres.QueVeuxTuTA Ret = (LectureCodeBarres.QueVeuxTuTA)Source.ContextReturnData;
                if (Ret.Informations.Count > 1)
                {
                    LectureCodeBarres.Ambiguite F = new LectureCodeBarres.Ambiguite(Ret.Informations);
                    F.EventSelect += new EventHandler<norteRo.EventArgsSelect>((object sender, norteRo.EventArgsSelect e) =>
                    {
                        norteRo.QueVeuxTu.RetourClient DD = (norteRo.QueVeuxTu.RetourClient)e.Parametre;
                        this._RechercheInfo(DD.No_Membre);
                    });
                    Source.CloseProgressWindow();
                    F.ShowOwned(this.FindForm());
                    Ret._Control.Focus();
                }
                else
                    if (Ret.Informations.Count == 1)
                    {
                        norteRo.QueVeuxTu.RetourClient E = (norteRo.QueVeuxTu.RetourClient)Ret.Informations[0];
                        this._RechercheInfo(E.No_Membre);
                    }
                    else
                    {
                        new AvForm.VCtrlHotSpot(avRechClient, 150994959);
                        Ret._Control.Focus();
                        vModifier.Enabled = false;
                    }
            }
        }
        /// <summary>
        /// Starts an asynchronous read for one member number. The worker reads the member, cards,
        /// OComptes and OBons in that order, the last two for the sale date and the bons also for
        /// the sale currency. It returns them as a four-element array whose positions
        /// _Traitment_TraitmentComplete_Select relies on.
        /// </summary>
        private void _RechercheInfo(string No_Membre)
        {
            DesignProgress.Traitment T = new DesignProgress.Traitment();
            T.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler((DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) =>
                                {
                                    RepGestionSQL.SQLDirectReader Lecture = new RepGestionSQL.SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                                    Lecture.ContextData = Source.ContextData;
                                    Lecture.RawTraitement += new RepGestionSQL.SQLDirectReader.RawTraitementEventHandler((RepGestionSQL.SQLDirectReader Reader) =>
                                    {
                                        // The member number given to BeginExecute is read back as
                                        // the first element of the reader's context array.
                                        string Client = ((object[])Reader.ContextDatas )[0] as string;
                                        GestionBase.ClassWrite.LMembre Membre = GestionBase.ClassWrite.LMembre.CreateToMembre(Client, Reader);
                                        // Cards, accounts and bons are keyed on No_Membre from the
                                        // record just read, not on the number that was passed in.
                                        GestionBase.ClassWrite.LCartes Cartes = GestionBase.ClassWrite.LCartes.CreateOnMembre(Membre.No_Membre, Reader);
                                        OComptes Compta = OComptes.CreateToMembre(Membre.No_Membre, _InfoVente.Date_Vte, Reader);
                                        OBons OBon = OBons.CreateToMembre(Membre.No_Membre, _InfoVente.Date_Vte, _InfoVente.No_Monnaies , Reader);
                                        Reader.ContextReturnData = new object[] { Membre, Cartes, Compta,OBon };
                                    });
                                    Lecture.Execute(Source);

                                    Source.ContextReturnData = Lecture.ContextReturnData;
                                });
            T.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(_Traitment_TraitmentComplete_Select);
            T.BeginExecute(this.FindForm(), No_Membre);
            // These three steps run right after the read is started, before its result is known:
            // Modifier is enabled, the search text is cleared and Ret takes the requested number.
            vModifier.Enabled = true;
            avRechClient.Text = "";
            Ret = No_Membre;

        }
        /// <summary>
        /// Numeric text is treated as a barcode. With key checking on, a wrong EAN13 key shows the
        /// expected key, disables Modifier, keeps focus and stops. Otherwise a search is launched
        /// on the client prefix, the separator and the code. Non-numeric text only resyncs
        /// Modifier.
        /// </summary>
        private void avRechClient_Validating(object sender, CancelEventArgs e)
        {
            if (TemplateObjet.API.FormatString.IsNumeric(avRechClient.Text.Trim()))
            {
                string CodeM = avRechClient.Text.Trim();
                if (Parametre.CurrentUser.Params.LocalComportement.ParamCodeBarres.VerifeCle)
                {
                    if (!TemplateObjet.API.Ean13.VerificationKey(CodeM))
                    {
                        // For a 13-digit entry, the first 12 digits go to CalCulKey and the key
                        // computed from them is put in the message, so the operator sees which
                        // last digit was expected.
                        new AvForm.VCtrlHotSpot(avRechClient, new UEG_Error(150994960, new object[] {TemplateObjet.API.Ean13.CalCulKey(CodeM.Substring(0,CodeM.Length - 1)).ToString()}));
                        vModifier.Enabled = false;
                        avRechClient.Focus();
                        return;
                    }
                }
                LectureCodeBarres.QueVeuxTuTA QueVeuxTu = new LectureCodeBarres.QueVeuxTuTA();
                QueVeuxTu.Rechercher(this, _Traitment_TraitmentComplete_Add, QueVeuxTu.Client.ToString() + QueVeuxTu.Separateur.ToString() + CodeM);
            }
            else
            {
                if (_Membre != null && _Membre.ReadOk()) vModifier.Enabled = true; else vModifier.Enabled = false;
            }
        }
        /// <summary>
        /// Opens a client edit window owned by this form with an empty reference, to create a
        /// record; on return Window_ApresParentReactive loads it if it was validated.
        /// </summary>
        private void vCreer_Click(object sender, EventArgs e)
        {
            Listes.IBrowseRecordFormTemplate BR = new Clients.ClientsModif();
            AvForm.VForm VForm = BR.CreateRecordWindow(this.FindForm());
            VForm.Owner = this.FindForm();
            VForm.ApresParentReactive += new EventHandler(Window_ApresParentReactive);
            BR.LoadData("", false);
        }
        /// <summary>
        /// Same as create but loads the current member's internal number; ignored when no member is
        /// loaded.
        /// </summary>
        private void vModifier_Click(object sender, EventArgs e)
        {
            if (_Membre != null && _Membre.ReadOk())
            {
                Listes.IBrowseRecordFormTemplate BR = new Clients.ClientsModif();
                AvForm.VForm VForm = BR.CreateRecordWindow(this.FindForm());
                VForm.Owner = this.FindForm();
                VForm.ApresParentReactive += new EventHandler(Window_ApresParentReactive);
                BR.LoadData(_Membre.No_Interne, false);
            }
        }
        /// <summary>
        /// Runs when the edit window hands control back, with that window's container as sender.
        /// Only a validated record is taken: its reference becomes the search choice and is read
        /// again, so the page shows the saved data.
        /// </summary>
        private void Window_ApresParentReactive(object sender, EventArgs e)
        {
            Listes.IBrowseRecordFormTemplate BR = ((Listes.IBrowseRecordFormTemplateContainer)sender).GetContain();
            if (BR.GetIfRecordValidated())
            {
                avRechClient.Choix = (string)BR.GetActiveReference();
                _RechercheInfo(avRechClient.Choix);
            }
        }
        #endregion Fonction du control
        #region Code généré par le concepteur Windows Form

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Designer layout. It starts vModifier disabled and wires the search box's Validating and
        /// DataValidated events. vSelect is the AcceptButton, and vAnnule is the CancelButton with
        /// DialogResult Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fileLigvte = new LienSGBDM.UIs.FileSchema(this.components);
            this.vSelect = new VegaControl.Templates.VButtonTemplate();
            this.vAnnule = new VegaControl.Templates.VButtonTemplate();
            this.vModifier = new VegaControl.Templates.VButtonTemplate();
            this.vCreer = new VegaControl.Templates.VButtonTemplate();
            this.vPanel1 = new VegaControl.VPanel();
            this.webBrowser1 = new VegaControl.VWebBrowser();
            this.vGroupBox1 = new VegaControl.VGroupBox();
            this.vLabel1 = new VegaControl.VLabel();
            this.avRechClient = new AvTextBox.AvRechFile();
            this.vPanel1.SuspendLayout();
            this.vGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileLigvte
            // 
            this.fileLigvte.Table = "ligvte";
            // 
            // vSelect
            // 
            this.vSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vSelect.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
            this.vSelect.IconSize = 32;
            this.vSelect.Image = null;
            this.vSelect.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vSelect.ImageFromIconPack = "Ok";
            this.vSelect.Location = new System.Drawing.Point(470, 342);
            this.vSelect.MultiLineLabel = true;
            this.vSelect.Name = "vSelect";
            this.vSelect.Size = new System.Drawing.Size(91, 23);
            this.vSelect.TabIndex = 7;
            this.vSelect.Text = "Sé&lectionner";
            this.vToolTip.SetToolTip(this.vSelect, "Sélectionne l\'élément");
            this.vSelect.UseVisualStyleBackColor = true;
            this.vSelect.Click += new System.EventHandler(this.vSelect_Click);
            // 
            // vAnnule
            // 
            this.vAnnule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.vAnnule.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
            this.vAnnule.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.vAnnule.IconSize = 32;
            this.vAnnule.Image = null;
            this.vAnnule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAnnule.ImageFromIconPack = "Annuler";
            this.vAnnule.Location = new System.Drawing.Point(567, 342);
            this.vAnnule.MultiLineLabel = true;
            this.vAnnule.Name = "vAnnule";
            this.vAnnule.Size = new System.Drawing.Size(75, 23);
            this.vAnnule.TabIndex = 6;
            this.vAnnule.Text = "&Annuler";
            this.vToolTip.SetToolTip(this.vAnnule, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnule.UseVisualStyleBackColor = true;
            this.vAnnule.Click += new System.EventHandler(this.vAnnule_Click);
            // 
            // vModifier
            // 
            this.vModifier.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vModifier.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Modifier;
            this.vModifier.Enabled = false;
            this.vModifier.IconSize = 32;
            this.vModifier.Image = null;
            this.vModifier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vModifier.ImageFromIconPack = "Modifier";
            this.vModifier.Location = new System.Drawing.Point(93, 342);
            this.vModifier.MultiLineLabel = true;
            this.vModifier.Name = "vModifier";
            this.vModifier.Size = new System.Drawing.Size(75, 23);
            this.vModifier.TabIndex = 5;
            this.vModifier.Text = "&Modifier";
            this.vToolTip.SetToolTip(this.vModifier, "Modifie l\'enregistrement actuellement sélectionné");
            this.vModifier.UseVisualStyleBackColor = true;
            this.vModifier.Click += new System.EventHandler(this.vModifier_Click);
            // 
            // vCreer
            // 
            this.vCreer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.vCreer.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Creer;
            this.vCreer.IconSize = 32;
            this.vCreer.Image = null;
            this.vCreer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vCreer.ImageFromIconPack = "Creer";
            this.vCreer.Location = new System.Drawing.Point(12, 342);
            this.vCreer.MultiLineLabel = true;
            this.vCreer.Name = "vCreer";
            this.vCreer.Size = new System.Drawing.Size(75, 23);
            this.vCreer.TabIndex = 4;
            this.vCreer.Text = "&Créer";
            this.vToolTip.SetToolTip(this.vCreer, "Crée un nouvel enregistrement");
            this.vCreer.UseVisualStyleBackColor = true;
            this.vCreer.Click += new System.EventHandler(this.vCreer_Click);
            // 
            // vPanel1
            // 
            this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.vPanel1.Controls.Add(this.webBrowser1);
            this.vPanel1.ExStyle = VegaControl.PanelExStyle.Single;
            this.vPanel1.Location = new System.Drawing.Point(12, 49);
            this.vPanel1.Name = "vPanel1";
            this.vPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.vPanel1.Size = new System.Drawing.Size(630, 287);
            this.vPanel1.TabIndex = 3;
            this.vToolTip.SetToolTip(this.vPanel1, "");
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(1, 1);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(628, 285);
            this.webBrowser1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.webBrowser1, "");
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // vGroupBox1
            // 
            this.vGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBox1.Controls.Add(this.vLabel1);
            this.vGroupBox1.Controls.Add(this.avRechClient);
            this.vGroupBox1.Location = new System.Drawing.Point(13, 12);
            this.vGroupBox1.MaximumSize = new System.Drawing.Size(629, 32);
            this.vGroupBox1.Name = "vGroupBox1";
            this.vGroupBox1.Size = new System.Drawing.Size(629, 32);
            this.vGroupBox1.TabIndex = 1;
            this.vGroupBox1.TabStop = false;
            this.vToolTip.SetToolTip(this.vGroupBox1, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(6, 4);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(127, 21);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "&Recherche d\'un client";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // avRechClient
            // 
            this.avRechClient.BackColor = System.Drawing.SystemColors.Control;
            this.avRechClient.FormSize = new System.Drawing.Size(0, 0);
            this.avRechClient.IgnoreRef = "";
            this.avRechClient.Location = new System.Drawing.Point(139, 4);
            this.avRechClient.Name = "avRechClient";
            this.avRechClient.Size = new System.Drawing.Size(308, 21);
            this.avRechClient.TabIndex = 0;
            this.avRechClient.TableToUse = AvTextBox.AvRechFile.table.Client;
            this.vToolTip.SetToolTip(this.avRechClient, "");
            this.avRechClient.Validating += new System.ComponentModel.CancelEventHandler(this.avRechClient_Validating);
            this.avRechClient.DataValidated += new System.EventHandler(this.avRechClient_DataValidated);
            // 
            // AideClient
            // 
            this.AcceptButton = this.vSelect;
            this.CancelButton = this.vAnnule;
            this.ClientSize = new System.Drawing.Size(654, 377);
            this.Controls.Add(this.vSelect);
            this.Controls.Add(this.vAnnule);
            this.Controls.Add(this.vModifier);
            this.Controls.Add(this.vCreer);
            this.Controls.Add(this.vPanel1);
            this.Controls.Add(this.vGroupBox1);
            this.MinimumSize = new System.Drawing.Size(500, 200);
            this.Name = "AideClient";
            this.Text = "Recherche d\'un client";
            this.vToolTip.SetToolTip(this, "");
            this.vPanel1.ResumeLayout(false);
            this.vGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Unpacks the array built in _RechercheInfo by position (0 member, 1 cards, 2 OComptes, 3
        /// OBons) and redraws. Each cast uses as, so a wrong type yields null: that section is
        /// skipped, and a null member blanks the page. On error the previous data and page stay as
        /// they were.
        /// </summary>
        private void _Traitment_TraitmentComplete_Select(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                _Membre = ((object[])Source.ContextReturnDatas)[0] as GestionBase.ClassWrite.LMembre;
                _Cartes = ((object[])Source.ContextReturnDatas)[1] as GestionBase.ClassWrite.LCartes;
                _Comptes = ((object[])Source.ContextReturnDatas)[2] as OComptes;
                _Bons = ((object[])Source.ContextReturnDatas)[3] as OBons;
                this.UpdateIU(null);
            }
        }
    }
}
