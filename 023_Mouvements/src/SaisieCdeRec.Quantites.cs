/*
 * Fills the quantity grid of the order/receipt entry form and handles editing in it and its
 * context menu. _LigneQtes walks the lines of the current movement, applies the store, criterion,
 * quarantine and return filters, and asks _LigneQte for up to five rows per line: orders, customer
 * orders, sales, stock, and the entry row itself. While the entry rows are built, _ModifTaille
 * raises the availability icon on each size column header, and columns left without an icon are
 * hidden afterwards. Edit events write changes back to the Ligne through LienSGBDM.SGBDM.Action,
 * each under MutexObj, then refresh the row and the cost totals. The menu handlers apply a line's
 * quantities across stores or criteria and rebuild the list, keeping the selection.
 */
using System;
using MouvFlag = RepCommon.TypeMvt;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using LienSGBDM;
using Listes;
using RepMetier;
using norteRo.Metier.Mouvement;
using RepCommon;
using AvForm;
using TelleLio;
using AvTextBox;
using static norteRo.Metier.Mouvement.MetierEntrer;
using static norteRo.Metier.Mouvement.MetierModele;
using VegaControl;
using TemplateRecord;
using logger;

using Mouvements.Utilitaires;

namespace Mouvements
{
    partial class SaisieCdeRec: TemplateRecord.RecordMetier
    {
        /// <summary>
        /// initialise la ligne
        /// </summary>
        /// <param name="ItemsTrie"></param>
        void _LigneQtes(BListViewItemCollection ItemsTrie)
        {
            // BeginUpdate is paired with EndUpdate in the finally block, so the grid is unfrozen
            // even if building a row throws; OrderList runs only after that.
            browseQte.BeginUpdate();

            try
            {
                // Columns are rebuilt before any row is made, because each row is sized from
                // browseQte.Columns.Count and the size column indexes are read from
                // _ListeTailleQte.
                this._BuildColumns(this._ListeTailleQte.ToArray());

                List<BListViewItem> ListeLignes = new List<BListViewItem>();

                if (_Magasins != null)
                {
                    // Resets every size header to ImageIndex -1, meaning no availability icon yet.
                    // _ModifTaille then only raises these icons, and a header still at -1 at the
                    // end can be hidden.
                    for (int i = 0; i < this._ListeTailleQte.Count; i++)
                    {
                        this._ListeTailleQte[i].ImageIndex = -1;
                        this._ListeTailleQte[i].InfoToolTip = "";
                    }


                    // The info column is shown only when at least one of the four extra kinds
                    // (orders, customer orders, sales, stock) is enabled. _LigneQte reads its
                    // NonVisible flag to choose colours and which cells can be edited.
                    if (_IsCde || _IsCdeCli || _IsVte || _IsStock)
                    {
                        browseQte.bQteInfo.ImageIndex = 0;
                        browseQte.bQteInfo.NonVisible = false;
                        browseQte.bQteInfo.Montrer();
                    }
                    else
                    {
                        browseQte.bQteInfo.NonVisible = true;
                        browseQte.bQteInfo.ImageIndex = -1;
                    }

                    bool qtedispo = false;

                    _DatasCdeRec.MetierEntrer.MetierModele.GetCritMods();

                    // qtePossible becomes true only in ValidationAchatRetour mode when at least
                    // one line is a primary key. If no line is, lines that carry a No_CritMod are
                    // skipped in that mode below.
                    bool qtePossible = false;
                    foreach (Ligne ligne in _DatasCdeRec.MetierEntrer.GetLignes(null, null, null))
                    {
                        if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == MouvFlag.ValidationAchatRetour)
                        {
                            if (ligne.IsPrimaryKey)
                            {
                                qtePossible = true;
                                break;
                            }
                        }
                    }
                    foreach (Ligne ligne in _DatasCdeRec.MetierEntrer.GetLignes(null, null, null))
                    {
                        // A line is kept only if it matches the chosen criterion (compared by
                        // Magic, or any criterion when _FilterCrit is null) and is not in
                        // quarantine.
                        if (_FilterCrit == null || _FilterCrit.MagicCritMod.Magic == ligne.CritMod.MagicCritMod.Magic)
                        {
                            if (ligne.CritMod.Quarantaine != TypeQuarantaine.Quarantaine)
                            {

                                if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == MouvFlag.ValidationAchatRetour)
                                {
                                    if (!qtePossible)
                                        if (ligne.CritMod.No_CritMod != null)
                                            continue;
                                }

                                // An empty _FilterNoMag means all stores. Otherwise the line's
                                // store number is compared as a string.
                                if (_FilterNoMag != "")
                                {
                                    if (ligne.No_Magasin.ToString() != _FilterNoMag)
                                        continue;
                                }

                                if (!ligne.EnteteAnnulation)
                                {
                                    // Each kept line with a forecast date overwrites the date
                                    // picker, so the last such line in GetLignes order sets the
                                    // date shown.
                                    if (ligne.DatePrev != null)
                                    {
                                        avDatePrevLiv.Date = ligne.DatePrev.Value;
                                    }

                                    // Each kept line gives at most five rows, j = 0 to 4.
                                    // _LigneQte returns null for a kind that is switched off, and
                                    // that row is dropped; j = 4 is never dropped.
                                    for (int j = 0; j <= 4; j++)
                                    {
                                        BListViewItem litem = new BListViewItem(browseQte.Columns.Count + 1);
                                        litem.data[0].Tag = ligne;
                                        litem.data[browseQte.Columns.Count].donnee = ((RepGestionBase.Replication.MagicNumber)ligne.GetId()).Magic + "-" + j;
                                        litem = this._LigneQte(litem, ref qtedispo, j);
                                        if (litem != null)
                                        {
                                            ListeLignes.Add(litem);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Headers still without an icon are hidden only if availability data was
                    // applied to at least one line. Otherwise all size columns stay visible.
                    if (qtedispo)
                    {
                        for (int i = 0; i < this._ListeTailleQte.Count; i++)
                        {
                            if (this._ListeTailleQte[i].ImageIndex == -1)
                                this._ListeTailleQte[i].NonVisible = true;
                        }
                    }


                    foreach (BListViewItem itemlist in ListeLignes)
                    {
                        ItemsTrie.Add(itemlist);
                    }
                }
                // The info list columns are rebuilt from the quantity size columns even when
                // _Magasins is null and no row was added.
                this._BuildColumnsListeInfos(this._ListeTailleInfos, this._ListeTailleQte.ToArray());
            }
            finally
            {
                browseQte.EndUpdate();
            }
            browseQte.OrderList();
        }

        /// <summary>
        /// Init de la ligne qte
        /// </summary>
        /// <param name="ligne"></param>
        /// <param name="tdispo"></param>
        /// <param name="j"></param>
        /// <returns></returns>
        BListViewItem _LigneQte(BListViewItem ligne, ref bool tdispo, int j = 4)
        {
            // The caller stores the Ligne in cell 0's Tag before calling. The store is looked up
            // by its number as a string.
            Ligne mouv = (Ligne)ligne.data[0].Tag;
            CMagasin magasin = _Magasins.GetCMagasin(mouv.No_Magasin.ToString());
            Listes.CouleurAnalyse.InfoCouleur Color = Listes.CouleurAnalyse.InfoCouleur.Normal;
            string toolbar = "";
            // j selects the row kind, its colour and its label. The parameter defaults to 4, so a
            // call without j refreshes a row as the entry row.
            switch (j)
            {
                case 0:
                    if (!_IsCde)
                        return null;
                    Color = Listes.CouleurAnalyse.InfoCouleur.BleuClair;
                    toolbar = "Commandes";
                    break;
                case 1:
                    if (!_IsCdeCli)
                        return null;
                    Color = Listes.CouleurAnalyse.InfoCouleur.VioletClair;
                    toolbar = "Commandes clients";
                    break;
                case 2:
                    if (!_IsVte)
                        return null;
                    Color = Listes.CouleurAnalyse.InfoCouleur.Jaune;
                    toolbar = "Ventes";
                    break;
                case 3:
                    if (!_IsStock)
                        return null;
                    Color = Listes.CouleurAnalyse.InfoCouleur.Orange;
                    toolbar = "Stocks";
                    break;
                case 4:
                    // The entry row gets the Image colour when the info column is hidden and the
                    // normal colour otherwise.
                    Color = browseQte.bQteInfo.NonVisible ? Listes.CouleurAnalyse.InfoCouleur.Image : Listes.CouleurAnalyse.InfoCouleur.Normal;
                    toolbar = "Saisie";
                    break;
            }

            // The info cell's sort value is j + Magic × 10, so rows of one criterion stay together
            // in kind order. For example, Magic 12 with j = 3 gives 123.
            ligne.data[browseQte.bQteInfo.Index].donnee = new object[] { j + mouv.CritMod.MagicCritMod.Magic * 10, toolbar };
            // The kind is also kept in the row Tag.
            ligne.Tag = j;


            // Cell 0 holds the store's sort order, code, name, city and company name. Cell 1 holds
            // the criterion's four level labels.
            ligne.data[0].donnee = new object[] { magasin.OrderMagasin, magasin.Code_Magasin, magasin.Nom, magasin.Ville, magasin.Nom_Societe };
            ligne.data[1].donnee = new object[] { mouv.CritMod.Niveau1, mouv.CritMod.Niveau2, mouv.CritMod.Niveau3, mouv.CritMod.Niveau4 };



            // Each price cell holds a two-slot array: the amount in slot 0 and the currency symbol
            // in slot 1. Both slots are filled further down.
            ligne.data[browseQte.QtePCF.Index].Donnees = new object[2];
            ligne.data[browseQte.QtePA.Index].Donnees = new object[2];
            ligne.data[browseQte.QteDerPA.Index].Donnees = new object[2];
            ligne.data[browseQte.QtePVTTC.Index].Donnees = new object[2];


            // On a Pm criterion the price and coefficient cells are shown as links on every row
            // kind. browseQte_EvColonneEdit also refuses non-size columns on such lines.
            if (mouv.CritMod.Pm)
            {
                ligne.data[browseQte.QtePCF.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;
                ligne.data[browseQte.QteMultiBrut.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;
                ligne.data[browseQte.QtePA.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;
                ligne.data[browseQte.QteMultiNet.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;
                ligne.data[browseQte.QtePVTTC.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;
            }
            else
            {
                // Only the entry row can get editable grid cells, and only for columns marked
                // ColonneEdit while the info column is visible. Every other case shows them as
                // plain images.
                if (j == 4)
                {
                    ligne.data[browseQte.QtePCF.Index].Apparence = ((!browseQte.bQteInfo.NonVisible) && browseQte.QtePCF.ColonneEdit) ? (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.BrnGrille : (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QteMultiBrut.Index].Apparence = ((!browseQte.bQteInfo.NonVisible) && browseQte.QteMultiBrut.ColonneEdit) ? (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.BrnGrille : (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QtePA.Index].Apparence = ((!browseQte.bQteInfo.NonVisible) && browseQte.QtePA.ColonneEdit) ? (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.BrnGrille : (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QteMultiNet.Index].Apparence = ((!browseQte.bQteInfo.NonVisible) && browseQte.QteMultiNet.ColonneEdit) ? (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.BrnGrille : (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QtePVTTC.Index].Apparence = ((!browseQte.bQteInfo.NonVisible) && browseQte.QtePVTTC.ColonneEdit) ? (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.BrnGrille : (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                }
                else
                {
                    ligne.data[browseQte.QtePCF.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QteMultiBrut.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QtePA.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QteMultiNet.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    ligne.data[browseQte.QtePVTTC.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                }
            }


            // Size cells default to Image. Below they may become links when the criterion has a
            // colis grid and is not loose (Vrac).
            for (int i = 0; i < this._ListeTailleQte.Count; i++)
            {
                ligne.data[this._ListeTailleQte[i].Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
            }


                // The parcel count comes from the line. Its cell is editable (when the info column
                // is visible) only if the criterion has a colis grid; otherwise it is a link.
                ligne.data[browseQte.QteNbColis.Index].donnee = (int)mouv.QteColis;
                if (mouv.CritMod.No_ColisGrille != null)
                {
                    ligne.data[browseQte.QteNbColis.Index].Apparence = (!browseQte.bQteInfo.NonVisible) ? (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.BrnGrille : (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                    if (!mouv.CritMod.Vrac)
                    {
                        for (int i = 0; i < this._ListeTailleQte.Count; i++)
                        {
                            ligne.data[this._ListeTailleQte[i].Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;
                        }
                    }
                }
                else
                    ligne.data[browseQte.QteNbColis.Index].Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Lien;

            // Prices are computed only for the entry row. The other kinds get zero amounts and
            // empty symbols.
            if (j == 4)
            {
                // Both coefficients start at the supplier multiplier field's value and keep it
                // when the matching divisor is zero.
                decimal Coef = vNumericFournMulti.Value;
                decimal CoefPv = vNumericFournMulti.Value;

                decimal pcf = mouv.GetAveragePCF();
                decimal pv = mouv.GetAveragePV();
                // Coef is the gross multiplier pv / pcf. For example, pcf 10 and pv 30 give 3.
                if (pcf != 0)
                    Coef = pv / pcf;

                if (_DatasCdeRec.ActiveCoefPA)
                {
                    // When the PA coefficient is active, the shown purchase price is pcf ×
                    // CoefPAFourn and the net multiplier is pv / pcf / CoefPAFourn. For example,
                    // pcf 10, pv 30 and CoefPAFourn 1.5 give PA 15 and CoefPv 2.
                    decimal CoefPAFourn = mouv.MetierEntrer.GetAllCoefPa() * mouv.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, mouv);

                    if (pcf != 0 && CoefPAFourn != 0)
                        CoefPv = pv / pcf / CoefPAFourn;

                    ((object[])ligne.data[browseQte.QtePA.Index].Donnees)[0] = pcf*CoefPAFourn;
                }
                else
                {
                    // Without the PA coefficient, the averaged PA is shown and the net multiplier
                    // is pv / pa, rounded to 2 places. For example, pv 30 and pa 14 give 2.14;
                    // Coef is not rounded.
                    decimal pa = mouv.GetAveragePA();
                    if (pa != 0)
                        CoefPv = Math.Round(pv / pa, 2);
                    ((object[])ligne.data[browseQte.QtePA.Index].Donnees)[0] = pa;
                }
                ((object[])ligne.data[browseQte.QteDerPA.Index].Donnees)[0] = mouv.GetAverageDerPA();

                ((object[])ligne.data[browseQte.QtePCF.Index].Donnees)[0] = pcf;
                ligne.data[browseQte.QteMultiBrut.Index].donnee = Coef;
                ligne.data[browseQte.QteMultiNet.Index].donnee = CoefPv ;
                ((object[])ligne.data[browseQte.QtePVTTC.Index].Donnees)[0] = pv;

                ((object[])ligne.data[browseQte.QtePCF.Index].Donnees)[1] = magasin.Monnaie.GetPariteSymbole();
                ((object[])ligne.data[browseQte.QtePA.Index].Donnees)[1] = magasin.Monnaie.GetPariteSymbole();
                ((object[])ligne.data[browseQte.QteDerPA.Index].Donnees)[1] = magasin.Monnaie.GetPariteSymbole();
                ((object[])ligne.data[browseQte.QtePVTTC.Index].Donnees)[1] = magasin.Monnaie.GetPariteSymbole();
            }
            else
            {
                ((object[])ligne.data[browseQte.QtePA.Index].Donnees)[0] = (decimal)0;
                ((object[])ligne.data[browseQte.QteDerPA.Index].Donnees)[0] = (decimal)0;
                ((object[])ligne.data[browseQte.QtePCF.Index].Donnees)[0] = (decimal)0;
                ligne.data[browseQte.QteMultiBrut.Index].donnee = (decimal)0;
                ligne.data[browseQte.QteMultiNet.Index].donnee = (decimal)0;
                ((object[])ligne.data[browseQte.QtePVTTC.Index].Donnees)[0] = (decimal)0;

                ((object[])ligne.data[browseQte.QtePCF.Index].Donnees)[1] = "";
                ((object[])ligne.data[browseQte.QtePA.Index].Donnees)[1] = "";
                ((object[])ligne.data[browseQte.QteDerPA.Index].Donnees)[1] = "";
                ((object[])ligne.data[browseQte.QtePVTTC.Index].Donnees)[1] = "";
            }




            // Clears the size cells to a zero quantity first. This assumes the size columns are
            // the last ones before the extra key cell, counted back from Columns.Count. Sizes
            // without a detail then show 0.
            for (int j1 = 0; j1 < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; j1++)
            {
                ligne.data[browseQte.Columns.Count - this._ListeTailleQte.Count + j1].donnee = browseQte.GetQte(0);
            }

            int total = 0;

            // The row colour is applied before the detail loop, which only fills size and total
            // cells.
            browseQte._CouleurAnalyse.AffectCouleur(ligne, Color);

            // Details are read from the Ligne in cell 0. Each one maps to a size column through
            // OrdreTaille, which is 1-based, so size 1 is _ListeTailleQte[0].
            foreach (Detail data in ((Ligne)ligne.data[0].Tag).GetDetails())
            {
                Taille libtaille = data.GetTaille();
                // Availability is applied only on the entry row, for a primary-key criterion with
                // Dispo set and the user's ADispo option on. tdispo is raised only when the line
                // actually has availability data.
                if (j == 4 && mouv.CritMod.IsPrimaryKey && mouv.CritMod.Dispo && Parametre.CurrentUser.Params.LocalComportement.ADispo)
                {
                    if (((Ligne)ligne.data[0].Tag).MetierDisponibilite != null)
                    {
                        tdispo = true;
                        this._ModifTaille(this._ListeTailleQte[libtaille.OrdreTaille - 1], ((Ligne)ligne.data[0].Tag).MetierDisponibilite, data.No_LibTaille.ToString(), ligne.data[this._ListeTailleQte[libtaille.OrdreTaille - 1].Index]);
                    }
                    else
                    {
                        this._ModifTaille(this._ListeTailleQte[libtaille.OrdreTaille - 1], null, "", ligne.data[this._ListeTailleQte[libtaille.OrdreTaille - 1].Index]);
                    }
                }
                // The life-cycle info of the detail supplies the order, customer order, sales and
                // stock quantities. The entry row uses the detail's own Qte instead.
                InfoVieProduit Info = _DatasCdeRec.MetierEntrer.VieProduit.GetInfoVieProduit(data);
                int qte=0;

                switch (j)
                {
                    case 0:
                        qte = Info.Cde;
                        break;
                    case 1:
                        qte = Info.QRev;
                        break;
                    case 2:
                        qte = Info.Qvt;
                        break;
                    case 3:
                        qte = Info.Stock;
                        break;
                    case 4:
                        qte = data.Qte;
                        break;
                }
                // The total is the sum of the quantities shown for this row kind. It goes into the
                // total column after the loop.
                total +=qte;

                ligne.data[this._ListeTailleQte[libtaille.OrdreTaille - 1].Index].donnee = browseQte.GetQte(qte);
            }
            ligne.data[browseQte.bQteTotal.Index].donnee = browseQte.GetQte(total);
            return ligne;
        }

        /// <summary>
        /// Quand la dispo est actif fixe l'entete des grilles
        /// </summary>
        /// <param name="bColumnHeader"></param>
        /// <param name="MetierDisponibilite"></param>
        /// <param name="No_LibTaille"></param>
        /// <param name="BListViewModule"></param>
        void _ModifTaille(BColumnHeader bColumnHeader, MetierDisponibilite MetierDisponibilite, string No_LibTaille, BListViewModule BListViewModule)
        {
            // Without availability data, a header that has no icon yet is hidden. If another line
            // already set an icon, only this cell becomes read-only.
            if (MetierDisponibilite == null)
            {
                if (bColumnHeader.ImageIndex == -1)
                    bColumnHeader.NonVisible = true;
                else
                    BListViewModule.Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
                return;
            }

            // A size with no availability at all hides its column, but only if no other line has
            // already given it an icon.
            if (MetierDisponibilite.GetDisponibiliteTypeDispoMax(No_LibTaille) == BasesCriteres.Dispo.AucuneDisponibilite && bColumnHeader.ImageIndex == -1)
            {
                bColumnHeader.NonVisible = true;
                return;
            }

            // The header keeps the highest level seen across lines, stored as the level plus 3.
            // For example, if one line sets level 1 (index 4), a later line with level 0 (3 < 4)
            // changes nothing. When the icon is raised, the header is shown and its tooltip is
            // rebuilt from this line's data.
            if (bColumnHeader.ImageIndex < (int)MetierDisponibilite.GetDisponibiliteTypeDispoMax(No_LibTaille) + 3)
            {

                bColumnHeader.ImageIndex = (int)MetierDisponibilite.GetDisponibiliteTypeDispoMax(No_LibTaille) + 3;
                bColumnHeader.NonVisible = false;

                bColumnHeader.InfoToolTip = ListeAvecBouton.ChampsGrille.InfoBulle((int)MetierDisponibilite.GetDisponibiliteTypeDispoVrac(No_LibTaille), (int)MetierDisponibilite.GetDisponibiliteTypeDispoPack(No_LibTaille), MetierDisponibilite.GetDisponibiliteDateDispoVrac(No_LibTaille), MetierDisponibilite.GetDisponibiliteDateDispoPack(No_LibTaille), MetierDisponibilite.GetDisponibiliteDateMEP(No_LibTaille), MetierDisponibilite.GetDisponibiliteVracTaille(No_LibTaille));
                // When the size is marked as loose (vrac), its cell on this row is made read-only.
                if (MetierDisponibilite.GetDisponibiliteVracTaille(No_LibTaille))
                    BListViewModule.Apparence = (int)Modeles.BasesData.DataBase.ObjetInfoSaisie.Image;
            }
        }

        /// <summary>
        /// Validation de l'accès à une zone édition
        /// </summary>
        private void browseQte_EvColonneEdit(object sender, EventArgsEdit e)
        {
            Ligne lqte = (Ligne)browseQte.Items[e.Ligne].data[0].Tag;
            // Column 0 is always allowed. On Pm lines only size columns can be edited. A refused
            // edit on a line opens its first size cell (EditPremiereCase would reopen the refused
            // column, the selected one).
            if (lqte == null || (e.Colonne>0 && lqte.CritMod.Pm && !this._ListeTailleQte.Contains(e.Column)))
            {
                e.Valide = false;
                BColumnHeader taille = lqte == null ? null : _ListeTailleQte.Find(c => !c.NonVisible);
                if (taille != null) browseQte.EditCase(e.Ligne, taille.Index);
            }
        }
        /// <summary>
        /// Returns true when there is no model, or when the model has no size grid template.
        /// browseQte_ValideEdit then ignores every edit.
        /// </summary>
        bool IsNotInitGrille()
        {
            if (_InfoSaisieCdeRec.Modele != null)
                return _InfoSaisieCdeRec.Modele.GetModeleGrilleTaille() == null;
            return true;
        }

        /// <summary>
        /// Validation d'une zone Edition
        /// </summary>
        private void browseQte_ValideEdit(object sender, EventArgsEdit e)
        {
            if (IsNotInitGrille())
                return;
            BListViewItem item;
            try
            {
                item = (BListViewItem)browseQte.Items[e.Ligne];
                BColumnHeader temp = e.Column;
                ControlSaisie controlSaisie = e.ControlSaisie;

                // Nothing is written unless the input control accepts its value.
                if (controlSaisie.OnValidating())
                {
                    Ligne l = (Ligne)browseQte.Items[e.Ligne].data[0].Tag;

                    // An edited parcel count is applied only when it differs from the line's
                    // value. The line and cell are updated at once, then AppliqueColis runs under
                    // MutexObj in SGBDM.Action's first callback.
                    if(e.Column==browseQte.QteNbColis)
                    {
                        if (Convert.ToInt32(e.ControlSaisie.Donnee) != l.QteColis)
                        {
                            l.QteColis = Convert.ToInt32(e.ControlSaisie.Donnee);
                            browseQte.Items[e.Ligne].data[browseQte.QteNbColis.Index].donnee = l.QteColis;
                            LienSGBDM.SGBDM.Action(this.FindForm(),
                                 (c) => {
                                     lock (MutexObj)
                                     {
                                         l.AppliqueColis(c, l.QteColis);
                                     }
                                 },
                                 (t) => {
                                     bool qte = false;
                                     // The second callback rebuilds the row in place with the
                                     // default kind 4, then recomputes the cost totals and
                                     // repaints.
                                     this._LigneQte(item, ref qte);
                                     _RecalculPrixRevientQte();
                                     browseQte.Invalidate();
                                 });
                        }
                    }
                    else
                    if (controlSaisie is AvRControlMonetaire)
                    {
                        // Monetary controls carry an array of [amount, symbol]; only the amount is
                        // read and later written back.
                        object[] valeur = (object[])controlSaisie.Donnee;
                        decimal qte = Convert.ToDecimal(valeur[0]);
                        // UpdateQuantities may change qte through ref. When it returns true, the
                        // price is copied to other criteria and/or stores according to the two
                        // auto flags, with the combined case checked first.
                        if (UpdateQuantities(temp, l.GetDetails(), ref qte, e.Ligne))
                        {
                            if (_QteMagasin && _QteCritMod)
                                this._PrixAllCritMag(l);
                            else
                            if (_QteCritMod)
                                this._PrixAllCrit(l);
                            else
                            if (_QteMagasin)
                                this._PrixAllMag(l);
                        }
                        // The possibly adjusted amount goes back into the control with the symbol
                        // kept, and the line is remembered in _Lastselect.
                        valeur[0] = qte;
                        controlSaisie.Donnee = valeur;
                        _Lastselect = l;

                        _RecalculPrixRevientQte();
                        browseQte.Invalidate();


                    }
                    else
                        if (controlSaisie is AvRControlQte)
                        {
                            // Size columns carry their Taille in the header Tag. A header without
                            // one is not a size column, so the edit is ignored.
                            Taille taille = (Taille)temp.Tag;
                            if (taille == null)
                                return;

                            int qte_saisie = Convert.ToInt32(((object[])controlSaisie.Donnee)[0]);

                            Detail d = null;
                            // AddDetail runs under MutexObj in the first callback and gives the
                            // detail for this size. The quantity is compared and set only in the
                            // second callback, once d is known.
                            LienSGBDM.SGBDM.Action(this.FindForm(),
                                (c) =>
                                {
                                    lock (MutexObj)
                                    {
                                        d= l.AddDetail(c, null, taille.No_LibTaille.Value);
                                    }
                                }, (t) =>
                                {
                                    if(d.Qte!=qte_saisie)
                                    {
                                        d.Qte = qte_saisie;
                                        // The entered quantity is also remembered in _SauveQte.
                                        // browseQte_SelectEdit uses it to prefill empty cells in
                                        // ident mode.
                                        _SauveQte = qte_saisie;
                                        bool qte = false;
                                        this._LigneQte(item, ref qte);

                                        _RecalculPrixRevientQte();
                                        browseQte.Invalidate();
                                    }
                                });

                        }
                        else
                            if (controlSaisie is AvRControlNumerique)
                            {
                                // Plain numeric controls follow the monetary path with a scalar
                                // value, but do not set _Lastselect.
                                decimal qte = Convert.ToDecimal(controlSaisie.Donnee);
                                if (UpdateQuantities(temp, l.GetDetails(), ref qte, e.Ligne))
                                {
                                    if (_QteMagasin && _QteCritMod)
                                        this._PrixAllCritMag(l);
                                    else
                                    if (_QteCritMod)
                                        this._PrixAllCrit(l);
                                    else
                                    if (_QteMagasin)
                                        this._PrixAllMag(l);
                                }
                                controlSaisie.Donnee = qte;

                                _RecalculPrixRevientQte();
                                browseQte.Invalidate();
                            }

                }
            }
            catch (Exception ex)
            {
                // Any exception during validation is logged and not rethrown, so the edit session
                // goes on.
                ULog.AppLog.Error(ex);
            }

        }
        /// <summary>
        /// Selection d'une zone inscriptible en ident
        /// </summary>
        private void browseQte_SelectEdit(object sender, EventArgsEdit e)
        {
            // In ident mode, entering an empty quantity cell (TypeSaisie 1, value 0) prefills the
            // quantity control with the last entered quantity. The control's second slot is kept.
            if (_QteIdent)
            {
                BColumnHeader entete = e.Column;
                if (entete.TypeSaisie == 1)
                {
                    int val_int = Convert.ToInt32(((object[])browseQte.Items[e.Ligne].data[e.Column.Index].Donnees)[0]);
                    if (val_int == 0)
                    {
                        ((AvRControlQte)browseQte.ControlSaisies[entete.TypeSaisie]).Donnee = new object[] { _SauveQte, ((object[])((AvRControlQte)browseQte.ControlSaisies[entete.TypeSaisie]).Donnee)[1] };
                    }
                }
            }
        }







        /// <summary>
        /// choix magasin
        /// </summary>
        private void avMagasinQTe_DataChanged(object sender, EventArgs e)
        {
            // Checking the all-stores box clears the store filter. The three lists are regenerated
            // only while _Refrech is set.
            if (avMagasinQTe.Checked) _FilterNoMag = "";
            if (_Refrech)
            {
                browseQte.GeneListeNonThread();
                browsePrix.GeneListeNonThread();
                browseInfos.GeneListeNonThread();
            }
        }

        /// <summary>
        /// Filtre de critere
        /// </summary>
        private void avCritereManuel1_DataChanged(object sender, EventArgs e)
        {
            // Checking the all-criteria box clears the criterion filter. The three lists are
            // regenerated only while _Refrech is set.
            if (avCritereManuel1.Checked) _FilterCrit = null;
            if (_Refrech)
            {
                browseQte.GeneListeNonThread();
                browsePrix.GeneListeNonThread();
                browseInfos.GeneListeNonThread();
            }
        }
        private void vTabControlQte_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The single quantity grid is moved into whichever tab is selected and re-sorted by
            // that tab's index.
            vTabControlQte.SelectedTab.Controls.Add(this.browseQte);
            this.browseQte.AutoTrie(vTabControlQte.SelectedIndex);
        }

        #region Menu Qte
        /// <summary>
        /// Quand on ouvre le menu qte
        /// </summary>
        private void MBrowseQte_Popup(Object sender, EventArgs e)
        {
            // Line actions are enabled only when the selected row carries a Ligne. On a Pm line
            // the price block stays disabled, and with no valid selection all of them are
            // disabled.
            bool selected = false;
            if (browseQte.SelectValide())
            {
                Ligne ligne = (Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;

                if (ligne != null)
                {
                    selected = true;
                    _QteBlockQte.Enabled = true;

                    if (ligne.CritMod.Pm)
                        _PrixBlockQte.Enabled = false;
                    else
                        _PrixBlockQte.Enabled = true;

                    _QteAutoMenu.Enabled = true;

                    _QteGrille.Enabled = true;
                    _AllAllAll.Enabled = true;
                }
            }
            if (!selected)
            {
                _PrixBlockQte.Enabled = false;
                _QteBlockQte.Enabled = false;
                _QteAutoMenu.Enabled = false;
                _QteGrille.Enabled = false;
                _AllAllAll.Enabled = false;
            }
            // The check marks mirror the current ident, criterion, store and sale-price auto-copy
            // flags each time the menu opens.
            _QteAuto.Checked = _QteIdent;
            _QteAutoCritMod.Checked = _QteCritMod;
            _QteAutoMagasin.Checked = _QteMagasin;

            // The visibility of the price and quantity entries depends on the form's price and
            // quantity modes, whatever the selection.
            if (!(this._IsPrix()))
            {
                _PrixBlockQte.Visible = false;
            }
            else
            {
                _PrixBlockQte.Visible = true;
            }
            if (this._IsQte())
            {
                _QteGrille.Visible = true;
                _QteBlockQte.Visible = true;
            }
            else
            {
                _QteGrille.Visible = false;
                _QteBlockQte.Visible = false;
            }
            _QtePvModif.Checked = _PvModif;
        }

        /// <summary>
        /// Quand Qte est ouvert
        /// </summary>
        private void _QteBlockQte_Popup(Object sender, EventArgs e)
        {
            // The maximum-stock entry is shown only when _IsQteMaxStock allows it.
            if (this._IsQteMaxStock())
            {
                _QteStockQte.Visible = true;
            }
            else
            {
                _QteStockQte.Visible = false;
            }
        }
        /// <summary>
        /// actionne le menu all mag all qte
        /// </summary>
        private void _QteAllMagQte_Click(object sender, EventArgs ee)
        {
            if (browseQte.SelectValide())
            {
                Ligne l;
                // The selected index is kept because GeneListeNonThread rebuilds every row. After
                // the rebuild, the selection is restored, the entered values are re-read and the
                // first cell is opened for editing.
                int select = browseQte.Selected;

                l = (Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;
                LienSGBDM.SGBDM.Action(this.FindForm(),
                     (c) => {
                         lock (MutexObj)
                         {
                             // Copies the line's quantities to all stores under MutexObj.
                             l.AppliqueLigneQteAllMag(c);
                         }
                     },
                     (t) =>
                     {
                         browseQte.GeneListeNonThread();
                         browseQte.ForceRelectureSaisie();
                         browseQte.Selected = select;
                         browseQte.EditPremiereCase();
                     });
            }
        }
        /// <summary>
        /// actionne le menu all crit all qte
        /// </summary>
        private void _QteAllCritQte_Click(object sender, EventArgs ee)
        {
            if (browseQte.SelectValide())
            {
                Ligne l;
                int select = browseQte.Selected;
                l = (Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;
                LienSGBDM.SGBDM.Action(this.FindForm(),
                     (c) => {
                         lock (MutexObj)
                         {
                             // Copies the line's quantities to all criteria under MutexObj, with
                             // the same reload and reselect sequence as the store variant.
                             l.AppliqueLigneQteAllCrit(c);
                         }
                     },
                     (t) =>
                     {
                         browseQte.GeneListeNonThread();
                         browseQte.ForceRelectureSaisie();
                         browseQte.Selected = select;
                         browseQte.EditPremiereCase();
                     });
            }

        }
        /// <summary>
        /// Copies the selected line's quantities to every store and criterion combination under
        /// MutexObj, then rebuilds the list and restores the selection.
        /// </summary>
        private void AllCritMagQte()
        {
            if (browseQte.SelectValide())
            {
                Ligne l;
                int select = browseQte.Selected;

                l = (Ligne)browseQte.Items[browseQte.Selected].data[0].Tag;
                LienSGBDM.SGBDM.Action(this.FindForm(),
                     (c) => {
                         lock (MutexObj)
                         {
                             l.AppliqueLigneQteAllMagCrit(c);
                         }
                     },
                     (t) =>
                     {
                         browseQte.GeneListeNonThread();
                         browseQte.ForceRelectureSaisie();
                         browseQte.Selected = select;
                         browseQte.EditPremiereCase();
                     });
            }
        }
        #endregion
    }
}
