/*
 * Runs as a scheduled task that awards fixed-value vouchers to loyalty cards, exports members and
 * vouchers to one CSV file and emails that file. Run first turns every full 50 points on
 * qualifying cards into a voucher and debits the card, sending the writes in batches. It then
 * streams a member query into a temporary file. Along the way it fills in a generated mail and
 * password for members with an empty mail and saves those values back to the member table. Voucher
 * rows are appended to the same file before it is mailed with a summary and deleted in the finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NetworkLayer;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using System.Text;
using RepGestionBase;
using Replication = RepGestionBase.Replication;
using TemplateObjet;
using RepGestionSQL;
using GestionBase;
using GestionBase.ClassWrite;

namespace evleNex
{
    /// <summary>
    /// Scheduled task whose arguments are CronArgsRalvemexClient, reached through _Configuration in
    /// Run; the voucher, export and mail steps all happen in one Run call.
    /// </summary>
    public class TacheRalvemexClient : CronTacheWithArgs<CronArgsRalvemexClient>
    {
        Dictionary<string, string> _DicLibelle = new Dictionary<string, string>();

        public TacheRalvemexClient()
        {
        }

        /// <summary>
        /// Each stage runs in order on the same context: vouchers are written before the export, so
        /// vouchers created in this run appear in the exported voucher rows.
        /// </summary>
        protected override void Run(RepGestionBase.ContexteReplicateur ctx, norroZo.Utilitaire.CronTache.CronTacheRunOutArgs OutArgs)
        {
            // There is no catch block, so an exception leaves IsError false and propagates to the
            // caller after the finally block has deleted the listed files.
            OutArgs.IsError = false;
            List<string> lstfile = new List<string>();
            try
            {
                List<string> lstLibFile = new List<string>();
                // lstfile and lstLibFile are paired by index: the temporary path here is sent
                // under the attachment name Clients.Csv.
                string fileclients = ctx.GetTempFilename();
                string Libclients = "Clients";

                #region Génération Bons de pompes
                {
                    StringBuilder reqCodesBons = new StringBuilder();
                    reqCodesBons.Append("SELECT ca.no_carte, ca.n_point, ca.no_membre ");
                    reqCodesBons.Append("FROM carte AS ca ");
                    reqCodesBons.Append("LEFT JOIN codecarte AS cc ON(cc.no_carte = ca.no_carte) ");
                    reqCodesBons.Append("LEFT JOIN code AS c ON(c.no_code = cc.no_code) ");
                    // In SQL LIKE each underscore matches exactly one character, so only codes of
                    // twelve characters starting with 99 qualify; the n_point >= 50 filter
                    // guarantees at least one voucher per returned row.
                    reqCodesBons.Append("WHERE trim(both from c.code) like '99__________' AND ca.n_point >= 50");

                    Replication.Instructions ins = new RepGestionBase.Replication.Instructions();
                    // A positive day count sets an expiry relative to the issue date, for example
                    // 30 gives today plus 30 days; zero or negative gives DateTime.MinValue.
                    int jour = ctx.UserParam.GetInt32("ParamsBonscadeauxJour");

                    {
                        SQLDirectReader r = new SQLDirectReader(ctx.Pool, reqCodesBons.ToString());
                        r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                        {
                            while (SqlDataResult.DataReader.Read())
                            {
                                // Checked on every row so a cancelled task stops while the reader
                                // is still being consumed.
                                Reader.CancelCheck();
                                int n_point = SqlDataResult.DataReader.GetInt32(1);
                                String codeCarte = SqlDataResult.DataReader.GetString(0);
                                // Each pass issues one 50-unit voucher and subtracts 50 from a
                                // local copy of the balance: 130 points gives two vouchers (130,
                                // 80, then 30 left), and the 30 stays on the card.
                                while (n_point >= 50)
                                {
                                    TBon bon = new TBon();
                                    // Issue date is the current UTC date with the time part
                                    // removed, so every voucher from one run shares the same date.
                                    bon.Date_Emis = DateTime.UtcNow.Date;
                                    if (jour > 0)
                                        bon.Date_Validite = bon.Date_Emis.AddDays(jour);
                                    else
                                        bon.Date_Validite = DateTime.MinValue;

                                    bon.Libelle = LoadResources.LoadPack.Translate("Carte privilège");
                                    bon.Type_Bon = RepCommon.TType_Bon.BonScadeaux;
                                    // A card with no member keeps the literal value on the next
                                    // line instead of throwing on a NULL column.
                                    if (SqlDataResult.DataReader.IsDBNull(2))
                                        bon.No_Membre = "%nil%";
                                    else
                                        bon.No_Membre = SqlDataResult.DataReader.GetString(2);
                                    bon.No_Monnaies = "16384";
                                    bon.No_Si_EntCdeCli = "%nil%";
                                    bon.No_ModReg = "%nil%";
                                    bon.No_LigVte = "%nil%";
                                    bon.Flag = 0;
                                    bon.Montant = 50;
                                    // Generated voucher codes begin with 98, which is the prefix
                                    // the voucher export query filters on later in this run.
                                    bon.Code.AutoCodeBarres.Masque = "98_________<key>";
                                    ins.Add(bon.InstructionWrite());
                                    // The debit is built from column 0, the card number, and gives
                                    // -50 for each voucher, so the card total falls by 50 times
                                    // the number of vouchers issued.
                                    Replication.InstMajCarte instmaj = new RepGestionBase.Replication.InstMajCarte(codeCarte);
                                    instmaj.N_Point = -50;
                                    bon.Instruction.Instructions.Add(instmaj);
                                    n_point = n_point - 50;
                                }
                            }
                        };
                        r.Execute(ctx.ProgressTraitment);
                    }
                    // Instructions are sent in several operations rather than one; the test runs
                    // after each add, so a batch is flushed when it reaches 21 instructions.
                    if (ins.Count > 0)
                    {
                        Replication.Instructions insTmp = new RepGestionBase.Replication.Instructions();
                        foreach (RepGestionBase.Replication.Instruction inst in ins)
                        {
                            insTmp.Add(inst);
                            if (insTmp.Count > 20)
                            {
                                Replication.Operation op = new RepGestionBase.Replication.Operation();
                                op.Instructions.Add(insTmp);
                                RepGestionBase.Replication.NoReturns ret = op.TraitementOperation(ctx);
                                insTmp.Clear();
                            }
                        }
                        // Sends the remainder that never reached the batch threshold, for example
                        // 5 instructions after two full batches of 21 from a total of 47.
                        if (insTmp.Count > 0)
                        {
                            Replication.Operation op = new RepGestionBase.Replication.Operation();
                            op.Instructions.Add(insTmp);
                            RepGestionBase.Replication.NoReturns ret = op.TraitementOperation(ctx);
                        }
                    }
                }
                #endregion
                // false overwrites any existing content at the temporary path; both the member
                // rows and the voucher rows go through this single writer.
                using (StreamWriter writer = new StreamWriter(fileclients, false, Encoding.UTF8))
                {
                    {
                        StringBuilder reqClient = new StringBuilder();
                        // The leading constant '1' marks member rows, and '2' marks voucher rows,
                        // so readers of the file can tell the two record kinds apart; mail,
                        // motdepasse and no_membre must stay the last three columns because the
                        // loop below skips them by position.
                        reqClient.Append("SELECT '1', m.ident, m.nom, m.prenom, m.tel1, m.tel2, m.sexe, '', m.jj1, m.mm1, m.aa1, fc.date_create, a.adresse1, a.adresse2, a.adresse3, a.code_postal, a.ville, a.tel1, a.fax, p.pays, p.province, array_to_string(cd.codes, ',') as codes, cd.date_creations, CASE WHEN cd.date_validites = '2100-01-01' THEN '1800-01-01' ELSE  cd.date_validites END, cd.n_point, m.mail, m.motdepasse, m.no_membre ");
                        reqClient.Append("FROM membre AS m ");
                        reqClient.Append("LEFT JOIN familleclient AS fc ON(fc.no_familleclient = m.no_familleclient) ");
                        reqClient.Append("LEFT JOIN adresses AS a ON(a.no_adresses = fc.no_adresses) ");
                        reqClient.Append("LEFT JOIN ");
                        // COALESCE maps a missing validity to 2100-01-01, so MIN only returns that
                        // date when none of the member's cards has a validity; the outer CASE then
                        // exports 1800-01-01 in that case.
                        reqClient.Append("(SELECT c.no_membre, array_accum(trim(both from COALESCE(co.code, '0'))) AS codes, Min(c.date_emit) AS date_creations,  Min(COALESCE(c.date_validite, '2100-01-01')) AS date_validites, SUM(c.n_point) AS n_point ");
                        reqClient.Append("FROM carte AS c ");
                        reqClient.Append("LEFT JOIN codecarte AS cc ON(c.no_carte = cc.no_carte) ");
                        reqClient.Append("LEFT JOIN code AS co ON(cc.no_code = co.no_code) ");
                        reqClient.Append("GROUP BY c.no_membre ");
                        reqClient.Append(") AS cd ON(cd.no_membre = m.no_membre) ");
                        reqClient.Append("LEFT JOIN pays AS p ON(p.no_pays = a.no_pays)");

                        // Keyed by member number so each member gets at most one update, even if
                        // the member appears on several rows.
                        Dictionary<string, string[]> dicmail = new Dictionary<string, string[]>();
                        {
                            SQLDirectReader r = new SQLDirectReader(ctx.Pool, reqClient.ToString());
                            r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                            {
                                while (SqlDataResult.DataReader.Read())
                                {
                                    Reader.CancelCheck();
                                    var temp = new object[SqlDataResult.DataReader.FieldCount];
                                    SqlDataResult.DataReader.GetValues(temp);
                                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                                    // The query has 28 columns, so this writes the first 25 as
                                    // quoted fields each followed by a semicolon, with a NULL
                                    // written as "".
                                    for (int i = 0; i < SqlDataResult.DataReader.FieldCount - 3; i++)
                                    {
                                        builder.Append("\"");
                                        if (!SqlDataResult.DataReader.IsDBNull(i))
                                            builder.Append(SqlDataResult.DataReader.GetString(i));
                                        builder.Append("\";");
                                    }
                                    // gestion mail et pwd pour membre sans mail
                                    String mail = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("mail"));
                                    String pwd = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("motdepasse"));
                                    if (mail == "")
                                    {
                                        // Codes are the comma-joined card codes built by
                                        // array_to_string in the query.
                                        String [] codes = (SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("codes")) ?? "").Split(','); // membre sans carte : pas de code
                                        string code = "";
                                        foreach (String s in codes)
                                        {
                                            // Each code is left-padded with zeros to 13 characters
                                            // before its prefix is compared, for example "123"
                                            // becomes "0000000000123"; the first match wins.
                                            if (s.Trim().PadLeft(13, '0').Substring(0, TacheRalvemexImportClient._CodeDeb.Length) == TacheRalvemexImportClient._CodeDeb)
                                            {
                                                code = s;
                                                break;
                                            }
                                        }
                                        // When no code matches, code stays empty and the address
                                        // is just the domain part after "@".
                                        mail = string.Format("{0}@client-mail.example", code);
                                        // each such member gets a random password of its own
                                        byte[] alea = new byte[8];
                                        using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
                                            rng.GetBytes(alea);
                                        // Eight random bytes become 16 uppercase hex digits once
                                        // BitConverter's hyphens are removed.
                                        pwd = BitConverter.ToString(alea).Replace("-", "");
                                        String noMembre = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("no_membre"));
                                        // Only the first mail and password generated for a member
                                        // number are kept for the update.
                                        if (!dicmail.ContainsKey(noMembre))
                                            dicmail.Add(noMembre, new string[] { mail, pwd });
                                    }
                                    // Mail and password close the line, so each member line
                                    // carries 27 quoted fields.
                                    builder.Append("\"");
                                    builder.Append(mail);
                                    builder.Append("\";");
                                    builder.Append("\"");
                                    builder.Append(pwd);
                                    builder.Append("\";");

                                    writer.WriteLine(builder.ToString());
                                }
                            };
                            r.Execute(ctx.ProgressTraitment);
                        }
                        ///////////////// gestion membre sans mail
                        Replication.Operation op = new RepGestionBase.Replication.Operation();
                        // Each collected member gets one update of mail and motdepasse keyed by
                        // its member number, all inside a single operation.
                        foreach (KeyValuePair<string, string[]> kp in dicmail)
                        {
                            RepGestionBase.Replication.InstructionUpdate instMaj = new RepGestionBase.Replication.InstructionUpdate("membre",
                                                                                                    new RepGestionBase.Replication.Field[] { new RepGestionBase.Replication.Field("mail", kp.Value[0]),
                                                                                                                                    new RepGestionBase.Replication.Field("motdepasse", kp.Value[1]) },
                                                                                                                                    kp.Key);
                            op.Instructions.Add(instMaj);
                        }
                        // The operation is only processed when at least one member had an empty
                        // mail.
                        if (op.Instructions.Count > 0)
                        {
                            RepGestionBase.Replication.NoReturns ret = op.TraitementOperation(ctx);
                        }
                        
                        StringBuilder reqBon = new StringBuilder();
                        // All ten columns are written, including the joined card codes of the
                        // voucher's member, which is empty when there is no member or card.
                        reqBon.Append("SELECT '2', b.date_emis, b.date_retour, b.montant, b.n_retour, b.libelle, date_validite, b.quarantaine, c.code, array_to_string(cd.codes, ',') ");
                        reqBon.Append("FROM bon AS b ");
                        reqBon.Append("LEFT JOIN code AS c ON(c.no_code = b.no_code) ");
                        reqBon.Append("LEFT JOIN membre AS m ON(m.no_membre = b.no_membre) ");
                        reqBon.Append("LEFT JOIN ");
                        reqBon.Append("(SELECT c.no_membre, array_accum(trim(both from COALESCE(co.code, '0'))) AS codes ");
                        reqBon.Append("FROM carte AS c ");
                        reqBon.Append("LEFT JOIN codecarte AS cc ON(c.no_carte = cc.no_carte) ");
                        reqBon.Append("LEFT JOIN code AS co ON(cc.no_code = co.no_code) ");
                        reqBon.Append("GROUP BY c.no_membre ");
                        reqBon.Append(") AS cd ON(cd.no_membre = m.no_membre) ");
                        // The same twelve-character pattern as above but with prefix 98, which
                        // matches the codes given to vouchers created earlier in this run.
                        reqBon.Append("WHERE trim(both from c.code) like '98__________'");
                        {
                            SQLDirectReader r = new SQLDirectReader(ctx.Pool, reqBon.ToString());
                            r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                            {
                                while (SqlDataResult.DataReader.Read())
                                {
                                    Reader.CancelCheck();
                                    var temp = new object[SqlDataResult.DataReader.FieldCount];
                                    SqlDataResult.DataReader.GetValues(temp);
                                    System.Text.StringBuilder builder = new System.Text.StringBuilder();
                                    for (int i = 0; i < SqlDataResult.DataReader.FieldCount; i++)
                                    {
                                        builder.Append("\"");
                                        if (!SqlDataResult.DataReader.IsDBNull(i))
                                            builder.Append(SqlDataResult.DataReader.GetString(i));
                                        builder.Append("\";");
                                    }
                                    
                                    writer.WriteLine(builder.ToString());
                                }
                            };
                            r.Execute(ctx.ProgressTraitment);
                        }
                    }
                }
                // The file is listed only after the writer is disposed, so it is flushed and
                // closed before being attached and later deleted.
                lstfile.Add(fileclients);
                lstLibFile.Add(Libclients + ".Csv");

                #region Rapport sommaire dans le mail.
                // Builds an HTML body from translated sentences; the hello and sign classes are
                // the only styling hooks.
                StringBuilder messBody = new StringBuilder();
                messBody.AppendLine("<p class=\"hello\">");
                messBody.AppendLine(LoadResources.LoadPack.Translate("Bonjour,"));
                messBody.AppendLine("</p>");
                messBody.AppendLine("<p>");
                messBody.AppendLine(LoadResources.LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadResources.LoadPack.ProductName));
                messBody.AppendLine("</p>");
                messBody.AppendLine("<p>");
                messBody.AppendLine(LoadResources.LoadPack.Translate("Cette exportation étant terminée, vous en trouverez, jointe à ce message électronique, une copie au format CSV."));

                messBody.AppendLine("</p>");
                messBody.AppendLine("<p class=\"sign\">");
                messBody.AppendLine(LoadResources.LoadPack.Translate("Le robot de tâches automatisées."));
                messBody.AppendLine("</p>");

            #endregion

                string strSubject = this._Configuration.EmailSubject;

                // An empty configured subject falls back to a translated default.
                if (strSubject == string.Empty)
                    strSubject = LoadResources.LoadPack.Translate("Exportation de données Polaris terminée");

                
                // Sends the files listed in lstfile with their attachment names, to the configured
                // address and URL.
                this.SendFiles(ctx, this._Configuration.URL, this._Configuration.EmailAddress, NoProfil, "", strSubject, messBody.ToString(), lstfile.ToArray(), lstLibFile.ToArray(), true, false);
            }
            finally
            {
                // Deletes every file in lstfile after sending, and also when a step throws after
                // the file was listed.
                foreach (string f in lstfile)
                    File.Delete(f);
            }
        }
    }

    /// <summary>
    /// Task settings stored as XML; the task reads URL, EmailAddress and EmailSubject through
    /// _Configuration.
    /// </summary>
    public class CronArgsRalvemexClient : SerializableXml<CronArgsRalvemexClient>
    {
        public NetworkLayer.Utilitaires.VNWURL URL = new VNWURL();
        public bool Compression = false;
        public string EmailAddress = "";
        /// <summary>
        /// Empty means Run uses its translated default subject.
        /// </summary>
        public string EmailSubject = "";
    }
}
