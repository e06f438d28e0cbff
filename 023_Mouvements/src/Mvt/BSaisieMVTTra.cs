/*
 * Entry block for stock transfer movements, built on MetierMvt. Once the business object is
 * attached, each change to its model queues _CalculSaisie on the UI thread, but only while the
 * block is visible on a form. A change to avMagasin also runs _CalculSaisie. That method fills
 * browseTransfert1 with size headers and with the transfers for the chosen avMagasin value.
 * ActionEnregistrement saves through Metier and then copies the resulting movement number back
 * into _GetMetier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AvTextBox;
using LienSGBDM.UIs;
using Listes;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using TemplateRecord.Block;
using VegaControl;
using utilitaires;

namespace Mouvements.Mvt
{
    /// <summary>
    /// Bloc de saisie pour les mouvements de stock pour les transferts.
    /// </summary>
    internal class BSaisieMVTTra : VBlockSaisie, IBlockSaisie<MetierMvt>
    {
        private IContainer components;
        private FileSchema fileMvtEnt;
        private VegaControl.Block.VChoixBouton vChoixSolde;
        private VSplitContainer vSplitContainerMPM;
        private VTooltip vTooltip1;
        private VLabel vLabel2;
        private AvMagasin avMagasin;
        private BrowseTransfert browseTransfert1;

        public BSaisieMVTTra()
        {
            components = null;
            InitializeComponent();

            // Evenement du metier
            EvMetierInit += delegate { Metier.EvChangedModele += (sender2, e2) => { if (FindForm() != null && Visible) BeginInvoke(new System.Threading.ThreadStart(_CalculSaisie)); }; };

            // Evenement de la saisie
            EvReAffectation += delegate { };

            // Evenement du bouton
            EvBoutonAction += (sender, e) => { e.BoutonAction = BoutonAction.Ajouter; };
        }

        #region Accesseurs

        /// <summary> Recuperer un metier precis </summary>
        public MetierMvt Metier { get { return (MetierMvt)_GetMetier.Metier; } }

        #endregion

        #region Le calcul de la saisie

        /// <summary>
        /// Order matters: size headers go first, then the list, then GeneListeNonThread regenerates
        /// the display synchronously from both.
        /// </summary>
        private void _CalculSaisie()
        {
            browseTransfert1.AfficheGt(Metier.GetTailles());

            // An empty avMagasin.Choix gives an empty list instead of a query, so the browse
            // clears when no value is chosen.
            if (avMagasin.Choix != "")
                browseTransfert1.Liste = Metier.GetTransferts(avMagasin.Choix);
            else
                browseTransfert1.Liste = new List<MetierMvt.MvtTransfert>();

            browseTransfert1.GeneListeNonThread();
        }

        #endregion

        #region Action Par defaut

        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            Metier.Sauvegarde(new LienSGBDM.ContexteFrontEnd(ProgressTraitment), true);
            // The number is read back from Metier after saving so that _GetMetier points at the
            // saved movement entry.
            _GetMetier.SetNo(Metier.GetMvtEntNoMvtEnt());

            return false;
        }

        #endregion

        #region Evenement

        private void avMagasin_DataChanged(object sender, EventArgs e)
        {
            _CalculSaisie();
        }
        #endregion        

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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            fileMvtEnt = new LienSGBDM.UIs.FileSchema(components);
            vChoixSolde = new VegaControl.Block.VChoixBouton();
            vSplitContainerMPM = new VegaControl.VSplitContainer();
            avMagasin = new AvTextBox.AvMagasin();
            vLabel2 = new VegaControl.VLabel();
            vTooltip1 = new VegaControl.VTooltip();
            browseTransfert1 = new BrowseTransfert();
            ((System.ComponentModel.ISupportInitialize)(vSplitContainerMPM)).BeginInit();
            vSplitContainerMPM.Panel1.SuspendLayout();
            vSplitContainerMPM.SuspendLayout();
            SuspendLayout();
            // 
            // fileMvtEnt
            // 
            fileMvtEnt.Table = "mvtent";
            // 
            // vChoixSolde
            // 
            vChoixSolde.Dock = System.Windows.Forms.DockStyle.Top;
            vChoixSolde.Font = new System.Drawing.Font("Arial Black", 8.25F);
            vChoixSolde.IconSize = 32;
            vChoixSolde.ImageFromIconPack = null;
            vChoixSolde.Location = new System.Drawing.Point(0, 0);
            vChoixSolde.MultiLineLabel = true;
            vChoixSolde.Name = "vChoixSolde";
            vChoixSolde.Size = new System.Drawing.Size(748, 37);
            vChoixSolde.TabIndex = 18;
            vChoixSolde.Text = "Saisie modèle par modèle";
            vChoixSolde.TitreInfo = "Saisie modèle par modèle";
            vTooltip1.SetToolTip(vChoixSolde, "");
            vChoixSolde.UseVisualStyleBackColor = true;

            // 
            // vSplitContainerMPM
            // 
            vSplitContainerMPM.BackColor = System.Drawing.SystemColors.Control;
            vSplitContainerMPM.Dock = System.Windows.Forms.DockStyle.Fill;
            vSplitContainerMPM.Location = new System.Drawing.Point(0, 37);
            vSplitContainerMPM.Name = "vSplitContainerMPM";
            vSplitContainerMPM.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // vSplitContainerMPM.Panel1
            // 
            vSplitContainerMPM.Panel1.BackColor = System.Drawing.SystemColors.Control;
            vSplitContainerMPM.Panel1.Controls.Add(browseTransfert1);
            vSplitContainerMPM.Panel1.Controls.Add(avMagasin);
            vSplitContainerMPM.Panel1.Controls.Add(vLabel2);
            vTooltip1.SetToolTip(vSplitContainerMPM.Panel1, "");
            // 
            // vSplitContainerMPM.Panel2
            // 
            vSplitContainerMPM.Panel2.BackColor = System.Drawing.SystemColors.Control;
            vTooltip1.SetToolTip(vSplitContainerMPM.Panel2, "");
            vSplitContainerMPM.Size = new System.Drawing.Size(748, 444);
            vSplitContainerMPM.SplitterDistance = 219;
            vSplitContainerMPM.TabIndex = 21;
            vSplitContainerMPM.TabStop = false;
            vTooltip1.SetToolTip(vSplitContainerMPM, "");
            // 
            // avMagasin
            // 
            avMagasin.BackColor = System.Drawing.SystemColors.Control;
            avMagasin.HideCheckBox = true;
            avMagasin.Location = new System.Drawing.Point(138, 6);
            avMagasin.Name = "avMagasin";
            avMagasin.Size = new System.Drawing.Size(296, 21);
            avMagasin.TabIndex = 22;
            avMagasin.TMagasin = AvTextBox.AvMagasin.TypeAvMagasin.Defaut;
            vTooltip1.SetToolTip(avMagasin, "");
            avMagasin.DataChanged += new System.EventHandler(avMagasin_DataChanged);
            // 
            // vLabel2
            // 
            vLabel2.BackColor = System.Drawing.SystemColors.Control;
            vLabel2.Location = new System.Drawing.Point(3, 6);
            vLabel2.Name = "vLabel2";
            vLabel2.Size = new System.Drawing.Size(129, 21);
            vLabel2.TabIndex = 16;
            vLabel2.Text = "Magasin émmetteur";
            vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            vTooltip1.SetToolTip(vLabel2, "Date de valeur du mouvement");
            // 
            // vTooltip1
            // 
            vTooltip1.AutoPopDelay = 5000;
            vTooltip1.ToolTipTitle = "";
            // 
            // browseTransfert1
            // 
            browseTransfert1.ActiveLecture = false;
            browseTransfert1.AllowDrop = true;
            browseTransfert1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            browseTransfert1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            browseTransfert1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            browseTransfert1.BClone = null;
            browseTransfert1.BCreer = null;
            browseTransfert1.BModifier = null;
            browseTransfert1.BSelect = null;
            browseTransfert1.BSupprimer = null;
            browseTransfert1.ColorDisable = System.Drawing.SystemColors.GrayText;
            browseTransfert1.ColorFondTotal = System.Drawing.SystemColors.Window;
            browseTransfert1.ColorGrille = System.Drawing.Color.LightGray;
            browseTransfert1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            browseTransfert1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            browseTransfert1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            browseTransfert1.ColorTotal = System.Drawing.SystemColors.WindowText;
            browseTransfert1.ColumnMove = false;
            browseTransfert1.FenetrePop = false;
            browseTransfert1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            browseTransfert1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            browseTransfert1.HeaderCliquable = false;
            browseTransfert1.Location = new System.Drawing.Point(0, 33);
            browseTransfert1.Metro = false;
            browseTransfert1.Name = "browseTransfert1";
            browseTransfert1.SaisieBox = true;
            browseTransfert1.SelectNiveauTree = 0;
            browseTransfert1.Size = new System.Drawing.Size(748, 183);
            browseTransfert1.TabIndex = 23;
            browseTransfert1.TailleHeader = 20;
            browseTransfert1.Tailleligne = 18;
            browseTransfert1.TailleSupHeader = 20;
            browseTransfert1.Text = "browseTransfert1";
            vTooltip1.SetToolTip(browseTransfert1, "");
            browseTransfert1.TreeColumn = null;
            browseTransfert1.TypeFormSaisie = "";
            // 
            // BSaisieMVTTra
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(vSplitContainerMPM);
            Controls.Add(vChoixSolde);
            Name = "BSaisieMVTTra";
            Size = new System.Drawing.Size(748, 481);
            vTooltip1.SetToolTip(this, "");
            vSplitContainerMPM.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(vSplitContainerMPM)).EndInit();
            vSplitContainerMPM.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
