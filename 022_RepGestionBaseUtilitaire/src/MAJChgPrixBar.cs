/*
 * Applies a barcode price-change sheet (an entprixbar header and its prixcode lines) to stock. Run
 * reads the header, then reads each price line joined to its barcode, article, store and taxes,
 * and groups the rows per store into lines keyed by critmod, each holding its size details.
 * Articles missing in a store are created first by copying purchase prices from an article of the
 * same critmod and size. Then, inside one replicator transaction, each store either gets markdown
 * prices written into its soldemagasin row or gets a new entmvt price-change movement with updated
 * article prices. The prixcode lines and the sheet are flagged StatusModif, and any exception
 * rolls the transaction back and is logged.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using RepCommon;
using logger;
using RepGestionSQL;
using RepGestionBase.Replication;
using static RepCommon.Constantes;
using TemplateObjet.API;
using System.Collections.Generic;

namespace RepGestionBase.Utilitaire
{
	/// <summary>
	/// Run reads _NoEntPrixBar and _ForceMaj, so SetParams has to be called first with the sheet
	/// arguments.
	/// </summary>
	public class MAJChgPrixBar: MAJGeneric
	{
		/// <summary>
		/// Passed as the first argument of every batched SendToReplicateur call in Run, in both the
		/// markdown and the movement branch.
		/// </summary>
		private const int _LignesBlocInstructions = 10;
		/// <summary>
		/// When true, Run also takes prixcode lines whose maj is neither StatusOK nor 1; set by
		/// SetParams.
		/// </summary>
		private bool _ForceMaj = false;
		/// <summary>
		/// Sheet header as read from entprixbar; Run copies it once per store into _EntetesCB, and
		/// the movement branch reads its collection and date directly.
		/// </summary>
		private EnteteCB _EnteteCB;
		/// <summary>
		/// Sheet number in integer form, spliced into every query and into the final entprixbar
		/// update.
		/// </summary>
		private string _NoEntPrixBar = "";
		
		public MAJChgPrixBar()
		{
		}
		
		protected override void SetParams(string Args)
		{
			// Splits into at most two parts: "00123 on" gives ["00123", "on"], while "123 on x"
			// leaves "on x" as the second part, which is not "on". With no space at all,
			// lParams[1] throws IndexOutOfRangeException.
			string[] lParams = Args.Split(new char[]{' '}, 2);
			// Case-insensitive, so "ON" or "On" also force the update; any other word turns it
			// off.
			if (lParams[1].ToLower() == "on")
			{
				_ForceMaj = true;
			}
			else
			{
				_ForceMaj = false;
			}
			
			// Round-trips through Int64 so "00123" becomes "123"; a non-numeric value throws
			// FormatException before anything is read.
			_NoEntPrixBar = Convert.ToString(Convert.ToInt64(lParams[0]));
		}
		

		public override  IOLicence.CSTRights[] NeedRights()
		{
			// Only the Magasin_Reception right is required to run this job.
			return new IOLicence.CSTRights[]{IOLicence.CSTRights.Magasin_Reception};
		}
		
		public override string GetTraitmentName()
		{
			return LoadResources.LoadPack.Translate("Mise à jour de fichier de changement de prix");
		}
		
		/// <summary>
		/// Per-store copy of the sheet header; being a struct, each assignment copies all fields,
		/// so each store entry gets its own No_Magasin and Lignes while sharing the date,
		/// collection, label, sale entry and markdown number.
		/// </summary>
		private struct EnteteCB
		{
			public DateTime Date;
			public string No_Collection;
			public string No_SoldeEntete;
			public string No_Magasin;
			public string Libelle;
			public int NDemarque;
			/// <summary>
			/// Lines of one store keyed by no_critmod; set only on the copies held in _EntetesCB,
			/// never on _EnteteCB itself.
			/// </summary>
			public Dictionary<string, _lLigneReception> Lignes;
		}

		/// <summary>
		/// Store number to header copy; filled while reading price lines, and a store appears only
		/// once one of its rows passes the store and barcode checks.
		/// </summary>
		Dictionary<string, EnteteCB> _EntetesCB = new Dictionary<string, EnteteCB>();
		
		protected override ULogInfo Run()
		{
			// All log calls below write to the log opened here, which is disposed when Run
			// returns.
			using(_ContexteReplicateur.UseLog("MAJ-CHCP", true, true, false, false))
			{
				logger.ULog uLog = this._ContexteReplicateur.Logs;
				
				uLog.Info(LoadResources.LoadPack.Translate("Mise à jour du fichier de changement de prix"));
				
				#region EnteteCB
				// Reads the sheet header; the magasin join adds no column, and the empty literal
				// column is never read.
				StringBuilder sqlEnteteCB = new StringBuilder(); 
				sqlEnteteCB.Append("SELECT e.date AS e_date, e.no_magasin AS e_no_magasin, e.no_collection AS e_no_collection, e.libelle AS e_libelle, ");
				sqlEnteteCB.Append("e.flag AS e_flag, e.no_soldeentete AS e_no_soldeentete, '', e.ndemarque AS e_ndemarque ");
				sqlEnteteCB.Append("FROM entprixbar AS e LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) ");
				sqlEnteteCB.AppendFormat("WHERE e.no_entprixbar = '{0}'", _NoEntPrixBar);
				
				// If several rows match, the last one read wins; if none match, _EnteteCB keeps
				// its default field values.
				this._ContexteReplicateur.SQLReader(sqlEnteteCB.ToString(),
				                                    data =>
				                                    {
				                                    	string libelle = data.DataReader.GetString(data.DataReader.GetOrdinal("e_libelle"));
				                                    	_EnteteCB.Date = data.DataReader.GetDateTime(data.DataReader.GetOrdinal("e_date"));
				                                    	_EnteteCB.No_Magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_magasin"));
				                                    	// A collection read as null falls back to the user's
				                                    	// default collection.
				                                    	if (data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection")) == null)
				                                    	{
				                                    		_EnteteCB.No_Collection = this._ContexteReplicateur.UserParams.LocalComportement.CollectionDefaut;
				                                    	}
				                                    	else
				                                    	{
				                                    		_EnteteCB.No_Collection = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection"));
				                                    	}
				                                    	_EnteteCB.Libelle = libelle;
				                                    	_EnteteCB.No_SoldeEntete = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_soldeentete"));
				                                    	// NDemarque selects which pvsN and pN columns of
				                                    	// soldeprix receive the markdown in the sale branch.
				                                    	_EnteteCB.NDemarque = data.DataReader.GetInt32(data.DataReader.GetOrdinal("e_ndemarque"));
				                                    	uLog.Info(LoadResources.LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libelle));
				                                    }
				                                   );
				#endregion
				#region LigneCB
				// Reads every price line of the sheet with what the update needs: the barcode's
				// critmod and size, the article in the sheet's store, its stock and prices, the
				// store label and two tax multipliers.
				StringBuilder sqlLigneCB = new StringBuilder();
				sqlLigneCB.Append("SELECT p.no_prixcode AS p_no_prixcode, p.code AS p_code, p.pv AS p_pv, p.maj AS p_maj, c.code AS c_code, cc.no_critmod AS cc_no_critmod, ");
				sqlLigneCB.Append("cc.no_libtaille AS cc_no_libtaille, mag.no_magasin AS mag_no_magasin, mag.code_magasin AS mag_code_magasin, ");
				sqlLigneCB.Append("a.no_article AS a_no_article, a.stock AS a_stock, a.pa AS a_pa, a.pa_hc AS a_pa_hc, a.pva AS pt_pv, lfm.no_fournisseur AS lfm_no_fournisseur, crit.pm AS crit_pm, ");
				// Each tax becomes a multiplier: a rate of 0.2 gives 1.2, and a missing rate gives
				// 1.
				sqlLigneCB.Append("COALESCE(tt1.taux,0)+1 AS taxe1, COALESCE(tt2.taux,0)+1 AS taxe2, par1.parite AS par1_parite, par1.flag AS par1_flag, par2.parite AS par2_parite, par2.flag AS par2_flag, mag.nom as magnom, mag.ville, mag.t_nomsociete  ");
				sqlLigneCB.Append("FROM prixcode AS p ");
				sqlLigneCB.Append("LEFT JOIN entprixbar AS entt ON (entt.no_entprixbar = p.no_entprixbar) ");
				sqlLigneCB.AppendFormat("LEFT JOIN code AS c ON (c.code = p.code AND {0}) ", ConditionCode.RetourWhereArticle("c"));
				sqlLigneCB.Append("LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) ");
				// When the sheet has no store, the article join matches the critmod and size in
				// every store, so one barcode can yield one row per store.
				sqlLigneCB.Append("LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND (entt.no_magasin = a.no_magasin or entt.no_magasin is null)) ");
				sqlLigneCB.Append("LEFT JOIN critmod AS crit ON (cc.no_critmod = crit.no_critmod) ");
				sqlLigneCB.Append("LEFT JOIN modele AS mod ON (crit.no_modele = mod.no_modele) ");
				// The store comes from the article, or from the sheet when no article was found,
				// so a missing article still has a store to be created in.
				sqlLigneCB.Append("LEFT JOIN magasin AS mag ON (COALESCE(a.no_magasin, entt.no_magasin) = mag.no_magasin) ");
				sqlLigneCB.Append("LEFT JOIN marque AS marq ON (marq.no_marque = mod.no_marque) ");
				sqlLigneCB.Append("LEFT JOIN lienfourmarque AS lfm ON (lfm.no_marque = marq.no_marque) ");
				sqlLigneCB.Append("LEFT JOIN taxe AS tax1 ON (mod.no_groupe_taxe = tax1.no_groupe_taxe AND mag.no_pays = tax1.no_pays AND tax1.ordre = 1) ");
				sqlLigneCB.Append("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = tax1.no_taxe AND ");
				// Picks the latest non-quarantined rate dated on or before the sheet date; tax1 is
				// the tax of order 1, tax2 below the one of order 10.
				sqlLigneCB.AppendFormat("tt1.date IN (SELECT MAX(ttx1.date) FROM tauxtaxe AS ttx1 WHERE ttx1.date <= entt.date AND ttx1.no_taxe = tax1.no_taxe AND ttx1.quarantaine = '{0}')) ", (int)CSTRepStatus.StatusOK);
				sqlLigneCB.Append("LEFT JOIN taxe AS tax2 ON (mod.no_groupe_taxe = tax2.no_groupe_taxe AND mag.no_pays = tax2.no_pays AND tax2.ordre = 10) ");
				sqlLigneCB.Append("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = tax2.no_taxe AND ");
				sqlLigneCB.AppendFormat("tt2.date IN (SELECT MAX(ttx2.date) FROM tauxtaxe AS ttx2 WHERE ttx2.date <= entt.date AND ttx2.no_taxe = tax2.no_taxe AND ttx2.quarantaine = '{0}')) ", (int)CSTRepStatus.StatusOK);
				// A parity applies only when its validity period strictly encloses the sheet date.
				sqlLigneCB.Append("LEFT JOIN parites AS par1 ON (mag.no_monnaies = par1.no_monnaies AND par1.date_debut < entt.date AND par1.date_fin > entt.date) ");
				sqlLigneCB.Append("LEFT JOIN parites AS par2 ON (mag.no_double_monnaie = par2.no_monnaies AND par2.date_debut < entt.date AND par2.date_fin > entt.date) ");
				// Quarantined price lines are never taken.
				sqlLigneCB.AppendFormat("WHERE p.no_entprixbar = '{0}' AND p.quarantaine = '{1}' ", _NoEntPrixBar, (int)CSTRepStatus.StatusOK);
				if (!_ForceMaj)
				{
					// By default only lines whose maj is StatusOK or the value 1 are taken.
					sqlLigneCB.AppendFormat("AND (p.maj = '{0}' OR p.maj = '{1}') ", (int)CSTRepStatus.StatusOK, 1);
				}
				// Sorted by critmod then size, so rows of one critmod arrive together and sizes
				// within it in order.
				sqlLigneCB.Append("ORDER BY cc.no_critmod, cc.no_libtaille");

				_lLigneReception line = null;				
				string old_no_critmod = "";
				
				// Details whose article is missing in their store; Run creates those articles
				// after the read.
				var details = new List<_lDetailReception>();
				
				this._ContexteReplicateur.SQLReader(
				    sqlLigneCB.ToString(),
				    data =>
				    {
				    	string cur_no_critmod = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_critmod"));
				    	if(cur_no_critmod != old_no_critmod)
				    	{
			    			line = new _lLigneReception();
				    	}
				    	// Set when no article exists in the store for the barcode; such a row is
				    	// still grouped, then queued for article creation.
				    	var needCreate = false;
				    	
				    	string code 		= data.DataReader.GetString(data.DataReader.GetOrdinal("p_code"));
				    	string codearticle 	= data.DataReader.GetString(data.DataReader.GetOrdinal("c_code"));
				    	string No_Art 		= data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_article"));
				    	string No_Mag 		= data.DataReader.GetString(data.DataReader.GetOrdinal("mag_no_magasin"));
				    	// Store label used only in warnings.
				    	string magasin      = ProcedureFormatage.PMagasin(this._ContexteReplicateur.UserParams, null, 
				    	                                                  data.DataReader.GetInt32(data.DataReader.GetOrdinal("mag_code_magasin")),
				    	                                                  data.DataReader.GetString(data.DataReader.GetOrdinal("magnom")),
				    	                                                  data.DataReader.GetString(data.DataReader.GetOrdinal("ville")),
				    	                                                  data.DataReader.GetString(data.DataReader.GetOrdinal("t_nomsociete"))); 
				    	
				    	
				    	line.PM = data.DataReader.GetBoolean(data.DataReader.GetOrdinal("crit_pm"));
				    	line.No_Critmod = cur_no_critmod;
				    	
				    	// création si manquant
				    	if(No_Art == null)
				    	{
				    		// A missing article only warns: the row goes on so the article can be
				    		// created later.
				    		uLog.Warning(LoadResources.LoadPack.StringFormat("Aucun article existant dans le magasin {0} pour le code barres «{1}»", magasin, code));
				    		needCreate = true;
				    	}
				    	// Without a store, or below without a known barcode, the callback returns
				    	// and the row is dropped with only a warning.
				    	if (No_Mag == null)
				    	{
				    		uLog.Warning(LoadResources.LoadPack.StringFormat("Pas de magasin trouvé pour le code barres «{0}»", code));
				    		return;
				    	}
				    	if (codearticle == null)
				    	{
				    		uLog.Warning(LoadResources.LoadPack.StringFormat("Le code barres «{0}» est inexistant dans la base", code));
				    		return;
				    	}
				    	
				    	// The first row of a store creates that store's header copy with its own
				    	// empty line dictionary.
				    	if (!_EntetesCB.ContainsKey(No_Mag))
				    	{
				    		var entete = _EnteteCB; // struct => copy
				    		entete.No_Magasin = No_Mag;
				    		entete.Lignes = new Dictionary<string, _lLigneReception>();
				    		
				    		this._EntetesCB.Add(No_Mag, entete);
				    	}
				    	
				    	// The detail starts with the article number, null when it must be created,
				    	// and the new selling price of the line.
				    	_lDetailReception Detail = new _lDetailReception(No_Art, data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pv")));
				    	Detail.No_PrixCode     = data.DataReader.GetString(data.DataReader.GetOrdinal("p_no_prixcode"));
				    	Detail.No_Taille       = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_libtaille"));
				    	Detail.QteStock        = data.DataReader.GetInt32(data.DataReader.GetOrdinal("a_stock"));
                        Detail.PA              = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("a_pa"));
                        Detail.PA_HC           = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("a_pa_hc"));
				    	// PVA is the article's selling price before the update; the sale branch
				    	// uses it as the reference price of the markdown.
				    	Detail.PVA             = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("pt_pv"));   
				    	Detail.Taxe1           = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe1"));
				    	Detail.Taxe2           = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe2"));
				    	
				    	// Only details needing an article are queued; the same object is also
				    	// placed in its line below, so filling No_Art later updates both.
				    	if (needCreate)
				    	{
				    		Detail.no_critmod = cur_no_critmod;
				    		Detail.no_magasin = No_Mag;
				    		Detail.cb = code;
				    		details.Add(Detail);
				    	}
				    	
				    	// A store that already has a line for this critmod merges the detail into
				    	// it; otherwise the current line takes the detail and is registered for
				    	// the store.
				    	if (this._EntetesCB[No_Mag].Lignes.ContainsKey(cur_no_critmod))
				    	{
				    		this._EntetesCB[No_Mag].Lignes[cur_no_critmod].Add(Detail);
				    	}
				    	else
				    	{
				    		line.Add(Detail);
				    		this._EntetesCB[No_Mag].Lignes.Add(cur_no_critmod, line);
				    	}
				    }
				   );
				#endregion
				
				// creer article
				var articlesCrees = new Dictionary<string, string>();
				// Creates each missing article once per critmod, size and store: a second detail
				// with key "12|3|7" reuses the number returned for the first instead of inserting
				// again.
				foreach(_lDetailReception Detail in details)
				{
					if(Detail.No_Art == null)
					{
						string cleArticle = Detail.no_critmod + "|" + Detail.No_Taille + "|" + Detail.no_magasin;
						if (articlesCrees.ContainsKey(cleArticle))
						{
							Detail.No_Art = articlesCrees[cleArticle];
							continue;
						}
						// Null means no article of this critmod and size exists anywhere to take
						// purchase prices from.
						InstructionInsert instCreateArt = InstCreateArticle(Detail.no_critmod, Detail.no_magasin, Detail);
						if (instCreateArt == null)
						{
							// No article of this size to copy prices from: the row is left out.
							foreach (var e in this._EntetesCB.Values)
								foreach (var l in e.Lignes.Values)
									l.Tailles.Remove(Detail);
							continue;
						}
						uLog.Info(LoadResources.LoadPack.StringFormat("Création de l'article manquant {0}", Detail.cb));
						// Sent at once, before the transaction below is opened, so Detail.No_Art
						// holds the returned number before any movement refers to it.
						var ret = _ContexteReplicateur.SendToReplicateur(instCreateArt);
						Detail.No_Art = ret.ReturnNo_Interne("article");
						articlesCrees[cleArticle] = Detail.No_Art;
					}
				}
				
				// The update runs only if at least one line still has a detail, for example after
				// the removals above; otherwise only the final log is written.
				bool have_ligne = false;
				foreach (var e in this._EntetesCB.Values)
				{
					foreach (var l in e.Lignes.Values)
					{
						if (l.Tailles.Count > 0)
						{
							have_ligne = true;
							break;
						}
					}
				}
				
				if (have_ligne)
				{
					try
					{
						// Instructions of every store go through this one transaction, committed
						// after the loop.
						this._ContexteReplicateur.Transaction(true);

						// creer le mouvement (soldemagasin)
						foreach (EnteteCB CB in this._EntetesCB.Values)
						{
							// A sheet linked to a sale entry writes markdown prices; otherwise a
							// price-change movement is created.
							if (CB.No_SoldeEntete != null && CB.No_SoldeEntete != "")
							{
								string no_soldemagasin = "";
								
								// Finds this store's sale row; with no match no_soldemagasin stays
								// empty and nothing is written for the store, not even the
								// prixcode flags.
								this._ContexteReplicateur.SQLReader(
									String.Format("SELECT no_soldemagasin FROM soldemagasin WHERE no_soldeentete = {0} AND no_magasin = {1}", CB.No_SoldeEntete, CB.No_Magasin),
									data => no_soldemagasin = data.DataReader.GetString(0)
								);
								if(no_soldemagasin != "")
								{
									Instructions lInstructions = new Instructions();
									
									foreach (var l in CB.Lignes.Values)
									{
										if(l.Tailles.Count > 0)
										{
											foreach (var t in l.Tailles)
											{
												// mettre a jour le maj
												InsUpdateMagic tmpInsUpd = new InsUpdateMagic("prixcode", new Field[]{new Field("maj", (int)CSTRepStatus.StatusModif), 
													                                                                                  new Field("pv", t.PV)}, t.No_PrixCode);
												// Stores the new price on the line and marks it
												// StatusModif; merged duplicate lines only get the
												// flag.
												lInstructions.Add(tmpInsUpd);
												foreach (string no_prixcode in t.No_PrixCodesFusionnes)
													lInstructions.Add(new InsUpdateMagic("prixcode", new Field[]{new Field("maj", (int)CSTRepStatus.StatusModif)}, no_prixcode));
												
												// Collects the articles of this store and critmod
												// still priced at the detail's old selling price, so
												// every size sharing that price gets the markdown.
												StringBuilder sqlArticle = new StringBuilder();
												sqlArticle.Append("SELECT no_article ");
												sqlArticle.Append("FROM article AS a ");
												sqlArticle.AppendFormat("WHERE a.no_magasin = {0} AND a.no_critmod = {1} AND a.pva = '{2}'", CB.No_Magasin, l.No_Critmod, StringSQL.FormatSQLDecimal(t.PVA));
												
												List<string> lart = new List<string>();
												this._ContexteReplicateur.SQLReader(
												    sqlArticle.ToString(),
												    data => lart.Add(data.DataReader.GetString(0))
												   );
												// Adds the detail's own article when its pva did not
												// match, without a duplicate when it did.
												if (! lart.Contains(t.No_Art))
												{
													lart.Add(t.No_Art);
												}
												
												// creer/mettre a jour l'article s'il y a demarque
												// modification de la demarque
												foreach(string noart in lart)
												{
													// Inserts or updates the soldeprix row keyed by
													// article and sale row. With NDemarque 2, PV 60 and
													// PVA 80, pvs2 = 60 and p2 = round((1 - 0.75) * 100)
													// / 100 = 0.25; a zero PVA gives 0 instead of
													// dividing.
													InstInsToUpdate insOrUpdMvtCritere = new InstInsToUpdate("soldeprix", new string[]{"no_article", "no_soldemagasin"},
												                                                                         new RepGestionBase.Replication.Field[]{
												                                                                         	new Field(String.Format("pvs{0}", CB.NDemarque), t.PV),
																															new   Field(String.Format("p{0}", CB.NDemarque), t.PVA != 0 ? Math.Round((1m - t.PV / t.PVA) * 100m, 0) / 100m : 0m)
												                                                                         	,new Field("no_article", noart)
																													,new Field("no_soldemagasin", no_soldemagasin)
																													});
													lInstructions.Add(insOrUpdMvtCritere);
												}
											}
										}
									}
									
									// changer flag du prix barres en 'OK' apres le calcul des soldes
									InstUpdateNoInterne insOrUpdEntPrixBar = new InstUpdateNoInterne("entprixbar", new Field[]{new Field("maj", (int)CSTRepStatus.StatusModif)}, _NoEntPrixBar);
									// The sheet is flagged StatusModif once per store that has a
									// sale row, after that store's markdowns are queued.
									lInstructions.Add(insOrUpdEntPrixBar);
									
									this._ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, lInstructions);
									
								}
							
							}
							else
							{
								// Movement branch: one entmvt per store, one ligmvt per critmod
								// and one detmvt per size.
								Instructions lInstructions = new Instructions();
								
								// creer un entmvt
								MagicField entmvtField = new MagicField("no_entmvt");
								// entmvtField stands for the new entmvt number; the ligmvt rows
								// and the later entmvt update reuse this object to refer to the
								// same row. The entry starts with maj StatusAucun and is set to
								// StatusModif only after all its lines are queued.
								InsInsertMagic insOrInstEntMvt = new InsInsertMagic("entmvt", new Field[]{
								                                                    new Field("no_collection", CB.No_Collection),
								                                                    new Field("no_magasin", CB.No_Magasin),
								                                                    new Field("libelle", CB.Libelle),
								                                                    new Field("date_ent", CB.Date),
								                                                    new Field("flag_type", (int)CSTRepStatus.StatusChgPrix),
								                                                    new Field("maj", (int)CSTRepStatus.StatusAucun),
								                                                    entmvtField
								                                                },
								                                                new AutoCalCul[]{
								                                                    new AutoCode("code_ent", "no_collection", "", ""),
								                                                    new AutoMulti("entmulti")
								                                                });
								lInstructions.Add(insOrInstEntMvt);
								
								foreach (var l in CB.Lignes.Values)
								{
									// Each line gets its own ligmvt field, shared with its detmvt
									// rows.
									MagicField ligmvtField = new MagicField("no_ligmvt");
									InsInsertMagic insOrInstLigMvt = new InsInsertMagic("ligmvt", new Field[]{	ligmvtField,
								                                                            					entmvtField,
								                                                            					new Field("no_critmod", l.No_Critmod)
								                                                       	 						},
								                                                       	 						new AutoCalCul[]{new AutoCode("code_ligne", "no_entmvt", "", ""),
					                                                            	 									     new AutoMulti("ligmulti")
													                                                 			 });
									lInstructions.Add(insOrInstLigMvt);
									var taillesMvt = new List<RepGestionBase.Replication.InstPlantAchat.NiveauTaille>();
									foreach(var Detail in l.Tailles)
									{
										var tailleMvt = new RepGestionBase.Replication.InstPlantAchat.NiveauTaille();
										tailleMvt.No_LibTaille = Detail.No_Taille;
										
										if (tailleMvt.Qte != 0 || tailleMvt.PA != 0m)
										{
											taillesMvt.Add(tailleMvt);
										}
									}
									
									if (taillesMvt.Count != 0)
									{
										var p = new GenPlan( // l'objet plan d'achat
									             new Field[]{
									             	new Field("no_magasin", CB.No_Magasin),
									             	new Field("no_critmod", l.No_Critmod),
									             	new Field("no_collection", this._EnteteCB.No_Collection),
									             	new Field("date", this._EnteteCB.Date)
									             },
									             taillesMvt, // la liste des tailles
									             RepGestionBase.Replication.InstPlantAchat.TypeMouvement.Mvt);
										lInstructions.Add(p);
									}
									
									if (l.Tailles.Count > 0)
									{
										// These keep the prices of the last size in the loop, and
										// those are what InstMajPrix receives: with sizes priced
										// 50 then 55, 55 is passed.
										Decimal tmpPMpPA_HC = 0;
										Decimal tmpPMpPA = 0;
						 				Decimal tmpPMpPV = 0;
						 				
										foreach (var Detail in l.Tailles)
										{
											lInstructions.Add(new InsUpdateMagic("prixcode",
										                                             new Field[]{
										                                             	new Field("maj", (int)CSTRepStatus.StatusModif),
										                                             	new Field("pv", Detail.PV)},
										                                             Detail.No_PrixCode));
											foreach (string no_prixcode in Detail.No_PrixCodesFusionnes)
												lInstructions.Add(new InsUpdateMagic("prixcode", new Field[]{new Field("maj", (int)CSTRepStatus.StatusModif)}, no_prixcode));
											
											// qt_liv records the current stock as the moved
											// quantity, with the purchase prices read and the new
											// selling price; second-currency columns are zero.
											InsInsertMagic insOrInstDetMvt = new InsInsertMagic("detmvt", new Field[]{
											                                                      ligmvtField,
											                                                      new Field("no_article", Detail.No_Art),
											                                                      new Field("qt_liv", Detail.QteStock),
											                                                      new Field("pa", Detail.PA),
											                                                      new Field("pa_hc", Detail.PA_HC),
											                                                      new Field("pa2", 0),
											                                                      new Field("pa_hc2", 0),
											                                                      new Field("pv", Detail.PV),
											                                                      new Field("pv2", 0),
											                                                      new Field("taxe1", Detail.Taxe1),
											                                                      new Field("taxe2", Detail.Taxe2)
											                                                  });
											
											tmpPMpPA_HC = Detail.PA_HC;
											tmpPMpPA = Detail.PA;
											tmpPMpPV = Detail.PV;
										
											// After the detmvt, the article itself takes the new
											// price as its pva.
											lInstructions.Add(insOrInstDetMvt);
											// mettre a jour le tarifs dans l'article
											lInstructions.Add(new InsUpdateMagic("article",
										                                             new Field[]{
										                                             	new Field("pa", Detail.PA),
										                                             	new Field("pa_hc", Detail.PA_HC),
										                                             	new Field("pva", Detail.PV)},
										                                             Detail.No_Art));
										
											
										}
										
										// Recomputes the average cost only when the critmod is not
										// flagged PM.
										if(!l.PM)
										{
											// calcul du PMP
											lInstructions.Add(new InstMajPrix(l.No_Critmod, CB.No_Magasin, tmpPMpPA_HC, tmpPMpPA, tmpPMpPV, Tarification.Recalcul));
										}
									}
								}
								
								// mettre a jour le maj
								lInstructions.Add(new InsUpdateMagic("entmvt", new Field[]{new Field("maj", (int)CSTRepStatus.StatusModif)}, entmvtField));
								// changer flag du prix barres en 'OK'
								lInstructions.Add(new InsUpdateMagic("entprixbar", new Field[]{new Field("maj", (int)CSTRepStatus.StatusModif)}, _NoEntPrixBar));
								
								// Always true here, since the entmvt insert and the two flag
								// updates are always queued.
								if(lInstructions.Count > 0)
								{
									this._ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, lInstructions);
								}
							}
						}
						
						// Commit returns the numbers of the entmvt rows created by the movement
						// branch; they are read back to log each voucher code.
						var noint = this._ContexteReplicateur.Commit().ReturnNo_Internes("entmvt");
	
						string codebon = "";
						string query_get_code_bon = String.Format("SELECT code_ent FROM entmvt WHERE no_entmvt in({0})", StringSQL.GenerationIN(noint));
						
						this._ContexteReplicateur.SQLReader(
						    query_get_code_bon,
						    data => {
						    	codebon = ProcedureFormatage.PCode(this._ContexteReplicateur.UserParams, null, data.DataReader.GetString(0));
						    	uLog.Info(LoadResources.LoadPack.StringFormat("Bon n° {0} créé.", codebon));
						    }
						   );
					}
					catch (Exception e)
					{
						uLog.Error(LoadResources.LoadPack.Translate("Annulation de la mise à jour"));
						uLog.Error(e.ToString());
						// RollBack runs after logging the cause; Run still ends normally and
						// returns its log.
						this._ContexteReplicateur.RollBack();
					}
				}
				
				uLog.Info(LoadResources.LoadPack.Translate("Mise à jour terminée"));
				
				// Returns the log summary whether the update ran, was skipped or was rolled back.
				return SUlogInfo.GetUlogInfo(uLog);
			}
		}
		
		/// <summary>
		/// Builds, without sending, the insert of a missing article: premier_pa, pa_hc, pa and pamp
		/// come from an article of the same critmod and size in any store, the last one read if
		/// several match. Returns null when none exists; otherwise sets detail.No_Art to an empty
		/// string, which Run then replaces with the created number.
		/// </summary>
		InstructionInsert InstCreateArticle(string no_critmod, string no_magasin, _lDetailReception detail)
		{
			StringBuilder q = new StringBuilder("SELECT a.premier_pa, a.pa_hc, a.pa, a.pamp FROM article AS a ");
			q.AppendFormat("WHERE no_critmod = '{0}' AND no_libtaille = '{1}' ", no_critmod, detail.No_Taille);

			InstArticle instArt = null;
			this._ContexteReplicateur.SQLReader(q.ToString(),
			                                    data =>
			                                    {
			                                    	var premier_pa = data.DataReader.GetDecimal(0);
			                                    	var pa_hc = data.DataReader.GetDecimal(1);
			                                    	var pa = data.DataReader.GetDecimal(2);
			                                    	var pamp = data.DataReader.GetDecimal(3);
			                                    	instArt = new InstArticle(new RepGestionBase.Replication.Field[]
						    		                    { // attention articles en fournisseur
						                                    new RepGestionBase.Replication.Field("no_critmod", no_critmod),
						                                    new RepGestionBase.Replication.Field("no_magasin", no_magasin),
						                                    new RepGestionBase.Replication.Field("no_libtaille", detail.No_Taille),
						                                    new RepGestionBase.Replication.Field("premier_pa", premier_pa),
						                                    new RepGestionBase.Replication.Field("pa_hc", pa_hc),
						                                    new RepGestionBase.Replication.Field("pa", pa),
						                                    new RepGestionBase.Replication.Field("pamp", pamp)
						    		                    });
			                                    	detail.No_Art = "";
			                                    }
			                                   );
			return instArt;
		}
		
		/// <summary>
		/// Group of sizes for one critmod in one store; PM decides whether InstMajPrix runs, and
		/// Tailles gives the order in which details are written.
		/// </summary>
		class _lLigneReception
		{
			public bool PM;
			public string No_Critmod;
			/// <summary>
			/// Ordered list of distinct details; Run also removes entries from it when an article
			/// cannot be created.
			/// </summary>
			public List<_lDetailReception> Tailles = new List<_lDetailReception>();
			
			/// <summary>
			/// Index over Tailles by article number or barcode, used to merge duplicates.
			/// </summary>
			Dictionary<string, _lDetailReception> _DicTaille = new Dictionary<string, _lDetailReception>();
			
			public void Add(_lDetailReception DetailToAdd)
			{
				// Details are keyed by article number, or by barcode while the article is still
				// to be created. A repeated article keeps its first entry
				// and only takes the later PV, so the last row read for an article decides its
				// price.
				string key = DetailToAdd.No_Art ?? DetailToAdd.cb;
				if (!this._DicTaille.ContainsKey(key))
				{
					this._DicTaille.Add(key, DetailToAdd);
					this.Tailles.Add(DetailToAdd);
				}
				else
				{
					// For example, two lines for one article priced 30 then 28 leave one entry
					// with PV 28, and the second line's prixcode is kept so it is flagged too.
					this._DicTaille[key].PV = DetailToAdd.PV;
					this._DicTaille[key].No_PrixCodesFusionnes.Add(DetailToAdd.No_PrixCode);
				}
			}
		}
		
		/// <summary>
		/// One size row: the article, the price line it came from, the article's values read before
		/// the update and the new PV.
		/// </summary>
		class _lDetailReception
		{
			public string No_Art;
			public string No_Taille;
			public string No_PrixCode;
			// Lines of the same article merged into this one; they are marked done with it.
			public List<string> No_PrixCodesFusionnes = new List<string>();
			/// <summary>
			/// Stock at read time, written as the movement quantity.
			/// </summary>
			public int QteStock;
			// partie modifiable du detail
			public Decimal PA;
			public Decimal PA_HC;
			public Decimal PV;
			public Decimal Taxe1;
			public Decimal Taxe2;
			public Decimal PVA;
			
            public _lDetailReception(string No_Art, Decimal PV)
			{
				this.No_Art = No_Art;
				this.PV = PV;
			}
			
			// pour MAJ
			public string no_critmod;
			public string no_magasin;
			public string cb;
			
            public void Add(_lDetailReception OtherDetail)
			{
				if (this.No_Art != OtherDetail.No_Art)
				{
					throw new ArgumentException("void Add(_lDetailReception OtherDetail)");
				}
				
				this.PV = OtherDetail.PV;
			}
		}
	}
}
