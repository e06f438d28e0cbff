/*
 * Turns one scanned receipt file (an entrecbar header with its reccode barcode rows) into stock
 * movements against the purchase orders linked to it, inside one replicator transaction. Run calls
 * Lecture to load the header, allowed brands, open order details and scanned quantities into
 * instance fields. It then calls TraitementCB for each barcode to allocate quantities to order
 * details by criterion and size, setting aside sizes with no open detail. GenerationBonsLivraison
 * emits movement inserts and order, price, cost and plan updates per order. Finally the used
 * quantities are written back to reccode.qte_m and the transaction is committed, or rolled back on
 * any exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using RepGestionSQL;
using RepCommon;
using RepGestionBase.Replication;
using static RepCommon.Constantes;
using IOLicence;


namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// All state passes between phases through instance fields, so the methods rely on the order
    /// Run uses: Lecture, then TraitementCB for each barcode, then GenerationBonsLivraison, then
    /// the reccode write-back.
    /// </summary>
    public class MAJRecCdeBar : MAJGenericPrix
    {
        /// <summary>
        /// Args is split on single spaces. The first token is the entrecbar number and the second
        /// is the force flag. With fewer than two tokens, reading tbArgs[1] throws
        /// IndexOutOfRangeException before anything is set.
        /// </summary>
        protected override void SetParams(string Args)
        {
            string[] tbArgs = Args.Split(' ');
            // The test ignores case, so "ON" or "On" also force. Any other second token, including
            // the empty token produced by a double space, turns forcing off.
            if (tbArgs[1].ToLower() == "on")
            {
                _ForceMaj = true;
            }
            else
            {
                _ForceMaj = false;
            }

            // The round trip through Int64 throws on a non-numeric token and normalises the text,
            // so "007" is stored as "7" before it is formatted into Lecture's SQL.
            _NoEntRecBar = Convert.ToString(Convert.ToInt64(tbArgs[0]));
        }

        public override IOLicence.CSTRights[] NeedRights()
        {
            return new CSTRights[] { CSTRights.REPGESTION_BASE_UTILITAIRE_MAJRECCDEBAR };
        }

        public override String GetTraitmentName()
        {
            return LoadResources.LoadPack.Translate("Mise à jour de fichier de réception sur commandes");
        }

        /// <summary>
        /// Exceptions thrown inside the try are logged with their full text and trigger RollBack
        /// instead of propagating. Completion is logged and the log summary is returned in both
        /// cases, so a failure shows only as the logged errors.
        /// </summary>
        protected override TemplateObjet.API.ULogInfo Run()
        {
            using (_ContexteReplicateur.UseLog("MAJ-RCDE", true, true))
            {
                var ulog = _ContexteReplicateur.Logs;
                ulog.Info(LoadResources.LoadPack.Translate("Mise à jour du fichier réception sur commandes"));

                try
                {
                    // The transaction is opened before Lecture and before any batch is sent, and
                    // Commit or RollBack below ends it.
                    _ContexteReplicateur.Transaction(true);

                    // Lecture must come first because it fills _CodesBarres, _CritTailleCde and
                    // _EntCdes, which TraitementCB reads. Order details fill up as barcodes are
                    // processed, so a barcode handled earlier takes the earliest open details of
                    // its criterion and size first.
                    Lecture();
                    foreach (string cb in _CodesBarres.Keys)
                    {
                        TraitementCB(cb);
                    }
                    // GenerationBonsLivraison adds every allocated quantity into _Qte_Used, so it
                    // must run before the reccode loop below reads that dictionary.
                    if (_CodesBarres.Count > 0)
                    {
                        GenerationBonsLivraison();
                    }
                    else
                    {
                        ulog.Info(LoadResources.LoadPack.Translate("Aucun code barres à traiter."));
                    }

                    // MAJ Reccode
                    var insreccode = new Instructions();
                    // _Qte_Used is filled only for processed barcodes, so nothing is
                    // written when no barcode was processed.
                    foreach (var entry in _Qte_Used)
                    {
                        // Writes the used quantity accumulated for each reccode row into
                        // qte_m.
                        insreccode.Add(new InsUpdateMagic("reccode", new Field[] { new Field("qte_m", entry.Value) }, entry.Key));
                    }
                    // Only a non-empty batch is sent, with the same _LignesBlocInstructions value
                    // as every other batch in this class.
                    if (insreccode.Count > 0)
                    {
                        _ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, insreccode);
                    }

                    // Affichage log bons de réception créés
                    var arr_ident_entmvt = _ContexteReplicateur.Commit().ReturnNo_Internes("entmvt");
                    // Commit returns the internal numbers of the entmvt rows inserted in this
                    // transaction. The query reads back each movement's code and collection label,
                    // plus the linked order's code and label when an order row joins, and logs one
                    // message per returned row.
                    string sql = string.Format(@"SELECT entmvt.code_ent, c1.libelle, entcde.code_ent , c2.libelle " +
                                             "  FROM entmvt " +
                                             "LEFT JOIN collection AS c1 USING(no_collection) " +
                                             "LEFT JOIN entcde on(entcde.no_entcde = entmvt.no_entcde or entmvt.no_entcde is null) " +
                                             "LEFT JOIN collection AS c2 ON(entcde.no_collection = c2.no_collection) " +
                                             "WHERE no_entmvt in({0})", StringSQL.GenerationIN(arr_ident_entmvt));
                    string no_bon = "";
                    _ContexteReplicateur.SQLReader(sql, delegate (SQLReaderResult data)
                    {
                        no_bon = ProcedureFormatage.PCode(
                                    _ContexteReplicateur.UserParams,
                                    null,
                                    data.DataReader.GetString(0));
                        // Column 2 is entcde.code_ent from the LEFT JOIN. When it is NULL the
                        // receipt is logged without an order; otherwise the order's formatted code
                        // and its collection label are appended.
                        if (data.DataReader.IsDBNull(2))
                        {
                            ulog.Info(LoadResources.LoadPack.StringFormat("Bon réception n° {0} {1} créé.",
                                ProcedureFormatage.PCode(
                                _ContexteReplicateur.UserParams,
                                null,
                                data.DataReader.GetInt64(0)),
                                data.DataReader.GetString(1)));
                        }
                        else
                        {
                            ulog.Info(LoadResources.LoadPack.StringFormat("Bon réception n° {0} {1} créé, lié à la commande {2} {3}.",
                                ProcedureFormatage.PCode(
                                _ContexteReplicateur.UserParams,
                                null,
                                data.DataReader.GetInt64(0)),
                                data.DataReader.GetString(1),
                                ProcedureFormatage.PCode(
                                _ContexteReplicateur.UserParams,
                                null,
                                data.DataReader.GetInt64(2)),
                                data.DataReader.GetString(3)));
                        }
                    });
                }
                catch (Exception exc)
                {
                    // RollBack discards every batch sent since Transaction(true). The error text
                    // goes into the same log that Run returns.
                    ulog.Error(LoadResources.LoadPack.Translate("Annulation de la mise à jour"));
                    ulog.Error(exc.ToString());
                    _ContexteReplicateur.RollBack();
                }

                // Reached after both a commit and a rollback.
                ulog.Info(LoadResources.LoadPack.Translate("Mise à jour terminée"));

                return TemplateObjet.API.SUlogInfo.GetUlogInfo(ulog);
            }
        }

        /// <summary>
        /// Runs four queries filtered on _NoEntRecBar through SQLReader, with one callback per row.
        /// They fill _EnteteCB and _UseCdeMags from the header, _No_Marques_Possibles from the
        /// linked suppliers, _EntCdes and _CritTailleCde from the open order details, and
        /// _CodesBarres and _Qte_Used from the scanned codes. The header must load before the
        /// orders, which use CoefPA. The brands must load before the codes, which are checked
        /// against them.
        /// </summary>
        private void Lecture()
        {
            var ulog = _ContexteReplicateur.Logs;

            //** ENTETE DE RECEPTION **/

            StringBuilder sb_sqlent = new StringBuilder();
            // The LEFT JOIN on lienrecbar yields one row per linked order, or a single row with
            // NULL order columns when none is linked. The callback runs for each row, so with
            // several orders the order-side values of the last row are the ones kept.
            sb_sqlent.Append("SELECT e.date AS e_date, e.no_magasin AS e_no_magasin, e.no_collection AS e_no_collection, e.libelle AS e_libelle, ");
            sb_sqlent.Append("e.coef_pa AS e_coef_pa, e.flag AS e_flag, et.libelle AS et_libelle, m.no_double_monnaie AS m_no_double_monnaie, et.no_entcde AS et_no_entcde ");
            sb_sqlent.Append("FROM entrecbar AS e ");
            sb_sqlent.Append("LEFT JOIN lienrecbar AS l ON (e.no_entrecbar = l.no_entrecbar) ");
            sb_sqlent.Append("LEFT JOIN entcde AS et ON (l.no_entcde = et.no_entcde) ");
            sb_sqlent.Append("LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) ");
            // SetParams has already reduced _NoEntRecBar to a plain integer string before it is
            // formatted into the quoted literal.
            sb_sqlent.AppendFormat("WHERE e.no_entrecbar = '{0}'", _NoEntRecBar);

            //** MARQUES POSSIBLES **/

            StringBuilder sb_sqlmarques = new StringBuilder();
            // Brands come from lienfourmarque for the supplier of each linked order, and DISTINCT
            // drops repeats when several orders share a supplier. A scanned code whose model brand
            // is absent from this list is skipped in the code callback.
            sb_sqlmarques.Append("SELECT DISTINCT lfm.no_marque AS lfm_no_marque ");
            sb_sqlmarques.Append("FROM entrecbar AS e ");
            sb_sqlmarques.Append("LEFT JOIN lienrecbar AS l ON (e.no_entrecbar = l.no_entrecbar) ");
            sb_sqlmarques.Append("LEFT JOIN entcde AS ent ON (l.no_entcde = ent.no_entcde) ");
            sb_sqlmarques.Append("LEFT JOIN lienfourmarque AS lfm ON (lfm.no_fournisseur = ent.no_fournisseur) ");
            sb_sqlmarques.AppendFormat("WHERE e.no_entrecbar = '{0}'", _NoEntRecBar);

            //** COMMANDES **/

            StringBuilder sb_sqlcdes = new StringBuilder();
            // The c.pm column from the line's criterion decides later whether prices and average
            // cost are handled per article and size or per criterion.
            sb_sqlcdes.Append("SELECT ent.no_entcde AS ent_no_entcde, ent.no_fournisseur AS ent_no_fournisseur, ent.no_magasin AS ent_no_magasin, ");
            sb_sqlcdes.Append("lig.no_ligcde AS lig_no_ligcde, lig.no_critmod AS lig_no_critmod, det.no_detcde AS det_no_detcde, a.no_article AS a_no_article, ");
            sb_sqlcdes.Append("a.no_libtaille AS a_no_libtaille, det.qt_cde AS det_qt_cde, det.qt_liv AS det_qt_liv, det.qt_ann AS det_qt_ann, ");
            sb_sqlcdes.Append("det.pa AS det_pa, det.pa_hc AS det_pa_hc, det.pa2 AS det_pa2, det.pa_hc2 AS det_pa_hc2, det.pv AS det_pv, det.pv2 AS det_pv2, ");
            sb_sqlcdes.Append("det.taxe1 AS det_taxe1, det.taxe2 AS det_taxe2, ent.no_collection AS ent_no_collection, ent.date_ent AS ent_date_ent, c.pm as pm ");
            sb_sqlcdes.Append("FROM entrecbar AS e ");
            sb_sqlcdes.Append("LEFT JOIN lienrecbar AS l ON (e.no_entrecbar = l.no_entrecbar) ");
            sb_sqlcdes.Append("LEFT JOIN entcde AS ent ON (l.no_entcde = ent.no_entcde) ");
            sb_sqlcdes.Append("LEFT JOIN ligcde AS lig ON (lig.no_entcde = ent.no_entcde) ");
            sb_sqlcdes.Append("LEFT JOIN detcde AS det ON (lig.no_ligcde = det.no_ligcde) ");
            sb_sqlcdes.Append("LEFT JOIN article AS a ON (det.no_article = a.no_article) ");
            sb_sqlcdes.Append("LEFT JOIN critmod AS c ON (c.no_critmod = lig.no_critmod) ");
            // Only details with an open ordered quantity (qt_cde - qt_ann > 0) are kept. qt_liv is
            // not filtered, so fully delivered details still appear and can receive over-delivery.
            // Because WHERE tests det columns, rows where the LEFT JOINs found no line or detail
            // drop out. Sorting on lig.date_liv puts each per-key list in _CritTailleCde in order
            // from earliest to latest requested delivery.
            sb_sqlcdes.AppendFormat("WHERE e.no_entrecbar = '{0}' AND (det.qt_cde - det.qt_ann > 0) ", _NoEntRecBar);
            sb_sqlcdes.Append("ORDER BY lig.date_liv ASC");

            //** CODES BARRES **/

            StringBuilder sb_sqlcodes = new StringBuilder();
            // cpt counts the code rows that have the same code and pass the ConditionCode filter.
            // A count above one makes the callback skip the row with a warning.
            sb_sqlcodes.Append("SELECT t.no_reccode AS t_no_reccode, t.code AS t_code, t.qte_d AS t_qte_d, t.qte_m AS t_qte_m, t.pa AS t_pa, t.pv AS t_pv, ");
            sb_sqlcodes.AppendFormat("cc.no_critmod AS cc_no_critmod, cc.no_libtaille AS cc_no_libtaille, c.code AS c_code, mod.no_marque AS mod_no_marque, c.type, mod.code_modele, n1.libelle AS niv1, n2.libelle AS niv2, n3.libelle AS niv3, n4.libelle AS niv4, lt.libelle AS taille, (SELECT COUNT(*) FROM code AS c1 WHERE c1.code = c.code AND ({0})) AS cpt, crit.pm AS cc_pm ", ConditionCode.RetourWhereArticle("c1"));
            sb_sqlcodes.Append("FROM reccode AS t ");
            sb_sqlcodes.Append("LEFT JOIN entrecbar AS entt ON (entt.no_entrecbar = t.no_entrecbar) ");
            // A scanned code joins a code row either exactly under the article filter or, for code
            // rows of type 2, after its last character is dropped. For example, a scan of "12345"
            // also joins a type 2 code "1234".
            sb_sqlcodes.AppendFormat("LEFT JOIN code AS c ON ((c.code = t.code AND {0})  or (c.code = substr(t.code ,1 , length(btrim(t.code)) - 1) and c.type = 2)) ", ConditionCode.RetourWhereArticle("c"));
            sb_sqlcodes.Append("LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) ");
            sb_sqlcodes.Append("LEFT JOIN critmod AS crit ON (crit.no_critmod = cc.no_critmod) ");
            sb_sqlcodes.Append("LEFT JOIN niveau1 AS n1 ON (n1.no_niveau1 = crit.no_niveau1) ");
            sb_sqlcodes.Append("LEFT JOIN niveau2 AS n2 ON (n2.no_niveau2 = crit.no_niveau2) ");
            sb_sqlcodes.Append("LEFT JOIN niveau3 AS n3 ON (n3.no_niveau3 = crit.no_niveau3) ");
            sb_sqlcodes.Append("LEFT JOIN niveau4 AS n4 ON (n4.no_niveau4 = crit.no_niveau4) ");
            sb_sqlcodes.Append("LEFT JOIN libtaille AS lt ON (lt.no_libtaille = cc.no_libtaille) ");
            sb_sqlcodes.Append("LEFT JOIN modele AS mod ON (mod.no_modele = crit.no_modele) ");
            // Quarantined rows are never read. Without the force flag only rows with maj 0 or 1
            // are taken; with it, every non-quarantined row of the file is read again.
            sb_sqlcodes.AppendFormat("WHERE t.no_entrecbar = '{0}' AND t.quarantaine = '0' ", _NoEntRecBar);
            if (!_ForceMaj)
            {
                sb_sqlcodes.AppendFormat("AND ( t.maj = '{0}' OR t.maj = '{1}' ) ", 0, 1);
            }
            // Rows of the same criterion and size arrive together.
            sb_sqlcodes.Append("ORDER BY cc.no_critmod, cc.no_libtaille");

            string LibelleFichier = "";
            string LibelleReception = "";

            _ContexteReplicateur.SQLReader(sb_sqlent.ToString(), delegate (SQLReaderResult data)
            {
                LibelleFichier = data.DataReader.GetString(data.DataReader.GetOrdinal("e_libelle"));
                LibelleReception = data.DataReader.GetString(data.DataReader.GetOrdinal("et_libelle"));
                _EnteteCB.Date = data.DataReader.GetDateTime(data.DataReader.GetOrdinal("e_date"));
                _EnteteCB.No_Magasin = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_magasin"));
                // A header without a store sets _UseCdeMags, so GenerationBonsLivraison delivers
                // each order to that order's own store instead of one common store.
                if (_EnteteCB.No_Magasin == null)
                {
                    _UseCdeMags = true;
                }
                // A NULL collection falls back to the user's default collection, which
                // CreateEntMvt and the movement side of the plan both use.
                if (data.DataReader.IsDBNull(data.DataReader.GetOrdinal("e_no_collection")))
                {
                    _EnteteCB.No_Collection = _ContexteReplicateur.UserParams.LocalComportement.CollectionDefaut;
                }
                else
                {
                    _EnteteCB.No_Collection = data.DataReader.GetString(data.DataReader.GetOrdinal("e_no_collection"));
                }
                _EnteteCB.Libelle = LibelleFichier;
                // CoefPA must be set here, before the order query runs, because that query's
                // callback multiplies pa_hc by it.
                _EnteteCB.CoefPA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("e_coef_pa"));
                _EnteteCB.Type = (OpRec)data.DataReader.GetInt32(data.DataReader.GetOrdinal("e_flag"));
                // The "%nil%" marker is stored when the store has no second currency; CreateEntMvt
                // writes it into no_double_monnaie as is.
                if (data.DataReader.IsDBNull(data.DataReader.GetOrdinal("m_no_double_monnaie")))
                {
                    _EnteteCB.No_Double_Monnaie = "%nil%";
                }
                else
                {
                    _EnteteCB.No_Double_Monnaie = data.DataReader.GetString(data.DataReader.GetOrdinal("m_no_double_monnaie"));
                }
                _EnteteCB.No_EntCde = data.DataReader.GetString(data.DataReader.GetOrdinal("et_no_entcde"));
                // The header flag gives the operation type. A supplier return creates
                // Retour_Fournisseur movements, and every other value creates
                // Reception_Sur_Commande movements.
                if (_EnteteCB.Type == OpRec.Retour_Fournisseur)
                {
                    _EnteteCB.TypeMvt = TypeMvt.Retour_Fournisseur;
                }
                else
                {
                    _EnteteCB.TypeMvt = TypeMvt.Reception_Sur_Commande;
                }
                // The reception label comes from the LEFT JOINed order, so when no order is linked
                // the code treats it as null and logs the shorter message.
                if (LibelleReception != null)
                {
                    ulog.Info(LoadResources.LoadPack.StringFormat("Mise à jour du fichier «{0}», concernant la réception «{1}»...", LibelleFichier, LibelleReception));
                }
                else
                {
                    ulog.Info(LoadResources.LoadPack.StringFormat("Mise à jour du fichier «{0}»...", LibelleFichier));
                }
            });

            // Only this list is cleared before loading; each scanned row's model brand is tested
            // against it.
            _No_Marques_Possibles.Clear();
            _ContexteReplicateur.SQLReader(sb_sqlmarques.ToString(), delegate (SQLReaderResult data)
            {
                _No_Marques_Possibles.Add(data.DataReader.GetString(data.DataReader.GetOrdinal("lfm_no_marque")));
            });

            _ContexteReplicateur.SQLReader(sb_sqlcdes.ToString(), delegate (SQLReaderResult data)
            {
                string no_entcde = data.DataReader.GetString(data.DataReader.GetOrdinal("ent_no_entcde"));
                // Each row is one order detail. The order and the line are created on their first
                // row and reused afterwards, so _EntCdes holds order, then line, then detail
                // without duplicates.
                if (!_EntCdes.ContainsKey(no_entcde))
                {
                    _EntCdes.Add(no_entcde, new _EntCde(data.DataReader.GetString(data.DataReader.GetOrdinal("ent_no_fournisseur")),
                                                        data.DataReader.GetString(data.DataReader.GetOrdinal("ent_no_magasin")),
                                                        data.DataReader.GetString(data.DataReader.GetOrdinal("ent_no_collection")),
                                                        data.DataReader.GetDateTime(data.DataReader.GetOrdinal("ent_date_ent"))));
                }

                string no_ligcde = data.DataReader.GetString(data.DataReader.GetOrdinal("lig_no_ligcde"));
                if (!_EntCdes[no_entcde].Lignes.ContainsKey(no_ligcde))
                {
                    _EntCdes[no_entcde].Lignes.Add(no_ligcde, new _LigCde());
                    _EntCdes[no_entcde].Lignes[no_ligcde].No_Critmod = data.DataReader.GetString(data.DataReader.GetOrdinal("lig_no_critmod"));
                    _EntCdes[no_entcde].Lignes[no_ligcde].Pm = data.DataReader.GetBoolean(data.DataReader.GetOrdinal("pm"));
                }

                string no_detcde = data.DataReader.GetString(data.DataReader.GetOrdinal("det_no_detcde"));
                // A detail is registered once, and a repeated no_detcde is ignored so its
                // quantities are not counted twice in _CritTailleCde.
                if (no_detcde != null && !_EntCdes[no_entcde].Lignes[no_ligcde].Details.ContainsKey(no_detcde))
                {
                    _EntCdes[no_entcde].Lignes[no_ligcde].Details.Add(no_detcde, new _DetCde());
                    _DetCde detCde = _EntCdes[no_entcde].Lignes[no_ligcde].Details[no_detcde];
                    detCde.No_Article = data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_article"));
                    detCde.No_LibTaille = data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_libtaille"));
                    detCde.Qt_Cde = data.DataReader.GetInt32(data.DataReader.GetOrdinal("det_qt_cde"));
                    detCde.Qt_Liv = data.DataReader.GetInt32(data.DataReader.GetOrdinal("det_qt_liv"));
                    detCde.Qt_Ann = data.DataReader.GetInt32(data.DataReader.GetOrdinal("det_qt_ann"));
                    // With a purchase coefficient other than 1, PA is recomputed from the pre-cost
                    // price. For example, pa_hc 10.00 with CoefPA 1.25 gives PA 12.50. With
                    // exactly 1 the stored pa is used unchanged, and PA2 follows the same rule
                    // from pa_hc2.
                    if (_EnteteCB.CoefPA != 1)
                    {
                        detCde.PA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pa_hc")) * _EnteteCB.CoefPA;
                    }
                    else
                    {
                        detCde.PA = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pa"));
                    }
                    detCde.PAHC = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pa_hc"));
                    if (_EnteteCB.CoefPA != 1)
                    {
                        detCde.PA2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pa_hc2")) * _EnteteCB.CoefPA;
                    }
                    else
                    {
                        detCde.PA2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pa2"));
                    }
                    detCde.PAHC2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pa_hc2"));
                    detCde.PV = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pv"));
                    detCde.PV2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_pv2"));
                    detCde.Taxe1 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_taxe1"));
                    detCde.Taxe2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("det_taxe2"));

                    // Details are indexed by criterion and size so TraitementCB can find every
                    // open detail of a scanned article across all linked orders. The index holds
                    // the same _DetCde objects as the tree, so quantities written through one are
                    // visible through the other.
                    CritTailleIndex key = new CritTailleIndex(_EntCdes[no_entcde].Lignes[no_ligcde].No_Critmod, detCde.No_LibTaille);
                    if (_CritTailleCde.ContainsKey(key))
                    {
                        _CritTailleCde[key].Add(detCde);
                    }
                    else
                    {
                        List<_DetCde> lstDetCde = new List<_DetCde>();
                        lstDetCde.Add(_EntCdes[no_entcde].Lignes[no_ligcde].Details[no_detcde]);
                        _CritTailleCde.Add(key, lstDetCde);
                    }
                }
            });

            _ContexteReplicateur.SQLReader(sb_sqlcodes.ToString(), delegate (SQLReaderResult data)
            {
                // A code matched more than once under the article filter is skipped entirely with
                // a warning naming the model, its levels and size; none of its quantity is
                // received.
                if (data.DataReader.GetInt32(data.DataReader.GetOrdinal("cpt")) > 1)
                {
                    ulog.Warning(LoadResources.LoadPack.StringFormat("Code {0} de type doublon du modèle {1} {2} {3} n'est pas supporté par le programme de mise à jour",
                        data.DataReader.GetString(data.DataReader.GetOrdinal("c_code")).Trim(),
                        data.DataReader.GetString(data.DataReader.GetOrdinal("code_modele")).ToUpper(),
                        TemplateObjet.API.FormatString.SansChaineVide(new string[] {
                            data.DataReader.GetString(data.DataReader.GetOrdinal("niv1")),
                            data.DataReader.GetString(data.DataReader.GetOrdinal("niv2")),
                            data.DataReader.GetString(data.DataReader.GetOrdinal("niv3")),
                            data.DataReader.GetString(data.DataReader.GetOrdinal("niv4")) }),
                        data.DataReader.GetString(data.DataReader.GetOrdinal("taille")).ToUpper()));
                    return;
                }

                string no_reccode = data.DataReader.GetString(data.DataReader.GetOrdinal("t_no_reccode"));
                string cb = data.DataReader.GetString(data.DataReader.GetOrdinal("t_code"));
                string no_critmod = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_critmod"));
                bool pm = data.DataReader.GetBoolean(data.DataReader.GetOrdinal("cc_pm"));
                string no_libtaille = data.DataReader.GetString(data.DataReader.GetOrdinal("cc_no_libtaille"));
                string code = data.DataReader.GetString(data.DataReader.GetOrdinal("c_code"));
                int qte_d = data.DataReader.GetInt32(data.DataReader.GetOrdinal("t_qte_d"));
                int qte_m = data.DataReader.GetInt32(data.DataReader.GetOrdinal("t_qte_m"));

                // code comes from the LEFT JOIN on code, so it is null when neither the exact
                // match nor the shortened match found a row.
                if (code == null)
                {
                    ulog.Warning(LoadResources.LoadPack.StringFormat("Le code barres «{0}» est inexistant dans la base", cb));
                    return;
                }
                if (!_No_Marques_Possibles.Contains(data.DataReader.GetString(data.DataReader.GetOrdinal("mod_no_marque"))))
                {
                    ulog.Warning(LoadResources.LoadPack.StringFormat("Le fournisseur de cette commande ne peut livrer l'article ayant le code barres «{0}»", cb));
                    return;
                }

                // Rows of the same scanned barcode share one DetReception, whose criterion, size
                // and pm come from the first row seen. Each row then adds one quantity entry.
                DetReception detReception;
                if (!_CodesBarres.ContainsKey(cb))
                {
                    detReception = new DetReception(no_critmod, no_libtaille, pm);
                    _CodesBarres.Add(cb, detReception);
                }
                else
                {
                    detReception = _CodesBarres[cb];
                }

                // With the force flag the whole declared quantity qte_d is offered and _Qte_Used
                // is not seeded, so qte_m ends up holding only what this run allocates. Otherwise
                // qte_d - qte_m is offered and qte_m is recorded as the starting total. For
                // example, qte_d 5 and qte_m 2 offer 3, and if all 3 are used, _Qte_Used reaches
                // 5.
                if (_ForceMaj)
                {
                    detReception.Qtes.Add(new DetReceptionQte(qte_d, no_reccode,
                                                              data.DataReader.GetDecimal(data.DataReader.GetOrdinal("t_pa")),
                                                              data.DataReader.GetDecimal(data.DataReader.GetOrdinal("t_pv"))));
                }
                else
                {
                    _Qte_Used[no_reccode] = qte_m;
                    detReception.Qtes.Add(new DetReceptionQte(qte_d - qte_m, no_reccode,
                                                              data.DataReader.GetDecimal(data.DataReader.GetOrdinal("t_pa")),
                                                              data.DataReader.GetDecimal(data.DataReader.GetOrdinal("t_pv"))));
                }
            });
        }

        /// <summary>
        /// Adds one entmvt insert to ins and returns its MagicField. Line inserts take that field
        /// as their link to the header, and the final maj update targets it. maj starts as
        /// OpMaj.En_Cours and is changed only after every line of the header has been sent.
        /// </summary>
        private RepGestionBase.Replication.MagicField CreateEntMvt(String No_EntCde, string no_mag_a_livrer, _EntCde enteteCde, Instructions ins)
        {
            MagicField mf_entmvt = new MagicField("no_entmvt");

            InsInsertMagic insInsertMagic = new InsInsertMagic("entmvt",
                                                                new Field[] {
                                                                mf_entmvt,
                                                                new Field("no_entcde", No_EntCde),
                                                                new Field("no_collection", _EnteteCB.No_Collection),
                                                                new Field("no_magasin", no_mag_a_livrer),
                                                                new Field("no_double_monnaie", _EnteteCB.No_Double_Monnaie == null ? "%nil%" : _EnteteCB.No_Double_Monnaie),
                                                                new Field("no_fournisseur", enteteCde.No_Fournisseur),
                                                                new Field("libelle", _EnteteCB.Libelle),
                                                                new Field("date_ent", _EnteteCB.Date),
                                                                new Field("flag_type", ((int)_EnteteCB.TypeMvt).ToString()),
                                                                new Field("coef_pa", _EnteteCB.CoefPA),
                                                                new Field("maj", Convert.ToInt32(OpMaj.En_Cours)),
                                                                new Field("flag", ((int)_EnteteCB.Type).ToString()) },
                                                                new AutoCalCul[] {
                                                                new AutoCode("code_ent", "no_collection"),
                                                                new AutoMulti("entmulti") });

            ins.Add(insInsertMagic);

            return mf_entmvt;
        }

        /// <summary>
        /// Runs after TraitementCB has filled UsedQtes on order details and _CriteresRestants. If
        /// the absolute used quantities total zero, it only logs that nothing is to be delivered.
        /// Otherwise it walks each order and emits, per line, a ligmvt, its detmvt rows, and order,
        /// price, cost and plan instructions. An order's entmvt is created only when one of its
        /// lines produced instructions. Leftover criteria then go under a default header, and
        /// finally each created header gets maj 2.
        /// </summary>
        private void GenerationBonsLivraison()
        {
            var ulog = _ContexteReplicateur.Logs;

            /** BEGIN TEST QTES **/

            List<MagicField> mf_entmvts = new List<MagicField>();

            // Test quantité vide
            int qt_to_livrer = 0;
            // Math.Abs counts positive and negative quantities alike, so +2 and -2 total 4 rather
            // than 0. Leftover criteria are totalled only when the orders give zero, since any
            // non-zero amount is enough to proceed.
            foreach (var eRef in _EntCdes.Values)
            {
                foreach (var lRef in eRef.Lignes.Values)
                {
                    foreach (var dRef in lRef.Details.Values)
                    {
                        foreach (DetReceptionUsedQte uqRef in dRef.UsedQtes)
                        {
                            qt_to_livrer += Math.Abs(uqRef.UsedQte);
                        }
                    }
                }
            }
            if (qt_to_livrer == 0)
            {
                foreach (KeyValuePair<string, MAJRecCdeBar.DetRestant> cRef in _CriteresRestants)
                {
                    foreach (KeyValuePair<string, List<MAJRecCdeBar.DetReceptionUsedQte>> uqRef in cRef.Value.ListUQDetails)
                    {
                        foreach (MAJRecCdeBar.DetReceptionUsedQte qtRef in uqRef.Value)
                        {
                            qt_to_livrer += Math.Abs(qtRef.UsedQte);
                        }
                    }
                }
            }

            /** END TEST QTES **/

            if (qt_to_livrer != 0)
            {
                // The first header created and its store are remembered; leftover criteria that no
                // order line takes are attached to them later.
                MagicField mf_defaultEnt = null;
                string defaultNoMagasin = "";
                Instructions ins = new Instructions();

                /** CREATION ENTMVT + INSERT DES DETAILS SUR LES COMMANDES PROVENANT DES AUTRES MAGASINS **/

                foreach (var entry in _EntCdes)
                {
                    String No_EntCde = entry.Key;
                    _EntCde enteteCde = entry.Value;

                    MagicField mf_entmvt = null;
                    string no_mag_a_livrer;
                    // Deliveries go to each order's own store when the receipt header had none,
                    // and otherwise all go to the header's store.
                    if (_UseCdeMags)
                    {
                        no_mag_a_livrer = enteteCde.No_Magasin;
                    }
                    else
                    {
                        no_mag_a_livrer = _EnteteCB.No_Magasin;
                    }

                    /** CREATION ENTETE + VERIF COHERENCE DES TAILLES **/

                    foreach (string no_ligcde in enteteCde.Lignes.Keys)
                    {
                        // Plan entries for this line: ntLst_fromEnt takes negative quantities
                        // booked against the order, and ntLst_fromCde takes positive quantities
                        // booked against the movement.
                        List<InstPlantAchat.NiveauTaille> ntLst_fromEnt = new List<InstPlantAchat.NiveauTaille>();
                        List<InstPlantAchat.NiveauTaille> ntLst_fromCde = new List<InstPlantAchat.NiveauTaille>();

                        _LigCde ligneCde = enteteCde.Lignes[no_ligcde];
                        MagicField mf_ligmvt = new MagicField("no_ligmvt");

                        // The ligmvt insert is built now but added to ins only if the line yields
                        // instructions. Its entmvt link field is appended later because the header
                        // is created lazily.
                        InsInsertMagic insInsertMagic = new InsInsertMagic("ligmvt",
                                                                            new Field[] {
                                                                            mf_ligmvt,
                                                                            new Field("no_critmod", ligneCde.No_Critmod),
                                                                            new Field("no_ligcde", no_ligcde) },
                                                                            new AutoCalCul[] {
                                                                            new AutoCode("code_ligne", "no_entmvt"),
                                                                            new AutoMulti("ligmulti") });



                        // ins2 collects this line's detail, order, price and plan instructions so
                        // they are added after the ligmvt insert they depend on.
                        Instructions ins2 = new Instructions();
                        int qteLiveTotal = 0;
                        decimal PA_DetCde = default(decimal);
                        decimal PV_DetCde = default(decimal);
                        decimal PAHC_DetCde = default(decimal);
                        bool detLivre = false;
                        foreach (string no_detcde in ligneCde.Details.Keys)
                        {
                            _DetCde detCde = ligneCde.Details[no_detcde];
                            int qteLive = 0;
                            // Each allocated part is added to its reccode's running total in
                            // _Qte_Used, on top of the qte_m seeded by Lecture when not forcing.
                            foreach (DetReceptionUsedQte uqRef in detCde.UsedQtes)
                            {
                                if (_Qte_Used.ContainsKey(uqRef.No_RecCode))
                                {
                                    _Qte_Used[uqRef.No_RecCode] += uqRef.UsedQte;
                                }
                                else
                                {
                                    _Qte_Used.Add(uqRef.No_RecCode, uqRef.UsedQte);
                                }
                                qteLive += uqRef.UsedQte;
                            }

                            //** MODIFICATION DE LA COMMANDE ET CREATION DU MOUVEMENT ARTICLE **/

                            if (qteLive != 0 && detCde.UsedQtes.Count != 0)
                            {
                                // After TraitementCB, Qt_Liv held the quantity delivered before
                                // plus this allocation. It is overwritten with this run's quantity
                                // because CreateDetMvt writes Qt_Liv as the movement's qt_liv. For
                                // example, 4 already delivered and 3 allocated gives 7, which is
                                // reset here to 3.
                                detCde.Qt_Liv = qteLive;
                                qteLiveTotal += qteLive;
                                detLivre = true;
                                // The prices of the line's last delivered detail are kept for the
                                // price update, the average-cost update and the leftover sizes
                                // below.
                                PA_DetCde = detCde.PA;
                                PV_DetCde = detCde.PV;
                                PAHC_DetCde = detCde.PAHC;

                                MagicField mf_detmvt = new MagicField("no_detmvt");
                                // PA_DetCde is passed by reference; CreateDetMvt changes it only
                                // when it has to take prices from an article, which cannot happen
                                // here because a detail is passed.
                                var inst = CreateDetMvt(no_mag_a_livrer, enteteCde, ligneCde, detCde, ref PA_DetCde, mf_ligmvt, mf_detmvt);
                                // The order update carries the MagicID of the detmvt created just
                                // above, so it is added to ins2 after that detmvt's instructions.
                                InstMajCde instMajCde = new InstMajCde(no_detcde, qteLive, 0, mf_detmvt.MagicID, true);

                                ins2.Add(inst);
                                ins2.Add(instMajCde);

                                // The same quantity is booked twice in the plan, each time with an
                                // amount of PA times quantity. With qteLive 3 and PA 12.50, the
                                // order side gets -3 and -37.50 and the movement side gets 3 and
                                // 37.50. An entry with a zero amount, for example from a zero PA,
                                // is left out.
                                InstPlantAchat.NiveauTaille nt = new InstPlantAchat.NiveauTaille();
                                nt.No_LibTaille = detCde.No_LibTaille;
                                nt.Qte = -qteLive;
                                nt.PA = nt.Qte * detCde.PA;
                                if (nt.Qte != 0 && nt.PA != 0)
                                {
                                    ntLst_fromEnt.Add(nt);
                                }

                                nt = new InstPlantAchat.NiveauTaille();
                                nt.No_LibTaille = detCde.No_LibTaille;
                                nt.Qte = qteLive;
                                nt.PA = nt.Qte * detCde.PA;
                                if (nt.Qte != 0 && nt.PA != 0)
                                {
                                    ntLst_fromCde.Add(nt);
                                }
                            }
                        }

                        /** PRISE EN COMPTE DES QTES RESTANTES POUR CRIT+TAILLE INEXISTANTS **/

                        if (_CriteresRestants.ContainsKey(ligneCde.No_Critmod))
                        {
                            // Scanned sizes of this line's criterion that had no open order detail
                            // are delivered under this same line. The criterion is removed
                            // afterwards, so a later line with the same criterion and the
                            // default-header pass below do not deliver them again.
                            _DetCde saveDetCde = null;
                            // Such sizes reuse the line's last delivered prices unless the
                            // criterion is per-store costed or the line has no delivered detail. In those
                            // cases CreateDetMvt takes prices from the articles.
                            if (!ligneCde.Pm && detLivre)
                            {
                                saveDetCde = new _DetCde();
                                saveDetCde.PA = PA_DetCde;
                                saveDetCde.PAHC = PAHC_DetCde;
                                saveDetCde.PV = PV_DetCde;
                            }

                            foreach (var bRef in _CriteresRestants[ligneCde.No_Critmod].ListUQDetails)
                            {
                                // Quantities of each size are summed over their reccode rows,
                                // skipping zeros. A size whose sum is 0 gets no detmvt, but its
                                // non-zero parts still count in _Qte_Used and qteLiveTotal.
                                int total = 0;
                                foreach (DetReceptionUsedQte uqRef in bRef.Value)
                                {
                                    if (uqRef.UsedQte != 0)
                                    {
                                        if (_Qte_Used.ContainsKey(uqRef.No_RecCode))
                                        {
                                            _Qte_Used[uqRef.No_RecCode] += uqRef.UsedQte;
                                        }
                                        else
                                        {
                                            _Qte_Used.Add(uqRef.No_RecCode, uqRef.UsedQte);
                                        }
                                        total += uqRef.UsedQte;
                                        qteLiveTotal += uqRef.UsedQte;
                                    }
                                }
                                if (total != 0)
                                {
                                    MagicField mf_detmvt = new MagicField("no_detmvt");
                                    // When saveDetCde is null, CreateDetMvt sets PA_DetCde through
                                    // ref to the article's PA, and the average-cost update below
                                    // then uses it.
                                    ins2.Add(CreateDetMvt(no_mag_a_livrer, ligneCde.No_Critmod, bRef.Key, total, saveDetCde, ligneCde.Pm, ref PA_DetCde, mf_ligmvt, mf_detmvt));
                                }
                            }
                            _CriteresRestants.Remove(ligneCde.No_Critmod); // Nettoyage Critere déjà traité mais où tous les tailles n'existent pas
                        }

                        // The article price update needs the prices of at least one delivered detail.
                        // It is skipped for per-store costed criteria, which are handled per
                        // article in CreateDetMvt.
                        if (!ligneCde.Pm && qteLiveTotal != 0 && detLivre)
                        {
                            InstMajPrix instMajPrix = new InstMajPrix(ligneCde.No_Critmod, no_mag_a_livrer, PAHC_DetCde, PA_DetCde, PV_DetCde, Tarification.aucun);
                            ins2.Add(instMajPrix);
                        }

                        // Unlike the price update, this needs only a non-zero total, so it also
                        // runs for lines served only by leftover sizes, using the PA set through
                        // ref.
                        if (!ligneCde.Pm && qteLiveTotal != 0)
                        {
                            InstMajPAMP instMajPAMP = new InstMajPAMP(ligneCde.No_Critmod, no_mag_a_livrer, PA_DetCde, qteLiveTotal);
                            ins2.Add(instMajPAMP);
                        }

                        if (ins2.Count > 0)
                        {
                            //**   INSERTION DES INSTRUCTIONS DE MODIFICATIONS DU PLAN ACHAT/VENTE */

                            if (ntLst_fromCde.Count != 0 && ntLst_fromEnt.Count != 0)
                            {
                                // Both lists pass the same zero test with opposite signs, so they
                                // are either both filled or both empty. The movement side uses the
                                // delivery store and the receipt's collection and date; the order
                                // side uses the order's own store, collection and date.
                                GenPlan genPlan_fromCde = new GenPlan(new Field[]{
                                                        new Field("no_magasin",no_mag_a_livrer),
                                                        new Field("no_critmod",ligneCde.No_Critmod),
                                                        new Field("no_collection",_EnteteCB.No_Collection),
                                                        new Field("date",_EnteteCB.Date)
                                                        }, ntLst_fromCde, InstPlantAchat.TypeMouvement.Mvt);

                                GenPlan genPlan_fromEnt = new GenPlan(new Field[]{
                                                        new Field("no_magasin",enteteCde.No_Magasin),
                                                        new Field("no_critmod",ligneCde.No_Critmod),
                                                        new Field("no_collection",enteteCde.No_Collection),
                                                        new Field("date",enteteCde.Date)
                                                        }, ntLst_fromEnt, InstPlantAchat.TypeMouvement.Cde);

                                ins2.Add(genPlan_fromCde);
                                ins2.Add(genPlan_fromEnt);
                            }

                            // The header is created once per order, on its first productive line,
                            // so an order whose lines produce nothing gets no entmvt. CreateEntMvt
                            // puts its insert into ins before this line's ligmvt, which keeps the
                            // header ahead of the rows that link to it.
                            if (mf_entmvt == null)
                            {
                                mf_entmvt = CreateEntMvt(entry.Key, no_mag_a_livrer, enteteCde, ins);
                                if (mf_defaultEnt == null)
                                {
                                    mf_defaultEnt = mf_entmvt;
                                    defaultNoMagasin = no_mag_a_livrer;
                                }
                            }

                            insInsertMagic.Fields.Add(mf_entmvt);
                            ins.Add(insInsertMagic);
                            ins.Add(ins2);
                        }
                    }
                    // Collected so that every created header gets its maj flag updated at the end.
                    if (mf_entmvt != null)
                    {
                        mf_entmvts.Add(mf_entmvt);
                    }
                    // Each order's instructions go out as one batch before the next order is
                    // processed.
                    if (ins.Count > 0)
                    {
                        _ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, ins);
                        ins = new Instructions();
                    }
                }


                /** INSERTION DANS UN MAGASIN VIDE LA OU LES QTES RESTANTES POUR CRITERE+TAILLE INEXISTANT **/

                if (_CriteresRestants.Count > 0)
                {
                    // The store of the first created header is preferred. Without one, the first
                    // order's store is used when orders keep their own stores, and the receipt
                    // header's store otherwise.
                    string no_mag = defaultNoMagasin;
                    if (no_mag == "")
                    {
                        if (_UseCdeMags)
                        {
                            foreach (var entry in _EntCdes)
                            {
                                no_mag = entry.Value.No_Magasin;
                                break;
                            }
                        }
                        else
                        {
                            no_mag = _EnteteCB.No_Magasin;
                        }
                    }
                    // If no order produced a header, one is created on the first order in _EntCdes
                    // with the store chosen above. It is sent with this section's batch.
                    if (mf_defaultEnt == null)
                    {
                        foreach (var entry in _EntCdes)
                        {
                            mf_defaultEnt = CreateEntMvt(entry.Key, no_mag, entry.Value, ins);
                            break;
                        }
                    }

                    foreach (KeyValuePair<string, MAJRecCdeBar.DetRestant> cRef in _CriteresRestants)
                    {
                        /** CREATION LIGMVT ET INSERT EN BASE **/

                        MagicField mf_ligmvt = new MagicField("no_ligmvt");

                        // Leftover ligmvt rows link to the default header and carry no no_ligcde,
                        // since no order line took them.
                        InsInsertMagic insInsertMagic = new InsInsertMagic("ligmvt",
                                                                            new Field[] {
                                                                            mf_defaultEnt,
                                                                            mf_ligmvt,
                                                                            new Field("no_critmod", cRef.Key) },
                                                                            new AutoCalCul[] {
                                                                            new AutoCode("code_ligne", "no_entmvt"),
                                                                            new AutoMulti("ligmulti") });

                        ins.Add(insInsertMagic);

                        foreach (KeyValuePair<string, List<MAJRecCdeBar.DetReceptionUsedQte>> uqRef in cRef.Value.ListUQDetails)
                        {
                            // PA starts at zero for each size. CreateDetMvt receives no detail
                            // here, so it takes its prices from an article and sets PA through
                            // ref, and the average-cost update below uses that value.
                            decimal PA = default(decimal);

                            /** CREATION DETMVT **/

                            int total = 0;
                            foreach (MAJRecCdeBar.DetReceptionUsedQte qtRef in uqRef.Value)
                            {
                                if (qtRef.UsedQte != 0)
                                {
                                    if (_Qte_Used.ContainsKey(qtRef.No_RecCode))
                                    {
                                        _Qte_Used[qtRef.No_RecCode] += qtRef.UsedQte;
                                    }
                                    else
                                    {
                                        _Qte_Used.Add(qtRef.No_RecCode, qtRef.UsedQte);
                                    }
                                    total += qtRef.UsedQte;
                                }
                            }
                            if (total != 0)
                            {
                                MagicField mf_detmvt = new MagicField("no_detmvt");
                                ins.Add(CreateDetMvt(no_mag, cRef.Key, uqRef.Key, total, null, cRef.Value.Pm, ref PA, mf_ligmvt, mf_detmvt));
                            }

                            if (!cRef.Value.Pm && total != 0)
                            {
                                InstMajPAMP instMajPAMP = new InstMajPAMP(cRef.Key, no_mag, PA, total);
                                ins.Add(instMajPAMP);
                            }
                        }
                    }
                    // The default header is already listed when it came from an order; the check
                    // prevents a second maj update for it.
                    if (!mf_entmvts.Contains(mf_defaultEnt))
                    {
                        mf_entmvts.Add(mf_defaultEnt);
                    }
                    if (ins.Count > 0)
                    {
                        _ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, ins);
                        ins = new Instructions();
                    }
                }

                /** AFFECTATION DU FLAG MAJ A 2 POUR LES ENTMVT**/

                foreach (MagicField mf_entmvt in mf_entmvts)
                {
                    // Headers were inserted with maj En_Cours, and 2 is set only after all their
                    // lines, details and updates were sent in earlier batches.
                    InsUpdateMagic insUpdateMagic = new InsUpdateMagic("entmvt", new Field[] { new Field("maj", 2) }, mf_entmvt);
                    ins.Add(insUpdateMagic);
                }

                if (ins.Count > 0)
                {
                    _ContexteReplicateur.SendToReplicateur(_LignesBlocInstructions, ins);
                    ins = new Instructions();
                }
            }
            else
            {
                ulog.Info(LoadResources.LoadPack.Translate("Il n'y a aucune quantité à livrer"));
            }
        }

        /// <summary>
        /// Loads the articles of one store for every criterion and size scanned. It is called once
        /// per store, and later receipts in the same store reuse this cache.
        /// </summary>
        private void LectureNoArticles(string no_magasin)
        {
            //** OBTENTION DU NUMERO D'ARTICLE A PARTIR DES CRITERES MODELES **/

            Dictionary<CritTailleIndex, InfoArticle> infosArticles = new Dictionary<CritTailleIndex, InfoArticle>();
            // infosArticles keeps one article per criterion and size. infoscritarticles lists the
            // same objects per criterion, and CreateDetMvt uses it when a size has no article.
            Dictionary<string, List<InfoArticle>> infoscritarticles = new Dictionary<string, List<InfoArticle>>();

            Dictionary<string, bool> distinctCritmods = new Dictionary<string, bool>();
            Dictionary<string, bool> distinctTailles = new Dictionary<string, bool>();

            // The IN lists come from every scanned barcode, not only those delivered to this
            // store. Criteria and sizes are filtered separately, so unscanned combinations can
            // also be returned, which only widens the cache.
            foreach (var DetReception in _CodesBarres.Values)
            {
                if (!distinctCritmods.ContainsKey(DetReception.No_Critmod))
                {
                    distinctCritmods.Add(DetReception.No_Critmod, true);
                }
                if (!distinctTailles.ContainsKey(DetReception.No_LibTaille))
                {
                    distinctTailles.Add(DetReception.No_LibTaille, true);
                }
            }
            StringBuilder sb_sqlarts = new StringBuilder();
            sb_sqlarts.Append("SELECT a.no_article AS a_no_article, a.no_critmod AS a_no_critmod, a.no_libtaille AS a_no_libtaille, a.pa AS a_pa, ");
            // taxe1 and taxe2 are multipliers equal to 1 plus the applicable taux, or 1 when no
            // rate joins; a taux of 0.2 gives 1.2. The first tax of the model's group for the
            // store's country is taken from ordre 1, the second from ordre 10.
            sb_sqlarts.Append("a.pa_hc AS a_pa_hc, a.pva AS p_pva, a.pvb AS p_pvb, a.pvc AS p_pvc, a.pvd AS p_pvd, a.pve AS p_pve, a.pvf AS p_pvf, 1 + COALESCE(tt1.taux, 0) AS taxe1, 1 + COALESCE(tt2.taux, 0) AS taxe2 ");
            sb_sqlarts.Append("FROM article AS a ");
            sb_sqlarts.Append("LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) ");
            sb_sqlarts.Append("LEFT JOIN modele AS mod ON (mod.no_modele = c.no_modele) ");
            sb_sqlarts.Append("LEFT JOIN magasin AS mag ON (mag.no_magasin = a.no_magasin) ");
            sb_sqlarts.Append("LEFT JOIN taxe AS t1 ON (t1.no_groupe_taxe = mod.no_groupe_taxe AND t1.no_pays = mag.no_pays AND t1.ordre = 1) ");
            sb_sqlarts.Append("LEFT JOIN taxe AS t2 ON (t2.no_groupe_taxe = mod.no_groupe_taxe AND t2.no_pays = mag.no_pays AND t2.ordre = 10) ");
            // A rate applies when date_debut <= receipt date < date_fin, so a rate ending on the
            // receipt date itself is not used.
            sb_sqlarts.AppendFormat("LEFT JOIN tauxtaxe AS tt1 ON (tt1.no_taxe = t1.no_taxe AND tt1.date_debut <= '{0}' AND tt1.date_fin > '{0}') ", StringSQL.FormatSQLDate(_EnteteCB.Date));
            sb_sqlarts.AppendFormat("LEFT JOIN tauxtaxe AS tt2 ON (tt2.no_taxe = t2.no_taxe AND tt2.date_debut <= '{0}' AND tt2.date_fin > '{0}') ", StringSQL.FormatSQLDate(_EnteteCB.Date));
            sb_sqlarts.AppendFormat("WHERE a.no_magasin = '{0}' ", no_magasin);
            sb_sqlarts.AppendFormat("AND a.no_critmod IN ({0}) AND a.no_libtaille IN ({1}) ",
                                    StringSQL.GenerationIN(distinctCritmods.Keys),
                                    StringSQL.GenerationIN(distinctTailles.Keys));

            _ContexteReplicateur.SQLReader(sb_sqlarts.ToString(), delegate (SQLReaderResult data)
            {
                InfoArticle iA = new InfoArticle();
                iA.no_article = data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_article"));
                iA.pa = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("a_pa"));
                iA.pahc = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("a_pa_hc"));
                iA.pva = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pva"));
                iA.pvb = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pvb"));
                iA.pvc = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pvc"));
                iA.pvd = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pvd"));
                iA.pve = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pve"));
                iA.pvf = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("p_pvf"));
                // Second-currency prices are not read from the article and stay zero.
                iA.pa2 = default(decimal);
                iA.pahc2 = default(decimal);
                iA.pv2 = default(decimal);
                iA.taxe1 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe1"));
                iA.taxe2 = data.DataReader.GetDecimal(data.DataReader.GetOrdinal("taxe2"));

                string no_critmod = data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_critmod"));
                CritTailleIndex key = new CritTailleIndex(no_critmod, data.DataReader.GetString(data.DataReader.GetOrdinal("a_no_libtaille")));

                // When several articles of the store share a criterion and size, only the first
                // row read is kept.
                if (!infosArticles.ContainsKey(key))
                {
                    infosArticles.Add(key, iA);

                    if (!infoscritarticles.ContainsKey(no_critmod))
                    {
                        infoscritarticles.Add(no_critmod, new List<InfoArticle>());
                    }
                    infoscritarticles[no_critmod].Add(iA);
                }
            });

            // The results are passed back through these fields; CreateDetMvt files them per store
            // right after the call.
            _InfosArticles = infosArticles;
            _InfosCritArticles = infoscritarticles;
        }

        /// <summary>
        /// Builds the instructions for one detmvt of a criterion and size in a store, finding or
        /// creating the article. When DetCde is null, prices come from an article (the existing
        /// one, another size of the criterion, or GuessPrice) and Pa receives that article's PA
        /// through ref; otherwise DetCde's prices are kept. mf_lig and mf_det let callers tie the
        /// detmvt to its line and to order updates.
        /// </summary>
        private RepGestionBase.Replication.Instructions CreateDetMvt(string no_magasin_a_livrer, string No_Critmod, string No_LibTaille, int QteLiv, _DetCde DetCde, bool Pm, ref decimal Pa, MagicField mf_lig, MagicField mf_det)
        {
            // Each store's articles are read once and cached. The two working fields are then
            // pointed at that store's dictionaries for the lookups below.
            if (!_InfosArticlesParMagasin.ContainsKey(no_magasin_a_livrer))
            {
                //** CHARGEMENT DES ARTICLES SI BESOIN **/
                LectureNoArticles(no_magasin_a_livrer);
                _InfosArticlesParMagasin.Add(no_magasin_a_livrer, _InfosArticles);
                _InfosCritArticlesParMagasin.Add(no_magasin_a_livrer, _InfosCritArticles);
            }
            _InfosArticles = _InfosArticlesParMagasin[no_magasin_a_livrer];
            _InfosCritArticles = _InfosCritArticlesParMagasin[no_magasin_a_livrer];

            MagicField mf_noArticle = new MagicField("no_article");


            /** RECHERCHE DE L'ARTICLE **/

            InfoArticle iA = null;
            Instruction ins_upArt = null;
            CritTailleIndex key = new CritTailleIndex(No_Critmod, No_LibTaille);
            if (_InfosArticles.ContainsKey(key))
            {
                iA = _InfosArticles[key];
                if (DetCde == null)
                {
                    DetCde = new _DetCde();
                    DetCde.PA = iA.pa;
                    DetCde.PAHC = iA.pahc;
                    DetCde.PV = iA.pva;
                    Pa = iA.pa;
                }
                // iA.no_article != null : l'article à bien été trouvé.
                // DetCde != null : parce qu'une quantité dans le detail a été trouvée
            }
            else
            {
                // Pas trouvé, création d'un article
                if (!Pm && _InfosCritArticles.ContainsKey(No_Critmod)) // pas pamp
                {
                    // For a criterion that is not per-store costed and already has another size in
                    // this store, the first cached article of the criterion supplies the purchase
                    // and sale prices. The pvb to pvf values of the new article come from
                    // GuessPrice for the missing size.
                    iA = _InfosCritArticles[No_Critmod][0];
                    if (DetCde == null)
                    {
                        DetCde = new _DetCde();
                        DetCde.PA = iA.pa;
                        DetCde.PAHC = iA.pahc;
                        DetCde.PV = iA.pva;
                        Pa = iA.pa;
                    }
                    iA = GuessPrice(No_Critmod, no_magasin_a_livrer, No_LibTaille, _EnteteCB.Date);
                    // Adding the guessed entry to the store cache makes a later call for the same
                    // criterion and size take the found branch, so no second InstArticle is
                    // emitted.
                    _InfosArticles.Add(key, iA);
                    ins_upArt = new InstArticle(mf_noArticle,
                                                new Field("no_critmod", No_Critmod),
                                                new Field("no_magasin", no_magasin_a_livrer),
                                                new Field("no_libtaille", No_LibTaille),
                                                new Field("premier_pa", DetCde.PA),
                                                new Field("pa_hc", DetCde.PAHC),
                                                new Field("pa", DetCde.PA),
                                                new Field("pva", DetCde.PV),
                                                new Field("pvb", iA.pvb),
                                                new Field("pvc", iA.pvc),
                                                new Field("pvd", iA.pvd),
                                                new Field("pve", iA.pve),
                                                new Field("pvf", iA.pvf));
                }
                else
                {
                    // Per-store costed criteria, and criteria with no article in this store, take
                    // every price from GuessPrice.
                    iA = GuessPrice(No_Critmod, no_magasin_a_livrer, No_LibTaille, _EnteteCB.Date);
                    _InfosArticles.Add(key, iA);
                    if (DetCde == null)
                    {
                        DetCde = new _DetCde();
                        DetCde.PA = iA.pa;
                        DetCde.PAHC = iA.pahc;
                        DetCde.PV = iA.pva;
                        Pa = iA.pa;
                    }
                    ins_upArt = new InstArticle(mf_noArticle,
                                                new Field("no_critmod", No_Critmod),
                                                new Field("no_magasin", no_magasin_a_livrer),
                                                new Field("no_libtaille", No_LibTaille),
                                                new Field("premier_pa", DetCde.PA),
                                                new Field("pa_hc", DetCde.PAHC),
                                                new Field("pa", DetCde.PA),
                                                new Field("pva", DetCde.PV),
                                                new Field("pvb", iA.pvb),
                                                new Field("pvc", iA.pvc),
                                                new Field("pvd", iA.pvd),
                                                new Field("pve", iA.pve),
                                                new Field("pvf", iA.pvf));
                }
            }

            // mf_noArticle gets a value only from a known article number; otherwise it stays the
            // same MagicField object that InstArticle and the detmvt insert both hold.
            if (iA.no_article != null)
            {
                mf_noArticle.Value = iA.no_article;
            }

            /** INSERT DES DETAILS DE MOUVEMENTS UNIQUEMENT QUAND LA QTE A LIVRE != 0 */
            InsInsertMagic insDetMvt = new InsInsertMagic("detmvt",
                                                                mf_noArticle,
                                                                mf_det,
                                                                new Field("qt_liv", QteLiv),
                                                                new Field("pa_hc", DetCde.PAHC),
                                                                new Field("pa", DetCde.PA),
                                                                new Field("pv", DetCde.PV),
                                                                new Field("pa_hc2", DetCde.PAHC2),
                                                                new Field("pa2", DetCde.PA2),
                                                                new Field("pv2", DetCde.PV2),
                                                                new Field("taxe1", iA.taxe1),
                                                                new Field("taxe2", iA.taxe2),
                                                                mf_lig);

            Instructions instM = new Instructions();


            // The article creation must come before the detmvt that shares its no_article field.
            // For an existing article of a per-store costed criterion, the sale price pva is also
            // updated, along with the average cost per size for this quantity. Other existing
            // articles get only the detmvt.
            if (ins_upArt != null)
            {
                /** SI ARTICLE NON EXISTANT */
                instM.Add(ins_upArt);
                instM.Add(insDetMvt);
            }
            else if (Pm)
            {
                /** SI ARTICLE EXISTANT   ET MAGASIN SEPARE */
                instM.Add(insDetMvt);
                InsUpdateMagic updArt = new InsUpdateMagic("article", new Field[] { new Field("pva", DetCde.PV) }, mf_noArticle);
                instM.Add(updArt);

                InstMajPAMP instMajPAMP = new InstMajPAMP(No_Critmod, no_magasin_a_livrer, No_LibTaille, DetCde.PA, QteLiv);
                instM.Add(instMajPAMP);
            }
            else
            {
                /** SI ARTICLE EXISTANT   ET MAGASIN PAS SEPARE */
                instM.Add(insDetMvt);
            }

            return instM;

        }

        /// <summary>
        /// Records one delivered order detail. When the delivery store is the order's own store,
        /// the order's article and stored taxes are used directly. Otherwise the criterion-and-size
        /// overload finds or creates the article in the delivery store, keeping the order's prices
        /// because DetCde is passed along. DetCde.Qt_Liv must already hold this run's quantity
        /// only.
        /// </summary>
        private RepGestionBase.Replication.Instructions CreateDetMvt(string no_magasin_a_livrer, _EntCde EntCde, _LigCde LigCde, _DetCde DetCde, ref decimal Pa, MagicField mf_lig, MagicField mf_det)
        {
            if (EntCde.No_Magasin == no_magasin_a_livrer)
            {
                Instructions ins = new Instructions();
                ins.Add(new InsInsertMagic("detmvt",
                                            mf_lig,
                                            mf_det,
                                            new MagicField("no_article", DetCde.No_Article),
                                            new Field("qt_liv", DetCde.Qt_Liv),
                                            new Field("pa_hc", DetCde.PAHC),
                                            new Field("pa", DetCde.PA),
                                            new Field("pv", DetCde.PV),
                                            new Field("pa_hc2", DetCde.PAHC2),
                                            new Field("pa2", DetCde.PA2),
                                            new Field("pv2", DetCde.PV2),
                                            new Field("taxe1", DetCde.Taxe1),
                                            new Field("taxe2", DetCde.Taxe2)));
                // Per-store costed lines also update the article's pva and the per-size average
                // cost here, as the other overload does for existing articles.
                if (LigCde.Pm)
                {
                    InsUpdateMagic updArt = new InsUpdateMagic("article", new Field[] { new Field("pva", DetCde.PV) }, DetCde.No_Article);
                    ins.Add(updArt);

                    InstMajPAMP instMajPAMP = new InstMajPAMP(LigCde.No_Critmod, no_magasin_a_livrer, DetCde.No_LibTaille, DetCde.PA, DetCde.Qt_Liv);
                    ins.Add(instMajPAMP);
                }
                return ins;

            }
            return CreateDetMvt(no_magasin_a_livrer, LigCde.No_Critmod, DetCde.No_LibTaille, DetCde.Qt_Liv, DetCde, LigCde.Pm, ref Pa, mf_lig, mf_det);
        }

        /// <summary>
        /// One reccode row's quantity still to allocate for a barcode. TraitementCB decreases Qte
        /// in place as it assigns parts to order details, and Pa and Pv replace a detail's prices
        /// only when positive.
        /// </summary>
        private class DetReceptionQte
        {
            public String No_RecCode;
            public int Qte;
            public decimal Pa;
            public decimal Pv;
            public DetReceptionQte(int qte, String no_reccode, decimal Pa, decimal Pv)
            {
                Qte = qte;
                No_RecCode = no_reccode;
                this.Pa = Pa;
                this.Pv = Pv;
            }
        }

        /// <summary>
        /// One part of a reccode row allocated to an order detail or to a leftover size. UsedQte is
        /// added to _Qte_Used under No_RecCode when movements are generated.
        /// </summary>
        private class DetReceptionUsedQte
        {
            public String No_RecCode;
            public int UsedQte;
            public DetReceptionUsedQte(int qte, String no_reccode)
            {
                UsedQte = qte;
                No_RecCode = no_reccode;
            }
        }

        /// <summary>
        /// All scanned rows of one barcode, with the criterion, size and pm of the first row read.
        /// </summary>
        private class DetReception
        {
            public List<DetReceptionQte> Qtes = new List<DetReceptionQte>();

            public String No_Critmod;
            public String No_LibTaille;
            public Boolean Pm;

            public DetReception(String no_crit, String no_taille, Boolean Pm)
            {
                No_Critmod = no_crit;
                No_LibTaille = no_taille;
                this.Pm = Pm;
            }
        }

        /// <summary>
        /// Scanned quantities of one criterion that found no open order detail for their size,
        /// grouped by size.
        /// </summary>
        private class DetRestant
        {
            public Dictionary<String, List<DetReceptionUsedQte>> ListUQDetails = new Dictionary<string, List<DetReceptionUsedQte>>();
            public Boolean Pm;

            /// <summary>
            /// A size's list is created on first use, and later parts for the same size are
            /// appended to it.
            /// </summary>
            public void Add(String NoLibTaille, DetReceptionUsedQte UsedQte)
            {
                if (!ListUQDetails.ContainsKey(NoLibTaille))
                {
                    ListUQDetails.Add(NoLibTaille, new List<DetReceptionUsedQte>());
                }
                ListUQDetails[NoLibTaille].Add(UsedQte);
            }
        }

        /// <summary>
        /// Key of a criterion and a size. As a struct with two string fields it uses default value
        /// equality over both strings, so separately built pairs with equal text find the same
        /// dictionary entry.
        /// </summary>
        private struct CritTailleIndex
        {
            public String No_Critmod;
            public String No_LibTaille;

            public CritTailleIndex(String no_critmod, String no_libtaille)
            {
                No_Critmod = no_critmod;
                No_LibTaille = no_libtaille;
            }
        }

        //** STRUCTURE DES COMMANDES **//

        private class _EntCde
        {
            /// <summary>
            /// Header values come from the first row of the order; Lignes maps no_ligcde to its
            /// line.
            /// </summary>
            public String No_Fournisseur;
            public String No_Magasin;
            public Dictionary<String, _LigCde> Lignes = new Dictionary<string, _LigCde>();
            public DateTime Date;
            public string No_Collection;


            public _EntCde(String no_fourn, String no_mag, string no_col, DateTime date)
            {
                No_Fournisseur = no_fourn;
                No_Magasin = no_mag;
                No_Collection = no_col;
                Date = date;
            }
        }

        private class _LigCde
        {
            public String No_Critmod;
            /// <summary>
            /// pm of the line's criterion. When true, prices and average cost are handled per
            /// article and size in CreateDetMvt instead of per criterion.
            /// </summary>
            public bool Pm;
            public Dictionary<String, _DetCde> Details = new Dictionary<string, _DetCde>();
        }

        private class _DetCde
        {
            public String No_Article;
            public String No_LibTaille;
            public int Qt_Cde;
            /// <summary>
            /// Loaded as already delivered. TraitementCB adds allocated quantities to it, and
            /// GenerationBonsLivraison then replaces it with this run's quantity alone.
            /// </summary>
            public int Qt_Liv;
            public int Qt_Ann;
            public decimal PA;
            public decimal PAHC;
            public decimal PA2;
            public decimal PAHC2;
            public decimal PV;
            public decimal PV2;
            public decimal Taxe1;
            public decimal Taxe2;
            /// <summary>
            /// Parts of reccode rows allocated to this detail by TraitementCB, each kept separate
            /// so its reccode total can be updated.
            /// </summary>
            public List<DetReceptionUsedQte> UsedQtes = new List<DetReceptionUsedQte>();
        }

        //** STRUCTURE DE L'ENTETE DE RECEPTION SUR COMMANDES **//
        private struct EnteteCB
        {
            /// <summary>
            /// Filled once from the receipt header in Lecture. _EnteteCB is a struct field, so its
            /// members are assigned in place; a local copy would not carry changes back.
            /// </summary>
            public string No_Collection;
            public string No_Magasin;
            public string No_Double_Monnaie;
            public string No_EntCde;
            public string Libelle;
            public DateTime Date;
            public decimal CoefPA;
            public TypeMvt TypeMvt;
            public OpRec Type;

        }

        /* ATTRIBUTS/PROPRIETES */
        private string _NoEntRecBar = "";
        /// <summary>
        /// Passed with every SendToReplicateur call in this class.
        /// </summary>
        private const int _LignesBlocInstructions = 10;
        private List<String> _No_Marques_Possibles = new List<string>();
        /// <summary>
        /// Keyed by reccode number; each total is written to reccode.qte_m at the end of Run.
        /// </summary>
        private Dictionary<string, int> _Qte_Used = new Dictionary<String, int>();
        private Boolean _ForceMaj;
        private Dictionary<String, DetReception> _CodesBarres = new Dictionary<string, DetReception>();
        /// <summary>
        /// A criterion is removed as soon as an order line with that criterion takes its sizes;
        /// whatever remains goes under the default header.
        /// </summary>
        private Dictionary<String, DetRestant> _CriteresRestants = new Dictionary<String, DetRestant>();
        private Dictionary<CritTailleIndex, List<_DetCde>> _CritTailleCde = new Dictionary<CritTailleIndex, List<_DetCde>>();
        private Dictionary<String, _EntCde> _EntCdes = new Dictionary<String, _EntCde>();
        private EnteteCB _EnteteCB;
        /// <summary>
        /// Set when the receipt header has no store.
        /// </summary>
        private bool _UseCdeMags = false;

        private Dictionary<MAJRecCdeBar.CritTailleIndex, MAJGenericPrix.InfoArticle> _InfosArticles = null;
        private Dictionary<String, List<MAJGenericPrix.InfoArticle>> _InfosCritArticles = null;
        /// <summary>
        /// Per-store caches filled on demand by CreateDetMvt, so each store's articles are read
        /// only once per run.
        /// </summary>
        private Dictionary<String, Dictionary<MAJRecCdeBar.CritTailleIndex, MAJGenericPrix.InfoArticle>> _InfosArticlesParMagasin = new Dictionary<String, Dictionary<MAJRecCdeBar.CritTailleIndex, MAJGenericPrix.InfoArticle>>();
        private Dictionary<String, Dictionary<String, List<MAJGenericPrix.InfoArticle>>> _InfosCritArticlesParMagasin = new Dictionary<String, Dictionary<String, List<MAJGenericPrix.InfoArticle>>>();


        /// <summary>
        /// Allocates the scanned quantities of one barcode. With open order details for its
        /// criterion and size, each reccode quantity fills details in delivery-date order up to
        /// their remainder (qt_cde - qt_ann - qt_liv), and any surplus goes to the last detail as
        /// over-delivery. Without such details, the quantities are kept by criterion and size in
        /// _CriteresRestants.
        /// </summary>
        private void TraitementCB(string cb)
        {
            if (!_CodesBarres.ContainsKey(cb))
            {
                throw new IndexOutOfRangeException(LoadResources.LoadPack.Translate("Le code barres n'existe pas !"));
            }
            DetReception cbRef = _CodesBarres[cb];
            CritTailleIndex key = new CritTailleIndex(cbRef.No_Critmod, cbRef.No_LibTaille);
            if (_CritTailleCde.ContainsKey(key))
            {
                foreach (DetReceptionQte quantsRef in cbRef.Qtes)
                {
                    foreach (_DetCde cdeRef in _CritTailleCde[key])
                    {
                        // For example, take details A with 2 open and B with 3 open, and a scan of
                        // 7. A takes 2 and the quantity drops to 5; B takes 3 and it drops to 2.
                        // The loop below then gives the remaining 2 to B, the last detail, which
                        // ends with two UsedQtes entries.
                        if ((cdeRef.Qt_Cde - cdeRef.Qt_Ann - cdeRef.Qt_Liv) > 0 && quantsRef.Qte > 0)
                        {
                            // A detail that cannot take everything is filled exactly to its
                            // remainder and the search continues. Otherwise the whole quantity
                            // goes to it, and break ends the search for this reccode row.
                            if ((cdeRef.Qt_Cde - cdeRef.Qt_Ann - cdeRef.Qt_Liv) < quantsRef.Qte)
                            {
                                // A positive scanned price overwrites the detail's PA or PV; zero
                                // or negative scanned prices leave the order prices as they are.
                                if (quantsRef.Pa > 0)
                                {
                                    cdeRef.PA = quantsRef.Pa;
                                }
                                if (quantsRef.Pv > 0)
                                {
                                    cdeRef.PV = quantsRef.Pv;
                                }

                                int i = cdeRef.Qt_Cde - cdeRef.Qt_Ann - cdeRef.Qt_Liv;
                                cdeRef.Qt_Liv += i;
                                quantsRef.Qte -= i;

                                cdeRef.UsedQtes.Add(new DetReceptionUsedQte(i, quantsRef.No_RecCode));
                            }
                            else
                            {
                                if (quantsRef.Pa > 0)
                                {
                                    cdeRef.PA = quantsRef.Pa;
                                }
                                if (quantsRef.Pv > 0)
                                {
                                    cdeRef.PV = quantsRef.Pv;
                                }
                                cdeRef.Qt_Liv += quantsRef.Qte;
                                cdeRef.UsedQtes.Add(new DetReceptionUsedQte(quantsRef.Qte, quantsRef.No_RecCode));
                                quantsRef.Qte = 0;
                                break;
                            }
                        }
                    }
                }
                //** S'IL RESTE DES QTES APRES AVOIR RECU LES QTES EN QTES NON COMMANDED, ALORS LES COMPTA DANS LA DERNIERE CDE **//
                foreach (DetReceptionQte quantsRef in cbRef.Qtes)
                {
                    // Only positive remainders spill over, so zero or negative quantities, such as
                    // when qte_m exceeds qte_d, are not allocated on this path.
                    if (quantsRef.Qte > 0)
                    {
                        _DetCde cdeRef = _CritTailleCde[key][_CritTailleCde[key].Count - 1];
                        if (quantsRef.Pa > 0)
                        {
                            cdeRef.PA = quantsRef.Pa;
                        }
                        if (quantsRef.Pv > 0)
                        {
                            cdeRef.PV = quantsRef.Pv;
                        }

                        cdeRef.Qt_Liv += quantsRef.Qte;
                        cdeRef.UsedQtes.Add(new DetReceptionUsedQte(quantsRef.Qte, quantsRef.No_RecCode));
                        quantsRef.Qte = 0;
                    }
                }
            }
            else
            {
                // Here quantities are recorded as they are, zero and negative included;
                // GenerationBonsLivraison skips the zeros when summing.
                DetRestant dr;
                if (!_CriteresRestants.ContainsKey(key.No_Critmod))
                {
                    dr = new DetRestant();
                    // Pm comes from the first barcode of the criterion, and later barcodes of
                    // other sizes share it.
                    dr.Pm = cbRef.Pm;
                    _CriteresRestants.Add(key.No_Critmod, dr);
                }
                else
                {
                    dr = _CriteresRestants[key.No_Critmod];
                }
                foreach (DetReceptionQte qtRef in cbRef.Qtes)
                {
                    dr.Add(key.No_LibTaille, new DetReceptionUsedQte(qtRef.Qte, qtRef.No_RecCode));
                }
            }
        }
    }
}
