/*
 * Works out the sale ticket's card bonuses, line quantities and markdown statuses, and sends
 * search results to the right add operation. Card control checks that the card is valid for the
 * store and date. When the card type filters by criteria, up to two background passes run: one for
 * article codes and one for sub-families. Each pass marks the pending lines through the
 * three-argument overload, which then revalidates promotions and recomputes the card. Quantity and
 * markdown changes follow the same promotion-then-card order and then refresh the displays. A
 * search typed into the sale window is completed by a handler that deals with an ambiguous match,
 * a single match or an unknown code.
 */
using System;
using LienSGBDM;
using System.Collections.Generic;
using System.Windows.Forms;

using AvForm;
using LanveTo;

using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using Listes;

using Browse;

using GestionBase;
using GestionBase.ClassWrite;

using GestionVte;
using GestionVte.Lot.GestionPromo;
using GestionVteBis.Cartepaiement;

using TelleLio;
using TelleLio.Lieur;

using TemplateObjet;
using TemplateObjet.API;

using DesignProgress;

using norteRo;
using QueVeuxTu = norteRo.QueVeuxTu;

using LectureCodeBarres;

using logger;

using Parametre;

using IOLicence;
using GestionBase.ClassWrite.StuctureTable;

using ExtractionWindow;
using GestionVteBis;
using quaveZa;
using RepGestionBase.Utilitaire.MessageLog;


using Filters;

namespace Ventes
{
	public partial class OVentes : IOVentes
	{
		#region Methode privée
		#region Control Carte
		/// <summary>
		/// Entry point for card control. Without a card valid for the store and date, card bonuses
		/// on the debit are cancelled. If the card type neither filters nor uses the Crit_et_Code
		/// advantage, promotions and card totals are recomputed directly. In that case the lines
		/// keep their OptionCarte unchanged. Otherwise the lines are checked against the database
		/// before the card is recomputed.
		/// </summary>
		private void _ListeControleCarte()
		{	
			if(InfoVente.Carte != null && InfoVente.Carte.IsValide(InfoVente.No_Magasin,InfoVente.Date_Vte))
			{
				TTypeCarte tTC = InfoVente.Carte.TypeCarte;
				if(tTC.OptionCarte.Filtre || (tTC.OptionCarte is torbeZo.TFidelite && ((torbeZo.TFidelite)tTC.OptionCarte).Avantage == torbeZo.Avantage.Crit_et_Code))
				{
					// The component builds the extra SQL condition. It is only given the card's
					// filter data when the Filtre flag is set.
					FrontEndFilterComponent FilterCarte = new FrontEndFilterComponent();
					if(tTC.OptionCarte.Filtre)
						FilterCarte.XMLFilter = tTC.OptionCarte.DonneeFiltre;
					
					string Sfam = "";
					string listeCrit = "";
					
					// Only lines not yet handled by the card and not in quarantine feed the lists.
					// A line with a criteria number and no code can add to both lists.
					foreach(TDetVte tdv in _DebitEncours.DetVtes)
					{
						if(tdv.OptionCarte != TDetVte.TOptionCarte.none || tdv.Quarantaine == TypeQuarantaine.Oui)
							continue;
							
						// Values are joined with a leading separator. For example, criteria 12 and
						// 40 give ", 12, 40", and the Substring(2) below turns this into "12, 40".
						if(tdv.No_Critmod != "" && tdv.No_Critmod != "%nil%")
							listeCrit += ", " + tdv.No_Critmod ;
						
						if((tdv.Code == null || tdv.Code == "" || tdv.Code == "%nil%") && tdv.No_Sous_Famille != "%nil%")
							Sfam += ", " +  tdv.No_Sous_Famille ;
					}
					//traitement des crit_mod
					if(listeCrit.Length > 0)
					{	
						listeCrit = listeCrit.Substring(2);
						// Selects the article codes of the listed criteria. The numbers are placed
						// straight into the IN list, and any filter condition is appended after it
						// with AND.
						string querie = string.Format("SELECT co.code FROM code AS co LEFT JOIN critcode AS cc " +
							"ON(co.no_code = cc.no_code) LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) " +
							"LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) WHERE cc.no_critmod IN ({0})",listeCrit); 
						FilterCarte.FilterQuery(querie);
						string Filtre = FilterCarte.SQLFilter;
						if(Filtre != "")
						{	querie += " AND " + Filtre; }
					
						DesignProgress.Traitment Progress = new DesignProgress.Traitment();
						// These locals are captured by the background procedure and filled there.
						// They are then handed to the overload at the end of the same procedure.
						var listSA = new Dictionary<string, TypeSA>();
						var listecode = new List<string>();
						var Carte = InfoVente.Carte.Clone() as LCarte;
						string no_magasin = InfoVente.No_Magasin;
						
						
						Progress.TraitmentProc += delegate(Traitment source, ProgressStats Stats)
						{
							// Every returned cell is stripped of leading zeros and trimmed. This
							// matches how line codes are normalised in the overload; for example,
							// "000123 " becomes "123".
							string[][] tableau = _CreateArray(source, querie);
							foreach(var concat in tableau)
							{
								foreach(var item in concat)
								{
									listecode.Add(item.TrimStart('0').Trim());
								}
							}
							// The first query, the criteria list and the card type number are
							// passed as the three format arguments. The whole code query is
							// therefore nested as the code subquery.
							var resultselecteur = _CreateArray(source, "SELECT s.code,cs.select FROM selecteur AS s LEFT JOIN critselect AS cs ON(s.no_selecteur = cs.no_selecteur) LEFT JOIN code AS co ON(co.no_code = cs.no_code) WHERE co.code IN ({0}) AND cs.select IN ({1}) AND cs.no_typecarte = {2}",querie,listeCrit,Carte.No_TypeCarte);
							
							foreach(var concat in resultselecteur)
							{
								// Only the first selector row for a given code is kept; later rows
								// for the same code are skipped.
								if(listSA.ContainsKey(concat[0]))
									continue;
												 
								TypeSA type = new TypeSA();
								string no = concat[1];
								
								int i;
								// Linear search for the selector whose No_Interne equals the row's
								// second column. If none matches, the loop ends with i equal to
								// Count. For example, with 3 selectors and no match, i is 3.
								for(i = 0;i<Carte.TypeCarte.Selecteurs.Count;i++)
								{	 
									if(Carte.TypeCarte.Selecteurs[i].No_Interne == no)
									{
										break;
									};
								}
								 
								if(i == Carte.TypeCarte.Selecteurs.Count)
								{
									type.type = -1;
									type.Donnee = 0.0M;
								}
								else
								{
									// The stored index is later read from InfoVente.Carte's
									// selector list, so that list must be in the same order as
									// this card's list.
									type.type = i;
								}
									 
								listSA.Add(concat[0],type);
								 
							}
							
							// The second pass receives only the code list and selector map; the
							// sub-family list is null so sub-family lines are left to their pass.
							_ListeControleCarte(listecode,null,listSA);
						};
						// Nothing runs on completion; the line marking is done inside the
						// procedure itself.
						Progress.TraitmentComplete += delegate(Traitment source, Exception error, ref bool ExceptionHandled)
						{
						};
						Progress.BeginExecute(_FenetreVente.GetForm());
					}
					if(Sfam.Length > 0)
					{
						Sfam = Sfam.Substring(2);
						// Returns which of the collected sub-family numbers pass the card filter.
						string querie = string.Format("SELECT sf.no_sous_famille FROM sous_famille AS sf WHERE sf.no_sous_famille IN ({0})",Sfam); 
						FilterCarte.FilterQuery(querie);
						string Filtre = FilterCarte.SQLFilter;
						if(Filtre != "")
						{	querie += " AND " + Filtre; }
						
						DesignProgress.Traitment Progress = new DesignProgress.Traitment();
						List<string> listeSFam = null;
						Progress.TraitmentProc += delegate(Traitment source, ProgressStats Stats)
						{
							listeSFam = _CreateStringList(source, querie);
							
							// The sub-family pass receives only the sub-family list, so article
							// lines are left to the code pass.
							_ListeControleCarte(null,listeSFam,null);
						};
						Progress.TraitmentComplete += delegate(Traitment source, Exception error, ref bool ExceptionHandled)
						{
							
						};
						Progress.BeginExecute(_FenetreVente.GetForm());
					}
				}
				else
				{
					_Promo.ValidePromo();
					_CalCulCarte();
				}
			}
			else
			{
				// Reached when there is no card, or when it is not valid for this store and sale
				// date.
				_DebitEncours.AnnuleBonnusCarte();
			}
		}
		/// <summary>
		/// Marks each pending line Traite or NonTraite and sets its gift amount; a null list means
		/// that kind of line is checked by the other pass, so it is left pending here.
		/// </summary>
		private void _ListeControleCarte(List<string> Listecode,List<string> ListeSFam,Dictionary<string,TypeSA> ListeSA)
		{
			TTypeCarte tTC = InfoVente.Carte.TypeCarte;
			foreach(TDetVte tdv in _DebitEncours.DetVtes)
			{
				if(tdv.OptionCarte != TDetVte.TOptionCarte.none || tdv.Quarantaine == TypeQuarantaine.Oui)
					continue;
				
				TypeSA typesa = null;
				bool valide = true;
				
				// Same test as in the caller. When it is false, every pending line is accepted
				// with no gift amount.
				if(tTC.OptionCarte.Filtre || (tTC.OptionCarte is torbeZo.TFidelite && ((torbeZo.TFidelite)tTC.OptionCarte).Avantage == torbeZo.Avantage.Crit_et_Code))
				{	
					// A coded line whose article cannot be read is rejected, unless the card
					// type's ArtErr option allows it. When allowed, the line is accepted without
					// any selector amount.
					if(!string.IsNullOrEmpty(tdv.Code) && tdv.Code != "%nil%" && !tdv.Article.ReadOk())
					{
						if(!tTC.OptionCarte.ArtErr)
							valide = false;
					}
					else if(!string.IsNullOrEmpty(tdv.Code) && tdv.Code != "%nil%")
					{
						string Code = tdv.Code.TrimStart('0').Trim();
						// In the code pass, a coded line whose normalised code is not in the list
						// is rejected, even if it has no criteria number.
						if(Listecode != null)
						{
							if(Listecode.IndexOf(Code) < 0)
							{
								valide = false;
							}
						}
						else if(tdv.No_Critmod != "" && tdv.No_Critmod != "%nil%")
							continue;
						if(ListeSA != null && ListeSA.ContainsKey(Code))
						{
							typesa = ListeSA[Code];
						}
					}
					else
					{
						// Lines without a code are checked against the sub-family list. In the
						// code pass they are skipped, unless their sub-family is "%nil%", in which
						// case they are accepted.
						if(ListeSFam != null)
						{
							if(ListeSFam.IndexOf(tdv.No_Sous_Famille) < 0)
							{
								valide = false;
							}
						}
						else if(tdv.No_Sous_Famille != "%nil%")
							continue;
					}
				}
				//validé
				if(valide)
				{
					tdv.OptionCarte = TDetVte.TOptionCarte.Traite;
					if(typesa != null)
					{
						// A selector type of -1 means no matching selector was found. Its amount
						// is the 0 set when the map was built.
						if(typesa.type == -1)
						{
							tdv.MontantCadeaux = typesa.Donnee;
							tdv.TypeMC = -1;
						}
						else
						{
							TSelecteur Select = InfoVente.Carte.TypeCarte.Selecteurs[typesa.type];
							// SA_HT and SA_TTC set the same fields. Any other selector type leaves
							// the line's previous gift amount and TypeMC untouched.
							switch(Select.Type)
							{
								case TypeSelecteur.SA_HT :
									tdv.MontantCadeaux = Select.Donnee;
									tdv.TypeMC = typesa.type;
									break;
								case TypeSelecteur.SA_TTC :
									tdv.MontantCadeaux = Select.Donnee;
									tdv.TypeMC = typesa.type;
									break;
							}
						}
					}
					else
					{
						tdv.TypeMC = -1;
						tdv.MontantCadeaux = 0;
					}
				}
				else //invalidé
				{
					tdv.OptionCarte = TDetVte.TOptionCarte.NonTraite;
					tdv.MontantCadeaux = 0;
					tdv.TypeMC = -1;
				}
			}
			
			// Each pass ends by revalidating promotions and recomputing the card, so running both
			// passes does this twice.
			_Promo.ValidePromo();
			_CalCulCarte();
		}
		private void _CalCulCarte()
		{
			// Nothing is computed unless ActionModification is set. When it is, the debit
			// recomputes card bonuses from the card, store, date, ReglementRF and the user's
			// decimal size, and the HTML information panel is refreshed.
			if(ActionModification)
			{
				_DebitEncours.CalCulCarte(InfoVente.Carte,InfoVente.No_Magasin,InfoVente.Date_Vte,InfoVente.ReglementRF,Parametre.CurrentUser.Params.Comportement.TailleDecimal);
				InformationHtml();
			}
		}
		#endregion
		private bool _ReturnCalCulBonus()
		{
			// Returns false when there is no current debit.
			return (_DebitEncours != null && _DebitEncours.ReturnCalCulBonus());           
		}
		#region Facteur
		/// <summary>
		/// Sets the selected line's quantity to the factor. When the article's stock, less the
		/// ticket's unsaved quantity with this line's current quantity counted back in, is zero or
		/// less and the factor is positive, a rights check is required first.
		/// </summary>
		public void ChangeFactorisation(int facteur)
		{
			BrowseClassWrites browse = _FenetreVente.ListDetvte;
			if(browse.SelectValide())
			{
				TDetVte tdv = (TDetVte)browse.ChampDeReference;
				CSTRights right = CSTRights.Vente_Fast;
				CSTRights idright = CSTRights.Vente_Force;
				int action = 0;
				// Defaults to 1, so a line with no readable article, a deleted line, or one with
				// no unsaved stock entry never triggers the check. For example, stock 5, unsaved 7
				// and line quantity 2 give 5 - 7 + 2 = 0, which requires the negative-stock
				// rights.
				int qt_stock_reel = 1;
				if(tdv.Article.ReadOk() && tdv.MAJ != OpMaj.Suppr && _DicStock.ContainsKey(tdv.Article.No_Interne))
					qt_stock_reel = tdv.Article.Stock - _DicStock[tdv.Article.No_Interne] + tdv.QT_Vte;
				if(qt_stock_reel <= 0 && facteur > 0)
				{
					right = CSTRights.Vente_Fast_Stock_Negatif;
					idright = CSTRights.Vente_Force_Stock_Negatif;
					action = 150995038;
				}
				if(action != 0)
				{
					MsgLogin Msg = new MsgLogin();
					Msg.Caisse = InfoVente.Caisse;
					Msg.CodeMagasin = InfoVente.Code_Magasin;
					Msg.Date = InfoVente.Date_Vte;
					Msg.Nofication = true;
					
					// The line and factor are passed as callback arguments to _ChangeFactorisation
					// and _CancelVente. When Autorisation returns false, the action number is
					// shown as a hot spot on the search control.
					if(!VBVerrou.Autorisation( right,idright,_FenetreVente.GetForm(),Msg,_ChangeFactorisation,_CancelVente,tdv,facteur))
					{
						new VCtrlHotSpot(_FenetreVente.ControlRecherche,action);
					}
				}
				else
				{
					_ChangeFactorisation(tdv,facteur);
				}
			}
		}
		/// <summary>
		/// Arguments arrive in the order given to Autorisation: the line, then the factor.
		/// </summary>
		private void _ChangeFactorisation(params object[] Parametre)
		{
			var tdv = (TDetVte) Parametre[0];
			int facteur = (int) Parametre[1];
			
			tdv.QT_Vte = facteur;
			_Promo.ValidePromo();
			_CalCulCarte();
			AfficheDebit(_DebitEncours);
			_AddAfficheur(tdv);
		}
		#endregion
		#region Auto Statut
		/// <summary>
		/// A line that already had a non-Ticket status keeps that status. A Ticket line becomes
		/// Solde when the sale date falls within the sale period, both ends included, and Promo
		/// otherwise. Any other current status is kept.
		/// </summary>
		private StatutVte AutoStatut(TDetVte DetVte)
		{
			if(DetVte.OldStatutVte != StatutVte.Ticket)
				return DetVte.OldStatutVte;
			else if(DetVte.Statut == StatutVte.Ticket)
				if(Parametre.CurrentUser.Params.Comportement.DateDebutSolde <= InfoVente.Date_Vte &&
					Parametre.CurrentUser.Params.Comportement.DateFinSolde >= InfoVente.Date_Vte)
					return StatutVte.Solde;
				else
					return StatutVte.Promo;
			else return DetVte.Statut;
		}
		#endregion
		#region Changement Solde
		public void ChangeSolde(int facteur, QueVeuxTu.TAction Action)
		{
			BrowseClassWrites browse = _FenetreVente.ListDetvte;
			if(browse.SelectValide())
			{
				TDetVte tdv = (TDetVte)browse.ChampDeReference;
				// The factor is a percentage passed to Solde as a fraction; for example, 30
				// becomes 0.30. A factor of zero resets PVS to PV and the status to Ticket, except
				// for Défectueux, where zero toggles the defect flag. Non-zero statuses: Solde
				// uses AutoStatut, ReservationVente gives Solde, Relance gives Liquidation, and
				// the others give Promo.
				switch (Action)
				{
					case QueVeuxTu.TAction.Solde :
						if(facteur == 0)
						{
							tdv.PVS = tdv.PV;
							tdv.Statut = StatutVte.Ticket;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							// AutoStatut reads the status the line has before this assignment.
							tdv.Statut = AutoStatut(tdv);
						}
						break;
					case QueVeuxTu.TAction.Promo :
						if(facteur == 0)
						{
							tdv.PVS = tdv.PV;
							tdv.Statut = StatutVte.Ticket;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							tdv.Statut = StatutVte.Promo;
						}
						break;
					case QueVeuxTu.TAction.Défectueux :
						if(facteur == 0)
						{
							tdv.Defectueux = !tdv.Defectueux;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							tdv.Statut = StatutVte.Promo;
							tdv.Defectueux = true;
						}
						break;
					case QueVeuxTu.TAction.ReservationVente :
						if(facteur == 0)
						{
							tdv.PVS = tdv.PV;
							tdv.Statut = StatutVte.Ticket;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							tdv.Statut = StatutVte.Solde;
						}
						break;
					case QueVeuxTu.TAction.Relance :
						if(facteur == 0)
						{
							tdv.PVS = tdv.PV;
							tdv.Statut = StatutVte.Ticket;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							tdv.Statut = StatutVte.Liquidation;
						}
						break;
					case QueVeuxTu.TAction.ApresBon :
						if(facteur == 0)
						{
							tdv.PVS = tdv.PV;
							tdv.Statut = StatutVte.Ticket;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							tdv.Statut = StatutVte.Promo;
						}
						break;
					case QueVeuxTu.TAction.ModeReg :
						if(facteur == 0)
						{
							tdv.PVS = tdv.PV;
							tdv.Statut = StatutVte.Ticket;
						}
						else
						{
							tdv.PVS = Solde(tdv.PV,(decimal)facteur/100);
							tdv.Statut = StatutVte.Promo;
						}
						break;
				}
				_Promo.ValidePromo();
				_CalCulCarte();
				AfficheDebit(_DebitEncours);
				_AddAfficheur(tdv);
			}
		}
		#endregion
		#region Calcul Reglement
		public void ChangeAutoReg(decimal montant,decimal Pourcentage,string CodeReg,QueVeuxTu.TAction Action)
		{
			// The payment type is read by its code (type_reg), then added with AddReglement, as in
			// TAddReglement_Traitment of OVentes.Traitements.
			var Progress = new DesignProgress.Traitment();
			string no_reglement = "";
			Progress.TraitmentProc += delegate(Traitment source, ProgressStats Stats)
			{
				// A null code is treated as empty, and single quotes are doubled before the code
				// is placed in the query.
				SQLDirectReader SqlDbReader = new SQLDirectReader(SGBDM.ListeConnexions, string.Format("SELECT no_reglement FROM reglement WHERE type_reg = '{0}'", (CodeReg ?? "").Replace("'", "''")));
				SqlDbReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
				{
					// If several payment types share the code, the last row read wins.
					while (SqlDataResult.DataReader.Read())
					{
						no_reglement = Convert.ToString(SqlDataResult.DataReader.GetValue(0));
					}
				};
				SqlDbReader.Execute(source);
			};
			Progress.TraitmentComplete += delegate(Traitment source, Exception error, ref bool ExceptionHandled)
			{
				// A payment is added only when the query succeeded and found a number. Otherwise
				// nothing happens.
				if (error == null && no_reglement != "")
				{
					AddReglement(no_reglement, montant, Pourcentage);
				}
			};
			Progress.BeginExecute(_FenetreVente.GetForm());
		}
		#endregion

		#region Ajout d'élément
		public void Add(string Recherche,Control control)
		{
			var traitment = new QueVeuxTuTA();
			// When the selected line has readable criteria, its model's unit and size in sale are
			// passed to the search. The prepaid card's plug parameters are added as well.
			traitment.No_Magasin = Convert.ToInt64(InfoVente.No_Magasin);
			if(_FenetreVente.ListDetvte.SelectValide())
			{
				var tdv = (TDetVte)_FenetreVente.ListDetvte.ChampDeReference;
				if(tdv.Critmod.ReadOk())
				{
					traitment.SystemeMetrique = tdv.Critmod.Modele.Unite;
					traitment.Taille = tdv.Critmod.Modele.TailleEnVente;
				}
			}
			
			traitment.ParamsPlug.AddRange(_CartePrePayee.ReturnParamPlug());
			
			// Processes pending keyboard messages before the search starts.
			SendKeys.Flush();
			traitment.Rechercher(control,_Traitment_TraitmentComplete_Add,Recherche);
		}
		
		/// <summary>
		/// Handles the end of a search. More than one result opens an ambiguity window, and the
		/// chosen item goes through Add. One result is added directly. With no result, the code is
		/// checked and reported.
		/// </summary>
		void _Traitment_TraitmentComplete_Add(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if(Error == null)
			{
				var traitment = (QueVeuxTuTA)Source.ContextReturnData;
				if(traitment.Informations.Count > 1)
				{	
					var Ambigu = new Ambiguite(traitment.Informations);
					Ambigu.EventSelect += delegate(object sender, EventArgsSelect e) {
						Add((QueVeuxTu.RetourRecherche)e.Parametre);
					};
					// The progress window is closed before the ambiguity window opens. The early
					// return skips the re-enabling of the search control below.
					Source.CloseProgressWindow();
					Ambigu.ShowOwned(_FenetreVente.GetForm());
					_FenetreVente.ValeurRecherche = "";
					return;
				}
				else if(traitment.Informations.Count == 1)
				{
					Add(traitment.Informations[0]);
				}
				else
				{
					// This applies when the action shares a bit with the mask 23 or is zero. A
					// numeric entry with a wrong check digit reports the key computed from all but
					// its last character. With VerifeAlpha set, non-numeric entries also go to
					// unknown-code handling instead of an error.
					if(((int)traitment.Action & 23) != 0 || (int)traitment.Action == 0)
					{
						if(!Parametre.CurrentUser.Params.LocalComportement.ParamCodeBarres.VerifeAlpha)
						{
							if(FormatString.IsNumeric(traitment.ChampRecherche))
							{
								if(!Ean13.VerificationKey(traitment.ChampRecherche))
								{
									new VCtrlHotSpot(traitment._Control,new UEG_Error(150994960,Ean13.CalCulKey(traitment.ChampRecherche.Substring(0,traitment.ChampRecherche.Length-1)).ToString()));
								}
								else
								{
									_CodeBarresInexistant(traitment);
								}
							}
							else new VCtrlHotSpot(traitment._Control,new UEG_Error(150994963,traitment.ChampRecherche.ToUpper()));
						}
						else
						{
							if(FormatString.IsNumeric(traitment.ChampRecherche))
							{
								if(!Ean13.VerificationKey(traitment.ChampRecherche))
								{
									new VCtrlHotSpot(traitment._Control,new UEG_Error(150994960,Ean13.CalCulKey(traitment.ChampRecherche.Substring(0,traitment.ChampRecherche.Length-1)).ToString()));
								}
								else
								{
									_CodeBarresInexistant(traitment);
								}
							}
							else
							{
								_CodeBarresInexistant(traitment);
							}
						}
					}
					else
					{
						// For other actions, an unknown code is never added and only an error is
						// shown.
						if(FormatString.IsNumeric(traitment.ChampRecherche))
						{
							if(!Ean13.VerificationKey(traitment.ChampRecherche))
							{
								new VCtrlHotSpot(traitment._Control,new UEG_Error(150994960,Ean13.CalCulKey(traitment.ChampRecherche.Substring(0,traitment.ChampRecherche.Length-1)).ToString()));
							}
							else
							{
								new VCtrlHotSpot(traitment._Control,new UEG_Error(150994963,traitment.ChampRecherche.ToUpper()));
							}
						}
						else
						{
							new VCtrlHotSpot(traitment._Control,new UEG_Error(150994963,traitment.ChampRecherche.ToUpper()));
						}
					}
					_FenetreVente.ControlRecherche.Enabled = true;
					traitment._Control.Focus();
				}
			}
		}
		/// <summary>
		/// Either refuses the unknown code, or adds it as an article that has no criteria or size.
		/// </summary>
		void _CodeBarresInexistant(QueVeuxTuTA queVeuxTu)
		{
			if(InfoVente.OptionsVente.RefuserLesArticleInexistant)
			{
				//Code inexistant
				new VCtrlHotSpot(_FenetreVente.ControlRecherche,150994986);
			}
			else
			{
				var retour = new QueVeuxTu.RetourArticle();
				retour.TypeInformation = QueVeuxTu.TypeInformation.Article;
				retour.Action = queVeuxTu.Action;
				retour.No_CritMod = null;
				retour.No_LibTaille = null;
				retour.Code = queVeuxTu.ChampRecherche;
				Add(retour);
			}
		}
		void Add(QueVeuxTu.RetourRecherche Params)
		{
			switch(Params.TypeInformation)
			{
				case QueVeuxTu.TypeInformation.Article :
					QueVeuxTu.RetourArticle RetourArticle = (QueVeuxTu.RetourArticle)Params;
					// Null criteria and size become the "%nil%" marker used on the ticket lines.
					AddArticle(RetourArticle.No_CritMod == null ? "%nil%" : RetourArticle.No_CritMod.ToString(),RetourArticle.No_LibTaille == null ? "%nil%" : RetourArticle.No_LibTaille.ToString(),RetourArticle.Code,RetourArticle.Action,1,-1,RetourArticle.Tag,RetourArticle.Stock,RetourArticle.Quarantaine);
					break;
				case QueVeuxTu.TypeInformation.Bon :
					QueVeuxTu.RetourBon retourBon = (QueVeuxTu.RetourBon)Params;
					AddBon(retourBon.No_Bon);
					break;
				case QueVeuxTu.TypeInformation.CarteInterne :
					QueVeuxTu.RetourCarteInterne retourCI = (QueVeuxTu.RetourCarteInterne)Params;
					AddCarteInterne(retourCI);
					break;
				case QueVeuxTu.TypeInformation.Client :
					QueVeuxTu.RetourClient client = (QueVeuxTu.RetourClient)Params;
					// A member number takes priority; the card number is used only when it is null
					// or empty.
					if(client.No_Membre != null && client.No_Membre != "")
					{
						ChangeClient(client.No_Membre);
					}
					else
					{
						ChangeCarte(client.No_Carte);
					}
					break;
				case QueVeuxTu.TypeInformation.Reglement :
					QueVeuxTu.RetourReglement retourReg = (QueVeuxTu.RetourReglement)Params;
					AddReglement(retourReg.No_Reglement,0,0);
					break;
				case QueVeuxTu.TypeInformation.SousFamille :
					QueVeuxTu.RetourSousFamille SFC = (QueVeuxTu.RetourSousFamille)Params;
					AddSousFamille(SFC.No_Sous_Famille == null ? "" : SFC.No_Sous_Famille.ToString());
					break;
				case QueVeuxTu.TypeInformation.Vendeur :
					QueVeuxTu.RetourVendeur vendeur = (QueVeuxTu.RetourVendeur)Params;
					ChangeVendeur(vendeur.No_Vendeur);
					break;
				case QueVeuxTu.TypeInformation.Action_ :
					QueVeuxTu.RetourAction retourAction = (QueVeuxTu.RetourAction)Params;
					// The result's concrete type depends on the action: Solde to Relance and
					// Facteur carry a factor, while ApresBon and ModeReg carry an automatic
					// payment. Other actions are ignored.
					switch(retourAction.Action)
					{
						case QueVeuxTu.TAction.Solde :
						case QueVeuxTu.TAction.Promo :
						case QueVeuxTu.TAction.Défectueux :
						case QueVeuxTu.TAction.ReservationVente :
						case QueVeuxTu.TAction.Relance :
							QueVeuxTu.RetourMultiplicateur Facteur = (QueVeuxTu.RetourMultiplicateur)Params;
							ChangeSolde(Facteur.Facteur,retourAction.Action);
							break;
						case QueVeuxTu.TAction.Facteur :
							QueVeuxTu.RetourMultiplicateur Facteur2 = (QueVeuxTu.RetourMultiplicateur)Params;
							ChangeFactorisation(Facteur2.Facteur);
							break;
						case QueVeuxTu.TAction.ApresBon :
						case QueVeuxTu.TAction.ModeReg :
							QueVeuxTu.RetourRegAuto retourRegAuto = (QueVeuxTu.RetourRegAuto)Params;
							ChangeAutoReg(retourRegAuto.Montant,retourRegAuto.Pourcentage,retourRegAuto.CodeReglement,retourRegAuto.Action);
							break;
					}
					break;
			}
		}
		#endregion
		#region Calcul rabais
		/// <summary>
		/// Article discounts are computed on the debit before the line taxes are summed.
		/// Quarantined lines are excluded from the sum. With DetaxeSup set, the total goes through
		/// _DeviceSup.
		/// </summary>
		private decimal _CalCulDetaxe()
		{
			decimal taxereel = 0;
			_DebitEncours.Calcule_Remise_Article(Parametre.CurrentUser.Params.Comportement.TailleDecimal,InfoVente.Carte);
			foreach(TDetVte tdv in _DebitEncours.DetVtes)
			{
				if(tdv.Quarantaine == TypeQuarantaine.Oui)
					continue;
				
				taxereel += tdv.Taxe_Reel;
			}
			if(quaveZa.ParamVente.OptionVente.DetaxeSup)
			{
				taxereel = _DeviceSup(taxereel);
			}
			return taxereel;
		}
		#endregion
		#endregion
	}
}
