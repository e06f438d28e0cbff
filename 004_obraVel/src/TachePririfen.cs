/*
 * Builds the selected export files for a set of stores, sends them in one message through
 * SendFiles, and puts the outcome in OutArgs. Run first works out the day window and a Pririfen
 * code for each store, because the store file and the per-store sales file names both use it. Each
 * export then passes its text to _Ajoute, which writes a temporary file and records its display
 * name at the same index. The finally block deletes every temporary file, whether the send
 * succeeded or an exception was caught.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using LoadResources;
using norroZo.Utilitaire;
using RepCommon;
using RepGestionBase;
using TemplateObjet.API;

namespace obraVel
{
    /// <summary>
    /// Exportation Pririfen : les magasins, les articles du fournisseur et les ventes des NbJours jours jusqu'à Date
    /// des magasins choisis, envoyés par SendFiles. Les ventes sont écrites comme TacheVte les relit
    /// (mvtstyleco&lt;mapping&gt;, champs séparés par des « | », quantités de mouvement : une vente de 2 s'écrit -2).
    /// </summary>
    public class TachePririfen : CronTacheWithArgs<CronArgsPririfen>
    {
        /// <summary>
        /// Fixes the sales number format so prices always use a dot, whatever the server culture
        /// is.
        /// </summary>
        private static readonly CultureInfo _Inv = CultureInfo.InvariantCulture;

        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            OutArgs.IsError = false;
            List<string> fichiers = new List<string>();
            List<string> noms = new List<string>();
            try
            {
                // "<TODAY>" or an empty Date means today. Any other value is parsed and its time
                // of day is dropped.
                DateTime fin = _Configuration.Date == "<TODAY>" || _Configuration.Date == "" ? DateTime.Today : FormatDate.GetDate(_Configuration.Date).Date;
                DateTime debut = fin.AddDays(-_Configuration.NbJours);
                // For example, with end day D and NbJours 7, the sales query takes date_vte from
                // D-7 up to but not including D+1. That is 8 calendar days, and every file name
                // gets D as yyyyMMdd.
                string suffixe = fin.ToString("yyyyMMdd");

                // Code de chaque magasin choisi pour Pririfen : son mapping, sinon son code magasin.
                Dictionary<long, string> mapping = new Dictionary<long, string>();
                // Rows with an empty store number are skipped, and when a store appears twice only
                // its first mapping is kept. A non-numeric number throws a FormatException, and
                // the catch turns it into an error result.
                foreach (CronArgsPririfen.MapMagasin m in _Configuration.MappingMagasin)
                    if (m.No_Magasin != "" && !mapping.ContainsKey(Convert.ToInt64(m.No_Magasin))) mapping.Add(Convert.ToInt64(m.No_Magasin), m.Mapping.Trim());
                List<long> magasins = new List<long>();
                foreach (string no in _Configuration.ListeMagasin) magasins.Add(Convert.ToInt64(no));
                // An empty store list stops the task here, through the catch, before any query
                // runs.
                if (magasins.Count == 0) throw new ArgumentException(LoadPack.Translate("Aucun magasin à exporter"));
                string inMagasins = StringSQL.GenerationIN(magasins);
                Dictionary<long, string> codes = new Dictionary<long, string>();
                StringBuilder sbMag = new StringBuilder("mapping;code_magasin;nom;ville\r\n");
                // The query always runs, even when ExportMagasin is off, because the sales export
                // needs the codes dictionary for its lines and file names.
                ctx.SQLReader("SELECT no_magasin, code_magasin, nom, ville FROM magasin WHERE no_magasin IN (" + inMagasins + ") ORDER BY code_magasin", r =>
                {
                    long no = r.DataReader.GetInt64(0);
                    // Falls back to code_magasin written as an integer when no mapping is
                    // configured for the store.
                    codes[no] = mapping.ContainsKey(no) ? mapping[no] : r.DataReader.GetInt32(1).ToString();
                    sbMag.AppendFormat("{0};{1};{2};{3}\r\n", codes[no], r.DataReader.GetInt32(1), r.DataReader.GetString(2), r.DataReader.GetString(3));
                });

                if (_Configuration.ExportMagasin)
                    _Ajoute(ctx, fichiers, noms, "magasin" + suffixe + ".csv", sbMag.ToString());

                if (_Configuration.ExportArticle)
                {
                    StringBuilder sb = new StringBuilder("code;code_modele;modele;declinaison;taille\r\n");
                    string sql = "SELECT DISTINCT co.code, m.code_modele, m.libelle, c.libelle, COALESCE(t.libelle, '') FROM critcode AS cc "
                        + "JOIN code AS co ON (co.no_code = cc.no_code) JOIN critmod AS c ON (c.no_critmod = cc.no_critmod) "
                        + "JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN libtaille AS t ON (t.no_libtaille = cc.no_libtaille) "
                        + "WHERE " + ConditionCode.RetourWhereArticle("co");
                    // Keeps only models whose brand is linked to the configured supplier. An empty
                    // No_Fournisseur exports articles of every brand.
                    if (_Configuration.No_Fournisseur != "")
                        sql += " AND m.no_marque IN (SELECT no_marque FROM lienfourmarque WHERE no_fournisseur = " + Convert.ToInt64(_Configuration.No_Fournisseur) + ")";
                    ctx.SQLReader(sql + " ORDER BY co.code", r => sb.AppendFormat("{0};{1};{2};{3};{4}\r\n", r.DataReader.GetString(0), r.DataReader.GetString(1), r.DataReader.GetString(2), r.DataReader.GetString(3), r.DataReader.GetString(4)));
                    _Ajoute(ctx, fichiers, noms, "article" + suffixe + ".csv", sb.ToString());
                }

                if (_Configuration.ExportVente)
                {
                    Dictionary<long, StringBuilder> ventes = new Dictionary<long, StringBuilder>();
                    int ligne = 0;
                    // The sales are ordered by store first, so each store's lines are appended
                    // together. Lines flagged quarantaine are excluded.
                    ctx.SQLReader(string.Format("SELECT e.no_magasin, e.caisse, l.n_debit, e.date_vte, d.no_detvte, d.code, d.qt_vte, d.pv, d.remise "
                        + "FROM detvte AS d JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) JOIN entvte AS e ON (e.no_entvte = l.no_entvte) "
                        + "WHERE e.no_magasin IN ({0}) AND e.date_vte >= '{1}' AND e.date_vte < '{2}' AND d.quarantaine = 0 "
                        + "ORDER BY e.no_magasin, e.date_vte, e.caisse, l.n_debit, d.no_detvte", inMagasins, StringSQL.FormatSQLDate(debut), StringSQL.FormatSQLDate(fin.AddDays(1))), r =>
                    {
                        long no = r.DataReader.GetInt64(0);
                        if (!ventes.ContainsKey(no)) ventes.Add(no, new StringBuilder());
                        // The ligne counter is shared by all stores and is not reset, so numbering
                        // continues from one store's file to the next. For a sale of 2 at 12.5
                        // with a discount of 0, the line ends "|-2|12.50|.00", because the
                        // discount format has no leading zero.
                        ventes[no].AppendFormat(_Inv, "{0}|{1}|{2}|VTE|{3}|{4:yyyyMMdd}|{5}|{6}|{7}|{8:0.00}|{9:.00}\r\n", ++ligne, codes[no], r.DataReader.GetInt32(1),
                            r.DataReader.GetInt64(2), r.DataReader.GetDateTime(3), r.DataReader.GetInt64(4), r.DataReader.GetString(5), -r.DataReader.GetInt32(6), r.DataReader.GetDecimal(7), r.DataReader.GetDecimal(8));
                    });
                    // A file is created only for stores that had at least one sale.
                    foreach (KeyValuePair<long, StringBuilder> v in ventes)
                        _Ajoute(ctx, fichiers, noms, "mvtstyleco" + codes[v.Key] + "-" + suffixe + ".txt", v.Value.ToString());
                }

                // When every export is off, or the only selected export found no sales, no message
                // is sent and the task ends without an error.
                if (fichiers.Count == 0)
                {
                    OutArgs.Message = LoadPack.Translate("Aucune donnée à exporter");
                    return;
                }
                StringBuilder corps = new StringBuilder();
                corps.AppendLine("<p class=\"hello\">" + LoadPack.Translate("Bonjour,") + "</p>");
                corps.AppendLine("<p>" + LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadPack.ProductName) + "</p>");
                corps.AppendLine("<p class=\"sign\">" + LoadPack.Translate("Le robot de tâches automatisées.") + "</p>");
                string sujet = _Configuration.EmailSubject != "" ? _Configuration.EmailSubject : LoadPack.Translate("Exportation Pririfen");
                SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, NoProfil, "", sujet, corps.ToString(), fichiers.ToArray(), noms.ToArray(), true, false);
                OutArgs.Message = LoadPack.StringFormat("{0} fichier(s) exporté(s) : {1}", noms.Count, string.Join(", ", noms));
            }
            catch (Exception e)
            {
                // The full exception text, including the stack trace, becomes the task message.
                OutArgs.IsError = true;
                OutArgs.Message = e.ToString();
            }
            finally
            {
                // Any file already written by _Ajoute before a failure is deleted here.
                foreach (string f in fichiers) if (File.Exists(f)) File.Delete(f);
            }
        }

        /// <summary>
        /// Fichiers and Noms stay parallel lists: the temporary path and its display name are
        /// always added as a pair. Encoding.UTF8 writes a byte-order mark at the start of each
        /// file.
        /// </summary>
        private static void _Ajoute(ContexteReplicateur ctx, List<string> Fichiers, List<string> Noms, string Nom, string Contenu)
        {
            string tmp = ctx.GetTempFilename();
            File.WriteAllText(tmp, Contenu, Encoding.UTF8);
            Fichiers.Add(tmp);
            Noms.Add(Nom);
        }
    }
}
