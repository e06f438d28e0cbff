/*
 * Closes a day of sales for the sale header held in InfoVente once the user confirms. When bank
 * remittance management is on, the closing step is handed to an authorization check, which opens a
 * remittance window; closing continues only when that window ends without Cancel. Otherwise the
 * closing step runs at once. It runs inside a background Traitment that calls the controlevente
 * SQL function, marks the entvte row as finished through the replicator, and then produces
 * whichever reports and device actions the sale options enable. _vForm and _InfoVente are set by
 * each public entry point and read later by every callback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using LoadResources;
using TemplateObjet;
using LienSGBDM;
using EditionsSpec.Brouillard;
using RepGestionSQL;
using RepGestionBase;
using quaveZa;
using RepGestionBase.Utilitaire.TacheCron;
using RepGestionBase.Utilitaire.MessageLog;
using LanveTo;
using ImpressionDirect;
using DesignProgress;
using AvForm;
using Filters;
using Parametre;
using IOLicence;
using EditionsSpec.FeuilleJournee;
using RepGestionBase.Replication;
using RepClient;
using VReport;

namespace Ventes.GestionVente
{
    public class FinJournee
    {
        /// <summary>
        /// Overwritten by each call to Run or RemiseEnBanque, so a second call before a pending
        /// callback fires changes what that callback works on.
        /// </summary>
        private InfoVente _InfoVente = null;
        private VForm _vForm = null;
        /// <summary>
        /// The same instance is passed to the authorization check and to the remittance window's
        /// browse context.
        /// </summary>
        private MsgLogin _MsgLogin = new MsgLogin();

        public FinJournee()
        {
        }

        #region Public Member

        /// <summary>
        /// Nothing happens unless the user answers OK; the default button is Cancel, so pressing
        /// Enter does not close the day.
        /// </summary>
        public void Run(VForm vForm, InfoVente InfoVente)
        {
            _vForm = vForm;
            _InfoVente = InfoVente;

            // Demande de tout fermer....

            if (MessageBox.Show(_vForm, LoadPack.Translate("Après \"la fin de journée\" la journée de ventes ne sera plus modifiable par un poste caisse!" +
                                                        "\nVoulez-vous continuer?"),
                                        LoadPack.Translate("Attention"),
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.OK)
            {
                if (ParamVente.OptionVente.GestionRemiseBanque)
                {
                    // The continuation is handed over as the _ActionFondCaisse callback with the
                    // Ferme and Supprime rights; the returned value is not used here.
                    if (LanveTo.VBVerrou.Autorisation(CSTRights.Ferme, CSTRights.Supprime, _vForm, _MsgLogin, _ActionFondCaisse))
                    {
                    }
                }
                else _SuiteApresRemiseBanque();                
            }
        }

        /// <summary>
        /// Opens the remittance window on its own: _ActionFondCaisseSeule does not subscribe to
        /// ApresParentReactive, so the day is not closed afterwards.
        /// </summary>
        public void RemiseEnBanque(VForm vForm, InfoVente InfoVente)
        {
            _vForm = vForm;
            _InfoVente = InfoVente;

            if (LanveTo.VBVerrou.Autorisation(CSTRights.Ferme, CSTRights.Supprime, _vForm, _MsgLogin, _ActionFondCaisseSeule))
            {
            }
        }

        #endregion


        #region Préparation remise banque

        /// <summary>
        /// Chooses the standard or the blind remittance window from EnAveugle; the Parametre array
        /// is ignored.
        /// </summary>
        private void _ActionFondCaisse(params Object[] Parametre)
        {
            if (!ParamVente.OptionVente.EnAveugle)
            {
                RemiseBanque RemiseBanque = new RemiseBanque();

                VForm vForm = RemiseBanque.CreateRecordWindow(_vForm);
                vForm.Owner = this._vForm;

                // This subscription is what carries the flow on to the closing step once the
                // remittance window hands control back.
                vForm.ApresParentReactive += new System.EventHandler(Window_ApresParentReactive);

                // The browse context is set before LoadData, which loads the remittance for the
                // sale header number.
                RemiseBanque.SetBrowseContext(_InfoVente, _MsgLogin);
                RemiseBanque.LoadData(_InfoVente.No_EntVte);
            }
            else
            {
                RBAvengle RemiseBanque = new RBAvengle();

                VForm vForm = RemiseBanque.CreateRecordWindow(_vForm);
                vForm.Owner = this._vForm;

                vForm.ApresParentReactive += new System.EventHandler(Window_ApresParentReactive);

                RemiseBanque.SetBrowseContext(_InfoVente, _MsgLogin);
                RemiseBanque.LoadData(_InfoVente.No_EntVte);
            }
        }

        private void _ActionFondCaisseSeule(params Object[] Parametre)
        {
            if (!ParamVente.OptionVente.EnAveugle)
            {
                RemiseBanque RemiseBanque = new RemiseBanque();

                VForm vForm = RemiseBanque.CreateRecordWindow(_vForm);
                vForm.Owner = this._vForm;

                RemiseBanque.SetBrowseContext(_InfoVente, _MsgLogin);
                RemiseBanque.LoadData(_InfoVente.No_EntVte);
            }
            else
            {
                RBAvengle RemiseBanque = new RBAvengle();

                VForm vForm = RemiseBanque.CreateRecordWindow(_vForm);
                vForm.Owner = this._vForm;

                RemiseBanque.SetBrowseContext(_InfoVente, _MsgLogin);
                RemiseBanque.LoadData(_InfoVente.No_EntVte);
            }
        }
     

        /// <summary>
        /// Only a result other than Cancel continues; for example, if the user cancels the
        /// remittance, the day stays open and nothing is printed.
        /// </summary>
        void Window_ApresParentReactive(object sender, System.EventArgs e)
        {
            if (((VForm)sender).DialogResult != System.Windows.Forms.DialogResult.Cancel)
            {
                _SuiteApresRemiseBanque();
            }
        }
        #endregion

        private void _SuiteApresRemiseBanque()
        {
            // A one-store list, reused for the Z print and for both report filters.
            List<string> listmag = new List<string>();
            listmag.Add(_InfoVente.No_Magasin);

            Traitment Traitment = new Traitment();
            // Runs inside the Traitment; Source is passed to every SQL, replication and printing
            // call so they report against this progress.
            Traitment.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                // à chaque caisse, on informe que c'est terminée
                // ce qui à pour effet de provoquer les imrpessions et consolider le stock

                string Query = string.Format("SELECT controlevente({0})", _InfoVente.No_EntVte);

                SQLDirectReader SQLDirectReader = new SQLDirectReader(SGBDM.ListeConnexions, Query);

                // Stays empty if the query returns no row; if several rows come back, the last one
                // wins.
                string Controle = "";
                SQLDirectReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Controle = SqlDataResult.DataReader.GetString(0);
                    }
                };

                SQLDirectReader.Execute(Source);


                // One update sets findejournee to true and stores the control string on the sale
                // header row.
                InstructionUpdate instUpdate = new InstructionUpdate("entvte", new Field[] { new Field("findejournee", true),new Field("controle", Controle) }, _InfoVente.No_EntVte);

                // The update goes through the replicator for the store; any answer other than
                // Succeed throws, which skips all printing below and reaches TraitmentComplete as
                // Error.
                RepMessage Answer = SGBDM.SendToReplicateur(Source, instUpdate, _InfoVente.No_Magasin);
                if (Answer.AnswerCode != RepAnswerStatus.Succeed)
                {
                    throw new RepException(Answer);
                }

                if (ParamVente.OptionVente.SortieZ)
                {
                    // The from and to dates are both the sale date, and the from and to registers
                    // are both this register, so the Z covers exactly one register on one day.
                    ParamIDirect.OptionIDirect.PortTicket.PrintZ(_InfoVente.Date_Vte, _InfoVente.Date_Vte, listmag, false,
                        _InfoVente.Caisse, _InfoVente.Caisse, ParamVente.OptionVente.SortieBanque, ParamVente.OptionVente.Bons, ParamVente.OptionVente.RemiseEs, Source);
                }

                if (ParamVente.OptionVente.SortieBouillard)
                {
                    BrouillardCaisse brouillard = new BrouillardCaisse(Parametre.CurrentUser.Params);

                    // Flags start empty and each enabled option adds one; for example,
                    // Detailcaisse and ZA4 on give Bdd_Caisse | HasZA4.
                    CronArgsBrouillard.BrouillardOptions bOption = (CronArgsBrouillard.BrouillardOptions)0;

                    if (ParamVente.OptionVente.Detailcaisse)
                    {
                        bOption |= CronArgsBrouillard.BrouillardOptions.Bdd_Caisse;
                    }

                    if (ParamVente.OptionVente.ClientBrouillard)
                    {
                        bOption |= CronArgsBrouillard.BrouillardOptions.Bdd_CodeClient;
                    }

                    if (ParamVente.OptionVente.ZA4)
                    {
                        bOption |= CronArgsBrouillard.BrouillardOptions.HasZA4;
                    }

                    if (ParamVente.OptionVente.DetailVendeur)
                    {
                        bOption |= CronArgsBrouillard.BrouillardOptions.DetailVendeur;
                    }

                    if (ParamVente.OptionVente.DocComptable)
                    {
                        bOption |= CronArgsBrouillard.BrouillardOptions.ExportComptable;
                    }

                    brouillard.BrouillardOptions = bOption;
                    // Filters on the same single day, single register and single store as the Z
                    // print.
                    brouillard.Filters = FilterComponent.CreateForEntvte(SGBDM.ListeConnexions, Parametre.CurrentUser.Params, _InfoVente.Date_Vte, _InfoVente.Date_Vte, false,
                        _InfoVente.Caisse, _InfoVente.Caisse, listmag);

                    // The report is built and previewed over the main window, not over the closing
                    // form.
                    LienSGBDM.Impressions.VReporter.BuildAndPreview(WindowsManager.Manager.MainWindow, brouillard, LoadPack.CurrentCulture);
                }

                if (ParamVente.OptionVente.SortieFeuilleJournee)
                {
                    // Unlike the brouillard, the day sheet receives Source through its front-end
                    // context.
                    FeuilleJournee feuilleJournee = new FeuilleJournee(new ContexteFrontEnd(Source));
                    
                    feuilleJournee.Filter = FilterComponent.CreateForEntvte(SGBDM.ListeConnexions, Parametre.CurrentUser.Params, _InfoVente.Date_Vte, _InfoVente.Date_Vte, false,
                        _InfoVente.Caisse, _InfoVente.Caisse, listmag);

                    LienSGBDM.Impressions.VReporter.BuildAndPreview(WindowsManager.Manager.MainWindow, feuilleJournee, LoadPack.CurrentCulture);
                }

                // The drawer is opened last, after every selected report has been handled.
                if (ParamVente.OptionVente.OpenTiroirFin)
                {
                    ParamIDirect.OptionIDirect.PortTiroir.OpenTiroir(Source);
                }
            };
            Traitment.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref Boolean ExceptionHandled)
            {
                // The form is closed only on success; after an error it stays open, and
                // ExceptionHandled is left as it is.
                if (Error == null) _vForm.Kill();
            };

            // Starts the work against the calling form; _SuiteApresRemiseBanque returns without
            // waiting for it to finish.
            Traitment.BeginExecute(_vForm);
        }
    }
}
