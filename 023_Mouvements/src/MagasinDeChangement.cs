/*
 * Shows a small modal dialog for choosing a new store through the avMagasin lookup. The result
 * defaults to Cancel. OK sets the result to OK only if the lookup's existence check passes.
 * Callers then read No_Magasin for the chosen code and Magasin for its displayed text.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;

#endregion

namespace Mouvements
{
    internal class MagasinDeChangement : VForm
    {
        private IContainer components;
        private VButtonTemplate vOk;
        private VButtonTemplate vAnnuler;
        private VLabel vLabel1;
        private VGroupBox vGroupBox1;
        private AvRechFile avMagasin;

        public MagasinDeChangement()
        {
            InitializeComponent();
            // Set after InitializeComponent, so closing the window by any path other than a
            // validated OK reports Cancel.
            DialogResult = DialogResult.Cancel;
        }

        public string No_Magasin
        {
            get { return avMagasin.Choix; }
        }

        public string Magasin
        {
            get { return avMagasin.Text; }
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            // If the check fails, the dialog stays open and DialogResult stays Cancel.
            if (avMagasin.CheckMustExist(true))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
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
            vOk = new VButtonTemplate();
            vAnnuler = new VButtonTemplate();
            vLabel1 = new VLabel();
            vGroupBox1 = new VGroupBox();
            avMagasin = new AvRechFile();
            vGroupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // vOk
            // 
            vOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vOk.ButtonTemplate = VButtonTemplateType.Ok;
            vOk.DialogResult = DialogResult.None;
            vOk.IconSize = 32;
            vOk.Image = null;
            vOk.ImageAlign = ContentAlignment.MiddleLeft;
            vOk.ImageFromIconPack = "Ok";
            vOk.Location = new Point(185, 80);
            vOk.MultiLineLabel = true;
            vOk.Name = "vOk";
            vOk.Size = new Size(75, 23);
            vOk.TabIndex = 1;
            vOk.Text = "&Valider";
            vToolTip.SetToolTip(vOk, "Valide les modifications et ferme la fenêtre");
            vOk.UseVisualStyleBackColor = true;
            vOk.Click += vOk_Click;
            // 
            // vAnnuler
            // 
            vAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vAnnuler.ButtonTemplate = VButtonTemplateType.Cancel;
            vAnnuler.DialogResult = DialogResult.Cancel;
            vAnnuler.IconSize = 32;
            vAnnuler.Image = null;
            vAnnuler.ImageAlign = ContentAlignment.MiddleLeft;
            vAnnuler.ImageFromIconPack = "Annuler";
            vAnnuler.Location = new Point(266, 80);
            vAnnuler.MultiLineLabel = true;
            vAnnuler.Name = "vAnnuler";
            vAnnuler.Size = new Size(75, 23);
            vAnnuler.TabIndex = 2;
            vAnnuler.Text = "&Annuler";
            vToolTip.SetToolTip(vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            vAnnuler.UseVisualStyleBackColor = true;
            vAnnuler.Click += vAnnuler_Click;
            // 
            // vLabel1
            // 
            vLabel1.BackColor = SystemColors.Control;
            vLabel1.ForeColor = SystemColors.WindowText;
            vLabel1.Location = new Point(6, 19);
            vLabel1.Name = "vLabel1";
            vLabel1.Size = new Size(133, 21);
            vLabel1.TabIndex = 0;
            vLabel1.Text = "&Nouveau magasin du bon";
            vLabel1.TextAlign = ContentAlignment.MiddleLeft;
            vToolTip.SetToolTip(vLabel1, "");
            // 
            // vGroupBox1
            // 
            vGroupBox1.BackColor = SystemColors.Control;
            vGroupBox1.Controls.Add(avMagasin);
            vGroupBox1.Controls.Add(vLabel1);
            vGroupBox1.Location = new Point(12, 12);
            vGroupBox1.Name = "vGroupBox1";
            vGroupBox1.Size = new Size(329, 59);
            vGroupBox1.TabIndex = 0;
            vGroupBox1.TabStop = false;
            vToolTip.SetToolTip(vGroupBox1, "");
            // 
            // avMagasin
            // 
            avMagasin.BackColor = SystemColors.Control;
            avMagasin.FormSize = new Size(0, 0);
            avMagasin.IgnoreRef = "";
            avMagasin.Location = new Point(173, 19);
            avMagasin.Name = "avMagasin";
            avMagasin.Size = new Size(150, 21);
            avMagasin.TabIndex = 1;
            avMagasin.TableToUse = AvRechFile.table.Magasin;
            vToolTip.SetToolTip(avMagasin, "");
            // 
            // MagasinDeChangement
            // 
            AcceptButton = vOk;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = vAnnuler;
            ClientSize = new Size(353, 115);
            Controls.Add(vGroupBox1);
            Controls.Add(vAnnuler);
            Controls.Add(vOk);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MagasinDeChangement";
            Text = "Changement de magasin";
            vToolTip.SetToolTip(this, "");
            vGroupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
