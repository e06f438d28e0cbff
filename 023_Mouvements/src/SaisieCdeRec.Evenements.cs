/*
 * Handles the events and entry rules of a form for entering supplier orders and goods receptions.
 * A group of flag methods reads the header type and movement type and decides which inputs the
 * form offers: supplier check, model creation, prices, plain or stock quantities, quantity control
 * and maximum stock. Handlers for the model selector, the criteria grid, the brand, label and
 * category pickers and the slideshow write the user's choices into the model being created, held
 * in _InfoSaisieCdeRec. Rentability totals are rebuilt from the lines of _DatasCdeRec. Saving runs
 * through WritingData and refreshligne, which open the reception or order lines window either at
 * once or when the owner window is reactivated. That second path opens the window only after
 * vAutreDate_Click has set _ValidatedRecord and _Reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Text;

using AllMvtFlagType = RepCommon.TypeMvt;
using Mouvements.SaisieLignes;
using LienSGBDM;
using Parametre;
using AvForm;
using Listes;

using AvForm.VirtualForms;
using TelleLio.Lieur;

using norteRo;

using norteRo.QueVeuxTu;

using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierModele;
using static norteRo.Metier.Mouvement.MetierEntrer;
using static norteRo.Metier.Mouvement.MetierMvt;
using norteRo.Metier.BaseSetup;

using TemplateRecord;
using DesignProgress;

using RepCommon;
using RepGestionBase;
using RepMetier;
using LienSGBDM.UIs;
using EditionsSpec;
using norroZo.Utilitaire;

namespace Mouvements
{
    /// <summary>
    /// Description résumée de VSaisieCdeRec.
    /// </summary>
    internal partial class SaisieCdeRec : RecordMetier
    {
        /// <summary>
        /// To get l'information de rentabilité as it has been saisie before
        /// </summary>
        /// <param name="Critmod"></param>
        /// <returns></returns>
		private InfoRenta _GetInfosRenta(CritMod Critmod = null)
		{
			// Starts from an empty InfoRenta, so when no current currency is set the returned
			// totals stay empty.
			InfoRenta Ret = new InfoRenta();
			if (_CurrentMonnaie != null)
			{
				var lignes = _DatasCdeRec.MetierEntrer.GetLignes();
				foreach (MetierEntrer.Ligne Ligne in lignes)
				{
					// Si on force le ligne de modele 
					if(Critmod != null)
					{
						// With a criterion given, only lines whose MagicCritMod equals it are
						// kept; with null, every line counts.
						if (!Ligne.CritMod.MagicCritMod.Equals(Critmod.MagicCritMod))
						{
							continue;
						}
					}

					// A line counts only when its store's currency parity matches _CurrentMonnaie,
					// so amounts in two currencies are never added together.
					if (_Magasins.GetCMagasin(Ligne.No_Magasin.ToString()).Monnaie.GetPariteNoMonnaies() == _CurrentMonnaie.GetPariteNoMonnaies())
					{
						foreach (MetierEntrer.Detail Detail in Ligne.GetDetails())
						{
							// Each detail is added into Ret in place; the running totals belong to
							// this call only.
							_AddCArtToInfoRenta(Detail, Ret);
						}
					}
				}
			}
			return Ret;
		}

		private void _ReInitFiguresFields(MetierEntrer.Ligne Ligne)
		{
			// Every counter is zeroed before the loop below rebuilds it from this line's details,
			// so figures from a previously shown line do not remain.
			_InfosQteTotale = 0;
			_InfosQteStock = 0;

			vAfficheurDonnee.QteStock = 0;

			vAfficheurDonnee.Pamp = 0;
			vAfficheurDonnee.Pr = 0;

			vAfficheurDonnee.OldPv = 0;
			vAfficheurDonnee.QteTotal = 0;
			vAfficheurDonnee.PaHCTotal = 0;
			vAfficheurDonnee.PaTotal = 0;
			vAfficheurDonnee.PvTotal = 0;
			vAfficheurDonnee.PrePaSd = 0;
			vAfficheurDonnee.PampSd = 0;
			vAfficheurDonnee.PaTotalSd = 0;

			int Commande = 0;

			foreach (MetierEntrer.Detail Detail in Ligne.GetDetails())
			{
				// Stock is summed over the details; for example, details with AStock 3 and 5 give
				// _InfosQteStock 8.
				_InfosQteStock += Detail.AStock;
				_UpdateInfosFields(Detail, 0, Detail.Qte);
				// Client order quantities are summed the same way; ARev values 2 and 4 set
				// CdeClient to 6.
				Commande += Detail.ARev;
			}
			// Reinitialisation de la commande client
			vAfficheurDonnee.CdeClient = Commande;
			// The PAMP is updated last, once every detail of the line has been counted.
			_UpdatePAMP(Ligne);
		}

        #region Evenements

        /// <summary>
        /// Has no body; both splitter handlers call it, so code placed here runs each time a
        /// splitter moves.
        /// </summary>
        private void _DefAutoScrollMinSize()
        {
        }

        private void vBlock1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            _DefAutoScrollMinSize();
        }

        private void vBlock2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            _DefAutoScrollMinSize();
        }

		private bool _CheckUniqueCritmod()
		{
            // Compares every pair in both orders and skips an entry paired with itself through
            // Equals. It returns false at the first two distinct criteria that share all four
            // levels. Libelle and season play no part in the comparison.
            foreach (CritMod critmod1 in this.browseCriteres.Liste)
            {
                foreach (CritMod critmod2 in this.browseCriteres.Liste)
                {
                    if (!critmod1.Equals(critmod2) && critmod1.Niveau1 == critmod2.Niveau1 && (critmod1.Niveau2 == critmod2.Niveau2 && critmod1.Niveau3 == critmod2.Niveau3) && critmod1.Niveau4 == critmod2.Niveau4)
                        return false;
                }
            }
            return true;
		}

		private bool _CheckSaisieCritmod()
		{
            // Only criteria not yet saved, those without No_CritMod, are checked; saved ones
            // always pass.
            foreach (CritMod critmod in this.browseCriteres.Liste)
            {
                // A new criterion fails when a level the user's settings flag with 1 is blank
                // after Trim, or when Libelle is blank while ULibCritere is 1. It also fails when
                // its season is missing: a null or 0 No_Saison, or an empty Saison. Example:
                // UNiveau2 is 1 and Niveau2 is "  ", so the method returns false.
                if (!critmod.No_CritMod.HasValue && Parametre.CurrentUser.Params.LocalComportement.UNiveau1 == (short)1 && critmod.Niveau1.Trim() == "" || !critmod.No_CritMod.HasValue && Parametre.CurrentUser.Params.LocalComportement.UNiveau2 == (short)1 && critmod.Niveau2.Trim() == "" || (!critmod.No_CritMod.HasValue && Parametre.CurrentUser.Params.LocalComportement.UNiveau3 == (short)1 && critmod.Niveau3.Trim() == "" || !critmod.No_CritMod.HasValue && Parametre.CurrentUser.Params.LocalComportement.UNiveau4 == (short)1 && critmod.Niveau4.Trim() == "") || !critmod.No_CritMod.HasValue && Parametre.CurrentUser.Params.LocalComportement.ULibCritere == (short)1 && critmod.Libelle.Trim() == "" || !critmod.No_CritMod.HasValue && (!critmod.No_Saison.HasValue || critmod.No_Saison.Value == 0L || !(critmod.Saison != "")))
                    return false;
            }
            return true;
		}

		private void refreshligne()
		{
		    // Header types other than Reception and Commande open no lines window.
		    switch (_DatasCdeRec.TypeEntete)
		    {
                case TypeRealMvt.Reception:
                    // With an owner, opening waits for the owner's reactivation. The handler opens
                    // a window only when none exists yet, so later reactivations do not open a
                    // second one.
                    if (this.GetWindow().Owner != null)
                        this.GetWindow().ApresParentReactive += new EventHandler(this.SaisieCdeRec_ApresParentReactiveRec);
                    else
                    {
                        // Without an owner the lines window is created and shown at once.
                        this._LignesRec = new LignesReception(this._DatasCdeRec, this.GetIfWantToBeRecalled());
                        this._LignesRec.ShowOwned(this.GetWindow().Owner);
                    }
                    break;
                case TypeRealMvt.Commande:
                    if (this.GetWindow().Owner != null)
                        this.GetWindow().ApresParentReactive += new EventHandler(this.SaisieCdeRec_ApresParentReactiveCde);
                    else
                    {
                        this._LignesCde = new LignesCommande(this._DatasCdeRec, this._Reference.ToString(), this.GetIfWantToBeRecalled());
                        this._LignesCde.ShowOwned(this.GetWindow().Owner);
                    }
                    break;
            }
        }

        /// <summary>
        /// After the lines are written, the lines window is joined to this window (refreshligne)
        /// as SaisieAjustement does. Run at once rather than deferred: the save closes this window
        /// right after writing, and the lines window opens on that close.
        /// </summary>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            // The base write runs first. Invoke then blocks until the UI thread has run the
            // follow-up, so the lines window is set up before this method returns.
            base.WritingData(WritingTraitment, Data);
            this.Invoke(new ThreadStart(_InvokeOpenDetailsLignes));
        }

        private void _InvokeOpenDetailsLignes()
        {
            // Once the lines window is handled, a form that closes after saving stops here; the
            // focus steps below are only for a form that stays open.
            refreshligne();
            if (CloseWindowAfterSave) return;

            // Pumps pending messages five times with 10 ms pauses, about 50 ms, so earlier UI
            // updates are processed before the tab changes.
            for(int i = 0; i < 5; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            // Si on n'a 'a faire qu'une ligne
            if (this.avSelectModele1.IsFiltre())
            {
                this.avSelectModele1.OnSuivant();
                vTabSaisie.SelectedTab = vTabQte;
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                this.browseQte.Focus();
                this.browseQte.EditPremiereCase();
            }
            else
            {
                // Otherwise the selector is reset for a new model. SendKeys sends Alt+M, since "%"
                // is the Alt prefix in SendKeys syntax.
                vTabSaisie.SelectedTab = vTabQte;
                avSelectModele1.ResetObject();
                _NouveauModele();
                for (int i = 0; i < 5; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);

                }
                SendKeys.Send("%m");
            }
        }

		private void SaisieCdeRec_ApresParentReactiveRec(object sender, EventArgs e)
		{
			// Opens reception lines only after the record is validated and while neither a
			// reception nor a reception-order lines window exists. Any exception while opening is
			// caught, so the reactivation event still completes.
			if (_ValidatedRecord && _LignesRec == null && _LignesRecCde == null)
			{
				try
				{
					_LignesRec = new LignesReception(_DatasCdeRec, GetIfWantToBeRecalled());
					_LignesRec.ShowOwned(GetWindow().Owner);
				}
				catch
				{
				}
			}
		}

		private void SaisieCdeRec_ApresParentReactiveCde(object sender, EventArgs e)
		{
			// Same rule for order lines, guarded by _LignesCde and _LignesRecCde.
			if (_ValidatedRecord && _LignesCde == null && _LignesRecCde == null)
			{
				try
				{
					_LignesCde = new LignesCommande(_DatasCdeRec, _Reference.ToString(), GetIfWantToBeRecalled());
					_LignesCde.ShowOwned(GetWindow().Owner);
				}
				catch
				{
				}
			}
		}

		// verifie si on doit saisir une ref fournisseur
		// cas : reception ou renfort
		bool _IsFournisseur()
		{
			// Order headers always require a supplier; for receptions the movement type decides
			// through EnteteReception.
			if(_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return true;
			}
			return EnteteReception.IsFournisseur(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
		}

		// Creation des nouveaux modeles
		// Affiche la description
		// et inhibe la saisie.
		// Sauf pour les renforts et les commandes
		bool _IsCreateModele()
		{
			// Orders always allow model creation; for receptions the movement type decides.
			if(_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return true;
			}
			return EnteteReception.IsCreateModele(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType());
		}

		bool _IsLectureModele()
		{
			// Returns true on both paths: a non-empty _LigMulti and every header type reach true.
			if(_LigMulti != "")
			{
				return true;
			}
			switch(_DatasCdeRec.TypeEntete)
			{
				default:
					return true;
			}
		}

		// Permet la saisie des prix
		// cas : reception ou commande
		bool _IsPrix()
		{
			// Prices can be entered for orders and for every reception type except Renfort.
			if (_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return true;
			}
			if(_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Renfort)
			{
				return false;
			}
			return true;
		}
		// Type AllMvtFlagType 256,261 :Decompte qte stock et qte totale
		// La qte stock est une qte indicative.
		bool _IsQteStock()
		{
			// Stock quantity applies only to Consignation and Imprimerie receptions, never to
			// orders.
			if (_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return false;
			}
			if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Consignation ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Imprimerie)
			{
				return true;
			}
			return false;
		}
		bool _IsQte()
		{
			// The opposite of _IsQteStock for receptions, so exactly one quantity mode applies to
			// a reception; orders always use plain quantities.
			if (_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return true;
			}
			if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Consignation ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Imprimerie)
			{
				return false;
			}
			return true;
		}
		bool _IsQteControl()
		{
			// Quantity control is on for orders and for receptions other than the Consignation,
			// Imprimerie and Reception movement types.
			if (_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return true;
			}
			if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Consignation ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Imprimerie ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Reception)
			{
				return false;
			}
			return true;
		}

		bool _IsQteMaxStock()
		{
			// A maximum stock limit applies to the Renfort, Consignation and Imprimerie movement
			// types, never to orders.
			if (_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return false;
			}
			if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Renfort)
			{
				return true;
			}

			if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Consignation ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Imprimerie)
			{
				return true;
			}
			return false;
		}

		bool _IsForceSaisiePrix()
		{
			// Price entry is forced for the Reception, Consignation and Imprimerie movement types
			// only; orders, Renfort and other types are not forced.
			if (_DatasCdeRec.TypeEntete == TypeRealMvt.Commande)
			{
				return false;
			}
			if (_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Reception ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Consignation ||
				_DatasCdeRec.MetierEntrer.GetAllMvtFlagType() == AllMvtFlagType.Imprimerie)
			{
				return true;
			}
			return false;
		}

        /// <summary>
        /// To change item of class 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void browseCriteres_SelectedIndexChanged(object sender, EventArgs e)
		{
            // A valid selected row points the manual criterion panel, the avGencods1 control, the
            // mini photos and the slideshow at that criterion. With no valid selection the photos
            // are reset with an empty key and both panels are cleared.
            if (browseCriteres.SelectValide())
            {
                CritMod critmod = (CritMod)browseCriteres.ChampDeReference;
                avCritereManuel1.UpdateCritere(critmod);
                avGencods1.UpdateCritere(critmod);
                SqlPhotosCollection.MiniPhoto.MiniPhoto.ChangePhotos(critmod.No_CritMod);
                diaporama1.SetNoDiaporama(critmod.No_SequencePhoto);
            }
            else
            {
                //affichage des photos
                SqlPhotosCollection.MiniPhoto.MiniPhoto.ChangePhotos("");

                avCritereManuel1.UpdateCritere(null);
                avGencods1.UpdateCritere(null);
            }
		}
		
		private void diaporama1_DiaporamaBinded(SqlPhotosCollection.Diaporama Source)
		{
			if (browseCriteres.SelectValide())
			{
				List<Int64> ListNoCritMod = null;
				CritMod critmod = (CritMod)browseCriteres.ChampDeReference;
				// One fewer than the row count, so one copy is made for each criterion other than
				// the selected one.
				int Cpt = browseCriteres.Items.Count - 1;

				if (diaporama1.NoDiaporama != null)
				{
					// The slideshow's sequence is stored on the selected criterion; with a null
					// number, the else branch clears it.
					critmod.SetNoSequencePhoto(diaporama1.NoDiaporama);
					if (diaporama1.PhotoModele == true)
					{
						// The copies are made by a worker under MutexObj. The completion callback
						// then hands them out in grid order, skipping the selected criterion.
						// Example: with 4 rows and row 2 selected, Cpt is 3 and copies a, b and c
						// go to rows 1, 3 and 4.
						SGBDM.Action(FindForm(), c =>
						{
							lock (MutexObj)
							{
						        ListNoCritMod = AffecteUnePhotoATousLesCriteres(c, Convert.ToInt64(critmod.No_SequencePhoto), Cpt);
							}
					    }, t =>
					    {
					        if (ListNoCritMod != null)
					        {
					            // Affectation des sequences en cours de traitment. Avec le lock prevu.
					            Int32 j = 0;
					            // j moves forward only on rows other than the selected one, so it
					            // stays in step with the Cpt copies.
					            foreach (BListViewItem I in browseCriteres.Items)
					            {
					                CritMod CritModFor = (CritMod)browseCriteres.GetChampDeReference(I);

					                if (critmod != CritModFor)
					                {
					                    CritModFor.SetNoSequencePhoto(ListNoCritMod[j++]);
					                }
					            }
					        }
					    });
					}
				}
				else
				{
					critmod.SetNoSequencePhoto(null);
				}
			}
		}

		private List<Int64> AffecteUnePhotoATousLesCriteres(ContexteMetier ContexteMetier, Int64? No_SequencePhoto, int Cpt)
		{
			// A null sequence number gives an empty list without touching the database.
			List<Int64> Ret = new List<long>();
			if (No_SequencePhoto == null)
			{
				return Ret;
			}
			MetierSequencePhoto MetierSequencePhoto = new MetierSequencePhoto(ContexteMetier.UserParams);
			MetierSequencePhoto.Load(ContexteMetier, No_SequencePhoto.ToString());
			// Each pass clones the loaded sequence, turns the clone into a new record with
			// CloneNew, saves it and collects its new number.
			for (int j = 0; j < Cpt; j++)
			{
				MetierSequencePhoto Clone = MetierSequencePhoto.Clone();
				Clone.CloneNew();

				Clone.Sauvegarde(ContexteMetier, true);
				Ret.Add(Clone.GetSequencePhotoNoSequencePhoto());
			}
			return Ret;
		}
		
		/// <summary>
        /// To load information of renta
        /// </summary>
		private void _LoadInfoRentaMvt()
		{
            InfoRenta newMvt = new InfoRenta();
            if (this._DatasCdeRec == null)
                return;
            // Starts from the whole movement's totals. For a multi-line entry the rentability of
            // the matching-currency lines becomes RentaMod and is subtracted. Example: a full PAHT
            // of 1000 and a RentaMod PAHT of 300 leave 700 in RentaCde.
            newMvt.PAHT += this._DatasCdeRec.MetierEntrer.GetFullPaHT();
            newMvt.PVHT += this._DatasCdeRec.MetierEntrer.GetFullPvHT();
            newMvt.PVTTC += this._DatasCdeRec.MetierEntrer.GetFullPv();
            if (this._LigMulti != "")
            {
                this.vInfosRenta.RentaMod = this._GetInfosRenta();
                newMvt.PAHT -= this.vInfosRenta.RentaMod.PAHT;
                newMvt.PVHT -= this.vInfosRenta.RentaMod.PVHT;
                newMvt.PVTTC -= this.vInfosRenta.RentaMod.PVTTC;
            }
            this.vInfosRenta.RentaCde = newMvt;
            this.vInfosRenta.RefreshFromInfoRenta();
		}

		private void bPrixDiff_Click(object sender, EventArgs e)
		{
			_ChangePrixDiff();
		}

		private void _ChangePrixDiff()
		{
            // For saved criteria (IsPrimaryKey), the column 6 checkbox is reset from Pm. For
            // others, the checkbox is written back: checked gives SetPrixDif(false) and unchecked
            // gives true.
            for (int i = 0; i < this.browseCriteres.Items.Count; ++i)
            {
                CritMod champDeReference = (CritMod)this.browseCriteres.GetChampDeReference(i);
                if (champDeReference != null && champDeReference.IsPrimaryKey)
                {
                    if (champDeReference.Pm)
                        this.browseCriteres.Items[i].data[6].Check = CheckState.Checked;
                    else
                        this.browseCriteres.Items[i].data[6].Check = CheckState.Unchecked;
                }
                else
                    champDeReference.SetPrixDif(this.browseCriteres.Items[i].data[6].Check != CheckState.Checked);
            }
            // Unique prices are set again, then all three grids are rebuilt so they show the new
            // price split.
            this._InitPrixUnique();
            this.browseCriteres.GeneListeNonThread();
            this.browseQte.GeneListeNonThread();
            this.browsePrix.GeneListeNonThread();
		}

        /// <summary>
        /// Controlle l'affichage creation ou non du modele et affiche le control de creation si necessaire
        /// </summary>
        private void _ControlCreatemodele()
        {
            // Any earlier hot spot is closed first, so at most one is shown at a time.
            if (_CtrlHotSpot != null)
            {
                _CtrlHotSpot.Close();
            }
            _CtrlHotSpot = null;

            // S'il n'y a pas de modeles, et qu'il n'y a pas de recherche.
            if (avSelectModele1.ModeleText != "" && avSelectModele1.Choix == "")
            {
                if (_IsCreateModele())
                {
                    _NouveauModele();
                    vCheckBoxCreateModele.Checked = true;
                    _Affichage();
                }
                else
                {
                    avSelectModele1.Focus();
                }
            }
            else
            {
                // Affiche le spot si on peut creer le modele.
                //  le multi modele est pour le moment en creation.
                if (!_IsLectureModele())
                {
                    _CtrlHotSpot = new VCtrlHotSpot(avSelectModele1, 150994988);
                    avSelectModele1.Focus();
                }
            }
        }

        private void avSelectModele1_EvAvantOpenFicheStock(object sender, EventArgs e)
        {
            IFormLierFiche Appelant = (IFormLierFiche)sender;
            // Joins brands to suppliers for the stock lookup. When the movement has a supplier,
            // only models whose brand is linked to it are listed.
            Appelant.AddTable = " LEFT JOIN lienfourmarque AS lfm ON (m.no_marque = lfm.no_marque)";
            if (_DatasCdeRec.MetierEntrer.GetAllNoFournisseur() != null)
                Appelant.AddConditionWhere = String.Format(" lfm.no_fournisseur = '{0}'", _DatasCdeRec.MetierEntrer.GetAllNoFournisseur());
        }

        //Controle blocage de modification de modele
        private void avSelectModele1_EvValidated(object sender, EventArgs e)
        {
            // Runs after the current event. When a search is already executing it does nothing;
            // otherwise it starts a search with empty text.
            this.BeginInvoke((ThreadStart)(() =>
            {
                if (this.avSelectModele1.AvRecherche.Executing)
                    return;
                this.avSelectModele1.AvRecherche.RechercheInformation("");
            }));
        }

        private void avSelectModele1_AvNonValidated(object sender, EventArgs e)
        {
            this.BeginInvoke((ThreadStart)(() => this._ControlCreatemodele()));
        }

        private void avSelectModele1_DataValidated(object sender, EventArgs e)
        {
            Invoke((ThreadStart)(() =>
            {
                // If _ValidationModele raises DataValidated again during its own run, the nested
                // call returns. The finally block restores the counter even when validation
                // throws.
                if (cpt_reentrance > 0)
                    return;
                try
                {
                    cpt_reentrance++;
                    _ValidationModele();
                }
                finally
                {
                    cpt_reentrance--;
                }
            }));
        }

        // Cette gestion est pour les fourniss
        private void avSelectModele1_EvRechercheTerminee(object sender, EventArgsSelect e)
        {
            RetourArticle Ra = (RetourArticle)e.Parametre;
            // Test si on a le droit d'aller sur le modele.
            if (_IsFournisseur() == true)
            {
                StringBuilder aSrequete = new StringBuilder();
                aSrequete.Append("SELECT COUNT(*) = 1 FROM lienfourmarque AS lfm LEFT JOIN modele AS m  ON (m.no_marque = lfm.no_marque) ");
                aSrequete.AppendFormat("WHERE m.no_modele = '{0}' AND lfm.no_fournisseur = '{1}'", (Ra.No_Modele ?? "").Replace("'", "''"), _DatasCdeRec.MetierEntrer.GetAllNoFournisseur());

                Boolean bOk = false;

                // The count runs on a worker. A missing link or a failed query shows the error hot
                // spot at the sender and leaves Choix unchanged.
                SGBDM.Action(FindForm(),
                    c =>
                    {
                        bOk = (bool)c.SQLReader(aSrequete.ToString());
                    }, (t =>
                    {
                        if (bOk == true)
                        {
                            avSelectModele1.Choix = Ra.No_Modele;
                        }
                        else
                        {
                            // Affiche le spot d'erreur.
                            new VCtrlHotSpot(sender, 150994969);
                        }
                    }),
                    (t, ex) =>
                    {
                        // Affiche le spot d'erreur.
                        new VCtrlHotSpot(sender, 150994969);
                        return true;
                    });
            }
            else
            {
                avSelectModele1.Choix = Ra.No_Modele;
            }
        }

        private void vCheckBoxInfoChange(object sender, EventArgs e)
        {
            // Regenerates the info grid so it matches the new checkbox state.
            browseInfos.GeneListeNonThread();
        }

        private void avRechMarque_DataValidated(object sender, EventArgs e)
        {
            // On gere seulement si on a un modele.
            if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation())
            {
                BeginInvoke((ThreadStart)(() =>
                {
                    long? set = _InfoSaisieCdeRec.Modele.GetModeleMarque();
                    long? nextGenChoix = avRechMarque.NextGenChoix;
                    // Updates the brand only when the new choice differs. Two nulls count as
                    // equal, while null and 0 count as different: set null and next 0 give equal
                    // values but different HasValue, so the brand is updated. Input is unlocked in
                    // every case.
                    if (!(set.GetValueOrDefault() == nextGenChoix.GetValueOrDefault() & set.HasValue == nextGenChoix.HasValue))
                    {
                        _InfoSaisieCdeRec.Modele.SetModeleMarque(avRechMarque.NextGenChoix);
                        _Marque = avRechMarque.Choix;
                    }
                    _DeverrouilleSaisie();
                }));
            }
        }

        private void avRechFileEtiquette_DataValidated(object sender, EventArgs e)
        {
            // On gere seulement si on a un modele.
            if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation())
            {
                // The label file is set only on a model being created, but input is unlocked
                // either way.
                _InfoSaisieCdeRec.Modele.SetModeleEtiquette(avRechFileEtiquette.NextGenChoix);
            }
            _DeverrouilleSaisie();
        }

        private void vCheckPhoto_CheckedChanged(object sender, EventArgs e)
        {
            // The photo panel is collapsed whenever the checkbox is cleared.
            vSplitPhoto.Panel2Collapsed = !vCheckPhoto.Checked;
        }

		private void browseQte_CanEditLine(object sender, EventArgsEdit e)
		{
            BListViewItem vBListViewItem = this.browseQte.Items[e.Ligne];
            // Only rows tagged Active can be edited; any other tag refuses the edit.
            if ((BrowseQte.CTag)vBListViewItem.Tag != BrowseQte.CTag.Active)
                e.Valide = false;
        }

		private void avGencods1_DataChanged(object sender, EventArgs e)
		{
			// When both panels have a selection and they differ by Magic, the manual panel and the
			// grid selection follow the avGencods1 choice.
			if (avCritereManuel1.CritModSelected != null && avGencods1.CritModSelected!= null)
			{
				if (avGencods1.CritModSelected.MagicCritMod.Magic != avCritereManuel1.CritModSelected.MagicCritMod.Magic)
				{
					avCritereManuel1.UpdateCritere(avGencods1.CritModSelected);

					SelectList(avGencods1.CritModSelected);
				}
			}
		}

		private void browseCriteres_ValideChampSaisie(object sender, EventArgsEdit e)
		{
            // Deferred so the grid finishes its own edit before _SasisiCritere runs for the same
            // row and column.
            BeginInvoke((ThreadStart)(() => _SasisiCritere(e.Ligne, e.Colonne)));
		}

		private void avRechFileCat1_AvValidated(object sender, EventArgs e)
		{
			// On gere seulement si on a un modele.
			if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation()) {
				// Each of the four category pickers writes its level, choice number and text into
				// the model being created.
				_InfoSaisieCdeRec.Modele.SetModeleCategorie(1, avRechFileCat1.NextGenChoix, avRechFileCat1.Text);
			}
		}

		private void avRechFileCat2_AvValidated(object sender, EventArgs e)
		{
			// On gere seulement si on a un modele.
			if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation()) {
				_InfoSaisieCdeRec.Modele.SetModeleCategorie(2, avRechFileCat2.NextGenChoix, avRechFileCat2.Text);
			}
		}

		private void avRechFileCat3_AvValidated(object sender, EventArgs e)
		{
			// On gere seulement si on a un modele.
			if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation()) {
				_InfoSaisieCdeRec.Modele.SetModeleCategorie(3, avRechFileCat3.NextGenChoix, avRechFileCat3.Text);
			}
		}

		private void avRechFileCat4_AvValidated(object sender, EventArgs e)
		{
			// On gere seulement si on a un modele.
			if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation()) {
				_InfoSaisieCdeRec.Modele.SetModeleCategorie(4, avRechFileCat4.NextGenChoix, avRechFileCat4.Text);
			}
		}

		private void schemaTextBoxLibModele_TextChanged(object sender, EventArgs e)
		{
			// On gere seulement si on a un modele.
			if (_InfoSaisieCdeRec.Modele != null && _InfoSaisieCdeRec.Modele.IsCreation()) {
				// The label follows every text change, but only on a model being created.
				_InfoSaisieCdeRec.Modele.SetModeleLibelle(schemaTextBoxLibModele.Text);
			}
		}

		private void vAutreDate_Click(object sender, System.EventArgs e)
		{
			// Does nothing before the grid is initialised or when CheckData fails.
			if (IsNotInitGrille() == true)
			{
				return;
			}

			if (CheckData())
			{
				// _Refrech stays false while every new line is saved under MutexObj and becomes
				// true again in the completion callback.
				_Refrech = false;

				SGBDM.Action(FindForm(),
						c =>
						{
							lock (MutexObj)
							{
								_InfoSaisieCdeRec.MetierEntrer.ForceSauveNewAllLigne(c);
							}
						}, t =>
						{
							_Refrech = true;
							// The criteria, panels, info, quantity and price grids are rebuilt
							// from the saved model; whichever grid had focus goes back to editing
							// its first cell.
							browseCriteres.Liste = _InfoSaisieCdeRec.MetierEntrer.MetierModele.GetCritMods();
							browseCriteres.GeneListeNonThread();
							avGencods1.AffectLectureCritMod(_InfoSaisieCdeRec.MetierEntrer.MetierModele, null);
							avCritereManuel1.ListCriteres(browseCriteres.Liste);
							browseInfos.GeneListeNonThread();
							browseQte.GeneListeNonThread();
							if (browseQte.ContainsFocus == true)
							{
								browseQte.EditPremiereCase();
							}
							browsePrix.GeneListeNonThread();
							if (browsePrix.ContainsFocus == true)
							{
								browsePrix.EditPremiereCase();
							}

							// Keeps the first header number; with no headers, _Reference keeps its
							// earlier value. Setting _ValidatedRecord afterwards is what lets the
							// reactivation handlers open the lines window.
							foreach (Int64 I in _DatasCdeRec.MetierEntrer.GetNoEntetes())
							{
								_Reference = I; break;
							}
							_ValidatedRecord = true;
						});
			}
		}

		private void avDatePrevLiv_Validating(object sender, CancelEventArgs e)
		{
			// Copies the entered date to every line of the movement, passing true as the second
			// argument.
			_DatasCdeRec.MetierEntrer.SetAllDatePre(avDatePrevLiv.Date, true);
		}
        #endregion
    }
}
