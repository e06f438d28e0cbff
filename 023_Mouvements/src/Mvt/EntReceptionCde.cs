/*
 * A WinForms input block for a stock-movement header that handles receipt against purchase orders,
 * optionally split by transfer request. All state lives in the MetierMvt object; the controls only
 * read from it and write to it. Each time the block is rebound, the EvReAffectation handler
 * decides whether the order panel is shown. It then loads the order list from Metier.GetNoCdes and
 * syncs the purchase-price coefficient controls. The add and remove buttons run Metier.AddBonCde
 * or RemoveBonCde inside a Traitment and reload the list only when no error occurred. The
 * checkbox, numeric field and calculator dialog all store the coefficient through SetMvtCdeCoefPa,
 * where 0 means no coefficient.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using norteRo.Metier.Mouvement;
using RepCommon;
using TemplateObjet;
using Listes;
using LienSGBDM;
using DesignProgress;
using logger;
using norteRo.Metier;
using RepGestionBase;
using Mouvements.ReceptionSurCommande;
using AvTextBox;
using Mouvements.Utilitaires;

namespace Mouvements.Mvt
{
    /// <summary>
    /// Input block bound to a MetierMvt; it keeps no business data of its own apart from the last
    /// calculator values.
    /// </summary>
    public class EntReceptionCde : TemplateRecord.Block.VBlockSaisie, TemplateRecord.Block.IBlockSaisie<MetierMvt>
    {
        #region Constructeurs

        /// <summary>
        /// constructeur par défaut
        /// </summary>
        public EntReceptionCde()
            : base()
        {
            // Must run first, because the column headers formatted below are created here.
            InitializeComponent();

            // 110228 forcage du format
            Browse.AutoFormat.ForceFormat(this.bColumnCdeMag, Browse.FormatHeaderType.Magasin, "m");
            // Forces display formats on the store, document number, type and price columns; the
            // "m" and "e" flags are passed as they stand.
            Browse.AutoFormat.ForceFormat(this.bColumnCdeNoCom, Browse.FormatHeaderType.NumeroDocument, "e");
            Browse.AutoFormat.ForceFormat(this.bColumnCdeType, Browse.FormatHeaderType.TypePiece, "e");
            Browse.AutoFormat.ForceFormat(this.bColumnCdePa, Browse.FormatHeaderType.PrixAchat, "m");
            Browse.AutoFormat.ForceFormat(this.bColumnCdePaRest, Browse.FormatHeaderType.PrixAchat, "m");
            Browse.AutoFormat.ForceFormat(this.bColumnCdePaTheo, Browse.FormatHeaderType.PrixAchat, "m");
            Browse.AutoFormat.ForceFormat(this.bColumnCdePvTheo, Browse.FormatHeaderType.PrixAchat, "m");



            // Runs on every rebinding, so both containers are hidden first; any entry type or mode
            // that fails the tests below leaves the panel hidden.
            EvReAffectation += delegate
            {
                vChoixCdeTra.Visible = false;
                vPanelCdeParTra.Visible = false;

                MetierMvt.TypeRealMvt type = Metier.GetMvtEntTypeEntConfiguration();
                if (type == MetierMvt.TypeRealMvt.Retour
                    || type == MetierMvt.TypeRealMvt.AchatHorsReappro
                    || type == MetierMvt.TypeRealMvt.Normal)
                {
                    // Only movements configured for receipt on order by transfer get the panel.
                    if (Metier.IsRecCdeParTra(null))
                    {
                        // 110527 si je suis pas en modif, je force le mag de reception 
                        if (!Metier.IsCreationMvtEnt())
                        {
                            // Outside creation mode, the store search is preset from the reception
                            // store already saved in Metier.
                            avMagasinReception.NextGenChoix = Metier.GetMagasinReception();
                        }


                        vChoixCdeTra.Visible = true;
                        vPanelCdeParTra.Visible = true;
                        // Rebuilds the list from the order numbers currently attached to the
                        // movement.
                        RefreshCde();

                        // 110828 si on fait l'eclatement de demande de transfert, on empeche de changer le magasin de receptio
                        avMagasinReception.Enabled = Metier.IsCreationMvtEnt() && Metier.IsRecCdeParTraLaVraix(null);

                        // Orders can only be added or removed while the movement is being created.
                        vAddCde.Enabled = vRemoveCde.Enabled = Metier.IsCreationMvtEnt();

                        // 191002 forcage du coeffcient ?
                        if (Metier.GetMvtCdeCoefPa() == 0)
                        {
                            // A stored 0 means no coefficient, so the field shows the neutral 1
                            // and the checkbox is cleared; if that clears a checked box,
                            // vCheckcoef_CheckedChanged writes 0 back, which matches.
                            vCoefPaRep.Value = 1;
                            vCheckcoef.Checked = false;
                        }
                        else
                        {
                            // The value is set before checking the box, because
                            // vCheckcoef_CheckedChanged stores vCoefPaRep.Value into Metier and
                            // would otherwise store the old field value.
                            vCoefPaRep.Value = Metier.GetMvtCdeCoefPa();
                            vCheckcoef.Checked = true;
                        }


                        // 180502 traduction
                        if (!Metier.IsRecCdeParTraLaVraix(null))
                        {
                            // When IsRecCdeParTraLaVraix is false, the block title is replaced
                            // with a translated label.
                            vChoixCdeTra.TitreInfo = LoadResources.LoadPack.Translate("Eclatement de commandes par demande de transfert");
                        }

                    }
                }
            };
        }

        #endregion

        #region Méthodes privées
        /// <summary>
        /// methode privée de rafreshissement des commandes
        /// </summary>
        private void RefreshCde()
        {
            // Filters the browse on the order ids held by Metier; for example, ids 12 and 15
            // produce an IN list of those two numbers.
            List<Int64> juste = Metier.GetNoCdes();
            if (juste.Count > 0)
            {
                browseCde.SqlAddWhere = String.Format("e.no_entcde IN({0})", StringSQL.GenerationIN(juste));
            }
            else
            {
                // An empty list becomes IN(0), which keeps the SQL valid and matches no order, so
                // the browse shows no rows.
                browseCde.SqlAddWhere = "e.no_entcde IN(0)";
            }
            browseCde.GeneListe();
        }
        #endregion



        /// <summary>
        /// Casts the shared metier object on every access; if it holds another type, the cast
        /// throws InvalidCastException.
        /// </summary>
        public MetierMvt Metier
        {
            get { return (MetierMvt)_GetMetier.Metier; }
        }

        /// <summary>
        /// Delegates validation to Metier and maps its error codes to controls. Codes 7 and 9 put a
        /// hot spot with a message id on the order list, and code 8 forces the store search to
        /// require an existing value. All other codes set ForceValidation.
        /// </summary>
        public override bool CheckData()
        {
            // Validation runs with a progress context that has no UI attached.
            return Metier.CheckData(new ContexteFrontEnd(new ProgressTraitment(null, null, null)), delegate(object sender, RepMetier.CMetier.CheckDataEventArgs e)
            {
                switch (e.Erreur)
                {
                    case 7:
                        if (browseCde.Visible)
                            _ = new AvForm.VCtrlHotSpot(browseCde, 150994945);
                        break;
                    case 8:
                        if (avMagasinReception.Visible)
                            avMagasinReception.CheckMustExist(true);
                        break;
                    case 9:
                        if (browseCde.Visible)
                            _ = new AvForm.VCtrlHotSpot(browseCde, 150995055);
                        break;
                    default:
                        e.ForceValidation = true;
                        break;
                }
            });
        }





        #region Evenement sur les boutons
        /// <summary>
        /// Click du bouton d'ajout de commande
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void vAddCde_Click(object sender, EventArgs e)
        {
            // The order picker is filtered on the movement's collection number; its result is
            // handled only when the owner form becomes active again.
            SelectionCde selectioncde = new SelectionCde(true, Metier.GetMvtEntNoCollection());
            selectioncde.ApresParentReactive += delegate (object sender2, EventArgs e2)
            {
                if (selectioncde.DialogResult == DialogResult.OK)
                {
                    Traitment.TraitmentEventHandler handler = delegate (Traitment Source, ProgressStats Stats)
                    {
                        // The selected orders are read when the treatment runs, so the captured
                        // dialog must still hold its selection at that time.
                        Metier.AddBonCde(new ContexteFrontEnd(Source), selectioncde.GetMultiCde().ToArray());
                    };
                    Traitment.TraitmentCompleteEventHandler complethandler = delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        if (Error == null)
                        {
                            // The list is rebuilt only on success, so after a failure it keeps
                            // showing the previous set.
                            RefreshCde();
                        }
                    };
                    Traitment traitment = new Traitment();
                    traitment.TraitmentProc += handler;
                    traitment.TraitmentComplete += complethandler;
                    traitment.BeginExecute(this.FindForm());
                }
            };
            selectioncde.ShowOwned(this.FindForm());
        }

        /// <summary>
        /// Click du bouton de retrait de commande
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void vRemoveCde_Click(object sender, EventArgs e)
        {
            // Nothing happens without a valid selection; the confirmation defaults to No.
            if (browseCde.SelectValide())
            {
                if (MessageBox.Show(this.FindForm(), LoadResources.LoadPack.Translate("Voulez-vous réellement retirer cette(ces) commande(s) du traitement"), LoadResources.LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Traitment.TraitmentEventHandler handler = delegate (Traitment Source, ProgressStats Stats)
                    {
                        // The selected internal numbers are read inside the treatment, not when
                        // the button is clicked.
                        Metier.RemoveBonCde(new ContexteFrontEnd(Source), browseCde.GetSelectedNoInterne());
                    };
                    Traitment.TraitmentCompleteEventHandler complethandler = delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                    {
                        if (Error == null)
                        {
                            RefreshCde();
                        }
                    };
                    Traitment traitment = new Traitment();
                    traitment.TraitmentProc += handler;
                    traitment.TraitmentComplete += complethandler;
                    traitment.BeginExecute(this.FindForm());
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// If no reception store is chosen yet (ChoixNo 0), it takes custom data 4 of the first
        /// row, the position of e.no_magasin in SqlAddColSelect. An empty list leaves it at 0.
        /// </summary>
        private void browseCde_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
        {
            if (avMagasinReception.ChoixNo == 0)
            {
                foreach (BListViewItem bitem in browseCde.Items)
                {
                    avMagasinReception.ChoixNo = Convert.ToInt64(browseCde.GetCustomData(bitem, 4));
                    break;
                }
            }
        }

        /// <summary>
        /// Each validated store choice is pushed straight into Metier.
        /// </summary>
        private void avMagasinReception_DataValidated(object sender, EventArgs e)
        {
            Metier.SetMagasinReception(avMagasinReception.ChoixNo);
        }
        #endregion

        /// <summary>
        /// Last values entered in the calculator; they are given back through SetValues so the
        /// dialog reopens with them, and they are null before the first OK.
        /// </summary>
        decimal[] _ValuesRep;
        /// <summary>
        /// Filled by reference from CalCulCoef.GetValues together with _ValuesRep.
        /// </summary>
        int _TagValeursRep;
        private void vCalRep_Click(object sender, EventArgs e)
        {
            CalCulCoef f = new CalCulCoef();

            f.ApresParentReactive += (sender2, e2) =>
            {
                if (f.DialogResult == DialogResult.OK)
                {
                    // On OK, the field, the remembered inputs and Metier all receive the computed
                    // coefficient; on cancel, nothing changes.
                    vCoefPaRep.Value = f.Coef;
                    _ValuesRep = f.GetValues(ref _TagValeursRep);
                    Metier.SetMvtCdeCoefPa(f.Coef);
                }

            };

            f.SetValues(_ValuesRep);
            f.ShowOwned(this.FindForm());
        }

        /// <summary>
        /// The checkbox enables both the field and the calculator. Clearing it resets the field to
        /// 1 and stores 0, and checking it stores the current field value.
        /// </summary>
        private void vCheckcoef_CheckedChanged(object sender, EventArgs e)
        {
            vCoefPaRep.Enabled = vCalRep.Enabled = vCheckcoef.Checked;
            if (!vCheckcoef.Checked)
            {
                vCoefPaRep.Value = 1;
                Metier.SetMvtCdeCoefPa(0);
            }
            else
            {
                Metier.SetMvtCdeCoefPa(vCoefPaRep.Value);
            }
        }

        /// <summary>
        /// Applies the same rule as the checkbox: checked stores the field value, unchecked stores
        /// 0.
        /// </summary>
        private void vCoefPaRep_Validated(object sender, EventArgs e)
        {
            if (vCheckcoef.Checked)
                Metier.SetMvtCdeCoefPa(vCoefPaRep.Value);
            else
                Metier.SetMvtCdeCoefPa(0);
        }

        /// <summary>
        /// Same rule as the Validated handler, applied on each data change so Metier follows the
        /// field.
        /// </summary>
        private void vCoefPaRep_DataChanged(object sender, EventArgs e)
        {
            if (vCheckcoef.Checked)
                Metier.SetMvtCdeCoefPa(vCoefPaRep.Value);
            else
                Metier.SetMvtCdeCoefPa(0);
        }

        #region Code généré par le Concepteur

        private System.ComponentModel.IContainer components;
        private VegaControl.Block.VChoixBouton vChoixCdeTra;
        private VegaControl.VPanel vPanelCdeParTra;
        private VegaControl.VCheckBox vCheckcoef;
        private VegaControl.VButton vCalRep;
        private LienSGBDM.UIs.SchemaNumericUpDown vCoefPaRep;
        private VegaControl.VButton vRemoveCde;
        private Browse.Browse browseCde;
        private VegaControl.VButton vAddCde;
        private AvTextBox.AvRechFile avMagasinReception;
        private VegaControl.VLabel vLabel5;
        private Browse.BrowseColumnHeader bColumnCdeCol;
        private Browse.BrowseColumnHeader bColumnCdeNoCom;
        private Browse.BrowseColumnHeader bColumnCdeDate;
        private Browse.BrowseColumnHeader bColumnCdeMag;
        private Browse.BrowseColumnHeader bColumnCdeFourn;
        private Browse.BrowseColumnHeader bColumnCdeType;
        private Browse.BrowseColumnHeader bColumnCdeLib;
        private Browse.BrowseColumnHeader bColumnCdeQtCom;
        private Browse.BrowseColumnHeader bColumnCdeQtRest;
        private Browse.BrowseColumnHeader bColumnCdeQtRec;
        private Browse.BrowseColumnHeader bColumnCdeQtAnn;
        private Browse.BrowseColumnHeader bColumnCdePa;
        private Browse.BrowseColumnHeader bColumnCdePvTheo;
        private Browse.BrowseColumnHeader bColumnCdePaRest;
        private Browse.BrowseColumnHeader bColumnCdePaTheo;
        private Browse.BrowseColumnHeader bColumnCdeSymb2;
        private Browse.BrowseColumnHeader bTag;
        /// <summary>
        /// Schema source for the mvtent table, which vCoefPaRep uses for its coef_pa field.
        /// </summary>
        private LienSGBDM.UIs.FileSchema vMVTEnt;
        private VegaControl.VTooltip vTooltip1;

        /// <summary>
        /// Disposes the designer container's components before the base block.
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
        /// Builds the layout. The browse columns compute values in SQL; for example, "Restante" is
        /// qt_cde - qt_liv - qt_ann, so 100 ordered, 60 delivered and 10 cancelled shows 30.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntReceptionCde));
            this.vChoixCdeTra = new VegaControl.Block.VChoixBouton();
            this.vPanelCdeParTra = new VegaControl.VPanel();
            this.vCheckcoef = new VegaControl.VCheckBox();
            this.vCalRep = new VegaControl.VButton();
            this.vCoefPaRep = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vMVTEnt = new LienSGBDM.UIs.FileSchema(this.components);
            this.vRemoveCde = new VegaControl.VButton();
            this.browseCde = new Browse.Browse();
            this.bColumnCdeCol = new Browse.BrowseColumnHeader();
            this.bColumnCdeNoCom = new Browse.BrowseColumnHeader();
            this.bColumnCdeDate = new Browse.BrowseColumnHeader();
            this.bColumnCdeMag = new Browse.BrowseColumnHeader();
            this.bColumnCdeFourn = new Browse.BrowseColumnHeader();
            this.bColumnCdeType = new Browse.BrowseColumnHeader();
            this.bColumnCdeLib = new Browse.BrowseColumnHeader();
            this.bColumnCdeQtCom = new Browse.BrowseColumnHeader();
            this.bColumnCdeQtRest = new Browse.BrowseColumnHeader();
            this.bColumnCdeQtRec = new Browse.BrowseColumnHeader();
            this.bColumnCdeQtAnn = new Browse.BrowseColumnHeader();
            this.bColumnCdePa = new Browse.BrowseColumnHeader();
            this.bColumnCdePaRest = new Browse.BrowseColumnHeader();
            this.bColumnCdePaTheo = new Browse.BrowseColumnHeader();
            this.bColumnCdePvTheo = new Browse.BrowseColumnHeader();
            this.bColumnCdeSymb2 = new Browse.BrowseColumnHeader();
            this.bTag = new Browse.BrowseColumnHeader();
            this.vAddCde = new VegaControl.VButton();
            this.avMagasinReception = new AvTextBox.AvRechFile();
            this.vLabel5 = new VegaControl.VLabel();
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vPanelCdeParTra.SuspendLayout();
            this.SuspendLayout();
            // 
            // vChoixCdeTra
            // 
            this.vChoixCdeTra.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixCdeTra.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixCdeTra.IconSize = 32;
            this.vChoixCdeTra.ImageFromIconPack = null;
            this.vChoixCdeTra.InfoFormation = "Sélection des commandes et du magasin d'achat";
            this.vChoixCdeTra.Location = new System.Drawing.Point(0, 0);
            this.vChoixCdeTra.MultiLineLabel = true;
            this.vChoixCdeTra.Name = "vChoixCdeTra";
            this.vChoixCdeTra.Size = new System.Drawing.Size(781, 56);
            this.vChoixCdeTra.TabIndex = 9;
            this.vChoixCdeTra.TabStop = false;
            this.vChoixCdeTra.Text = "Réception sur commande et éclatement sur transfert";
            this.vChoixCdeTra.TitreInfo = "Réception sur commande et éclatement sur transfert";
            this.vTooltip1.SetToolTip(this.vChoixCdeTra, "");
            this.vChoixCdeTra.UseVisualStyleBackColor = true;
            // 
            // vPanelCdeParTra
            // 
            this.vPanelCdeParTra.Controls.Add(this.vCheckcoef);
            this.vPanelCdeParTra.Controls.Add(this.vCalRep);
            this.vPanelCdeParTra.Controls.Add(this.vCoefPaRep);
            this.vPanelCdeParTra.Controls.Add(this.vRemoveCde);
            this.vPanelCdeParTra.Controls.Add(this.browseCde);
            this.vPanelCdeParTra.Controls.Add(this.vAddCde);
            this.vPanelCdeParTra.Controls.Add(this.avMagasinReception);
            this.vPanelCdeParTra.Controls.Add(this.vLabel5);
            this.vPanelCdeParTra.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vPanelCdeParTra.Location = new System.Drawing.Point(0, 56);
            this.vPanelCdeParTra.Name = "vPanelCdeParTra";
            this.vPanelCdeParTra.Size = new System.Drawing.Size(781, 353);
            this.vPanelCdeParTra.TabIndex = 10;
            this.vTooltip1.SetToolTip(this.vPanelCdeParTra, "");
            // 
            // vCheckcoef
            // 
            this.vCheckcoef.BackColor = System.Drawing.SystemColors.Control;
            this.vCheckcoef.ImageFromIconPack = null;
            this.vCheckcoef.Location = new System.Drawing.Point(362, 6);
            this.vCheckcoef.Name = "vCheckcoef";
            this.vCheckcoef.Size = new System.Drawing.Size(129, 21);
            this.vCheckcoef.TabIndex = 2;
            this.vCheckcoef.Text = "Coefficient ";
            this.vTooltip1.SetToolTip(this.vCheckcoef, "Coefficient appliqué sur les prix d'achat des réceptions");
            this.vCheckcoef.UseVisualStyleBackColor = false;
            this.vCheckcoef.CheckedChanged += new System.EventHandler(this.vCheckcoef_CheckedChanged);
            // 
            // vCalRep
            // 
            this.vCalRep.Enabled = false;
            this.vCalRep.IconSize = 32;
            this.vCalRep.ImageFromIconPack = "paramCalc16";
            this.vCalRep.Location = new System.Drawing.Point(634, 6);
            this.vCalRep.MultiLineLabel = true;
            this.vCalRep.Name = "vCalRep";
            this.vCalRep.Size = new System.Drawing.Size(21, 21);
            this.vCalRep.TabIndex = 4;
            this.vTooltip1.SetToolTip(this.vCalRep, "Calcule les coefficients sur prix d'achat en fonction de certains paramètres");
            this.vCalRep.UseVisualStyleBackColor = true;
            this.vCalRep.Click += new System.EventHandler(this.vCalRep_Click);
            // 
            // vCoefPaRep
            // 
            this.vCoefPaRep.BackColor = System.Drawing.SystemColors.Window;
            this.vCoefPaRep.Champs = "coef_pa";
            this.vCoefPaRep.Enabled = false;
            this.vCoefPaRep.FileSchema = this.vMVTEnt;
            this.vCoefPaRep.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCoefPaRep.Location = new System.Drawing.Point(497, 6);
            this.vCoefPaRep.Name = "vCoefPaRep";
            this.vCoefPaRep.Size = new System.Drawing.Size(131, 21);
            this.vCoefPaRep.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vCoefPaRep, "Coefficient appliqué sur les prix d'achat des réceptions");
            this.vCoefPaRep.DataChanged += new System.EventHandler(this.vCoefPaRep_DataChanged);
            this.vCoefPaRep.Validated += new System.EventHandler(this.vCoefPaRep_Validated);
            // 
            // vMVTEnt
            // 
            this.vMVTEnt.Table = "mvtent";
            // 
            // vRemoveCde
            // 
            this.vRemoveCde.IconSize = 32;
            this.vRemoveCde.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vRemoveCde.ImageFromIconPack = "enlever";
            this.vRemoveCde.Location = new System.Drawing.Point(165, 36);
            this.vRemoveCde.MultiLineLabel = true;
            this.vRemoveCde.Name = "vRemoveCde";
            this.vRemoveCde.Size = new System.Drawing.Size(153, 21);
            this.vRemoveCde.TabIndex = 6;
            this.vRemoveCde.Text = "Retirer des commandes";
            this.vTooltip1.SetToolTip(this.vRemoveCde, "");
            this.vRemoveCde.UseVisualStyleBackColor = true;
            this.vRemoveCde.Click += new System.EventHandler(this.vRemoveCde_Click);
            // 
            // browseCde
            // 
            this.browseCde.ActiveGroupeBy = true;
            this.browseCde.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseCde.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.browseCde.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseCde.BClone = null;
            this.browseCde.BCreer = null;
            this.browseCde.BLien = null;
            this.browseCde.BModifier = null;
            this.browseCde.BSelect = null;
            this.browseCde.BSupprimer = null;
            this.browseCde.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseCde.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseCde.ColorGrille = System.Drawing.Color.LightGray;
            this.browseCde.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.browseCde.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseCde.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.browseCde.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseCde.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnCdeCol,
            this.bColumnCdeNoCom,
            this.bColumnCdeDate,
            this.bColumnCdeMag,
            this.bColumnCdeFourn,
            this.bColumnCdeType,
            this.bColumnCdeLib,
            this.bColumnCdeQtCom,
            this.bColumnCdeQtRest,
            this.bColumnCdeQtRec,
            this.bColumnCdeQtAnn,
            this.bColumnCdePa,
            this.bColumnCdePaRest,
            this.bColumnCdePaTheo,
            this.bColumnCdePvTheo,
            this.bColumnCdeSymb2,
            this.bTag});
            this.browseCde.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseCde.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseCde.LinkedTabForms = null;
            this.browseCde.Location = new System.Drawing.Point(0, 63);
            this.browseCde.Metro = false;
            this.browseCde.MultiSelect = true;
            this.browseCde.Name = "browseCde";
            this.browseCde.SauveFiltre = false;
            this.browseCde.SelectNiveauTree = 0;
            this.browseCde.Size = new System.Drawing.Size(781, 290);
            this.browseCde.SqlAddColSelect = "e.entmulti, e.maj, e.code_ent, e.no_collection, e.no_magasin";
            this.browseCde.SqlAddTable = resources.GetString("browseCde.SqlAddTable");
            this.browseCde.SqlChampDeReference = "e.no_entcde";
            this.browseCde.GuidBrowse = "{A4E2DF88-2A66-4AC5-834B-FF3236ED4261}";
            this.browseCde.SQLLien = "";
            this.browseCde.SupHeaderVisible = true;
            this.browseCde.SupportLocalization = false;
            this.browseCde.TabIndex = 7;
            this.browseCde.TailleHeader = 20;
            this.browseCde.Tailleligne = 18;
            this.browseCde.TailleSupHeader = 20;
            this.browseCde.Text = "browse2";
            this.vTooltip1.SetToolTip(this.browseCde, "");
            this.browseCde.TreeColumn = null;
            this.browseCde.TypeFormSaisie = "";
            this.browseCde.ApresConstructionListe += new Listes.EventBrowse(this.browseCde_ApresConstructionListe);
            // 
            // bColumnCdeCol
            // 
            this.bColumnCdeCol.AutoGt = true;
            this.bColumnCdeCol.ChampSQL = "c.libelle";
            this.bColumnCdeCol.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeCol.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeCol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeCol.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeCol.IconPackImg = null;
            this.bColumnCdeCol.ListView = this.browseCde;
            this.bColumnCdeCol.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeCol.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeCol.Text = "Collection";
            this.bColumnCdeCol.Width = 75;
            // 
            // bColumnCdeNoCom
            // 
            this.bColumnCdeNoCom.AutoGt = true;
            this.bColumnCdeNoCom.ChampSQL = "e.code_ent";
            this.bColumnCdeNoCom.CheckBox = true;
            this.bColumnCdeNoCom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeNoCom.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeNoCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeNoCom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeNoCom.FormatChamp = RepCommon.ColumnCasing.Numeric;
            this.bColumnCdeNoCom.IconPackImg = null;
            this.bColumnCdeNoCom.ImageIndex = 1;
            this.bColumnCdeNoCom.Lieur = 1;
            this.bColumnCdeNoCom.ListView = this.browseCde;
            this.bColumnCdeNoCom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeNoCom.ReturnLigne = true;
            this.bColumnCdeNoCom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeNoCom.Text = "N° de commande";
            this.bColumnCdeNoCom.Width = 75;
            // 
            // bColumnCdeDate
            // 
            this.bColumnCdeDate.AutoGt = true;
            this.bColumnCdeDate.ChampSQL = "e.date_ent";
            this.bColumnCdeDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeDate.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeDate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeDate.FormatChamp = RepCommon.ColumnCasing.Date;
            this.bColumnCdeDate.IconPackImg = null;
            this.bColumnCdeDate.ImageIndex = 1;
            this.bColumnCdeDate.Lieur = 2;
            this.bColumnCdeDate.ListView = this.browseCde;
            this.bColumnCdeDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeDate.ReturnLigne = true;
            this.bColumnCdeDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeDate.Text = "Date de commande";
            this.bColumnCdeDate.Width = 75;
            // 
            // bColumnCdeMag
            // 
            this.bColumnCdeMag.AutoGt = true;
            this.bColumnCdeMag.ChampSQL = "m.nom";
            this.bColumnCdeMag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeMag.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeMag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeMag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeMag.IconPackImg = null;
            this.bColumnCdeMag.Lieur = 3;
            this.bColumnCdeMag.ListView = this.browseCde;
            this.bColumnCdeMag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeMag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeMag.Text = "Magasin";
            this.bColumnCdeMag.Width = 75;
            // 
            // bColumnCdeFourn
            // 
            this.bColumnCdeFourn.AutoGt = true;
            this.bColumnCdeFourn.ChampSQL = "f.nom";
            this.bColumnCdeFourn.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeFourn.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeFourn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeFourn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeFourn.IconPackImg = null;
            this.bColumnCdeFourn.Lieur = 5;
            this.bColumnCdeFourn.ListView = this.browseCde;
            this.bColumnCdeFourn.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeFourn.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeFourn.Text = "Fournisseur";
            this.bColumnCdeFourn.Width = 75;
            // 
            // bColumnCdeType
            // 
            this.bColumnCdeType.AutoGt = true;
            this.bColumnCdeType.ChampSQL = "e.flag_type";
            this.bColumnCdeType.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeType.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeType.IconPackImg = null;
            this.bColumnCdeType.Lieur = 4;
            this.bColumnCdeType.ListView = this.browseCde;
            this.bColumnCdeType.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeType.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeType.Text = "Type";
            this.bColumnCdeType.Width = 55;
            // 
            // bColumnCdeLib
            // 
            this.bColumnCdeLib.AutoGt = true;
            this.bColumnCdeLib.ChampSQL = "e.libelle";
            this.bColumnCdeLib.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeLib.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeLib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeLib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeLib.IconPackImg = null;
            this.bColumnCdeLib.Lieur = 6;
            this.bColumnCdeLib.ListView = this.browseCde;
            this.bColumnCdeLib.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeLib.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeLib.Text = "Libellé";
            this.bColumnCdeLib.Width = 75;
            // 
            // bColumnCdeQtCom
            // 
            this.bColumnCdeQtCom.AutoGt = true;
            this.bColumnCdeQtCom.AutoTotal = true;
            this.bColumnCdeQtCom.ChampSQL = "e.qt_cde";
            this.bColumnCdeQtCom.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdeQtCom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtCom.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeQtCom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtCom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeQtCom.FormatChamp = RepCommon.ColumnCasing.Numeric;
            this.bColumnCdeQtCom.IconPackImg = null;
            this.bColumnCdeQtCom.Lieur = 7;
            this.bColumnCdeQtCom.ListView = this.browseCde;
            this.bColumnCdeQtCom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeQtCom.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdeQtCom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtCom.Text = "Commandée";
            this.bColumnCdeQtCom.TitreSuperieur = "Quantité";
            this.bColumnCdeQtCom.Width = 75;
            // 
            // bColumnCdeQtRest
            // 
            this.bColumnCdeQtRest.AutoGt = true;
            this.bColumnCdeQtRest.AutoTotal = true;
            this.bColumnCdeQtRest.ChampSQL = "e.qt_cde - e.qt_liv - e.qt_ann";
            this.bColumnCdeQtRest.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdeQtRest.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtRest.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeQtRest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtRest.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeQtRest.FormatChamp = RepCommon.ColumnCasing.Numeric;
            this.bColumnCdeQtRest.IconPackImg = null;
            this.bColumnCdeQtRest.Lieur = 7;
            this.bColumnCdeQtRest.ListView = this.browseCde;
            this.bColumnCdeQtRest.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeQtRest.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdeQtRest.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtRest.Text = "Restante";
            this.bColumnCdeQtRest.TitreSuperieur = "Quantité";
            this.bColumnCdeQtRest.Width = 75;
            // 
            // bColumnCdeQtRec
            // 
            this.bColumnCdeQtRec.AutoGt = true;
            this.bColumnCdeQtRec.AutoTotal = true;
            this.bColumnCdeQtRec.ChampSQL = "e.qtreel_liv";
            this.bColumnCdeQtRec.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdeQtRec.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtRec.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeQtRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtRec.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeQtRec.FormatChamp = RepCommon.ColumnCasing.Numeric;
            this.bColumnCdeQtRec.IconPackImg = null;
            this.bColumnCdeQtRec.Lieur = 7;
            this.bColumnCdeQtRec.ListView = this.browseCde;
            this.bColumnCdeQtRec.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeQtRec.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdeQtRec.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtRec.Text = "Reçue totale";
            this.bColumnCdeQtRec.TitreSuperieur = "Quantité";
            this.bColumnCdeQtRec.Width = 75;
            // 
            // bColumnCdeQtAnn
            // 
            this.bColumnCdeQtAnn.AutoGt = true;
            this.bColumnCdeQtAnn.AutoTotal = true;
            this.bColumnCdeQtAnn.ChampSQL = "e.qt_ann";
            this.bColumnCdeQtAnn.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdeQtAnn.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtAnn.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeQtAnn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtAnn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeQtAnn.FormatChamp = RepCommon.ColumnCasing.Numeric;
            this.bColumnCdeQtAnn.IconPackImg = null;
            this.bColumnCdeQtAnn.Lieur = 7;
            this.bColumnCdeQtAnn.ListView = this.browseCde;
            this.bColumnCdeQtAnn.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeQtAnn.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdeQtAnn.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeQtAnn.Text = "Annulée";
            this.bColumnCdeQtAnn.TitreSuperieur = "Quantité";
            this.bColumnCdeQtAnn.Width = 75;
            // 
            // bColumnCdePa
            // 
            this.bColumnCdePa.AutoGt = true;
            this.bColumnCdePa.AutoTotal = true;
            this.bColumnCdePa.ChampSQL = "e.pa - e.patheo_ann";
            this.bColumnCdePa.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdePa.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePa.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdePa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePa.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdePa.IconPackImg = null;
            this.bColumnCdePa.Lieur = 8;
            this.bColumnCdePa.ListView = this.browseCde;
            this.bColumnCdePa.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdePa.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdePa.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePa.Text = "PA HT commandé";
            this.bColumnCdePa.TitreSuperieur = "Prix";
            this.bColumnCdePa.Width = 75;
            // 
            // bColumnCdePaRest
            // 
            this.bColumnCdePaRest.AutoGt = true;
            this.bColumnCdePaRest.AutoTotal = true;
            this.bColumnCdePaRest.ChampSQL = "e.pa - e.patheo_liv - e.patheo_ann";
            this.bColumnCdePaRest.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdePaRest.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePaRest.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdePaRest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePaRest.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdePaRest.IconPackImg = null;
            this.bColumnCdePaRest.Lieur = 8;
            this.bColumnCdePaRest.ListView = this.browseCde;
            this.bColumnCdePaRest.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdePaRest.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdePaRest.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePaRest.Text = "PA HT restant";
            this.bColumnCdePaRest.TitreSuperieur = "Prix";
            this.bColumnCdePaRest.Width = 75;
            // 
            // bColumnCdePaTheo
            // 
            this.bColumnCdePaTheo.AutoGt = true;
            this.bColumnCdePaTheo.AutoTotal = true;
            this.bColumnCdePaTheo.ChampSQL = "e.patheo_liv";
            this.bColumnCdePaTheo.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdePaTheo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePaTheo.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdePaTheo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePaTheo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdePaTheo.IconPackImg = null;
            this.bColumnCdePaTheo.InfoToolTip = "Prix d'achat HT théorique reçu total";
            this.bColumnCdePaTheo.Lieur = 8;
            this.bColumnCdePaTheo.ListView = this.browseCde;
            this.bColumnCdePaTheo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdePaTheo.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdePaTheo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePaTheo.Text = "PA HT reçu théorique";
            this.bColumnCdePaTheo.TitreSuperieur = "Prix";
            this.bColumnCdePaTheo.Width = 75;
            // 
            // bColumnCdePvTheo
            // 
            this.bColumnCdePvTheo.AutoGt = true;
            this.bColumnCdePvTheo.AutoTotal = true;
            this.bColumnCdePvTheo.ChampSQL = "e.pvht";
            this.bColumnCdePvTheo.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bColumnCdePvTheo.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePvTheo.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdePvTheo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePvTheo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdePvTheo.IconPackImg = null;
            this.bColumnCdePvTheo.InfoToolTip = "Prix de vente théorique HT";
            this.bColumnCdePvTheo.Lieur = 8;
            this.bColumnCdePvTheo.ListView = this.browseCde;
            this.bColumnCdePvTheo.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdePvTheo.SAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.bColumnCdePvTheo.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdePvTheo.Text = "PVHT théorique";
            this.bColumnCdePvTheo.TitreSuperieur = "Prix";
            this.bColumnCdePvTheo.Width = 55;
            // 
            // bColumnCdeSymb2
            // 
            this.bColumnCdeSymb2.AutoGt = true;
            this.bColumnCdeSymb2.ChampSQL = "mon2.symbole";
            this.bColumnCdeSymb2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeSymb2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnCdeSymb2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeSymb2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnCdeSymb2.IconPackImg = null;
            this.bColumnCdeSymb2.Lieur = 9;
            this.bColumnCdeSymb2.ListView = this.browseCde;
            this.bColumnCdeSymb2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnCdeSymb2.ReturnLigne = true;
            this.bColumnCdeSymb2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnCdeSymb2.Text = "Seconde monnaie";
            this.bColumnCdeSymb2.Width = 75;
            // 
            // bTag
            // 
            this.bTag.AutoGt = true;
            this.bTag.ChampSQL = "e.tag";
            this.bTag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.ColForeColor = System.Drawing.Color.Black;
            this.bTag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bTag.IconPackImg = null;
            this.bTag.InfoToolTip = "Information complémentaire sur la commande ";
            this.bTag.Lieur = 10;
            this.bTag.ListView = this.browseCde;
            this.bTag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bTag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bTag.Text = "Tag";
            this.bTag.Width = 60;
            // 
            // vAddCde
            // 
            this.vAddCde.IconSize = 32;
            this.vAddCde.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vAddCde.ImageFromIconPack = "Creer";
            this.vAddCde.Location = new System.Drawing.Point(7, 36);
            this.vAddCde.MultiLineLabel = true;
            this.vAddCde.Name = "vAddCde";
            this.vAddCde.Size = new System.Drawing.Size(152, 21);
            this.vAddCde.TabIndex = 5;
            this.vAddCde.Text = "Ajouter des commandes";
            this.vTooltip1.SetToolTip(this.vAddCde, "");
            this.vAddCde.UseVisualStyleBackColor = true;
            this.vAddCde.Click += new System.EventHandler(this.vAddCde_Click);
            // 
            // avMagasinReception
            // 
            this.avMagasinReception.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasinReception.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasinReception.IgnoreRef = "";
            this.avMagasinReception.Location = new System.Drawing.Point(138, 6);
            this.avMagasinReception.Name = "avMagasinReception";
            this.avMagasinReception.Size = new System.Drawing.Size(211, 21);
            this.avMagasinReception.TabIndex = 1;
            this.avMagasinReception.TableToUse = AvTextBox.AvRechFile.table.magasin;
            this.vTooltip1.SetToolTip(this.avMagasinReception, "");
            this.avMagasinReception.DataValidated += new System.EventHandler(this.avMagasinReception_DataValidated);
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.Location = new System.Drawing.Point(4, 6);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(129, 21);
            this.vLabel5.TabIndex = 0;
            this.vLabel5.Text = "Magasin de réception";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel5, "");
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            // 
            // EntReceptionCde
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vPanelCdeParTra);
            this.Controls.Add(this.vChoixCdeTra);
            this.Name = "EntReceptionCde";
            this.Size = new System.Drawing.Size(781, 409);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanelCdeParTra.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
