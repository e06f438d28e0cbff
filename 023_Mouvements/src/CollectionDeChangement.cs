/*
 * Asks the user to pick a new collection through a search field bound to the collection table, and
 * exposes the chosen code and text to the caller through No_Collection and Collection. The
 * constructor sets the result to Cancel, so closing the window any way other than through a
 * validated OK reports a cancel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using AvTextBox;
using LoadResources;
using RepGestionBase;
using RepGestionSQL;
using VegaControl;
using VegaControl.Templates;

namespace Mouvements
{
    internal class CollectionDeChangement : AvForm.VForm
    {
        private IContainer components;
        private VButtonTemplate vOk;
        private VButtonTemplate vAnnuler;
        private VLabel vLabel1;
        private VGroupBox vGroupBox1;
        private AvRechFile avCollection;

        public CollectionDeChangement()
        {
            InitializeComponent();
            // Set after InitializeComponent so that the caller reads Cancel unless vOk_Click later
            // sets OK.
            DialogResult = DialogResult.Cancel;
        }

        public string No_Collection
        {
            get { return avCollection.Choix; }
        }

        public string Collection
        {
            get { return avCollection.Text; }
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            // If the entered collection fails the existence check, the method returns before any
            // result is set and the dialog stays open for another try.
            if (!avCollection.CheckMustExist(true))
                return;

            DialogResult = DialogResult.OK;

            Close();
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
            avCollection = new AvRechFile();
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
            vOk.Click += new EventHandler(vOk_Click);
            // 
            // vAnnuler
            // 
            vAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vAnnuler.ButtonTemplate = VButtonTemplateType.Annuler;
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
            vAnnuler.Click += new EventHandler(vAnnuler_Click);
            // 
            // vLabel1
            // 
            vLabel1.BackColor = Color.Transparent;
            vLabel1.ForeColor = SystemColors.WindowText;
            vLabel1.Location = new Point(6, 19);
            vLabel1.Name = "vLabel1";
            vLabel1.Size = new Size(133, 21);
            vLabel1.TabIndex = 0;
            vLabel1.Text = "&Nouvelle collection du bon";
            vLabel1.TextAlign = ContentAlignment.MiddleLeft;
            vToolTip.SetToolTip(vLabel1, "");
            // 
            // vGroupBox1
            // 
            vGroupBox1.BackColor = Color.Transparent;
            vGroupBox1.Controls.Add(avCollection);
            vGroupBox1.Controls.Add(vLabel1);
            vGroupBox1.Location = new Point(12, 12);
            vGroupBox1.Name = "vGroupBox1";
            vGroupBox1.Size = new Size(329, 59);
            vGroupBox1.TabIndex = 0;
            vGroupBox1.TabStop = false;
            vToolTip.SetToolTip(vGroupBox1, "");
            // 
            // avCollection
            // 
            avCollection.BackColor = SystemColors.Control;
            avCollection.FormSize = new Size(0, 0);
            avCollection.IgnoreRef = "";
            avCollection.Location = new Point(173, 19);
            avCollection.Name = "avCollection";
            avCollection.Size = new Size(150, 21);
            avCollection.TabIndex = 1;
            avCollection.TableToUse = AvRechFile.table.Collection;
            avCollection.Titre = "";
            vToolTip.SetToolTip(avCollection, "");
            // 
            // CollectionDeChangement
            // 
            AcceptButton = vOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = vAnnuler;
            ClientSize = new Size(353, 115);
            Controls.Add(vGroupBox1);
            Controls.Add(vAnnuler);
            Controls.Add(vOk);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CollectionDeChangement";
            Text = "Changement de collection";
            vToolTip.SetToolTip(this, "");
            vGroupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
