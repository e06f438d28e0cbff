/*
 * Exports one store's recent sales to a CSV file and emails it as an attachment, as a task run by
 * the automated task robot. Run escapes the store number with SqlLiteral and builds one SQL query
 * whose three UNIONed SELECTs return sale lines with card-holder data (typ 1), sold item details
 * (typ 2) and payment modes (typ 3). A reader callback writes every row to a temporary UTF-8 file.
 * Run then builds an HTML email body and sends the file through SendFiles, and deletes the
 * temporary files in a finally block. Settings come from _Configuration, a CronArgsRalvemexVente;
 * CronArgsRalvemexImportClient holds the settings of the client synchronisation tasks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using RepGestionBase;
using RepGestionSQL;            

using TemplateObjet;            // SerializableXml
using LoadResources;            // Translate

namespace evleNex
{
    /// <summary>
    /// Cette opération est lancé par le robot de tâches automatisées.
    /// Elle exporte les ventes récentes d'un magasin au format CSV et les envoie par message électronique.
    /// </summary>    
    public class TacheRalvemexVente : CronTacheWithArgs<CronArgsRalvemexVente>
    {
        private Dictionary<string, string> _DicLibelle = new Dictionary<string, string>();       

        public TacheRalvemexVente()
        {
        }

        /// <summary>
        /// There is no catch, so an exception from the query or the send reaches the caller, but
        /// only after the finally block has run.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            OutArgs.IsError = false;
            // Holds the temporary paths to delete at the end; entry i is sent under the name at
            // index i of AttachedFilenames.
            List<string> TmpFiles = new List<string>();
            try
            {
                // Garder l'ordre des elements dans le tableau ou l'input
                List<string> AttachedFilenames = new List<string>();

                // The query is built by string formatting, so the store number goes in as an
                // escaped literal, not a raw value.
                string noMagasin = SqlLiteral(_Configuration.No_Magasin);

                // Requete des ventes
                StringBuilder sbHDr = new StringBuilder();
                // Each of the three SELECTs returns 16 columns in the same order so the UNION
                // lines up, with constants filling the columns a row type lacks. Column names come
                // from this first SELECT, and ORDER BY uses them.
                sbHDr.Append("(SELECT '1' As typ, e.no_magasin, e.caisse, e.date_vte, l.n_debit, m.nom, m.prenom, array_to_string(cd.codes, ','), 0, 0.0, 0.0, 0.0, 0, false, UPPER(COALESCE(c.date_validite, '1800-01-01')), l.no_ligvte ");
                sbHDr.Append("FROM ligvte AS l ");
                sbHDr.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
                sbHDr.Append("LEFT JOIN carte AS c ON(c.no_carte = l.no_carte) ");
                sbHDr.Append("LEFT JOIN membre AS m ON(c.no_membre = m.no_membre) ");
                sbHDr.Append("LEFT JOIN ");
                sbHDr.Append("( ");
                // Gathers each card's codes into an array, which the outer SELECT joins with
                // commas; a missing code becomes '0'.
                sbHDr.Append("SELECT cc.no_carte, array_accum(trim(both from COALESCE(co.code, '0'))) AS codes ");
                sbHDr.Append("FROM codecarte AS cc ");
                sbHDr.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                sbHDr.Append("GROUP BY cc.no_carte ");
                sbHDr.Append(") AS cd ON(cd.no_carte = c.no_carte) ");
                // NbJour is an int and is inserted as is; with NbJour 10, a sale dated 12 days ago
                // fails the test and is left out.
                sbHDr.AppendFormat("WHERE e.no_magasin = {0} AND e.date_vte + {1} >= now() ", noMagasin, _Configuration.NbJour);
                sbHDr.Append("UNION ");
                sbHDr.Append("SELECT '2' AS typ, e.no_magasin, e.caisse, e.date_vte, l.n_debit, '', sf.code_rfs, ");
                // Takes the smallest code linked to the article's model and size that passes the
                // type and prefix test in the ON clause, or an empty string when none matches.
                sbHDr.Append("COALESCE((SELECT Min(co.code) FROM critcode As cc LEFT JOIN code AS co ON(co.no_code = cc.no_code AND co.type = 1 AND substring(co.code FOR 2) = '88') WHERE a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille), ''), ");
                sbHDr.Append("d.qt_vte, d.pvt, d.pv, d.pamp, d.statutvte, d.defectueux, '', d.no_detvte ");
                sbHDr.Append("FROM detvte AS d ");
                sbHDr.Append("LEFT JOIN ligvte AS l ON(d.no_ligvte = l.no_ligvte) ");
                sbHDr.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
                sbHDr.Append("LEFT JOIN sous_famille AS sf ON(d.no_sous_famille = sf.no_sous_famille) ");
                sbHDr.Append("LEFT JOIN article As a ON(a.no_article = d.no_article) ");
                // Detail rows with a non-zero quarantaine are left out; the same test applies to
                // payments below.
                sbHDr.AppendFormat("WHERE e.no_magasin = {0} AND e.date_vte + {1} >= now() AND d.quarantaine = 0 ", noMagasin, _Configuration.NbJour);
                sbHDr.Append("UNION ");
                sbHDr.Append("SELECT '3' AS typ, e.no_magasin, e.caisse, e.date_vte, l.n_debit, UPPER(mr.date_dif), r.type_reg, co.code, 0, mr.rg , mr.valeurdevise, 0.0, 0, false, '', mr.no_modreg ");
                sbHDr.Append("FROM modreg AS mr ");
                sbHDr.Append("LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) ");
                sbHDr.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
                sbHDr.Append("LEFT JOIN reglement As r ON(r.no_reglement = mr.no_reglement) ");
                sbHDr.Append("LEFT JOIN bon AS b ON(mr.no_bon = b.no_bon) ");
                sbHDr.Append("LEFT JOIN code AS co ON(co.no_code = b.no_code) ");
                sbHDr.AppendFormat("WHERE e.no_magasin = {0} AND e.date_vte + {1} >= now() AND mr.quarantaine = 0", noMagasin, _Configuration.NbJour);
                sbHDr.Append(") ");
                // For one ticket (same date, store, register and debit number), typ orders the
                // rows: header '1', then details '2', then payments '3'.
                sbHDr.Append("ORDER BY date_vte, no_magasin, caisse, n_debit, typ");

                string tmpFilename = ctx.GetTempFilename();
                // Pads CodeMagasin to four digits, so 7 gives "Ventes0007".
                string exportName = String.Format("Ventes{0:0000}", _Configuration.CodeMagasin);

                // Execution de la tache, traitement des resultats
                SQLDirectReader sqlClientReader = new SQLDirectReader(ctx.Pool, sbHDr.ToString());
                // Runs with the query result and overwrites any existing content of the temporary
                // file.
                sqlClientReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                {
                    StreamWriter sw = new StreamWriter(tmpFilename, false, Encoding.UTF8);
                    try
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            // Annulation
                            Reader.CancelCheck();

                            object[] sqlDatas = new object[SqlDataResult.DataReader.FieldCount];
                            SqlDataResult.DataReader.GetValues(sqlDatas);
                            StringBuilder sb = new StringBuilder();
                            for (int i = 0; i < SqlDataResult.DataReader.FieldCount; i++)
                            {
                                // Met les double cotes sur les entre (notamment avec les strings).
                                sb.Append("\"");
                                // A null field is written as "". Every field, the last included,
                                // ends with ';', so the values 1 and null give "1";"";.
                                if(!SqlDataResult.DataReader.IsDBNull(i))
                                    sb.Append(SqlDataResult.DataReader.GetString(i));
                                sb.Append("\";");
                            }
                            sw.WriteLine(sb.ToString());
                        }
                    }
                    finally 
                    { 
                        // Closing in finally flushes the file and releases the handle even when
                        // the loop stops on cancellation or error.
                        sw.Close(); 
                    }
                } ;
                // Runs the query and the callback and reports progress through the context; the
                // file is complete only after this returns.
                sqlClientReader.Execute(ctx.ProgressTraitment);

                TmpFiles.Add(tmpFilename);
                // The recipient sees this name, not the temporary path.
                AttachedFilenames.Add(exportName + ".Csv");
                    
                // Construction du message électronique.
                StringBuilder sb1 = new StringBuilder();

                // HTML body; each sentence goes through LoadPack for translation.
                sb1.AppendLine(@"<p class=""hello"">");
                sb1.AppendLine(LoadPack.Translate("Bonjour,"));
                sb1.AppendLine("</p>");

                sb1.AppendLine("<p>");
                sb1.AppendLine(LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadPack.ProductName));
                sb1.AppendLine("</p>");

                sb1.AppendLine("<p>");
                sb1.AppendLine(LoadPack.Translate("Cette exportation étant terminée, vous en trouverez, jointe à ce message électronique, une copie au format CSV."));
                sb1.AppendLine("</p>");

                sb1.AppendLine(@"<p class=""sign"">");
                sb1.AppendLine(LoadPack.Translate("Le robot de tâches automatisées."));
                sb1.AppendLine("</p>");

                string emailSubject = _Configuration.EmailSubject;
                // Only an empty string triggers the translated default subject.
                if (emailSubject == string.Empty)
                    emailSubject = LoadPack.Translate("Exportation de données Polaris terminée");

                // Envoi du courriel
                this.SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, base.NoProfil, "", emailSubject, sb1.ToString(), TmpFiles.ToArray(), AttachedFilenames.ToArray(), true, false);
            }
            finally
            {
                // Runs whether sending succeeded or not.
                foreach (string tmpFilename in TmpFiles) 
                    File.Delete(tmpFilename);
            }
        }

        // Valeur litterale SQL echappee.
        private static string SqlLiteral(string value)
        {
            if (value == null)
                value = "";
            // Doubles backslashes for the E'' form and doubles single quotes, so O'B\ becomes
            // E'O''B\\'. A null value gives E''.
            return "E'" + value.Replace("\\", "\\\\").Replace("'", "''") + "'";
        }
    }

    /// <summary>
    /// Arguments de la tâche d'exportation des ventes Ralvemex EC.
    /// </summary>
    public class CronArgsRalvemexVente : SerializableXml<CronArgsRalvemexVente>
    {
        /// <summary>
        /// Serialized as XML through SerializableXml; a field left out keeps the default set here.
        /// </summary>
        public VNWURL URL = new VNWURL();
        public bool Compression = false;
        public string EmailAddress = "";
        public string EmailSubject = "";
        /// <summary>
        /// Used only in the attachment name.
        /// </summary>
        public int CodeMagasin = 0;
        /// <summary>
        /// Used only as the store filter in the query, after escaping.
        /// </summary>
        public string No_Magasin = "";
        /// <summary>
        /// Number of days in the export window, 10 by default.
        /// </summary>
        public int NbJour = 10;
    }

    /// <summary>
    /// Arguments des tâches de synchronisation automatique des clients Ralvemex EC.
    /// </summary>
    public class CronArgsRalvemexImportClient : SerializableXml<CronArgsRalvemexImportClient>
    {
        /// <summary>
        /// Settings for the client synchronisation tasks, in the same XML form; store and card type
        /// are kept as strings.
        /// </summary>
        public VNWURL URL = new VNWURL();
        public string EmailAddress = "";
        public string EmailSubject = "";
        public string No_Magasin = "";
        public string No_Type_Carte = "";
    }

}
