/*
 * A dialog that takes a supplier, a start and end date and a positive amount, then sends a
 * replication instruction built from them through a Traitment. The OK handler checks the input
 * first and stops on any error. It then builds the instruction and hands it to a worker step that
 * sends it and turns a non-successful answer into an exception. A completion step shows the
 * returned journal only when no error was raised.
 */
using System;
using System.Windows.Forms;
using AvTextBox;
using AvForm;
using DesignProgress;
using TemplateObjet;
using ArgumentException = System.ArgumentException;
using IndexOutOfRangeException = System.IndexOutOfRangeException;

namespace Mouvements.RemiseArriere
{
    public class RemiseArriereFrom : VForm
    {
        private System.ComponentModel.IContainer components;
        private VegaControl.Templates.VButtonTemplate vAnnuler;
        private VegaControl.Templates.VButtonTemplate vOk;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage vTabPage1;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VNumericUpDown vMontant;
        private AvRechFile avFournisseur;
        private AvDate avDateFin;
        private AvDate avDateDeb;
        private VegaControl.VLabel vLabel1;

        public RemiseArriereFrom()
        {
            InitializeComponent();
            // Runs after InitializeComponent because vMontant only exists once that call has
            // created it; the number of decimals follows the current user's settings.
            vMontant.DecimalPlaces = Parametre.CurrentUser.Params.Comportement.TailleDecimal;
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            bool Erreur = false;
            // Erreur only gathers failures, so the amount check still runs when the supplier check
            // fails.
            if (!avFournisseur.CheckMustExist(true))
                Erreur = true;
            if (vMontant.Value <= 0)
            {
                VCtrlHotSpot hs = new VCtrlHotSpot(vMontant, "Vous devez renseigner le montant");
                Erreur = true;
            }

            // Si une erreur apparait dans la saisi, on sort immédiatement
            if (Erreur)
                return;

            // Shared by both handlers below: the worker step sets it and the completion step reads
            // it.
            RepClient.RepMessage msg = null;
            // The arguments are, in order, the supplier choice, both dates with their time part
            // removed, and the amount.
            RepGestionBase.Replication.InstructionTache ct =
                    new RepGestionBase.Replication.InstructionTache(
                    "quaveZa.RemiseArriere.InsRemise, piu-ChangePrices",
                    new object[]
                        {avFournisseur.Choix, avDateDeb.Date.Date, avDateFin.Date.Date, vMontant.Value});
            ct.InitialisationTable(new[] {"article", "detmvt", "mvtdet", "detvte"});

            Traitment UpdatePrix = new Traitment();
            UpdatePrix.TraitmentProc += (Source, Stats) =>
            {
                // If the answer code is anything but Succeed, the exception reaches the completion
                // step as Error, so no journal is shown.
                msg = LienSGBDM.SGBDM.SendToReplicateur(Source, ct);
                if (msg.AnswerCode != RepClient.RepAnswerStatus.Succeed)
                    throw new RepGestionBase.RepException(msg);
            };
            UpdatePrix.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                    LienSGBDM.Journal.ViewJournal(msg, this, true, false, true);
            };
            UpdatePrix.BeginExecute(this);
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
            this.vOk = new VegaControl.Templates.VButtonTemplate();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.vTabPage1 = new VegaControl.VTabPage();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vMontant = new VegaControl.VNumericUpDown();
            this.avFournisseur = new AvTextBox.AvRechFile();
            this.avDateFin = new AvForm.AvDate();
            this.avDateDeb = new AvForm.AvDate();
            this.vLabel1 = new VegaControl.VLabel();
            this.vTabControl1.SuspendLayout();
            this.vTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vAnnuler
            // 
            this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Close;
            this.vAnnuler.Location = new System.Drawing.Point(271, 180);
            this.vAnnuler.Name = "vAnnuler";
            this.vAnnuler.TabIndex = 0;
            this.vToolTip.SetToolTip(this.vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            this.vAnnuler.UseVisualStyleBackColor = true;
            this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
            // 
            // vOk
            // 
            this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Normal;
            this.vOk.Location = new System.Drawing.Point(190, 180);
            this.vOk.Name = "vOk";
            this.vOk.TabIndex = 1;
            this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
            this.vOk.UseVisualStyleBackColor = true;
            this.vOk.Click += new System.EventHandler(this.vOk_Click);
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
            this.vTabControl1.Size = new System.Drawing.Size(334, 162);
            this.vTabControl1.TabIndex = 2;
            this.vToolTip.SetToolTip(this.vTabControl1, "");
            // 
            // vTabPage1
            // 
            this.vTabPage1.Controls.Add(this.vLabel4);
            this.vTabPage1.Controls.Add(this.vLabel3);
            this.vTabPage1.Controls.Add(this.vLabel2);
            this.vTabPage1.Controls.Add(this.vMontant);
            this.vTabPage1.Controls.Add(this.avFournisseur);
            this.vTabPage1.Controls.Add(this.avDateFin);
            this.vTabPage1.Controls.Add(this.avDateDeb);
            this.vTabPage1.Controls.Add(this.vLabel1);
            this.vTabPage1.Location = new System.Drawing.Point(4, 22);
            this.vTabPage1.Name = "vTabPage1";
            this.vTabPage1.Size = new System.Drawing.Size(326, 136);
            this.vTabPage1.TabIndex = 0;
            this.vTabPage1.Text = "Remises arrières";
            this.vToolTip.SetToolTip(this.vTabPage1, "");
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(18, 101);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(105, 21);
            this.vLabel4.TabIndex = 7;
            this.vLabel4.Text = "Montant de la remise";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel4, "");
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(18, 74);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(105, 21);
            this.vLabel3.TabIndex = 6;
            this.vLabel3.Text = "Date de fin";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel3, "");
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(18, 47);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(105, 21);
            this.vLabel2.TabIndex = 5;
            this.vLabel2.Text = "Date de début";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel2, "");
            // 
            // vMontant
            // 
            this.vMontant.BackColor = System.Drawing.SystemColors.Window;
            this.vMontant.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vMontant.Location = new System.Drawing.Point(129, 101);
            this.vMontant.Maximum = new decimal(new int[] {
            -727379968,
            232,
            0,
            0});
            this.vMontant.Name = "vMontant";
            this.vMontant.Size = new System.Drawing.Size(101, 21);
            this.vMontant.TabIndex = 4;
            this.vToolTip.SetToolTip(this.vMontant, "");
            // 
            // avFournisseur
            // 
            this.avFournisseur.BackColor = System.Drawing.SystemColors.Control;
            this.avFournisseur.FormSize = new System.Drawing.Size(0, 0);
            this.avFournisseur.IgnoreRef = "";
            this.avFournisseur.Location = new System.Drawing.Point(129, 20);
            this.avFournisseur.Name = "avFournisseur";
            this.avFournisseur.Size = new System.Drawing.Size(176, 21);
            this.avFournisseur.TabIndex = 3;
            this.avFournisseur.TableToUse = AvTextBox.AvRechFile.table.FOURNISSEUR;
            this.vToolTip.SetToolTip(this.avFournisseur, "");
            // 
            // avDateFin
            // 
            this.avDateFin.BackColor = System.Drawing.SystemColors.Control;
            this.avDateFin.DateMin = this.avDateDeb;
            this.avDateFin.LimiteDate = true;
            this.avDateFin.LimiteMois = true;
            this.avDateFin.Location = new System.Drawing.Point(129, 74);
            this.avDateFin.Name = "avDateFin";
            this.avDateFin.Size = new System.Drawing.Size(101, 21);
            this.avDateFin.TabIndex = 2;
            this.vToolTip.SetToolTip(this.avDateFin, "");
            // 
            // avDateDeb
            // 
            this.avDateDeb.BackColor = System.Drawing.SystemColors.Control;
            this.avDateDeb.DateMin = null;
            this.avDateDeb.LimiteDate = true;
            this.avDateDeb.LimiteMois = true;
            this.avDateDeb.Location = new System.Drawing.Point(129, 47);
            this.avDateDeb.Name = "avDateDeb";
            this.avDateDeb.Size = new System.Drawing.Size(101, 21);
            this.avDateDeb.TabIndex = 1;
            this.vToolTip.SetToolTip(this.avDateDeb, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(18, 20);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(105, 21);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Fournisseur";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vToolTip.SetToolTip(this.vLabel1, "");
            // 
            // RemiseArriereFrom
            // 
            this.AcceptButton = this.vOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.vAnnuler;
            this.ClientSize = new System.Drawing.Size(358, 215);
            this.Controls.Add(this.vTabControl1);
            this.Controls.Add(this.vOk);
            this.Controls.Add(this.vAnnuler);
            this.Name = "RemiseArriereFrom";
            this.Text = "Calcul des remises arrières ";
            this.vToolTip.SetToolTip(this, "");
            this.vTabControl1.ResumeLayout(false);
            this.vTabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
