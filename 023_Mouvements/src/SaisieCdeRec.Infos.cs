/*
 * Drives the price, quantity and info grids of the purchase-order entry form and the
 * purchase-price and profitability display beside them. Price handlers read the selected row of
 * browsePrix, whose column 0 tag holds the Ligne and column 2 tag the Taille. They rewrite that
 * line's per-size sale prices and then regenerate browsePrix and browseQte. The propagation
 * handlers hand the work to SGBDM.Action under MutexObj, the same lock _ConstructionBrowseInfos
 * holds while reading lines, and refresh the grids in the completion delegate. Second-currency
 * prices are only recomputed once InitParite has set _UniqParite. The vAfficheurDonnee totals grow
 * by quantity deltas, so each change must be reported exactly once.
 */
using System;
using static norteRo.Metier.Mouvement.MetierModele;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using LanveTo;
using AvForm;
using AvTextBox;
using Browse;
using LienSGBDM;
using DesignProgress;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using LoadResources;
using TemplateRecord;
using Parametre;
using Mouvements.Utilitaires;
using Mouvements.SaisieLignes;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierEntrer;
using RepClient;
using norteRo.Metier.BaseSetup;

namespace Mouvements
{
	/// <summary>
	/// Lance la saisie des mouvements achats
	/// </summary>
	internal partial class SaisieCdeRec : RecordMetier
	{
		#region Handlers
		private void vButtonUnique_Click(object sender, EventArgs e)
		{
			// Yes copies the selected size's PV and PV2 to every size that has a quantity. No
			// replaces PV with the average PCF of those sizes times the multiplier. Cancel changes
			// nothing but still refreshes the grids.
			DialogResult Resultat=MessageBox.Show(LoadPack.Translate("Voulez-vous que le prix de vente sélectionné soit le prix de vente pour toutes les tailles (Oui) ou soit le prix de vente moyen (Non) ?"),LoadPack.Translate("Passer en prix uniques ?"),MessageBoxButtons.YesNoCancel,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
			Ligne li = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
			Taille taille = (Taille) browsePrix.Items[browsePrix.Selected].data[2].Tag;
			// The selected size's detail is the source of the copied prices in the Yes case.
			Detail detail = li.GetDetail(taille.No_LibTaille.Value);

			switch (Resultat)
			{
				case DialogResult.Yes:
					foreach (Detail d in li.GetDetails())
					{
						if (d.Qte>0)
						{
							d.PV = detail.PV;
							d.PV2 = detail.PV2;
						}
					}
					break;
				case DialogResult.No:
					// Example: sizes with quantity and PCF 10, 12 and 14 give prixT 36, i 3 and
					// PrixMoyen 12. With a multiplier of 2 each such size gets PV 24 before
					// rounding. Sizes with Qte 0 are neither counted nor changed.
					decimal prixT=0;
					int i=0;
					foreach (Detail d in li.GetDetails())
					{
						if (d.Qte>0)
						{
							prixT += d.PCF;
							i += 1;
						}
					}
					decimal PrixMoyen=0;
					// When no size has a quantity the average stays 0, and the loop below changes
					// nothing because it uses the same Qte filter.
					if (i>0)
						PrixMoyen = prixT / i;

					foreach (Detail d in li.GetDetails())
					{
						if (d.Qte>0)
						{
							d.PV = _Arrondi.Round(PrixMoyen * vNumericFournMulti.Value , d.MetierEntrer.GetRound());
							// PV2 is derived from PV only when a currency pair exists, and then
							// only if PV2 is still 0 or the synchronized-currencies setting is on.
							// Otherwise the typed second-currency price is kept.
							if (_UniqParite != null)
							{
								if (((d.PV2 == 0) || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone))
								{
									d.PV2 = _UniqParite.Monnaie1ToMonnaie2(d.PV, d.MetierEntrer.GetRound());
								}
							}
						}
					}
					break;
				case DialogResult.Cancel :
					break;
			}
			// Both grids are regenerated even after Cancel.
			browsePrix.GeneListeNonThread();	
			browseQte.GeneListeNonThread();	
		}

		private void vButtonProgressif_Click(object sender, EventArgs e)
		{
			Ligne li = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
			Taille taille = (Taille) browsePrix.Items[browsePrix.Selected].data[2].Tag;
			Detail detail = li.GetDetail(taille.No_LibTaille.Value);

			// The start is the first non-zero PCF × multiplier among sizes with a quantity, and
			// the end is the last one. The step spreads the difference evenly. Example: PCF 10, 11
			// and 16 with multiplier 2 give start 20, end 32, i 3 and step 6, so PV becomes 20, 26
			// and 32.
			decimal PrixDebut=0;
			decimal PrixFin=0;
			int i=0;
			foreach (Detail d in li.GetDetails())
			{
				if (d.Qte>0)
				{
					if (PrixDebut == 0)
					{
						PrixDebut = d.PCF * vNumericFournMulti.Value;
					}
					PrixFin = d.PCF * vNumericFournMulti.Value;
					i++;
				}
			}

			decimal CalProgressif = 0;
			// With a single sized quantity, i - 1 is 0, so the step stays 0 and that size simply
			// gets the start price.
			if ((i - 1) > 0)
				CalProgressif = (PrixFin - PrixDebut) / (i-1);
			
			decimal PrixEnCours = 0;
			bool premier = true;
			foreach (Detail d in li.GetDetails())
			{
				if (d.Qte>0)
				{
					// The first size takes the starting price, the later sizes add the step.
					if (premier)
					{
						PrixEnCours = PrixDebut;
						// Rounding here uses _DatasCdeRec's rounding setting, while the PV2
						// conversion uses the detail's own setting.
						d.PV = _Arrondi.Round(PrixEnCours,_DatasCdeRec.MetierEntrer.GetRound());
						if (_UniqParite != null)
						{
							if (((d.PV2 == 0) || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone))
							{
								d.PV2 = _UniqParite.Monnaie1ToMonnaie2(d.PV, d.MetierEntrer.GetRound());
							}
						}
					}
					else
					{						
						d.PV = _Arrondi.Round(PrixEnCours + CalProgressif,_DatasCdeRec.MetierEntrer.GetRound());
						if (_UniqParite != null)
						{
							if (((d.PV2 == 0) || Parametre.CurrentUser.Params.LocalComportement.MonnaiesSynchrone))
							{
								d.PV2 = _UniqParite.Monnaie1ToMonnaie2(d.PV, d.MetierEntrer.GetRound());
							}
						}
						// PrixEnCours accumulates the unrounded step, so rounding errors do not
						// add up across sizes.
						PrixEnCours += CalProgressif;
					}
					premier = false;
				}
			}
			browseQte.GeneListeNonThread();	
			browsePrix.GeneListeNonThread();	
		}

		private void browsePrix_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The unique and progressive buttons are only enabled for lines whose CritMod.Pm is
			// set. The plan fields are then reloaded from the selected line's store and level
			// criteria and the current search choices.
			if (browsePrix.SelectValide())
			{
				//CritMod courant
				Ligne li = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
				if (li.CritMod.Pm)
				{
					vButtonUnique.Enabled = true;
					vButtonProgressif.Enabled = true;
				}
				else
				{
					vButtonUnique.Enabled = false;
					vButtonProgressif.Enabled = false;
				}

				//MAJ des EditText
				PlanAchat.InfoPlan.LecturePlan(FindForm(), PlanAchat.InfoPlan.PlanAchatDefaut,
					_DatasCdeRec.MetierEntrer.GetAllNoCollection().ToString(),
					_DatasCdeRec.MetierEntrer.GetAllDateEnt(),
					li.No_Magasin.ToString(),
					avRechMarque.Choix,
					avRechFileRFS.Choix,
					avRechFileCat1.Choix,
					avRechFileCat2.Choix,
					avRechFileCat3.Choix,
					avRechFileCat4.Choix,
					li.CritMod.No_Niveau1.ToString(),							
					li.CritMod.No_Niveau2.ToString(),
					li.CritMod.No_Niveau3.ToString(),
					li.CritMod.No_Niveau4.ToString());

				// ChampDeReference holds the Detail of the current cell. When it is present, its
				// line is remembered in _Lastselect.
				Detail detail = (Detail) browsePrix.ChampDeReference;
				if (detail != null)
					_Lastselect = detail.Ligne;
			}
		}

		#endregion Handlers

		#region Methode Paraffine
		/// <summary>
		/// Calcule le parite
		/// </summary>
		private void InitParite()
		{
			// Builds the pair from the stores' unique first and second currency. The price
			// handlers skip every PV2 conversion while this is still null.
			_UniqParite = new MetierMonnaiesParites.Parite(_Magasins.GetUniqueCurrency(), _Magasins.GetUniqueSecondCurrency(), 2);
		}
		/// <summary>
		/// Syncs the menu checks with the _QtePrixDiff and _PvModif flags just before the menu
		/// shows. Block price entry is only offered with a valid selection.
		/// </summary>
		private void MBrowsePrix_Popup(object sender, EventArgs e)
		{
			_QteAutoPrixDiff.Checked = _QtePrixDiff;
			if (browsePrix.SelectValide())
			{
				_PrixBlockPrix.Enabled = true;
			}
			else			
			{
				_PrixBlockPrix.Enabled = false;
			}
			_PrixPvModif.Checked = _PvModif;
		}

		/// <summary>
		/// Cancels the pending cell entry, then forwards the selected line and the edited size's
		/// Detail to _PrixAllCrit.
		/// </summary>
		private void _PrixAllMagPrix_Click(object sender, EventArgs e)
		{
			if (browsePrix.SelectValide())
			{
				browsePrix.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
				Detail Detail_Ref = (Detail) browsePrix.ChampDeReference;

				_PrixAllCrit(Ligne_Ref, Detail_Ref);
			}
		}

		/// <summary>
		/// Called from the quantity grid, it passes no Detail, so the whole line serves as the
		/// reference.
		/// </summary>
		private void _PrixAllMagQte_Click(object sender, EventArgs e)
		{
			if (browseQte.SelectValide())
			{
				browseQte.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;

				_PrixAllCrit(Ligne_Ref, null);
			}
		}

		/// <summary>
		/// The first delegate does the work with the ContexteFrontEnd while holding MutexObj. The
		/// second regenerates both grids once the work is done. _QtePrixDiff is read when the work
		/// runs, not when the menu was clicked.
		/// </summary>
		private void _PrixAllCrit(Ligne Ligne_Ref, Detail Detail_Ref = null)
		{						
			SGBDM.Action(FindForm(), 
				delegate(ContexteFrontEnd c)
				{
					lock (MutexObj)
					{
						Ligne_Ref.AppliqueLignePrixAllCrit(c, Detail_Ref, _QtePrixDiff);
					}
				},					
				delegate(Traitment t)
				{
					browseQte.GeneListeNonThread();	
					browsePrix.GeneListeNonThread();	
				}
				, null, true);
		}

		/// <summary>
		/// Forwards to _PrixAllMag with the edited Detail.
		/// </summary>
		private void _PrixAllCritPrix_Click(object sender, EventArgs e)
		{
			if (browsePrix.SelectValide())
			{
				browsePrix.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
				Detail Detail_Ref = (Detail) browsePrix.ChampDeReference;

				_PrixAllMag(Ligne_Ref, Detail_Ref);
			}
		}

		/// <summary>
		/// Same as the price-grid handler but with no reference Detail.
		/// </summary>
		private void _PrixAllCritQte_Click(object sender, EventArgs e)
		{
			if (browseQte.SelectValide())
			{								
				browseQte.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;

				_PrixAllMag(Ligne_Ref, null);
			}
		}

		/// <summary>
		/// Applies AppliqueLignePrixAllMag under the shared lock.
		/// </summary>
		private void _PrixAllMag(Ligne Ligne_Ref, Detail Detail_Ref = null)
		{			
			SGBDM.Action(FindForm(), 
				delegate(ContexteFrontEnd c)
				{
					lock (MutexObj)
					{
						Ligne_Ref.AppliqueLignePrixAllMag(c, Detail_Ref, _QtePrixDiff);
					}
				},		
				delegate(Traitment t)
				{
					// Only this refresh saves and restores both grids' selected indexes around
					// regeneration, so the user stays on the same rows.
					int indexDefQte = browseQte.Selected;
					int indexDefPrix = browsePrix.Selected;
					browseQte.GeneListeNonThread();
					browsePrix.GeneListeNonThread();	
					browseQte.Selected = indexDefQte;
					browsePrix.Selected = indexDefPrix;

				}
				, null, true);
		}

		/// <summary>
		/// Forwards to _PrixAllCritMag with the edited Detail.
		/// </summary>
		private void _PrixAllCritMagPrix_Click(object sender, EventArgs e)
		{
			if (browsePrix.SelectValide())
			{
				browsePrix.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;
				Detail Detail_Ref = (Detail) browsePrix.ChampDeReference;

				_PrixAllCritMag(Ligne_Ref, Detail_Ref);
			}
		}

		private void _PrixAllCritMagQte_Click(object sender, EventArgs e)
		{
			if (browseQte.SelectValide())
			{										
				browseQte.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;

				_PrixAllCritMag(Ligne_Ref, null);
			}
		}

		/// <summary>
		/// Applies AppliqueLignePrixAllCritMag under the shared lock, then regenerates both grids
		/// without restoring the selection.
		/// </summary>
		private void _PrixAllCritMag(Ligne Ligne_Ref, Detail Detail_Ref = null)
		{			
			SGBDM.Action(FindForm(), 
				delegate(ContexteFrontEnd c)
				{
					lock (MutexObj)
					{
						Ligne_Ref.AppliqueLignePrixAllCritMag(c, Detail_Ref, _QtePrixDiff);
					}
				},			
				delegate(Traitment t)
				{
					browseQte.GeneListeNonThread();	
					browsePrix.GeneListeNonThread();	
				}
				, null, true);
		}

		/// <summary>
		/// Clears prices for the whole selected line. No Detail or _QtePrixDiff is involved.
		/// </summary>
		private void _PrixAllVidePrix_Click(object sender, EventArgs e)
		{
			if (browsePrix.SelectValide())
			{
				browsePrix.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browsePrix.Items[browsePrix.Selected].data[0].Tag;

				_PrixAllVide(Ligne_Ref);
			}
		}
		private void _PrixAllVideQte_Click(object sender, System.EventArgs e)
		{
			if (browseQte.SelectValide())
			{										
				browseQte.AnnuleSaisie();
				Ligne Ligne_Ref = (Ligne) browseQte.Items[browseQte.Selected].data[0].Tag;

				_PrixAllVide(Ligne_Ref);
			}
		}

		/// <summary>
		/// Runs AppliqueLignePrixVide under the shared lock and refreshes both grids afterwards.
		/// </summary>
		private void _PrixAllVide(Ligne ligne)
		{			
			SGBDM.Action(FindForm(), 
				delegate(ContexteFrontEnd c)
				{
					lock (MutexObj)
					{
						ligne.AppliqueLignePrixVide(c);
					}
				},			
				delegate(Traitment t)
				{
					browseQte.GeneListeNonThread();	
					browsePrix.GeneListeNonThread();	
				}
				, null, true);
		}	
		/// <summary>
		/// A row can only be edited when its column 0 Apparence is 0.
		/// </summary>
		private void browsePrix_CanEditLine(object sender, EventArgsEdit e)
		{
			if (browsePrix.Items[e.Ligne].data[0].Apparence == 0)
				e.Valide = true;
			else
				e.Valide =  false;							
		}
		#endregion Methode Paraffine

		#region Gestion Infos
		/// <summary>
		/// Construit les colonnes de BrowseInfo
		/// </summary>
		/// <param name="TColumnHeader"></param>
		/// <param name="RefTColumnHeader"></param>
		private void _BuildColumnsListeInfos(BColumnHeader[] TColumnHeader, BColumnHeader[] RefTColumnHeader)
		{		
			// Headers are copied from the reference set, right-aligned, and their Tag is cleared.
			// Columns without a current size therefore carry no Taille.
			if (IsNotInitGrille())
				return;
			
			browseInfos.BeginUpdate();
			try
			{
				for (int x=0;x<TColumnHeader.Length;x++)			
				{
					TColumnHeader[x].Text = RefTColumnHeader[x].Text;
					TColumnHeader[x].ImageIndex = RefTColumnHeader[x].ImageIndex;
					TColumnHeader[x].NonVisible = RefTColumnHeader[x].NonVisible;
					TColumnHeader[x].ColAlign = System.Drawing.ContentAlignment.MiddleRight;
					TColumnHeader[x].InfoToolTip = RefTColumnHeader[x].InfoToolTip;
					TColumnHeader[x].Tag = null;
				}
			
				//recupere les libelles de taille en cours ordonnée
				System.Collections.Generic.List<Taille> lstTaille = _InfoSaisieCdeRec.Modele.GetTaillesEncours();
				// OrdreTaille is 1-based: a size with OrdreTaille 3 goes to header index 2. Sizes
				// ranked beyond the column count are not shown.
				for (int x=0;x<lstTaille.Count;x++)			
				{
					//Affiche la taille si elle ne depasse pas le nombre de colonnes
					if (lstTaille[x].OrdreTaille <= TColumnHeader.Length)
					{
						TColumnHeader[(int)lstTaille[x].OrdreTaille-1].Text = lstTaille[x].LibTaille.ToUpper();
						TColumnHeader[(int)lstTaille[x].OrdreTaille-1].Tag = lstTaille[x];
					}
				}
			}
			finally
			{
				browseInfos.EndUpdate();
			}
		}

		/// <summary>
		/// Construit la liste des informations des Infos : Magasin + info
		/// </summary>
		private void _ConstructionBrowseInfos(ref BListViewItem IndexDeSelection, BListViewItemCollection ItemsTrie)
		{
			// The info grid headers are rebuilt from the quantity grid's headers on every
			// construction. Rows are then built while holding MutexObj.
			_BuildColumnsListeInfos(_ListeTailleInfos, _ListeTailleQte.ToArray());

			lock (MutexObj)
			{
				//nom des magasins
				if (_Magasins != null)
				{
					//pour chaque ligne
					foreach (Ligne li in _DatasCdeRec.MetierEntrer.GetLignes( null, null, null) )
					{						
						// A null _FilterCrit shows every criterion, otherwise only lines with the
						// same Magic. Lines whose quarantine is Interdit are skipped, and an empty
						// _FilterNoMag keeps every store.
						if (_FilterCrit == null || _FilterCrit.MagicCritMod.Magic == li.CritMod.MagicCritMod.Magic)
						{
							if (li.CritMod.Quarantaine != TypeQuarantaine.Interdit)
							{
								if (_FilterNoMag != "")
								{
									if (li.No_Magasin.ToString() != _FilterNoMag)
										continue;
								}
							
								Utilitaires.CMagasin magasin = _Magasins.GetCMagasin(li.No_Magasin.ToString());

								//CRÉE LES LIGNES vides
								BListViewItem listeItemCde  =null;
								// numitem numbers only the rows whose checkbox is ticked. Example:
								// with just Ventes and Stocks ticked, Ventes gets Tag 0 and Stocks
								// Tag 1.
								int numitem=0;
								if (vCheckBoxInfoCommandes.Checked)
								{
									// Column 0 holds the store identity, column 1 the four level
									// criteria and column 2 the row kind label. The same layout is
									// repeated for each kind.
									listeItemCde = new BListViewItem(browseInfos.Columns.Count);
									listeItemCde.Tag = numitem++;
									listeItemCde.data[0].donnee = new object[]{magasin.OrderMagasin,  //le champ Order est automatiquement ajouté si besoin
										magasin.Code_Magasin,
										magasin.Nom, 
										magasin.Ville,magasin.Nom_Societe };
									listeItemCde.data[2].donnee = "Commandes";
									listeItemCde.data[1].donnee = new object[]{li.CritMod.Niveau1, 
										li.CritMod.Niveau2, 
										li.CritMod.Niveau3,
										li.CritMod.Niveau4 };
									ItemsTrie.Add(listeItemCde);
									browseInfos._CouleurAnalyse.AffectCouleur(listeItemCde, CouleurAnalyse.InfoCouleur.Cde);
								}
								BListViewItem listeItemCdeCli  =null;
								if (vCheckBoxInfoCdeCli.Checked)
								{
									listeItemCdeCli = new BListViewItem(browseInfos.Columns.Count);
									listeItemCdeCli.Tag = numitem++;
									listeItemCdeCli.data[0].donnee = new object[]{magasin.OrderMagasin,  //le champ Order est automatiquement ajouté si besoin
										magasin.Code_Magasin,
										magasin.Nom, 
										magasin.Ville,magasin.Nom_Societe };
									listeItemCdeCli.data[2].donnee = "Commandes clients";
									listeItemCdeCli.data[1].donnee = new object[]{li.CritMod.Niveau1, 
										li.CritMod.Niveau2, 
										li.CritMod.Niveau3,
										li.CritMod.Niveau4 };
									ItemsTrie.Add(listeItemCdeCli);
									browseInfos._CouleurAnalyse.AffectCouleur(listeItemCdeCli, CouleurAnalyse.InfoCouleur.CdeClient);
								}

								BListViewItem listeItemVentes  =null;
								if (vCheckBoxInfoVentes.Checked)
								{
									listeItemVentes = new BListViewItem(browseInfos.Columns.Count);
									listeItemVentes.Tag = numitem++;
									listeItemVentes.data[0].donnee = new object[]{magasin.OrderMagasin,  //le champ Order est automatiquement ajouté si besoin
										magasin.Code_Magasin,
										magasin.Nom, 
										magasin.Ville,magasin.Nom_Societe };
									listeItemVentes.data[2].donnee = "Ventes";
									listeItemVentes.data[1].donnee = new object[]{li.CritMod.Niveau1, 
										li.CritMod.Niveau2, 
										li.CritMod.Niveau3,
										li.CritMod.Niveau4 };
									ItemsTrie.Add(listeItemVentes);
									browseInfos._CouleurAnalyse.AffectCouleur(listeItemVentes, CouleurAnalyse.InfoCouleur.VentesMagasin);
								}

								BListViewItem listeItemStocks  =null;
								if (vCheckBoxInfoStocks.Checked)
								{
									listeItemStocks = new BListViewItem(browseInfos.Columns.Count);
									listeItemStocks.Tag = numitem++;
									listeItemStocks.data[0].donnee = new object[]{magasin.OrderMagasin,  //le champ Order est automatiquement ajouté si besoin
										magasin.Code_Magasin,
										magasin.Nom, 
										magasin.Ville,magasin.Nom_Societe };
									listeItemStocks.data[2].donnee = "Stocks";
									listeItemStocks.data[1].donnee = new object[]{li.CritMod.Niveau1, 
										li.CritMod.Niveau2, 
										li.CritMod.Niveau3,
										li.CritMod.Niveau4 };
									ItemsTrie.Add(listeItemStocks);
									browseInfos._CouleurAnalyse.AffectCouleur(listeItemStocks, CouleurAnalyse.InfoCouleur.StocMagasin);
								}

								// Size cells are the last _ListeTailleInfos.Length columns, so
								// slot i is Columns.Count - Length + i. They are first filled with
								// zero quantities so that sizes without a detail show 0.
								for (int i = 0 ; i < Parametre.CurrentUser.Params.LocalComportement.NombreMaxTaille; i++)
								{
									if (listeItemCde != null)
										listeItemCde.data[browseInfos.Columns.Count - _ListeTailleInfos.Length + i].donnee = browseInfos.GetQte(0);								
									if (listeItemVentes != null)
										listeItemVentes.data[browseInfos.Columns.Count - _ListeTailleInfos.Length + i].donnee = browseInfos.GetQte(0);									
									if (listeItemStocks != null)
										listeItemStocks.data[browseInfos.Columns.Count - _ListeTailleInfos.Length + i].donnee = browseInfos.GetQte(0);
									if (listeItemCdeCli != null)
										listeItemCdeCli.data[browseInfos.Columns.Count - _ListeTailleInfos.Length + i].donnee = browseInfos.GetQte(0);
								}

								//pour chaque detail
								foreach (Detail d in li.GetDetails())
								{
									//recupere les infos du produit
									InfoVieProduit info = _DatasCdeRec.MetierEntrer.VieProduit.GetInfoVieProduit(d);
									
									// Example: 10 columns, 4 size columns and OrdreTaille 2 give
									// 10 - 4 + 2 - 1 = 7.
									int PositionDansListe = browseInfos.Columns.Count - _ListeTailleInfos.Length + (int) d.GetTaille().OrdreTaille - 1;
									if (listeItemCde != null)
										listeItemCde.data[PositionDansListe].donnee = browseInfos.GetQte(info.Cde);
									if (listeItemVentes != null)
										listeItemVentes.data[PositionDansListe].donnee = browseInfos.GetQte(info.Qvt);
									if (listeItemStocks != null)
										listeItemStocks.data[PositionDansListe].donnee = browseInfos.GetQte(info.Stock);
									if (listeItemCdeCli != null)
										listeItemCdeCli.data[PositionDansListe].donnee = browseInfos.GetQte(info.QRev);
								}
							}
						}
					}
				}
			}
		}
		#endregion Gestion Infos

		#region Gestion Pa & Co et PV & Co
		/// <summary>
		/// Met à jour les informations sur les prix
		/// </summary>
		/// <param name="detail"></param>
		private void _UpdateInfosFields(Detail detail, int qt_prev, int qt_cur)
		{			
			// Profitability is refreshed for the detail's own criterion before the purchase
			// figures are computed.
			Ligne li =detail.Ligne;
			//MAJ coef
			vInfosRenta.RentaCrit = _GetInfosRenta(li.CritMod);
			vInfosRenta.RefreshFromInfoRenta();
							
			//MAJ PA
			_InfosQteTotale += (qt_cur-qt_prev);
							
			decimal calc=0;
			decimal Pr;
			// With Pm, Pr is the plain average over sizes with non-zero PCF of either PCF ×
			// coefficient or PA. Example: PCF 10 and 20 with coefficient 1.1 give (11 + 22) / 2 =
			// 16.5.
			if (li.CritMod.Pm)
			{
				int i=0;					
				decimal vCalc=0;
				foreach (Detail d in li.GetDetails())
				{
					// The coefficient is the global PA coefficient times the free-quantity
					// coefficient, which depends on the vCheckGratuit box.
					decimal CoefPA = d.MetierEntrer.GetAllCoefPa() * d.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, d);
					if (d.PCF != 0)
					{
						if (_DatasCdeRec.ActiveCoefPA)
					    {						
						    vCalc += d.PCF * CoefPA;
					    }
					    else
					    {
						    vCalc += d.PA;
					    }
					    i++;
					}
				}
				if (i>0)
					calc = vCalc / i;
				else
					calc = 0;
				Pr = calc;
			}
			else
			{
				// Without Pm, the line's averages are used, and the coefficient comes from the
				// edited detail rather than from each size.
				if (_DatasCdeRec.ActiveCoefPA)
				{
					decimal CoefPA = detail.MetierEntrer.GetAllCoefPa() * detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, detail);
					Pr = li.GetAveragePCF(1) * CoefPA;
				}
				else
				{
					Pr = li.GetAveragePA(1);
				}					
			}

			decimal PAo = li.GetAverageAPV();

			//MAJOUR LE STOCK
			vAfficheurDonnee.QteStock = _InfosQteStock;
			vAfficheurDonnee.Pr = Pr;
			vAfficheurDonnee.OldPv = PAo;
			vAfficheurDonnee.QteTotal = _InfosQteTotale;
			// Every total is adjusted by a quantity delta, never recomputed, so they drift if a
			// change is reported twice or missed.
			vAfficheurDonnee.PaHCTotal += (qt_cur-qt_prev) * detail.PCF;
			if (_DatasCdeRec.ActiveCoefPA)
			{
				vAfficheurDonnee.PaTotal += (qt_cur-qt_prev) * (detail.PCF * detail.MetierEntrer.GetAllCoefPa() * detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, detail));
			}
			else
			{
				vAfficheurDonnee.PaTotal += (qt_cur-qt_prev) * detail.PA;
			}
			vAfficheurDonnee.PvTotal += (qt_cur-qt_prev) * detail.PV;
			vAfficheurDonnee.PaTotalSd += (qt_cur-qt_prev) * detail.PCF2;
		}

		/// <summary>
		/// Met à jour le PAMP
		/// </summary>
		/// <param name="Ligne"></param>
		private void _UpdatePAMP(Ligne Ligne)
		{
			// Each detail adds its stock valued at APamp plus its new quantity at cost, and the
			// result is divided by stock + quantity. Example: stock 4 at 10 and quantity 6 at PCF
			// 12 with coefficient 1 give (40 + 72) / 10 = 11.2. The second currency follows the
			// same path with Pamp_M and PCF2 or PA2.
			int globalQte = 0;
			decimal globalValPA = 0;
			decimal globalPAMP = 0;
			decimal globalValPA2 = 0;
			decimal globalPAMP2 = 0;
			decimal globalPrePA_M = 0;
			
			int i=0;
			foreach (Detail d in Ligne.GetDetails())
			{
				globalQte += d.AStock + d.Qte;					
				if (_DatasCdeRec.ActiveCoefPA)
				{
					decimal CoefPA = d.MetierEntrer.GetAllCoefPa() * d.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, d);
					globalValPA += (d.APamp * d.AStock) + (d.Qte * d.PCF * CoefPA);
					globalValPA2 += (d.Pamp_M * d.AStock) + (d.Qte * d.PCF2 * CoefPA);
				}
				else
				{
					globalValPA += (d.APamp * d.AStock) + (d.Qte * d.PA);
					globalValPA2 += (d.Pamp_M * d.AStock) + (d.Qte * d.PA2);
				}
				globalPAMP += d.APamp;
				globalPAMP2 += d.Pamp_M;
				globalPrePA_M += d.Pre_Pa_M;
				i++;
			}

			// When both value and quantity are zero, the figure falls back to the simple average
			// of APamp over details, or 0 when there are none.
			if ((globalValPA == 0) && (globalQte == 0))
			{
				if (i == 0)
				{
					vAfficheurDonnee.Pamp = 0;
				}
				else
				{
					vAfficheurDonnee.Pamp = globalPAMP / i;
				}
			}
			else
			{
				//MAJOUR LE CRITMOD
				vInfosRenta.RentaMod = _GetInfosRenta(null);
				vInfosRenta.RentaCrit = _GetInfosRenta(Ligne.CritMod);
				vInfosRenta.RefreshFromInfoRenta();

				// Value with zero total quantity, for example stock and quantity cancelling out,
				// yields 0 instead of dividing by zero.
				if (globalQte != 0)
				{
					vAfficheurDonnee.Pamp = globalValPA / globalQte;
				}
				else
				{
					vAfficheurDonnee.Pamp = 0;
				}
			}

			if ((globalValPA2 == 0) && (globalQte == 0))
			{
				if (i == 0)
				{
					vAfficheurDonnee.PampSd = 0;
				}
				else
				{
					vAfficheurDonnee.PampSd = globalPAMP2 / i;
				}
			}
			else
			{
				if (globalQte != 0)
				{
					vAfficheurDonnee.PampSd = globalValPA2 / globalQte;
				}
				else
				{
					vAfficheurDonnee.PampSd = 0;
				}
			}

			// PrePaSd is a plain, unweighted average of Pre_Pa_M over the details.
			if (i == 0)
				vAfficheurDonnee.PrePaSd = 0;
			else
				vAfficheurDonnee.PrePaSd = globalPrePA_M / i;			
		}
		
		/// <summary>
		/// Recalcul les infos rentas
		/// </summary>
		/// <param name="detail"></param>
		/// <param name="InfoRenta"></param>
		private void _AddCArtToInfoRenta(Detail detail, InfoRenta InfoRenta)		
		{
			// Adds one detail's sales and purchase amounts to the caller's InfoRenta accumulator.
			// A zero quantity adds nothing, and a zero PV adds no sale amounts but still adds the
			// purchase cost.
			if (detail.Qte == 0)
				return;			
			if (detail.PV != 0)
			{
				// CalPVTTC and CalPVHT take the configured decimal size, and their nullable
				// results are read with Value before being multiplied by Qte.
				InfoRenta.PVTTC += (detail.CalPVTTC(Parametre.CurrentUser.Params.LocalComportement.TailleDecimal)).Value * detail.Qte;
				InfoRenta.PVHT +=  (detail.CalPVHT(Parametre.CurrentUser.Params.LocalComportement.TailleDecimal)).Value * detail.Qte;
			}
			if (_DatasCdeRec.ActiveCoefPA)
			{
				// The purchase cost uses the same coefficient rule as _UpdateInfosFields and
				// _UpdatePAMP, so the three figures stay consistent when ActiveCoefPA is toggled.
				decimal CoefPA = detail.MetierEntrer.GetAllCoefPa() * detail.MetierEntrer.CalculCoefQteGratuite(vCheckGratuit.Checked, detail);
				InfoRenta.PAHT += detail.Qte * detail.PCF * CoefPA;
			}
			else
			{
				InfoRenta.PAHT +=  detail.Qte * detail.PA;
			}
		}
		#endregion Gestion Pa & Co et PV & Co
	}
}
