/*
 * A user control that collects the options for an automatic sales correction: the method, an
 * optional sub-family for unknown codes, checkboxes for returns, lots and closing days, and an
 * ordered store selection. The constructor narrows the methods offered according to the user's
 * profile and the licence's store count. Changing the method enables or disables the dependent
 * controls, and the sub-family checkbox in turn enables the search box. The caller reads the
 * public properties, calls CheckValidate before running, and can call CloseCheck to remove any
 * error marker it left.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using GestionBase;
using AvTextBox;
using RepCommon;
using LienSGBDM;
using VegaControl;
using System.Collections.Generic;
using LanveTo;
using IOLicence;
using AvForm;

namespace Ventes.Statistiques
{
    /// <summary>
    /// Description résumée de ControlCorrection.
    /// </summary>
    public class ControlCorrection : VUserControl
    {
        private VLabel vLabel1;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ParameCaisse.TOptionAuto OptionAuto
        {
            get
            {
                // Unboxing a null selection throws, so this getter fails if read before the combo
                // has a selected item.
                return (ParameCaisse.TOptionAuto)avAction.SelectedItem;
            }
            set
            {
                // Any exception from the combo is discarded, so an invalid value does not reach
                // the caller.
                try
                {
                    avAction.SelectedItem = value;
                }
                catch { }
            }
        }
        private AvComboBoxEnum avAction;
        private VCheckBox vCheckRfs;
        private AvRechFile avRechRFS;
        private AvMagOrdre avMagOrdre1;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<AvMagOrdre.DonneeMag> ListMagasin
        {
            get
            {
                // Passes straight through to the store control; CheckValidate scans this list for
                // at least one checked store.
                return avMagOrdre1.ListeMagasin;
            }
            set
            {
                avMagOrdre1.ListeMagasin = value;
            }
        }
        private VLabel vLabel2;
        private VCheckBox vCheckReturn;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CheckRFS
        {
            get
            {
                return vCheckRfs.Checked;
            }
            set
            {
                vCheckRfs.Checked = value;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string No_Sous_Famille
        {
            get
            {
                // Returns the search box's code even when the sub-family checkbox is off, so
                // callers should test CheckRFS first.
                return avRechRFS.Choix;
            }
            set
            {
                avRechRFS.Choix = value;
            }
        }
        private VCheckBox vCheckLot;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CheckRetour
        {
            get
            {
                // A disabled checkbox reports false, so a tick left over from an earlier method is
                // ignored. avAction_SelectedIndexChanged disables this one for Correction and
                // ControleCaisse.
                if (!vCheckReturn.Enabled) return false;
                return vCheckReturn.Checked;
            }
            set
            {
                vCheckReturn.Checked = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CheckLot
        {
            get
            {
                if (!vCheckLot.Enabled) return false;
                return vCheckLot.Checked;
            }
            set
            {
                vCheckLot.Checked = value;
            }
        }

        private VTooltip vTooltip1;
        private VCheckBox vCloture;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool CheckCloture
        {
            get
            {
                if (!vCloture.Enabled) return false;
                return vCloture.Checked;
            }
            set
            {
                vCloture.Checked = value;
            }
        }
        /// <summary>
        /// Constructeur
        /// </summary>
        public ControlCorrection()
        {
            // Notez que cet appel est requis par le concepteur.
            InitializeComponent();

            // Profile and licence checks run only at run time, not in the designer.
            if (!Parametre.Params.DesignMode)
            {
                // These three profiles get the list filtered with Correction alone. Other profiles
                // on a licence with at most one store also lose the store list and get Correction
                // and Retour. For example, an admin on a one-store licence still sees the store
                // list.
                if (SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.TOKEN_ADMIN
                    || SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.TOKEN_DIRECTEUR
                    || SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.TOKEN_RESPO_STOCK)
                {
                    avAction.Filter(ParameCaisse.TOptionAuto.Correction);
                }
                else if (SGBDM.Replicateur.CurrentLicence.Magasins <= 1)
                {
                    vLabel2.Visible = avMagOrdre1.Visible = false;
                    avAction.Filter(ParameCaisse.TOptionAuto.Correction, ParameCaisse.TOptionAuto.Retour);
                }

                //Cloture
                if (SGBDM.Replicateur.CurrentUser.ProfilToken == TokenKind.TOKEN_ADMIN)
                {
                    // For admins, CheckCloture always returns false, whatever the box shows.
                    vCloture.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Holds the error marker from the last check, so the next check or CloseCheck can close
        /// it.
        /// </summary>
        VCtrlHotSpot _CtrlHotSpot = null;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Also handles EnabledChanged, so disabling the checkbox through a method change disables
        /// the search box even if it is still ticked.
        /// </summary>
        private void vCheckRfs_CheckedChanged(object sender, System.EventArgs e)
        {
            if (vCheckRfs.Checked && vCheckRfs.Enabled)
            {
                avRechRFS.Enabled = true;
            }
            else
            {
                avRechRFS.Enabled = false;
            }
        }

        /// <summary>
        /// Verification saisie avant validation du statiscien
        /// </summary>
        /// <returns>true if an error</returns>
        public bool CheckValidate()
        {
            // Clears the previous marker before the checks run again.
            if (_CtrlHotSpot != null) _CtrlHotSpot.Close();
            _CtrlHotSpot = null;
            bool indError = false;

            // A sub-family that fails CheckMustExist is an error, and so is the specific code
            // "16384", which gets its own marker.
            if (CheckRFS)
            {
                if (!avRechRFS.CheckMustExist(true))
                {
                    indError = true;
                }
                else if (avRechRFS.Choix == "16384")
                {
                    new VCtrlHotSpot(this.avRechRFS, 150994945);
                    indError = true;
                }
            }

            // For any method except Retour and Correction, at least one store must be checked. For
            // example, with ControleCaisse and three unchecked stores, or with an empty list, sw
            // stays true, so the store list is marked and true is returned.
            if ((ParameCaisse.TOptionAuto)avAction.SelectedItem != ParameCaisse.TOptionAuto.Retour && (ParameCaisse.TOptionAuto)avAction.SelectedItem != ParameCaisse.TOptionAuto.Correction)
            {
                bool sw = true;

                foreach (AvMagOrdre.DonneeMag d in ListMagasin)
                {
                    if (d.Check)
                    {
                        sw = false;
                        break;
                    }
                }
                if (sw)
                {
                    _CtrlHotSpot = new VCtrlHotSpot(this.avMagOrdre1, 150994985);
                    indError = true;
                }
            }

            // True means at least one check failed; false lets the caller go ahead.
            return indError;
        }

        /// <summary>
        /// Lets the caller dismiss the marker without running the checks again.
        /// </summary>
        public void CloseCheck()
        {
            if (_CtrlHotSpot != null) _CtrlHotSpot.Close();
            _CtrlHotSpot = null;
        }

        private void avAction_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the store list, the sub-family checkbox and the returns checkbox change here.
            // vCheckLot and vCloture keep their state. Any method not listed falls to the default
            // branch, which enables all three.
            switch ((ParameCaisse.TOptionAuto)avAction.SelectedItem)
            {
                case ParameCaisse.TOptionAuto.Correction:
                    avMagOrdre1.Enabled = false;
                    vCheckRfs.Enabled = false;
                    vCheckReturn.Enabled = false;
                    break;
                case ParameCaisse.TOptionAuto.ControleCaisse:
                    avMagOrdre1.Enabled = true;
                    vCheckRfs.Enabled = true;
                    vCheckReturn.Enabled = false;
                    break;
                case ParameCaisse.TOptionAuto.Retour:
                    avMagOrdre1.Enabled = false;
                    vCheckRfs.Enabled = true;
                    vCheckReturn.Enabled = true;
                    break;
                default:
                    avMagOrdre1.Enabled = true;
                    vCheckRfs.Enabled = true;
                    vCheckReturn.Enabled = true;
                    break;
            }
        }

        public void GeneListe()
        {
            // Delegates the building of the store list to avMagOrdre1, whose result ListMagasin
            // then exposes.
            avMagOrdre1.GeneListe();
        }
        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.vLabel1 = new VegaControl.VLabel();
            this.avAction = new VegaControl.AvComboBoxEnum();
            this.vCheckRfs = new VegaControl.VCheckBox();
            this.avRechRFS = new AvTextBox.AvRechFile();
            this.avMagOrdre1 = new LanveTo.AvMagOrdre();
            this.vLabel2 = new VegaControl.VLabel();
            this.vCheckReturn = new VegaControl.VCheckBox();
            this.vCheckLot = new VegaControl.VCheckBox();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vCloture = new VegaControl.VCheckBox();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 6);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(131, 13);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "&Méthode d\'auto correction";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel1, "@CORR000001");
            // 
            // avAction
            // 
            this.avAction.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.avAction.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avAction.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avAction.DropDownWidth = 328;
            this.avAction.Enumeration = "RepCommon.ParameCaisse+TOptionAuto,RepCommon";
            this.avAction.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avAction.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avAction.FormattingEnabled = true;
            this.avAction.Location = new System.Drawing.Point(246, 3);
            this.avAction.Name = "avAction";
            this.avAction.Size = new System.Drawing.Size(213, 21);
            this.avAction.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.avAction, "@CORR000002");
            this.avAction.SelectedIndexChanged += new System.EventHandler(this.avAction_SelectedIndexChanged);
            // 
            // vCheckRfs
            // 
            this.vCheckRfs.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckRfs.Enabled = false;
            this.vCheckRfs.ImageFromIconPack = null;
            this.vCheckRfs.Location = new System.Drawing.Point(6, 30);
            this.vCheckRfs.Name = "vCheckRfs";
            this.vCheckRfs.Size = new System.Drawing.Size(234, 34);
            this.vCheckRfs.TabIndex = 2;
            this.vCheckRfs.Text = "&Transformer les ventes en code inexistant en ventes de la sous-famille de :";
            this.vTooltip1.SetToolTip(this.vCheckRfs, "@CORR000003");
            this.vCheckRfs.UseVisualStyleBackColor = true;
            this.vCheckRfs.CheckedChanged += new System.EventHandler(this.vCheckRfs_CheckedChanged);
            this.vCheckRfs.EnabledChanged += new System.EventHandler(this.vCheckRfs_CheckedChanged);
            // 
            // avRechRFS
            // 
            this.avRechRFS.BackColor = System.Drawing.SystemColors.Control;
            this.avRechRFS.Enabled = false;
            this.avRechRFS.FormSize = new System.Drawing.Size(0, 0);
            this.avRechRFS.IgnoreRef = "";
            this.avRechRFS.Location = new System.Drawing.Point(246, 37);
            this.avRechRFS.Name = "avRechRFS";
            this.avRechRFS.Size = new System.Drawing.Size(213, 21);
            this.avRechRFS.TabIndex = 3;
            this.avRechRFS.TableToUse = AvTextBox.AvRechFile.table.GRP_SOUS_FAM;
            this.vTooltip1.SetToolTip(this.avRechRFS, "@CORR000004");
            // 
            // avMagOrdre1
            // 
            this.avMagOrdre1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.avMagOrdre1.BackColor = System.Drawing.SystemColors.Control;
            this.avMagOrdre1.Enabled = false;
            this.avMagOrdre1.Location = new System.Drawing.Point(6, 146);
            this.avMagOrdre1.Name = "avMagOrdre1";
            this.avMagOrdre1.Size = new System.Drawing.Size(453, 199);
            this.avMagOrdre1.TabIndex = 6;
            this.vTooltip1.SetToolTip(this.avMagOrdre1, "@CORR000005");
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(3, 130);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(292, 13);
            this.vLabel2.TabIndex = 5;
            this.vLabel2.Text = "&Ordre de priorité et sélection des magasins pour les transferts";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "@CORR000006");
            // 
            // vCheckReturn
            // 
            this.vCheckReturn.AutoSize = true;
            this.vCheckReturn.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckReturn.Enabled = false;
            this.vCheckReturn.ImageFromIconPack = null;
            this.vCheckReturn.Location = new System.Drawing.Point(6, 64);
            this.vCheckReturn.Name = "vCheckReturn";
            this.vCheckReturn.Size = new System.Drawing.Size(328, 17);
            this.vCheckReturn.TabIndex = 4;
            this.vCheckReturn.Text = "&Corriger les erreurs de retours en créditant les ventes et le stock ";
            this.vTooltip1.SetToolTip(this.vCheckReturn, "@CORR000007");
            this.vCheckReturn.UseVisualStyleBackColor = true;
            // 
            // vCheckLot
            // 
            this.vCheckLot.AutoSize = true;
            this.vCheckLot.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckLot.Enabled = false;
            this.vCheckLot.ImageFromIconPack = null;
            this.vCheckLot.Location = new System.Drawing.Point(6, 87);
            this.vCheckLot.Name = "vCheckLot";
            this.vCheckLot.Size = new System.Drawing.Size(390, 17);
            this.vCheckLot.TabIndex = 7;
            this.vCheckLot.Text = "Éclater les lots &pour subvenir au besoin de stock des modèles les composant ";
            this.vTooltip1.SetToolTip(this.vCheckLot, "Éclater les lots pour subvenir au besoin de stock des modèles les composant (ne f" +
                    "onctionne seulement sur les demandes d\'ajustement)");
            this.vCheckLot.UseVisualStyleBackColor = true;
            // 
            // vCloture
            // 
            this.vCloture.AutoSize = true;
            this.vCloture.BackColor = System.Drawing.SystemColors.Control;
            this.vCloture.ImageFromIconPack = null;
            this.vCloture.Location = new System.Drawing.Point(6, 110);
            this.vCloture.Name = "vCloture";
            this.vCloture.Size = new System.Drawing.Size(291, 17);
            this.vCloture.TabIndex = 8;
            this.vCloture.Text = "Clôturer les journées de ventes entièrement mises à jour";
            this.vTooltip1.SetToolTip(this.vCloture, "Clôturer les journées de ventes entièrement mises à jour");
            this.vCloture.UseVisualStyleBackColor = true;
            // 
            // ControlCorrection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vCloture);
            this.Controls.Add(this.vCheckLot);
            this.Controls.Add(this.vCheckReturn);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.avMagOrdre1);
            this.Controls.Add(this.avRechRFS);
            this.Controls.Add(this.vCheckRfs);
            this.Controls.Add(this.avAction);
            this.Controls.Add(this.vLabel1);
            this.Name = "ControlCorrection";
            this.Size = new System.Drawing.Size(464, 345);
            this.vTooltip1.SetToolTip(this, "@CORR000008");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
