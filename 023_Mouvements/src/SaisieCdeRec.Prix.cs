/*
 * Builds and maintains the price and quantity grids of an order entry form.
 * _ConstructionBrowsePrix turns the document's lines and details into price rows, and
 * _CalculPrixFormat fills their amount cells for each currency. Each row keeps its
 * MetierEntrer.Ligne in the Tag of cell 0, and price rows also keep a MetierEntrer.Detail in one
 * extra cell past the visible columns; the edit, selection and recalculation handlers all read
 * them back from there. Work that changes business lines runs under MutexObj, the lock the grid
 * build also takes. _Lastselect remembers the last line touched so the information tabs can be
 * refreshed from it.
 */
using System;
using PlanAchat;
using System.Linq;
using System.Windows.Forms;
using AvTextBox;
using DesignProgress;
using ExtractionWindow;
using norteRo.Metier.Mouvement;
using norteRo.Metier.BaseSetup;
using LienSGBDM;
using Listes;
using Mouvements.SaisieLignes;
using Mouvements.Utilitaires;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using System.Threading;
using utilitaires;
using VegaControl;
using Convert = System.Convert;
using RepMetier;
using norteRo;

namespace Mouvements
{
    internal partial class SaisieCdeRec : TemplateRecord.RecordMetier
    {
        /// <summary>
        /// Does nothing unless a row is selected and dicMagasinDetail holds at least one entry. The
        /// change is applied to the line through SGBDM.Action with a ContexteFrontEnd. The
        /// Traitment delegate then rebuilds the quantity grid and puts the selection back.
        /// </summary>
        private void _QteStockModele_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                // A null dictionary and an empty one are both treated as "no store detail" and end
                // the handler silently.
                if (this.dicMagasinDetail == null || dicMagasinDetail.Count <= 0)
                {
                    return;
                }

                // The row index is saved before the grid is regenerated, so the refresh delegate
                // can select the same position again.
                int select = browseQte.Selected;
                // Cell 0's Tag holds the row's MetierEntrer.Ligne. The cast throws if a row
                // carries another type.
                var ligne = ((MetierEntrer.Ligne)browseQte.Items[browseQte.Selected].data[0].Tag);

                SGBDM.Action(this.FindForm(), new Action<ContexteFrontEnd>(c =>
                {
                    // This takes the same MutexObj lock that _ConstructionBrowsePrix holds while
                    // it reads lines. A grid build can therefore never run through a half-applied
                    // change.
                    lock (MutexObj)
                    {
                        ligne.AppliqueLigneQteModele(c, dicMagasinDetail);
                    }
                }), new Action<Traitment>(t =>
                {
                    // These four refresh steps run the same way in all three quantity handlers:
                    // regenerate the list, force the entered values to be re-read, restore the
                    // saved index, then start editing its first cell.
                    browseQte.GeneListeNonThread();
                    browseQte.ForceRelectureSaisie();
                    browseQte.Selected = select;
                    browseQte.EditPremiereCase();
                }));
            }
        }

        /// <summary>
        /// Unlike the other two quantity handlers, this one applies the stock quantity directly in
        /// the click handler. It takes no context, uses no SGBDM.Action and does not take MutexObj.
        /// </summary>
        private void _QteStockQte_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                int select = browseQte.Selected;
                ((MetierEntrer.Ligne)browseQte.Items[browseQte.Selected].data[0].Tag).AppliqueLigneQteStock();

                browseQte.GeneListeNonThread();
                browseQte.ForceRelectureSaisie();
                browseQte.Selected = select;
                browseQte.EditPremiereCase();
            }
        }

        /// <summary>
        /// Same shape as _QteStockModele_Click, but it has no dicMagasinDetail precondition and
        /// calls AppliqueLigneQteAllVide with only the context.
        /// </summary>
        private void _QteAllVideQte_Click(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                int select = browseQte.Selected;
                var ligne = ((MetierEntrer.Ligne)browseQte.Items[browseQte.Selected].data[0].Tag);

                SGBDM.Action(this.FindForm(), new Action<ContexteFrontEnd>(c =>
                {
                    lock (MutexObj)
                    {
                        ligne.AppliqueLigneQteAllVide(c);
                    }
                }), new Action<Traitment>(t =>
                {
                    browseQte.GeneListeNonThread();
                    browseQte.ForceRelectureSaisie();
                    browseQte.Selected = select;
                    browseQte.EditPremiereCase();
                }));
            }
        }

        #region PRIVATE
        #region GESTION DES EVENEMENTS

        /// <summary>
        /// When a valid row with a non-null line is selected, the display switches to the currency
        /// of that line's store and _Lastselect is set. The purchase plan is then requested for the
        /// document's collections and dates, the line's store, the current filter choices and the
        /// four criterion levels.
        /// </summary>
        private void browseQte_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browseQte.SelectValide())
            {
                var _ligne = (MetierEntrer.Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;
                // Rows whose Tag is null leave the currency, _Lastselect and the plan unchanged.
                if (_ligne == null)
                {
                    return;
                }
                // The store is looked up by its number as a string. The same currency is handed to
                // both information panels so their amounts use one unit.
                _CurrentMonnaie = _Magasins.GetCMagasin(_ligne.No_Magasin.ToString()).Monnaie;
                vInfosRenta.SetMonnaie(_CurrentMonnaie);
                vAfficheurDonnee.SetMonnaie(_CurrentMonnaie);
                _Lastselect = _ligne;
                // Envoi du plan d'achat
                InfoPlan.LecturePlan(this.FindForm(), InfoPlan.PlanAchatDefaut, _DatasCdeRec.MetierEntrer.GetAllNoCollection().ToString(), _DatasCdeRec.MetierEntrer.GetAllDateEnt(), _ligne.No_Magasin.ToString(), avRechMarque.Choix, avRechFileRFS.Choix, avRechFileCat1.Choix, avRechFileCat2.Choix, avRechFileCat3.Choix, avRechFileCat4.Choix,
                                        _ligne.CritMod.No_Niveau1.ToString(), _ligne.CritMod.No_Niveau2.ToString(), _ligne.CritMod.No_Niveau3.ToString(), _ligne.CritMod.No_Niveau4.ToString());
            }
        }

        /// <summary>
        /// Works in two phases. First, on the quantity or price tab, it sends the purchase plan for
        /// the line selected in that tab's grid. Second, it regenerates and focuses the grid of the
        /// tab now shown, or refreshes the information tabs from _Lastselect.
        /// </summary>
        private void VTabSaisie_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (vTabSaisie.SelectedTab == vTabQte || vTabSaisie.SelectedTab == vTabPrix)
            {
                // ligne stays null when the shown grid has no valid selection, and the plan
                // request is then skipped.
                MetierEntrer.Ligne ligne = null;
                if (vTabSaisie.SelectedTab == vTabQte)
                {
                    if (browseQte.SelectValide())
                        ligne = (MetierEntrer.Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;
                }
                if (vTabSaisie.SelectedTab == vTabPrix)
                {
                    if (browsePrix.SelectValide())
                        ligne = (MetierEntrer.Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
                }
                
                if (ligne != null)
                {
                    // Both branches send identical arguments. Only the grid that ligne was taken
                    // from differs.
                    if (vTabSaisie.SelectedTab == vTabPrix)
                    {
                        // Envoi du plan d'achat
                        InfoPlan.LecturePlan(this.FindForm(), InfoPlan.PlanAchatDefaut, _DatasCdeRec.MetierEntrer.GetAllNoCollection().ToString(), _DatasCdeRec.MetierEntrer.GetAllDateEnt(), ligne.No_Magasin.ToString(), avRechMarque.Choix, avRechFileRFS.Choix, avRechFileCat1.Choix, avRechFileCat2.Choix, avRechFileCat3.Choix, avRechFileCat4.Choix,
                                                ligne.CritMod.No_Niveau1.ToString(), ligne.CritMod.No_Niveau2.ToString(), ligne.CritMod.No_Niveau3.ToString(), ligne.CritMod.No_Niveau4.ToString());
                    }
                    else //Deuxième onglet saisie qte
                    {
                        // Envoi du plan d'achat
                        InfoPlan.LecturePlan(this.FindForm(), InfoPlan.PlanAchatDefaut, _DatasCdeRec.MetierEntrer.GetAllNoCollection().ToString(), _DatasCdeRec.MetierEntrer.GetAllDateEnt(), ligne.No_Magasin.ToString(), avRechMarque.Choix, avRechFileRFS.Choix, avRechFileCat1.Choix, avRechFileCat2.Choix, avRechFileCat3.Choix, avRechFileCat4.Choix,
                                            ligne.CritMod.No_Niveau1.ToString(), ligne.CritMod.No_Niveau2.ToString(), ligne.CritMod.No_Niveau3.ToString(), ligne.CritMod.No_Niveau4.ToString());
                    }

 

                }
            }
            // Each switch to the price or quantity tab regenerates that grid, so it reflects
            // changes made elsewhere. The two information tabs instead re-initialise their figures
            // from _Lastselect and stay as they are if no line has been selected yet.
            if (vTabSaisie.SelectedTab == vTabPrix)
            {
                browsePrix.GeneListeNonThread();
                browsePrix.Focus();
            }
            else if (vTabSaisie.SelectedTab == vTabQte)
            {
                browseQte.GeneListeNonThread();
                browseQte.Focus();
            }
            else if (vTabSaisie.SelectedTab == tabPageInfosGen)
            {
                if (_Lastselect != null)
                {
                    _ReInitFiguresFields(_Lastselect);
                }

            }
            else if (vTabSaisie.SelectedTab == vTabPageInfoRenta)
            {
                if (_Lastselect != null)
                {
                    _ReInitFiguresFields(_Lastselect);
                }
            }
        }
        /// <summary>
        /// SetPrixUnitaire receives true only when no CritMod of the model has Pm set. The scan
        /// stops at the first one that does. An empty criterion list also gives true.
        /// </summary>
        private void _InitPrixUnique()
        {
            bool isOnlyUniquePm = true;
            foreach (MetierModele.CritMod crit in _InfoSaisieCdeRec.Modele.GetCritMods())
            {
                if (crit.Pm)
                {
                    isOnlyUniquePm = false;
                    break;
                }
            }

            browsePrix.SetPrixUnitaire(isOnlyUniquePm);
        }

        /// <summary>
        /// Configures the second-currency columns of the price grid. It returns without touching
        /// the grid when _Magasins is null.
        /// </summary>
        private void _InitBrowsePrix()
        {
            if (_Magasins == null)
            {
                return;
            }
            _InitPrixUnique();
            // Without the header currency, the stores' single shared second currency is cached in
            // _UniqueSecondCurrency when there is one. A null result keeps the previous cached
            // value.
            if (!_bUseEnteteCurrency)
            {
                if (_Magasins.IsThereUniqueSecondCurrency())
                {
                    if (_Magasins.GetUniqueSecondCurrency() != null)
                    {
                        _UniqueSecondCurrency = _Magasins.GetUniqueSecondCurrency();
                    }
                }
            }

            bool thereIsASeconCurrency;
            // With the header currency, the cached currency is pushed into the stores and the
            // second-currency columns are always shown. Otherwise they are shown only when at
            // least one store has a second currency.
            if (_bUseEnteteCurrency)
            {
                _Magasins.UpdateSecondCurrency(_UniqueSecondCurrency);
                thereIsASeconCurrency = true;
            }
            else
            {
                thereIsASeconCurrency = _Magasins.IsThereAtLeastASecondCurrency();
            }

            browsePrix.SetPrixSecondMonnaie(thereIsASeconCurrency);

        }

        /// <summary>
        /// Appends price rows to ItemsTrie. The whole build runs through Invoke, so it happens on
        /// the form's thread, and under MutexObj. Every row has Columns.Count + 1 cells: cell 0
        /// holds the store fields with the line in its Tag, cell 1 the criterion levels, cell 2 the
        /// size, and the extra last cell the Detail.
        /// </summary>
        private void _ConstructionBrowsePrix(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
        {
            if (IsNotInitGrille())
            {
                return;
            }
            Invoke(new ThreadStart(() =>
           {
               lock (MutexObj)
               {
                   if (_Magasins != null)
                   {
                       // Pre-pass: for supplier order documents, it records whether any line is a
                       // primary key. The answer decides below whether non-Pm lines with a
                       // No_CritMod are hidden.
                       bool PrimaryKeyExist = false;
                       foreach (MetierEntrer.Ligne laLigne in _DatasCdeRec.MetierEntrer.GetLignes())
                       {
                           if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == MetierEntrer.TypeDocumentRepartition.enCommandeFournisseur)
                           {
                               if (laLigne.IsPrimaryKey)
                               {
                                   PrimaryKeyExist = true;
                                   break;
                               }
                           }
                       }
                       foreach (MetierEntrer.Ligne laLigne in _DatasCdeRec.MetierEntrer.GetLignes())
                       {
                           // A null _FilterCrit shows every line. Otherwise only lines whose
                           // CritMod Magic equals the filter's are kept.
                           if (_FilterCrit == null || _FilterCrit.MagicCritMod.Magic == laLigne.CritMod.MagicCritMod.Magic)
                           {
                               // Lines under elLotOQuarantaine never get a price row.
                               if (laLigne.CritMod.Quarantaine != TypeQuarantaine.elLotOQuarantaine)
                               {
                                   if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == MetierEntrer.TypeDocumentRepartition.enCommandeFournisseur)
                                   {
                                       // Only when the supplier order has no primary-key line are
                                       // lines that have a No_CritMod and Pm false skipped.
                                       if (!PrimaryKeyExist)
                                       {
                                           if (laLigne.CritMod.No_CritMod != null && laLigne.CritMod.Pm == false)
                                           {
                                               continue;
                                           }
                                       }
                                   }

                                   // An empty _FilterNoMag turns the store filter off. Otherwise
                                   // the comparison is against the store number as a string.
                                   if (_FilterNoMag != "")
                                   {
                                       if (laLigne.No_Magasin.ToString() != _FilterNoMag)
                                       {
                                           continue;
                                       }
                                   }

                                   // Lines flagged EnteteAnnulation produce no rows.
                                   if (!laLigne.EnteteAnnulation)
                                   {
                                       BListViewItem monItem = null;
                                       CMagasin infoMagasin = _Magasins.GetCMagasin(laLigne.No_Magasin.ToString());
                                       // Within one line, a detail is skipped when it has no size.
                                       // It is also skipped when it is a non-primary-key existing
                                       // article of a Pm line in a supplier order, or when its
                                       // size is not IsLibelle.
                                       foreach (MetierEntrer.Detail detail in laLigne.GetDetails())
                                       {
                                           MetierModele.Taille taille = detail.GetTaille();
                                           if (taille == null)
                                           {
                                               continue;
                                           }

                                           if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == MetierEntrer.TypeDocumentRepartition.enCommandeFournisseur && !detail.IsPrimaryKey && detail.IsArticleExist && laLigne.CritMod.Pm)
                                           {
                                               continue;
                                           }

                                           if (!taille.IsLibelle)
                                           {
                                               continue;
                                           }


                                           // The extra cell past the visible columns stores the
                                           // Detail for _SetPriceAppearance and
                                           // _RecalculPrixRevientPrix.
                                           monItem = new BListViewItem(browsePrix.Columns.Count + 1);
                                           ItemsTrie.Add(monItem);
                                           //Pour apparence grisée

                                           if (!_IsForceSaisiePrix() || !_IsCreateModele())
                                           {
                                               // _SetPriceAppearance, called for every row below,
                                               // overwrites the appearance of all visible cells.
                                               // Only the extra Detail cell keeps the value set
                                               // here.
                                               for (int i = 0; i < monItem.data.Length; i++)
                                                   monItem.data[i].Apparence = (int)BCell.ApparenceCell.cellReadOnly;
                                           }

                                           //F_UTILISATEUR
                                           monItem.data[0].donnee = new object[] {
                                                       infoMagasin.OrderMagasin,
                                                       infoMagasin.Code_Magasin,
                                                       infoMagasin.Nom,
                                                       infoMagasin.Ville,
                                                       infoMagasin.Nom_Societe};
                                           // This Tag is read back by browsePrix_ValideEdit and by
                                           // _SetPriceAppearance.
                                           monItem.data[0].Tag = laLigne;
                                           //CRITMOD
                                           monItem.data[1].donnee = new object[] {
                                                           laLigne.CritMod.Niveau1,
                                                           laLigne.CritMod.Niveau2,
                                                           laLigne.CritMod.Niveau3,
                                                           laLigne.CritMod.Niveau4
                                                   };

                                           // The free quantity shown is the line's free quantity
                                           // for this detail's size.
                                           monItem.data[browsePrix.PrixQteGratuit.Index].donnee = browsePrix.GetQte(laLigne.ReturnQteGratuite(taille));
                                           // Currency 1 uses the store's main currency. Currency 2
                                           // uses its secondary currency, or an empty symbol when
                                           // there is none, so the second-currency cells still get
                                           // their arrays.
                                           _CalculPrixFormat(monItem, detail, infoMagasin.Monnaie.GetPariteSymbole(), browsePrix.PrixPCF.Index, browsePrix.PrixPA.Index,
                                                                  browsePrix.PrixPV.Index, browsePrix.PrixMultBrut.Index, browsePrix.PrixMultNet.Index, 1);
                                           if (infoMagasin.MonnaieSecondaire != null)
                                           {
                                               _CalculPrixFormat(monItem, detail, infoMagasin.MonnaieSecondaire.GetPariteSymbole(), browsePrix.PrixPCF2.Index, browsePrix.PrixPA2.Index,
                                                                    browsePrix.PrixPV2.Index, browsePrix.PrixMultBrut2.Index, browsePrix.PrixMultNet2.Index, 2);
                                           }
                                           else
                                           {
                                               _CalculPrixFormat(monItem, detail, "", browsePrix.PrixPCF2.Index, browsePrix.PrixPA2.Index,
                                                                   browsePrix.PrixPV2.Index, browsePrix.PrixMultBrut2.Index, browsePrix.PrixMultNet2.Index, 2);
                                           }

                                           monItem.data[this.browsePrix.Columns.Count].donnee = detail;
                                           // Pm lines give one row per qualifying size, with the
                                           // Taille kept in cell 2's Tag for edits.
                                           if (laLigne.CritMod.Pm)
                                           {
                                               monItem.data[2].donnee = new object[] {
                                                           taille.OrdreTaille,
                                                           taille.LibTaille};
                                               monItem.data[2].Tag = taille;

                                               _SetPriceAppearance(monItem);
                                           }
                                           else
                                           {
                                               // Non-Pm lines give a single row with a blank size
                                               // and a null Tag. The break ends the detail loop
                                               // after the first qualifying detail, and that row's
                                               // prices come from line averages in
                                               // _CalculPrixFormat.
                                               monItem.data[2].donnee = new object[] { 0, "" };
                                               monItem.data[2].Tag = null;

                                               _SetPriceAppearance(monItem);
                                               break;
                                           }
                                       }
                                   }
                               }
                           }
                       }
                   }
               }
           }));

        }


        /// <summary>
        /// Fills the PCF, PA, PV and DerPA amount cells, each as a two-element array [amount,
        /// symbol], and the gross and net multiplier cells, each as a plain decimal, for one
        /// currency. Type 1 or 2 selects it. Amounts start at 0 and multipliers at
        /// vNumericFournMulti.Value, and these defaults stay when Detail is null. The DerPA column
        /// has no second-currency variant, so each call rewrites it and the last call's values
        /// remain.
        /// </summary>
        private void _CalculPrixFormat(BListViewItem Ligne, MetierEntrer.Detail Detail, string Symbole, int PrixPCFIndex, int PrixPAIndex, int PrixPVIndex,
                                       int PrixMultBrutIndex, int PrixMultNetIndex, int Type)
        {
            Ligne.data[PrixPCFIndex].Donnees = new object[2];
            Ligne.data[PrixPAIndex].Donnees = new object[2];
            Ligne.data[PrixPVIndex].Donnees = new object[2];
            Ligne.data[browsePrix.PrixDerPA.Index].Donnees = new object[2];

            ((object[])Ligne.data[PrixPCFIndex].Donnees)[0] = 0;
            Ligne.data[PrixMultBrutIndex].donnee = vNumericFournMulti.Value;

            ((object[])Ligne.data[PrixPAIndex].Donnees)[0] = 0;
            ((object[])Ligne.data[browsePrix.PrixDerPA.Index].Donnees)[0] = 0;
            Ligne.data[PrixMultNetIndex].donnee = vNumericFournMulti.Value;

            ((object[])Ligne.data[PrixPVIndex].Donnees)[0] = 0;

            ((object[])Ligne.data[PrixPAIndex].Donnees)[1] = Symbole;
            ((object[])Ligne.data[browsePrix.PrixDerPA.Index].Donnees)[1] = Symbole;
            ((object[])Ligne.data[PrixPCFIndex].Donnees)[1] = Symbole;
            ((object[])Ligne.data[PrixPVIndex].Donnees)[1] = Symbole;

            if (Detail != null)
            {
                // Non-Pm rows show averages over the whole line, taken in the currency chosen by
                // Type.
                if (!Detail.Ligne.CritMod.Pm)
                {
                    decimal PVMoyen = Detail.Ligne.GetAveragePV(Type);
                    decimal PCFMoyen = Detail.Ligne.GetAveragePCF(Type);

                    decimal PrixMutlBrut = vNumericFournMulti.Value;
                    decimal PrixMutlNet = vNumericFournMulti.Value;

                    // Gross multiplier is the average PV divided by the average PCF, not rounded.
                    // For example 120 / 50 gives 2.4. A zero PCF keeps the default multiplier.
                    if (PCFMoyen != 0)
                    {
                        PrixMutlBrut = PVMoyen / PCFMoyen;
                    }

                    if (_DatasCdeRec.ActiveCoefPA)
                    {
                        // The coefficient is the document's PA coefficient times the free-quantity
                        // coefficient for the current checkbox state. PA is then derived from PCF:
                        // with PCF 50 and a coefficient of 1.2, PA shows 60 and the net multiplier
                        // is 120 / 50 / 1.2 = 2, not rounded.
                        decimal CoefQteGratuite = Detail.MetierEntrer.GetAllCoefPa() * Detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, Detail);

                        if (PCFMoyen != 0 && CoefQteGratuite != 0)
                        {
                            PrixMutlNet = PVMoyen / PCFMoyen / CoefQteGratuite;
                        }
                        ((object[])Ligne.data[PrixPAIndex].Donnees)[0] = PCFMoyen * CoefQteGratuite;
                    }
                    else
                    {
                        // Without ActiveCoefPA, PA is the line's own average, and the net
                        // multiplier is PV / PA rounded to two decimals. For example 120 / 45
                        // gives 2.67.
                        decimal PAMoyen = Detail.Ligne.GetAveragePA(Type);

                        if (PAMoyen != 0)
                        {
                            PrixMutlNet = Math.Round(PVMoyen / PAMoyen, 2);
                        }

                        ((object[])Ligne.data[PrixPAIndex].Donnees)[0] = PAMoyen;
                    }
                    ((object[])Ligne.data[browsePrix.PrixDerPA.Index].Donnees)[0] = Detail.Ligne.GetAverageDerPA();
                    ((object[])Ligne.data[PrixPCFIndex].Donnees)[0] = PCFMoyen;
                    Ligne.data[PrixMultBrutIndex].donnee = PrixMutlBrut;
                    Ligne.data[PrixMultNetIndex].donnee = PrixMutlNet;
                    ((object[])Ligne.data[PrixPVIndex].Donnees)[0] = PVMoyen;
                }
                else
                {
                    // Pm rows show the detail's own values, with the second-currency fields used
                    // when Type is 2. The multipliers come from the Detail itself.
                    decimal PCF = Detail.PCF;
                    decimal PA = Detail.PA;
                    decimal PV = Detail.PV;
                    if (Type == 2)
                    {
                        PCF = Detail.PCF2;
                        PA = Detail.PA2;
                        PV = Detail.PV2;
                    }
                    if (_DatasCdeRec.ActiveCoefPA)
                    {
                        decimal CoefQteGratuite = Detail.MetierEntrer.GetAllCoefPa() * Detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, Detail);
                        ((object[])Ligne.data[PrixPAIndex].Donnees)[0] = PCF * CoefQteGratuite;
                        Ligne.data[PrixMultNetIndex].donnee = Detail.MultNet(CoefQteGratuite, Type);
                    }
                    else
                    {
                        ((object[])Ligne.data[PrixPAIndex].Donnees)[0] = PA;
                        Ligne.data[PrixMultNetIndex].donnee = Detail.MultNet(Type);
                    }

                    ((object[]) Ligne.data[browsePrix.PrixDerPA.Index].Donnees)[0] = Detail.DerPA;
                    Ligne.data[PrixMultBrutIndex].donnee = Detail.MultBrut(Type);
                    ((object[])Ligne.data[PrixPCFIndex].Donnees)[0] = PCF;
                    ((object[])Ligne.data[PrixPVIndex].Donnees)[0] = PV;
                }
            }
        }

        /// <summary>
        /// Acts only when the grid is initialised and the edit control validates. An edit to the
        /// free-quantity column stores the quantity for the row's size and recomputes PA. Any other
        /// column goes to UpdatePrices with the entered value.
        /// </summary>
        private void browsePrix_ValideEdit(object sender, EventArgsEdit e)
        {
            if (IsNotInitGrille())
            {
                return;
            }
            BColumnHeader Colonne = e.Column;
            ControlSaisie ctrlSaisie = e.ControlSaisie;

            if (ctrlSaisie.OnValidating())
            {
                MetierEntrer.Ligne laligne = (MetierEntrer.Ligne)browsePrix.Items[e.Ligne].data[0].Tag;

                // The free-quantity branch returns early, so it leaves _Lastselect and the
                // second-currency entry state unchanged.
                if (Colonne.TypeSaisie == (int)TelleLio.TYPESAISIE.TYPEGRATUIT)
                {
                    // The control's Donnee is an array, and its first element is converted to an
                    // integer quantity.
                    laligne.SaisieQteGratuite((MetierModele.Taille)browsePrix.Items[e.Ligne].data[2].Tag, System.Convert.ToInt32(((object[])ctrlSaisie.Donnee)[0]), vCheckGratuit.Checked);
                    _RecalculPrixRevientPrix();
                    return;
                }
                else
                {

                    // Pm rows pass their size from cell 2's Tag to UpdatePrices. Non-Pm rows pass
                    // null, since their row has no size.
                    if (laligne.CritMod.Pm)
                    {
                        MetierModele.Taille taille = (MetierModele.Taille)browsePrix.Items[e.Ligne].data[2].Tag;

                        if (ctrlSaisie is AvRControlMonetaire)
                        {
                            // Monetary controls hold [amount, symbol], so only the first element
                            // is the value.
                            decimal Value = System.Convert.ToDecimal((ctrlSaisie.Donnee as object[])[0]);

                            UpdatePrices(Colonne, laligne, taille, ref Value, e.Ligne);
                        }
                        else if (ctrlSaisie is AvRControlNumerique)
                        {
                            decimal Value = System.Convert.ToDecimal(ctrlSaisie.Donnee);

                            UpdatePrices(Colonne, laligne, taille, ref Value, e.Ligne);

                            // For numeric controls, the value as UpdatePrices left it in the ref
                            // parameter is written back into the control. Monetary controls are
                            // not written back.
                            ctrlSaisie.Donnee = Value;
                        }

                    }
                    else
                    {
                        if (ctrlSaisie is AvRControlMonetaire)
                        {
                            decimal Value = System.Convert.ToDecimal((ctrlSaisie.Donnee as object[])[0]);

                            UpdatePrices(Colonne, laligne, null, ref Value, e.Ligne);
                        }
                        else if (ctrlSaisie is AvRControlNumerique)
                        {
                            decimal Value = System.Convert.ToDecimal(ctrlSaisie.Donnee);

                            UpdatePrices(Colonne, laligne, null, ref Value, e.Ligne);

                            ctrlSaisie.Donnee = Value;
                        }
                    }
                }
                _Lastselect = laligne;
                // Second-currency entry is switched on or off by whether the line's store has a
                // second currency. The result of that test is negated before it is passed.
                browsePrix.SetSaisieSecondMonnaie(!_Magasins.IsThereASecondCurrency(laligne.No_Magasin.ToString()));
            }
        }

        private void vCheckGratuit_CheckedChanged(object sender, EventArgs e)
        {
            _RecalculPrixRevientPrix();
        }

        /// <summary>
        /// Runs only with ActiveCoefPA. For each price row it recomputes the coefficient from the
        /// current checkbox, then writes PA = PCF × coefficient and net multiplier = round(PV / PCF
        /// / coefficient, 2) for both currencies. PA and PA2 are also stored into the Detail. For
        /// example PCF 40, PV 100 and coefficient 1.25 give PA 50 and net 2.00.
        /// </summary>
        private void _RecalculPrixRevientPrix()
        {
            //Calcul des nouveaux valeurs pour les prix de revient et les pv
            if (_DatasCdeRec.ActiveCoefPA)
            {
                foreach (BListViewItem item in browsePrix.Items)
                {
                    // For a non-Pm row this is the first qualifying detail of the line, so only
                    // that Detail's PA fields are updated.
                    MetierEntrer.Detail detail = (MetierEntrer.Detail)item.data[this.browsePrix.Columns.Count].donnee;
                    decimal CoefQteGratuite = detail.MetierEntrer.GetAllCoefPa() * detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, detail);
                    decimal PrixPCF = System.Convert.ToDecimal(((object[])item.data[this.browsePrix.PrixPCF.Index].Donnees)[0]);
                    decimal PrixPv = System.Convert.ToDecimal(((object[])item.data[this.browsePrix.PrixPV.Index].Donnees)[0]);
                    decimal PrixMultiplicateur = vNumericFournMulti.Value;
                    decimal PrixPCF2 = default(decimal);
                    decimal PrixPV2 = default(decimal);

                    // A failure reading the second-currency cells is swallowed and leaves both at
                    // 0. That gives PA2 = 0 and the default second multiplier.
                    try
                    {
                        PrixPCF2 = System.Convert.ToDecimal(((object[])item.data[this.browsePrix.PrixPCF2.Index].Donnees)[0]);
                        PrixPV2 = System.Convert.ToDecimal(((object[])item.data[this.browsePrix.PrixPV2.Index].Donnees)[0]);

                    }
                    catch { }

                    decimal PrixMultiplicateur2 = vNumericFournMulti.Value;

                    // When PCF or the coefficient is zero, the multiplier falls back to
                    // vNumericFournMulti.Value.
                    if (PrixPCF != 0 && CoefQteGratuite != 0)
                    {
                        PrixMultiplicateur = Math.Round(PrixPv / PrixPCF / CoefQteGratuite, 2);
                    }

                    if (PrixPCF2 != 0 && CoefQteGratuite != 0)
                    {
                        PrixMultiplicateur2 = Math.Round(PrixPV2 / PrixPCF2 / CoefQteGratuite, 2);
                    }

                    item.data[this.browsePrix.PrixMultNet.Index].donnee = PrixMultiplicateur;
                    ((object[])item.data[this.browsePrix.PrixPA.Index].Donnees)[0] = PrixPCF * CoefQteGratuite;

                    ((object[])item.data[this.browsePrix.PrixPA2.Index].Donnees)[0] = PrixPCF2 * CoefQteGratuite;
                    item.data[this.browsePrix.PrixMultNet2.Index].donnee = PrixMultiplicateur2;

                    detail.PA = PrixPCF * CoefQteGratuite;
                    detail.PA2 = PrixPCF2 * CoefQteGratuite;

                    // When the coefficient differs from 1, the PA column of the quantity grid is
                    // revealed if it is hidden and _Affiliation is false.
                    if (CoefQteGratuite != 1 && browseQte.QtePA.IsCacher() && !_Affiliation)
                    {
                        browseQte.QtePA.NonVisible = false;
                        browseQte.QtePA.Montrer();
                    }
                }

                if (browsePrix.SelectValide())
                {
                    // The selected row's reference object is cast to a Detail, and its line
                    // becomes _Lastselect.
                    var det = (MetierEntrer.Detail)browsePrix.ChampDeReference;
                    if (det != null)
                        _Lastselect = det.Ligne;
                }
                browsePrix.Invalidate();
            }
        }

        /// <summary>
        /// The quantity-grid counterpart of _RecalculPrixRevientPrix, for one currency only. Only
        /// rows whose Tag is the integer 4 are recomputed, and rows with a null Tag are skipped.
        /// The coefficient is computed per line, with null as the third argument. No value is
        /// written back to the business objects here.
        /// </summary>
        private void _RecalculPrixRevientQte()
        {
            //Calcul des nouveaux valeurs pour les prix de revient et les pv
            if (_DatasCdeRec.ActiveCoefPA)
            {
                foreach (BListViewItem item in browseQte.Items)
                {
                    var detail = (MetierEntrer.Ligne)item.data[0].Tag;
                    object o = item.Tag;
                    // The unboxing cast throws if a non-null Tag is not an int.
                    if (o != null && (int) o == 4)
                    {
                        decimal CoefQteGratuite = detail.MetierEntrer.GetAllCoefPa()*
                                                  detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked,
                                                                                            detail, null);
                        decimal PrixPCF =
                            System.Convert.ToDecimal(((object[]) item.data[this.browseQte.QtePCF.Index].Donnees)[0]);
                        decimal PrixPv =
                            System.Convert.ToDecimal(
                                ((object[]) item.data[this.browseQte.QtePVTTC.Index].Donnees)[0]);
                        // Same fallback as the price grid: a zero PCF or coefficient keeps
                        // vNumericFournMulti.Value. Otherwise PV / PCF / coefficient is rounded to
                        // two decimals.
                        decimal PrixMultiplicateur = vNumericFournMulti.Value;
                        if (PrixPCF != 0 && CoefQteGratuite != 0)
                        {
                            PrixMultiplicateur = Math.Round(PrixPv/PrixPCF/CoefQteGratuite, 2);
                        }

                        item.data[this.browseQte.QteMultiNet.Index].donnee = PrixMultiplicateur;
                        ((object[]) item.data[this.browseQte.QtePA.Index].Donnees)[0] = PrixPCF*CoefQteGratuite;

                        if (CoefQteGratuite != 1 && browseQte.QtePA.IsCacher() && !_Affiliation)
                        {
                            browseQte.QtePA.NonVisible = false;
                            browseQte.QtePA.Montrer();
                        }
                    }
                }
                if (browseQte.SelectValide())
                {
                    var ligne = (MetierEntrer.Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;
                    _Lastselect = ligne;
                }
                browseQte.Invalidate();
            }
        }

        #endregion
        #region COLORIAGE GRILLE

        /// <summary>
        /// Chooses one appearance for all visible cells of a price row. When price entry is forced,
        /// the row is editable while creating a model, for a non-Pm line with at least one detail,
        /// or for a Pm row with a Detail; otherwise the appearance stays at 0. When price entry is
        /// not forced, the row is editable only if a relevant detail has a positive quantity, and
        /// read-only otherwise.
        /// </summary>
        private void _SetPriceAppearance(BListViewItem item)
        {
            bool forceSaisiePrix = _IsForceSaisiePrix();
            int appearance = 0;

            MetierEntrer.Ligne laLigne = (MetierEntrer.Ligne)item.data[0].Tag;
            MetierEntrer.Detail detail = (MetierEntrer.Detail)item.data[this.browsePrix.Columns.Count].donnee;

            if (forceSaisiePrix)
            {
                if (_IsCreateModele())
                {
                    appearance = (int)BCell.ApparenceCell.cell;
                }
                else if ((laLigne.CritMod.Pm == false && laLigne.GetDetails().Count > 0) || (laLigne.CritMod.Pm && detail != null))
                {
                    appearance = (int)BCell.ApparenceCell.cell;
                }
            }
            else
            {
                // A Pm row looks only at its own Detail's quantity.
                if (laLigne.CritMod.Pm && detail != null)
                {
                    if (detail.Qte > 0)
                    {
                        appearance = (int)BCell.ApparenceCell.cell;
                    }
                    else
                    {
                        appearance = (int)BCell.ApparenceCell.cellReadOnly;
                    }
                }
                else
                {
                    // A non-Pm row is editable if any detail of its line has a positive quantity.
                    // A line with no details gives read-only.
                    bool foundDetail = false;
                    foreach (MetierEntrer.Detail det in laLigne.GetDetails())
                    {
                        if (det.Qte > 0)
                        {
                            foundDetail = true;
                            break;
                        }
                    }

                    if (foundDetail)
                    {
                        appearance = (int)BCell.ApparenceCell.cell;
                    }
                    else
                    {
                        appearance = (int)BCell.ApparenceCell.cellReadOnly;
                    }
                }
            }

            for (int i = 0; i < this.browsePrix.Columns.Count; i++)
                item.data[i].Apparence = appearance;

            // The whole grid is invalidated once for each row styled, since this runs once per row
            // during the build.
            browsePrix.Invalidate();
        }
        #endregion
        #endregion
    }
}
