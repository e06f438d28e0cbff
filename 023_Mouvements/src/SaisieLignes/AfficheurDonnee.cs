/*
 * Shows read-only quantity and price figures in a user control: stock, total and customer-order
 * quantities, weighted and purchase prices, old selling price, totals, and a second-currency
 * column. Callers push values through write-only setters, and each setter formats its value
 * straight into one label. Only the three quantities are kept in fields, because SystemeMetrique,
 * Taille and TailleConvert change how they are shown, and each of those setters redraws all three.
 * Money text uses the symbol set by the last SetMonnaie call, so that call has to come before the
 * money setters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;

using Parametre;

using Listes;

using RepCommon;

using norteRo.Metier.BaseSetup;
using AvTextBox;

namespace Mouvements.SaisieLignes
{
    /// <summary>
    /// Affichage de donnée tarif valeurs etc...
    /// </summary>
    internal class AfficheurDonnee : VUserControl
    {
        /// <summary>
        /// PRU HT
        /// </summary>
        private decimal _PaHCTotal = 0; //Total
        private decimal _PvTotal = 0; //Total sur la monnaie principale
        private decimal _PaTotalSd = 0; //Total sur la seconde monnaie

        /// <summary>
        /// Backs PaTotal. It is stored only so the getter can return what was last shown.
        /// </summary>
        private decimal _PaTotal = 0;
        //Contolle de conversion monétaire enfin de comatabilisé les bundle
        private AvRControlQte _AvRControlQte = new AvRControlQte();
        /// <summary>
        /// Converter used only by OldPv. The SystemeMetrique and TailleConvert setters keep its
        /// Taille in step; the Taille setter does not.
        /// </summary>
        private AvRControlMonetaire _AvRControlMonetairePv = new AvRControlMonetaire();
        /// <summary>
        /// Zero means no customer orders, and the label is then blanked instead of showing 0.
        /// </summary>
        private int _CdeClient;

        /// <summary>
        /// Used by every money label until SetMonnaie replaces it. Labels already written keep the
        /// symbol they were given.
        /// </summary>
        private string _CurrentMonnaie = "€"; //monnaie actuel

        /// <summary>
        /// Raw stock quantity, kept so the label can be redrawn after a unit change.
        /// </summary>
        private int _QteStock;

        /// <summary>
        /// Raw total quantity, kept for the same redraw.
        /// </summary>
        private int _QteTotal;

        private IContainer components;
        private VLabel vLabel1;
        private VLabel vLabelInfTotalPVTTC;
        private VLabel vLabelInfTotalPrixRev;
        private VLabel vLabelInfTotalPATH;
        private VLabel vLabelQteTotale;
        private VLabel vLabelInfAncPV;
        private VLabel vLabelInfPrixRev;
        private VLabel vLabelInfPAPond;
        private VLabel vLabelInfQteStock;
        private VLabel vLabel5;
        private VLabel vLabel4;
        private VLabel vLabel3;
        private VLabel vLabel2;
        private VSeparator vSeparator1;
        private VSeparator vSeparator2;
        private VSeparator vSeparator3;
        private VLabel vLabel6;
        private VLabel vLabel7;
        private VLabel vLabelPA;
        private VLabel vLabel9;
        private VLabel vLabelTPA;
        private VLabel vLabelTPCF;
        private VLabel vLabel12;
        private VLabel vLabelTPV;
        private VLabel vLabel14;
        private VLabel vLabel15;
        private VLabel vLabel16;
        private VSeparator vSeparator4;
        private VLabel vLabel17;
        private VLabel vLabel18;

        /// <summary>
        /// The quantity converter holds the value; the selling-price converter only receives copies
        /// from the setter.
        /// </summary>
        public SystemeMetrique SystemeMetrique
        {
            get
            {
                return _AvRControlQte.SystemeMetrique;
            }
            set
            {
                _AvRControlQte.SystemeMetrique = value;
                _AvRControlMonetairePv.SystemeMetrique = value;
                // The selling-price converter follows the same metric system, and its size is
                // the BasePv value times the current TailleConvert, as in the TailleConvert setter.
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(value, TailleConvert) * TailleConvert;
                // GetQte depends on the metric system, so the three stored quantities are
                // formatted again here.
                vLabel12.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteTotal));
                vLabel6.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteStock));
                vLabel18.Text = _CdeClient == 0 ? "" : ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_CdeClient));
            }
        }

        /// <summary>
        /// Changes only the quantity converter and then redraws the quantities. The price labels
        /// are not refreshed.
        /// </summary>
        public int Taille
        {
            get
            {
                return _AvRControlQte.Taille;
            }
            set
            {
                _AvRControlQte.Taille = value;
                vLabel12.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteTotal));
                vLabel6.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteStock));
                vLabel18.Text = _CdeClient == 0 ? "" : ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_CdeClient));
            }
        }

        public int TailleConvert
        {
            get
            {
                return _AvRControlQte.TailleConvert;
            }
            set
            {
                _AvRControlQte.TailleConvert = value;
                _AvRControlMonetairePv.TailleConvert = value;
                // Same sizing rule as in the SystemeMetrique setter, using the new value. For
                // example, if BasePv gives b for a TailleConvert of 12, Taille becomes 12 × b.
                _AvRControlMonetairePv.Taille = (ConvertionMetrique.BasePv(SystemeMetrique,value)) * value;
                vLabel12.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteTotal));
                vLabel6.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteStock));
                vLabel18.Text = _CdeClient == 0 ? "" : ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_CdeClient));
            }
        }

        /// <summary>
        /// Définit la monnaie actuel
        /// </summary>
        /// <param name="Monnaie"></param>
        internal void SetMonnaie(MetierMonnaiesParites Monnaie)
        {
            // Trim removes padding so the single space added by _ReturnMonetaire is the only gap
            // before the symbol.
            _CurrentMonnaie = Monnaie.GetPariteSymbole().Trim();
        }

        [Browsable(false)]
        public int CdeClient
        {
            set
            {
                _CdeClient = value;
                // The setter has no getter, and a zero count clears the label.
                vLabel18.Text = _CdeClient == 0 ? "" : ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_CdeClient));
            }
        }
        
        public AfficheurDonnee()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the raw quantity plus its display text. That text comes from AfficheQte applied
        /// to the inverse-converted quantity at the current Taille. The pair is the argument array
        /// given to PSaisieMetrique.
        /// </summary>
        public object[] GetQte(decimal Qte)
        {
            return new object[] { Qte, ConvertionMetrique.AfficheQte(SystemeMetrique, _AvRControlQte.GetConvertionInverce(Qte), _AvRControlQte.Taille) };
        }

        /// <summary>
        /// Qte en stock
        /// </summary>
        [Browsable(false)]
        public int QteStock
        {
            set
            {
                _QteStock = value;
                // The value is stored first so that a later unit change redraws the same number.
                vLabel6.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(_QteStock));
            }
        }

        /// <summary>
        /// Qte totale
        /// </summary>
        [Browsable(false)]
        public int QteTotal
        {
            set
            {
                _QteTotal = value;
                // Formats value, which here equals the _QteTotal just stored.
                vLabel12.Text = ProcedureFormatage.PSaisieMetrique(CurrentUser.Params, null, GetQte(value));
            }
        }
        /// <summary>
        /// PAMP
        /// </summary>
        [Browsable(false)]
        public decimal Pamp
        {
            set
            {
                // Goes through the quantity converter before display. The value is not stored, so
                // a later unit change leaves this label as it was.
                vLabel7.Text = _ReturnMonetaire(_AvRControlQte.GetConvertion(value));
            }
        }

        /// <summary>
        /// PAMP Total
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal PaHCTotal
        {
            get
            {
                return _PaHCTotal;
            }
            set
            {
                _PaHCTotal = value;
                // The total is shown exactly as given, with no unit conversion, unlike Pamp and
                // Pr.
                vLabelTPCF.Text = _ReturnMonetaire(value);
            }
        }

        /// <summary>
        /// Prix d'achat
        /// </summary>
        [Browsable(false)]
        public decimal Pr
        {
            set
            {
                // Converted the same way as Pamp and likewise not stored.
                vLabelPA.Text = _ReturnMonetaire(_AvRControlQte.GetConvertion(value));
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal PaTotal
        {
            get
            {
                return _PaTotal;
            }
            set
            {
                _PaTotal = value;
                vLabelTPA.Text = _ReturnMonetaire(value);
            }
        }

        [Browsable(false)]
        public decimal OldPv
        {
            set
            {
                // Uses the selling-price converter, whose Taille follows BasePv × TailleConvert.
                vLabel9.Text = _ReturnMonetaire(_AvRControlMonetairePv.GetConvertion(value));
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal PvTotal
        {
            get
            {
                return _PvTotal;
            }
            set
            {
                _PvTotal = value;
                // Displayed as given, with no conversion.
                vLabelTPV.Text = _ReturnMonetaire(value);
            }
        }

        /// <summary>
        /// Premier prix d'achat seconde monnaie
        /// </summary>
        public decimal PrePaSd
        {
            set
            {
                // Written to the second-currency column, which FalseSD can hide.
                vLabel14.Text = _ReturnMonetaire(value);
            }
        }

        /// <summary>
        /// PAMP seconde monnaie
        /// </summary>
        [Browsable(false)]
        public decimal PampSd
        {
            set
            {
                vLabel15.Text = _ReturnMonetaire(value);
            }
        }
        /// <summary>
        /// PAMP Total Seconde monnaie
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal PaTotalSd
        {
            get
            {
                return _PaTotalSd;
            }
            set
            {
                _PaTotalSd=value;
                vLabel16.Text = _ReturnMonetaire(value);
            }
        }


        /// <summary>
        /// Cache ou non affichage de la deuxième monnaie
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FalseSD
        {
            set
            {
                // True shows and false hides the second-currency values, their captions, heading
                // and underline. The hidden labels keep their text, and vSeparator1 stays visible.
                vLabel14.Visible = value;
                vLabel15.Visible = value;
                vLabel16.Visible = value;

                vLabel2.Visible = value;
                vLabel3.Visible = value;
                vLabel4.Visible = value;
                vLabel5.Visible = value;

                vSeparator2.Visible = value;
            }
        }

        private string _ReturnMonetaire(decimal d)
        {
            // Decimal Math.Round uses banker's rounding by default, so at 2 decimals 2.345 becomes
            // 2.34. It never adds trailing zeros: 12.5 with TailleDecimal 2 and "€" gives "12.5
            // €". The number is written with the current culture.
            return Math.Round(d, CurrentUser.Params.LocalComportement.TailleDecimal) + " " + _CurrentMonnaie;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The labels belong to Controls and are released by base.Dispose.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the main-currency block on the left (x &lt; 417) and the second-currency block
        /// to the right of vSeparator1. Every value label starts as "0" until its setter runs, and
        /// the customer-order value is shown in red.
        /// </summary>
        private void InitializeComponent()
        {
            this.vLabel1 = new VegaControl.VLabel();
            this.vLabelInfTotalPVTTC = new VegaControl.VLabel();
            this.vLabelInfTotalPrixRev = new VegaControl.VLabel();
            this.vLabelInfTotalPATH = new VegaControl.VLabel();
            this.vLabelQteTotale = new VegaControl.VLabel();
            this.vLabelInfAncPV = new VegaControl.VLabel();
            this.vLabelInfPrixRev = new VegaControl.VLabel();
            this.vLabelInfPAPond = new VegaControl.VLabel();
            this.vLabelInfQteStock = new VegaControl.VLabel();
            this.vLabel5 = new VegaControl.VLabel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vSeparator3 = new VegaControl.VSeparator();
            this.vLabel6 = new VegaControl.VLabel();
            this.vLabel7 = new VegaControl.VLabel();
            this.vLabelPA = new VegaControl.VLabel();
            this.vLabel9 = new VegaControl.VLabel();
            this.vLabelTPA = new VegaControl.VLabel();
            this.vLabelTPCF = new VegaControl.VLabel();
            this.vLabel12 = new VegaControl.VLabel();
            this.vLabelTPV = new VegaControl.VLabel();
            this.vLabel14 = new VegaControl.VLabel();
            this.vLabel15 = new VegaControl.VLabel();
            this.vLabel16 = new VegaControl.VLabel();
            this.vSeparator4 = new VegaControl.VSeparator();
            this.vLabel17 = new VegaControl.VLabel();
            this.vLabel18 = new VegaControl.VLabel();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.AutoSize = true;
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point(3, 10);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(251, 13);
            this.vLabel1.TabIndex = 36;
            this.vLabel1.Text = "Prix dans la monnaie principale du magasin";
            // 
            // vLabelInfTotalPVTTC
            // 
            this.vLabelInfTotalPVTTC.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfTotalPVTTC.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfTotalPVTTC.Location = new System.Drawing.Point(228, 120);
            this.vLabelInfTotalPVTTC.Name = "vLabelInfTotalPVTTC";
            this.vLabelInfTotalPVTTC.Size = new System.Drawing.Size(127, 13);
            this.vLabelInfTotalPVTTC.TabIndex = 39;
            this.vLabelInfTotalPVTTC.Text = "Total P.V en boutique     ";
            // 
            // vLabelInfTotalPrixRev
            // 
            this.vLabelInfTotalPrixRev.AutoSize = true;
            this.vLabelInfTotalPrixRev.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfTotalPrixRev.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfTotalPrixRev.Location = new System.Drawing.Point(228, 93);
            this.vLabelInfTotalPrixRev.Name = "vLabelInfTotalPrixRev";
            this.vLabelInfTotalPrixRev.Size = new System.Drawing.Size(75, 13);
            this.vLabelInfTotalPrixRev.TabIndex = 38;
            this.vLabelInfTotalPrixRev.Text = "Total P.A.H.T.";
            // 
            // vLabelInfTotalPATH
            // 
            this.vLabelInfTotalPATH.AutoSize = true;
            this.vLabelInfTotalPATH.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfTotalPATH.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfTotalPATH.Location = new System.Drawing.Point(228, 66);
            this.vLabelInfTotalPATH.Name = "vLabelInfTotalPATH";
            this.vLabelInfTotalPATH.Size = new System.Drawing.Size(84, 13);
            this.vLabelInfTotalPATH.TabIndex = 37;
            this.vLabelInfTotalPATH.Text = "Total P.C.F.H.T.";
            // 
            // vLabelQteTotale
            // 
            this.vLabelQteTotale.AutoSize = true;
            this.vLabelQteTotale.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelQteTotale.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelQteTotale.Location = new System.Drawing.Point(228, 39);
            this.vLabelQteTotale.Name = "vLabelQteTotale";
            this.vLabelQteTotale.Size = new System.Drawing.Size(76, 13);
            this.vLabelQteTotale.TabIndex = 35;
            this.vLabelQteTotale.Text = "Quantité totale";
            // 
            // vLabelInfAncPV
            // 
            this.vLabelInfAncPV.AutoSize = true;
            this.vLabelInfAncPV.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfAncPV.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfAncPV.Location = new System.Drawing.Point(3, 120);
            this.vLabelInfAncPV.Name = "vLabelInfAncPV";
            this.vLabelInfAncPV.Size = new System.Drawing.Size(104, 13);
            this.vLabelInfAncPV.TabIndex = 34;
            this.vLabelInfAncPV.Text = "Ancien prix de vente";
            // 
            // vLabelInfPrixRev
            // 
            this.vLabelInfPrixRev.AutoSize = true;
            this.vLabelInfPrixRev.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfPrixRev.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfPrixRev.Location = new System.Drawing.Point(3, 93);
            this.vLabelInfPrixRev.Name = "vLabelInfPrixRev";
            this.vLabelInfPrixRev.Size = new System.Drawing.Size(62, 13);
            this.vLabelInfPrixRev.TabIndex = 33;
            this.vLabelInfPrixRev.Text = "Prix d'achat";
            // 
            // vLabelInfPAPond
            // 
            this.vLabelInfPAPond.AutoSize = true;
            this.vLabelInfPAPond.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfPAPond.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfPAPond.Location = new System.Drawing.Point(3, 66);
            this.vLabelInfPAPond.Name = "vLabelInfPAPond";
            this.vLabelInfPAPond.Size = new System.Drawing.Size(104, 13);
            this.vLabelInfPAPond.TabIndex = 32;
            this.vLabelInfPAPond.Text = "Prix d'achat pondéré";
            // 
            // vLabelInfQteStock
            // 
            this.vLabelInfQteStock.AutoSize = true;
            this.vLabelInfQteStock.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelInfQteStock.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelInfQteStock.Location = new System.Drawing.Point(3, 39);
            this.vLabelInfQteStock.Name = "vLabelInfQteStock";
            this.vLabelInfQteStock.Size = new System.Drawing.Size(91, 13);
            this.vLabelInfQteStock.TabIndex = 31;
            this.vLabelInfQteStock.Text = "Quantité en stock";
            // 
            // vLabel5
            // 
            this.vLabel5.AutoSize = true;
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(433, 93);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(88, 13);
            this.vLabel5.TabIndex = 45;
            this.vLabel5.Text = "Total prix d'achat";
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(433, 66);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(104, 13);
            this.vLabel4.TabIndex = 44;
            this.vLabel4.Text = "Prix d'achat pondéré";
            // 
            // vLabel3
            // 
            this.vLabel3.AutoSize = true;
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(433, 39);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(99, 13);
            this.vLabel3.TabIndex = 41;
            this.vLabel3.Text = "Premier prix d'achat";
            // 
            // vLabel2
            // 
            this.vLabel2.AutoSize = true;
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(433, 10);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(234, 13);
            this.vLabel2.TabIndex = 40;
            this.vLabel2.Text = "Prix dans la seconde monnaie de saisie ";
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.InverseColor = true;
            this.vSeparator1.Location = new System.Drawing.Point(417, 3);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(10, 158);
            this.vSeparator1.TabIndex = 23;
            this.vSeparator1.TabStop = false;
            this.vSeparator1.VerticalSeparator = true;
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.InverseColor = true;
            this.vSeparator2.Location = new System.Drawing.Point(436, 26);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(270, 10);
            this.vSeparator2.TabIndex = 47;
            this.vSeparator2.TabStop = false;
            // 
            // vSeparator3
            // 
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.InverseColor = true;
            this.vSeparator3.Location = new System.Drawing.Point(6, 26);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new System.Drawing.Size(408, 10);
            this.vSeparator3.TabIndex = 48;
            this.vSeparator3.TabStop = false;
            // 
            // vLabel6
            // 
            this.vLabel6.AutoEllipsis = true;
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(125, 39);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(87, 13);
            this.vLabel6.TabIndex = 49;
            this.vLabel6.Text = "0";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabel7
            // 
            this.vLabel7.AutoEllipsis = true;
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel7.Location = new System.Drawing.Point(122, 66);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(90, 13);
            this.vLabel7.TabIndex = 50;
            this.vLabel7.Text = "0";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabelPA
            // 
            this.vLabelPA.AutoEllipsis = true;
            this.vLabelPA.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelPA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelPA.Location = new System.Drawing.Point(122, 93);
            this.vLabelPA.Name = "vLabelPA";
            this.vLabelPA.Size = new System.Drawing.Size(90, 13);
            this.vLabelPA.TabIndex = 51;
            this.vLabelPA.Text = "0";
            this.vLabelPA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabel9
            // 
            this.vLabel9.AutoEllipsis = true;
            this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel9.Location = new System.Drawing.Point(147, 120);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(65, 13);
            this.vLabel9.TabIndex = 52;
            this.vLabel9.Text = "0";
            this.vLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabelTPA
            // 
            this.vLabelTPA.AutoEllipsis = true;
            this.vLabelTPA.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelTPA.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTPA.Location = new System.Drawing.Point(338, 93);
            this.vLabelTPA.Name = "vLabelTPA";
            this.vLabelTPA.Size = new System.Drawing.Size(73, 13);
            this.vLabelTPA.TabIndex = 53;
            this.vLabelTPA.Text = "0";
            this.vLabelTPA.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabelTPCF
            // 
            this.vLabelTPCF.AutoEllipsis = true;
            this.vLabelTPCF.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTPCF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelTPCF.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTPCF.Location = new System.Drawing.Point(338, 66);
            this.vLabelTPCF.Name = "vLabelTPCF";
            this.vLabelTPCF.Size = new System.Drawing.Size(73, 13);
            this.vLabelTPCF.TabIndex = 54;
            this.vLabelTPCF.Text = "0";
            this.vLabelTPCF.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabel12
            // 
            this.vLabel12.AutoEllipsis = true;
            this.vLabel12.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel12.Location = new System.Drawing.Point(338, 39);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new System.Drawing.Size(73, 13);
            this.vLabel12.TabIndex = 55;
            this.vLabel12.Text = "0";
            this.vLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabelTPV
            // 
            this.vLabelTPV.AutoEllipsis = true;
            this.vLabelTPV.BackColor = System.Drawing.SystemColors.Control;
            this.vLabelTPV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabelTPV.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabelTPV.Location = new System.Drawing.Point(353, 120);
            this.vLabelTPV.Name = "vLabelTPV";
            this.vLabelTPV.Size = new System.Drawing.Size(58, 13);
            this.vLabelTPV.TabIndex = 56;
            this.vLabelTPV.Text = "0";
            this.vLabelTPV.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabel14
            // 
            this.vLabel14.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel14.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel14.Location = new System.Drawing.Point(552, 39);
            this.vLabel14.Name = "vLabel14";
            this.vLabel14.Size = new System.Drawing.Size(73, 13);
            this.vLabel14.TabIndex = 57;
            this.vLabel14.Text = "0";
            this.vLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabel15
            // 
            this.vLabel15.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel15.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel15.Location = new System.Drawing.Point(552, 66);
            this.vLabel15.Name = "vLabel15";
            this.vLabel15.Size = new System.Drawing.Size(73, 13);
            this.vLabel15.TabIndex = 58;
            this.vLabel15.Text = "0";
            this.vLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLabel16
            // 
            this.vLabel16.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel16.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel16.Location = new System.Drawing.Point(552, 93);
            this.vLabel16.Name = "vLabel16";
            this.vLabel16.Size = new System.Drawing.Size(73, 13);
            this.vLabel16.TabIndex = 59;
            this.vLabel16.Text = "0";
            this.vLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vSeparator4
            // 
            this.vSeparator4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.vSeparator4.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator4.InverseColor = true;
            this.vSeparator4.Location = new System.Drawing.Point(218, 36);
            this.vSeparator4.Name = "vSeparator4";
            this.vSeparator4.Size = new System.Drawing.Size(10, 125);
            this.vSeparator4.TabIndex = 60;
            this.vSeparator4.TabStop = false;
            this.vSeparator4.VerticalSeparator = true;
            // 
            // vLabel17
            // 
            this.vLabel17.AutoSize = true;
            this.vLabel17.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel17.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel17.Location = new System.Drawing.Point(3, 143);
            this.vLabel17.Name = "vLabel17";
            this.vLabel17.Size = new System.Drawing.Size(98, 13);
            this.vLabel17.TabIndex = 61;
            this.vLabel17.Text = "Commandes clients";
            // 
            // vLabel18
            // 
            this.vLabel18.AutoEllipsis = true;
            this.vLabel18.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel18.ColorFix = true;
            this.vLabel18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vLabel18.ForeColor = System.Drawing.Color.Red;
            this.vLabel18.Location = new System.Drawing.Point(122, 143);
            this.vLabel18.Name = "vLabel18";
            this.vLabel18.Size = new System.Drawing.Size(90, 13);
            this.vLabel18.TabIndex = 62;
            this.vLabel18.Text = "0";
            this.vLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // AfficheurDonnee
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.vLabel18);
            this.Controls.Add(this.vLabel17);
            this.Controls.Add(this.vSeparator4);
            this.Controls.Add(this.vLabel16);
            this.Controls.Add(this.vLabel15);
            this.Controls.Add(this.vLabel14);
            this.Controls.Add(this.vLabelTPV);
            this.Controls.Add(this.vLabel12);
            this.Controls.Add(this.vLabelTPCF);
            this.Controls.Add(this.vLabelTPA);
            this.Controls.Add(this.vLabel9);
            this.Controls.Add(this.vLabelPA);
            this.Controls.Add(this.vLabel7);
            this.Controls.Add(this.vLabel6);
            this.Controls.Add(this.vSeparator3);
            this.Controls.Add(this.vSeparator2);
            this.Controls.Add(this.vLabel1);
            this.Controls.Add(this.vLabelInfTotalPVTTC);
            this.Controls.Add(this.vLabelInfTotalPrixRev);
            this.Controls.Add(this.vLabelInfTotalPATH);
            this.Controls.Add(this.vLabelQteTotale);
            this.Controls.Add(this.vLabelInfAncPV);
            this.Controls.Add(this.vLabelInfPrixRev);
            this.Controls.Add(this.vLabelInfPAPond);
            this.Controls.Add(this.vLabelInfQteStock);
            this.Controls.Add(this.vLabel5);
            this.Controls.Add(this.vLabel4);
            this.Controls.Add(this.vLabel3);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vSeparator1);
            this.MinimumSize = new System.Drawing.Size(647, 139);
            this.Name = "AfficheurDonnee";
            this.Size = new System.Drawing.Size(708, 164);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
