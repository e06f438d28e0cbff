/*
 * Binds the header of a stock movement (table "mvtent") to a MetierMvt business object that the
 * base block provides through _GetMetier. When EvReAffectation fires, the block copies the header
 * values into its controls. It then shows or hides the store list, the store-and-client panel, the
 * pricing panel and the coefficient panel according to the movement's configuration type and
 * subtype. Most change handlers write their control's value back to the business object, but only
 * while _NotMultiModification is true, so that the reload does not echo values back. CheckData
 * passes validation to the business object and turns its error codes into highlights on the
 * matching controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AvForm;
using TelleLio;

using LienSGBDM;
using static LienSGBDM.SGBDM;

using Mouvements.Utilitaires;

using norteRo.Metier.Mouvement;

using RepMetier;


using TemplateRecord.Block;

using VegaControl.Block;

using static AvTextBox.AvRechFile;

namespace Mouvements.Mvt
{
    /// <summary>
    /// Header block for a movement: it reads and writes header fields through Metier, and it saves
    /// an existing movement in ActionEnregistrement.
    /// </summary>
    internal class BEnteteMVT : VBlockSaisie, IBlockSaisie<MetierMvt>
    {
        /// <summary>
        /// Values from the coefficient calculator dialog, kept between openings and handed back
        /// through SetValues; it stays null until the dialog first closes with OK.
        /// </summary>
        private decimal[] _Values;
        private int _TagValeurs;

        /// <summary>
        /// Guard for the write-back handlers: it is false while EvReAffectation fills the controls,
        /// so the DataChanged and DataValidated handlers do not push the values they are just being
        /// loaded with.
        /// </summary>
        private bool _NotMultiModification = true;

        public BEnteteMVT()
        {
            this.InitializeComponent();
            // The designer sets UseA to true and this line turns it off again; only the sale
            // configurations in EvReAffectation switch it back on.
            this.avTarification.UseA = false;

            // Reloads every control from the business object and rebuilds the section layout; the
            // finally block puts the guard back even if a getter throws.
            this.EvReAffectation += delegate
            {
                this._NotMultiModification = false;
                try
                {
                    this.vLibelle.Text = this.Metier.GetMvtEntLibelle();
                    this.avCollection.ChoixNo = this.Metier.GetMvtEntNoCollection();
                    this.vCoefPa.Value = this.Metier.GetMvtEntCoefPa();
                    this.vFrais.Value = this.Metier.GetMvtEntFrais();
                    // The business object stores the cost rate as a fraction and the control shows
                    // a percentage, so 0.05 is shown as 5; a null rate is shown as 0.
                    this.vFraisCoef.Value = this.Metier.GetMvtEntFraisCoef() == null ? 0 : this.Metier.GetMvtEntFraisCoef().Value * 100;
                    this.avDateValeur.Date = this.Metier.GetMvtEntDateValeur();
                    this.vTextInfo.Lines = this.Metier.GetMvtEntTextInfo();
                    // Gère l'affichage

                    this.browseMagasin.Liste = Metier.GetMagasins();
                    this.browseMagasin.GeneListeNonThread();

                    // Reset to the default layout first, so that sections shown for an earlier
                    // configuration do not stay visible when the switch below leaves them
                    // unchanged.
                    this.vChoixTarification.Visible = false;
                    this.vPanelTarification.Visible = false;
                    this.vChoixBoutonMagasinetclient.Visible = false;
                    this.vPanelMagasinetclient.Visible = false;
                    this.vChoixMagasin.Visible = true;
                    this.browseMagasin.Visible = true;
                    this.vAutoCoef.Visible = false;
                    this.vFrais.Enabled = this.vFraisCoef.Enabled = true;
                    // The fixed and percentage cost fields are locked for purchase entries and for
                    // sale and sale-reinit entries, and stay editable for every other type.
                    switch (Metier.GetMvtEntTypeEntConfiguration())
                    {
                        case MetierMvt.TypeRealMvt.ENT_ENT_ACHAT:
                        case MetierMvt.TypeRealMvt.ENT_VEN_VENTE:
                        case MetierMvt.TypeRealMvt.ENT_VEN_REINIT:
                            this.vFrais.Enabled = this.vFraisCoef.Enabled = false;
                            break;
                    }


                    switch (Metier.GetMvtEntTypeEntConfiguration())
                    {
                        case MetierMvt.TypeRealMvt.ENT_ENT_ACHAT:
                        case MetierMvt.TypeRealMvt.ENT_ENT_REINIT:
                        case MetierMvt.TypeRealMvt.ENT_ENT_INVENTAIRE:
                            this.vChoixMagasin.Visible = true;
                            this.browseMagasin.Visible = true;

                            // Only when bit 0x1000 of the subtype is set does the pricing section
                            // depend on the price policy and the auto-coefficient box appear with
                            // the stored value. Because vAutoCoef_CheckedChanged ignores the
                            // guard, any change to Checked here is also written to the business
                            // object.
                            if (((int)Metier.GetMvtEntSousTypeConfiguration() & 0x1000)
                                == 0x1000)
                            {
                                // AfficheMethodeTarif also chooses between the coefficient and
                                // tariff sub-panels, so it must run before the pricing panel's
                                // visibility is copied from its result.
                                vChoixTarification.Visible = this.AfficheMethodeTarif();
                                vPanelTarification.Visible = this.vChoixTarification.Visible;
                                vAutoCoef.Visible = true;
                                this.vAutoCoef.Checked = Metier.GetAutoCoefficient();
                            }
                            else
                            {
                                this.vAutoCoef.Checked = false;
                            }
                            break;
                        case MetierMvt.TypeRealMvt.ENT_VEN_VENTE:
                        case MetierMvt.TypeRealMvt.ENT_VEN_REINIT:
                        case MetierMvt.TypeRealMvt.ENT_VEN_INVENTAIRE:
                            vAutoCoef.Checked = false;
                            this.vChoixBoutonMagasinetclient.Visible = true;
                            this.vPanelMagasinetclient.Visible = true;
                            this.vChoixTarification.Visible = true;
                            this.vPanelTarification.Visible = true;
                            this.vPanelTarif.Visible = true;
                            this.vPanelCoef.Visible = false;
                            this.vChoixMagasin.Visible = false;
                            this.browseMagasin.Visible = false;
                            this.avClient.Enabled = true;
                            this.avMagasin.Enabled = true;
                            avTarification.UseA = true;
                            // On creation the store defaults to the current service's store. The
                            // client and store numbers are pushed directly, because the guard
                            // blocks the DataValidated handlers during this reload.
                            if (this.Metier.IsCreationMvtEnt())
                            {
                                avMagasin.Choix = Replicateur.CurrentService.NoMagasin;
                                this.Metier.SetMvtEntNoMembre(this.avClient.ChoixNo);
                                this.Metier.SetMvtEntNoMagasin(this.avMagasin.ChoixNo);
                            }
                            else
                            {
                                // For an existing movement, the store is the first active store
                                // and is locked, and the stored member number is given to the
                                // client picker.
                                avMagasin.ChoixNo = this.Metier.GetMagasinsActif()[0];
                                this.avMagasin.Enabled = false;
                                this.avClient.NextGenChoix = this.Metier.GetMvtEntNoMembre();
                            }

                            // Margin-based transfer subtypes price by coefficient, so they swap
                            // the tariff sub-panel for the coefficient sub-panel.
                            switch (Metier.GetMvtEntSousTypeConfiguration())
                            {
                                case MetierMvt.TypeUniversalMvt.VENTE_TRANSFERTS_MARGE:
                                case MetierMvt.TypeUniversalMvt.VENTE_TRANSFERTS_MARGE_SANS_MVTSTOCK:
                                    this.vPanelTarif.Visible = false;
                                    this.vPanelCoef.Visible = true;
                                    break;
                            }
                            break;
                        case MetierMvt.TypeRealMvt.ENT_TRA_REINIT:
                        case MetierMvt.TypeRealMvt.ENT_TRA_INVENTAIRE:
                            vAutoCoef.Checked = false;
                            vChoixMagasin.Visible = true;
                            browseMagasin.Visible = true;
                            break;
                        case MetierMvt.TypeRealMvt.ENT_STO_BASE:
                        case MetierMvt.TypeRealMvt.ENT_STO_BASE_ACHAT:
                        case MetierMvt.TypeRealMvt.ENT_STO_BASE_VENTE:
                            vAutoCoef.Checked = false;
                            // For stock-base entries the store list is shown only when the price
                            // policy is one that AfficheMethodeTarif recognises.
                            vChoixMagasin.Visible = this.AfficheMethodeTarif();
                            browseMagasin.Visible = vChoixMagasin.Visible;
                            break;
                    }


                    // Once a movement exists, its store selection and collection can no longer be
                    // changed.
                    if (!this.Metier.IsCreationMvtEnt())
                    {
                        vChoixMagasin.Enabled = false;
                        this.avCollection.Enabled = false;
                    }
                }
                finally
                {
                    this._NotMultiModification = true;
                }
                this._GetMetier.PanelOnOff = false;
            };

            // For an existing movement the block's action is forced to Supprimer; during creation
            // the default action is kept.
            this.EvBoutonAction += (sender, e) =>
            {
                if (!this.Metier.IsCreationMvtEnt())
                {
                    e.BoutonAction = BoutonAction.Supprimer;
                }
            };
            // When a business object is initialised, it is seeded with the current user's local
            // auto-coefficient option.
            this.EvMetierInit += (sender, e) =>
            {
                this.Metier.SetAutoCoefficient(Parametre.CurrentUser.Params.LocalComportement.OptionsCoefAll);
            };
        }

        /// <summary>
        /// Returns true for the coefficient-based policies, showing the coefficient sub-panel, and
        /// for Tarification, showing the tariff sub-panel and selecting the stored tariff. Any
        /// other policy returns false and leaves both sub-panels as they were.
        /// </summary>
        private bool AfficheMethodeTarif()
        {
            var pcession = this.Metier.GetMvtEntPolitiquePrixCession();

            switch (pcession)
            {
                case MetierMvt.PolitiquePrixCession.PrixBase:
                case MetierMvt.PolitiquePrixCession.PrixPrecedent:
                case MetierMvt.PolitiquePrixCession.DernierPrix:
                case MetierMvt.PolitiquePrixCession.PRIX_FICHE_ACHAT:
                case MetierMvt.PolitiquePrixCession.PrixTauxEuro:
                case MetierMvt.PolitiquePrixCession.PRIX_FICHE_ACHAT_FRAIS:
                    this.vPanelCoef.Visible = true;
                    this.vPanelTarif.Visible = false;
                    return true;
                case MetierMvt.PolitiquePrixCession.Tarification:
                    this.vPanelCoef.Visible = false;
                    this.vPanelTarif.Visible = true;
                    this.avTarification.SelectedItem = Metier.GetMvtEntTarification();
                    return true;
            }
            return false;

        }

        /// <summary>
        /// Casts the base block's current business object; a business object of another type makes
        /// this cast throw.
        /// </summary>
        public MetierMvt Metier
        {
            get
            {
                return (MetierMvt)base._GetMetier.Metier;
            }
        }

        /// <summary>
        /// Like the other DataChanged handlers, this writes to the business object only outside a
        /// reload.
        /// </summary>
        private void vLibelle_TextChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification) this.Metier.SetMvtEntLibelle(this.vLibelle.Text);
        }

        private void avDateValeur_DataChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification) this.Metier.SetMvtEntDateValeur(avDateValeur.Date);
        }

        private void vCoefPa_DataChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification) this.Metier.SetMvtEntCoefPa(this.vCoefPa.Value);
        }

        private void vFrais_DataChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification) this.Metier.SetMvtEntFrais(this.vFrais.Value);
        }

        private void vTextInfo_DataChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification) this.Metier.SetMvtEntTextInfo(this.vTextInfo.Text);
        }

        /// <summary>
        /// Builds a front-end context with an empty progress object and maps each error code to a
        /// control. Codes 1 to 3 mark whichever store control is visible, 4 the client, 5 the
        /// collection, 6 the value date and 10 the whole block. Any other code sets
        /// ForceValidation.
        /// </summary>
        public override bool CheckData()
        {
            return this.Metier.CheckData(new LienSGBDM.ContexteFrontEnd(new TemplateObjet.ProgressTraitment((LoadResources.LString)null, null, null)), delegate (object sender, CMetier.CheckDataEventArgs e)
            {
                switch (e.Erreur)
                {
                    case 1:
                    case 2:
                    case 3:
                        if (this.browseMagasin.Visible) new VCtrlHotSpot(this.browseMagasin, 150994945);
                        if (this.avMagasin.Visible) this.avMagasin.CheckMustExist(true);
                        break;
                    case 4:
                        if (this.avClient.Visible) this.avClient.CheckMustExist(true);
                        break;
                    case 5:
                        if (this.avCollection.Visible) this.avCollection.CheckMustExist(true);
                        break;
                    case 6:
                        // The date is highlighted only when it falls before 1 January 1900.
                        if (this.avDateValeur.Date.Date < new DateTime(1900, 1, 1)) new VCtrlHotSpot(this.avDateValeur, 150994945);
                        break;
                    case 10:
                        new VCtrlHotSpot(this, 150995056);
                        break;
                    default:
                        e.ForceValidation = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Opens the coefficient calculator, owned by the parent form and preloaded with the
        /// previous values. The close handler is attached before the dialog is shown, so on OK it
        /// stores the new values and sets the coefficient both in the control and directly on the
        /// business object.
        /// </summary>
        private void vCal_Click(object sender, EventArgs e)
        {
            CalCulCoef CalCulCoef = new CalCulCoef();
            CalCulCoef.ApresParentReactive += delegate
            {
                if (CalCulCoef.DialogResult == DialogResult.OK)
                {
                    this.vCoefPa.Value = CalCulCoef.Coef;
                    this._Values = CalCulCoef.GetValues(ref this._TagValeurs);
                    this.Metier.SetMvtEntCoefPa(CalCulCoef.Coef);
                }
            };
            CalCulCoef.SetValues(this._Values);
            CalCulCoef.ShowOwned(this.FindForm());
        }

        /// <summary>
        /// Also checks for an attached business object, because Metier reads through _GetMetier and
        /// the combo box can raise this event before one is set.
        /// </summary>
        private void avTarification_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification && this._GetMetier != null)
                this.Metier.SetMvtEntTarification((RepCommon.Tarification)avTarification.SelectedItem);
        }

        /// <summary>
        /// Only an existing movement is saved here: the model is cleared, the record is saved, and
        /// the returned reference is passed to SetNo. During creation the method returns true
        /// without saving.
        /// </summary>
        public override bool ActionEnregistrement(TemplateObjet.ProgressTraitment ProgressTraitment, object[] Options)
        {
            if (!this.Metier.IsCreationMvtEnt())
            {
                Metier.ClearModele();
                this.Metier.Sauvegarde(new LienSGBDM.ContexteFrontEnd(ProgressTraitment), true);
                this._GetMetier.SetNo((this.Metier.RetourRef()));
            }

            return true;
        }
        /// <summary>
        /// The Enabled and Visible checks keep hidden sale-only pickers from overwriting the
        /// business object in other configurations.
        /// </summary>
        private void avClient_DataValidated(object sender, EventArgs e)
        {
            if (this._NotMultiModification && this.avClient.Enabled && this.avClient.Visible)
                this.Metier.SetMvtEntNoMembre(this.avClient.ChoixNo);
        }

        private void avMagasin_DataValidated(object sender, EventArgs e)
        {
            if (this._NotMultiModification && this.avMagasin.Enabled && this.avMagasin.Visible)
                this.Metier.SetMvtEntNoMagasin(this.avMagasin.ChoixNo);
        }

        /// <summary>
        /// This handler runs without the guard, so reload-time changes to Checked also reach the
        /// business object. While auto-coefficient is on, manual entry of the coefficient and the
        /// calculator are both disabled.
        /// </summary>
        private void vAutoCoef_CheckedChanged(object sender, EventArgs e)
        {
            this.vCoefPa.Enabled = this.vCal.Enabled = !this.vAutoCoef.Checked;
            this.Metier.SetAutoCoefficient(this.vAutoCoef.Checked);
        }

        private void avCollection_DataValidated(object sender, EventArgs e)
        {
            if (this._NotMultiModification && this.avCollection.Enabled && this.avCollection.Visible)
                this.Metier.SetMvtEntNoCollection(this.avCollection.ChoixNo);
        }

        /// <summary>
        /// Turns the displayed percentage back into a fraction: 12.5 becomes 0.125, the inverse of
        /// the multiplication in EvReAffectation.
        /// </summary>
        private void vFraisCoef_DataChanged(object sender, EventArgs e)
        {
            if (this._NotMultiModification)
                this.Metier.SetMvtEntFraisCoef(vFraisCoef.Value / 100);
        }

        private System.ComponentModel.IContainer components;
        private VegaControl.VTooltip vTooltip1;
        private BrowseMagasin browseMagasin;
        private VegaControl.Block.VChoixBouton vChoixEntete;
        private VegaControl.VPanel vPanelMagasinetclient;
        private VegaControl.Block.VChoixBouton vChoixMagasin;
        private LienSGBDM.UIs.FileSchema vMVTEnt;
        private VegaControl.VPanel vPanel2;
        private VegaControl.VLabel vLabel7;
        private VegaControl.VTextBox vTextInfo;
        private VegaControl.VButton vCal;
        private AvTextBox.AvRechFile avCollection;
        private VegaControl.VLabel vLabel8;
        private LienSGBDM.UIs.SchemaNumericUpDown vFrais;
        private VegaControl.VLabel vLabel9;
        private LienSGBDM.UIs.SchemaNumericUpDown vCoefPa;
        private VegaControl.VLabel vLabel10;
        private VegaControl.VLabel vLabel11;
        private VegaControl.VLabel vLabel12;
        private LienSGBDM.UIs.SchemaTextBox vLibelle;
        private AvForm.AvDate avDateValeur;
        private VegaControl.Block.VChoixBouton vChoixBoutonMagasinetclient;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel1;
        private AvTextBox.AvRechFile avClient;
        private AvTextBox.AvRechFile avMagasin;
        private VegaControl.Block.VChoixBouton vChoixTarification;
        private VegaControl.VPanel vPanelTarification;
        private VegaControl.VPanel vPanelTarif;
        private VegaControl.VLabel vLabel4;
        private AvTextBox.AvTarification avTarification;
        private VegaControl.VPanel vPanelCoef;
        private VegaControl.VCheckBox vAutoCoef;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VNumericUpDown vFraisCoef;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Top-docked sections are stacked in reverse order of Controls.Add, and browseMagasin,
        /// docked Fill, takes the remaining height. The UseA value set here is overridden by the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vMVTEnt = new LienSGBDM.UIs.FileSchema(this.components);
            this.vTooltip1 = new VegaControl.VTooltip();
            this.vChoixEntete = new VegaControl.Block.VChoixBouton();
            this.vPanelMagasinetclient = new VegaControl.VPanel();
            this.avClient = new AvTextBox.AvRechFile();
            this.avMagasin = new AvTextBox.AvRechFile();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.vChoixMagasin = new VegaControl.Block.VChoixBouton();
            this.vPanel2 = new VegaControl.VPanel();
            this.vFraisCoef = new VegaControl.VNumericUpDown();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel7 = new VegaControl.VLabel();
            this.vTextInfo = new VegaControl.VTextBox();
            this.avCollection = new AvTextBox.AvRechFile();
            this.vLabel8 = new VegaControl.VLabel();
            this.vFrais = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel9 = new VegaControl.VLabel();
            this.vLabel11 = new VegaControl.VLabel();
            this.vLabel12 = new VegaControl.VLabel();
            this.vLibelle = new LienSGBDM.UIs.SchemaTextBox();
            this.avDateValeur = new AvForm.AvDate();
            this.vCal = new VegaControl.VButton();
            this.vCoefPa = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.vLabel10 = new VegaControl.VLabel();
            this.vChoixBoutonMagasinetclient = new VegaControl.Block.VChoixBouton();
            this.vChoixTarification = new VegaControl.Block.VChoixBouton();
            this.vPanelTarification = new VegaControl.VPanel();
            this.vPanelTarif = new VegaControl.VPanel();
            this.vLabel4 = new VegaControl.VLabel();
            this.avTarification = new AvTextBox.AvTarification();
            this.vPanelCoef = new VegaControl.VPanel();
            this.vAutoCoef = new VegaControl.VCheckBox();
            this.browseMagasin = new BrowseMagasin();
            this.vPanelMagasinetclient.SuspendLayout();
            this.vPanel2.SuspendLayout();
            this.vPanelTarification.SuspendLayout();
            this.vPanelTarif.SuspendLayout();
            this.vPanelCoef.SuspendLayout();
            this.SuspendLayout();
            // 
            // vMVTEnt
            // 
            this.vMVTEnt.Table = "mvtent";
            // 
            // vTooltip1
            // 
            this.vTooltip1.AutoPopDelay = 5000;
            this.vTooltip1.ToolTipTitle = "";
            this.vTooltip1.UseAnimation = true;
            // 
            // vChoixEntete
            // 
            this.vChoixEntete.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixEntete.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixEntete.IconSize = 32;
            this.vChoixEntete.ImageFromIconPack = null;
            this.vChoixEntete.InfoFormation = "Informations et options par défaut de ce mouvement";
            this.vChoixEntete.Location = new System.Drawing.Point(0, 0);
            this.vChoixEntete.MultiLineLabel = true;
            this.vChoixEntete.Name = "vChoixEntete";
            this.vChoixEntete.Size = new System.Drawing.Size(748, 38);
            this.vChoixEntete.TabIndex = 0;
            this.vChoixEntete.TabStop = false;
            this.vChoixEntete.Text = "Options générales";
            this.vChoixEntete.TitreInfo = "Options générales";
            this.vTooltip1.SetToolTip(this.vChoixEntete, "");
            this.vChoixEntete.UseVisualStyleBackColor = true;
            // 
            // vPanelMagasinetclient
            // 
            this.vPanelMagasinetclient.Controls.Add(this.avClient);
            this.vPanelMagasinetclient.Controls.Add(this.avMagasin);
            this.vPanelMagasinetclient.Controls.Add(this.vLabel2);
            this.vPanelMagasinetclient.Controls.Add(this.vLabel1);
            this.vPanelMagasinetclient.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelMagasinetclient.Location = new System.Drawing.Point(0, 230);
            this.vPanelMagasinetclient.Name = "vPanelMagasinetclient";
            this.vPanelMagasinetclient.Size = new System.Drawing.Size(748, 65);
            this.vPanelMagasinetclient.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vPanelMagasinetclient, "");
            // 
            // avClient
            // 
            this.avClient.BackColor = System.Drawing.SystemColors.Control;
            this.avClient.Enabled = false;
            this.avClient.FormSize = new System.Drawing.Size(0, 0);
            this.avClient.IgnoreRef = "";
            this.avClient.Location = new System.Drawing.Point(138, 38);
            this.avClient.MaxLength = 32767;
            this.avClient.Name = "avClient";
            this.avClient.Size = new System.Drawing.Size(211, 20);
            this.avClient.TabIndex = 3;
            this.avClient.TableToUse = table.Client;
            this.vTooltip1.SetToolTip(this.avClient, "");
            this.avClient.DataValidated += new System.EventHandler(this.avClient_DataValidated);
            // 
            // avMagasin
            // 
            this.avMagasin.BackColor = System.Drawing.SystemColors.Control;
            this.avMagasin.Enabled = false;
            this.avMagasin.FormSize = new System.Drawing.Size(0, 0);
            this.avMagasin.IgnoreRef = "";
            this.avMagasin.Location = new System.Drawing.Point(138, 6);
            this.avMagasin.MaxLength = 32767;
            this.avMagasin.Name = "avMagasin";
            this.avMagasin.Size = new System.Drawing.Size(211, 20);
            this.avMagasin.TabIndex = 1;
            this.avMagasin.TableToUse = table.Magasin;
            this.vTooltip1.SetToolTip(this.avMagasin, "");
            this.avMagasin.DataValidated += new System.EventHandler(this.avMagasin_DataValidated);
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.Location = new System.Drawing.Point(4, 38);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(130, 21);
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Client";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel2, "");
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.Location = new System.Drawing.Point(4, 6);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(129, 21);
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Magasin de vente";
            this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel1, "");
            // 
            // vChoixMagasin
            // 
            this.vChoixMagasin.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixMagasin.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixMagasin.IconSize = 32;
            this.vChoixMagasin.ImageFromIconPack = null;
            this.vChoixMagasin.InfoFormation = "Sélectionnez tous les magasins dont vous souhaitez modifier le stock";
            this.vChoixMagasin.Location = new System.Drawing.Point(0, 363);
            this.vChoixMagasin.MultiLineLabel = true;
            this.vChoixMagasin.Name = "vChoixMagasin";
            this.vChoixMagasin.Size = new System.Drawing.Size(748, 38);
            this.vChoixMagasin.TabIndex = 6;
            this.vChoixMagasin.TabStop = false;
            this.vChoixMagasin.Text = "Magasins de travail";
            this.vChoixMagasin.TitreInfo = "Magasins de travail";
            this.vTooltip1.SetToolTip(this.vChoixMagasin, "");
            this.vChoixMagasin.UseVisualStyleBackColor = true;
            // 
            // vPanel2
            // 
            this.vPanel2.Controls.Add(this.vFraisCoef);
            this.vPanel2.Controls.Add(this.vLabel3);
            this.vPanel2.Controls.Add(this.vLabel7);
            this.vPanel2.Controls.Add(this.vTextInfo);
            this.vPanel2.Controls.Add(this.avCollection);
            this.vPanel2.Controls.Add(this.vLabel8);
            this.vPanel2.Controls.Add(this.vFrais);
            this.vPanel2.Controls.Add(this.vLabel9);
            this.vPanel2.Controls.Add(this.vLabel11);
            this.vPanel2.Controls.Add(this.vLabel12);
            this.vPanel2.Controls.Add(this.vLibelle);
            this.vPanel2.Controls.Add(this.avDateValeur);
            this.vPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanel2.Location = new System.Drawing.Point(0, 38);
            this.vPanel2.Name = "vPanel2";
            this.vPanel2.Size = new System.Drawing.Size(748, 154);
            this.vPanel2.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vPanel2, "");
            // 
            // vFraisCoef
            // 
            this.vFraisCoef.BackColor = System.Drawing.SystemColors.Window;
            this.vFraisCoef.DecimalPlaces = 2;
            this.vFraisCoef.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vFraisCoef.Location = new System.Drawing.Point(138, 116);
            this.vFraisCoef.Name = "vFraisCoef";
            this.vFraisCoef.Size = new System.Drawing.Size(131, 21);
            this.vFraisCoef.TabIndex = 11;
            this.vTooltip1.SetToolTip(this.vFraisCoef, "Frais occasionné par ce mouvement en pourcentage du prix de cession HT");
            this.vFraisCoef.DataChanged += new System.EventHandler(this.vFraisCoef_DataChanged);
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.Location = new System.Drawing.Point(4, 116);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(86, 21);
            this.vLabel3.TabIndex = 10;
            this.vLabel3.Text = "Frais en %";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel3, "Frais occasionné par ce mouvement en pourcentage du prix de cession");
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.Location = new System.Drawing.Point(353, 3);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(130, 21);
            this.vLabel7.TabIndex = 8;
            this.vLabel7.Text = "Texte d'informations";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel7, "");
            // 
            // vTextInfo
            // 
            this.vTextInfo.AcceptsReturn = true;
            this.vTextInfo.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.vTextInfo.ForceColor = false;
            this.vTextInfo.Location = new System.Drawing.Point(356, 27);
            this.vTextInfo.Multiline = true;
            this.vTextInfo.Name = "vTextInfo";
            this.vTextInfo.Size = new System.Drawing.Size(389, 80);
            this.vTextInfo.SupportTransparency = false;
            this.vTextInfo.TabIndex = 9;
            this.vTextInfo.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vTextInfo, "");
            this.vTextInfo.DataChanged += new System.EventHandler(this.vTextInfo_DataChanged);
            // 
            // avCollection
            // 
            this.avCollection.BackColor = System.Drawing.SystemColors.Control;
            this.avCollection.FormSize = new System.Drawing.Size(0, 0);
            this.avCollection.IgnoreRef = "";
            this.avCollection.Location = new System.Drawing.Point(138, 6);
            this.avCollection.MaxLength = 32767;
            this.avCollection.Name = "avCollection";
            this.avCollection.Size = new System.Drawing.Size(131, 20);
            this.avCollection.TabIndex = 1;
            this.avCollection.TableToUse = table.Collection;
            this.vTooltip1.SetToolTip(this.avCollection, "");
            this.avCollection.DataValidated += new System.EventHandler(this.avCollection_DataValidated);
            // 
            // vLabel8
            // 
            this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel8.Location = new System.Drawing.Point(3, 6);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(129, 21);
            this.vLabel8.TabIndex = 0;
            this.vLabel8.Text = "Collection";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel8, "Collection du mouvement");
            // 
            // vFrais
            // 
            this.vFrais.BackColor = System.Drawing.SystemColors.Window;
            this.vFrais.Champs = "frais";
            this.vFrais.FileSchema = this.vMVTEnt;
            this.vFrais.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vFrais.Location = new System.Drawing.Point(138, 86);
            this.vFrais.Name = "vFrais";
            this.vFrais.Size = new System.Drawing.Size(131, 21);
            this.vFrais.TabIndex = 7;
            this.vTooltip1.SetToolTip(this.vFrais, "Frais sur ce mouvement");
            this.vFrais.DataChanged += new System.EventHandler(this.vFrais_DataChanged);
            // 
            // vLabel9
            // 
            this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel9.Location = new System.Drawing.Point(3, 85);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(86, 21);
            this.vLabel9.TabIndex = 6;
            this.vLabel9.Text = "Frais";
            this.vLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel9, "frais occasionné par ce mouvement");
            // 
            // vLabel11
            // 
            this.vLabel11.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel11.Location = new System.Drawing.Point(3, 59);
            this.vLabel11.Name = "vLabel11";
            this.vLabel11.Size = new System.Drawing.Size(129, 21);
            this.vLabel11.TabIndex = 4;
            this.vLabel11.Text = "Date de valeur";
            this.vLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel11, "Date de valeur du mouvement");
            // 
            // vLabel12
            // 
            this.vLabel12.AutoSize = true;
            this.vLabel12.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel12.Location = new System.Drawing.Point(3, 37);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new System.Drawing.Size(37, 13);
            this.vLabel12.TabIndex = 2;
            this.vLabel12.Text = "&Libellé";
            this.vTooltip1.SetToolTip(this.vLabel12, "");
            // 
            // vLibelle
            // 
            this.vLibelle.Champs = "libelle";
            this.vLibelle.FileSchema = this.vMVTEnt;
            this.vLibelle.ForceColor = false;
            this.vLibelle.Location = new System.Drawing.Point(138, 33);
            this.vLibelle.Name = "vLibelle";
            this.vLibelle.Size = new System.Drawing.Size(211, 20);
            this.vLibelle.SupportTransparency = false;
            this.vLibelle.TabIndex = 3;
            this.vLibelle.TextInterieur = "";
            this.vTooltip1.SetToolTip(this.vLibelle, "Libellé");
            this.vLibelle.DataChanged += new System.EventHandler(this.vLibelle_TextChanged);
            // 
            // avDateValeur
            // 
            this.avDateValeur.BackColor = System.Drawing.SystemColors.Control;
            this.avDateValeur.DateMin = this.avDateValeur;
            this.avDateValeur.LimiteDate = true;
            this.avDateValeur.LimiteDateEx = true;
            this.avDateValeur.Location = new System.Drawing.Point(138, 59);
            this.avDateValeur.Name = "avDateValeur";
            this.avDateValeur.Size = new System.Drawing.Size(131, 21);
            this.avDateValeur.TabIndex = 5;
            this.vTooltip1.SetToolTip(this.avDateValeur, "Date de valeur du mouvement");
            this.avDateValeur.DataChanged += new System.EventHandler(this.avDateValeur_DataChanged);
            // 
            // vCal
            // 
            this.vCal.IconSize = 32;
            this.vCal.ImageFromIconPack = "paramCalc16";
            this.vCal.Location = new System.Drawing.Point(275, 3);
            this.vCal.MultiLineLabel = true;
            this.vCal.Name = "vCal";
            this.vCal.Size = new System.Drawing.Size(21, 21);
            this.vCal.TabIndex = 2;
            this.vTooltip1.SetToolTip(this.vCal, "Calcule les coefficients sur prix d'achat en fonction de certains paramètres");
            this.vCal.UseVisualStyleBackColor = true;
            this.vCal.Click += new System.EventHandler(this.vCal_Click);
            // 
            // vCoefPa
            // 
            this.vCoefPa.BackColor = System.Drawing.SystemColors.Window;
            this.vCoefPa.Champs = "coef_pa";
            this.vCoefPa.FileSchema = this.vMVTEnt;
            this.vCoefPa.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vCoefPa.Location = new System.Drawing.Point(159, 3);
            this.vCoefPa.Name = "vCoefPa";
            this.vCoefPa.Size = new System.Drawing.Size(110, 21);
            this.vCoefPa.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.vCoefPa, "Coefficient sur prix le prix d'achat par défaut appliqué aux transferts");
            this.vCoefPa.DataChanged += new System.EventHandler(this.vCoefPa_DataChanged);
            // 
            // vLabel10
            // 
            this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel10.Location = new System.Drawing.Point(3, 3);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(91, 21);
            this.vLabel10.TabIndex = 0;
            this.vLabel10.Text = "Coefficient ";
            this.vLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel10, "Coefficient sur prix le prix d'achat par défaut");
            // 
            // vChoixBoutonMagasinetclient
            // 
            this.vChoixBoutonMagasinetclient.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixBoutonMagasinetclient.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixBoutonMagasinetclient.IconSize = 32;
            this.vChoixBoutonMagasinetclient.ImageFromIconPack = null;
            this.vChoixBoutonMagasinetclient.InfoFormation = "Sélectionnez le magasin de vente, le client ...";
            this.vChoixBoutonMagasinetclient.Location = new System.Drawing.Point(0, 192);
            this.vChoixBoutonMagasinetclient.MultiLineLabel = true;
            this.vChoixBoutonMagasinetclient.Name = "vChoixBoutonMagasinetclient";
            this.vChoixBoutonMagasinetclient.Size = new System.Drawing.Size(748, 38);
            this.vChoixBoutonMagasinetclient.TabIndex = 2;
            this.vChoixBoutonMagasinetclient.TabStop = false;
            this.vChoixBoutonMagasinetclient.Text = "Magasin de ventes et client";
            this.vChoixBoutonMagasinetclient.TitreInfo = "Magasin de ventes et client";
            this.vTooltip1.SetToolTip(this.vChoixBoutonMagasinetclient, "");
            this.vChoixBoutonMagasinetclient.UseVisualStyleBackColor = true;
            // 
            // vChoixTarification
            // 
            this.vChoixTarification.Dock = System.Windows.Forms.DockStyle.Top;
            this.vChoixTarification.Font = new System.Drawing.Font("Arial Black", 8.25F);
            this.vChoixTarification.IconSize = 32;
            this.vChoixTarification.ImageFromIconPack = null;
            this.vChoixTarification.InfoFormation = "Définissez le type de tarification à appliquer";
            this.vChoixTarification.Location = new System.Drawing.Point(0, 295);
            this.vChoixTarification.MultiLineLabel = true;
            this.vChoixTarification.Name = "vChoixTarification";
            this.vChoixTarification.Size = new System.Drawing.Size(748, 38);
            this.vChoixTarification.TabIndex = 4;
            this.vChoixTarification.TabStop = false;
            this.vChoixTarification.Text = "Tarifications";
            this.vChoixTarification.TitreInfo = "Tarifications";
            this.vTooltip1.SetToolTip(this.vChoixTarification, "");
            this.vChoixTarification.UseVisualStyleBackColor = true;
            // 
            // vPanelTarification
            // 
            this.vPanelTarification.Controls.Add(this.vPanelTarif);
            this.vPanelTarification.Controls.Add(this.vPanelCoef);
            this.vPanelTarification.Dock = System.Windows.Forms.DockStyle.Top;
            this.vPanelTarification.Location = new System.Drawing.Point(0, 333);
            this.vPanelTarification.Name = "vPanelTarification";
            this.vPanelTarification.Size = new System.Drawing.Size(748, 30);
            this.vPanelTarification.TabIndex = 5;
            this.vTooltip1.SetToolTip(this.vPanelTarification, "");
            // 
            // vPanelTarif
            // 
            this.vPanelTarif.Controls.Add(this.vLabel4);
            this.vPanelTarif.Controls.Add(this.avTarification);
            this.vPanelTarif.Dock = System.Windows.Forms.DockStyle.Left;
            this.vPanelTarif.Location = new System.Drawing.Point(349, 0);
            this.vPanelTarif.Name = "vPanelTarif";
            this.vPanelTarif.Size = new System.Drawing.Size(363, 30);
            this.vPanelTarif.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vPanelTarif, "");
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.Location = new System.Drawing.Point(4, 3);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(109, 21);
            this.vLabel4.TabIndex = 0;
            this.vLabel4.Text = "Tarification";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vTooltip1.SetToolTip(this.vLabel4, "Coefficient sur prix le prix d'achat par défaut");
            // 
            // avTarification
            // 
            this.avTarification.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.avTarification.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avTarification.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avTarification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avTarification.DropDownWidth = 46;
            this.avTarification.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avTarification.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avTarification.FormattingEnabled = true;
            this.avTarification.Location = new System.Drawing.Point(138, 3);
            this.avTarification.Name = "avTarification";
            this.avTarification.Size = new System.Drawing.Size(211, 21);
            this.avTarification.TabIndex = 1;
            this.vTooltip1.SetToolTip(this.avTarification, "Tarification utiliser pour le prix de cession ou de transfert");
            this.avTarification.UseA = true;
            this.avTarification.SelectedIndexChanged += new System.EventHandler(this.avTarification_SelectedIndexChanged);
            // 
            // vPanelCoef
            // 
            this.vPanelCoef.Controls.Add(this.vAutoCoef);
            this.vPanelCoef.Controls.Add(this.vLabel10);
            this.vPanelCoef.Controls.Add(this.vCal);
            this.vPanelCoef.Controls.Add(this.vCoefPa);
            this.vPanelCoef.Dock = System.Windows.Forms.DockStyle.Left;
            this.vPanelCoef.Location = new System.Drawing.Point(0, 0);
            this.vPanelCoef.Name = "vPanelCoef";
            this.vPanelCoef.Size = new System.Drawing.Size(349, 30);
            this.vPanelCoef.TabIndex = 0;
            this.vTooltip1.SetToolTip(this.vPanelCoef, "");
            // 
            // vAutoCoef
            // 
            this.vAutoCoef.AutoSize = true;
            this.vAutoCoef.ImageFromIconPack = null;
            this.vAutoCoef.Location = new System.Drawing.Point(138, 6);
            this.vAutoCoef.Name = "vAutoCoef";
            this.vAutoCoef.Size = new System.Drawing.Size(15, 14);
            this.vAutoCoef.TabIndex = 3;
            this.vTooltip1.SetToolTip(this.vAutoCoef, "Cocher cette case pour utiliser les coefficients par défaut");
            this.vAutoCoef.UseVisualStyleBackColor = false;
            this.vAutoCoef.CheckedChanged += new System.EventHandler(this.vAutoCoef_CheckedChanged);
            // 
            // browseMagasin
            // 
            this.browseMagasin.ActiveLecture = false;
            this.browseMagasin.BackColor_ligne1 = System.Drawing.Color.FromArgb(220, 232, 255);
            this.browseMagasin.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.browseMagasin.BClone = null;
            this.browseMagasin.BCreer = null;
            this.browseMagasin.BModifier = null;
            this.browseMagasin.BSelect = null;
            this.browseMagasin.BSupprimer = null;
            this.browseMagasin.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.browseMagasin.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.browseMagasin.ColorGrille = System.Drawing.Color.LightGray;
            this.browseMagasin.ColorPreSelectFond = System.Drawing.Color.FromArgb(224, 238, 249);
            this.browseMagasin.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.browseMagasin.ColorSelectFond = System.Drawing.Color.FromArgb(160, 208, 246);
            this.browseMagasin.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.browseMagasin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browseMagasin.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.browseMagasin.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.browseMagasin.Location = new System.Drawing.Point(0, 401);
            this.browseMagasin.Metro = false;
            this.browseMagasin.Name = "browseMagasin";
            this.browseMagasin.SaisieBox = true;
            this.browseMagasin.SelectNiveauTree = 0;
            this.browseMagasin.Size = new System.Drawing.Size(748, 231);
            this.browseMagasin.TabIndex = 7;
            this.browseMagasin.TailleHeader = 20;
            this.browseMagasin.Tailleligne = 18;
            this.browseMagasin.TailleSupHeader = 20;
            this.browseMagasin.Text = "browseMagasin";
            this.vTooltip1.SetToolTip(this.browseMagasin, "");
            this.browseMagasin.TreeColumn = null;
            this.browseMagasin.TypeFormSaisie = "";
            // 
            // BEnteteMVT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browseMagasin);
            this.Controls.Add(this.vChoixMagasin);
            this.Controls.Add(this.vPanelTarification);
            this.Controls.Add(this.vChoixTarification);
            this.Controls.Add(this.vPanelMagasinetclient);
            this.Controls.Add(this.vChoixBoutonMagasinetclient);
            this.Controls.Add(this.vPanel2);
            this.Controls.Add(this.vChoixEntete);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "BEnteteMVT";
            this.Size = new System.Drawing.Size(748, 632);
            this.vTooltip1.SetToolTip(this, "");
            this.vPanelMagasinetclient.ResumeLayout(false);
            this.vPanel2.ResumeLayout(false);
            this.vPanel2.PerformLayout();
            this.vPanelTarification.ResumeLayout(false);
            this.vPanelTarif.ResumeLayout(false);
            this.vPanelCoef.ResumeLayout(false);
            this.vPanelCoef.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
