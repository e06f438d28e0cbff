/*
 * Recomputes the PCF, PA and PV prices of order details, in the store's main and second currency,
 * when the user edits one price or multiplier cell, then writes the results into the quantity grid
 * browseQte and the price grid browsePrix. UpdatePrices handles an edit in the price grid and
 * UpdateQuantities an edit in the quantity grid. Each seeds its working values from the first
 * detail, derives the other prices from the edited one and copies them onto every detail given.
 * Each then calls UpdateFields for every Pm detail and for only the first non-Pm detail;
 * UpdateFields finds the detail's row in each grid and refreshes its cells. Both update methods
 * can correct the edited value through their ref parameter.
 */
using System;
using static norteRo.Metier.Mouvement.MetierModele;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Listes;
using LanveTo;
using AvForm;
using TelleLio;
using AvTextBox;
using Browse;
using VegaControl;
using VReport;

using Mouvements;
using TemplateRecord;
using LoadResources;
using Mouvements.Utilitaires;
using Mouvements.SaisieLignes;
using TemplateObjet;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierEntrer;
using norteRo.Metier.BaseSetup;

namespace Mouvements
{
    partial class SaisieCdeRec : RecordMetier
    {
        /// <summary>Mettre à jour les autres Colonnes en fonction de la valeur introduite dans une cellule Quantité (grille Quantités)</summary>
        /// <param name="detail">Détail en cours de modif (cible)</param>
        /// <param name="index_qte">Index de la ligne de la grille Quantité</param>
        /// <param name="index_prix">Index de la ligne de la grille Prix Même si l'article n'est pas dans la grille Prix au départ, il faut l'ajouter car il sera visible après</param>
        private void UpdateFields(Detail detail, int index_qte, int index_prix)
        {
            // When the caller passes -1, the row is found by scanning browseQte for the first row
            // that belongs to the detail; if none matches, index_qte stays -1 and the check
            // further down throws.
            if (index_qte == -1) // index de la grille des qtés
            {
                for (int i = 0; i < browseQte.Items.Count; i++)
                {
                    // Each grid row carries its Ligne in the Tag of its first cell, and IsLigne
                    // decides whether the detail belongs to that Ligne.
                    Ligne li = (Ligne)browseQte.Items[i].data[0].Tag;

                    if (detail.IsLigne(li))
                    {
                        index_qte = i;
                        // Stopping at the first match means that if several rows belong to the
                        // detail, only the first one is updated.
                        break;
                    }
                }
            }

            // The same lookup is done in the price grid when index_prix is -1. Otherwise the
            // index_prix passed by the caller is used as is.
            if (index_prix == -1) // index de la grille des prix
            {
                // The price grid is built when its tab is shown: built before the line had its
                // details (typed quantities), it has no row for them and is built again.
                if (!Enumerable.Range(0, browsePrix.Items.Count).Any(i => detail.IsLigne((Ligne)browsePrix.Items[i].data[0].Tag)))
                    browsePrix.GeneListeNonThread();
                // After a possible rebuild, this is the same first-match scan as for the quantity
                // grid.
                for (int i = 0; i < browsePrix.Items.Count; i++)
                {
                    Ligne li = (Ligne)browsePrix.Items[i].data[0].Tag;

                    if (detail.IsLigne(li))
                    {
                        index_prix = i;
                        break;
                    }
                }
            }

            // These three values go to the quantity grid: non-Pm lines show averages over the
            // line's details, and Pm lines show this detail's own prices.
            decimal pcf;
            decimal pa;
            decimal pv;
            // coefpa is the product of all PA coefficients and the free-quantity coefficient,
            // which depends on the vCheckGratuit box; for example, 1.2 and 0.9 give 1.08.
            decimal coefpa = detail.MetierEntrer.GetAllCoefPa()*detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, detail);
            if (!detail.Ligne.CritMod.Pm)
            {
                pcf = detail.Ligne.GetAveragePCF();

                // With ActiveCoefPA the displayed PA is always derived from PCF, so a PCF of 10
                // with coefpa 1.08 shows 10.8 whatever PA is stored.
                if (_DatasCdeRec.ActiveCoefPA)
                    pa = pcf * coefpa;
                else
                    pa = detail.Ligne.GetAveragePA();

                pv = detail.Ligne.GetAveragePV();
            }
            else
            {
                // For Pm lines the detail's own stored values are used rather than the line
                // averages.
                pcf = detail.PCF;

                if (_DatasCdeRec.ActiveCoefPA)
                    pa = pcf * coefpa;
                else
                    pa = detail.PA;

                pv = detail.PV;
            }

            // The check runs only after the prices are read, but before any cell is written, so a
            // detail missing from either grid leaves both grids untouched and raises a translated
            // message.
            if (index_prix < 0 || index_qte < 0)
                throw new IndexOutOfRangeException(LoadPack.Translate("Article non localisé dans la grille de données"));

            //grille des qté
            //detail
            browseQte.Items[index_qte].data[browseQte.QtePCF.Index].Donnees[0] = pcf;
            browseQte.Items[index_qte].data[browseQte.QtePA.Index].Donnees[0] = pa;

            // Brut multiplier is PV / PCF, for example PV 25 over PCF 10 gives 2.5; a zero divisor
            // shows 0 instead of raising DivideByZeroException.
            browseQte.Items[index_qte].data[browseQte.QteMultiBrut.Index].Decimal = (pcf == 0) ? 0 : pv / pcf;
            // Net multiplier is PV / PA with the same zero guard; PV 25 over PA 12.5 gives 2.
            browseQte.Items[index_qte].data[browseQte.QteMultiNet.Index].Decimal = (pa == 0) ? 0 : pv / pa;

            //taille
            browseQte.Items[index_qte].data[browseQte.QtePVTTC.Index].Donnees[0] = pv;

            //grille des prix
            if (_DatasCdeRec.ActiveCoefPA)
            {
                //detail
                browsePrix.Items[index_prix].data[browsePrix.PrixPA.Index].Donnees[0] = detail.PCF*coefpa;
                // The price grid always takes the detail's own values, never the line averages;
                // under ActiveCoefPA its PA cell is PCF × coefpa and the net multiplier is asked
                // with coefpa.
                browsePrix.Items[index_prix].data[browsePrix.PrixMultNet.Index].Decimal = detail.MultNet(coefpa);
            }
            else
            {
                //detail
                browsePrix.Items[index_prix].data[browsePrix.PrixPA.Index].Donnees[0] = detail.PA;
                // Without ActiveCoefPA the stored PA is shown and the net multiplier is computed
                // without any coefficient.
                browsePrix.Items[index_prix].data[browsePrix.PrixMultNet.Index].Decimal = detail.MultNet();
            }

            // The brut multiplier does not depend on coefpa, so it is written in both modes.
            browsePrix.Items[index_prix].data[browsePrix.PrixMultBrut.Index].Decimal = detail.MultBrut();
            //detail
            browsePrix.Items[index_prix].data[browsePrix.PrixPCF.Index].Donnees[0] = detail.PCF;
            browsePrix.Items[index_prix].data[browsePrix.PrixPV.Index].Donnees[0] = detail.PV;

            // Second-currency columns are filled only when the line's store has a second currency;
            // otherwise those cells keep whatever they held.
            if (_Magasins.IsThereASecondCurrency(detail.Ligne.No_Magasin.ToString()))
            {
                if (_DatasCdeRec.ActiveCoefPA)
                {
                    //detail
                    browsePrix.Items[index_prix].data[browsePrix.PrixPA2.Index].Donnees[0] = detail.PCF2 * coefpa;
                    // The extra argument 2 selects the second-currency prices, mirroring the
                    // first-currency branch above.
                    browsePrix.Items[index_prix].data[browsePrix.PrixMultNet2.Index].Decimal = detail.MultNet(coefpa, 2);
                }
                else
                {
                    //detail
                    browsePrix.Items[index_prix].data[browsePrix.PrixPA2.Index].Donnees[0] = detail.PA2;
                    browsePrix.Items[index_prix].data[browsePrix.PrixMultNet2.Index].Decimal = detail.MultNet(2);
                }

                browsePrix.Items[index_prix].data[browsePrix.PrixPCF2.Index].Donnees[0] = detail.PCF2;
                browsePrix.Items[index_prix].data[browsePrix.PrixMultBrut2.Index].Decimal = detail.MultBrut(2);
                //detail
                browsePrix.Items[index_prix].data[browsePrix.PrixPV2.Index].Donnees[0] = detail.PV2;
            }

            // Both grids are invalidated so they repaint with the new cell values.
            browseQte.Invalidate();
            browsePrix.Invalidate();
        }

        /// <summary>
        /// Mettre à jour les autres Colonnes en fonction de la valeur introduite dans une cellule prix (grille Calcul des prix)
        /// </summary>
        /// <param name="Colonne">Colonne modifié</param>
        /// <param name="Ligne">Ligne (Réf) modifié</param>
        /// <param name="Taille">Taille modifié (Null si grille simple)</param>
        /// <param name="Valeur">Nouvelle Valeur (modif tjr autorisée). Peut être corrigé par Update Qtés</param>
        /// <param name="index_prix">Index de la ligne de la grille Prix Même si l'article n'est pas dans la grille Prix au départ, il faut l'ajouter car il sera visible après</param>
        private void UpdatePrices(BColumnHeader Colonne, Ligne Ligne, Taille Taille, ref decimal Valeur, int index_prix)
        {
            // The currencies stay null until the first detail is read; with no detail at all,
            // every price stays 0 and the Parite below is built from two nulls.
            MetierMonnaiesParites monnaie = null;
            MetierMonnaiesParites monnaie2 = null;

            decimal coefpa = 0;

            // When Arrondi ends up true and _PvModif is false, the final PV pair is taken from
            // PVTemporel/PV2Temporel instead of the recomputed one.
            bool Arrondi = false;

            decimal PCF = 0;
            decimal PCF2 = 0;

            decimal PA = 0;
            decimal PA2 = 0;

            decimal PV = 0;
            decimal PV2 = 0;
            // PVTemporel and PV2Temporel start as the entry PV pair; the PV columns overwrite them
            // with the typed value so that the restore keeps it.
            decimal PVTemporel = 0;
            decimal PV2Temporel = 0;

            // Current multipliers of the first detail: PrixMNet includes coefpa, PrixMNetSansCoef
            // does not; they serve as coefficients when a new cost is typed.
            decimal PrixMNet = 0;
            decimal PrixMNetSansCoef = 0;
            decimal PrixMBrut = 0;

            List<Detail> details = new List<Detail>();
            // With a size, only that size's detail is updated, and none if GetDetail returns null;
            // without a size, every detail of the line is.
            if (Taille != null)
            {
                Detail det = Ligne.GetDetail(Taille.No_LibTaille.Value);
                if (det != null)
                    details.Add(det);
            }
            else
                details.AddRange(Ligne.GetDetails());

            // on prend les prix de la première taille dispo avec des quantités car les autres ont été copiés lors du changement de colonne
            foreach (Detail det2 in details)
            {
                // Only the first detail seeds the currencies, coefpa, prices and multipliers;
                // later iterations only look for quantities.
                if (monnaie == null)
                {
                    monnaie = _Magasins.GetMonnaie(Ligne.No_Magasin.ToString());
                    monnaie2 = _Magasins.GetMonnaieSec(Ligne.No_Magasin.ToString());
                    coefpa = det2.MetierEntrer.GetAllCoefPa()*det2.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, det2);
                    PCF = det2.PCF;
                    PCF2 = det2.PCF2;
                    PA = det2.PA;
                    PA2 = det2.PA2;
                    PV = det2.PV;
                    PV2 = det2.PV2;
                    PVTemporel = PV;
                    PV2Temporel = PV2;
                    PrixMNet = det2.MultNet(coefpa);
                    PrixMNetSansCoef = det2.MultNet();
                    PrixMBrut = det2.MultBrut();
                }

                // Arrondi is set as soon as any detail, the first included, has an existing
                // article with a non-zero quantity, and the loop stops there.
                if (det2.IsArticleExist && det2.Qte != 0)
                {
                    Arrondi = true;
                    break;
                }
            }

            // p converts between the store's main and second currency for every column case below.
            MetierMonnaiesParites.Parite p = new MetierMonnaiesParites.Parite(monnaie, monnaie2, 2);

            if (Colonne == browsePrix.PrixPCF)
            {
                // Re-typing the current PCF changes nothing; otherwise PCF2 is converted and PV is
                // rebuilt from the new PCF.
                if (PCF != Valeur)
                {
                    PCF = Valeur;
                    PCF2 = p.Monnaie1ToMonnaie2(Valeur, Ligne.MetierEntrer.GetRound());

                    // In net mode with ActiveCoefPA, PV = PCF × net multiplier × coefpa, with
                    // vNumericFournMulti as the multiplier when the detail has none; PCF 10,
                    // multiplier 2 and coefpa 1.08 give 21.6 before rounding.
                    if (_DatasCdeRec.ActiveCoefPA && _DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMNet;

                        if (coef == 0)
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value*coefpa, Ligne.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PCF*coef*coefpa, Ligne.MetierEntrer.GetRound());

                        // PV2 follows PV only when it is still 0 or the user keeps currencies
                        // synchronised; otherwise a second-currency price already set is kept.
                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());

                        PA = PCF * coefpa;
                        PA2 = PCF2 * coefpa;
                    }
                    else if (!_DatasCdeRec.CoefNet)
                    {
                        // In brut mode, PV = PCF × the detail's brut multiplier, or ×
                        // vNumericFournMulti when that multiplier is 0.
                        decimal coef = PrixMBrut;

                        if (coef == 0)
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value, _DatasCdeRec.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PCF*coef, Ligne.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                    }
                
                    // This block runs after the one above whenever PA is 0 or ActiveCoefPA is set;
                    // PA then becomes PCF × coefpa and PV is rebuilt from vNumericFournMulti,
                    // replacing the PV just computed from the detail's multiplier.
                    if (PA == 0 || _DatasCdeRec.ActiveCoefPA)
                    {
                        PA = PCF * coefpa;
                        PA2 = PCF2 * coefpa;

                        if (_DatasCdeRec.CoefNet)
                        {
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value*coefpa, Ligne.MetierEntrer.GetRound());

                            if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                                PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                        }
                        else if (!_DatasCdeRec.CoefNet)
                        {
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value, Ligne.MetierEntrer.GetRound());

                            if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                                PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                        }
                    }
                }
            }
            else if (Colonne == browsePrix.PrixMultBrut)
            {
                // Arrondi becomes true only when the multiplier was not changed; PV is still
                // recomputed as PCF × Valeur, for example 10 × 2.5 = 25.
                Arrondi = Valeur == PrixMBrut;
                PV = _Arrondi.Round(PCF*Valeur, Ligne.MetierEntrer.GetRound());

                if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
            }
            else if (Colonne == browsePrix.PrixPA)
            {
                // Re-typing the current PA changes nothing; otherwise PA2 is converted and, in net
                // mode only, PV = PA × the multiplier without coefpa, or × vNumericFournMulti when
                // that is 0.
                if (PA != Valeur)
                {
                    PA = Valeur;
                    PA2 = p.Monnaie1ToMonnaie2(Valeur, Ligne.MetierEntrer.GetRound());

                    if (_DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMNetSansCoef;

                        if (coef == 0)
                            PV = _Arrondi.Round(PA*vNumericFournMulti.Value, Ligne.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PA*coef, Ligne.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                    }

                    //S'il n'y a pas de PCF en départ, on copie la PA
                    if (PCF == 0)
                    {
                        PCF = PA;
                        PCF2 = PA2;
                    }
                }
            }
            else if (Colonne == browsePrix.PrixMultNet)
            {
                // With ActiveCoefPA the net multiplier applies to PCF × coefpa and a zero coefpa
                // leaves PV unchanged; without it, PV = PA × Valeur, for example 12 × 2 = 24.
                if (_DatasCdeRec.ActiveCoefPA)
                {
                    if (coefpa != 0)
                        PV = _Arrondi.Round(PCF * Valeur * coefpa, Ligne.MetierEntrer.GetRound());

                    if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                        PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                }
                else
                {
                    PV = _Arrondi.Round(PA*Valeur, Ligne.MetierEntrer.GetRound());
                    if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                        PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                }

                // Arrondi is true when the typed multiplier equals the current one for the active
                // mode; with CoefNet but no ActiveCoefPA it keeps the value set by the detail
                // loop.
                if (_DatasCdeRec.ActiveCoefPA && _DatasCdeRec.CoefNet)
                    Arrondi = Valeur == PrixMNet;
                else if (!_DatasCdeRec.CoefNet)
                    Arrondi = Valeur == PrixMNetSansCoef;
            }
            else if (Colonne == browsePrix.PrixPV)
            {
                // A typed PV back-computes PCF only when the detail has no net multiplier; PV 21.6
                // with vNumericFournMulti 2 and coefpa 1.08 gives PCF 10. PCF2 is reconverted even
                // when a zero guard left PCF unchanged.
                PV = Valeur;
                if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());

                if (_DatasCdeRec.ActiveCoefPA && _DatasCdeRec.CoefNet)
                {
                    //Si on n'a pas le multiplicateur net, on renseigne le PCF
                    if (PrixMNet == 0)
                    {
                        if (coefpa != 0 && vNumericFournMulti.Value != 0)
                            PCF = PV / vNumericFournMulti.Value / coefpa;

                        PCF2 = p.Monnaie1ToMonnaie2(PCF, Ligne.MetierEntrer.GetRound());
                    }
                }
                else if (!_DatasCdeRec.CoefNet && PrixMNetSansCoef == 0)
                {
                    //Si on n'a pas le multiplicateur net, on renseigne le PCF
                    if (vNumericFournMulti.Value != 0)
                        PCF = PV / vNumericFournMulti.Value;

                    PCF2 = p.Monnaie1ToMonnaie2(PCF, Ligne.MetierEntrer.GetRound());
                }

                // Storing the typed pair here means the Arrondi restore further down keeps the
                // user's PV instead of reverting it.
                PVTemporel = PV;
                PV2Temporel = PV2;
            }
            else if (Colonne == browsePrix.PrixPCF2)
            {
                // Mirror of the PCF case, driven by the second-currency value: PCF is converted
                // back to the main currency and the main-currency formulas follow.
                if (PCF2 != Valeur)
                {
                    PCF2 = Valeur;
                    PCF = p.Monnaie2ToMonnaie1(Valeur, Ligne.MetierEntrer.GetRound());

                    if (_DatasCdeRec.ActiveCoefPA && _DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMNet;
                        if (coefpa != 0)
                        {
                            if (coef == 0)
                                PV = _Arrondi.Round(PCF*vNumericFournMulti.Value*coefpa, _DatasCdeRec.MetierEntrer.GetRound());
                            else
                                PV = _Arrondi.Round(PCF*coef*coefpa, Ligne.MetierEntrer.GetRound());
                        }

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());

                        PA = PCF * coefpa;
                        PA2 = PCF2 * coefpa;
                    }
                    else if (!_DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMBrut;
                        if (coef == 0)
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value, Ligne.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PCF*coef, Ligne.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                    }

                    if (PA == 0 || _DatasCdeRec.ActiveCoefPA)
                    {
                        PA = PCF * coefpa;
                        PA2 = PCF2 * coefpa;

                        if (_DatasCdeRec.CoefNet)
                        {
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value*coefpa, _DatasCdeRec.MetierEntrer.GetRound());

                            if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                                PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                        }
                        else if (!_DatasCdeRec.CoefNet)
                        {
                            PV = _Arrondi.Round(PCF*vNumericFournMulti.Value, _DatasCdeRec.MetierEntrer.GetRound());

                            if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                                PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                        }
                    }
                }
            }
            else if (Colonne == browsePrix.PrixMultBrut2)
            {
                // When currencies are synchronised, PV comes from the main-currency PCF and PV2 is
                // converted from it; otherwise only PV2 changes, as PCF2 × Valeur. Arrondi
                // compares with the main-currency brut multiplier.
                if (Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                {
                    PV = _Arrondi.Round(PCF*Valeur, Ligne.MetierEntrer.GetRound());
                    PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                }
                else
                    PV2 = _Arrondi.Round(PCF2*Valeur, Ligne.MetierEntrer.GetRound());

                Arrondi = Valeur == PrixMBrut;
            }
            else if (Colonne == browsePrix.PrixPA2)
            {
                // Mirror of the PA case: the typed PA2 is converted back to PA and, in net mode,
                // PV is rebuilt from PA; a zero PCF pair is filled from the PA pair.
                if (PA2 != Valeur)
                {
                    PA2 = Valeur;
                    PA = p.Monnaie2ToMonnaie1(Valeur, Ligne.MetierEntrer.GetRound());

                    if (_DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMNetSansCoef;
                        if (coef == 0)
                            PV = _Arrondi.Round(PA*vNumericFournMulti.Value, Ligne.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PA*coef, Ligne.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                    }

                    if (PCF == 0)
                    {
                        PCF = PA;
                        PCF2 = PA2;
                    }
                }
            }
            else if (Colonne == browsePrix.PrixMultNet2)
            {
                // Same rules as the main net multiplier, applied to PV2 when currencies are not
                // synchronised, and to PV then converted to PV2 when they are.
                if (_DatasCdeRec.ActiveCoefPA)
                {
                    if (Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    {
                        PV = _Arrondi.Round(PCF * Valeur * coefpa, Ligne.MetierEntrer.GetRound());
                        PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                    }
                    else
                        PV2 = _Arrondi.Round(PCF2 * Valeur * coefpa, Ligne.MetierEntrer.GetRound());
                }
                else
                {
                    if (Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    {
                        PV = _Arrondi.Round(PA*Valeur, Ligne.MetierEntrer.GetRound());
                        PV2 = p.Monnaie1ToMonnaie2(PV, Ligne.MetierEntrer.GetRound());
                    }
                    else
                        PV2 = _Arrondi.Round(PA2*Valeur, Ligne.MetierEntrer.GetRound());
                }

                if (_DatasCdeRec.ActiveCoefPA && _DatasCdeRec.CoefNet)
                    Arrondi = Valeur == PrixMNet;
                else if (!_DatasCdeRec.CoefNet)
                    Arrondi = Valeur == PrixMNetSansCoef;
            }
            else if (Colonne == browsePrix.PrixPV2)
            {
                // A typed PV2 converts back to PV only when PV is 0 or currencies are
                // synchronised; PCF is left as it is.
                PV2 = Valeur;
                if (PV == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    PV = p.Monnaie2ToMonnaie1(PV2, Ligne.MetierEntrer.GetRound());

                PVTemporel = PV;
                PV2Temporel = PV2;
            }

            // When Arrondi holds and _PvModif is off, the entry PV pair wins, so re-typing an
            // unchanged multiplier keeps the exact original price instead of a rounded
            // recomputation.
            if (Arrondi && !_PvModif)
            {
                PV = PVTemporel;
                PV2 = PV2Temporel;
            }

            //On corrige le multiplicateur car, il peut y avoir des écarts si le prix est modifié via la saisie
            if (Colonne == browsePrix.PrixMultBrut)
            {
                // For example PV 25.99 over PCF 10 shows 2.60; with a zero divisor the typed value
                // is left in the cell.
                if (PCF != 0)
                    Valeur = Math.Round(PV/PCF, 2);
            }
            else if (Colonne == browsePrix.PrixMultNet)
            {
                if (_DatasCdeRec.ActiveCoefPA)
                {
                    if(coefpa!=0 && PCF != 0)
                        Valeur = Math.Round(PV / PCF / coefpa, 2);
                }
                else if (PA != 0)
                    Valeur = Math.Round(PV / PA, 2);
            }
            else if (Colonne == browsePrix.PrixMultBrut2)
            {
                if (PCF2 != 0)
                    Valeur = Math.Round(PV2 / PCF2, 2);
            }
            else if (Colonne == browsePrix.PrixMultNet2)
            {
                if (_DatasCdeRec.ActiveCoefPA)
                {
                    if (coefpa != 0 && PCF2 != 0)
                        Valeur = Math.Round(PV2 / coefpa / PCF2, 2);
                }
                else if (PA2 != 0)
                    Valeur = Math.Round(PV2 / PA2, 2);
            }

            // Every detail in scope gets the same six prices, so all sizes of a line share them.
            foreach (Detail det2 in details)
            {
                det2.PA = PA;
                det2.PA2 = PA2;
                det2.PCF = PCF;
                det2.PCF2 = PCF2;
                det2.PV = PV;
                det2.PV2 = PV2;
            }

            // Each Pm detail has its own grid row, so UpdateFields runs for each; -1 lets it find
            // the quantity row itself.
            foreach (Detail det2 in details)
            {
                if(det2.Ligne.CritMod.Pm)
                    UpdateFields(det2, -1, index_prix);
            }

            // Non-Pm rows show averages over the line, so one refresh from the first non-Pm detail
            // is enough.
            foreach (Detail det2 in details)
            {
                if (!det2.Ligne.CritMod.Pm)
                {
                    UpdateFields(det2, -1, index_prix);
                    break;
                }
            }
        }

        /// <summary>
        /// Mettre à jour les autres Colonnes en fonction de la valeur introduite dans une cellule Quantité (grille Quantités)
        /// </summary>
        /// <param name="Colonne">Colonne modifié</param>
        /// <param name="Details">Détails modifiés</param>
        /// <param name="Valeur">Nouvelle Valeur, peut être corrigée</param>
        /// <param name="index_qte">Index de la ligne de la grille Quantité</param>
        /// <returns>Renvoyer VRAI si il y a des modifications dans les Quantités dans la base de données</returns>
        private bool UpdateQuantities(BColumnHeader Colonne, List<Detail> Details, ref decimal Valeur, int index_qte)
        {
            // Seeding follows UpdatePrices, except that the PA coefficients come from the Ligne's
            // MetierEntrer and all rounding uses _DatasCdeRec's setting.
            MetierMonnaiesParites monnaie = null;
            MetierMonnaiesParites monnaie2 = null;

            decimal coefpa = 0;

            bool Arrondi = false;

            decimal PCF = 0;
            decimal PCF2 = 0;
            decimal PCFTemporel = 0;
            decimal PCF2Temporel = 0;

            decimal PA = 0;
            decimal PA2 = 0;

            decimal PV = 0;
            decimal PV2 = 0;

            decimal PrixMNet = 0;
            decimal PrixMBrut = 0;

            foreach (Detail det2 in Details)
            {
                if (monnaie == null)
                {
                    monnaie = _Magasins.GetMonnaie(det2.Ligne.No_Magasin.ToString());
                    monnaie2 = _Magasins.GetMonnaieSec(det2.Ligne.No_Magasin.ToString());
                    coefpa = det2.Ligne.MetierEntrer.GetAllCoefPa() * det2.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, det2);
                    PCF = det2.PCF;
                    PCF2 = det2.PCF2;
                    PA = det2.PA;
                    PA2 = det2.PA2;
                    PV = det2.PV;
                    PV2 = det2.PV2;
                    // PCFTemporel and PCF2Temporel hold the entry PV and PV2, which are written
                    // back when Arrondi holds.
                    PCFTemporel = PV;
                    PCF2Temporel = PV2;
                    PrixMNet = det2.MultNet(coefpa);
                    PrixMBrut = det2.MultBrut();
                }

                // Here Arrondi is set as soon as any detail has an existing article, whatever its
                // quantity.
                if (det2.IsArticleExist)
                {
                    Arrondi = true;
                    break;
                }
            }

            MetierMonnaiesParites.Parite p = new MetierMonnaiesParites.Parite(monnaie, monnaie2, 2);

            // bAjoutPV records whether a price actually changed; it gates every write and refresh
            // below and is the return value.
            bool bAjoutPV;

            bAjoutPV = false;
            if (Colonne == browseQte.QtePCF)
            {
                // An unchanged PCF returns false; otherwise the derivation matches the PCF case of
                // UpdatePrices, including the PA == 0 or ActiveCoefPA block that rebuilds PV from
                // vNumericFournMulti.
                if (PCF != Valeur)
                {
                    bAjoutPV = true;

                    PCF = Valeur;
                    PCF2 = p.Monnaie1ToMonnaie2(PCF, _DatasCdeRec.MetierEntrer.GetRound());

                    if (_DatasCdeRec.ActiveCoefPA && _DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMNet;

                        if (coef == 0)
                            PV = _Arrondi.Round(PCF * vNumericFournMulti.Value * coefpa, _DatasCdeRec.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PCF * coef * coefpa, _DatasCdeRec.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());

                        PA = PCF * coefpa;
                        PA2 = PCF2 * coefpa;
                    }
                    else if (!_DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMBrut;

                        if (coef == 0)
                            PV = _Arrondi.Round(PCF * vNumericFournMulti.Value, _DatasCdeRec.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PCF * coef, _DatasCdeRec.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());
                    }

                    if (PA == 0 || _DatasCdeRec.ActiveCoefPA)
                    {
                        PA = PCF * coefpa;
                        PA2 = PCF2 * coefpa;

                        if (_DatasCdeRec.CoefNet)
                        {
                            PV = _Arrondi.Round(PCF * vNumericFournMulti.Value * coefpa, _DatasCdeRec.MetierEntrer.GetRound());

                            if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                                PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());
                        }
                        else if (!_DatasCdeRec.CoefNet)
                        {
                            PV = _Arrondi.Round(PCF * vNumericFournMulti.Value, _DatasCdeRec.MetierEntrer.GetRound());

                            if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                                PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());
                        }
                    }
                }
            }
            else if (Colonne == browseQte.QteMultiBrut)
            {
                // Re-typing the multiplier already shown, PV / PCF rounded to 2 decimals, is a
                // no-op and returns false.
                if (PCF != 0 && Valeur == Math.Round(PV / PCF, 2))
                    return false;

                // PV is rounded by _Arrondi and Valeur is replaced by the multiplier that this
                // rounded PV really gives, so the cell and the price stay consistent.
                decimal PVT = _Arrondi.Round(PCF * Valeur, _DatasCdeRec.MetierEntrer.GetRound());
                if (PCF != 0)
                    Valeur = Math.Round(PVT / PCF, 2);

                bAjoutPV = PV != PVT;

                // Clearing Arrondi makes the new PV reach the details instead of the entry PV.
                Arrondi = false;
                PV = PVT;

                if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());
            }

            //'prix achat
            if (Colonne == browseQte.QtePA)
            {
                // An unchanged PA leaves bAjoutPV false; in net mode PV becomes PA × PrixMNet, the
                // multiplier that includes coefpa, or × vNumericFournMulti when that is 0.
                if (PA != Valeur)
                {
                    bAjoutPV = true;

                    PA = Valeur;
                    PA2 = p.Monnaie1ToMonnaie2(PA, _DatasCdeRec.MetierEntrer.GetRound());

                    if (_DatasCdeRec.CoefNet)
                    {
                        decimal coef = PrixMNet;

                        if (coef == 0)
                            PV = _Arrondi.Round(PA * vNumericFournMulti.Value, _DatasCdeRec.MetierEntrer.GetRound());
                        else
                            PV = _Arrondi.Round(PA * coef, _DatasCdeRec.MetierEntrer.GetRound());

                        if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                            PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());
                    }

                    if (PCF == 0)
                    {
                        PCF = PA;
                        PCF2 = PA2;
                    }
                }
            }
            else if (Colonne == browseQte.QteMultiNet)
            {
                decimal PVT;

                // With ActiveCoefPA the shown net multiplier is PV / coefpa / PCF, otherwise PV /
                // PA; typing the value already shown returns false before anything changes.
                if (_DatasCdeRec.ActiveCoefPA)
                {
                    if (coefpa != 0 && PCF != 0 && Valeur == Math.Round(PV / coefpa / PCF, 2))
                        return false;

                    PVT = _Arrondi.Round(PCF * Valeur * coefpa, _DatasCdeRec.MetierEntrer.GetRound());
                    if (coefpa != 0 && PCF != 0)
                        Valeur = Math.Round(PVT / coefpa / PCF, 2);
                }
                else
                {
                    if (PA != 0 && Valeur == Math.Round(PV / PA, 2))
                        return false;

                    PVT = _Arrondi.Round(PA * Valeur, _DatasCdeRec.MetierEntrer.GetRound());
                    if (coefpa != 0 && PA != 0)
                        Valeur = Math.Round(PVT / PA, 2);
                }

                // The new PV is written as computed, never replaced by the entry PV.
                Arrondi = false;

                // The change counts only when the rounded PV differs from the current one.
                bAjoutPV = PV != PVT;
                PV = PVT;
                if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                    PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());
            }
            else if (Colonne == browseQte.QtePVTTC)
            {
                // A new PV replaces the entry pair as well, so the later Arrondi branch writes the
                // typed value anyway.
                if (Valeur != PV)
                {
                    decimal nPV = Valeur;

                    bAjoutPV = true;

                    PV = nPV;
                    if (PV2 == 0 || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone)
                        PV2 = p.Monnaie1ToMonnaie2(PV, _DatasCdeRec.MetierEntrer.GetRound());

                    PCFTemporel = PV;
                    PCF2Temporel = PV2;
                }
            }

            // When nothing changed, the details and grids are left untouched and false is
            // returned.
            if (bAjoutPV)
            {
                foreach (Detail det2 in Details)
                {
                    det2.PA = PA;
                    det2.PA2 = PA2;
                    det2.PCF = PCF;
                    det2.PCF2 = PCF2;

                    // When Arrondi holds and _PvModif is off, the entry PV pair is written
                    // instead; for example, a PCF edit on an existing article updates PA and PCF
                    // but keeps its old PV.
                    if (Arrondi == false || _PvModif)
                    {
                        det2.PV = PV;
                        det2.PV2 = PV2;
                    }
                    else
                    {
                        det2.PV = PCFTemporel;
                        det2.PV2 = PCF2Temporel;
                    }
                }

                //on update d'abord la grille des KIT sinon curieux de constater que la grille d'affichage affiche de nouvelles cellules	
                //que l'on avait oublié de rendre grise dans les mêmes occasions que ces nouvelles cellules. Ces nouvelles cellules dans la grille des KIT sont bien grises
                foreach (Detail det2 in Details)
                {
                    // The quantity row index is passed through and -1 makes UpdateFields look up
                    // the price row, rebuilding the price grid if the line has no row there yet.
                    if(det2.Ligne.CritMod.Pm)
                        UpdateFields(det2, index_qte, -1);
                }

                foreach (Detail det2 in Details)
                {
                    if (!det2.Ligne.CritMod.Pm)
                    {
                        UpdateFields(det2, index_qte, -1);

                        break;// si on avait un PM et un kit, on ferait 2 fois UpdateFields
                    }
                }
            }

            // True means new prices were written to the details and both grids were refreshed.
            return bAjoutPV;
        }
    }
}
