/*
 * Turns one supplier-return barcode batch (an entmvtbar header and its mvtcode rows) into supplier
 * return slips. Run reads the header into _EnteteCB, then reads every eligible barcode row. Each
 * row becomes a _lDetailRetour, grouped per model (no_critmod) into a _lLigneRetour and per
 * supplier into a _lRetour. Rows with no existing article are kept aside, and the missing articles
 * are created once reading is over. Each supplier is then written in its own transaction: the
 * entmvt header, ligmvt lines, detmvt details, purchase-plan outflows, and maj flag updates on
 * mvtcode, entmvt and entmvtbar.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LoadResources;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.API;

namespace RepGestionBase.Utilitaire
{
	/// <summary>
	/// Replication utility run through MAJGeneric: SetParams parses the arguments before Run uses
	/// them, NeedRights declares the licence right, and GetTraitmentName gives the label shown for
	/// the job.
	/// </summary>
	public class MAJRetBar : MAJGeneric
	{
		/// <summary>
		/// Number of the entmvtbar header to process, filled by SetParams and used both to filter
		/// the SQL and as the key of the final entmvtbar maj update.
		/// </summary>
		private string _NoEntRetBar = "";
		/// <summary>
		/// When true, Run processes every non-quarantined mvtcode row of the header; when false,
		/// only rows whose maj is Ajout or UpdLocal.
		/// </summary>
		private bool _ForceMaj;
		/// <summary>
		/// Pairs parsed from the third argument, looked up in Run with the model's brand number as
		/// key to force the supplier written on the slip.
		/// </summary>
		private Dictionary<string, string> _ListNo_Fournisseurs = new();
		/// <summary>
		/// Block size handed to SendToReplicateur when a supplier's instruction list is sent.
		/// </summary>
		private const int _LignesBlocInstructions = 10;
		/// <summary>
		/// Header values read once from entmvtbar and copied into every entmvt created, whatever
		/// the supplier.
		/// </summary>
		private struct EnteteCB
		{
			public string No_Collection;
			public string No_Magasin;
			public string No_Double_Monnaie;
			public string Libelle;
			public DateTime Date;
			public bool Multi;
			public decimal CoefPA;
			public TypeMvt TypeMvt;
		}

		/// <summary>
		/// Shared by Run and its reader callbacks; if no header row matches, it keeps its default
		/// values.
		/// </summary>
		private EnteteCB _EnteteCB = new();

		/// <summary>
		/// All model lines to put on one supplier's return slip; Run keys these by supplier number
		/// in its dictionary.
		/// </summary>
		class _lRetour
		{
			public List<_lLigneRetour> Lignes = new();

			/// <summary>
			/// Wraps a single detail in a brand new line, so each call adds one line even when the
			/// model is already present.
			/// </summary>
			public void Add(_lDetailRetour Detail)
			{
				var newLine = new _lLigneRetour();
				newLine.Add(Detail);
				Lignes.Add(newLine);
			}
		}

		/// <summary>
		/// One model (no_critmod) on a slip, becoming one ligmvt row; PM is read from critmod.pm
		/// when the line is first created.
		/// </summary>
		class _lLigneRetour
		{
			public bool PM;
			public string No_Critmod;

			/// <summary>
			/// Details keyed by article number, so several rows for the same article add into one
			/// entry.
			/// </summary>
			public Dictionary<string, _lDetailRetour> Tailles = new();

			/// <summary>
			/// One (no_mvtcode, Qte_D) pair per barcode row added, later used to write qte_m back
			/// to each mvtcode row.
			/// </summary>
			public List<KeyValuePair<string, int>> MvtCodes = new();

			/// <summary>
			/// Records the movement pair first, then either merges the detail into the stored one
			/// for the same article or stores the object itself. Example: two rows for article 42
			/// with Qte_D 2 and 3 give one Tailles entry with Qte_D 5 and two MvtCodes pairs.
			/// </summary>
			public void Add(_lDetailRetour DetailToAdd)
			{
				MvtCodes.Add(new KeyValuePair<string, int>(DetailToAdd.No_MvtCode, DetailToAdd.Qte_D));
				if (Tailles.ContainsKey(DetailToAdd.No_Art))
					Tailles[DetailToAdd.No_Art].Add(DetailToAdd);
				else
					Tailles.Add(DetailToAdd.No_Art, DetailToAdd);
			}
		}

		/// <summary>
		/// Per-barcode-row data: quantities, prices and tax multipliers. The fields below
		/// No_CritMod are filled only for rows with no article, so the article can be created
		/// later.
		/// </summary>
		class _lDetailRetour
		{
			public string No_Art;
			public string No_Taille;
			public string No_MvtCode;
			public int Qte_D;
			public int Qte_M;
			public decimal PAHC;
			public decimal PA;
			public decimal PaModif;
			public decimal PV;
			public decimal Taxe1;
			public decimal Taxe2;

			public string No_CritMod;
			public string No_Magasin;
			public bool PM;

			public string libtaille;
			public string no_monnaie;
			public string magasin;
			public string cb;
			/// <summary>
			/// Back-reference to the model line, so a detail set aside during reading can be
			/// attached once its article exists.
			/// </summary>
			public _lLigneRetour ligne;

			public _lDetailRetour() { }
			public _lDetailRetour(string No_Art, int Qte_D, int Qte_M)
			{
				this.No_Art = No_Art;
				this.Qte_D = Qte_D;
				this.Qte_M = Qte_M;
			}
			/// <summary>
			/// Sums Qte_D and Qte_M of another detail into this one. It throws ArgumentException
			/// when the article numbers differ, so only the same article is ever merged.
			/// </summary>
			public void Add(_lDetailRetour OtherDetail)
			{
				if (No_Art != OtherDetail.No_Art)
				{
					throw new System.ArgumentException("void Add(_lDetailRetour OtherDetail)");
				}

				Qte_D += OtherDetail.Qte_D;
				Qte_M += OtherDetail.Qte_M;
			}
		}

		/// <summary>
		/// Arguments are space-separated: header number, "on"/other for the force flag, then an
		/// optional comma list of pairs. The header number goes through Int64, so "007" becomes "7"
		/// and a non-numeric value throws. Fewer than two tokens makes arrArgs[1] throw.
		/// </summary>
		protected override void SetParams(string Args)
		{
			string[] arrArgs = Args.Trim().Split(' ');
			// Compared case-insensitively, so "ON" or "On" also force the update; any other value
			// turns it off.
			if (arrArgs[1].ToLower() == "on")
			{
				_ForceMaj = true;
			}
			else
			{
				_ForceMaj = false;
			}

			// No entete retour barre
			_NoEntRetBar = System.Convert.ToString(System.Convert.ToInt64(arrArgs[0]));

			// Elements are read two by two; an odd trailing element is ignored. Example: "A,B,C"
			// stores only A→B. A repeated key throws in Add, which the empty catch swallows, so
			// the first pair wins.
			if (arrArgs.Length > 2)
			{
				string[] arrFournisseurs = arrArgs[2].Split(',');

				for (var i = 0; i < arrFournisseurs.Length / 2; i++)
				{
					string noDepart = arrFournisseurs[2 * i];
					string noArrivee = arrFournisseurs[2 * i + 1];

					try
					{
						_ListNo_Fournisseurs.Add(noDepart, noArrivee);
					}
					catch { }
				}
			}

		}

		/// <summary>
		/// Running this update requires the Drt_UpdDataVente licence right.
		/// </summary>
		public override IOLicence.CSTRights[] NeedRights()
		{
			return new IOLicence.CSTRights[] { IOLicence.CSTRights.Drt_UpdDataVente };
		}

		/// <summary>
		/// The label is passed through LoadPack.Translate, so the displayed name follows the
		/// current language.
		/// </summary>
		public override string GetTraitmentName()
		{
			// libellé du traitement dans lequel on veut intégrer l'extension
			return LoadPack.Translate("Mise à jour de fichier de retour fournisseur");
		}

		/// <summary>
		/// Runs inside the "MAJ-RF" log scope and returns the summary built from
		/// _ContexteReplicateur.Logs once every supplier has been processed.
		/// </summary>
		protected override TemplateObjet.API.ULogInfo Run()
		{

			using (_ContexteReplicateur.UseLog("MAJ-RF", true, true))
			{
				logger.ULog ulog = _ContexteReplicateur.Logs;
				ulog.Info(LoadPack.Translate("Début de la mise à jour du fichier retour fournisseur"));

				// Récupérer les articles

				System.Text.StringBuilder strSQLEnt = new System.Text.StringBuilder();

				// Header query: date, store, collection, label and flag of the batch, plus the
				// store's second currency through a left join on magasin.
				strSQLEnt.Append("SELECT e.date AS e_date, e.no_magasin AS e_no_magasin, e.no_collection AS e_no_collection, e.libelle AS e_libelle, e.flag AS e_flag, ");
				strSQLEnt.Append("m.no_double_monnaie AS m_no_double_monnaie ");
				strSQLEnt.Append("FROM entmvtbar AS e LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) ");
				strSQLEnt.AppendFormat("WHERE e.no_entmvtbar = '{0}'", _NoEntRetBar);

				// Line query: one row per barcode movement, joined to code, article, model, brand
				// supplier, store, currency, taxes and parities valid at the header date.
				System.Text.StringBuilder strSQLLigne = new System.Text.StringBuilder();
				strSQLLigne.Append("SELECT ");
				strSQLLigne.Append("DISTINCT ");
				strSQLLigne.Append("m.no_mvtcode AS m_no_mvtcode, ");
				strSQLLigne.Append("m.code AS m_code, ");
				strSQLLigne.Append("m.qte_d AS m_qted, ");
				strSQLLigne.Append("m.qte_m AS m_qtem, ");
				strSQLLigne.Append("c.code AS c_code, ");
				strSQLLigne.Append("cc.no_critmod AS cc_no_critmod, ");
				strSQLLigne.Append("cc.no_libtaille AS cc_no_libtaille, ");
				strSQLLigne.Append("a.no_article AS a_no_article, ");
				strSQLLigne.Append("mag.no_magasin AS mag_no_magasin, ");
				strSQLLigne.Append("mag.code_magasin AS mag_code_magasin, ");
				strSQLLigne.Append("COALESCE(a.stock, 0) AS a_stock, ");
				strSQLLigne.Append("COALESCE(a.pa, 0) AS a_pa, ");
				strSQLLigne.Append("COALESCE(a.pva, 0) AS pt_pv, ");
				// Tax rates come out as multipliers: a rate of 0.2 gives 1.2, and a missing rate
				// gives 1.
				strSQLLigne.Append("COALESCE(tt1.taux,0)+1 AS taxe1, ");
				strSQLLigne.Append("COALESCE(tt2.taux,0)+1 AS taxe2, ");
				strSQLLigne.Append("par1.parite AS par1_parite, ");
				strSQLLigne.Append("par1.flag AS par1_flag, ");
				strSQLLigne.Append("par2.parite AS par2_parite, ");
				strSQLLigne.Append("par2.flag AS par2_flag,");
				strSQLLigne.AppendFormat(" crit.pm AS crit_pm, ");
				strSQLLigne.Append("mon.no_monnaies AS mon_no_monnaies, ");
				strSQLLigne.Append("libt.libelle AS libt_libelle, ");
				strSQLLigne.Append("c.type, ");
				strSQLLigne.Append("mod.code_modele, ");
				strSQLLigne.Append("n1.libelle AS niv1, ");
				strSQLLigne.Append("n2.libelle AS niv2, ");
				strSQLLigne.Append("n3.libelle AS niv3, ");
				strSQLLigne.Append("n4.libelle AS niv4, ");
				// cpt counts the code rows sharing this barcode under the return condition; Run
				// skips any barcode where it is above 1.
				strSQLLigne.AppendFormat("(SELECT COUNT(*) FROM code AS c1 WHERE c1.code = c.code AND ({0})) AS cpt, ", RepCommon.ConditionCode.RetourWhereArticle("c1"));
				strSQLLigne.Append("mod.no_marque as marq_no_marque, ");
				strSQLLigne.Append(" lfm.nofournisseur, ");
				strSQLLigne.Append("mag.nom as magnom, ");
				strSQLLigne.Append("mag.ville, ");
				strSQLLigne.Append("mag.t_nomsociete ");
				strSQLLigne.Append("FROM mvtcode AS m ");
				strSQLLigne.Append("LEFT JOIN entmvtbar AS entt ON (entt.no_entmvtbar = m.no_entmvtbar) ");
				// Matches the scanned code itself, or the code minus its last character when that
				// code row has type 2. Example: a scanned "12345" can match code "1234" of type 2.
				strSQLLigne.AppendFormat("LEFT JOIN code AS c ON ((c.code = m.code AND {0}) or (c.code = substr(m.code ,1 , length(btrim(m.code)) - 1) and c.type = 2)) ", RepCommon.ConditionCode.RetourWhereArticle("c"));
				strSQLLigne.Append("LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) ");
				strSQLLigne.Append("LEFT JOIN libtaille AS libt ON (cc.no_libtaille = libt.no_libtaille) ");
				// The article is searched in the header's store for the model and size of the
				// code, so a null a_no_article means no article exists in that store yet.
				strSQLLigne.Append("LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND entt.no_magasin = a.no_magasin) ");
				strSQLLigne.Append("LEFT JOIN critmod AS crit ON (cc.no_critmod = crit.no_critmod) ");
				strSQLLigne.Append("LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = crit.no_niveau1) ");
				strSQLLigne.Append("LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = crit.no_niveau2) ");
				strSQLLigne.Append("LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = crit.no_niveau3) ");
				strSQLLigne.Append("LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = crit.no_niveau4) ");
				strSQLLigne.Append("LEFT JOIN modele AS mod ON (crit.no_modele = mod.no_modele) ");

				strSQLLigne.Append("LEFT JOIN (");
				strSQLLigne.Append("SELECT DISTINCT ma.no_marque, ");
				strSQLLigne.Append("(");
				// When a brand has exactly one linked supplier in lienfourmarque, that supplier is
				// used; otherwise the brand's own no_fournisseur is used.
				strSQLLigne.Append("CASE WHEN count(fm.no_fournisseur) = 1 THEN MIN(fm.no_fournisseur) ELSE ma.no_fournisseur END");
				strSQLLigne.Append(") as nofournisseur ");
				strSQLLigne.Append("FROM marque As ma ");
				strSQLLigne.Append("LEFT JOIN lienfourmarque fm ON(fm.no_marque = ma.no_marque) ");
				strSQLLigne.Append("GROUP BY ma.no_marque, ma.no_fournisseur ");
				strSQLLigne.Append(") AS lfm ON(lfm.no_marque = mod.no_marque) ");
				strSQLLigne.Append("LEFT JOIN magasin AS mag ON (entt.no_magasin = mag.no_magasin) ");
				strSQLLigne.Append("LEFT JOIN monnaies AS mon ON (mag.no_monnaies = mon.no_monnaies) ");
				strSQLLigne.Append("LEFT JOIN taxe AS tax1 ON (mod.no_groupe_taxe = tax1.no_groupe_taxe AND mag.no_pays = tax1.no_pays AND tax1.ordre = 1) ");
				strSQLLigne.Append("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = tax1.no_taxe AND ");
				// Takes the tax rate with the latest date on or before the header date, among
				// non-quarantined rates.
				strSQLLigne.AppendFormat("tt1.date IN (SELECT MAX(ttx1.date) FROM tauxtaxe AS ttx1 WHERE ttx1.date <= entt.date AND ttx1.no_taxe = tax1.no_taxe AND ttx1.quarantaine = '{0}')) ", (int)Quarantaine.NonSupprime);
				strSQLLigne.Append("LEFT JOIN taxe AS tax2 ON (mod.no_groupe_taxe = tax2.no_groupe_taxe AND mag.no_pays = tax2.no_pays AND tax2.ordre = 10) ");
				strSQLLigne.Append("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = tax2.no_taxe AND ");
				strSQLLigne.AppendFormat("tt2.date IN (SELECT MAX(ttx2.date) FROM tauxtaxe AS ttx2 WHERE ttx2.date <= entt.date AND ttx2.no_taxe = tax2.no_taxe AND ttx2.quarantaine = '{0}')) ", (int)Quarantaine.NonSupprime);
				// Parities are matched only when the header date lies strictly between date_debut
				// and date_fin.
				strSQLLigne.Append("LEFT JOIN parites AS par1 ON (mag.no_monnaies = par1.no_monnaies AND par1.date_debut < entt.date AND par1.date_fin > entt.date) ");
				strSQLLigne.Append("LEFT JOIN parites AS par2 ON (mag.no_double_monnaie = par2.no_monnaies AND par2.date_debut < entt.date AND par2.date_fin > entt.date) ");
				strSQLLigne.AppendFormat("WHERE m.no_entmvtbar = '{0}' AND m.quarantaine = '{1}' ", _NoEntRetBar, (int)Quarantaine.NonSupprime);
				// Without force, rows already processed by an earlier run (maj set to UpdLocalQT
				// below) are left out.
				if (_ForceMaj == false)
				{
					strSQLLigne.AppendFormat("AND ( m.maj = '{0}' OR m.maj = '{1}' ) ", (int)OpMaj.Ajout, (int)OpMaj.UpdLocal);
				}
				// Sorting by model then size keeps each model's rows together while the lines are
				// built.
				strSQLLigne.Append("ORDER BY cc.no_critmod, cc.no_libtaille");

				// Supplier number to slip content; RFDep movements all go under the key "%nil%".
				Dictionary<string, _lRetour> _dicRetour = new Dictionary<string, _lRetour>();

				// Fills the shared header; a null collection falls back to the local default
				// collection.
				_ContexteReplicateur.SQLReader(strSQLEnt.ToString(), data =>
				{

					string libMvt = "";

					libMvt = data.DataReader.GetString(data.DataReader.GetOrdinal("e_libelle"));

					_EnteteCB.Date = data.DataReader.GetDateTime(data.DataReader.GetOrdinal("e_date"));
					_EnteteCB.No_Magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_magasin"));
					// pas de collection dans entmvtbar donc on prend la collection par défaut.
					if (data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection")) == null)
						_EnteteCB.No_Collection = _ContexteReplicateur.UserParams.LocalComportement.CollectionDefaut;
					else
						_EnteteCB.No_Collection = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection"));
					_EnteteCB.Libelle = libMvt;
					_EnteteCB.CoefPA = 1;
					_EnteteCB.No_Double_Monnaie = data.DataReader.GetString(data.DataReader.GetOrdinal("m_no_double_monnaie"));
					// A flag of 0 marks a plain supplier return (RF); any other value marks RFDep,
					// which skips supplier detection below.
					if (data.DataReader.GetInt32(data.DataReader.GetOrdinal("e_flag")) == 0)
						_EnteteCB.TypeMvt = TypeMvt.RF;
					else
						_EnteteCB.TypeMvt = TypeMvt.RFDep;


					ulog.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", libMvt));
				});

				// Dictionnaire de quantité par CB
				Dictionary<string, int> quantitesParCB = new();

				// Model lines by no_critmod, shared across suppliers so each model gets only one
				// line.
				Dictionary<string, _lLigneRetour> _dicLigne = new();

				// Rows whose article does not exist yet, handled after the reader finishes.
				var details = new List<_lDetailRetour>();

				// Création de l'entête pour chaque fournisseur (Depuis 1.2.3.17 pour créer un entête par fournisseur)
				_ContexteReplicateur.SQLReader(strSQLLigne.ToString(), data =>
				{
					var cb = data.DataReader.GetString(data.DataReader.GetOrdinal("m_code"));

					if (cb == null)
					{
						ulog.Warning(LoadPack.StringFormat("Impossible de définir le code barres"));
						return;
					}

					string No_CritMod = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_critmod"));

					if (No_CritMod == null)
					{
						ulog.Warning(LoadPack.StringFormat("Le code barre : {0} est inconnu", cb.Trim()));
						return;
					}

					// Barcodes matching several code rows are logged and skipped entirely.
					if (data.DataReader.GetInt32(data.DataReader.GetOrdinal("cpt")) > 1)
					{
						ulog.Warning(LoadPack.StringFormat("Code {0} de type doublon du modèle {1} {2} {3} n'est pas supporté par le programme de mise à jour", data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim(), data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper(), FormatString.SansChaineVide(new string[] { data.DataReader.GetString(data.DataReader.GetOrdinal("niv1")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv2")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv3")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")) }), data.DataReader.GetString(data.DataReader.GetOrdinal("libt_libelle")).ToUpper()));

						return;
					}

					// Default key for RFDep; any other type replaces it with a real supplier or
					// skips the row.
					var No_Fournisseur = "%nil%";

					if (_EnteteCB.TypeMvt != TypeMvt.RFDep)
					{
						// Déterminer le fournisseur qui a fabriqué le modèle
						var NoMar = data.DataReader.GetString(data.DataReader.GetOrdinal("marq_no_marque"));
						if (NoMar == null)
						{
							ulog.Warning(LoadPack.StringFormat("Impossible de définir la marque du code {0} du modèle {1} {2} {3}", data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim(), data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper(), FormatString.SansChaineVide(new string[] { data.DataReader.GetString(data.DataReader.GetOrdinal("niv1")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv2")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv3")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")) }), data.DataReader.GetString(data.DataReader.GetOrdinal("libt_libelle")).ToUpper()));
							return;
						}
						// A brand listed in the arguments takes the supplier from the arguments
						// first; otherwise the supplier resolved by the query is used, and a row
						// with none is skipped.
						if (_ListNo_Fournisseurs.ContainsKey(NoMar))
						{
							No_Fournisseur = _ListNo_Fournisseurs[NoMar];
						}
						else
						{
							var indexOrdinalFourn = data.DataReader.GetOrdinal("nofournisseur");

							if (data.DataReader.IsDBNull(indexOrdinalFourn))
							{
								ulog.Warning(LoadPack.StringFormat("Code {0} du modèle {1} {2} {3} impossible de déterminer un fournisseur", data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim(), data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper(), FormatString.SansChaineVide(new string[] { data.DataReader.GetString(data.DataReader.GetOrdinal("niv1")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv2")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv3")), data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")) }), data.DataReader.GetString(data.DataReader.GetOrdinal("libt_libelle")).ToUpper()));
								return;
							}

							No_Fournisseur = data.DataReader.GetString(indexOrdinalFourn);
						}
					}

					// Set when the store has no article for this barcode; the row is still kept so
					// the article can be created later.
					var bNonExistant = false;
					var No_MvtCode = data.DataReader.GetString(data.DataReader.GetOrdinal("m_no_mvtcode"));
					var Qte_D = data.DataReader.GetInt32(data.DataReader.GetOrdinal("m_qted"));
					var Qte_M = data.DataReader.GetInt32(data.DataReader.GetOrdinal("m_qtem"));
					var code = data.DataReader.GetString(data.DataReader.GetOrdinal("c_code"));
					var No_Taille = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_libtaille"));
					var libtaille = data.DataReader.GetString(data.DataReader.GetOrdinal("libt_libelle"));
					var No_Art = data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_article"));
					var No_Magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("mag_no_magasin"));

					// Formatted store label used only in log messages.
					var magasin = ProcedureFormatage.PMagasin(_ContexteReplicateur.UserParams, null,
						data.DataReader.GetInt32(data.DataReader.GetOrdinal("mag_code_magasin")),
						data.DataReader.GetString(data.DataReader.GetOrdinal("magnom")),
						data.DataReader.GetString(data.DataReader.GetOrdinal("ville")),
						data.DataReader.GetString(data.DataReader.GetOrdinal("t_nomsociete")));

					var No_Monnaie = data.DataReader.GetString(data.DataReader.GetOrdinal("mon_no_monnaies"));

					var StockInitial = data.DataReader.GetInt32(data.DataReader.GetOrdinal("a_stock"));
					var PA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("a_pa"));
					var PV = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("pt_pv"));
					var Taxe1 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe1"));
					var Taxe2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe2"));

					var pr1 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("par1_parite"));
					var cfr1 = data.DataReader.GetInt32(data.DataReader.GetOrdinal("par1_flag"));
					var pr2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("par2_parite"));
					var cfr2 = data.DataReader.GetInt32(data.DataReader.GetOrdinal("par2_flag"));

					// Reuses the model line if one exists; otherwise a new one is built here but
					// stored in _dicLigne only at the end of the callback, so an early return
					// discards it.
					_lLigneRetour lLig = null;
					if (_dicLigne.ContainsKey(No_CritMod) == false)
					{
						lLig = new _lLigneRetour { PM = data.DataReader.GetBoolean(data.DataReader.GetOrdinal("crit_pm")), No_Critmod = No_CritMod };
					}
					else
					{
						lLig = _dicLigne[No_CritMod];
					}

					// Only a warning: the row continues and goes into the deferred list further
					// down.
					if (No_Art == null)
					{
						ulog.Warning(LoadPack.StringFormat("Aucun article existant dans le magasin {0} pour le code barres «{1}»", magasin, cb));
						bNonExistant = true;
					}

					// A row without a store is dropped silently, before its quantity is counted.
					if (No_Magasin == null)
					{
						return;
					}

					if (code == null)
					{
						ulog.Warning(LoadPack.StringFormat("Le code barres «{0}» est inexistant dans la base", cb));
						return;
					}

					// Running total of quantity per barcode across rows, used for the stock check
					// below.
					if (quantitesParCB.ContainsKey(cb))
					{
						quantitesParCB[cb] += Qte_D;
					}
					else
					{
						quantitesParCB.Add(cb, Qte_D);
					}

					var detail = new _lDetailRetour(No_Art, Qte_D, Qte_M)
					{
						No_MvtCode = No_MvtCode,
						No_Taille = No_Taille,

					};

					// _EnteteCB.Multi is overwritten on every row, so after reading it holds the
					// value from the last row processed.
					var paire = new Parite(pr1, cfr1, pr2, cfr2);

					detail.PAHC = PA;

					detail.PA = detail.PAHC;

					detail.PV = PV;
					_EnteteCB.Multi = System.Convert.ToBoolean(paire.CalculParite1);

					detail.PaModif = detail.PA;
					detail.Taxe1 = Taxe1;
					detail.Taxe2 = Taxe2;

					bool bInConsitence = false;
					// Compares stock to the running total, not to this row alone. Example: stock
					// 3, two rows of 2 each; the second row warns because 2+2=4 exceeds 3. The row
					// is still returned.
					if ((bNonExistant == false) && (StockInitial < quantitesParCB[cb]))
					{
						ulog.Warning(LoadPack.StringFormat("La quantité à retourner pour l'article de code barres «{0}» est supérieure à celle disponible en stock.", cb));
					}

					if (bInConsitence == false)
					{
						// Rows with an article join their line at once; the others get everything
						// article creation needs and wait in details.
						if (detail.No_Art != null)
							lLig.Add(detail);
						else
						{
							detail.No_CritMod = No_CritMod;
							detail.No_Magasin = No_Magasin;
							detail.PM = lLig.PM;

							detail.libtaille = libtaille;
							detail.no_monnaie = No_Monnaie;
							detail.magasin = magasin;
							detail.cb = cb;
							detail.ligne = lLig;

							details.Add(detail);
						}

					}

					// Each supplier met gets a slip entry, even if its line ends up with no
					// details.
					if (!_dicRetour.ContainsKey(No_Fournisseur))
						_dicRetour.Add(No_Fournisseur, new _lRetour());

					// A model line is attached to a supplier only when first registered, so later
					// rows of the same model reuse that line under the first row's supplier.
					if (bInConsitence == false && _dicLigne.ContainsKey(No_CritMod) == false)
					{
						_dicLigne.Add(No_CritMod, lLig);
						_dicRetour[No_Fournisseur].Lignes.Add(lLig);
					}
				});

				// Articles created in this run, keyed by model|size|store, so several rows needing
				// the same missing article create it only once.
				var articlesCrees = new Dictionary<string, string>();
				foreach (var detail in details)
				{
					if (detail.No_Art == null)
					{
						var cleArticle = detail.No_CritMod + "|" + detail.No_Taille + "|" + detail.No_Magasin;
						if (articlesCrees.ContainsKey(cleArticle))
						{
							detail.No_Art = articlesCrees[cleArticle];
							detail.ligne.Add(detail);
							continue;
						}

						ulog.Info(LoadPack.StringFormat("Création, si possible, de l'article manquant {0} ...", detail.cb));

						// Returns null when no reference price is found; the detail is then never
						// added to its line and its quantity is not returned.
						var instCreate = InstCreateArticle(detail.PM, detail.No_CritMod, detail.No_Magasin, detail.no_monnaie, detail, detail.libtaille, detail.magasin, ulog);

						if (instCreate != null)
						{
							// Sent on its own, outside the supplier transactions below, and the
							// new internal article number is read back from the result.
							var retArticle = _ContexteReplicateur.SendToReplicateur(instCreate, RepPriorities.Normal, JobTypes.Sending);

							detail.No_Art = retArticle.ReturnNo_Interne("article");
							articlesCrees[cleArticle] = detail.No_Art;

							detail.ligne.Add(detail);
						}
					}
				}


				// Créer les SDB avec les lignes de chaque fournisseur
				foreach (KeyValuePair<string, _lRetour> kvRetour in _dicRetour)
				{
					var bCreateFournisseur = false;

					// Ne pas créer le bon si aucune ligne
					foreach (var ligne in kvRetour.Value.Lignes)
					{
						// A supplier whose lines all have empty Tailles (for example, every
						// article creation failed) gets no slip.
						if (ligne.Tailles.Values.Count > 0)
						{
							bCreateFournisseur = true;
							break;
						}
					}

					if (bCreateFournisseur == false)
					{
						continue;
					}

					// Each supplier has its own transaction; a failure rolls back only that
					// supplier, and the loop continues with the next one.
					try
					{
						_ContexteReplicateur.Transaction(true);

						// Liste d'instructions pour l'entête de retour fournisseur
						Instructions lEntSDB = new Instructions();

						// Création entmvt
						MagicField noEntmvt = new MagicField("no_entmvt");
						// noEntmvt is a MagicField whose value is produced on insert and reused by
						// the lines and the final entmvt update; code_ent is generated per
						// collection.
						InsInsertMagic insIEntmvt = new InsInsertMagic("entmvt",
							new Field[] {
                                noEntmvt,
                                new Field("no_collection", _EnteteCB.No_Collection),
                                new Field("no_magasin", _EnteteCB.No_Magasin),
                                new Field("no_fournisseur", kvRetour.Key),
                                new Field("libelle", _EnteteCB.Libelle),
                                new Field("date_ent", _EnteteCB.Date),
                                new Field("maj", System.Convert.ToInt32(OpMaj.Ajout)),
                                new Field("coef_pa", 1),
                                new Field("flag_type", (int)_EnteteCB.TypeMvt)},
								new AutoCode("code_ent", "no_collection"),
								new AutoMulti("entmulti"));

						lEntSDB.Add(insIEntmvt);

						// Pour chaque ligne

						foreach (var x in kvRetour.Value.Lignes)
						{
							// Each ligmvt gets its own generated number, linked to the header
							// through noEntmvt and reused by its detmvt rows.
							MagicField noLigSDB = new MagicField("no_ligmvt");

							InsInsertMagic insILig = new InsInsertMagic("ligmvt",
								new Field[] {
                                    noLigSDB,
                                    noEntmvt,
                                    new Field("no_critmod", x.No_Critmod)},
								new AutoCode("code_ligne", "no_entmvt"),
								new AutoMulti("ligmulti")
							);
							lEntSDB.Add(insILig);

							//store des détails d'articles d'une ligne pour regrouper les qte_d des tailles identiques d'une même ligne
							var lesDetailsArt = new Dictionary<string, _lDetailRetour>();
							foreach (var det in x.Tailles.Values)
							{
								if (!lesDetailsArt.ContainsKey(det.No_Taille))
								{
									// Works on a clone, so summing does not change the stored
									// detail; the movement number is cleared because a summed
									// detail no longer stands for one mvtcode row.
									var detArtTaille = (_lDetailRetour)AutoObject.StaticClone(det);
									detArtTaille.No_MvtCode = "";
									lesDetailsArt.Add(det.No_Taille, detArtTaille);
								}
								else
								{
									lesDetailsArt[det.No_Taille].Qte_D += det.Qte_D;
								}
							}

							//Mise à jour mvtcode
							foreach (var mvt in x.MvtCodes)
							{
								// Every mvtcode row of the line is marked UpdLocalQT with qte_m
								// set to its own requested quantity, which keeps it out of a later
								// non-forced run.
								InsUpdateMagic instUpdQteM = new InsUpdateMagic("mvtcode",
									new Field[] {
										new Field("maj", (int)OpMaj.UpdLocalQT),
										new Field("qte_m", mvt.Value)
									}, mvt.Key);

								lEntSDB.Add(instUpdQteM);
							}

							// Pour chaque taille on met à jour le plan d'achat avec des sorties
							var nivs = new List<InstPlantAchat.NiveauTaille>();

							foreach (var det in lesDetailsArt.Values)
							{
								var niv = new InstPlantAchat.NiveauTaille();
								niv.No_LibTaille = det.No_Taille;
								niv.Qte = det.Qte_D;
								// Amount per size is quantity times purchase price: 3 at 12.50
								// gives 37.50.
								niv.PA = det.Qte_D * det.PA;
								//Si qté ou pa <> 0 on l'ajoute au plan d'achat.
								if ((niv.Qte != 0) || (niv.PA != 0))
								{
									nivs.Add(niv);
								}
							}

							if (nivs.Count != 0)
							{
								var planAchat = new GenPlan(
									new[] { new Field("no_magasin", _EnteteCB.No_Magasin), new Field("no_critmod", x.No_Critmod), new Field("no_collection", _EnteteCB.No_Collection), new Field("date", _EnteteCB.Date) }, nivs,
									InstPlantAchat.TypeMouvement.Mvt);

								lEntSDB.Add(planAchat);
							}

							//création détail 
							Field qte_d;

							foreach (var det in lesDetailsArt.Values)
							{
								// Delivered quantity is always written negative, whatever the sign
								// read: 3 and -3 both give -3.
								qte_d = new Field("qt_liv", -Math.Abs(det.Qte_D));

								InsInsertMagic instI = new InsInsertMagic("detmvt",
								new Field[] { noLigSDB,
									new Field("no_article", det.No_Art),
									qte_d,
									new Field("pa_hc", det.PAHC),
									new Field("pa", det.PA),
									new Field("pv", det.PV),
									new Field("pa_hc2", 0),
									new Field("pa2", 0),
									new Field("pv2", 0),
									new Field("taxe1", det.Taxe1),
									new Field("taxe2", det.Taxe2)});
								lEntSDB.Add(instI);
							}
						}

						// Both the new entmvt and the source entmvtbar are marked UpdLocalQT in
						// the same batch, so each supplier's transaction also rewrites the source
						// flag.
						InsUpdateMagic instQBL2 = new InsUpdateMagic("entmvt", new Field[] { new Field("maj", (int)OpMaj.UpdLocalQT) }, noEntmvt);
						InsUpdateMagic instQBL = new InsUpdateMagic("entmvtbar", new Field[] { new Field("maj", (int)OpMaj.UpdLocalQT) }, _NoEntRetBar);

						lEntSDB.Add(instQBL2);
						lEntSDB.Add(instQBL);

						// The list always holds at least the header and the two updates, so this
						// branch is always taken here.
						if (lEntSDB.Count > 0)
						{
							_ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, lEntSDB, RepPriorities.Normal, JobTypes.Sending);
						}

						// Commit returns the internal numbers of the inserted entmvt rows, which
						// are then used to read back their generated codes for the log.
						var lstNoSDB = _ContexteReplicateur.Commit().ReturnNo_Internes("entmvt");

						string codebon = "";
						var strtSQLCommande = $"SELECT code_ent FROM entmvt WHERE no_entmvt in({StringSQL.GenerationIN(lstNoSDB)})";

						_ContexteReplicateur.SQLReader(strtSQLCommande, data =>
						{

							codebon = ProcedureFormatage.PCode(_ContexteReplicateur.UserParams, null, data.DataReader.GetString(0));

							ulog.Info(LoadPack.StringFormat("Bon n° {0} créé.", codebon));
						});

					}
					catch (System.Exception exc)
					{
						// The error and the full exception text are logged before the rollback,
						// and processing moves to the next supplier.
						ulog.Error(LoadPack.Translate("Annulation de la mise à jour"));
						ulog.Error(exc.ToString());
						_ContexteReplicateur.RollBack();
					}

				}

				// Logged once after all suppliers, including any that failed and were rolled back.
				ulog.Info(LoadPack.Translate("Mise à jour terminée."));

				return TemplateObjet.API.SUlogInfo.GetUlogInfo(_ContexteReplicateur.Logs);

			}
		}

		/// <summary>
		/// Builds the insert for a missing article from prices found by GuessPrice for the same
		/// model, store and size; returns null when FindPrice fails. Only detail.No_Taille is read
		/// from the detail.
		/// </summary>
		private InstructionInsert InstCreateArticle(bool pm, string no_critmod, string no_magasin, string no_monnaie, _lDetailRetour detail, string libtaille, string magasin, logger.ULog ulog)
		{
			InstArticle instCreateArticle = null;

			var guessPrice = new InstArticle.GuessPrice();

			// Purchase price fields (premier_pa, pa, pamp) all take guessPrice.PA, pa_hc takes
			// PCF, and the six sale prices are copied one for one.
			if (guessPrice.FindPrice(_ContexteReplicateur, pm, no_critmod, no_magasin, detail.No_Taille, no_monnaie, _ContexteReplicateur.UserParams.LocalComportement.MonnaieDefaut, _ContexteReplicateur.UserParams.LocalComportement.TailleDecimal))
			{
				// Créer l'article manquant
				instCreateArticle = new InstArticle(new[]
				{
					new Field("no_critmod", no_critmod),
					new Field("no_magasin", no_magasin),
					new Field("no_libtaille", detail.No_Taille),
					new Field("premier_pa",guessPrice.PA),
					new Field("pa_hc", guessPrice.PCF),
					new Field("pa", guessPrice.PA),
					new Field("pamp", guessPrice.PA),
					new Field("pva", guessPrice.PVA),
					new Field("pvb", guessPrice.PVB),
					new Field("pvc", guessPrice.PVC),
					new Field("pvd", guessPrice.PVD),
					new Field("pve", guessPrice.PVE),
					new Field("pvf", guessPrice.PVF),
				});

				ulog.Warning($"Le prix d'achat de l'article de taille {libtaille.ToUpper()} dans le magasin «{magasin}» a été affecté depuis un article similaire. Il se peut que le prix ne soit pas le bon.");
			}
			else
			{
				ulog.Error($"Aucun prix n'a pu être trouvé pour l'article de taille {libtaille.ToUpper()} dans le magasin «{magasin}»");
			}

			// Null here tells Run to skip creating the article and leave the detail off the slip.
			return instCreateArticle;
		}
	}
}
