/*
 * Lists application log entries in a browse grid and shows the selected entry as HTML in a web
 * browser pane, with printing, fax printing, HTML export and e-mail sending. Loading runs in the
 * background: on Load the grid is filled and a FilterBalise is built in a Traitment, and only once
 * it is stored in _FilterBalise can _Load read a LogWriter for the selected log number and render
 * it through the filter. Selection changes, Shown and UpdateIU all share the same load-or-clear
 * logic. When several entries are selected, GetHTMLForNoLog builds their HTML in a background
 * task, and the result is then printed, saved or mailed. The public ControlErreur methods let
 * other forms report a treatment result and offer to open this list on the matching log.
 */
using System;
using System.Data;
using System.IO;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using DesignProgress;
using LienSGBDM;
using Listes;
using LoadResources;
using logger;
using RepCommon;
using static RepCommon.ProcedureFormatage;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using RepGestionSQL;
using TemplateObjet;
using VegaControl;
namespace LogApplicatif
{
    public partial class ListeLog : AvForm.VForm
    {
        /// <summary>
        /// Stays null until the background task in ListeLog_Load succeeds; every rendering path
        /// checks it first, so nothing is shown before it is ready.
        /// </summary>
        private RepGestionBase.Utilitaire.FilterBalise _FilterBalise = null;
        /// <summary>
        /// Holds the log currently rendered in vWebBrowser1. The single-selection print, fax and
        /// export actions use it, and it is reset to null when a load fails.
        /// </summary>
        private RepGestionBase.Utilitaire.LogWriter _LogWriter = null;
        /// <summary>
        /// Memory stream behind the mail attachment; it must stay open until sending finishes, and
        /// the send Finish handler closes it.
        /// </summary>
        private MemoryStream _Html = null;
        /// <summary>
        /// Cached ordinal of the "flag" column. Zero means it has not been looked up yet, so the
        /// lookup repeats on each row for as long as GetOrdinal returns 0.
        /// </summary>
        private int _pos = 0;

        /// <summary>
        /// Sets up the column transforms, row hook, icons and rights after the designer controls
        /// exist.
        /// </summary>
        public ListeLog()
        {
            // Must run first, because it creates every control the following lines configure.
            this.InitializeComponent();

            ((BColumnHeader)this.btype).procStyle = new PTransform(CEnum<TypeLogApplicatif>.PEnum);
            ((BColumnHeader)this.bdate).procStyle = new PTransform(Transformedate);
            // The same menu also opens from the Utilitaires button in vButton1_Click.
            this.ContextMenu = this.vMenu;

            // Images are added in order to indices 0 to 3, which match the ImageIndex values 0 to
            // 3 of bStyle1 to bStyle4.
            ListeImage.Images.Add(LoadResources.LoadPack.Images("MiseJourOK"));
            ListeImage.Images.Add(LoadResources.LoadPack.Images("Warning"));
            ListeImage.Images.Add(LoadResources.LoadPack.Images("Error"));
            ListeImage.Images.Add(LoadResources.LoadPack.Images("CriticalError"));

            // The ?IMG<...> markers use the same names as the four images loaded just above.
            bdate.InfoToolTip = LoadResources.LoadPack.Translate("?IMG<MiseJourOK> Tout est bon!\n?IMG<Warning> Le traitement s'est bien déroulé mais des alertes ont été générées\n?IMG<Error> Le traitement s'est mal déroulé et a généré au moins une erreur\n?IMG<CriticalError> Le traitement a généré une erreur critique");
        
            // Called for each row read so that TransformeGT can set that row's appearance from the
            // flag column.
            browse1.procGT = TransformeGT;


            // "m" is the alias that SqlAddTable gives the joined magasin table.
            Browse.AutoFormat.ForceFormat(this.bMagasin, Browse.FormatHeaderType.TreeFile, "m");

            // Rows can be modified only when the current rights contain every right in
            // Right_MaintenanceAvencee.
            this.browse1.AutorisationDeModification = SGBDM.Replicateur.CurrentRights.ContainsAll(IOLicence.CSTRights.Right_MaintenanceAvencee);
        }

        /// <summary>
        /// Refreshes the HTML pane by running the selection handler again, then lets the base form
        /// apply the user settings.
        /// </summary>
        public override void UpdateIU(UserConfort UserConfort)
        {
            // In design mode the early return skips both the refresh and the base call.
            if (Parametre.Params.DesignMode)
                return;

            this.browse1_SelectedIndexChanged(this, EventArgs.Empty);

            base.UpdateIU(UserConfort);
        }

        /// <summary>
        /// Row hook: it runs after each row is added, so the last item in the collection is the
        /// current row.
        /// </summary>
        void TransformeGT(IDataReader Reader, int l, Browse.BrowseColumnHeader[] TmpTableColAdd, Listes.BListViewItemCollection items, Listes.BListViewItem Item)
        {
            if (_pos == 0)
                _pos = Reader.GetOrdinal("flag");

            // Keeps only the low six bits of the flag and adds 2; for example, a flag of 65 gives
            // (65 & 63) + 2 = 3, which becomes the Apparence of the first cell.
            items[items.Count - 1].data[0].Apparence = (Reader.GetInt32(_pos) & 0x3F) + 2;
        }

        /// <summary>
        /// Formats the first value as a short date and a long time in local time.
        /// </summary>
        private string Transformedate(TemplateObjet.ParamsControl.IParamsValues UserParam, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            DateTime dt = Convert.ToDateTime(Reader[0]);

            // ToLocalTime treats an Unspecified DateTime as UTC, so stored values are shifted to
            // the machine's time zone.
            return string.Format("{0:d} {0:T}", dt.ToLocalTime());
        }

        /// <summary>
        /// With a valid selection and a loaded filter, it starts an asynchronous _Load of the
        /// selected log; in every other case it blanks the pane.
        /// </summary>
        private void browse1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.browse1.SelectValide())
            {
                if (this._FilterBalise != null)
                    this._Load((string)this.browse1.ChampDeReference);
                else this.vWebBrowser1.DocumentText = "";
            }
            else
                this.vWebBrowser1.DocumentText = "";
        }

        private void vClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButton1_Click(object sender, EventArgs e)
        {
            // The point is relative to the form, just under the button: with the button at (101,
            // 273) and height 23, the menu opens at (101, 296).
            this.vMenu.Show(this, new System.Drawing.Point(this.vButton1.Location.X, this.vButton1.Location.Y + this.vButton1.Size.Height));
        }

        /// <summary>
        /// Prints only after the print dialog is confirmed.
        /// </summary>
        private void vMenuItemPrint_Click(object sender, EventArgs e)
        {
            if (this.printDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // Repaints the form so that the closed dialog does not linger on screen during the
                // work.
                this.Refresh();

                string[] selectedLogs = this.browse1.GetSelectedNoInterne();
                if (selectedLogs.Length == 1)
                {

                    // With one selected entry it prints the page already rendered in the pane,
                    // which requires a successful _Load.
                    if (this._LogWriter != null)
                    {
                        this.vWebBrowser1.Print();
                    }
                }
                else if (selectedLogs.Length > 1)
                {
                    // With several entries, the HTML is built in the background and printed in the
                    // completion handler; the completion handler runs even when Error is set.
                    Traitment bgw = new Traitment();
                    string HTML = string.Empty;
                    bgw.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                    {
                        HTML = GetHTMLForNoLog(selectedLogs, Source);
                    };
                    bgw.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        PrintWithHTML(HTML, false);
                    };
                    bgw.BeginExecute(this.FindForm());
                }
            }
        }

        /// <summary>
        /// Reads each log number in turn through one direct reader and joins their HTML into a
        /// single page, then passes it through _FilterBalise, which must already be set.
        /// </summary>
        private string GetHTMLForNoLog(string[] NoLogs, Traitment Source, bool Fax = false)
        {
            SQLDirectReader dr = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            StringBuilder HTMLOut = new StringBuilder();
            dr.RawTraitement += delegate(SQLDirectReader Reader)
            {
                for (int i = 0; i < NoLogs.Length; i++)
                {
                    RepGestionBase.Utilitaire.LogWriter lw = RepGestionBase.Utilitaire.LogWriter.Read(Reader, LienSGBDM.SGBDM.ListeConnexions.BaseSchema, NoLogs[i]);
                    // The style is written into the page as it is built, so a fax page takes it here.
                    if (Fax)
                        lw.BlackCSS(Parametre.CurrentUser.Params);

                    bool first = (i == 0);
                    // first is true only for index 0 and last only for the final index; with a
                    // single number, both are true.
                    bool last = (i == NoLogs.Length - 1);
                    HTMLOut.Append(lw.GenerationHtml(Parametre.CurrentUser.Params, false, first, last));
                }
            };
            dr.Execute(Source);

            // The filter runs once over the joined text, not once per entry.
            return _FilterBalise.Changement(HTMLOut.ToString());
        }

        /// <summary>
        /// Prints through a hidden VWebBrowser that is created for each call.
        /// </summary>
        private void PrintWithHTML(string HTMLOut, bool Fax)
        {
            VWebBrowser wb = new VWebBrowser();
            wb.Visible = false;
            if (Fax)
                this._LogWriter.BlackCSS(Parametre.CurrentUser.Params);
            // Setting DocumentText loads asynchronously, so the handler attached below still runs
            // when the document completes, and printing happens after this method returns.
            wb.DocumentText = HTMLOut;

            wb.DocumentCompleted += delegate(object sender2, WebBrowserDocumentCompletedEventArgs e2)
            {
                ((VWebBrowser)sender2).Print();
            };
            if (Fax)
                this._LogWriter.NormalCSS(Parametre.CurrentUser.Params);
        }

        /// <summary>
        /// Same flow as vMenuItemPrint_Click, but builds the HTML with the fax style.
        /// </summary>
        private void vMenuItemFaxPrint_Click(object sender, EventArgs e)
        {
            if (this.printDialog1.ShowDialog(this) == DialogResult.OK)
            {
                this.Refresh();

                string[] selectedLogs = this.browse1.GetSelectedNoInterne();
                if (selectedLogs.Length == 1)
                {
                    if (this._LogWriter != null)
                    {
                        // The style is written into the page as it is built, so the fax style is
                        // set before; PrintWithHTML restores the normal one.
                        this._LogWriter.BlackCSS(Parametre.CurrentUser.Params);
                        PrintWithHTML(this._FilterBalise.Changement(_LogWriter.GenerationHtml(Parametre.CurrentUser.Params)), true);
                    }
                }
                else if (selectedLogs.Length > 1)
                {
                    // The multi-selection case passes Fax = true so that GetHTMLForNoLog applies
                    // BlackCSS to each LogWriter it reads.
                    Traitment bgw = new Traitment();
                    string HTML = string.Empty;
                    bgw.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                    {
                        HTML = GetHTMLForNoLog(selectedLogs, Source, true);
                    };
                    bgw.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        PrintWithHTML(HTML, true);
                    };
                    bgw.BeginExecute(this.FindForm());
                }
            }
        }

        /// <summary>
        /// Creates or overwrites the file and writes the text as UTF-8; Encoding.UTF8.GetBytes adds
        /// no byte-order mark.
        /// </summary>
        private void SaveAsHTMLFile(string Path, string HTML)
        {
            FileStream fs = null;
            try
            {
                fs = File.Create(Path);
                Byte[] Ligne = Encoding.UTF8.GetBytes(HTML);
                fs.Write(Ligne, 0, Ligne.Length);
            }
            finally
            {
                // Closes the stream in the finally block even when the write throws, while the
                // exception still propagates to the caller.
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Exports the selection to a file chosen in a SaveFileDialog created on each click.
        /// </summary>
        private void vMenuItemToHTML_Click(object sender, EventArgs e)
        {
            string[] selectedLogs = this.browse1.GetSelectedNoInterne();

            if (selectedLogs.Length > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "Page web|*.html";
                sfd.FileName = "Journaux du système.html";
                sfd.Title = LoadResources.LoadPack.Translate("Enregistrer les journaux du système");
                if (sfd.ShowDialog(this.FindForm()) == DialogResult.OK)
                {
                    if (selectedLogs.Length == 1)
                    {
                        if ((this._LogWriter != null))
                        {
                            // The single-selection case writes the LogWriter already loaded for
                            // the pane, so nothing is written if it is null.
                            SaveAsHTMLFile(sfd.FileName, _FilterBalise.Changement(_LogWriter.GenerationHtml(Parametre.CurrentUser.Params, false)));
                        }
                    }
                    else if (selectedLogs.Length > 1)
                    {
                        string HTML = string.Empty;

                        Traitment bgw = new Traitment();
                        bgw.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                        {
                            HTML = GetHTMLForNoLog(selectedLogs, Source);
                        };
                        bgw.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                        {
                            // Writes only when the background build succeeded and produced text.
                            if (Error == null && HTML != string.Empty)
                            {
                                SaveAsHTMLFile(sfd.FileName, HTML);
                            }
                        };
                        bgw.BeginExecute(this.FindForm());
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then builds and sends a support e-mail in the background, with
        /// the selected logs attached as HTML and a system report in the body.
        /// </summary>
        private void vMenuItemToMail_Click(object sender, EventArgs e)
        {
            string[] selectedLogs = this.browse1.GetSelectedNoInterne();
            if (selectedLogs.Length == 0)
                return;

            if (MessageBox.Show(this, LoadPack.StringFormat("Vous êtes sur le point d'envoyer un rapport de problème à {0}. ", LoadPack.PublisherName) +
                                             LoadPack.Translate("Avec ce rapport seront transmis la copie du fichier \"log\" sélectionnée ainsi que le relevé des informations systèmes. ") +
                                             LoadPack.Translate("Souhaitez-vous continuer ?"),
                                             LoadPack.Translate("Attention!"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Traitment bgw = new Traitment();
                bgw.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    try
                    {
                        MailMessage m = new MailMessage();
                        m.Attachments.Clear();
                        try
                        {
                            // The stream is kept in a field rather than disposed here, because the
                            // attachment reads it when the message is sent.
                            this._Html = new MemoryStream();
                            StreamWriter sw = null;
                            sw = new StreamWriter(_Html);

                            sw.Write(_FilterBalise.Changement(GetHTMLForNoLog(selectedLogs, Source)));
                            sw.Flush();
                            // Rewinds the stream so the attachment reads it from the start.
                            this._Html.Seek(0, SeekOrigin.Begin);
                            m.Attachments.Add(new Attachment(this._Html, "Log.html"));
                        }
                        catch
                        {
                            // If building the attachment fails, the stream is dropped and the mail
                            // still goes out without the log.
                            if (this._Html != null)
                                this._Html.Close();
                            this._Html = null;
                        }

                        m.BodyEncoding = System.Text.Encoding.UTF8;
                        m.Subject = LoadPack.StringFormat("Rapport des traitements de {0}", LoadPack.ProductName);
                        m.To.Add(LoadResources.LoadPack.SupportEmail);
                        m.Body = "";
                        m.Body += "--- Client ---\r\n";
                        // Licence and user details are added only when the link state has the
                        // UseInternet bit; otherwise the body says "n/a".
                        if ((SGBDM.Replicateur.LinkState & LinkState.UseInternet) > 0)
                        {
                            m.Body += string.Format("Licence ID : {0}\r\n", SGBDM.Replicateur.CurrentLicence.LicenceID);

                            m.Body += string.Format("Nom du client : {1} / {0}\r\n", SGBDM.Replicateur.CurrentLicence.Name, SGBDM.Replicateur.CurrentUser.Name);

                            m.Body += string.Format("Jeton utilisé : {0} sur le NUR {1}\r\n", SGBDM.Replicateur.CurrentUser.ProfilToken, SGBDM.Replicateur.CurrentService.NUR);
                        }
                        else
                            m.Body += string.Format("Licence ID : n/a");

                        m.Body += "\r\n--- Problème ---\r\n";
                        m.Body += LoadPack.Translate("Voir log si join");
                        m.Body += "\r\n--- Relevé d'informations systèmes ---\r\n";

                        StringBuilder infoSysOut = new StringBuilder();
                        // If collecting or formatting throws, the empty catch keeps whatever was
                        // appended before the failure, and the mail is still sent.
                        try
                        {
                            TemplateObjet.SystemInformations si = TemplateObjet.SystemInformations.Collect();
                            GC.Collect();

                            infoSysOut.Append("---- ");
                            infoSysOut.Append(LoadPack.Translate("Environnement"));
                            infoSysOut.AppendLine(" ----");
                            infoSysOut.AppendLine(LoadPack.StringFormat("Version OS : {0}", si.OSVersion.ToString()));
                            infoSysOut.AppendLine(LoadPack.StringFormat("Version Framework : {0}", si.FrameworkVersion.ToString()));
                            infoSysOut.AppendLine(LoadPack.StringFormat("Nom Netbios de la machine : {0}", si.sMachineName));
                            // TimeSpan.Hours excludes whole days, so an uptime of 1 day 3 hours
                            // shows as 3h.
                            infoSysOut.AppendLine(LoadPack.StringFormat("Démarée depuis : {0}h {1}m {2}s", si.tsDuration.Hours, si.tsDuration.Minutes, si.tsDuration.Seconds));

                            infoSysOut.AppendLine();
                            infoSysOut.Append("---- ");
                            infoSysOut.Append(LoadPack.Translate("Mémoire"));
                            infoSysOut.AppendLine(" ----");
                            infoSysOut.AppendLine(LoadPack.StringFormat("Mémoire physique disponible : {0} Mégas.", si.PhysicalMemory.ToString()));
                            infoSysOut.AppendLine(LoadPack.StringFormat("Mémoire swap occupée : {0:F2} %.", si.lSwapUsedMemory));
                            infoSysOut.AppendLine(LoadPack.StringFormat("Mémoire occupée par {1} : {0} Mégas.", (si.lAllocatedPolarisMemory / 1000000).ToString(), LoadPack.ProductName));

                            infoSysOut.AppendLine();
                            infoSysOut.Append("---- ");
                            infoSysOut.Append(LoadPack.Translate("Disques"));
                            infoSysOut.AppendLine(" ----");
                            infoSysOut.AppendLine(LoadPack.StringFormat("Taille des disques : {0} Gigas.", (si.lDisksSize / 1000).ToString()));
                            infoSysOut.AppendLine(LoadPack.StringFormat("Place disponible pour l'application : {0} Mégas.", si.lAppDiskSpace));
                            infoSysOut.AppendLine(LoadPack.StringFormat("Place disponible pour tmp : {0} Mégas.", si.lTmpDiskSpace));

                            infoSysOut.AppendLine();
                            infoSysOut.Append("---- ");
                        }
                        catch
                        {
                        }
                        m.Body += infoSysOut.ToString();

                        SendInternetMail send = new SendInternetMail("mail.support.example", SGBDM.Replicateur.CurrentUser.Email);
                        // On success the form closes; in every case the attachment stream is
                        // closed once sending ends.
                        send.Finish += delegate(Traitment Source2, Exception Error, ref bool ExceptionHandled)
                        {
                            if (Error == null)
                                this.Close();
                            if (this._Html != null)
                                this._Html.Close();
                        };
                        send.Send(this, m);

                    }
                    catch (Exception e2)
                    {
                        // Any failure while preparing the mail is logged and not shown to the
                        // user.
                        ULog.AppLog.Error(e2);
                    }
                };
                bgw.BeginExecute(this.FindForm());
            }
        }

        /// <summary>
        /// Reads the NoReturns XML carried in Message.StrErr and hands it to the next overload.
        /// </summary>
        public void ControlErreur(RepClient.RepMessage Message, Form Form, bool BClose)
        {
            NoReturns noReturns = SerializableXml<NoReturns>.LoadFromXML(Message.StrErr);
            this.ControlErreur(noReturns, Form, BClose);
        }

        public void ControlErreur(NoReturns noReturns, Form Form, bool BClose)
        {
            // Acts only when the result contains a "logapplicatif" entry; otherwise nothing is
            // shown.
            NoReturn noReturn = noReturns.ReturnNoReturn("logapplicatif");
            if (noReturn != null)
            {
                // A missing Tag is treated as Typeligne.Normal, which leads to the success
                // question.
                if (noReturn.Tag == null)
                    noReturn.Tag = Typeligne.Normal;

                this.ControlErreur(noReturns.ReturnNo_Interne("logapplicatif"), (Typeligne)noReturn.Tag, Form, BClose);
            }
        }

        /// <summary>
        /// Any Typeligne above zero takes the warning path; otherwise the user is asked, with No as
        /// the default button, whether to open the log.
        /// </summary>
        public void ControlErreur(string No_Log, Typeligne Typeligne, Form Form, bool BClose)
        {
            if (Typeligne > 0)
            {
                this.DisplayJournalForWarnings(No_Log, Form, BClose);
            }
            else
            {
                if
                (
                    (
                        MessageBox.Show
                        (
                            Form,
                            LoadResources.LoadPack.Translate("Traitement terminé avec succès! Voulez-vous consulter le journal du traitement?"),
                            LoadResources.LoadPack.Translate("Traitement terminé"),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk,
                            MessageBoxDefaultButton.Button2
                        )
                    )
                    == System.Windows.Forms.DialogResult.Yes
                )
                {
                    // Preselects the reported log before the form opens, so that GeneListe in
                    // ListeLog_Load selects it.
                    this.browse1.SelectReference = No_Log;

                    if (BClose)
                    {
                        // With BClose, the caller's form is closed when ApresParentReactive is
                        // raised, through ListeLog_ApresParentReactive.
                        this.ApresParentReactive += new EventHandler(this.ListeLog_ApresParentReactive);
                    }

                    this.ShowOwned(Form);
                }
                else
                {
                    if (BClose)
                    {
                        // If the user declines and BClose is set, the caller's form closes right
                        // away.
                        Form.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Like ControlErreur, but a successful result shows nothing and leaves Form open even when
        /// BClose is set.
        /// </summary>
        public void ControlErreurOnlyOnError(string No_Log, Typeligne Typeligne, Form Form, bool BClose)
        {
            if (Typeligne > 0)
            {
                this.DisplayJournalForWarnings(No_Log, Form, BClose);
            }
        }

        /// <summary>
        /// Asks, with Yes as the default, whether to open the log after errors; on Yes it opens
        /// this form owned by owner with noLog selected.
        /// </summary>
        public void DisplayJournalForWarnings(string noLog, Form owner, bool bClose)
        {
            if
            (
                (
                    MessageBox.Show
                    (
                        owner,
                        LoadResources.LoadPack.Translate("Le traitement demandé a provoqué des erreurs! Voulez-vous consulter le journal du traitement?"),
                        LoadResources.LoadPack.Translate("Vérification"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Hand,
                        MessageBoxDefaultButton.Button1
                    )
                )
                == System.Windows.Forms.DialogResult.Yes
            )
            {
                this.browse1.SelectReference = noLog;

                if (bClose)
                    this.ApresParentReactive += new EventHandler(this.ListeLog_ApresParentReactive);

                this.ShowOwned(owner);
            }
        }

        void ListeLog_ApresParentReactive(object sender, EventArgs e)
        {
            // Owner is the form passed to ShowOwned, so the reporting form closes along with this
            // one.
            this.Owner.Close();
        }

        private void ListeLog_Load(object sender, EventArgs e)
        {
            // The logs are listed on opening (selecting SelectReference, the log a treatment offers).
            this.browse1.GeneListe();
            // Builds the FilterBalise in the background from a direct reader, because rendering
            // needs it.
            Traitment bgw = new Traitment();
            RepGestionBase.Utilitaire.FilterBalise filterbalise = null;
            bgw.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader dr = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                dr.RawTraitement += delegate(SQLDirectReader Reader)
                {
                    filterbalise = new RepGestionBase.Utilitaire.FilterBalise(Reader, Parametre.CurrentUser.Params, SGBDM.Replicateur.CurrentRights, Application.StartupPath);
                };
                dr.Execute(Source);
            };
            bgw.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    // The filter is published only when building succeeded, and the log is loaded
                    // only if a row is selected at that point.
                    _FilterBalise = filterbalise;
                    if (browse1.SelectValide())
                    {
                        _Load((string)browse1.ChampDeReference);
                    }
                }
            };
            bgw.BeginExecute(this);
        }

        private void ListeLog_Shown(object sender, EventArgs e)
        {

            // Starts from a blank pane, then loads only if the filter is already available;
            // otherwise the completion handler in ListeLog_Load does the load.
            this.vWebBrowser1.DocumentText = "";
            if (this.browse1.SelectValide())
            {
                if (this._FilterBalise != null)
                    this._Load((string)this.browse1.ChampDeReference);
                else this.vWebBrowser1.DocumentText = "";
            }
            else
                this.vWebBrowser1.DocumentText = "";
        }

        /// <summary>
        /// Cancels every navigation except about:blank and hands the target to GestionHyperLiens.
        /// Setting DocumentText navigates through about:blank, which is why that one URL is let
        /// through.
        /// </summary>
        private void vWebBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (e.Url.AbsoluteUri != "about:blank")
            {
                if (this._FilterBalise != null)
                    this._FilterBalise.GestionHyperLiens(e.Url);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Reads the LogWriter for No_Log in the background and renders it on completion.
        /// </summary>
        private void _Load(string No_Log)
        {
            Traitment bgw = new Traitment();
            RepGestionBase.Utilitaire.LogWriter logWriter = null;
            bgw.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                SQLDirectReader dr = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
                dr.RawTraitement += delegate(SQLDirectReader Reader)
                {
                    logWriter = RepGestionBase.Utilitaire.LogWriter.Read(Reader, LienSGBDM.SGBDM.ListeConnexions.BaseSchema, No_Log);
                };
                dr.Execute(Source);
            };
            bgw.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    if (this._FilterBalise != null)
                    {
                        // _LogWriter is replaced only when a filter exists, so the stored log and
                        // the displayed page always change together.
                        this._LogWriter = logWriter;
                        this.vWebBrowser1.DocumentText = this._FilterBalise.Changement(_LogWriter.GenerationHtml(Parametre.CurrentUser.Params));
                    }
                }
                else this._LogWriter = null;
            };
            bgw.BeginExecute(this);
        }
    }

}
