/*
 * Runs the start of a sale in the sale window and the editing of its detail lines. A Tab in the
 * debit-number box compares the entered number with _MaxNDebit. Depending on the result, it
 * resumes an existing debit (_Demande, then _RepriseDebit), computes the next number
 * (InitNewDebit) or goes to the cashier step (DebutDeLaVente). Each database step is a Traitment
 * whose TraitmentProc fills a local captured by its TraitmentComplete, which then updates
 * _DebitEncours, InfoVente, _PhaseDeVente and the window. Line edits change a TDetVte, then
 * AfficheDetail redraws the row and _ReCalculTotalDetvte rebuilds the totals, the detaxe payments
 * and the payment list.
 */
using System;
using RepGestionSQL;
using System.Windows.Forms;
using Parametre;
using Browse;
using GestionBase.ClassWrite;
using GestionBase.ClassWrite.StuctureTable;
using RepGestionBase;
using RepGestionBase.Utilitaire.MessageLog;
using RepCommon;
using TelleLio;
using TelleLio.Lieur;
using AvForm;
using logger;
using VegaControl;
using Listes;
using TemplateObjet;
using TemplateObjet.API;
using DesignProgress;
using quaveZa;
using LanveTo;
using GestionVte.Lot.GestionPromo;
using IOLicence;

namespace Ventes
{
	public partial class OVentes : IOVentes
	{
		#region Gestion du Control N° Debit
		/// <summary>
		/// Handles Tab in the debit-number box by comparing the entered number with _MaxNDebit, the
		/// number InitNewDebit prepared, and choosing between resuming, renumbering or starting a
		/// sale.
		/// </summary>
		private void ControlNDebit_PressTabKey(object sender, VTextBox.EventArgTab e)
		{
			e.Cancel = true;
			long max, val;
			if (_FenetreVente.ControlNDebit.OnValidating())
			{
				val = _FenetreVente.ValeurNDebit;
				// Both numbers are split into a counter in the low 14 bits and a till part in the
				// bits above. With _MaxNDebit = (3 << 14) + 5 = 49157, the till part is 3 and the
				// counter 5.
				long max14 = (_MaxNDebit & 0x3fff);
				long val14 = (val & 0x3fff);
				long caisse_max = (_MaxNDebit >> 14);
				long caisse = (val >> 14);
				// With that maximum, 49158 (counter 6) is looked up by _Demande. 65541 = (4 << 14)
				// + 5 has the same counter and a higher till, so InitNewDebit runs. Only 49157
				// itself reaches the last branch.
				if (caisse < caisse_max || max14 != val14)
				{
					_Demande(val, _FenetreVente.ControlNDebit);
					_ControlNouveauDebit = false;
				}
				else if (caisse > caisse_max)
				{
					// Nouvelle caisse 
					InitNewDebit();
				}
				else
				{
					// The flag marks a fresh debit rather than a resumed one; the lookup path and
					// InitNewDebit clear it.
					_ControlNouveauDebit = true;
					//Récupération des options dynamiquement
					InfoVente.OptionsVente = ParamVente.OptionVente.Clone() as ParamVente;

					// With AutoCaissier the cashier step is skipped and DebutDeLaVente starts with
					// the configured code; an empty or null code only logs an error and the window
					// does not move on.
					if (InfoVente.OptionsVente.AutoCaissier)
					{
						//Auto caissier
						if (InfoVente.OptionsVente.No_Caissier == "" || InfoVente.OptionsVente.No_Caissier == null)
						{
							//Pas de caissier trouvé car pas de No_Vendeur par défaut dans parametres magasin
							logger.ULog.AppLog.Error(new UEG_Exception(33554612));
						}
						else
						{
							DebutDeLaVente(InfoVente.OptionsVente.No_Caissier);
						}
					}
					else
					{
						//Pas d'auto caissier 
						_FenetreVente.ControlCaissier.Enabled = true;
						// Without AutoCaissier the window switches to the cashier-code phase with
						// an empty box; with AutoVendeur the box is pre-filled with _No_Vendeur
						// and _PullsRecherche is raised.
						_FenetreVente.ValeurCaissier = "";
						_PhaseDeVente = PhaseDeVente.CodeCassier;
						_FenetreVente.ChangementDePhase(_PhaseDeVente);
						_FenetreVente.ControlCaissier.Focus();
						//Auto Vendeur, uniquement hors auto caissier
						if (InfoVente.OptionsVente.AutoVendeur)
						{
							//Affiche le vendeur
							_FenetreVente.ControlCaissier.Choix = _No_Vendeur;
							_PullsRecherche = true;
						}
					}
				}
			}
			else
			{
				// A number that fails validation is looked up as 0.
				_ControlNouveauDebit = false;
				max = 0;
				_Demande(max, _FenetreVente.ControlNDebit);
			}
			// SendKeys.Flush processes the Windows messages still queued, so keystrokes sent
			// during this handling are dealt with before it returns.
			SendKeys.Flush();
		}

		/// <summary>
		/// Looks up debit number Demande for the current sale header. TraitmentProc builds it
		/// through TLigVte.CreateOnEntVte with the current header and update options, and
		/// TraitmentComplete acts on the local debit both delegates share. Control is the control
		/// that gets focus back when nothing is found.
		/// </summary>
		private void _Demande(long Demande, Control Control)
		{
			Traitment _Recherche = new Traitment();
			TLigVte debit = null;
			_Recherche.TraitmentProc += (Traitment.TraitmentEventHandler)(delegate(Traitment Source, ProgressStats Stats)
			{
				SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
				reader.RawTraitement += delegate(SQLDirectReader Reader)
				{
					debit = TLigVte.CreateOnEntVte(InfoVente.No_EntVte, Demande, InfoVente.No_Pays,
						new TLigVte.TInfoEntete(InfoVente.Date_Vte, InfoVente.No_Magasin, InfoVente.Caisse, InfoVente.Code_Magasin, LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil),
						new TLigVte.TOptionMaj(ParamVente.OptionVente.MajAuto, ParamVente.OptionVente.Negatif, Parametre.CurrentUser.Params.Comportement.RbRemise, Parametre.CurrentUser.Params.Comportement.DateDActivation, Parametre.CurrentUser.Params.Comportement.TailleDecimal),
						Reader);
				};
				reader.Execute(Source);
			});
			_Recherche.TraitmentComplete += (Traitment.TraitmentCompleteEventHandler)(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				// An error, no object or an unsuccessful read all count as not found; the
				// card-removal menus stay disabled.
				if (Error != null || debit == null || !debit.ReadOk())
				{
					// Le menu suivant doit être activé uniquement si un débit est repris
					((MenuItem)_SuppClient1).Enabled = false;
					((MenuItem)_SuppClient2).Enabled = false;
					// Pas de débit trouvé
					Control.Focus();
					_ControlNouveauDebit = false;
				}
				else
				{
					// On success it becomes _DebitEncours, is linked by Lieur, handed to _Promo
					// and resumed by _RepriseDebit, which moves the window into the Vente phase.
					_DebitEncours = debit;
					Lieur(_DebitEncours);
					_Promo.SetDebit(_DebitEncours);
					_RepriseDebit(_DebitEncours);
				}
			});
			// _Demande returns nothing itself; whatever the lookup finds is applied in
			// TraitmentComplete.
			_Recherche.BeginExecute(_FenetreVente.GetForm());
		}
		#endregion
		#region Initialisation d'un nouveau débit

		/// <summary>
		/// Initialisation d'un nouveau débit
		/// </summary>
		public void InitNewDebit()
		{
			_ControlNouveauDebit = false;
			Traitment NouveauDebit = new Traitment();
			// max is shared by both delegates and stays 0 when the query returns no row or a NULL
			// value.
			long max = 0;

			NouveauDebit.TraitmentProc += (Traitment.TraitmentEventHandler)(delegate(Traitment Source, ProgressStats Stats)
			{
				// Runs off the UI thread: the highest number of this till in the day (CalculMaxDebit).
				SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions,
					string.Format(CalculMaxDebit, "(" + (~0x3fffL) + ")", 1, (long)InfoVente.Caisse << 14, "'" + (InfoVente.No_EntVte ?? "").Replace("'", "''") + "'"));
				reader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
				{
					if (Result.DataReader.Read() && !Result.DataReader.IsDBNull(0))
					{
						// With Caisse 3 and a value of 7 read, max = 7 - 1 + 49152 = 49158.
						max = Convert.ToInt64(Result.DataReader.GetValue(0)) - 1 + ((long)InfoVente.Caisse << 14);
					}
				};
				reader.Execute(Source);
			});

			NouveauDebit.TraitmentComplete += (Traitment.TraitmentCompleteEventHandler)(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				// max + 1 becomes both _MaxNDebit and the displayed number: 49159 = (3 << 14) + 7
				// in that example. With no row, max stays 0 and the number is 1. A negative max
				// leaves the window unchanged.
				if (Error == null && max >= 0)
				{
					_MaxNDebit = max + 1;
					_FenetreVente.ValeurNDebit = max + 1;
					ParamVente vente = ParamVente.OptionVente;
					//Récupération des options dynamiquement
					InfoVente.OptionsVente = vente.Clone() as ParamVente;

					// Same start-up as the equal-number branch of ControlNDebit_PressTabKey,
					// except that AutoCaissier and No_Caissier are read from the live
					// ParamVente.OptionVente rather than the clone; AutoVendeur is still read from
					// the clone.
					if (vente.AutoCaissier)
					{
						//Auto caissier: pas besoin de déclaration du caissier on démarre directement
						if (vente.No_Caissier == "" || vente.No_Caissier == null)
						{
							//Pas de caissier trouvé car pas de No_Vendeur par défaut dans parametres magasin
							logger.ULog.AppLog.Error(new UEG_Exception(33554612));
						}
						else
						{
							DebutDeLaVente(vente.No_Caissier);
						}
					}
					else
					{
						_FenetreVente.ControlCaissier.Enabled = true;
						_FenetreVente.ValeurCaissier = "";
						_PhaseDeVente = PhaseDeVente.CodeCassier;
						_FenetreVente.ChangementDePhase(_PhaseDeVente);
						_FenetreVente.ControlCaissier.Focus();
						//Auto Vendeur, uniquement hors auto caissier
						if (InfoVente.OptionsVente.AutoVendeur)
						{
							//Affiche le vendeur
							_FenetreVente.ControlCaissier.Choix = _No_Vendeur;
							_PullsRecherche = true;
						}
					}
				}
			});
			NouveauDebit.BeginExecute(_FenetreVente.GetForm());
		}

		#endregion
		/// <summary>
		/// Déclenche le processus de Débit par récupération du code caissier et code vendeur
		/// (lecture du vendeur puis création du débit : ContexteVendeur de OVentes.Contextes).
		/// </summary>
		/// <param name="No_Caissier">Code caissier</param>
		public void DebutDeLaVente(string No_Caissier)
		{
			// The cashier code is stored in InfoVente before the read because TraitmentProc takes
			// it from there.
			Traitment Go = new Traitment();
			System.Windows.Forms.SendKeys.Flush();

			InfoVente.No_Caissier = No_Caissier;
			LVendeur Vendeur = null;
			Go.TraitmentProc += (Traitment.TraitmentEventHandler)(delegate(Traitment Source, ProgressStats Stats)
			{
				SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
				reader.RawTraitement += delegate(SQLDirectReader Reader)
				{
					Vendeur = LVendeur.CreateOnVendeur(InfoVente.No_Caissier, Reader);
				};
				reader.Execute(Source);
			});
			Go.TraitmentComplete += (Traitment.TraitmentCompleteEventHandler)(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
			{
				// Only a seller that read successfully starts the sale; any error or unknown code
				// returns input to the cashier box.
				if (Error == null && Vendeur != null && Vendeur.ReadOk())
				{
					InfoVente.Vendeur = Vendeur;
					// With EnModif the current _DebitEncours is kept and only its seller and the
					// window change. Otherwise a new empty TLigVte is built from the current
					// header and options. It is bound to _Promo and Lieur and numbered from the
					// displayed debit number, with counters reset, the card active and MinPoint 0.
					if (!EnModif)
					{
						_DebitEncours = new TLigVte(
							new TLigVte.TInfoEntete(InfoVente.Date_Vte, InfoVente.No_Magasin, InfoVente.Caisse, InfoVente.Code_Magasin, LienSGBDM.SGBDM.Replicateur.CurrentUser.No_Profil),
							new TLigVte.TOptionMaj(ParamVente.OptionVente.MajAuto, ParamVente.OptionVente.Negatif, Parametre.CurrentUser.Params.Comportement.RbRemise, Parametre.CurrentUser.Params.Comportement.DateDActivation, Parametre.CurrentUser.Params.Comportement.TailleDecimal));
						_Promo.SetDebit(_DebitEncours);
						Lieur(_DebitEncours);
						_DebitEncours.No_EntVte = InfoVente.No_EntVte;
						_DebitEncours.N_Debit = _FenetreVente.ValeurNDebit.ToString();
						_DebitEncours.CompteurAZero();
						_DebitEncours.CarteActive = true;
						_FenetreVente.ActivationCarte.Checked = false;
						InfoVente.MinPoint = 0;
					}
					// In both cases the debit receives a clone of the seller.
					_DebitEncours.SetVendeur((LVendeur)Vendeur.Clone());
					_FenetreVente.ControlRecherche.Enabled = true;
					_FenetreVente.ControlNote.Enabled = true;
					// From here the debit number and cashier boxes are locked, entry goes through
					// the search box, and both lists accept input in the Vente phase.
					_FenetreVente.ControlCaissier.Enabled = false;
					_FenetreVente.ControlNDebit.Enabled = false;
					_FenetreVente.ControlRecherche.Focus();
					_FenetreVente.RechercheParListeDebit.Enabled = false;

					_FenetreVente.ValeurRecherche = "";
					AfficheDebit(_DebitEncours);
					_PhaseDeVente = PhaseDeVente.Vente;
					_FenetreVente.ListDetvte.SaisieBox = true;
					_FenetreVente.ListReglement.SaisieBox = true;
					_FenetreVente.ChangementDePhase(_PhaseDeVente);
				}
				else
				{
					// Code caissier inconnu : la saisie revient sur le code caissier.
					_FenetreVente.ControlCaissier.Enabled = true;
					_FenetreVente.ControlCaissier.Focus();
				}
			});
			Go.BeginExecute(_FenetreVente.GetForm());
		}

		/// <summary>
		/// Repprise d'un debit
		/// </summary>
		/// <param name="LigVte">Ligne de vente à reprendre</param>
		private void _RepriseDebit(TLigVte LigVte)
		{
			//Copie les informations qu'il faut mettre à jour
			_FenetreVente.ValeurNDebit = Convert.ToInt64(LigVte.N_Debit);
			// The cashier of a resumed sale is taken from the debit's No_Vendeur.
			InfoVente.No_Caissier = LigVte.No_Vendeur;
			InfoVente.Vendeur = LigVte.Vendeur;
			_FenetreVente.ControlRecherche.Enabled = true;
			_FenetreVente.ControlCaissier.Enabled = false;
			_FenetreVente.ControlNDebit.Enabled = false;
			_FenetreVente.RechercheParListeDebit.Enabled = false;

			_FenetreVente.ValeurRecherche = "";
			_FenetreVente.ControlRecherche.Focus();

			_PhaseDeVente = PhaseDeVente.Vente;
			_FenetreVente.ListDetvte.SaisieBox = true;
			_FenetreVente.ListReglement.SaisieBox = true;
			_FenetreVente.ChangementDePhase(_PhaseDeVente);

			// Totals, promotions and detaxe payments are recomputed at once for the resumed debit.
			_ReCalculTotalDetvte();

		}
		#region Gestion des Détail de vente et des Totaux

		#region PopUp Menu
		
		/// <summary>
		/// Deleting a payment needs a selected row in the Vente phase, and _SuppClient2 needs a
		/// card on the sale (InfoVente.Carte) in that phase. Each item is set both ways on every
		/// popup, so the menu follows the current state.
		/// </summary>
		private void MBrowse_PopupListReglement(object sender, EventArgs e)
		{
			if (_FenetreVente.ListReglement.SelectValide() && (_PhaseDeVente == PhaseDeVente.Vente))
			{
				_SuppListReglement.Enabled = true;
			}
			else
			{
				_SuppListReglement.Enabled = false;
			}
			if (InfoVente.Carte == null || _PhaseDeVente != PhaseDeVente.Vente)
			{
				_SuppClient2.Enabled = false;
			}
			else
			{
				_SuppClient2.Enabled = true;
			}
		}
		/// <summary>
		/// Same rules for the detail list with _SuppClient1. Card options are offered only for a
		/// line carrying internal card data, and the defect entry only for a line marked defective.
		/// </summary>
		private void MBrowse_PopupListDetvte(object sender, EventArgs e)
		{

			if (_FenetreVente.ListDetvte.SelectValide() && (_PhaseDeVente == PhaseDeVente.Vente))
			{
				_SuppListDetvte.Enabled = true;
			}
			else
			{
				_SuppListDetvte.Enabled = false;
			}
			if (InfoVente.Carte == null || _PhaseDeVente != PhaseDeVente.Vente)
			{
				_SuppClient1.Enabled = false;
			}
			else
			{
				_SuppClient1.Enabled = true;
			}

			if (_FenetreVente.ListDetvte.SelectValide())
			{
				TDetVte DetVte = _FenetreVente.ListDetvte.GetChampDeReference(_FenetreVente.ListDetvte.Selected) as TDetVte;
				_ModificationOptionCarte.Enabled = DetVte.DonneeCarteInterne != null;
				_ModificationDefectueux.Enabled = DetVte.Defectueux;
			}
			else
			{
				_ModificationOptionCarte.Enabled = false;
				_ModificationDefectueux.Enabled = false;
			}
		}
		#endregion
		/// <summary>
		/// Rebuilds the totals row of the detail list from scratch on each call. Promotions are
		/// validated first, then four cells are zeroed and re-summed over every line. The card,
		/// detaxe payments, payment list and HTML information are then refreshed from those totals.
		/// </summary>
		private void _ReCalculTotalDetvte()
		{
			if (_Promo != null) _Promo.ValidePromo();
			_FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.PVT.Index].Decimal = 0;
			_FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.PVTHS.Index].Decimal = 0;
			// Cells 10 and 11 are addressed by fixed index: 10 sums PVTTC_Theo and 11 sums PVT
			// converted into InfoVente.Monnaie.
			_FenetreVente.ListDetvte.donneeTotal.data[10].Decimal = 0;
			_FenetreVente.ListDetvte.donneeTotal.data[11].Decimal = 0;
			TotalDetVte = 0;
			TotalQte = 0;
			foreach (TDetVte D in _FenetreVente.ListDetvte.ClassWrites)
			{
				TotalDetVte += D.PVT;
				TotalQte += D.QT_Vte;
				_FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.PVT.Index].Decimal += D.PVT;
				_FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.PVTHS.Index].Decimal += D.PVHS;
				_FenetreVente.ListDetvte.donneeTotal.data[10].Decimal += D.PVTTC_Theo;
				decimal val = 0;
				// Without SDMonnaie each line adds 0, so cell 11 stays 0.
				if (InfoVente.SDMonnaie != null)
				{
					val = InfoVente.SDMonnaie.ToConvert(D.PVT, InfoVente.Monnaie, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
				}
				_FenetreVente.ListDetvte.donneeTotal.data[11].Decimal += val;
			}
			// The quantity cell holds a pair: the value and its text.
			_FenetreVente.ListDetvte.donneeTotal.data[_FenetreVente.Qte.Index].donnee = new object[] { TotalQte, TotalQte.ToString() };
			_FenetreVente.TotalDebit = StringTotal();
			_CalCulCarte();

			// A detaxe payment with SOLDE behaviour follows _CalCulDetaxe. With DetaxeFlottant, an
			// amount already entered is kept and only a zero amount is filled in. For a detaxe of
			// 12.50, Rg 0 becomes 12.50 either way; Rg 10 stays 10 when the option is set.
			TModReg Detaxe =
				_DebitEncours.ModRegs.RechercherReg(RepCommon.ComportementReglement.DET, RepCommon.ComportementReglement.SOLDE);
			if (Detaxe != null)
			{
				decimal detaxeV = _CalCulDetaxe();
				if ((Detaxe.Rg != detaxeV) && (!ParamVente.OptionVente.DetaxeFlottant || Detaxe.Rg == 0))
				{
					// The position in ModRegs is used as the row of ListReglement, which relies on
					// both holding the payments in the same order.
					int i = _DebitEncours.ModRegs.IndexOf(Detaxe);
					((Listes.BListView)_FenetreVente.ListReglement).Items[i].data[_FenetreVente.Montant.Index].Decimal = detaxeV;
					Detaxe.Rg = detaxeV;
					((Listes.BListView)_FenetreVente.ListReglement).Invalidate();
					_ReCalculTotalReg(true);
				}
				// Whether or not the amount changed, the detaxe line is taken out of quarantine.
				Detaxe.Quarantaine = TypeQuarantaine.HorsQuarantaine;
			}

			// The CHANGE variant carries the same amount negated, so a detaxe of 12.50 gives
			// -12.50 here and the two lines add up to zero in TotalReg when both exist.
			TModReg detaxeMonnaie = _DebitEncours.ModRegs.RechercherReg(RepCommon.ComportementReglement.DET, RepCommon.ComportementReglement.CHANGE);
			if (detaxeMonnaie != null)
			{
				decimal detaxeV = -_CalCulDetaxe();
				if ((detaxeMonnaie.Rg != detaxeV) && (!ParamVente.OptionVente.DetaxeFlottant || detaxeMonnaie.Rg == 0))
				{
					int i = _DebitEncours.ModRegs.IndexOf(detaxeMonnaie);
					((Listes.BListView)_FenetreVente.ListReglement).Items[i].data[_FenetreVente.Montant.Index].Decimal = detaxeV;
					detaxeMonnaie.Rg = detaxeV;
					((Listes.BListView)_FenetreVente.ListReglement).Invalidate();
					_ReCalculTotalReg(true);
				}
				detaxeMonnaie.Quarantaine = TypeQuarantaine.HorsQuarantaine;
			}
			_FenetreVente.ListReglement.ActiveFocus = false;
			_FenetreVente.ListReglement.GeneListeNonThread();
			InformationHtml();//Calcul les informations pour la page html
		}

		/// <summary>
		/// Gestion des libres accès selon certains états
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListDetvte_CanEditLine(object sender, EventArgsEdit e)
		{
			// A line carrying internal card data cannot be edited; any other line keeps the
			// e.Valide it arrived with.
			BrowseClassWrites bCw = _FenetreVente.ListDetvte as BrowseClassWrites;
			if (bCw.SelectValide())
			{
				TDetVte DetVte = bCw.GetChampDeReference(e.Ligne) as TDetVte;
				if (DetVte.DonneeCarteInterne != null)
				{
					e.Valide = false;
				}
			}
		}

		/// <summary>
		/// Gestion des options Modification de certaines colonnes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListDetvte_SelectEdit(object sender, EventArgsEdit e)
		{
			// Prepares editing of a cell. The quantity box takes the unit and sale size of the
			// line's model, or plain units and size 1 when the model cannot be read.
			BrowseClassWrites bCw = _FenetreVente.ListDetvte;
			BColumnHeader colunmEdit = bCw.Columns[e.Colonne];

			if (bCw.SelectValide())
			{
				TDetVte DetVte = bCw.GetChampDeReference(e.Ligne) as TDetVte;
				//Charge l'Article en Read
				if (DetVte.Critmod.ReadOk())
				{
					this._EditBoxQte.SystemeMetrique = DetVte.Critmod.Modele.Unite;
					this._EditBoxQte.Taille = DetVte.Critmod.Modele.TailleEnVente;
				}
				else
				{
					this._EditBoxQte.SystemeMetrique = RepCommon.SystemeMetrique.Unite;
					this._EditBoxQte.Taille = 1;
				}
			}
			// With promotions on, the discount box is pre-filled from RemiseAuto + PVT over |PV ×
			// QT_Vte|. For PV 10, QT_Vte 2, PVT 16 and RemiseAuto 2 this gives 1 - 18 / 20 = 0.10.
			// A zero PV × QT_Vte gives 0 instead of a division by zero.
			if (colunmEdit == _FenetreVente.RemSolde && ParamVente.OptionVente.Promotion)
			{
				TDetVte DetVte = bCw.GetChampDeReference(e.Ligne) as TDetVte;
				if (DetVte.RemiseAuto != 0)
				{
					if ((DetVte.PV * DetVte.QT_Vte) != 0)
						e.ControlSaisie.Donnee = 1 - (DetVte.RoundTruncate(DetVte.RemiseAuto + DetVte.PVT) / Math.Abs(DetVte.RoundTruncate(DetVte.PV * DetVte.QT_Vte)));
					else
						e.ControlSaisie.Donnee = 0;
				}
			}
		}

		/// <summary>
		/// Gestion des contrôles saisies sur câblage dynamique des colonnes
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListDetvte_ValideEdit(object sender, EventArgsEdit e)
		{
			// Applies a validated cell edit to its TDetVte. Seller cells set the line's seller
			// directly. The numeric and list columns go through the edit control's validation, and
			// every applied branch except quantity ends in AfficheDetail.
			BrowseClassWrites bCw = _FenetreVente.ListDetvte;
			BColumnHeader colunmEdit = bCw.Columns[e.Colonne];
			TDetVte DetVte;
			//Charge l'Article en Read
			if (bCw.SelectValide())
			{
				DetVte = bCw.GetChampDeReference(e.Ligne) as TDetVte;
				if (DetVte.Critmod.ReadOk() == true)
				{
					//Passe en mode saisie dynamique pour le controlBox
					this._EditBoxQte.SystemeMetrique = DetVte.Critmod.Modele.Unite;
					this._EditBoxQte.Taille = DetVte.Critmod.Modele.TailleEnVente;
				}
				else
				{
					this._EditBoxQte.SystemeMetrique = RepCommon.SystemeMetrique.Unite;
					this._EditBoxQte.Taille = 1;
				}
			}
			if (colunmEdit == _FenetreVente.Vendeur)
			{
				DetVte = bCw.GetChampDeReference(e.Ligne) as TDetVte;
				LVendeur Vendeur = LVendeur.CreateOnSaisie(bCw.ControlSaisies[colunmEdit.TypeSaisie].Donnee as object[]);
				DetVte.SetVendeur(Vendeur);
			}
			else if (colunmEdit == _FenetreVente.Qte || colunmEdit == _FenetreVente.RemSolde || colunmEdit == _FenetreVente.PVU
					|| colunmEdit == _FenetreVente.PVT || colunmEdit == _FenetreVente.Statut || colunmEdit == _FenetreVente.Defectueux)
			{

				//Teste le contôle de saisie OK
				if (bCw.ControlSaisies[colunmEdit.TypeSaisie].OnValidating())
				{
					Object valeur = bCw.ControlSaisies[colunmEdit.TypeSaisie].Donnee;
					//Si la valeur de la saisie est A (abandonner) ou qu'il y a une saisie libre du type 0,A
					if (valeur.ToString().ToUpper() == Abandon ||
						(valeur is object[] && (valeur as object[]).Length > 1 && (valeur as object[])[1].ToString().ToUpper() == Abandon))
					{
						(bCw.ControlSaisies[colunmEdit.TypeSaisie] as iDefaut).Defaut();
						// The line is deleted and the edit refused before any value is applied.
						SuppressionDetVte();
						e.Valide = false;
						return;
					}
					// Non-numeric input is ignored without message for the price and discount
					// columns. Statut, Defectueux and Qte pass because their value is read from an
					// object array.
					if (valeur is decimal || FormatString.IsNumeric(valeur.ToString()) || colunmEdit == _FenetreVente.Statut
						|| colunmEdit == _FenetreVente.Defectueux || colunmEdit == _FenetreVente.Qte)
					{
						DetVte = bCw.GetChampDeReference(e.Ligne) as TDetVte;
						// pourcentage starts as the line's current rate, so price edits keep it.
						decimal pourcentage = DetVte.P100Solde;
						if (colunmEdit == _FenetreVente.Qte)
						{
							int QTE_VTE = Convert.ToInt32((valeur as object[])[0]);//Extrait la qté numérique
							//Controle si Qté en stock ok
							CSTRights Autorisation = CSTRights.Permanent;
							CSTRights log = CSTRights.Permanent;
							Int32 MsgErreur = 0, produit = 1;
							if (DetVte.Article.ReadOk() && DetVte.MAJ!=OpMaj.Insert && _DicStock.ContainsKey(DetVte.Article.No_Interne))
							{
								// The remaining stock (the article's stock less the ticket's unsaved
								// quantity) counts the line's current quantity back in; lines marked
								// Insert keep the default of 1 and pass.
								produit = DetVte.Article.Stock - _DicStock[DetVte.Article.No_Interne] + DetVte.QT_Vte;
							}
							// With Stock 5, 6 units in _DicStock and a line quantity of 1, produit
							// is 5 - 6 + 1 = 0, so any positive quantity needs authorization; zero
							// or negative quantities never do.
							if (produit <= 0 && QTE_VTE > 0)
							{
								Autorisation = CSTRights.AlerteStockNegatif;
								log = CSTRights.OfflineStockNegatif;
								MsgErreur = 150995038;
							}

							// Controle si le droit à changer la QTE est OK
							// Si ce droit est true alors Autorise la modification de la quantité contrairement au Stock Négatif qui provoque toujours un message
							if (MsgErreur != 0)
							{
								MsgLogin _MessageLog = new MsgLogin();
								_MessageLog.Caisse = this.InfoVente.Caisse;
								_MessageLog.CodeMagasin = this.InfoVente.Code_Magasin;
								_MessageLog.Date = this.InfoVente.Date_Vte;
								_MessageLog.Nofication = true;
								// VBVerrou.Autorisation is given _ModifQte and _CancelQte as
								// callbacks with the line, quantity and row; when it returns
								// false, a hotspot with the message is shown on the search box.
								if (!VBVerrou.Autorisation(Autorisation, log, _FenetreVente.GetForm(), _MessageLog,
								new TemplateDelegateP<object>(_ModifQte), new TemplateDelegateP<object>(_CancelQte),
								new Object[] { DetVte, QTE_VTE, e.Ligne }))
								{
									new VCtrlHotSpot(_FenetreVente.ControlRecherche, MsgErreur);
								}
							}
							else
							{
								_ModifQte(new Object[] { DetVte, QTE_VTE, e.Ligne });
							}
							// Returning here skips the AfficheDetail at the end, since _ModifQte
							// and _CancelQte both call it themselves.
							return;
						}

						else if (colunmEdit == _FenetreVente.RemSolde)
						{
							pourcentage = System.Convert.ToDecimal(valeur);
							if (ParamVente.OptionVente.BP100Solde)
							{
								bool autre = true;
								if (DetVte.Article != null && DetVte.Article is TarificationArticle)
								{
									TarificationArticle ARTICLE = DetVte.Article as TarificationArticle;
									if (ARTICLE.StatutSolde != RepCommon.StatutVte.GENERAL)
									{
										DetVte.PVS = ARTICLE.PVS;
										DetVte.Statut = ARTICLE.StatutSolde;
										autre = false;
									}
								}
								// The cap is P100Solde percent: with P100Solde 30, a typed 0.5
								// becomes 0.30. An article with its own sale status is not capped
								// and gives the line its PVS and StatutSolde.
								if (autre && ((pourcentage * 100) > ParamVente.OptionVente.P100Solde))
								{
									pourcentage = (decimal)ParamVente.OptionVente.P100Solde / 100;
								}
							}
							DetVte.PVS = Solde(DetVte.PV, pourcentage);
							if (pourcentage != 0) DetVte.Statut = AutoStatut(DetVte);
							else DetVte.Statut = RepCommon.StatutVte.GENERAL;
						}
						else if (colunmEdit == _FenetreVente.PVU)
						{
							// The sign is dropped, and a changed price is applied only after
							// _AutoriseModifPVU; otherwise the edit box is reset to the old PV.
							decimal pv = Math.Abs(Convert.ToDecimal(valeur));
							if (pv != DetVte.PV)
							{
								if (_AutoriseModifPVU(DetVte, pv))//Autorisation
								{
									DetVte.PV = pv;
								}
								else
								{
									((Listes.BListView)bCw).ControlSaisies[colunmEdit.TypeSaisie].Donnee = DetVte.PV;// Force retour PV initial
								}
								((Listes.BListView)bCw).Invalidate();//Raffraichi la ligne, pour geler l'ancienne valeur saisie
							}

							// PVS is recomputed from the price with the rate the line already had,
							// so a discounted line keeps its percentage on the new price.
							DetVte.PVS = Solde(DetVte.PV, pourcentage);
							if (pourcentage != 0) DetVte.Statut = AutoStatut(DetVte);
							else DetVte.Statut = RepCommon.StatutVte.GENERAL;
						}
						else if (colunmEdit == _FenetreVente.PVT)
						{
							decimal pvt = System.Convert.ToDecimal(valeur);
							// Only a total above |PV × QT_Vte| changes the unit price. With PV 10
							// and QT_Vte 3, 36 asks to raise PV to 12, while 24 stays a discount
							// handled by ChangePVT. A refused raise resets the total to PV ×
							// QT_Vte.
							if (Math.Abs(pvt) > Math.Abs(DetVte.PV * DetVte.QT_Vte))
							{
								decimal pv;
								if (DetVte.QT_Vte != 0) pv = Math.Abs(pvt / DetVte.QT_Vte);
								else pv = Math.Abs(pvt);
								if (_AutoriseModifPVU(DetVte, pv))//Autorisation
								{
									DetVte.PV = pv;
								}
								else
								{
									pvt = DetVte.PV * DetVte.QT_Vte;
									((Listes.BListView)bCw).ControlSaisies[colunmEdit.TypeSaisie].Donnee = pvt;// Force retour PV initial
								}
							}
							ChangePVT(DetVte, pvt);
						}
						else if (colunmEdit == _FenetreVente.Statut)
						{
							// Statut and Defectueux take the first element of the chosen pair.
							DetVte.Statut = (RepCommon.StatutVte)(valeur as object[])[0];
						}
						else if (colunmEdit == _FenetreVente.Defectueux)
						{
							DetVte.Defectueux = (RepCommon.CarteDefaut)(valeur as object[])[0] == RepCommon.CarteDefaut.Defauctueux;
							// The defect message dialog opens whenever the line has no message
							// yet, whichever way the flag was set.
							if (DetVte.MessageDefectueux == "") Ventes.GestionVente.MessageDefectueux.Appel(DetVte, this._FenetreVente.GetForm());
						}
						AfficheDetail(bCw, e.Ligne, colunmEdit);
					}
				}
				else
				{
					//Controle KO renvois non validé
					e.Valide = false;
				}

			}
		}

		/// <summary>
		/// Sets a line from a typed total, then caps the discount and derives the status from the
		/// resulting rate.
		/// </summary>
		private void ChangePVT(TDetVte DetVte, decimal pvt)
		{
			DetVte.PVT = pvt;//Le détail des calcul s'applique sur cette prop
			//Le PVT ne prend pas en compte la remise auto !!!!
			if (ParamVente.OptionVente.Promotion) DetVte.PVT += DetVte.RemiseAuto;
			//Controle des soldes ne peut pas dépasser 100-BP Solde
			if (ParamVente.OptionVente.BP100Solde)
			{
				bool autre = true;
				if (DetVte.Article != null && DetVte.Article is TarificationArticle)
				{
					TarificationArticle ARTICLE = DetVte.Article as TarificationArticle;
					if (ARTICLE.StatutSolde != RepCommon.StatutVte.GENERAL)
					{
						DetVte.PVS = ARTICLE.PVS;
						DetVte.Statut = ARTICLE.StatutSolde;
						autre = false;
					}
				}
				if (autre && ((DetVte.P100Solde * 100) > ParamVente.OptionVente.P100Solde))
				{
					// The capped total is PV × QT_Vte at (100 - P100Solde) percent, rounded to
					// hundredths: PV 10, QT_Vte 3 and P100Solde 30 give Math.Round(2100) / 100 =
					// 21.
					DetVte.PVT = (Math.Round(DetVte.PV * DetVte.QT_Vte * (100 - ParamVente.OptionVente.P100Solde))) / 100;
				}
			}
			if (DetVte.P100Solde != 0) DetVte.Statut = AutoStatut(DetVte);
			else DetVte.Statut = RepCommon.StatutVte.GENERAL;
		}

		/// <summary>
		/// Applies rate P100 (0.2 for 20 %) to price Pv; a zero rate returns Pv unchanged.
		/// </summary>
		private decimal Solde(decimal Pv, decimal P100)
		{
			if (P100 != 0)
			{
				string pvV = Pv.ToString("n" + Parametre.CurrentUser.Params.Comportement.TailleDecimal);
				// Formatting Pv to TailleDecimal decimals and parsing it back detects extra
				// decimals. With 2 decimals, 9.987 reads back as 9.99, so the result is rounded to
				// 4 places (7.9896 at 20 %). 9.99 reads back equal and goes through ArrondiSolde.
				if ((System.Convert.ToDecimal(pvV) != Pv))
					return Math.Round(Pv * (1 - P100), 4);
				else
					return InfoVente.OptionsVente.ArrondiSolde.Round(
						Pv * (1 - P100),
						Parametre.CurrentUser.Params.Comportement.TailleDecimal);
			}
			else return Pv;
		}

		/// <summary>
		/// Callback for a refused quantity. param holds the line, the quantity and the row in that
		/// order, as built in ListDetvte_ValideEdit. The row is redrawn before _CancelVente
		/// receives the same array.
		/// </summary>
		private void _CancelQte(params object[] param)
		{
			TDetVte detV = (TDetVte)param[0];
			int qte = (int)param[1];
			int ligne = (int)param[2];
			AfficheDetail(_FenetreVente.ListDetvte, ligne, _FenetreVente.Qte);
			_CancelVente(param);
		}

		private void AfficheDetail(Browse.BrowseClassWrites liste, int Ligne, BColumnHeader colonne)
		{
			//Attention cette méthode permet de s'assurer que la saisie a bien eu lieu, pour pouvoir ensuite calculer les totaux
			liste.AppelLigneParLigne(liste.ClassWrites, (TClassWrite)liste.GetChampDeReference(Ligne), liste.Items[Ligne]);
			// Copies the redrawn cell back into the edit control, so it shows what the line really
			// holds, such as a quantity rewritten by the QT_Vte setter.
			liste.ControlSaisies[colonne.TypeSaisie].Donnee = liste.Items[Ligne].data[colonne.Index].donnee;
			_ModifDetail = true;
			_ReCalculTotalDetvte();
			_AddTotal();
			// Entry moves on only when Tab leaves the last row on PVT or Defectueux. The list
			// drops its edit focus and is regenerated, and the line goes to _AddAfficheur unless
			// the search box already has focus. The search box then takes focus.
			if (Ligne == liste.Items.Count - 1 && liste.TabPress && (colonne == _FenetreVente.PVT || colonne == _FenetreVente.Defectueux))
			{
				//Sortie du spinEdit
				//Generation du descriptif
				//Focus sur le scanner
				_FocusGeneDetail = true;
				liste.AutoFocus = false;
				liste.ActiveFocus = false; // Désactive le feu select
				liste.GeneListeNonThread();
				if (!_FenetreVente.ControlRecherche.Focused)
					_AddAfficheur(liste.GetChampDeReference(Ligne) as TDetVte);
				_FenetreVente.ControlRecherche.Focus();
			}
		}

		/// <summary>
		/// Callback that applies an accepted quantity; param order is the same as for _CancelQte.
		/// </summary>
		private void _ModifQte(params object[] param)
		{
			TDetVte detV = (TDetVte)param[0];
			int qte = (int)param[1];
			int ligne = (int)param[2];
			detV.QT_Vte = qte; //La qté est certifié int grâce au ControlBox, permet d'affecter le PVT
			qte = detV.QT_Vte; //Si le PVT est < 0 la quantité a changé, attention les articles matièrent ont une règle de quantité impaire, c-a-d qu'il faut -(abs(qte))
			// Only for a line already in the debit, _Action runs on the detail lines and column 7
			// of every row is refreshed with the remaining stock.
			if (_DebitEncours.DetVtes.IndexOf(detV) >= 0)
			{
				_Action(_DebitEncours.DetVtes);
				foreach (Listes.BListViewItem item in _FenetreVente.ListDetvte.Items)
				{
					// The TDetVte sits in the cell just past the last column; the totals row has
					// none there.
					TDetVte detail = item.data[_FenetreVente.ListDetvte.Columns.Count].donnee as TDetVte;
					if (detail == null)
					{
						// Ligne de total
						continue;
					}
					// Modifie la quantité en stock affichée
					int reste = 0;
					if (_DicStock.ContainsKey(detail.Article.No_Interne))
					{
						// Remaining stock is the article stock less the quantity held for it in
						// _DicStock: Stock 5 with 2 held shows 3.
						reste = detail.Article.Stock - _DicStock[detail.Article.No_Interne];
					}
					else
					{
						reste = detail.Article.Stock;
					}
					item.data[7].donnee = reste;
				}
				_FenetreVente.ListDetvte.Invalidate();
			}

			//Force l'affichage dans la liste
			AfficheDetail(_FenetreVente.ListDetvte, ligne, _FenetreVente.Qte);
		}
		#endregion
		#region Gestion des Régelements et des Totaux

		/// <summary>
		/// Phases of the sale window passed to ChangementDePhase. Recherche is the same value 1 as
		/// CodeCassier, so comparisons and switch statements cannot tell the two apart.
		/// </summary>
		public enum PhaseDeVente
		{
			EnAttente = 0,
			CodeCassier = 1,
			Vente = 2,
			Reglement = 3,
			// Entre deux débits, la caisse attend le code du caissier : F6, F7, F8, F12 s'y font.
			Recherche = CodeCassier
		}

		private void _ReCalculTotalReg()
		{
			// Same as passing true: the window total is refreshed too.
			_ReCalculTotalReg(true);
		}
		private void _ReCalculTotalReg(bool Affiche)
		{
			// TotalReg is summed from the payment list rows. Affiche false skips only the window
			// total; _AddTotal runs either way.
			TotalReg = 0;
			foreach (TModReg R in _FenetreVente.ListReglement.ClassWrites)
			{
				TotalReg += R.Rg;
			}
			if (Affiche) _FenetreVente.TotalDebit = StringTotal();
			_AddTotal();
		}
		#endregion
	}
}
