/*
 * Applies a supplier's retroactive discount to recorded purchase costs and replays later stock
 * movements to recompute weighted average costs (the pamp columns). Calcul turns the discount
 * amount into a coefficient based on the supplier's receipts total for the period. It gathers the
 * tracked groups (critmod and store, or article when the critmod's pm flag is set) from those
 * receipts and from store movements. _CalculPampArriere rolls each group's current stock and value
 * back to the period start. Calcul then reads the later receipts, movements and sales for those
 * groups in date order, keeping a running stock, value and average, and collects update
 * instructions into the Instructions list it returns.
 */
using logger;
using RepGestionBase.Replication;
using RepGestionSQL;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using TemplateObjet;
using System;
using LoadResources;
using RepCommon;
using TemplateObjet.ParamsControl;

namespace quaveZa.RemiseArriere
{
	/// <summary>
	/// Holds one supplier, one date range and the user parameters; each Calcul call recomputes
	/// everything from the database.
	/// </summary>
	class CalculRemiseArriere
	{
		/// <summary>
		/// Set from the treatment's log at the start of Calcul; the reader delegates and the error
		/// handler write through it, so it is null before the first call.
		/// </summary>
		internal ULog _ULog;

		/// <summary>
		/// Supplies the decimal size used to round discounted prices and the settings used to
		/// format document codes in the logs.
		/// </summary>
		private readonly IParamsValues _UserParams;

		//Date en cours de calcul
		private readonly DateTime _DateDeb;
		/// <summary>
		/// Inclusive bounds: only receipts on or between these dates count toward the coefficient
		/// and get a discounted price; receipts after _DateFin are still replayed, at their
		/// recorded price.
		/// </summary>
		private readonly DateTime _DateFin;
		private readonly string _No_Fournisseur = "";

		/// <summary>
		/// Only stores its arguments; no query runs until Calcul.
		/// </summary>
		public CalculRemiseArriere(string No_Fournisseur, DateTime DateDeb, DateTime DateFin, IParamsValues UserParams)
		{
			_No_Fournisseur = No_Fournisseur;
			_DateDeb = DateDeb;
			_DateFin = DateFin;
			_UserParams = UserParams;

		}

		/// <summary>
		/// One tracked cost group and its running stock state; entries sit in a dictionary keyed by
		/// Cle() and are changed in place as rows are replayed.
		/// </summary>
		class _ModifPamp
		{
			public string No_CritMod = "";
			/// <summary>
			/// When true the group is a single article; when false it covers all articles of the
			/// critmod in one store.
			/// </summary>
			public bool Pm = false;
			public string No_Article = "";
			/// <summary>
			/// Date of the group's first collected row, which is its earliest receipt because
			/// receipts are read oldest first and only the first row per key is kept; receipts and
			/// entry adjustments before it are not discounted.
			/// </summary>
			public DateTime Date;
			public string No_Magasin = "";
			/// <summary>
			/// Stock and value at the period start, filled by _CalculPampArriere, then updated row
			/// by row during the replay.
			/// </summary>
			public int Stock = 0;
			public decimal Valeur = 0;
			/// <summary>
			/// Running average; starts at 0 because _CalculPampArriere does not set it, and changes
			/// only after a receipt or entry adjustment leaves non-zero stock.
			/// </summary>
			public decimal Pamp = 0;
			/// <summary>
			/// Count of rows read by the three movement queries in _CalculPampArriere.
			/// </summary>
			public int Mouvement = 0;
			/// <summary>
			/// True when the group came from the supplier's receipts; only such groups have their
			/// entry and exit adjustments revalued with the coefficient.
			/// </summary>
			public bool Liv = false;

			/// <summary>
			/// Builds the dictionary key: critmod-store-article for pm groups, critmod-store
			/// otherwise. Example: critmod C1, store M2, article A3 gives C1-M2-A3 when Pm is set,
			/// else C1-M2.
			/// </summary>
			public string Cle()
			{
				string toto = "";
				if (Pm) toto = string.Format("{0}-{1}-{2}", No_CritMod, No_Magasin, No_Article);
				else toto = string.Format("{0}-{1}", No_CritMod, No_Magasin);
				return toto;
			}

			/// <summary>
			/// Distinct critmods of the non-pm groups in first-seen order, used in IN lists; pm
			/// groups are left out because they are matched by article.
			/// </summary>
			public static List<string> ListCritmod(IEnumerable<_ModifPamp> ModifPamps)
			{
				Dictionary<string, bool> dicldl = new Dictionary<string, bool>();
				List<string> recap = new List<string>();
				foreach (_ModifPamp mp in ModifPamps)
				{
					if (!mp.Pm && !dicldl.ContainsKey(mp.No_CritMod))
					{
						dicldl.Add(mp.No_CritMod, true);
						recap.Add(mp.No_CritMod);
					}
				}
				return recap;
			}
			/// <summary>
			/// Distinct articles of the pm groups only, in first-seen order.
			/// </summary>
			public static List<string> ListArticle(IEnumerable<_ModifPamp> ModifPamps)
			{
				Dictionary<string, bool> dicldl = new Dictionary<string, bool>();
				List<string> recap = new List<string>();
				foreach (_ModifPamp mp in ModifPamps)
				{
					if (mp.Pm && !dicldl.ContainsKey(mp.No_Article))
					{
						dicldl.Add(mp.No_Article, true);
						recap.Add(mp.No_Article);
					}
				}
				return recap;
			}
			/// <summary>
			/// Distinct stores of the non-pm groups; the replay filter tests critmod and store
			/// lists separately, so a row from a listed critmod in a listed but untracked store is
			/// read and then dropped by the key lookup.
			/// </summary>
			public static List<string> ListMagasin(IEnumerable<_ModifPamp> ModifPamps)
			{
				Dictionary<string, bool> dicldl = new Dictionary<string, bool>();
				List<string> recap = new List<string>();
				foreach (_ModifPamp mp in ModifPamps)
				{
					if (!mp.Pm && !dicldl.ContainsKey(mp.No_Magasin))
					{
						dicldl.Add(mp.No_Magasin, true);
						recap.Add(mp.No_Magasin);
					}
				}
				return recap;
			}
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null stays null, which string.Format writes as an empty string.
		/// </summary>
		private static string _SqlValue(string Value)
		{
			return Value == null ? null : Value.Replace("'", "''");
		}

		/// <summary>
		/// Returns the updates for a discount of montant. The list is empty when the amount is
		/// zero, the supplier's receipts total zero, the coefficient falls outside (0, 1) or no
		/// receipt lines are found. Errors in the calculation are logged with their inner chain and
		/// rethrown.
		/// </summary>
		public Instructions Calcul(ProgressTraitment Traitement, ISqlConnectionsPool Pool, decimal montant)
		{

			using (Traitement.UseLog("Remises arrières"))
			{
				try
				{
					// Must be assigned before any reader runs, since the delegates below and the
					// finally block log through it.
					_ULog = Traitement.Logs;
					_ULog.Info(LoadPack.StringFormat("Remises arrières du {0:d} au {1:d}", _DateDeb, _DateFin));
					//Recuperation du fournisseur
					SQLDirectReader SqlReader = new SQLDirectReader(Pool, string.Format("SELECT nom FROM fournisseur WHERE no_fournisseur = '{0}'", _SqlValue(_No_Fournisseur)));
					// Logs the supplier name once for each matching row; with no match nothing is
					// logged and the calculation still goes on.
					SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
					{
						while (SqlDataResult.DataReader.Read())
						{
							Reader.CancelCheck();
							_ULog.Info(string.Format("Remise arrière du fournisseur {0} d'un montant de {1:n2}", SqlDataResult.DataReader.GetString(0), montant));
						}
					};
					SqlReader.Execute(Traitement);

					Instructions inss = new Instructions();
					// A zero discount changes no price, so only the name query runs.
					if (montant == 0) return inss;

					try
					{
						//Calcul du coefficients de le remise arrière
						StringBuilder sbrequete = new StringBuilder();

						sbrequete.Append("SELECT SUM(pa) ");
						sbrequete.Append("FROM entmvt AS e ");
						// Total purchase price of the supplier's receipts in the inclusive period
						// with flag_type up to 127; the same filter picks the detail lines
						// collected below.
						sbrequete.AppendFormat("WHERE e.no_fournisseur = '{0}' AND e.date_ent >= '{1}' AND e.date_ent <= '{2}' AND e.flag_type <= '{3}'", _SqlValue(_No_Fournisseur), StringSQL.FormatSQLDate(_DateDeb), StringSQL.FormatSQLDate(_DateFin), 127);

						decimal totalpa = 0;
						SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
						SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							while (SqlDataResult.DataReader.Read())
							{
								Reader.CancelCheck();
								if (!SqlDataResult.DataReader.IsDBNull(0)) totalpa = SqlDataResult.DataReader.GetDecimal(0);
							}
						};
						SqlReader.Execute(Traitement);

						// Nothing to spread the discount over, and the division on the next line
						// would fail on zero.
						if (totalpa == 0) return inss;

						// Fraction of each price kept after the discount. Example: receipts
						// totalling 1000 and a discount of 100 give coef (1000 - 100) / 1000 =
						// 0.9, so a unit price of 12 becomes 10.8.
						decimal coef = (totalpa - montant) / totalpa;
						// A discount equal to or above the total (coef 0 or less) or a negative
						// discount (coef above 1) leaves everything unchanged.
						if (coef <= 0.0M || coef >= 1.0M) return inss;

						//Calcul des bons ou factures concernées pour tracer les logs
						Dictionary<string, bool> listEntete = new Dictionary<string, bool>();

						//Recuperations des listes des articles à recalculs
						sbrequete = new StringBuilder();
						// Every receipt detail line of the supplier in the period, oldest first,
						// so the first line seen for a group sets its start date.
						sbrequete.Append("SELECT d.no_article, l.no_critmod, c.pm, e.date_ent, e.no_magasin, e.code_ent, e.no_collection, co.libelle ");
						sbrequete.Append("FROM detmvt AS d ");
						sbrequete.Append("LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) ");
						sbrequete.Append("LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) ");
						sbrequete.Append("LEFT JOIN collection AS co USING(no_collection) ");
						sbrequete.Append("LEFT JOIN critmod AS c ON(c.no_critmod = l.no_critmod) ");
						sbrequete.AppendFormat("WHERE e.no_fournisseur = '{0}' AND e.date_ent >= '{1}' AND e.date_ent <= '{2}' AND e.flag_type <= '{3}' ", _SqlValue(_No_Fournisseur), StringSQL.FormatSQLDate(_DateDeb), StringSQL.FormatSQLDate(_DateFin), 127);
						sbrequete.Append("ORDER BY e.date_ent");
						Dictionary<string, _ModifPamp> dicListeCalCul = new Dictionary<string, _ModifPamp>();
						SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
						SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							while (SqlDataResult.DataReader.Read())
							{
								Reader.CancelCheck();
								_ModifPamp dldl = new _ModifPamp();
								dldl.No_Article = SqlDataResult.DataReader.GetString(0);
								dldl.No_CritMod = SqlDataResult.DataReader.GetString(1);
								dldl.Pm = SqlDataResult.DataReader.GetBoolean(2);
								dldl.Date = SqlDataResult.DataReader.GetDateTime(3);
								dldl.No_Magasin = SqlDataResult.DataReader.GetString(4);
								// Marks the group as coming from the supplier's receipts, which
								// enables revaluing its adjustments.
								dldl.Liv = true;
								//On l'ajoute a la liste
								if (!dicListeCalCul.ContainsKey(dldl.Cle())) dicListeCalCul.Add(dldl.Cle(), dldl);

								//Information des entetes
								long code_ent = SqlDataResult.DataReader.GetInt64(5);
								string no_collection = SqlDataResult.DataReader.GetString(6);
								// A bon is identified by its code and collection, so each one is
								// logged once however many lines it has.
								string key = string.Format("{0}-{1}", code_ent, no_collection);
								if (!listEntete.ContainsKey(key))
								{
									_ULog.Info(LoadPack.StringFormat("Traitement du bon {0} de la collection {1}", ProcedureFormatage.PCode(_UserParams, null, code_ent), SqlDataResult.DataReader.GetString(7)));
									listEntete.Add(key, true);
								}
							}
						};
						SqlReader.Execute(Traitement);
						// No receipt lines means there are no prices to discount.
						if (dicListeCalCul.Count == 0) return inss;

						//Recuperation des listes des mouvements de stock de remise ou transfert entre magasin
						sbrequete = new StringBuilder();
						sbrequete.Append("SELECT d.no_article, l.no_critmod, c.pm, mm.datevaleur, mm.no_magasin ");
						sbrequete.Append("FROM mvtdet AS d ");
						sbrequete.Append("LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) ");
						sbrequete.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
						sbrequete.Append("LEFT JOIN critmod AS c ON(c.no_critmod = l.no_critmod) ");
						// Adds groups that have store movements in the period under an already
						// tracked critmod, so the critmod is followed into other stores; an
						// existing key keeps its receipt entry.
						sbrequete.AppendFormat("WHERE l.no_critmod IN({0}) AND mm.datevaleur >= '{1}' AND mm.datevaleur <= '{2}' ", StringSQL.GenerationIN(_ModifPamp.ListCritmod(dicListeCalCul.Values)), StringSQL.FormatSQLDate(_DateDeb), StringSQL.FormatSQLDate(_DateFin));
						sbrequete.Append("ORDER BY mm.datevaleur");

						SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
						SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							while (SqlDataResult.DataReader.Read())
							{
								Reader.CancelCheck();
								_ModifPamp dldl = new _ModifPamp();

								dldl.No_Article = SqlDataResult.DataReader.GetString(0);
								dldl.No_CritMod = SqlDataResult.DataReader.GetString(1);
								dldl.Pm = SqlDataResult.DataReader.GetBoolean(2);
								dldl.Date = SqlDataResult.DataReader.GetDateTime(3);
								dldl.No_Magasin = SqlDataResult.DataReader.GetString(4);
								// These groups are followed for their average, but their
								// adjustments keep their recorded cost.
								dldl.Liv = false;
								//On l'ajoute a la liste
								if (!dicListeCalCul.ContainsKey(dldl.Cle())) dicListeCalCul.Add(dldl.Cle(), dldl);

							}
						};
						SqlReader.Execute(Traitement);

						//Calcul PAMP au debut
						foreach (_ModifPamp dldl in dicListeCalCul.Values)
						{
							// Each group's starting stock and value are written directly into its
							// fields through the out arguments.
							_CalculPampArriere(dldl, Traitement, Pool, out dldl.Mouvement, out dldl.Stock, out dldl.Valeur);
						}


						//Listes concerné
						List<string> artordldl = _ModifPamp.ListArticle(dicListeCalCul.Values);
						// Built after the movement groups were added, so the replay also reads
						// rows for their stores.
						List<string> critordldl = _ModifPamp.ListCritmod(dicListeCalCul.Values);
						List<string> magordldl = _ModifPamp.ListMagasin(dicListeCalCul.Values);

						//Lister les mouvements de sortie de magasin
						sbrequete = new StringBuilder();
						// Four selects feed the replay, tagged 0 for receipt lines, 2 for store
						// movements with positive sens, 1 for negative sens and 3 for sale lines.
						// They start at _DateDeb with no end date. Because the codes are strings,
						// rows on the same day run in the order receipts, exits, entries, sales.
						sbrequete.Append("(");
						sbrequete.Append("SELECT '0' AS code, d.qt_liv, d.pa, d.no_detmvt, e.date_ent AS date, e.flag_type, c.pm, c.no_critmod, e.no_magasin, d.no_article ");
						sbrequete.Append("FROM detmvt AS d ");
						sbrequete.Append("LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) ");
						sbrequete.Append("LEFT JOIN entmvt AS e ON(e.no_entmvt = l.no_entmvt) ");
						sbrequete.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
						sbrequete.AppendFormat("WHERE e.date_ent >= '{0}' AND e.flag_type < '{1}' ", StringSQL.FormatSQLDate(_DateDeb), 256);
						// Builds AND (article IN (...) OR (critmod IN (...) AND store IN (...)));
						// the branches keep the parentheses balanced when a side is empty: with
						// only pm groups it closes after the article list, with no pm groups it
						// opens and goes straight to the critmod part.
						if (artordldl.Count != 0) sbrequete.AppendFormat("AND (d.no_article IN({0}) ", StringSQL.GenerationIN(artordldl));
						else sbrequete.Append("AND (");
						if (critordldl.Count != 0 && magordldl.Count != 0 && artordldl.Count != 0) sbrequete.Append("OR ");
						else if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.Append("");
						else sbrequete.Append(") ");
						if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.AppendFormat("(l.no_critmod IN({0}) AND e.no_magasin IN({1}))) ", StringSQL.GenerationIN(critordldl), StringSQL.GenerationIN(magordldl));
						sbrequete.Append(" UNION ");
						sbrequete.Append("SELECT '2' AS code , d.qt_mvt, d.paht, d.no_mvtdet, mm.datevaleur AS date, 0, c.pm, c.no_critmod, mm.no_magasin, d.no_article ");
						sbrequete.Append("FROM mvtdet AS d ");
						sbrequete.Append("LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) ");
						sbrequete.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
						sbrequete.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
						// Positive sens marks stock entering the store; the next select takes
						// negative sens as exits.
						sbrequete.AppendFormat("WHERE mm.datevaleur >= '{0}' AND mm.sens > 0 ", StringSQL.FormatSQLDate(_DateDeb));
						if (artordldl.Count != 0) sbrequete.AppendFormat("AND (d.no_article IN({0}) ", StringSQL.GenerationIN(artordldl));
						else sbrequete.Append("AND (");
						if (critordldl.Count != 0 && magordldl.Count != 0 && artordldl.Count != 0) sbrequete.Append("OR ");
						else if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.Append("");
						else sbrequete.Append(") ");
						if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.AppendFormat("(l.no_critmod IN({0}) AND mm.no_magasin IN({1}))) ", StringSQL.GenerationIN(critordldl), StringSQL.GenerationIN(magordldl));
						sbrequete.Append(" UNION ");
						sbrequete.Append("SELECT '1' AS code , d.qt_mvt, d.paht, d.no_mvtdet, mm.datevaleur AS date, 0, c.pm, c.no_critmod, mm.no_magasin, d.no_article ");
						sbrequete.Append("FROM mvtdet AS d ");
						sbrequete.Append("LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) ");
						sbrequete.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
						sbrequete.Append("LEFT JOIN critmod AS c ON(l.no_critmod = c.no_critmod) ");
						sbrequete.AppendFormat("WHERE mm.datevaleur >= '{0}' AND mm.sens < 0 ", StringSQL.FormatSQLDate(_DateDeb));
						if (artordldl.Count != 0) sbrequete.AppendFormat("AND (d.no_article IN({0}) ", StringSQL.GenerationIN(artordldl));
						else sbrequete.Append("AND (");
						if (critordldl.Count != 0 && magordldl.Count != 0 && artordldl.Count != 0) sbrequete.Append("OR ");
						else if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.Append("");
						else sbrequete.Append(") ");
						if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.AppendFormat("(l.no_critmod IN({0}) AND mm.no_magasin IN({1}))) ", StringSQL.GenerationIN(critordldl), StringSQL.GenerationIN(magordldl));

						sbrequete.Append(" UNION ");
						sbrequete.Append("SELECT '3' AS code , d.qt_vte, d.pamp, d.no_detvte, e.date_vte AS date, 0, c.pm, c.no_critmod, e.no_magasin, d.no_article ");
						sbrequete.Append("FROM detvte AS d ");
						sbrequete.Append("LEFT JOIN ligvte AS l ON(l.no_ligvte = d.no_ligvte) ");
						sbrequete.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
						sbrequete.Append("LEFT JOIN critmod AS c ON(d.no_critmod = c.no_critmod) ");
						// Sales count only when maj is 2, the same condition _CalculPampArriere
						// uses when adding sales back, so the roll-back and the replay cover the
						// same rows.
						sbrequete.AppendFormat("WHERE e.date_vte >= '{0}' AND d.maj = 2 ", StringSQL.FormatSQLDate(_DateDeb));
						if (artordldl.Count != 0) sbrequete.AppendFormat("AND (d.no_article IN({0})", StringSQL.GenerationIN(artordldl));
						else sbrequete.Append("AND (");
						if (critordldl.Count != 0 && magordldl.Count != 0 && artordldl.Count != 0) sbrequete.Append("OR ");
						else if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.Append("");
						else sbrequete.Append(") ");
						if (critordldl.Count != 0 && magordldl.Count != 0) sbrequete.AppendFormat("(d.no_critmod IN({0}) AND e.no_magasin IN({1}))) ", StringSQL.GenerationIN(critordldl), StringSQL.GenerationIN(magordldl));
						// Sorted by date first, then by code. All movement types are replayed
						// together in chronological order.
						sbrequete.Append(") ORDER BY date, code");
						SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
						SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							while (SqlDataResult.DataReader.Read())
							{
								Reader.CancelCheck();
								_ModifPamp dldl = new _ModifPamp();
								dldl.Pm = SqlDataResult.DataReader.GetBoolean(6);
								dldl.No_CritMod = SqlDataResult.DataReader.GetString(7);
								dldl.No_Magasin = SqlDataResult.DataReader.GetString(8);
								dldl.No_Article = SqlDataResult.DataReader.GetString(9);
								// Rebuilds the key the same way as during collection; rows whose
								// group is not tracked are skipped, and a match swaps in the
								// tracked entry.
								string p =dldl.Cle();
								if (dicListeCalCul.ContainsKey(p))
								{
									dldl = dicListeCalCul[p];
									string type = SqlDataResult.DataReader.GetString(0);
									int qt = SqlDataResult.DataReader.GetInt32(1);
									decimal pa = SqlDataResult.DataReader.GetDecimal(2);
									// Discounted unit price rounded to the user's decimal size;
									// receipts write it as is, and the other cases replace it with
									// the running average.
									decimal pan = Math.Round(pa * coef, _UserParams.Comportement.TailleDecimal);

									DateTime dateent = SqlDataResult.DataReader.GetDateTime(4);

									InstructionUpdate iu = null;
									switch (type)
									{
										case "0":   //Bon de reception
											// Only receipts dated from the group's first receipt
											// up to _DateFin are discounted; the value takes the
											// unrounded pa * coef. Example: stock 10 worth 100 and
											// a receipt of 10 at 12 with coef 0.9 give value 208;
											// after the switch, stock is 20 and the average is
											// 10.4.
											if (dateent <= _DateFin && dateent >= dldl.Date)
											{
												iu = new InstructionUpdate("detmvt", new Field[] { new Field("pa", pan) }, SqlDataResult.DataReader.GetString(3));
												inss.Add(iu);
												dldl.Valeur = dldl.Valeur + pa * coef * qt;
											}
											else
											{
												dldl.Valeur = dldl.Valeur + pa * qt;
											}
											break;
										case "2":   //Ajustement entrée
											// The written paht is the current average, to four
											// places, or the last average when stock is zero; the
											// value still grows by the row's own price, discounted
											// when revalued.
											if (dldl.Stock == 0) pan = Math.Round(dldl.Pamp, 4);
											else pan = Math.Round(dldl.Valeur / dldl.Stock, 4);
											if (dldl.Liv && dateent >= dldl.Date)
											{
												iu = new InstructionUpdate("mvtdet", new Field[] { new Field("paht", pan) }, SqlDataResult.DataReader.GetString(3));
												inss.Add(iu);
												dldl.Valeur = dldl.Valeur + pa * coef * qt;
											}
											else
											{
												dldl.Valeur = dldl.Valeur + pa * qt;
											}
											dldl.Stock += qt;
											if (dldl.Stock != 0) dldl.Pamp = Math.Round(dldl.Valeur / dldl.Stock, 4);
											// Skips the shared stock update after the switch,
											// since this case already did it.
											continue;
										// Exits lower value and stock without recomputing the
										// average.
										case "1":   //Ajustement de sortie
											if (dldl.Stock == 0) pan = Math.Round(dldl.Pamp, 4);
											else pan = Math.Round(dldl.Valeur / dldl.Stock, 4);
											if (dldl.Liv && dateent >= dldl.Date)
											{
												dldl.Valeur -= pa * coef * qt;
												iu = new InstructionUpdate("mvtdet", new Field[] { new Field("paht", pan) }, SqlDataResult.DataReader.GetString(3));
												inss.Add(iu);
											}
											else
											{
												dldl.Valeur -= pa * qt;
											}
											dldl.Stock -= qt;
											continue;
										// Sales are always revalued at the current average and
										// remove value at that same average, so the average moves
										// only by rounding.
										case "3":   //Avoir de vente
											if (dldl.Stock == 0) pan = Math.Round(dldl.Pamp, 4);
											else pan = Math.Round(dldl.Valeur / dldl.Stock, 4);
											iu = new InstructionUpdate("detvte", new Field[] { new Field("pamp", pan) }, SqlDataResult.DataReader.GetString(3));
											dldl.Valeur -= pan * qt;
											dldl.Stock -= qt;
											inss.Add(iu);
											continue;
										default:
											continue;
									}
									// Reached only from the receipt case; every other case
									// continues past it.
									dldl.Stock += qt;
									if (dldl.Stock != 0) dldl.Pamp = Math.Round(dldl.Valeur / dldl.Stock, 4);
								}
							}
						};
						SqlReader.Execute(Traitement);

						// Writes each group's final average: by article for pm groups, by critmod
						// and store for the others; a group whose average stayed 0 gets no update.
						foreach (_ModifPamp dldl in dicListeCalCul.Values)
						{
							if (dldl.Pamp != 0)
							{
								if (dldl.Pm)
								{
									InstructionUpdate iu = new InstructionUpdate("article", new Field[] { new Field("pamp", dldl.Pamp) }, dldl.No_Article);
									inss.Add(iu);
								}
								else
								{
									InstructionUpdateWithCondition iu = new InstructionUpdateWithCondition("article", new Field[] { new Field("pamp", dldl.Pamp) }, "no_critmod = {0} AND no_magasin = {1}",
																							new Field("no_critmod", dldl.No_CritMod), new Field("no_article", dldl.No_Magasin));
									inss.Add(iu);
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Logs the exception and each inner exception as HTML, turning newlines
						// into <br/>, then rethrows the original.
						Exception excp = ex;
						while (excp != null)
						{
							_ULog.Error(excp.Message.Replace("\n", "<br/>") + "<br/><br/><i>" + excp.Source.Replace("\n", "<br/>") + excp.StackTrace.Replace("\n", "<br/>") + "</i>");
							excp = excp.InnerException;
						}
						throw;
					}
					return inss;
				}
				finally
				{
					// Runs on every exit, including the early returns and rethrown errors.
					_ULog.Info("Fin du traitement");
				}
			}
		}

		/// <summary>
		/// Rolls a group's current stock and value back to _DateDeb. It starts from the article
		/// totals, adds back the sales since then, and removes the receipts and net store movements
		/// since then. Example: stock 20 worth 200; 5 sold at 10 gives 25/250, 10 received at 12
		/// gives 15/130, and net movements of +2 at 10 give 13/110.
		/// </summary>
		private void _CalculPampArriere(_ModifPamp ModifPamp, ProgressTraitment Traitement, ISqlConnectionsPool Pool, out int Mouvement, out int Stock, out decimal Valeur)
		{
			int lmouvement = 0;
			int lstock = 0;
			decimal lValeur = 0;
			//Recuperations des pamp en stock
			StringBuilder sbrequete = new StringBuilder();
			// Current totals for all articles of the critmod in the store, or for the single
			// article of a pm group.
			sbrequete.Append("SELECT SUM(a.stock), SUM(a.pamp * a.stock)");
			sbrequete.Append("FROM article AS a ");
			sbrequete.AppendFormat("WHERE ", StringSQL.FormatSQLDate(_DateDeb));
			if (!ModifPamp.Pm)
			{
				sbrequete.AppendFormat("a.no_critmod = '{0}' AND a.no_magasin = '{1}'", _SqlValue(ModifPamp.No_CritMod), _SqlValue(ModifPamp.No_Magasin));
			}
			else
			{
				sbrequete.AppendFormat("a.no_article = '{0}'", _SqlValue(ModifPamp.No_Article));
			}
			SQLDirectReader SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
			SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				while (SqlDataResult.DataReader.Read())
				{
					Reader.CancelCheck();
					lstock = SqlDataResult.DataReader.GetInt32(0);
					lValeur = SqlDataResult.DataReader.GetDecimal(1);
				}
			};
			SqlReader.Execute(Traitement);
			//Recuperation des vente après date validation sans suivi
			sbrequete = new StringBuilder();
			// Sales since the start had already left stock, so they are added back at the average
			// recorded with them.
			sbrequete.Append("SELECT SUM(d.qt_vte), SUM(d.pamp * d.qt_vte)");
			sbrequete.Append("FROM detvte AS d ");
			sbrequete.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
			sbrequete.AppendFormat("WHERE d.maj = 2 AND d.date_vte >= '{0}' AND ", StringSQL.FormatSQLDate(_DateDeb));
			if (!ModifPamp.Pm)
			{
				sbrequete.AppendFormat("d.no_critmod = '{0}' AND a.no_magasin = '{1}'", _SqlValue(ModifPamp.No_CritMod), _SqlValue(ModifPamp.No_Magasin));
			}
			else
			{
				sbrequete.AppendFormat("d.no_article = '{0}'", _SqlValue(ModifPamp.No_Article));
			}
			SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
			SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				while (SqlDataResult.DataReader.Read())
				{
					// One increment per row read.
					lmouvement++;
					Reader.CancelCheck();
					if (!SqlDataResult.DataReader.IsDBNull(0)) lstock += SqlDataResult.DataReader.GetInt32(0);
					if (!SqlDataResult.DataReader.IsDBNull(1)) lValeur += SqlDataResult.DataReader.GetDecimal(1);
				}
			};
			SqlReader.Execute(Traitement);
			//Recuperation des livraisons après
			sbrequete = new StringBuilder();
			// Receipts since the start are removed at their recorded price.
			sbrequete.Append("SELECT SUM(d.qt_liv), SUM(d.pa * d.qt_liv)");
			sbrequete.Append("FROM detmvt AS d ");
			sbrequete.Append("LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) ");
			sbrequete.Append("LEFT JOIN entmvt AS e ON(l.no_entmvt = e.no_entmvt) ");
			sbrequete.AppendFormat("WHERE d.flag_type < '{1}' AND e.date_ent >= '{0}' AND ", StringSQL.FormatSQLDate(_DateDeb), 256);
			if (!ModifPamp.Pm)
			{
				sbrequete.AppendFormat("l.no_critmod = '{0}' AND e.no_magasin = '{1}'", _SqlValue(ModifPamp.No_CritMod), _SqlValue(ModifPamp.No_Magasin));
			}
			else
			{
				sbrequete.AppendFormat("d.no_article = '{0}'", _SqlValue(ModifPamp.No_Article));
			}
			SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
			SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				while (SqlDataResult.DataReader.Read())
				{
					lmouvement++;
					Reader.CancelCheck();
					if (!SqlDataResult.DataReader.IsDBNull(0)) lstock -= SqlDataResult.DataReader.GetInt32(0);
					if (!SqlDataResult.DataReader.IsDBNull(1)) lValeur -= SqlDataResult.DataReader.GetDecimal(1);
				}
			};
			SqlReader.Execute(Traitement);
			//Recuperation des sorties de stock
			sbrequete = new StringBuilder();
			// t_sens signs each movement, so one sum removes the net quantity and value moved
			// since the start; the null checks cover sums over no rows.
			sbrequete.Append("SELECT SUM(d.qt_mvt * d.t_sens), SUM(d.paht * d.qt_mvt * d.t_sens)");
			sbrequete.Append("FROM mvtdet AS d ");
			sbrequete.Append("LEFT JOIN mvtlig AS l ON(l.no_mvtlig = d.no_mvtlig) ");
			sbrequete.Append("LEFT JOIN mvtmagasin AS mm ON(l.no_mvtmagasin = mm.no_mvtmagasin) ");
			sbrequete.AppendFormat("WHERE mm.datevaleur >= '{0}' AND ", StringSQL.FormatSQLDate(_DateDeb), 256);
			if (!ModifPamp.Pm)
			{
				sbrequete.AppendFormat("l.no_critmod = '{0}' AND mm.no_magasin = '{1}'", _SqlValue(ModifPamp.No_CritMod), _SqlValue(ModifPamp.No_Magasin));
			}
			else
			{
				sbrequete.AppendFormat("d.no_article = '{0}'", _SqlValue(ModifPamp.No_Article));
			}
			SqlReader = new SQLDirectReader(Pool, sbrequete.ToString());
			SqlReader.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				while (SqlDataResult.DataReader.Read())
				{
					lmouvement++;
					Reader.CancelCheck();
					if (!SqlDataResult.DataReader.IsDBNull(0)) lstock -= SqlDataResult.DataReader.GetInt32(0);
					if (!SqlDataResult.DataReader.IsDBNull(1)) lValeur -= SqlDataResult.DataReader.GetDecimal(1);
				}
			};
			SqlReader.Execute(Traitement);
			// Copied to the out parameters only at the end because anonymous methods cannot
			// capture out parameters, so the delegates write the locals.
			Mouvement = lmouvement;
			Stock = lstock;
			Valeur = lValeur;
		}


	}
}
