/*
 * Shows and edits, per store, criteria level and size, the purchase and sale prices and
 * multipliers of MvtPrixTra objects in a list control. AppelLigneParLigne copies each object into
 * its row's cells, with prices stored as {amount, currency symbol} pairs. ValideChampSaisie writes
 * an edited cell back to its object and rebuilds that row. EvColonneEdit decides which cells may
 * be edited: an empty or zero value usually may, while a filled one depends on IsPa or IsPv.
 * _CalculCouleur shades cells from that decision, and SetColonne picks the visible columns from
 * the movement type.
 */
using System;
using System.Collections.Generic;
using Listes;
using Browse;
using TemplateObjet.ParamsControl;
using AvTextBox;
using RepCommon;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using static norteRo.Metier.Mouvement.MetierMvt;

namespace Mouvements.SaisieLignes
{
    class BrowsePrixTra : BrowseMem<MvtPrixTra>
    {

        #region Conception
        private IContainer components;
        private BColumnHeader bPrixMag;
        private BColumnHeader bPrixCritere;
        private BColumnHeader bCodeRef;
        private BColumnHeader bPrixTaille;
        private BColumnHeader bPrixPvMagE;
        private BColumnHeader bPrixPaMagR;
        private BColumnHeader bPrixMultNet;
        private BColumnHeader bPrixPVBoutiqueR;
        private BColumnHeader bPrixMultHT;
        private BColumnHeader bPrixPVHT;
        private BStyle bStyle3;
        #endregion

        #region Personal

        /// <summary>
        /// Monetary control for the purchase-side columns (PaMagR, PvMagE); the SystemeMetrique,
        /// Taille and TailleConvert properties below read their values back from it.
        /// </summary>
        AvRControlMonetaire _AvRControlMonetairePa = new AvRControlMonetaire();
        /// <summary>
        /// Monetary control for the sale-side columns (PVBoutiqueR, PVHT); its Taille is not set
        /// from outside but derived from the shared metric system and TailleConvert.
        /// </summary>
        AvRControlMonetaire _AvRControlMonetairePv = new AvRControlMonetaire();

        #region Special et sale

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SystemeMetrique SystemeMetrique
        {
            get
            {
                return _AvRControlMonetairePa.SystemeMetrique;
            }
            // Both controls get the same system, then the sale control's Taille is recomputed as
            // BasePv(system, TailleConvert) * TailleConvert, with TailleConvert read from the
            // purchase control at that moment. Because the TailleConvert setter recomputes it too,
            // the final value is the same whichever of the two is set last.
            set
            {
                _AvRControlMonetairePa.SystemeMetrique = value;
                _AvRControlMonetairePv.SystemeMetrique = value;
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(value, TailleConvert) * TailleConvert;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Taille
        {
            get
            {
                return _AvRControlMonetairePa.Taille;
            }
            // Only the purchase control takes Taille directly; the sale control's Taille comes
            // from the metric system and TailleConvert instead.
            set
            {
                _AvRControlMonetairePa.Taille = value;
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TailleConvert
        {
            get
            {
                return _AvRControlMonetairePa.TailleConvert;
            }
            // Mirrors the SystemeMetrique setter. Example: if BasePv returns 3 for a value of 2,
            // the sale control's Taille becomes 3 * 2 = 6. The assertion is checked only in debug
            // builds and runs after both controls already hold the value.
            set
            {
                _AvRControlMonetairePa.TailleConvert = value;
                _AvRControlMonetairePv.TailleConvert = value;
                System.Diagnostics.Debug.Assert(value != 0);
                _AvRControlMonetairePv.Taille = ConvertionMetrique.BasePv(SystemeMetrique, value) * value;
            }
        }
        /// <summary>
        /// When true, filled sale-side cells (PVBoutiqueR, PVHT and both multipliers) stay
        /// editable; see EvColonneEdit.
        /// </summary>
        bool _IsPv = false;
        internal bool IsPv
        {
            get
            {
                return _IsPv;
            }
            // The flag changes what EvColonneEdit allows, so every row's shading is recomputed and
            // the control repainted.
            set
            {
                _IsPv = value;
                _CalculCouleur(Items);
                Invalidate();
            }
        }
        /// <summary>
        /// When true, a filled PaMagR stays editable, and a filled PvMagE too while the PVHT column
        /// is hidden.
        /// </summary>
        bool _IsPa = false;
        internal bool IsPa
        {
            get
            {
                return _IsPa;
            }
            set
            {
                _IsPa = value;
                _CalculCouleur(Items);
                Invalidate();
            }
        }

        #endregion

        #endregion

        public BrowsePrixTra()
            : base()
        {
            #region Initialisation
            // The columns must exist before they are formatted and wired to their display
            // procedures below.
            InitializeComponent();
            AutoFormat.ForceFormat(bPrixMag, FormatHeaderType.TextLeft, "");
            AutoFormat.ForceFormat(bPrixCritere, FormatHeaderType.TrisAuto1Left, "", "n1", "n2", "n3", "n4", "c"); ;
            AutoFormat.ForceFormat(bPrixTaille, FormatHeaderType.TrisAuto1Center, "");
            AutoFormat.ForceFormat(bPrixPaMagR, FormatHeaderType.n52Number1, "");
            AutoFormat.ForceFormat(bPrixPvMagE, FormatHeaderType.n52Number1, "");
            AutoFormat.ForceFormat(bPrixPVBoutiqueR, FormatHeaderType.n52Number1, "");
            AutoFormat.ForceFormat(bPrixPVHT, FormatHeaderType.n52Number1, "");
            // Purchase-side columns are formatted through the purchase monetary control, sale-side
            // ones through the sale control.
            bPrixPaMagR.procStyle = _AfficherPa;
            bPrixPvMagE.procStyle = _AfficherPa;
            bPrixPVBoutiqueR.procStyle = _AfficherPv;
            bPrixPVHT.procStyle = _AfficherPv;
            // The three controls are added in the same order as the TypeSaisie values 1, 2 and 3
            // given to the multiplier, purchase-side and sale-side columns in InitializeComponent.
            this.ControlSaisies.Add(new AvRControlNumerique(2));
            this.ControlSaisies.Add(_AvRControlMonetairePa);
            this.ControlSaisies.Add(_AvRControlMonetairePv);
            SaisieBox = true;
            HyperSelection = false;
            ActiveSelection = false;

            #region Events
            // Fills one row from its object. Price cells hold object[] {amount, symbol}, while
            // multiplier cells hold a bare value, which is why the handlers below read element 0
            // only for price columns.
            AppelLigneParLigne += delegate(List<MvtPrixTra> Liste, MvtPrixTra DonneeDansListe, BListViewItem Ligne)
            {
                Ligne.data[bPrixMag.Index].donnee = DonneeDansListe.NomMagasin;
                Ligne.data[bPrixCritere.Index].donnee = new object[] {DonneeDansListe.Niveau1, DonneeDansListe.Niveau2 ,DonneeDansListe.Niveau3,
                                                                       DonneeDansListe.Niveau4};
                Ligne.data[bPrixTaille.Index].donnee = new object[] { DonneeDansListe.PosTaille, DonneeDansListe.Taille };
                Ligne.data[bPrixPvMagE.Index].donnee = new object[] { DonneeDansListe.PVMagE, DonneeDansListe.SymboleE };
                Ligne.data[bPrixPaMagR.Index].donnee = new object[] { DonneeDansListe.PAMagR, DonneeDansListe.SymboleR };
                Ligne.data[bPrixMultNet.Index].donnee = DonneeDansListe.CoefMult;
                Ligne.data[bPrixPVBoutiqueR.Index].donnee = new object[] { DonneeDansListe.PvBoutiqueR, DonneeDansListe.SymboleR };
                Ligne.data[bPrixMultHT.Index].donnee = DonneeDansListe.CoefMultHT;
                Ligne.data[bPrixPVHT.Index].donnee = new object[] { DonneeDansListe.PvBoutiqueHT, DonneeDansListe.SymboleR };
                Liste.IndexOf(DonneeDansListe);
            };
            // Writes the edited value back to the MvtPrixTra behind the row: price controls return
            // an object[] whose element 0 is the amount, and multiplier controls return a single
            // value. Any other column changes nothing in the object.
            ValideChampSaisie += delegate(object sender, EventArgsEdit e)
            {
                MvtPrixTra pTra = (MvtPrixTra)GetChampDeReference(e.Ligne);
                if (e.Column.Index == bPrixPvMagE.Index)
                    pTra.PVMagE = Convert.ToDecimal(((object[])e.ControlSaisie.Donnee)[0]);
                else if (e.Column.Index == bPrixPaMagR.Index)
                    pTra.PAMagR = Convert.ToDecimal(((object[])e.ControlSaisie.Donnee)[0]);
                else if (e.Column.Index == bPrixMultNet.Index)
                    pTra.CoefMult = Convert.ToDecimal(e.ControlSaisie.Donnee);
                else if (e.Column.Index == bPrixPVBoutiqueR.Index)
                    pTra.PvBoutiqueR = Convert.ToDecimal(((object[])e.ControlSaisie.Donnee)[0]);
                else if (e.Column.Index == bPrixMultHT.Index)
                    pTra.CoefMultHT = Convert.ToDecimal(e.ControlSaisie.Donnee);
                else if (e.Column.Index == bPrixPVHT.Index)
                    pTra.PvBoutiqueHT = Convert.ToDecimal(((object[])e.ControlSaisie.Donnee)[0]);

                // Rebuilds the row's cells from the updated object, so the display shows what the
                // object now holds.
                OnAppelLigneParLigne(Liste, pTra, Items[e.Ligne]);
                Invalidate();
            };
            // A whole row is editable only when its object has IsSaisieQte set.
            CanEditLine += delegate(object sender, EventArgsEdit e)
            {
                MvtPrixTra pTra = (MvtPrixTra)GetChampDeReference(e.Ligne);
                e.Valide = pTra.IsSaisieQte;
            };
            // Per-cell edit rule. A null or zero price or multiplier stays editable so a missing
            // value can be entered, while a filled one depends on the flags. Example: PVBoutiqueR
            // holding {12.50, symbol} is editable only if IsPv is true, whereas {0, symbol} is
            // editable either way. Columns not tested here leave e.Valide as it came.
            EvColonneEdit += delegate(object sender, EventArgsEdit e)
            {
                object donnee = Items[e.Ligne].data[e.Colonne].donnee;
                if (e.Colonne == bPrixPaMagR.Index)
                {
                    // A hidden purchase column is never editable, even when empty.
                    if (bPrixPaMagR.NonVisible)
                        e.Valide = false;
                    else if (donnee == null || Convert.ToDecimal(((object[])donnee)[0]) == 0)
                        e.Valide = true;
                    else
                        e.Valide = _IsPa;
                }
                else if (e.Colonne == bPrixPvMagE.Index)
                {
                    // A filled PvMagE also needs the PVHT column hidden, which SetColonne arranges
                    // for ordinary entries and transfers.
                    if (donnee == null || Convert.ToDecimal(((object[])donnee)[0]) == 0)
                        e.Valide = true;
                    else
                        e.Valide = _IsPa && bPrixPVHT.NonVisible;
                }
                else if (e.Colonne == bPrixPVBoutiqueR.Index)
                {
                    if (donnee == null || Convert.ToDecimal(((object[])donnee)[0]) == 0)
                        e.Valide = true;
                    else
                        e.Valide = _IsPv;
                }
                else if (e.Colonne == bPrixMultNet.Index)
                {
                    // Multiplier cells hold a bare value, not an object[], so they are converted
                    // directly.
                    if (donnee == null || Convert.ToDecimal(donnee) == 0)
                        e.Valide = true;
                    else
                        e.Valide = _IsPv;
                }
                else if (e.Colonne == bPrixPVHT.Index)
                {
                    if (donnee == null || Convert.ToDecimal(((object[])donnee)[0]) == 0)
                        e.Valide = true;
                    else
                        e.Valide = _IsPv;
                }
                else if (e.Colonne == bPrixMultHT.Index)
                {
                    if (donnee == null || Convert.ToDecimal(donnee) == 0)
                        e.Valide = true;
                    else
                        e.Valide = _IsPv;
                }
            };
            // Once the list is built, cells are shaded from the current flags.
            ApresConstructionListe += delegate(object sender, EventBrowseArgs e)
            {
                _CalculCouleur(e.Items);
            };
            #endregion

            bStyle3.BackColor = Color.LightBlue;
            bStyle3.SelectBackColor = Color.LightBlue;
            bStyle3.Bordure = AnchorStyles.None;
            #endregion
            // Replaces the LightBlue selection color set above with the current user's
            // ParamsCouleurLigne1 theme color; the background stays light blue.
            bStyle3.SelectBackColor = Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurLigne1;
        }

        /// <summary>
        /// Colonne est grisée ou non !!!
        /// </summary>
        private void _ColonneApp(BColumnHeader Colonne, int ligne, BListViewItem Ligne)
        {
            // Cells of hidden columns are left untouched; visible cells get Apparence 2 when
            // CanIEditLine allows that column and row, and 0 otherwise.
            if (!Colonne.NonVisible)
                if (CanIEditLine(Colonne.Index, ligne))
                    Ligne.data[Colonne.Index].Apparence = 2;
                else
                    Ligne.data[Colonne.Index].Apparence = 0;
        }
        /// <summary>
        /// Applies _ColonneApp to the six price and multiplier columns of every row; the store,
        /// criteria and size columns are never shaded, and an empty collection does nothing.
        /// </summary>
        private void _CalculCouleur(BListViewItemCollection Items)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                _ColonneApp(bPrixPvMagE, i, Items[i]);
                _ColonneApp(bPrixPaMagR, i, Items[i]);
                _ColonneApp(bPrixMultNet, i, Items[i]);
                _ColonneApp(bPrixPVBoutiqueR, i, Items[i]);
                _ColonneApp(bPrixMultHT, i, Items[i]);
                _ColonneApp(bPrixPVHT, i, Items[i]);
            }
        }

        #region Formatage

        #region Prix

        /// <summary>
        /// Reader is the {amount, symbol} pair stored by AppelLigneParLigne; the amount is
        /// converted through the purchase control, then PPrix formats it with the symbol.
        /// </summary>
        private string _AfficherPa(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, _AvRControlMonetairePa.GetConvertion((decimal)Reader[0]), Reader[1]);
        }
        /// <summary>
        /// Same as _AfficherPa, but converts through the sale control, whose Taille is derived from
        /// the metric settings.
        /// </summary>
        private string _AfficherPv(TemplateObjet.ParamsControl.IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return ProcedureFormatage.PPrix(UserParams, IDonneeTransform, _AvRControlMonetairePv.GetConvertion((decimal)Reader[0]), Reader[1]);
        }

        #endregion

        #endregion

        #region Publics

        /// <summary>
        /// Returns true as soon as one object in Liste allows quantity entry, and false for an
        /// empty list.
        /// </summary>
        public bool IsSaisieQte()
        {
            foreach (MvtPrixTra monTra in Liste)
                if (monTra.IsSaisieQte)
                    return true;
            return false;
        }
        /// <summary>
        /// Shows or hides columns for the current movement. It does not recompute cell shading,
        /// which follows the next IsPa or IsPv assignment or the next list rebuild.
        /// </summary>
        public void SetColonne(bool bPrixUniqueParTaille, bool bCritere, bool DiffereMonnaies, TypeRealMvt TypeRealMvt, TypeUniversalMvt TypeUniversalMvt)
        {
            if (!bPrixUniqueParTaille)
            {
                bPrixTaille.NonVisible = true;
            }
            else
            {
                bPrixTaille.NonVisible = false;
                bPrixTaille.Montrer();
            }
            if (!bCritere)
            {
                bPrixCritere.NonVisible = true;
            }
            else
            {
                bPrixCritere.NonVisible = false;
                bPrixCritere.Montrer();
            }

            // A movement type not listed leaves the price columns as they were.
            switch (TypeRealMvt)
            {
                case TypeRealMvt.Entree:
                case TypeRealMvt.Transfert:
                    {

                        bPrixPvMagE.NonVisible = false;
                        // Fast transfer entries show PVHT and the HT multiplier and hide PvMagE,
                        // the net multiplier and the boutique sale price.
                        if (TypeUniversalMvt == TypeUniversalMvt.EntreeTransfertRapide || TypeUniversalMvt == TypeUniversalMvt.EntreeTransfertRapideOccas)
                        {
                            bPrixPvMagE.NonVisible = true;
                            bPrixPvMagE.Montrer();
                            bPrixPVHT.NonVisible = false;
                            bPrixPVHT.Montrer();
                            bPrixMultHT.NonVisible = false;
                            bPrixMultHT.Montrer();
                            bPrixMultNet.NonVisible = true;
                            bPrixPVBoutiqueR.NonVisible = true;
                        }
                        else
                        {
                            // This branch does not touch MultNet or PVBoutiqueR, so their
                            // visibility comes from earlier calls or from the designer defaults.
                            bPrixPvMagE.NonVisible = false;
                            bPrixPVHT.NonVisible = true;
                            bPrixMultHT.NonVisible = true;
                        }

                        // Without differing currencies the receiving purchase price is hidden and
                        // marked not editable; with them it is shown and editable.
                        if (!DiffereMonnaies)
                        {
                            bPrixPaMagR.NonVisible = true;
                            bPrixPaMagR.ColonneEdit = false;
                        }
                        else
                        {
                            bPrixPaMagR.ColonneEdit = true;
                            bPrixPaMagR.NonVisible = false;
                            bPrixPaMagR.Montrer();
                        }
                        break;
                    }
                case TypeRealMvt.Sortie:
                case TypeRealMvt.Retour:
                case TypeRealMvt.Vente:
                case TypeRealMvt.RetourV:
                    {
                        // Outgoing, return and sale movements show the purchase price, PVHT and
                        // the HT multiplier, and hide PvMagE, the net multiplier and the boutique
                        // sale price.
                        bPrixPaMagR.NonVisible = false;
                        bPrixPaMagR.Montrer();
                        bPrixPvMagE.NonVisible = true;

                        bPrixMultHT.NonVisible = false;
                        bPrixMultHT.Montrer();
                        bPrixMultNet.NonVisible = true;
                        bPrixPVBoutiqueR.NonVisible = true;
                        bPrixPVHT.NonVisible = false;
                        bPrixPVHT.Montrer();
                        break;
                    }
            }
        }

        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer components, then lets the base list release its own resources.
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
        /// Designer code that creates the columns and the style, then adds nine columns to Columns
        /// in display order; these are the columns whose Index the handlers compare against.
        /// </summary>
        private void InitializeComponent()
        {
            this.bPrixMag = new Listes.BColumnHeader();
            this.bPrixCritere = new Listes.BColumnHeader();
            this.bCodeRef = new Listes.BColumnHeader();
            this.bPrixTaille = new Listes.BColumnHeader();
            this.bPrixPvMagE = new Listes.BColumnHeader();
            this.bPrixPaMagR = new Listes.BColumnHeader();
            this.bPrixMultNet = new Listes.BColumnHeader();
            this.bPrixPVBoutiqueR = new Listes.BColumnHeader();
            this.bPrixMultHT = new Listes.BColumnHeader();
            this.bPrixPVHT = new Listes.BColumnHeader();
            this.bStyle3 = new Listes.BStyle();
            this.SuspendLayout();
            // 
            // bPrixMag
            // 
            this.bPrixMag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMag.ColForeColor = System.Drawing.Color.Black;
            this.bPrixMag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMag.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixMag.IconPackImg = null;
            this.bPrixMag.ImageIndex = 0;
            this.bPrixMag.ListView = this;
            this.bPrixMag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixMag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMag.Text = "Magasin";
            this.bPrixMag.VideSiDouble = true;
            this.bPrixMag.Width = 75;
            // 
            // bPrixCritere
            // 
            this.bPrixCritere.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixCritere.ColForeColor = System.Drawing.Color.Black;
            this.bPrixCritere.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixCritere.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixCritere.IconPackImg = null;
            this.bPrixCritere.ImageIndex = 0;
            this.bPrixCritere.ListView = this;
            this.bPrixCritere.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixCritere.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixCritere.Text = "Critères";
            this.bPrixCritere.VideSiDouble = true;
            this.bPrixCritere.Width = 70;
            // 
            // bPrixTaille
            // 
            this.bPrixTaille.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixTaille.ColForeColor = System.Drawing.Color.Black;
            this.bPrixTaille.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixTaille.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixTaille.IconPackImg = null;
            this.bPrixTaille.ImageIndex = 0;
            this.bPrixTaille.ListView = this;
            this.bPrixTaille.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixTaille.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixTaille.Text = "Taille";
            this.bPrixTaille.Width = 55;
            // 
            // bPrixPvMagE
            // 
            this.bPrixPvMagE.AutoTrie = false;
            this.bPrixPvMagE.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPrixPvMagE.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPvMagE.ColForeColor = System.Drawing.Color.Black;
            this.bPrixPvMagE.ColonneEdit = true;
            this.bPrixPvMagE.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPvMagE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixPvMagE.IconPackImg = null;
            this.bPrixPvMagE.InfoToolTip = "Prix de cession hors taxes ou prix de transfert hors taxes";
            this.bPrixPvMagE.ListView = this;
            this.bPrixPvMagE.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixPvMagE.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPvMagE.Text = "P.C.H.T ";
            this.bPrixPvMagE.TypeSaisie = 2;
            this.bPrixPvMagE.Width = 70;
            // 
            // bPrixPaMagR
            // 
            this.bPrixPaMagR.AutoTrie = false;
            this.bPrixPaMagR.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPrixPaMagR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPaMagR.ColForeColor = System.Drawing.Color.Black;
            this.bPrixPaMagR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPaMagR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixPaMagR.IconPackImg = null;
            this.bPrixPaMagR.InfoToolTip = "Prix d\'achat hors taxes de la boutique réceptrice";
            this.bPrixPaMagR.ListView = this;
            this.bPrixPaMagR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixPaMagR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPaMagR.Text = "P.A.H.T.";
            this.bPrixPaMagR.TypeSaisie = 2;
            this.bPrixPaMagR.Width = 70;
            this.bPrixPaMagR.ColonneEdit = true;
            // 
            // bPrixMultNet
            // 
            this.bPrixMultNet.AutoTrie = false;
            this.bPrixMultNet.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPrixMultNet.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMultNet.ColForeColor = System.Drawing.Color.Black;
            this.bPrixMultNet.ColonneEdit = true;
            this.bPrixMultNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMultNet.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixMultNet.FormatChamp = RepCommon.ColumnCasing.AvRControlNumerique9_00;
            this.bPrixMultNet.IconPackImg = null;
            this.bPrixMultNet.ListView = this;
            this.bPrixMultNet.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixMultNet.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMultNet.Text = "Multiplicateur Net";
            this.bPrixMultNet.TypeSaisie = 1;
            this.bPrixMultNet.Width = 70;
            // 
            // bPrixMultHT
            // 
            this.bPrixMultHT.AutoTrie = false;
            this.bPrixMultHT.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPrixMultHT.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMultHT.ColForeColor = System.Drawing.Color.Black;
            this.bPrixMultHT.ColonneEdit = true;
            this.bPrixMultHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMultHT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixMultHT.FormatChamp = RepCommon.ColumnCasing.AvRControlNumerique9_00;
            this.bPrixMultHT.IconPackImg = null;
            this.bPrixMultHT.ListView = this;
            this.bPrixMultHT.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixMultHT.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixMultHT.Text = "Multiplicateur HT";
            this.bPrixMultHT.TypeSaisie = 1;
            this.bPrixMultHT.Width = 70;
            // 
            // bPrixPVBoutiqueR
            // 
            this.bPrixPVBoutiqueR.AutoTrie = false;
            this.bPrixPVBoutiqueR.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPrixPVBoutiqueR.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPVBoutiqueR.ColForeColor = System.Drawing.Color.Black;
            this.bPrixPVBoutiqueR.ColonneEdit = true;
            this.bPrixPVBoutiqueR.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPVBoutiqueR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixPVBoutiqueR.IconPackImg = null;
            this.bPrixPVBoutiqueR.InfoToolTip = "Prix de vente toutes taxes comprises dans la boutique réceptrice";
            this.bPrixPVBoutiqueR.ListView = this;
            this.bPrixPVBoutiqueR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixPVBoutiqueR.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPVBoutiqueR.Text = "P.V Boutique";
            this.bPrixPVBoutiqueR.TypeSaisie = 3;
            this.bPrixPVBoutiqueR.Width = 70;
            // 
            // bPrixPVHT
            // 
            this.bPrixPVHT.AutoTrie = false;
            this.bPrixPVHT.ColAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bPrixPVHT.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPVHT.ColForeColor = System.Drawing.Color.Black;
            this.bPrixPVHT.ColonneEdit = true;
            this.bPrixPVHT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPVHT.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bPrixPVHT.IconPackImg = null;
            this.bPrixPVHT.InfoToolTip = "Prix de cession HT";
            this.bPrixPVHT.ListView = this;
            this.bPrixPVBoutiqueR.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bPrixPVHT.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bPrixPVHT.Text = "P.C.H.T.";
            this.bPrixPVHT.TypeSaisie = 3;
            this.bPrixPVHT.Width = 70;
            // 
            // bStyle3
            // 
            this.bStyle3.BackColor = System.Drawing.Color.White;
            this.bStyle3.CadreColor = System.Drawing.Color.Black;
            this.bStyle3.ColorStyleBackDefaut = false;
            this.bStyle3.ColorStyleDefaut = false;
            this.bStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bStyle3.IconPackImg = null;
            this.bStyle3.IconSize = 32;
            this.bStyle3.SelectBackColor = System.Drawing.SystemColors.Highlight;
            this.bStyle3.SelectFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bStyle3.SelectForeColor = System.Drawing.SystemColors.ControlText;
            // 
            // BrowsePrixTra
            // 
            this.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bPrixMag,
            this.bPrixCritere,
            this.bPrixTaille,
            this.bPrixPvMagE,
            this.bPrixPaMagR,
            this.bPrixMultNet,
            this.bPrixPVBoutiqueR,
            this.bPrixMultHT,
            this.bPrixPVHT});
            this.StyleCase.AddRange(new Listes.BStyle[] {
            this.bStyle3});
            this.TailleHeader = 20;
            this.Tailleligne = 18;
            this.TailleSupHeader = 20;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
