/*
 * Shows store order lines in a grid with one quantity column per size, set between the designer's
 * store, label and total columns, and lets the user type metric quantities into the size cells.
 * The constructor appends the size columns hidden and then wires three handlers: the row callback
 * fills a row from its MagasinCde and colours it by line type, EvColonneEdit allows editing only
 * on modifiable lines, and ValideChampSaisie writes the entry back through SetQuantite and redraws
 * the affected rows. Each row keeps its MagasinCde in the data slot just past the last column.
 * AfficheGt must have set each size column's Tag before a size cell is validated.
 */
#region using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using RepCommon;
using Listes;

using Browse;
using DesignProgress;
using LienSGBDM;
using LoadResources;

using static norteRo.Metier.Mouvement.MetierMvt;
using static norteRo.Metier.Mouvement.MetierMvt.MajCde;
#endregion

namespace Mouvements.Mvt
{
    partial class BrowseTransfertCde : BrowseMem<MagasinCde>
    {
        public SystemeMetrique SystemeMetrique { get => _AvRControlQte.SystemeMetrique; set => _AvRControlQte.SystemeMetrique = value; }

        public int Taille { get => _AvRControlQte.Taille; set => _AvRControlQte.Taille = value; }

        public int TailleConvert { get => _AvRControlQte.TailleConvert; set => _AvRControlQte.TailleConvert = value; }

        private List<BColumnHeader> _ListeTaille = new List<BColumnHeader>();

        // membres de conversion et controle quantité métrique
        private AvRControlQte _AvRControlQte = new AvRControlQte();

        private CouleurAnalyse _CouleurAnalyse = new CouleurAnalyse();

        public BrowseTransfertCde()
        {
            InitializeComponent();

            // NombreMaxTaille + 3 equals the final column count: the three designer columns plus
            // the size columns added below.
            _CouleurAnalyse.InitList(this, 1, Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille + 3);

            ControlSaisies.Add(_AvRControlQte);
            // Negative quantities are refused in the size and total cells.
            _AvRControlQte.NegatifAutorise = false;

            HyperSelection = false;
            ActiveSelection = false;

            // In design mode no size columns are created, so _ListeTaille stays empty.
            if (!Parametre.Params.DesignMode)
            {
                BeginUpdate();
                try
                {
                    // Size columns are appended after Total, so with NombreMaxTaille = 10 they
                    // take indexes 3 to 12. They start hidden, and AfficheGt later shows and
                    // labels them.
                    for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
                    {
                        BColumnHeader lBColumnHeader = CreateColTaille();
                        lBColumnHeader.NonVisible = true;
                        lBColumnHeader.ColonneEdit = true;

                        lBColumnHeader.FormatChamp = ColumnCasing.Quantite;
                        lBColumnHeader.procStyle = ProcedureFormatage.PSaisieMetrique;
                        lBColumnHeader.TypeSaisie = 1;

                        Columns.Add(lBColumnHeader);
                        _ListeTaille.Add(lBColumnHeader);
                    }

                    // This replaces the designer's Check format on Total, so totals are shown as
                    // metric quantities.
                    bTotal.FormatChamp = ColumnCasing.Quantite;
                    bTotal.procStyle = ProcedureFormatage.PSaisieMetrique;
                }
                finally
                {
                    EndUpdate();
                }
            }

            // Fills one row. Size column i receives size number i + 1, because GetQuantiteMetrique
            // counts sizes from 1.
            AppelLigneParLigne += (List<MagasinCde> Liste, MagasinCde DonneeDansListe, BListViewItem Ligne) =>
            {

                Ligne.data[bMagasin.Index].donnee = DonneeDansListe.GetMagasin();
                Ligne.data[bLibelle.Index].donnee = DonneeDansListe.Libelle;

                for (int i = 0; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
                {
                    Ligne.data[_ListeTaille[i].Index].donnee = DonneeDansListe.GetQuantiteMetrique(i + 1);
                }

                Ligne.data[bTotal.Index].donnee = DonneeDansListe.GetQuantiteMetriqueTotal();

                // Columns.Count is one past the last column, so with 13 columns the source object
                // sits at data[13]. EvColonneEdit, ValideChampSaisie and OnAppelLigneParLigne all
                // read it back from that slot.
                Ligne.data[Columns.Count].donnee = DonneeDansListe;

                switch (DonneeDansListe.TypeDeLigne)
                {
                    case MagasinCde.TypeLigne.detail:
                        // A detail line with Inversion set takes the same colour as an entete1
                        // line.
                        if (DonneeDansListe.Inversion)
                            _CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.ManqueTailles);
                        else
                            _CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.Z1Z2);
                        break;
                    case MagasinCde.TypeLigne.entete1:
                        _CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.ManqueTailles);
                        break;
                    case MagasinCde.TypeLigne.entete2:
                        _CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.Z3);
                        break;
                    case MagasinCde.TypeLigne.total:
                        _CouleurAnalyse.AffectCouleur(Ligne, CouleurAnalyse.InfoCouleur.Z4);
                        break;
                    default:
                        break;
                }
            };

            EvColonneEdit += (object sender, EventArgsEdit e) =>
            {
                MagasinCde lSaisieMvtBrulage = (MagasinCde)Items[e.Ligne].data[Columns.Count].donnee;
                // Setting e.Valide to false blocks editing of a line that is not modifiable.
                e.Valide = lSaisieMvtBrulage.Modifiable;
            };

            ValideChampSaisie += (object sender, EventArgsEdit e) =>
            {
                MagasinCde lMagasinCde = (MagasinCde)Items[e.Ligne].data[Columns.Count].donnee;
                // Column.Tag holds the MvtTaille that AfficheGt stored. Its Ordre selects the size
                // being updated.
                MvtTaille lMvtTaille = (MvtTaille)e.Column.Tag;
                object[] lSaisie = (object[])e.ControlSaisie.Donnee;

                FindForm();
                SGBDM.Action(FindForm()
                    , (ContexteFrontEnd c) =>
                    {
                        // Runs inside the SGBDM.Action context. The returned array replaces the
                        // typed values.
                        lSaisie = lMagasinCde.SetQuantite(lMvtTaille.Ordre, lSaisie);
                    }
                    , (Traitment t) =>
                    {
                        // Redraws the edited row, the row after it and rows 2 and 3 by fixed
                        // position, so the list must have those rows.
                        OnAppelLigneParLigne(e.Ligne);
                        OnAppelLigneParLigne(e.Ligne + 1);
                        OnAppelLigneParLigne(2);
                        OnAppelLigneParLigne(3);

                        Invalidate();
                    });
            };

            bStyle1.BackColor = Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurLigne1;
            bStyle1.SelectBackColor = Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurLigne1;
            bStyle2.BackColor = Color.White;
            bStyle2.SelectBackColor = Color.White;
            bStyle3.BackColor = Color.LightBlue;
            bStyle3.SelectBackColor = Color.LightBlue;
            bStyle3.Bordure = AnchorStyles.None;
            bStyle3.SelectBackColor = Parametre.CurrentUser.Params.LocalComportement.Theme.ParamsCouleurLigne1;

            // Forces the Check header format. The header text is set afterwards so that it shows
            // the translated label.
            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.Check, new string[] { "" });
            bMagasin.Text = LoadPack.Translate("Magasins");
        }

        /// <summary>
        /// Rebuilds one displayed row from the MagasinCde stored in its hidden slot by running the
        /// row callback again.
        /// </summary>
        void OnAppelLigneParLigne(int ligne)
        {
            var lMagasinCde = (MagasinCde)Items[ligne].data[Columns.Count].donnee;
            OnAppelLigneParLigne(Liste, lMagasinCde, Items[ligne]);
        }
    }
}
