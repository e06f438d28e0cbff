/*
 * Turns a scanned barcode reception file (an entrecbar row with its reccode rows) into stock
 * movement documents, grouped by supplier and by model. SetParams runs first and sets the file
 * number, the force flag and a per-brand supplier override map, which Run then reads. Run reads
 * the file header into _EnteteCB, then reads each eligible barcode row with its code, article,
 * model, taxes and parities, and files each accepted row as a _lDetailReception inside an
 * _lLigneReception (keyed by model) inside an _lReception (keyed by supplier). Articles missing in
 * the magasin are created first; then, inside one transaction, each supplier gets a movement
 * header, its lines, stock plans, price updates and reccode/entrecbar status updates, and the
 * codes of the committed headers are logged.
 */
using IOLicence;
using logger;
using RepCommon;
using static RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using TemplateObjet.API;
using LoadResources;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Holds the state SetParams fills in and Run consumes; the nested types below carry the data
    /// from Run's read phase to its write phase.
    /// </summary>
    public class MAJRecBar : MAJGeneric
    {
        /// <summary>
        /// Block size passed to SendToReplicateur with each supplier's instruction list, here 10.
        /// </summary>
        private const int _LignesBlocInstructions = 10;

        /// <summary>
        /// When true, rows are read whatever their maj status and their already applied quantity is
        /// taken as 0, so the full scanned quantity is moved again.
        /// </summary>
        bool _ForceMaj = false;
        /// <summary>
        /// Header values read once from entrecbar and used by every row and every movement header;
        /// it keeps its default values if the header query returns no row.
        /// </summary>
        private EnteteCB _EnteteCB;
        /// <summary>
        /// File number, passed through Int64 by SetParams so "007" becomes "7"; it is embedded in
        /// both queries and used as the key of the final entrecbar update.
        /// </summary>
        string _NoEntRecBar = "";
        /// <summary>
        /// Brand number to supplier number; when a row's brand is found here, this supplier takes
        /// precedence over the one derived by the SQL.
        /// </summary>
        private Dictionary<string, string> _ListNo_Fournisseurs = new Dictionary<string, string>();

        public MAJRecBar()
        {
        }

        /// <summary>
        /// Expects space separated arguments: the file number, then "on" in any case (any other
        /// word turns force off), then an optional comma separated list of brand/supplier pairs.
        /// Example: "12 on 5,40,7,41" gives file "12", force on, brand 5 to supplier 40 and brand 7
        /// to supplier 41. Fewer than two arguments make args[1] throw, and a non numeric file
        /// number makes Convert.ToInt64 throw.
        /// </summary>
        protected override void SetParams(string Args)
        {
            string[] args = Args.Trim().Split(' ');            
            if (args[1].ToLower() == "on")
            {
                _ForceMaj = true;
            }
            else
            {
                _ForceMaj = false;
            }
            _NoEntRecBar = Convert.ToString(Convert.ToInt64(args[0]));
            if (args.Length > 2)
            {
                string[] FrsParMagasin = args[2].Split(',');
                // Length / 2 pairs are read, so an odd trailing element is ignored; "5,40,7"
                // yields only brand 5 to supplier 40.
                for (int cpt_fourn = 0; cpt_fourn < FrsParMagasin.Length / 2; cpt_fourn++)
                {
                    string KeyMarq = FrsParMagasin[cpt_fourn * 2];
                    string NoFourn = FrsParMagasin[cpt_fourn * 2 + 1];
                    // Add throws on a repeated brand and the empty catch swallows it, so the first
                    // pair given for a brand is the one kept.
                    try
                    {
                        _ListNo_Fournisseurs.Add(KeyMarq, NoFourn);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Only the replication_utilitaire right is requested.
        /// </summary>
        public override CSTRights[] NeedRights()
        {
            CSTRights[] reponse = { CSTRights.replication_utilitaire };
            return reponse;
        }

        public override string GetTraitmentName()
        {
            return LoadPack.Translate("Mise à jour de fichier de réception");
        }

        /// <summary>
        /// Reads the file with two queries, groups the rows, creates missing articles, then writes
        /// all movements inside one transaction. Any exception in the write phase is logged and
        /// rolled back, after which the run still logs completion and returns the log summary.
        /// </summary>
        protected override ULogInfo Run()
        {
            // Every message of the run goes to the "MAJ-MVT" log opened here, which is closed when
            // the using block ends.
            using (_ContexteReplicateur.UseLog("MAJ-MVT", true, true, false, false))
            {
                var log = _ContexteReplicateur.Logs;
                log.Info(LoadPack.Translate("Mise à jour du fichier réception"));
                
                // Header query: the entrecbar row with its magasin's second currency; the LEFT
                // JOIN keeps the header even when no magasin row matches.
                StringBuilder cmdSQL = new StringBuilder();
                cmdSQL.Append("SELECT e.date AS e_date, e.no_magasin AS e_no_magasin, e.no_collection AS e_no_collection, ");
                cmdSQL.Append("e.libelle AS e_libelle, e.coef_pa AS e_coef_pa, e.flag AS e_flag, m.no_double_monnaie AS m_no_double_monnaie ");
                cmdSQL.Append("FROM entrecbar AS e LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) ");
                cmdSQL.AppendFormat("WHERE e.no_entrecbar = '{0}'", _NoEntRecBar);
                
                // Row query: one result per reccode row of the file, enriched with the matched
                // code, model, size, article in the file's magasin, brand, derived supplier, taxes
                // and parities.
                StringBuilder cmdSQL_Immd = new StringBuilder();
                cmdSQL_Immd.Append("SELECT DISTINCT t.no_reccode AS t_no_reccode, t.code AS t_code, t.qte_d AS t_qte_d, t.qte_m AS t_qte_m, t.pa AS t_pa, ");
                cmdSQL_Immd.Append("t.pv AS t_pv, t.maj AS t_maj, ");
                // A barcode matches either a code equal to it that passes the article condition,
                // or a type 2 code equal to the barcode minus its last character; example: scanned
                // "12345" also matches a type 2 code "1234".
                cmdSQL_Immd.AppendFormat("(SELECT min(c.code) FROM code AS c WHERE (c.code = t.code AND {0}) or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2))  AS c_code, ", RepCommon.ConditionCode.RetourWhereArticle("c"));
                cmdSQL_Immd.Append("cc.no_critmod AS cc_no_critmod, cc.no_libtaille AS cc_no_libtaille, ");
                cmdSQL_Immd.Append("a.no_article AS a_no_article, mag.no_magasin AS mag_no_magasin, mag.code_magasin AS mag_codemag, a.stock AS a_stock, ");
                cmdSQL_Immd.Append("a.pa_hc AS a_pa, a.pva AS pt_pv, lfm.nofournisseur AS lfm_no_fournisseur, crit.pm AS crit_pm, ");
                // cpt counts the codes equal to the matched code that pass the article condition;
                // above 1 the row is rejected later. taxe1 and taxe2 are rates plus 1, so a
                // missing rate gives a factor of 1 and a rate of 0.2 gives 1.2.
                cmdSQL_Immd.AppendFormat("COALESCE(tt1.taux,0)+1 AS taxe1, COALESCE(tt2.taux,0)+1 AS taxe2, par1.parite AS par1_parite, par1.flag AS par1_flag, par2.parite AS par2_parite, par2.flag AS par2_flag, c.type, mod.code_modele, n1.libelle AS niv1, n2.libelle AS niv2, n3.libelle AS niv3, n4.libelle AS niv4, lt.libelle AS taille, (SELECT COUNT(*) FROM code AS c1 WHERE c1.code = c.code AND ({0})) AS cpt, mag.no_monnaies AS mag_no_monnaies, marq.no_marque as marq_no_marque, mag.nom as magnom, mag.ville, mag.t_nomsociete ", RepCommon.ConditionCode.RetourWhereArticle("c1"));
                cmdSQL_Immd.Append("FROM reccode AS t ");           
                cmdSQL_Immd.Append("LEFT JOIN entrecbar AS entt ON (entt.no_entrecbar = t.no_entrecbar) ");
                cmdSQL_Immd.AppendFormat("LEFT JOIN code AS c ON ((c.code = t.code AND {0}) or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2)) ", RepCommon.ConditionCode.RetourWhereArticle("c"));
                cmdSQL_Immd.Append("LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) ");
                // The article is looked up in the file's own magasin, so a_no_article is null when
                // the model and size exist but have no article there.
                cmdSQL_Immd.Append("LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND entt.no_magasin = a.no_magasin) ");
                cmdSQL_Immd.Append("LEFT JOIN critmod AS crit ON (cc.no_critmod = crit.no_critmod) ");
                cmdSQL_Immd.Append("LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = crit.no_niveau1) ");
                cmdSQL_Immd.Append("LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = crit.no_niveau2) ");
                cmdSQL_Immd.Append("LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = crit.no_niveau3) ");
                cmdSQL_Immd.Append("LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = crit.no_niveau4) ");
                cmdSQL_Immd.Append("LEFT JOIN libtaille AS lt ON (lt.no_libtaille = cc.no_libtaille) ");
                cmdSQL_Immd.Append("LEFT JOIN modele AS mod ON (crit.no_modele = mod.no_modele) ");
                cmdSQL_Immd.Append("LEFT JOIN magasin AS mag ON (entt.no_magasin = mag.no_magasin) ");
                cmdSQL_Immd.Append("LEFT JOIN marque AS marq ON (marq.no_marque = mod.no_marque) ");
                // Derived supplier per brand: the single supplier linked in lienfourmarque when
                // exactly one is linked, otherwise the brand's own no_fournisseur, which also
                // covers the case of no link at all since the count is then 0.
                cmdSQL_Immd.Append("LEFT JOIN (");
                cmdSQL_Immd.Append("SELECT DISTINCT ma.no_marque, ");
                cmdSQL_Immd.Append("(");
                cmdSQL_Immd.Append("CASE WHEN count(fm.no_fournisseur) = 1 THEN MIN(fm.no_fournisseur) ELSE ma.no_fournisseur END");
                cmdSQL_Immd.Append(") as nofournisseur ");
                cmdSQL_Immd.Append("FROM marque As ma ");
                cmdSQL_Immd.Append("LEFT JOIN lienfourmarque fm ON(fm.no_marque = ma.no_marque) ");
                cmdSQL_Immd.Append("GROUP BY ma.no_marque, ma.no_fournisseur ");
                cmdSQL_Immd.Append(") AS lfm ON(lfm.no_marque = marq.no_marque) ");
                // Order 1 feeds taxe1 and order 10 feeds taxe2, both for the model's tax group and
                // the magasin's country.
                cmdSQL_Immd.Append("LEFT JOIN taxe AS tax1 ON (mod.no_groupe_taxe = tax1.no_groupe_taxe AND mag.no_pays = tax1.no_pays AND tax1.ordre = 1) ");
                cmdSQL_Immd.Append("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = tax1.no_taxe AND ");
                // Picks the rate with the latest date not after the file date, among rates whose
                // quarantaine equals CSTStatus.Garde.
                cmdSQL_Immd.AppendFormat("tt1.date IN (SELECT MAX(ttx1.date) FROM tauxtaxe AS ttx1 WHERE ttx1.date <= entt.date AND ttx1.no_taxe = tax1.no_taxe AND ttx1.quarantaine = '{0}')) ", (int)RepCommon.CSTStatus.Garde);
                cmdSQL_Immd.Append("LEFT JOIN taxe AS tax2 ON (mod.no_groupe_taxe = tax2.no_groupe_taxe AND mag.no_pays = tax2.no_pays AND tax2.ordre = 10) ");
                cmdSQL_Immd.Append("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = tax2.no_taxe AND ");                
                cmdSQL_Immd.AppendFormat("tt2.date IN (SELECT MAX(ttx2.date) FROM tauxtaxe AS ttx2 WHERE ttx2.date <= entt.date AND ttx2.no_taxe = tax2.no_taxe AND ttx2.quarantaine = '{0}')) ", (int)RepCommon.CSTStatus.Garde);
                // Parities are those whose period strictly contains the file date; par1 follows
                // the magasin's currency and par2 its second currency.
                cmdSQL_Immd.Append("LEFT JOIN parites AS par1 ON (mag.no_monnaies = par1.no_monnaies AND par1.date_debut < entt.date AND par1.date_fin > entt.date) ");
                cmdSQL_Immd.Append("LEFT JOIN parites AS par2 ON (mag.no_double_monnaie = par2.no_monnaies AND par2.date_debut < entt.date AND par2.date_fin > entt.date) ");
                // Only rows of this file with quarantaine 0 are read.
                cmdSQL_Immd.AppendFormat("WHERE t.no_entrecbar = '{0}' AND t.quarantaine = '{1}'", _NoEntRecBar, 0);
            
                // Without force, only rows whose maj is 0 or 1 are read.
                if (!_ForceMaj)
                {
                    cmdSQL_Immd.AppendFormat("AND ( t.maj = '{0}' OR t.maj = '{1}' ) ", 0, 1);
                }
                
                // Ordering by model then size keeps the sizes of a model consecutive.
                cmdSQL_Immd.Append("ORDER BY cc.no_critmod, cc.no_libtaille");

                string LibelleFichier = "";
                // Rows whose article is missing; the same detail objects are also stored in
                // reception, so setting No_Art on them in the creation loop also sets it for the
                // movement phase.
                List<_lDetailReception> details = new List<_lDetailReception>();

                // Expected to return a single header row; _EnteteCB is a field of this instance,
                // so the lambda writes the stored struct directly.
                _ContexteReplicateur.SQLReader(cmdSQL.ToString(), data =>
                {
                    LibelleFichier = data.DataReader.GetString(data.DataReader.GetOrdinal("e_libelle"));
                    _EnteteCB.Date = data.DataReader.GetDateTime(data.DataReader.GetOrdinal("e_date"));
                    _EnteteCB.No_Magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_magasin"));
                    // A header without a collection falls back to the user's default collection.
                    if (data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection")) == null)
                    {
                        _EnteteCB.No_Collection = _ContexteReplicateur.UserParams.LocalComportement.CollectionDefaut;
                    }
                    else
                    {
                        _EnteteCB.No_Collection = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection"));
                    }
                    _EnteteCB.Libelle = LibelleFichier;
                    _EnteteCB.Type = (OpRec)data.DataReader.GetInt32(data.DataReader.GetOrdinal("e_flag"));
                    _EnteteCB.No_Double_Monnaie = data.DataReader.GetString(data.DataReader.GetOrdinal("m_no_double_monnaie"));
                    // Price type files use TypeMvt.Prix and a coefficient of 1; any other type
                    // becomes an Achat movement using the stored coef_pa.
                    if (_EnteteCB.Type == OpRec.Prix)
                    {
                        _EnteteCB.TypeMvt = TypeMvt.Prix;
                        _EnteteCB.CoefPA = 1;
                    }
                    else
                    {
                        _EnteteCB.CoefPA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("e_coef_pa"));
                        _EnteteCB.TypeMvt = TypeMvt.Achat;
                    }
                    
                    log.Info(LoadPack.StringFormat("Mise à jour du fichier «{0}»...", LibelleFichier));
                });

                // Compared with each row's model to decide whether a new line object is taken.
                string old_no_critmod = "";
                // Keyed by supplier number, or by "%nil%" for price type files, where no supplier
                // is resolved.
                Dictionary<string, _lReception> reception = new Dictionary<string, _lReception>();
                _lLigneReception line = null;

                // Each row is checked and then filed; a rejected row is logged (a missing magasin
                // excepted) and skipped by returning from the lambda, and reading goes on with the
                // next row.
                _ContexteReplicateur.SQLReader(cmdSQL_Immd.ToString(), data =>
                {
                    string no_code = data.DataReader.GetString(data.DataReader.GetOrdinal("t_code"));
                    
                    if (no_code == null)
                    {
                        log.Warning(LoadPack.StringFormat("Impossible de définir le code barres"));
                        return;
                    }

                    string no_critmod = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_critmod"));

                    // A barcode that found no model through critcode is reported as unknown.
                    if (no_critmod == null)
                    {
                        log.Warning(LoadPack.StringFormat("Le code barre : {0} est inconnu", no_code.Trim()));
                        return;
                    }

                    // Codes that match more than one article code are not handled and the row is
                    // dropped.
                    if (data.DataReader.GetInt32(data.DataReader.GetOrdinal("cpt")) > 1)
                    {
                        log.Warning(LoadPack.StringFormat("Code {0} de type doublon du modèle {1} {2} {3} n'est pas supporté par le programme de mise à jour"
                            , data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim()
                            , data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper()
                            , TemplateObjet.API.FormatString.SansChaineVide(data.DataReader.GetString(data.DataReader.GetOrdinal("niv1")) 
                            , data.DataReader.GetString(data.DataReader.GetOrdinal("niv2")) 
                            , data.DataReader.GetString(data.DataReader.GetOrdinal("niv3")) 
                            , data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")))
                            , data.DataReader.GetString(data.DataReader.GetOrdinal("taille")).ToUpper()));
                        return;
                    }

                    // Default key for price type files, which skip supplier resolution.
                    string no_fournisseur = "%nil%";

                    // Supplier order for non price files: reject when the model has no brand, then
                    // the SetParams override for the brand, then the derived lfm supplier, else
                    // reject.
                    if (_EnteteCB.Type != OpRec.Prix)
                    {
                        string no_marque = data.DataReader.GetString(data.DataReader.GetOrdinal("marq_no_marque"));
                        if (no_marque == null)
                        {
                            log.Warning(LoadPack.StringFormat("Impossible de définir la marque du code {0} du modèle {1} {2} {3}"
                                , data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim()
                                , data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper()
                                , TemplateObjet.API.FormatString.SansChaineVide(data.DataReader.GetString(data.DataReader.GetOrdinal("niv1"))
                                , data.DataReader.GetString(data.DataReader.GetOrdinal("niv2"))
                                , data.DataReader.GetString(data.DataReader.GetOrdinal("niv3"))
                                , data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")))
                                , data.DataReader.GetString(data.DataReader.GetOrdinal("taille")).ToUpper()));
                            return;
                        }                      
                        else if (_ListNo_Fournisseurs.ContainsKey(no_marque))
                        {
                            no_fournisseur = _ListNo_Fournisseurs[no_marque];
                        }
                        else
                        {
                            int ordinal = data.DataReader.GetOrdinal("lfm_no_fournisseur");
                            if (data.DataReader.IsDBNull(ordinal))
                            {
                                log.Warning(LoadPack.StringFormat("Code {0} du modèle {1} {2} {3} impossible de déterminer un fournisseur"
                                   , data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim()
                                   , data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper()
                                   , TemplateObjet.API.FormatString.SansChaineVide(data.DataReader.GetString(data.DataReader.GetOrdinal("niv1"))
                                   , data.DataReader.GetString(data.DataReader.GetOrdinal("niv2"))
                                   , data.DataReader.GetString(data.DataReader.GetOrdinal("niv3"))
                                   , data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")))
                                   , data.DataReader.GetString(data.DataReader.GetOrdinal("taille")).ToUpper()));
                                return;
                            }
                            else
                            {
                                no_fournisseur = data.DataReader.GetString(ordinal);
                            }
                        }
                    }       

                    // A new line object starts when the model differs from old_no_critmod; it only
                    // enters reception in the else branch below, when the supplier has no line yet
                    // for this model.
                    if (no_critmod != old_no_critmod)
                    {
                        line = new _lLigneReception();
                    }

                    string no_code_interne = data.DataReader.GetString(data.DataReader.GetOrdinal("c_code"));
                    //no_article_interne peut etre null c'est pour cela que le no_article null est implemente dans la classe interne _lDetailReception
                    string no_article_interne = data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_article"));
                    //no_magasin peut etre null c'est pour cela que le no_magasin null est implemente dans la classe interne _lDetailReception
                    string no_magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("mag_no_magasin"));
                    // Formatted magasin label, used only in the missing article warning below.
                    string magCodeCI = ProcedureFormatage.PMagasin(_ContexteReplicateur.UserParams, null, data.DataReader.GetInt32(data.DataReader.GetOrdinal("mag_codemag")),
                                                                                         data.DataReader.GetString(data.DataReader.GetOrdinal("magnom")),
                                                                                         data.DataReader.GetString(data.DataReader.GetOrdinal("ville")),
                                                                                         data.DataReader.GetString(data.DataReader.GetOrdinal("t_nomsociete")));
                    string no_monnaies_magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("mag_no_monnaies"));

                    line.PM = data.DataReader.GetBoolean(data.DataReader.GetOrdinal("crit_pm"));
                    line.No_Critmod = no_critmod;

                    // A missing article only raises a warning; the row goes on and the article is
                    // created after the read phase.
                    if (no_article_interne == null)
                    {
                        log.Warning(LoadPack.StringFormat("Aucun article existant dans le magasin {0} pour le code barres «{1}»", magCodeCI, no_code));
                    }

                    // Without a magasin row nothing can be moved, so the row is dropped without a
                    // message.
                    if (no_magasin == null)
                    {
                        return;
                    }

                    if (no_code_interne == null)
                    {
                        log.Warning(LoadPack.StringFormat("Le code barres «{0}» est inexistant dans la base", no_code));
                        return;
                    }

                    // With force the applied quantity is taken as 0, so the whole scanned t_qte_d
                    // is moved; otherwise only t_qte_d minus t_qte_m, the part not yet applied.
                    _lDetailReception detail = new _lDetailReception(no_article_interne, data.DataReader.GetInt32(data.DataReader.GetOrdinal("t_qte_d")), _ForceMaj ? 0 : data.DataReader.GetInt32(data.DataReader.GetOrdinal("t_qte_m")));                    
                    detail.No_RecCode = data.DataReader.GetString(data.DataReader.GetOrdinal("t_no_reccode"));
                    detail.No_Taille = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_libtaille"));

                    decimal PA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("t_pa"));
                    decimal PV = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("t_pv"));

                    Parite DefParite1 = new Parite(); 
                    // Built from the two parities of the row, in the magasin's currency and its
                    // second currency.
                    DefParite1 = new Parite(data.DataReader.GetDecimal(data.DataReader.GetOrdinal("par1_parite")), data.DataReader.GetInt32(data.DataReader.GetOrdinal("par1_flag")), data.DataReader.GetDecimal(data.DataReader.GetOrdinal("par2_parite")), data.DataReader.GetInt32(data.DataReader.GetOrdinal("par2_flag")));
                  
                    // Zero scan prices fall back to the article's pa_hc and pva; they stay zero
                    // when the article is missing, a case the creation loop handles.
                    if (PA == 0)
                    {
                        PA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("a_pa"));
                    }

                    if (PV == 0)
                    {
                        PV = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("pt_pv"));
                    }

                    detail.PAHC = PA;
                    // PAHC keeps the raw price and PA applies the header coefficient; example:
                    // price 10 with coef_pa 1.5 gives PAHC 10 and PA 15.
                    detail.PA = PA * _EnteteCB.CoefPA;
                    detail.PV = PV;

                    // Set on every row, so the parity of the last processed row decides.
                    _EnteteCB.Multi = Convert.ToBoolean(DefParite1.CalculParite1);
                                        
                    detail.PaModif = detail.PA;
                    detail.Taxe1 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe1"));
                    detail.Taxe2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe2"));

                    // The first accepted row of a supplier creates its reception.
                    if (!reception.ContainsKey(no_fournisseur))
                    {
                        reception.Add(no_fournisseur, new _lReception());
                    }

                    // Missing articles keep the context needed later to guess prices and create
                    // them.
                    if (detail.No_Art == null)
                    {
                        detail.no_magasin = no_magasin; 
                        detail.no_critmod = no_critmod;
                        detail.cb = no_code;
                        detail.no_monnaies = no_monnaies_magasin;
                        detail.pm = line.PM;
                        details.Add(detail);
                    }

                    // A model already filed under this supplier receives the detail in its
                    // existing line; otherwise the current line gets it and is stored under the
                    // model.
                    if (reception[no_fournisseur].Lignes.ContainsKey(no_critmod))
                    {
                        //ajouter détail dans la ligne de même modèle
                        reception[no_fournisseur].Lignes[no_critmod].Add(detail);
                    }
                    else
                    {
                        //ajouter détail dans nouvelle ligne la liste
                        line.Add(detail);
                        reception[no_fournisseur].Lignes.Add(no_critmod, line);
                    }
                });


                // ajout des articles manquants
                var articlesCrees = new Dictionary<string, string>();
                // Runs before the transaction is opened; each creation is sent and answered on its
                // own so its number can be used by the movement rows.
                foreach (_lDetailReception detail in details)
                {
                    if (detail.No_Art == null)
                    {
                        // Prices still at zero are guessed for the model, size, magasin and its
                        // currency; PCF fills PAHC and, times the coefficient, PA, while PVA fills
                        // PV.
                        if ((detail.PAHC == 0) || (detail.PV == 0))
                        {
                            InstArticle.GuessPrice currentGuessPrice = new InstArticle.GuessPrice();
                            // The guessed price uses the detail's own model and pricing flag.
                            currentGuessPrice.FindPrice(_ContexteReplicateur, detail.pm, detail.no_critmod, detail.no_magasin,
                                                detail.No_Taille, detail.no_monnaies, _ContexteReplicateur.UserParams.LocalComportement.MonnaieDefaut,
                                                _ContexteReplicateur.UserParams.LocalComportement.TailleDecimal);

                            if (detail.PAHC == 0)
                            {
                                detail.PAHC = currentGuessPrice.PCF;
                                detail.PA = currentGuessPrice.PCF * _EnteteCB.CoefPA;
                            }
                            if (detail.PV == 0)
                            {
                                detail.PV = currentGuessPrice.PVA;
                            }
                        }                        
                      
                        // Key of model, size and magasin, for example "A1|T3|M2"; when two details
                        // share a key only the first creates an article and the second reuses its
                        // number.
                        string cleArticle = detail.no_critmod + "|" + detail.No_Taille + "|" + detail.no_magasin;
                        if (articlesCrees.ContainsKey(cleArticle))
                        {
                            detail.No_Art = articlesCrees[cleArticle];
                            continue;
                        }

                        InstructionInsert creationArticle = InstCreateArticle(detail.no_critmod, detail.no_magasin, detail);

                        log.Info(LoadPack.StringFormat("Création de l'article manquant : {0}", detail.cb));

                        // The new article number is read from the reply under the "article" key.
                        NoReturns rep = _ContexteReplicateur.SendToReplicateur(creationArticle, RepPriorities.Prioritaire, JobTypes.Utilitaire);
                        detail.No_Art = rep.ReturnNo_Interne("article");
                        articlesCrees[cleArticle] = detail.No_Art;
                    }                    
                }


                try
                {
                    // Opens the transaction grouping all movement writes; Commit or RollBack below
                    // closes it.
                    _ContexteReplicateur.Transaction(true);

                    foreach (KeyValuePair<string, _lReception> keyval in reception)
                    {
                        // True when any line of the supplier holds at least one detail; it tests
                        // the number of details, not their quantities.
                        bool qte_non_zero = false;

                        foreach (_lLigneReception ligne in keyval.Value.Lignes.Values)
                        {
                            if (ligne.Tailles.Count > 0)
                            {
                                qte_non_zero = true;
                                break;
                            }
                        }

                        // Suppliers without any detail produce no header.
                        if (qte_non_zero)
                        {
                            Instructions curInstructions = new Instructions();

                            // Placeholder for the new header number, shared by the header insert,
                            // each line insert and the final entmvt update so they all point at
                            // the same new row.
                            MagicField magicEntmvt = new MagicField("no_entmvt");
                            // One header per supplier, carrying the file's collection, magasin,
                            // second currency ("%nil%" when none), label, date, movement type,
                            // coefficient and flag; code_ent is computed from no_collection.
                            InsInsertMagic insEntmvt = new InsInsertMagic("entmvt",
                                new Field[] {
                                magicEntmvt,
                                new Field("no_collection", _EnteteCB.No_Collection),
                                new Field("no_magasin", _EnteteCB.No_Magasin),
                                new Field("no_double_monnaie", _EnteteCB.No_Double_Monnaie == null ? "%nil%" : _EnteteCB.No_Double_Monnaie),
                                new Field("no_fournisseur", keyval.Key),
                                new Field("libelle", _EnteteCB.Libelle),
                                new Field("date_ent", _EnteteCB.Date),
                                new Field("flag_type", ((int)_EnteteCB.TypeMvt).ToString()),
                                new Field("coef_pa", _EnteteCB.CoefPA),
                                new Field("maj", Convert.ToInt32(OpMaj.__AUCUNE)),
                                new Field("flag", ((int)_EnteteCB.Type).ToString()) },
                                new AutoCalCul[] {
                                new AutoCode("code_ent", "no_collection"),
                                new AutoMulti("entmulti") });

                            curInstructions.Add(insEntmvt);



                            foreach (_lLigneReception ligne in keyval.Value.Lignes.Values)
                            {
                                MagicField magicLigmvt = new MagicField("no_ligmvt");

                                // Each model line links to the header through magicEntmvt and gets
                                // its own placeholder, used by its detmvt rows.
                                InsInsertMagic insLigmvt = new InsInsertMagic("ligmvt",
                                    new Field[] {
                                    magicEntmvt,
                                    magicLigmvt,
                                    new Field("no_critmod", ligne.No_Critmod) },
                                    new AutoCalCul[] {
                                    new AutoCode("code_ligne", "no_entmvt"),
                                    new AutoMulti("ligmulti") });

                                curInstructions.Add(insLigmvt);

                                List<InstPlantAchat.NiveauTaille> listTaille = new List<InstPlantAchat.NiveauTaille>();
                                foreach (_lDetailReception taille in ligne.Tailles)
                                {
                                    InstPlantAchat.NiveauTaille maTaille = new InstPlantAchat.NiveauTaille();
                                    maTaille.No_LibTaille = taille.No_Taille;
                                    // Net quantity and its total purchase value; example: 5
                                    // scanned, 2 applied and PA 12 give Qte 3 and PA 36. Sizes
                                    // where both are zero are left out of the plan.
                                    maTaille.Qte = taille.Qte_D - taille.Qte_M;
                                    maTaille.PA = maTaille.Qte * taille.PA;

                                    if ((maTaille.Qte != 0) || (maTaille.PA != 0))
                                    {
                                        listTaille.Add(maTaille);
                                    }
                                }

                                // No stock plan is added for a model whose sizes all net to zero.
                                if (listTaille.Count != 0)
                                {
                                    // Stock plan of movement type for the model in the file's
                                    // magasin, collection and date, with one entry per size kept
                                    // above.
                                    GenPlan updateStockUtilitaire = new GenPlan(new Field[] { new Field("no_magasin", _EnteteCB.No_Magasin),
                                                               new Field("no_critmod", ligne.No_Critmod),
                                                               new Field("no_collection", _EnteteCB.No_Collection),
                                                               new Field("date", _EnteteCB.Date) }, listTaille,
                                                               InstPlantAchat.TypeMouvement.Mvt);
                                    
                                    curInstructions.Add(updateStockUtilitaire);
                                 }               
             

                                if (ligne.Tailles.Count > 0)
                                {
                                    foreach (_lDetailReception detail in ligne.Tailles)
                                    {
                                        // Each reccode row is marked Succes and its qte_m set to
                                        // its scanned quantity, so a later run without force has
                                        // nothing left to move for it.
                                        curInstructions.Add(new InsUpdateMagic("reccode",
                                            new Field[] { new Field("maj", (int)RepCommon.OpMaj.Succes),
                                            new Field("qte_m", detail.Qte_D) }, detail.No_RecCode));
                                    }

                                    // Merges the sizes by article, using the first detail of each
                                    // article as the accumulator with that detail's prices; this
                                    // must follow the reccode updates, which took Qte_D before the
                                    // sums are added. Example: two rows of one article scanned 2
                                    // and 3 give one entry with Qte_D 5.
                                    Dictionary<string, _lDetailReception> ligneArticles = new Dictionary<string, _lDetailReception>();
                                    foreach (_lDetailReception detail in ligne.Tailles)
                                    {
                                        if (ligneArticles.ContainsKey(detail.No_Art))
                                        {
                                            ligneArticles[detail.No_Art].Qte_D += detail.Qte_D;
                                            ligneArticles[detail.No_Art].Qte_M += detail.Qte_M;
                                        }
                                        else
                                        {
                                            ligneArticles.Add(detail.No_Art, detail);
                                        }
                                    }

                                    foreach (_lDetailReception detail in ligneArticles.Values)
                                    {
                                        // Only positive net quantities produce a detmvt row; the
                                        // second currency price fields are written as 0.
                                        if (detail.Qte_D - detail.Qte_M > 0)
                                        {
                                            curInstructions.Add(new InsInsertMagic("detmvt",
                                                magicLigmvt,
                                                new Field("no_article", detail.No_Art),
                                                new Field("qt_liv", detail.Qte_D - detail.Qte_M),
                                                new Field("pa_hc", detail.PAHC),
                                                new Field("pa", detail.PA),
                                                new Field("pv", detail.PV),
                                                new Field("pa_hc2", 0),
                                                new Field("pa2", 0),
                                                new Field("pv2", 0),
                                                new Field("taxe1", detail.Taxe1),
                                                new Field("taxe2", detail.Taxe2)));

                                            //courbeTailleArticle, quantité mise à jour par PlantAchat, seule la variation est faite ici.

                                            if (ligne.PM && detail.Qte_D - detail.Qte_M > 0)
                                            {
                                                // For a model with PM set, each article's pva is set
                                                // to the detail's PV and its PAMP is updated per
                                                // size with PA and the net quantity; Erreur is set
                                                // to false on the price update.
                                                InsUpdateMagic majPrix = new InsUpdateMagic("article", new Field[] { new Field("pva", detail.PV) }, detail.No_Art);
                                                majPrix.Erreur = false;

                                                curInstructions.Add(majPrix);
                                                curInstructions.Add(new InstMajPAMP(ligne.No_Critmod, _EnteteCB.No_Magasin, detail.No_Taille, detail.PA, detail.Qte_D - detail.Qte_M));
                                            }
                                        }
                                    }

                                    // For a model without PM, the prices of the last article with
                                    // a positive quantity and the sum of those quantities are
                                    // applied to the whole model; example: articles with 3 and 2
                                    // units, the last at PA 12 and PV 30, give InstMajPrix with 12
                                    // and 30 and InstMajPAMP with 12 for 5 units.
                                    if (ligneArticles.Values.Count > 0 && !ligne.PM)
                                    {
                                        decimal derPA = 0;
                                        decimal derPV = 0;
                                        int qteTotal = 0;
                                        foreach (_lDetailReception article in ligneArticles.Values)
                                        {
                                            if ((article.Qte_D - article.Qte_M) > 0)
                                            {
                                                derPA = article.PA;
                                                derPV = article.PV;
                                                qteTotal += (article.Qte_D - article.Qte_M);
                                            }

                                        }

                                        // No model price update is made when no article has a
                                        // positive net quantity.
                                        if (qteTotal > 0)
                                        {
                                            curInstructions.Add(new InstMajPrix(ligne.No_Critmod, _EnteteCB.No_Magasin, 0, derPA, derPV, RepCommon.Tarification.Est_TailleUnique));
                                            curInstructions.Add(new InstMajPAMP(ligne.No_Critmod, _EnteteCB.No_Magasin, derPA, qteTotal));
                                        }
                                    }
                                }

                            }
                            // Marks the supplier's header, then the file itself, as Succes; the
                            // file update is added once for each supplier.
                            curInstructions.Add(new InsUpdateMagic("entmvt", new Field[] { new Field("maj", (int)RepCommon.OpMaj.Succes) }, magicEntmvt));
                            curInstructions.Add(new InsUpdateMagic("entrecbar", new Field[] { new Field("maj", (int)RepCommon.OpMaj.Succes) }, _NoEntRecBar));

                            if (curInstructions.Count > 0)
                            {                               
                                // Sends the supplier's instructions in blocks of
                                // _LignesBlocInstructions.
                                _ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, curInstructions, RepPriorities.Prioritaire, JobTypes.Utilitaire);
                            }                        
                        }
                    }

                    // Commit returns the number of each entmvt created; their code_ent values are
                    // read back, formatted by PCode and logged one by one.
                    List<string> listeNoEntMvt = _ContexteReplicateur.Commit().ReturnNo_Internes("entmvt");
                    string codebon = "";

                    string cmdSQLBon = string.Format("SELECT code_ent FROM entmvt WHERE no_entmvt in({0})"
                                                   , RepCommon.StringSQL.GenerationIN(listeNoEntMvt));

                    _ContexteReplicateur.SQLReader(cmdSQLBon, data =>
                        {
                            codebon = ProcedureFormatage.PCode(_ContexteReplicateur.UserParams, null, data.DataReader.GetString(0));
                            log.Info(LoadPack.StringFormat("Bon n° {0} créé.", codebon));
                        });
                }
                catch (Exception ex)
                {
                    // Logs the cause and rolls the transaction back; the article creations were
                    // sent before the transaction was opened.
                    log.Error(LoadPack.Translate("Annulation de la mise à jour"));
                    log.Error(ex.ToString());
                    _ContexteReplicateur.RollBack();
                }
                
                // Reached both after a commit and after a rollback.
                log.Info(LoadPack.Translate("Mise à jour terminée"));
                return SUlogInfo.GetUlogInfo(log);

            }

        }
      
        /// <summary>
        /// Header values of the file, filled by the header query; Multi is set per row from the
        /// parities.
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
            public OpRec Type;
        }
        
        /// <summary>
        /// One model line: its critmod number, its PM flag from critmod and its size details in row
        /// order.
        /// </summary>
        private class _lLigneReception
        {
            public bool PM  = false;
            public string No_Critmod;
            public List<_lDetailReception> Tailles = new List<_lDetailReception>();
            public void Add(_lDetailReception DetailToAdd)
            {
                Tailles.Add(DetailToAdd);
            }

        }
       
        /// <summary>
        /// Lines of one supplier, keyed by critmod number.
        /// </summary>
        private class _lReception
        {
            public Dictionary<string, _lLigneReception> Lignes = new Dictionary<string, _lLigneReception>();
            public string no_entmvt = "";
        }

        /// <summary>
        /// Only the size is taken from the detail; the instruction creates the article for the
        /// model, magasin and size.
        /// </summary>
        private RepGestionBase.Replication.InstructionInsert InstCreateArticle(string no_critmod, string no_magasin, _lDetailReception detail)
        {
            return new RepGestionBase.Replication.InstArticle(no_critmod, no_magasin, detail.No_Taille);            
        }

        /// <summary>
        /// One scanned row: No_Art stays null until the creation loop fills it, Qte_D is the
        /// scanned quantity and Qte_M the part already applied; no_critmod, no_magasin, cb,
        /// no_monnaies and pm are filled only for missing articles.
        /// </summary>
        private class _lDetailReception
        {
            public string No_Art;
            public string No_Taille;
            public string No_RecCode;
            public int Qte_D;
            public int Qte_M;
            public decimal PAHC;
            public decimal PA;
            public decimal PaModif;
            public decimal PV;
            public decimal Taxe1;
            public decimal Taxe2;
            public string no_critmod = "";
            public string no_magasin = "";
            public string cb = "";
            public string no_monnaies = "";
            public bool pm = false;
            public _lDetailReception(string No_Art, int Qte_D, int Qte_M)
            {
                this.No_Art = No_Art;
                this.Qte_D = Qte_D;
                this.Qte_M = Qte_M;
            }
        }
    }
}
