/*
 * Recomputes the sales days for the selected stores and dates. It reads each matching sale header
 * (entvte) and, for each one, counts its detail rows that are not in quarantine and collects those
 * whose maj flag is nonzero. Each day gets one batch of instructions for the replicator: one
 * InstMajDetvte per collected detail, then an entvte update that sets both n_detail and n_maj to
 * that count. Progress and warnings go to the log opened under "MAJ-VTE", and its summary is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LoadResources;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet.API;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Remise à jour des journées de ventes (paquet MAJVTE) : chaque détail de vente pas encore reporté
    /// (maj &lt;&gt; 0) l'est sur son article (InstMajDetvte), puis la journée compte ses détails
    /// (n_detail) et ceux reportés (n_maj).
    /// </summary>
    public class MAJVentes
    {
        private readonly ContexteReplicateur _Contexte;
        private readonly ParameCaisse _Parame;

        public MAJVentes(ContexteReplicateur Contexte, ParameCaisse Parame)
        {
            _Contexte = Contexte;
            _Parame = Parame;
        }

        public ULogInfo MettreAJour()
        {
            // Both returns sit inside this block, so the summary is read before the scope returned
            // by UseLog is disposed.
            using (_Contexte.UseLog("MAJ-VTE"))
            {
                logger.ULog log = _Contexte.Logs;
                log.Info(LoadPack.StringFormat("Mise à jour des ventes du {0:d} au {1:d}", _Parame.DateDeb, _Parame.DateFin));
                // Blank store entries are dropped; Convert.ToInt64 throws on any entry that is not
                // numeric.
                List<long> magasins = _Parame.ListMagasin.Where(m => !string.IsNullOrEmpty(m)).Select(m => Convert.ToInt64(m)).ToList();
                if (magasins.Count == 0)
                {
                    log.Warning(LoadPack.Translate("Aucun magasin à mettre à jour"));
                    return SUlogInfo.GetUlogInfo(log);
                }
                // The upper bound is the day after DateFin, exclusive. With DateDeb 2 March and
                // DateFin 3 March, the filter keeps date_vte from 2 March up to but not including
                // 4 March, so every time on 3 March is included.
                string sql = string.Format("SELECT e.no_entvte, e.date_vte, e.caisse, m.code_magasin, m.nom FROM entvte AS e LEFT JOIN magasin AS m ON (m.no_magasin = e.no_magasin) "
                    + "WHERE e.no_magasin IN ({0}) AND e.date_vte >= '{1}' AND e.date_vte < '{2}'",
                    StringSQL.GenerationIN(magasins), StringSQL.FormatSQLDate(_Parame.DateDeb.Date), StringSQL.FormatSQLDate(_Parame.DateFin.Date.AddDays(1)));
                // The till range applies only when AllCaisse is false, and both bounds are
                // inclusive.
                if (!_Parame.AllCaisse)
                    sql += string.Format(" AND e.caisse >= {0} AND e.caisse <= {1}", _Parame.CaisseDeb, _Parame.CaisseFin);
                sql += " ORDER BY e.date_vte, m.code_magasin, e.caisse";

                var journees = new List<Tuple<string, DateTime, int, string>>();
                // Each tuple holds the sale number as text, the sale date, the till and the
                // formatted store label.
                _Contexte.SQLReader(sql, r => journees.Add(Tuple.Create(r.DataReader.GetString(0), r.DataReader.GetDateTime(1), r.DataReader.GetInt32(2),
                    ProcedureFormatage.PMagasin(_Contexte.UserParams, null, r.DataReader.GetInt32(3), r.DataReader.GetString(4)))));
                if (journees.Count == 0)
                    log.Warning(LoadPack.Translate("Aucune journée de ventes dans la sélection"));

                foreach (var j in journees)
                {
                    List<string> aReporter = new List<string>();
                    int total = 0;
                    // Quarantined details are left out of both the count and the list of details
                    // to carry over.
                    _Contexte.SQLReader(string.Format("SELECT d.no_detvte, d.maj FROM detvte AS d JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) "
                        + "WHERE l.no_entvte = {0} AND d.quarantaine = 0", Convert.ToInt64(j.Item1)), r =>
                        {
                            total++;
                            if (r.DataReader.GetInt32(1) != 0)
                                aReporter.Add(r.DataReader.GetString(0));
                        });
                    Instructions ins = new Instructions();
                    foreach (string no in aReporter)
                        ins.Add(new InstMajDetvte(no));
                    // The update targets the entvte row by its sale number and comes after the
                    // detail instructions in the same batch.
                    ins.Add(new InstructionUpdate("entvte", new Field[] { new Field("n_detail", total), new Field("n_maj", total) }, j.Item1));
                    _Contexte.SendToReplicateur(ins);
                    log.Info(LoadPack.StringFormat("Journée du {0:d} magasin {1} caisse {2} : {3} détail(s) mis à jour", j.Item2, j.Item4, j.Item3, aReporter.Count));
                }
                log.Info(LoadPack.Translate("Mise à jour terminée"));
                return SUlogInfo.GetUlogInfo(log);
            }
        }
    }
}
