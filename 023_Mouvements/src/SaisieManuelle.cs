/*
 * Edits one existing transfer line, named by its line number, inside a shared OverallWorkEnv
 * supplied by the caller. The context comes either through the constructor or through
 * SetBrowseContext, and both switch the transfer into ModificationAvecAnnulation mode. On load, a
 * background Traitment reads the line, its model and level labels, the stores and a
 * WorkEnvironment, then fills the SaisieLigneTransfert control. Validation saves the parent
 * transfer through the replicator, commits and reloads it. Every close calls Rollback and clears
 * the modification mode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DesignProgress;
using static Mouvements.EnteteTransfert;
using Filters;
using InfosReaders;
using LoadResources;
using LienSGBDM;
using Mouvements.SaisieLignes.Transferts;
using piu_Transferts;
using RepClient;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateRecord;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements
{
    internal class SaisieManuelle : BrowseForm
    {
        /// <summary>
        /// Null until the load step has read the line; NumeroMAJ and saving both dereference it, so
        /// they need Load to have completed.
        /// </summary>
        private ManageTransfertLigne _ManageTransfertLigne;

        /// <summary>
        /// An empty value makes Load return at once, leaving the entry control uninitialised.
        /// </summary>
        private string _No_LigTra = "";

        /// <summary>
        /// Owned by the caller and shared with it; this form only toggles its transfer's mode and
        /// commits or rolls it back.
        /// </summary>
        private OverallWorkEnv _TransfertWork;

        private IContainer components;
        private VButtonTemplate vButtonAnnuler;
        private VButtonTemplate vButtonValider;
        private VCheckBox vCheckRester;
        private SaisieLigneTransfert saisieLigneTransfert1;

        #region Chargement

        public SaisieManuelle()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Sets the mode at once, so transfertWork and its Transfert must not be null.
        /// </summary>
        public SaisieManuelle(OverallWorkEnv transfertWork, string no_Ligtra) : this()
        {
            _TransfertWork = transfertWork;
            _TransfertWork.Transfert.ModificationAvecAnnulation = true;
            _No_LigTra = no_Ligtra;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal, for example
        /// O'Neil becomes O''Neil; a null value gives an empty string.
        /// </summary>
        private static string SqlLiteral(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        private void SaisieManuelle_Load(object sender, EventArgs e)
        {
            if (_No_LigTra == ""){return;}

            // Shared by both delegates: written on the worker side, read in the completion
            // handler. They stay empty when the query returns no row.
            string code_modele = "", niveau1 = "", niveau2 = "", niveau3 = "", niveau4 = "";

            Traitment t = new Traitment();
            // The line is read first because its NoCritmod is needed by the label query and by
            // WorkEnvironment creation.
            t.TraitmentProc += delegate(Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                SQLDirectReader ligneReader = new SQLDirectReader(SGBDM.ListeConnexions);
                ligneReader.RawTraitement += (Reader) =>
                {
                    _ManageTransfertLigne = _TransfertWork.Transfert.GetLigneByNoLigTra(
                        Reader, SGBDM.ListeConnexions, _No_LigTra);

                    // The nested reader reuses the outer reader's connection.
                    SQLDirectReader critmodReader = new SQLDirectReader(Reader.SQLConnection,
                        string.Format(
                            "SELECT m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle FROM critmod AS c" +
                            " LEFT JOIN modele AS m ON(m.no_modele = c.no_modele)" +
                            " LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1)" +
                            " LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2)" +
                            " LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3)" +
                            " LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4)" +
                            " WHERE no_critmod = '{0}'", SqlLiteral(_ManageTransfertLigne.NoCritmod)));
                    critmodReader.DatasTraitment += (Reader2, SqlDataResult) =>
                    {
                        // Only the first row is used; NULL columns, such as those from a LEFT JOIN
                        // with no match, become empty strings.
                        if (SqlDataResult.DataReader.Read())
                        {
                            code_modele = SqlDataResult.DataReader.IsDBNull(0) ? "" : SqlDataResult.DataReader.GetString(0);
                            niveau1 = SqlDataResult.DataReader.IsDBNull(1) ? "" : SqlDataResult.DataReader.GetString(1);
                            niveau2 = SqlDataResult.DataReader.IsDBNull(2) ? "" : SqlDataResult.DataReader.GetString(2);
                            niveau3 = SqlDataResult.DataReader.IsDBNull(3) ? "" : SqlDataResult.DataReader.GetString(3);
                            niveau4 = SqlDataResult.DataReader.IsDBNull(4) ? "" : SqlDataResult.DataReader.GetString(4);
                        }
                    };
                    critmodReader.Execute(Reader, new object[0]);
                };
                ligneReader.Execute(Source, new object[0]);

                // The stores are loaded before the WorkEnvironment because they are passed into
                // it.
                _TransfertWork.Magasins = InfosMagasin.CreateFromBase(Source, SGBDM.ListeConnexions, null);

                // ContextReturnData carries the WorkEnvironment to the completion handler, which
                // casts it back.
                Source.ContextReturnData = WorkEnvironment.CreateForNoCritmod(
                    Source, SGBDM.ListeConnexions, _TransfertWork.Magasins,
                    _TransfertWork.Transfert, _ManageTransfertLigne.NoCritmod);
            };
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                // When the load fails, the control is left uninitialised.
                if (Error == null)
                {
                    saisieLigneTransfert1.InitialiseControl(
                        (WorkEnvironment) Source.ContextReturnData, _ManageTransfertLigne);

                    saisieLigneTransfert1.RetrieveMagasins();
                    saisieLigneTransfert1.TextModele(code_modele, niveau1, niveau2, niveau3, niveau4);
                }
            };
            t.BeginExecute(((Control)this).FindForm(), new object[0]);
        }
        #region Infos et erreurs

        public string NumeroMAJ
        {
            get
            {
                return _ManageTransfertLigne.NoLigneTransfert;
            }
        }

        #endregion

        #region Gestion des affichages

        /// <summary>
        /// Opened by the transfer lines list: { OverallWorkEnv, no_ligtra, list window }.
        /// </summary>
        public override void SetBrowseContext(object Data)
        {
            // Data must be an object array whose first entry is the OverallWorkEnv and whose
            // second is the line number as a string; any further entry is not read here.
            object[] values = (object[])Data;
            _TransfertWork = (OverallWorkEnv)values[0];
            _TransfertWork.Transfert.ModificationAvecAnnulation = true;
            _No_LigTra = (string)values[1];
        }

        protected override Instruction InstructionDelete(string reference, string Quarantaine)
        {
            return null;
        }

        public override void SetAgainFlag(bool Value)
        {
            vCheckRester.Checked = Value;
        }

        /// <summary>
        /// The single Rester checkbox decides both whether the browse framework may come back and
        /// whether this form asks to be recalled.
        /// </summary>
        public override bool GetCanGetBack()
        {
            return vCheckRester.Checked;
        }

        public override bool GetIfWantToBeRecalled()
        {
            return GetCanGetBack();
        }

        public override void InitGetBack()
        {
            // _No_Interne comes from the base form. When it is empty, the caption is left
            // unchanged and only the visibility is updated.
            if (_No_Interne == null || _No_Interne.ToString() == "")
            {
                if (vCheckRester.Checked)
                    vCheckRester.Visible = true;
                else
                    vCheckRester.Visible = false;

                return;
            }

            vCheckRester.Text = LoadPack.Translate("Ligne de transfert suivante");
            vToolTip.SetToolTip(vCheckRester, LoadPack.Translate("Ordonne au programme de revenir sur une page de modification de la ligne sélectionnée suivante après la validation de celle-ci"));

            // The box is visible only if it is already checked, so a hidden, unchecked box cannot
            // be checked from here.
            if (vCheckRester.Checked)
                vCheckRester.Visible = true;
            else
                vCheckRester.Visible = false;
        }
        #endregion

        private bool CheckData()
        {
            if (!saisieLigneTransfert1.CheckData()) {return false;}
            return true;
        }

        private void vButtonValider_Click(object sender, EventArgs e)
        {
            // Called before CheckData, so validation runs on the control's state after this call.
            saisieLigneTransfert1.AnnuleSaisie();

            if (CheckData())
            {
                Traitment t = new Traitment();
                t.TraitmentProc += Record_TraitmentProc;
                t.TraitmentComplete += Record_TraitmentComplete;
                // The save runs as a background Traitment owned by this form; the two handlers
                // below continue it.
                t.BeginExecute((Form) this, new object[0]);
            }
        }

        private void Record_TraitmentProc(Traitment Source, TemplateObjet.ProgressStats Stats)
        {
            // False means no reload failure. It is set first because the completion handler casts
            // it to bool whatever happens later.
            Source.ContextReturnData = false;

            // Any answer other than Succeed throws RepException, which skips both the commit and
            // the reload.
            RepMessage Message = SGBDM.SendToReplicateur(Source, _ManageTransfertLigne.TransfertParent.Enregistrer(Source, SGBDM.ListeConnexions));

            if (Message.AnswerCode == RepAnswerStatus.Succeed)
            {
                // The commit comes before the reload, so a reload failure cannot undo the saved
                // state; _EngOk is a flag inherited from the base form.
                _TransfertWork.Transfert.Commit();
                _EngOk = true;

                try
                {
                    _ManageTransfertLigne.TransfertParent.ChargerTransfert(
                        Source, SGBDM.ListeConnexions, _ManageTransfertLigne.TransfertParent.NoTransfert);
                }
                catch (Exception exc)
                {
                    // A reload failure after a successful save sets the flag to true, so
                    // completion still closes the form with OK while the error is reported.
                    Source.ContextReturnData = true;
                    throw new Exception(LoadPack.Translate("Erreur au rechargement du transfert."), exc);
                }
            }
            else
                throw new RepException(Message);
        }

        private void Record_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // The form closes with OK on success or when only the reload failed; any other error
            // leaves it open for correction.
            if (Error == null || (bool)Source.ContextReturnData)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void vButtonAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SaisieManuelle_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, whether through Cancel, Valider or the window frame, and resets
            // the mode set by the constructor or SetBrowseContext.
            _TransfertWork.Transfert.Rollback();
            _TransfertWork.Transfert.ModificationAvecAnnulation = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            vButtonValider = new VButtonTemplate();
            vButtonAnnuler = new VButtonTemplate();
            vCheckRester = new VCheckBox();
            saisieLigneTransfert1 = new SaisieLigneTransfert();
            SuspendLayout();
            // 
            // vButtonValider
            // 
            vButtonValider.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vButtonValider.ButtonTemplate = VButtonTemplateType.Ok;
            vButtonValider.DialogResult = DialogResult.OK;
            vButtonValider.IconSize = 32;
            vButtonValider.Image = null;
            vButtonValider.ImageAlign = ContentAlignment.MiddleLeft;
            vButtonValider.ImageFromIconPack = "Ok";
            vButtonValider.Location = new Point(696, 203);
            vButtonValider.MultiLineLabel = true;
            vButtonValider.Name = "vButtonValider";
            vButtonValider.Size = new Size(75, 23);
            vButtonValider.TabIndex = 2;
            vButtonValider.Text = "&Valider";
            vToolTip.SetToolTip(vButtonValider, "Valide les modifications et ferme la fenêtre");
            vButtonValider.UseVisualStyleBackColor = true;
            vButtonValider.Click += new EventHandler(vButtonValider_Click);
            // 
            // vButtonAnnuler
            // 
            vButtonAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vButtonAnnuler.ButtonTemplate = VButtonTemplateType.Annuler;
            vButtonAnnuler.DialogResult = DialogResult.Cancel;
            vButtonAnnuler.IconSize = 32;
            vButtonAnnuler.Image = null;
            vButtonAnnuler.ImageAlign = ContentAlignment.MiddleLeft;
            vButtonAnnuler.ImageFromIconPack = "Annuler";
            vButtonAnnuler.Location = new Point(777, 203);
            vButtonAnnuler.MultiLineLabel = true;
            vButtonAnnuler.Name = "vButtonAnnuler";
            vButtonAnnuler.Size = new Size(75, 23);
            vButtonAnnuler.TabIndex = 3;
            vButtonAnnuler.Text = "&Annuler";
            vToolTip.SetToolTip(vButtonAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            vButtonAnnuler.UseVisualStyleBackColor = true;
            vButtonAnnuler.Click += new EventHandler(vButtonAnnuler_Click);
            // 
            // vCheckRester
            // 
            vCheckRester.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            vCheckRester.AutoSize = true;
            vCheckRester.BackColor = Color.Transparent;
            vCheckRester.ImageFromIconPack = null;
            vCheckRester.Location = new Point(12, 207);
            vCheckRester.Name = "vCheckRester";
            vCheckRester.Size = new Size(167, 17);
            vCheckRester.TabIndex = 1;
            vCheckRester.Text = "&Rester en saisie des transferts";
            vToolTip.SetToolTip(vCheckRester, "");
            vCheckRester.UseVisualStyleBackColor = true;
            // 
            // saisieLigneTransfert1
            // 
            saisieLigneTransfert1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            saisieLigneTransfert1.DisplayRealQty = false;
            saisieLigneTransfert1.Location = new Point(12, 12);
            saisieLigneTransfert1.Name = "saisieLigneTransfert1";
            saisieLigneTransfert1.Size = new Size(840, 185);
            saisieLigneTransfert1.TabIndex = 4;
            vToolTip.SetToolTip(saisieLigneTransfert1, "");
            // 
            // SaisieManuelle
            // 
            AcceptButton = vButtonValider;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = vButtonAnnuler;
            ClientSize = new Size(864, 238);
            Controls.Add(saisieLigneTransfert1);
            Controls.Add(vCheckRester);
            Controls.Add(vButtonValider);
            Controls.Add(vButtonAnnuler);
            MinimumSize = new Size(550, 265);
            Name = "SaisieManuelle";
            Text = "Saisie manuelle des mises à jour des lignes de transferts";
            vToolTip.SetToolTip(this, "");
            FormClosed += new FormClosedEventHandler(SaisieManuelle_FormClosed);
            Load += new EventHandler(SaisieManuelle_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
