/*
 * A lock-shaped toggle button that enables or disables a linked control, plus static helpers that
 * gate an action on the current user's rights. Checking the box tests Droit, and Question unless
 * it is Aucun, against the replicator's current rights. If the user holds them, the box unlocks at
 * once; otherwise a FormPW password form opens, and its later result either unlocks the box or
 * unchecks it. The static Autorisation overloads apply the same test without a control. On success
 * they send an authorization log entry to the replicator in a background Traitment, then run the
 * validation callback. On failure they open FormPW, which leads to logging and validation, or to
 * the cancel callback.
 */
using System;
using System.Windows.Forms;
using VegaControl;
using AvForm;
using IOLicence;
using RepCommon;
using RepGestionBase;
using LienSGBDM;
using RepGestionBase.Replication;
using TemplateObjet;
using DesignProgress;
using RepGestionBase.Utilitaire.MessageLog;
using RepClient;
using RepGestionBase.Utilitaire;

namespace LanveTo
{
    public class VBVerrou : VegaControl.VCheckBox
    {
        #region Propriétés

        /// <summary>
        /// When false, checking the box unlocks at once, with no rights test and no password form.
        /// </summary>
        private bool _Verification = true;
        private CSTRights _Droit = CSTRights.Aucun;
        /// <summary>
        /// Extra right that must also be held; Aucun means it is not tested.
        /// </summary>
        private CSTRights _Question = CSTRights.Aucun;
        /// <summary>
        /// The control whose Enabled state follows Checked; it may be null, in which case only the
        /// image changes.
        /// </summary>
        private Control _ControlVerrouille = null;
        /// <summary>
        /// One MsgLogin per instance; it is handed to every FormPW this control opens and filled
        /// with the user and requested right.
        /// </summary>
        private MsgLogin _MsgLogin = new MsgLogin();
        /// <summary>
        /// Holds two images: index 0 is the closed lock and index 1 the open lock, in the order the
        /// constructor adds them.
        /// </summary>
        private System.Windows.Forms.ImageList vIList;
        private System.ComponentModel.IContainer components = null;


        [System.ComponentModel.Browsable(false)]
        public MsgLogin MsgLogin { get { return _MsgLogin; } }

        [System.ComponentModel.Description("Droit associé pour vérification")]
        [System.ComponentModel.DefaultValue(typeof(CSTRights), "Aucun")]
        [System.ComponentModel.Category("Droit")]
        public CSTRights Droit { get { return _Droit; } set { _Droit = value; } }
        [System.ComponentModel.Description("Question associée pour vérification")]
        [System.ComponentModel.DefaultValue(typeof(CSTRights), "Aucun")]
        [System.ComponentModel.Category("Droit")]
        public CSTRights Question { get { return _Question; } set { _Question = value; } }

        [System.ComponentModel.Description("Demande un mot de passe avant le deverrouillage du champ")]
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Lien")]
        public bool Verification { get { return _Verification; } set { _Verification = value; } }

        [System.ComponentModel.Description("Contrôle à activer/désactiver")]
        [System.ComponentModel.Category("Lien")]
        public Control ControlVerrouille
        {
            get { return _ControlVerrouille; }
            set 
            { 
                _ControlVerrouille = value;
                // The setter aligns Enabled with the current Checked state straight away, so
                // assigning a control to an unchecked box disables it; the image and rights are
                // not touched here.
                if (Checked)
                {
                    if (_ControlVerrouille != null)
                    {
                        _ControlVerrouille.Enabled = true;
                    }
                }
                else
                {
                    if (_ControlVerrouille != null)
                    {
                        _ControlVerrouille.Enabled = false;
                    }
                }
            }
        }

        #endregion

        #region Event

        [System.ComponentModel.Description("Se produit avant la vérification par mot de passe")]
        [System.ComponentModel.Category("Lien")]
        public event EventHandler EvAvantVerification;

        [System.ComponentModel.Description("Se produit après le déverrouillage par mot de passe")]
        [System.ComponentModel.Category("Lien")]
        public event EventHandler EvApresDeverrouillage;
        #endregion
        /// <summary>
        /// Constructeur.
        /// </summary>
        public VBVerrou()
        {
            InitializeComponent();
            // Order matters: the closed image must land at index 0 and the open one at index 1,
            // because _ActionChecked and _Deverrouillage use those indexes.
            vIList.Images.Add(LoadResources.LoadPack.Images("VerrouFerme"));
            vIList.Images.Add(LoadResources.LoadPack.Images("VerrouOuvert"));
            // Applies the initial state through the same path as a user click; at this point no
            // control is linked yet.
            _ActionChecked();
        }
        /// <summary>
        /// VBVerrou_CheckedChanged
        /// </summary>
        private void VBVerrou_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both checking and unchecking, including the Checked = false set after a
            // rejected password form.
            _ActionChecked();
        }
        /// <summary>
        /// _ActionChecked
        /// </summary>
        private void _ActionChecked()
        {
            // In design mode the method does nothing, so the designer neither reads rights nor
            // opens a password form.
            if (Parametre.Params.DesignMode == true)
                return;

            if (Checked)
            {
                // Set before any prompt so that FormPW receives the right being requested.
                _MsgLogin.CSTRights = _Droit;
                bool Execute = true;

                if (_Verification)
                {
                    // Example: with Droit = X and Question = Aucun, only X must be in the current
                    // rights; with Question = Y, both X and Y must be held, otherwise unlocking
                    // waits for the password form.
                    if (SGBDM.Replicateur.CurrentRights.ContainsAll(_Droit) == true &&
                        (_Question == CSTRights.Aucun || SGBDM.Replicateur.CurrentRights.ContainsAll(_Question)) == true)
                    {  
                        // Empty branch: the rights are held, so Execute stays true.
                        ;
                    }
                    else
                    {
                        Execute = false;
                        // Execute stays false so this method does not unlock; the outcome is
                        // handled later in FormPW_ApresParentReactive.
                        _DemandeAutorisation();
                    }
                }

                if (Execute == true)
                {
                    // The user name and profile are recorded here only on the direct unlock path,
                    // not when FormPW is used.
                    _MsgLogin.Nom = SGBDM.Replicateur.CurrentUser.Name;
                    _MsgLogin.No_Profil = SGBDM.Replicateur.CurrentUser.No_Profil;

                    _Deverrouillage();
                }
            }
            else
            {
                // Unchecking relocks unconditionally: closed image, linked control disabled, and
                // no password asked.
                ImageIndex = 0;
                if (_ControlVerrouille != null)
                {
                    _ControlVerrouille.Enabled = false;
                }
            }

        }
        private void _DemandeAutorisation()
        {
            // Raised before the password form is created.
            if (EvAvantVerification != null)
                EvAvantVerification(this, EventArgs.Empty);

            FormPW formPW = new FormPW(_MsgLogin);
            // Each failed check builds a new FormPW with its own subscription.
            formPW.ApresParentReactive += new EventHandler(FormPW_ApresParentReactive);
            formPW.ShowOwned(FindForm());
        }
        private void _Deverrouillage()
        {
            // Resets the requested right to Droit before signalling the unlock.
            _MsgLogin.CSTRights = Droit;
            ImageIndex = 1;
            if (_ControlVerrouille != null)
            {
                _ControlVerrouille.Enabled = true;
                // Focus moves to the newly enabled control before EvApresDeverrouillage is raised.
                _ControlVerrouille.Focus();
            }

            if (EvApresDeverrouillage != null)
                EvApresDeverrouillage(this, EventArgs.Empty);
        }
        private void FormPW_ApresParentReactive(object sender, EventArgs e)
        {
            // OK unlocks. Any other result sets Checked = false, which raises CheckedChanged again
            // and runs the relock branch of _ActionChecked.
            if (((Form)sender).DialogResult == DialogResult.OK)
            {
                _Deverrouillage();
            }
            else
            {
                Checked = false;
            }


        }

        /// <summary>
        /// Vérification des droits dans le cadre d'une appliucation cliente.
        /// </summary>
        public static Boolean Autorisation(CSTRights Droit,
                                           CSTRights Question,
                                           Form Form,
                                           MsgLogin MsgLogin,
                                           TemplateDelegateP<object> ProcedureDeValidation,
                                           params object[] ContextData)
        {
            // Same as the full overload, with no cancel callback.
            return Autorisation(Droit, Question, Form, MsgLogin, ProcedureDeValidation, null, ContextData);
        }

        /// <summary>
        /// Vérification des droits dans le cadre d'une appliucation cliente.
        /// </summary>
        public static Boolean Autorisation(CSTRights Droit, 
                                           Form Form,
                                           MsgLogin MsgLogin,
                                           TemplateDelegateP<object> ProcedureDeValidation,
                                           params object[] ContextData)
        {
            // Only Droit is tested, since Question is passed as Aucun, and there is no cancel
            // callback.
            return Autorisation(Droit, CSTRights.Aucun, Form, MsgLogin, ProcedureDeValidation, null, ContextData);
        }

        /// <summary>
        /// Vérification des droits dans le cadre d'une appliucation cliente.
        /// </summary>
        public static Boolean Autorisation(CSTRights Droit, 
                                           CSTRights Question,
                                           Form Form,
                                           MsgLogin MsgLogin,
                                           TemplateDelegateP<object> ProcedureDeValidation,
                                           TemplateDelegateP<object> ProcedureCancel,
                                           params object[] ContextData)
        {
            // Callers sharing one MsgLogin are serialized while it is filled and the decision is
            // made; the background send and the password form's result happen after the lock is
            // released.
            lock (MsgLogin)
            {
                MsgLogin.Nom = SGBDM.Replicateur.CurrentUser.Name;
                MsgLogin.No_Profil = SGBDM.Replicateur.CurrentUser.No_Profil;
                MsgLogin.CSTRights = Droit;

                bool Execute = true;

                // The same rights test as the control path: Droit must be held, and Question too
                // unless it is Aucun.
                if (SGBDM.Replicateur.CurrentRights.ContainsAll(Droit) == true &&
                    (Question == CSTRights.Aucun || SGBDM.Replicateur.CurrentRights.ContainsAll(Question)) == true)
                {
                    ;
                }
                else
                {
                    Execute = false;
                    // The method returns false at once; the validation or cancel callback runs
                    // later from the form's handler.
                    _CodeAutorisation(MsgLogin, Form, ProcedureDeValidation, ProcedureCancel, ContextData);
                }

                if (Execute == true)
                {
                    // Déclenche le log de l'autorisation
                    InstInsToLog insToLog = new InstInsToLog(DateTime.Today,
                                                             SGBDM.Replicateur.CurrentToken.NoMagasin,
                                                             SGBDM.Replicateur.CurrentToken.CodeCaisse,
                                                             TypeLogApplicatif.LogAutorisation,
                                                             new Field("Datetime", StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
                                                             new Field("type", ((byte)TypeLogLog.Applicatif).ToString()),
                                                             new Field("TypeMessage", ((byte)TypeMessageLog.HTML).ToString()),
                                                             new Field("Message", new MsgSerialliseur(MsgLogin).ToXml()));

                    Traitment DesignThread = new Traitment();
                    DesignThread.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                    {
                        // The entry is sent for the current service's store; any answer other than
                        // Succeed is rethrown as a RepException inside the background work.
                        RepMessage Answer = SGBDM.SendToReplicateur(Source, insToLog, SGBDM.Replicateur.CurrentService.NoMagasin);
                        if (Answer.AnswerCode != RepAnswerStatus.Succeed)
                            throw new RepException(Answer);
                    };

                    // The callback runs from the completion handler without reading Error or
                    // ExceptionHandled.
                    DesignThread.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        if (ProcedureDeValidation != null)
                            ProcedureDeValidation(ContextData);

                    };

                    // Returns true as soon as the work has started, before the log is sent or
                    // ProcedureDeValidation has run.
                    DesignThread.BeginExecute(Form);
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// The callbacks and context are stored on the form, and the handler reads them back from
        /// formPW rather than from the parameters.
        /// </summary>
        private static void _CodeAutorisation(MsgLogin MsgLogin,
                                      Form Form,
                                      TemplateDelegateP<object> ProcedureDeValidation,
                                      TemplateDelegateP<object> ProcedureCancel,
                                      params object[] ContextData)
        {
            FormPW formPW = new FormPW(MsgLogin);
            formPW.ContextDatas = ContextData;
            formPW.ProcedureDeValidation = ProcedureDeValidation;
            formPW.ProcedureCancel = ProcedureCancel;
            formPW.ApresParentReactive += delegate(object sender, EventArgs e)
            {
                // OK logs the authorization the same way Autorisation does, then validates; any
                // other result only calls ProcedureCancel, if set, and writes no log.
                if (formPW.DialogResult == DialogResult.OK)
                {
                    // Déclenche le log de l'autorisation
                    InstInsToLog insToLog = new InstInsToLog(DateTime.Today,
                                                             SGBDM.Replicateur.CurrentToken.NoMagasin,
                                                             SGBDM.Replicateur.CurrentToken.CodeCaisse,
                                                             TypeLogApplicatif.LogAutorisation,
                                                             new Field("Datetime", StringSQL.FormatSQLDateTime(DateTime.UtcNow)),
                                                             new Field("type", ((byte)TypeLogLog.Applicatif).ToString()),
                                                             new Field("TypeMessage", ((byte)TypeMessageLog.HTML).ToString()),
                                                             new Field("Message", new MsgSerialliseur(MsgLogin).ToXml()));

                    Traitment DesignThread = new Traitment();
                    DesignThread.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                    {
                        RepMessage Answer = SGBDM.SendToReplicateur(Source, insToLog, SGBDM.Replicateur.CurrentService.NoMagasin);
                        if (Answer.AnswerCode != RepAnswerStatus.Succeed)
                            throw new RepException(Answer);
                    };

                    DesignThread.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        if (formPW.ProcedureDeValidation != null)
                            formPW.ProcedureDeValidation(formPW.ContextDatas);
                    };

                    // The form that owns the password dialog also hosts the background send.
                    DesignThread.BeginExecute(Form);
                }
                else
                {
                    // On cancel, ProcedureCancel receives the same ContextDatas that validation
                    // would have received.
                    if (formPW.ProcedureCancel != null)
                        formPW.ProcedureCancel(formPW.ContextDatas);
                }

            };
            // The handler is attached before the form is shown, so no result can be missed.
            formPW.ShowOwned(Form);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns vIList, so disposing it releases the lock images.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vIList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // vIList
            // 
            this.vIList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.vIList.ImageSize = new System.Drawing.Size(32, 32);
            this.vIList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // VBVerrou
            // 
            this.Appearance = System.Windows.Forms.Appearance.Button;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ImageList = this.vIList;
            this.Size = new System.Drawing.Size(32, 32);
            this.TabStop = false;
            this.CheckedChanged += new System.EventHandler(this.VBVerrou_CheckedChanged);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
