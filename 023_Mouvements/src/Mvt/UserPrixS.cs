/*
 * Price markdown sub-form for solde handling. vNom switches the whole section on or off, and the
 * vP100 and vFixe radios pick percentage mode or fixed-value mode. Valeur reads and writes
 * whichever numeric box matches the current mode. GetInfoCalcul packs the state for MetierSolde
 * and turns a percentage into a fraction. vNom_CheckedChanged keeps enabled states consistent and
 * is wired to both the vNom and vP100 change events.
 */
using LienSGBDM.UIs;
using TemplateObjet;
using System;
using VegaControl;
using System.ComponentModel;
using System.Drawing;
using norteRo.Metier.Mouvement;
using System.Windows.Forms;
using Parametre;
using utilitaires;

namespace Mouvements.Mvt
{
    /// <summary>
    /// Interface pour la gestion des soldes deprix.
    /// </summary>
    public class UserPrixS : VUserControl
    {
        private FileSchema filesoldeprix;
        private SchemaNumericUpDown vPvs;
        private VRadioButton vP100;
        private VRadioButton vFixe;
        private VNumericUpDown vNumericP100;
        private VSeparator vSeparator1;
        private VCheckBox vNom;

        #region Accesseurs

        /// <summary> Nom </summary>
        public string Nom
        {
            get { return vNom.Text; }
            set { vNom.Text = value; }
        }

        /// <summary> Prix est preciser </summary>
        public bool IsUse
        {
            get { return vNom.Checked; }
            set { vNom.Checked = value; }
        }

        public bool IsFixe
        {
            get { return vFixe.Checked; }
            set { vFixe.Checked = value; }
        }

        /// <summary> Valeur 1 </summary>
        public decimal Valeur
        {
            get 
            {
                // The setter writes only the box of the current mode, so callers must set IsFixe
                // before Valeur or the value lands in the other box.
                if (vFixe.Checked)
                    return vPvs.Value;
                else
                    return vNumericP100.Value; 
            }
            set 
            {
                if (vFixe.Checked)
                    vPvs.Value = value;
                else
                    vNumericP100.Value = value;
            }
        }

        #endregion

        private IContainer components = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        public UserPrixS()
        {
            InitializeComponent();
            // InitializeComponent sets vP100.TabStop to true, so both radios are taken out of tab
            // order here, after it runs.
            vP100.TabStop = false;
            vFixe.TabStop = false;
        }

        #region Methodes Privées

        /// <summary>
        /// Enables only the numeric box of the selected mode and moves focus to it.
        /// </summary>
        private void ModificationSelection()
        {
            if (vP100.Checked)
            {
                vPvs.Enabled = false;
                vNumericP100.Enabled = true;
                vNumericP100.Focus();
            }
            else
            {
                vPvs.Enabled = true;
                vNumericP100.Enabled = false;
                vPvs.Focus();
            }
        }

        #endregion

        public override void UpdateIU(UserConfort UserConfort)
        {
            // Returns early in design mode, so the user's theme is never read in the designer.
            if (Params.DesignMode) return;

            base.UpdateIU(UserConfort);

            // Both separator colours come from the current user's first background theme colour,
            // so the separator follows the theme.
            this.vSeparator1.ColorStart = Drawsplus.HLS_Transform(Parametre.CurrentUser.Params.Theme.ParamsCouleurfond1, -50, 0);
            this.vSeparator1.ColorEnd = Drawsplus.HLS_Transform(Parametre.CurrentUser.Params.Theme.ParamsCouleurfond1, -15, 0);
        }

        /// <summary>
        /// Returns no warning when vNom is unchecked. In percentage mode it warns below 5 or at 90
        /// and above: 4.99 and 90 warn, while 5 and 89.99 do not. In fixed mode it warns only on
        /// zero.
        /// </summary>
        public bool IsWarning() 
        {
            if (!vNom.Checked)
                return false;

            if (vP100.Checked)
            {
                return vNumericP100.Value < 5 | vNumericP100.Value >= 90;
            }
            return vPvs.Value == 0;

        }

        public MetierSolde.InfoCalcul GetInfoCalcul()
        {
                     
            // A percentage of 30 is passed as 0.30, while a fixed value is passed unchanged. The
            // first argument carries the vNom on/off state.
            if (IsFixe)
                return new MetierSolde.InfoCalcul(vNom.Checked, IsFixe, Valeur);
            else
                return new MetierSolde.InfoCalcul(vNom.Checked, IsFixe, Valeur / 100);
        }

        /// <summary>
        /// Each numeric box is enabled only when its mode is selected and vNom is checked. Firing
        /// on vP100 changes also covers switches to vFixe, since the two radios toggle each other.
        /// </summary>
        private void vNom_CheckedChanged(object sender, EventArgs e)
        {
            vP100.Enabled = vNom.Checked;
            vFixe.Enabled = vNom.Checked;
            vSeparator1.Enabled = vNom.Checked;
            vNumericP100.Enabled = vP100.Checked & vNom.Checked;
            vPvs.Enabled = vFixe.Checked & vNom.Checked;
        }

        #region Designer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// The starting state has vNom and vP100 checked and vPvs disabled, so percentage entry is
        /// active before any handler has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.filesoldeprix = new LienSGBDM.UIs.FileSchema(this.components);
            this.vPvs = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vP100 = new VegaControl.VRadioButton();
            this.vFixe = new VegaControl.VRadioButton();
            this.vNumericP100 = new VegaControl.VNumericUpDown();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vNom = new VegaControl.VCheckBox();
            this.SuspendLayout();
            // 
            // filesoldeprix
            // 
            this.filesoldeprix.Table = "soldeprix";
            // 
            // vPvs
            // 
            this.vPvs.BackColor = System.Drawing.SystemColors.Window;
            this.vPvs.Champs = "pvs1";
            this.vPvs.DecimalPlaces = 2;
            this.vPvs.Enabled = false;
            this.vPvs.FileSchema = this.filesoldeprix;
            this.vPvs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPvs.Location = new System.Drawing.Point(0, 96);
            this.vPvs.Name = "vPvs";
            this.vPvs.Size = new System.Drawing.Size(108, 21);
            this.vPvs.TabIndex = 2;
            // 
            // vP100
            // 
            this.vP100.AutoSize = true;
            this.vP100.Checked = true;
            this.vP100.Location = new System.Drawing.Point(0, 23);
            this.vP100.Name = "vP100";
            this.vP100.Size = new System.Drawing.Size(101, 17);
            this.vP100.TabIndex = 4;
            this.vP100.TabStop = true;
            this.vP100.Text = "En pourcentage";
            this.vP100.UseVisualStyleBackColor = true;
            this.vP100.CheckedChanged += new System.EventHandler(this.vNom_CheckedChanged);
            // 
            // vFixe
            // 
            this.vFixe.AutoSize = true;
            this.vFixe.Location = new System.Drawing.Point(0, 73);
            this.vFixe.Name = "vFixe";
            this.vFixe.Size = new System.Drawing.Size(89, 17);
            this.vFixe.TabIndex = 1;
            this.vFixe.Text = "En valeur fixe";
            this.vFixe.UseVisualStyleBackColor = true;
            // 
            // vNumericP100
            // 
            this.vNumericP100.BackColor = System.Drawing.SystemColors.Window;
            this.vNumericP100.DecimalPlaces = 2;
            this.vNumericP100.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNumericP100.Location = new System.Drawing.Point(0, 46);
            this.vNumericP100.Name = "vNumericP100";
            this.vNumericP100.Size = new System.Drawing.Size(108, 21);
            this.vNumericP100.TabIndex = 0;
            // 
            // vSeparator1
            // 
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.Color.Black;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vSeparator1.Location = new System.Drawing.Point(108, 0);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(18, 118);
            this.vSeparator1.TabIndex = 5;
            this.vSeparator1.TabStop = false;
            this.vSeparator1.VerticalSeparator = true;
            // 
            // vNom
            // 
            this.vNom.AutoSize = true;
            this.vNom.Checked = true;
            this.vNom.CheckState = System.Windows.Forms.CheckState.Checked;
            this.vNom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vNom.ImageFromIconPack = null;
            this.vNom.Location = new System.Drawing.Point(0, 0);
            this.vNom.Name = "vNom";
            this.vNom.Size = new System.Drawing.Size(83, 17);
            this.vNom.TabIndex = 3;
            this.vNom.TabStop = false;
            this.vNom.Text = "Démarque";
            this.vNom.UseVisualStyleBackColor = false;
            this.vNom.CheckedChanged += new System.EventHandler(this.vNom_CheckedChanged);
            // 
            // UserPrixS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vNom);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.vNumericP100);
            this.Controls.Add(this.vFixe);
            this.Controls.Add(this.vP100);
            this.Controls.Add(this.vPvs);
            this.MaximumSize = new System.Drawing.Size(126, 118);
            this.MinimumSize = new System.Drawing.Size(126, 118);
            this.Name = "UserPrixS";
            this.Size = new System.Drawing.Size(126, 118);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
