/*
 * Exports the customers holding at least one card that has a code of type 3 beginning with one of
 * the configured prefixes. Run first loads all codes of those cards, grouped by member. It then
 * streams the members to a tab-separated UTF-8 temporary file, one line per member, joining that
 * member's card and code lists with commas. The file is sent through SendFiles under the name
 * ClientPrivate plus the licence ID. Both queries reuse the same card subquery, and its prefix
 * parameters are attached by Commande.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using LoadResources;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using RepCommon;
using RepGestionBase;

namespace melbeRia
{
    /// <summary>
    /// Paramètres de l'exécution serveur de l'export clients
    /// </summary>
    public class CronArgsExportClient : TemplateObjet.SerializableXml<CronArgsExportClient>
    {
        /// <summary>
        /// Destination du fichier (file, ftp, pftp ou email)
        /// </summary>
        public VNWURL URL = new VNWURL();
        /// <summary>
        /// Passed to SendFiles together with the subject and the client count as the message text.
        /// </summary>
        public string EmailAddress = "";
        public string EmailSubject = "";
        /// <summary>
        /// Débuts des codes des cartes à exporter, séparés par des ';' (ex : 999905;999906 ou 9999)
        /// </summary>
        public string EncodageSupport = "";
    }

    /// <summary>
    /// Export des clients porteurs d'une carte dont le code commence par un des codes d'exportation, dans le
    /// fichier ClientPrivate{licence}.Txt (colonnes de Post, séparées par des tabulations) que TacheImportClient
    /// des autres magasins lit.
    /// </summary>
    public class TacheExportClient : CronTacheWithArgs<CronArgsExportClient>
    {
        /// <summary>
        /// Colonne (suivie d'un espace) de la date de dernière modification du membre d'alias m : la plus récente
        /// de celles du membre, de sa famille, de son adresse et de ses cartes.
        /// </summary>
        public static string ReadDate()
        {
            // The trailing space is needed because the caller appends "FROM" directly after this
            // column.
            return "GREATEST(m.t_lastmaj, (SELECT max(ct.t_lastmaj) FROM carte AS ct WHERE ct.no_membre = m.no_membre), " +
                "(SELECT fa.t_lastmaj FROM familleclient AS fa WHERE fa.no_familleclient = m.no_familleclient), " +
                "(SELECT ad.t_lastmaj FROM familleclient AS fa JOIN adresses AS ad ON(ad.no_adresses = fa.no_adresses) WHERE fa.no_familleclient = m.no_familleclient)) AS datemaj ";
        }

        /// <summary>
        /// Empty configuration is rejected before any query, and the count written is returned in
        /// OutArgs.Message.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            List<string> prefixes = new List<string>();
            // Blank entries are dropped: "9999; ;999905" gives two prefixes.
            foreach (string p in _Configuration.EncodageSupport.Split(';'))
                if (p.Trim() != "")
                    prefixes.Add(p.Trim());
            if (prefixes.Count == 0)
                throw new Exception(LoadPack.Translate("Aucun code d'exportation indiqué"));

            // Cartes dont un code électronique commence par un des codes d'exportation
            StringBuilder cartes = new StringBuilder("SELECT cc.no_carte FROM codecarte AS cc JOIN code AS co ON(co.no_code = cc.no_code) WHERE co.type = 3 AND (");
            // With two prefixes the condition reads co.code LIKE @p0 || '%' OR co.code LIKE @p1 ||
            // '%'; Commande passes the list in this same order.
            for (int i = 0; i < prefixes.Count; i++)
                cartes.AppendFormat("{0}co.code LIKE @p{1} || '%'", i > 0 ? " OR " : "", i);
            cartes.Append(")");

            Dictionary<string, List<string[]>> codes = new Dictionary<string, List<string[]>>();
            using (IDbCommand cmd = Commande(ctx, prefixes, "SELECT c.no_membre, c.no_carte, c.date_validite, c.date_emit, c.p_rem, co.code FROM carte AS c " +
                "JOIN codecarte AS cc ON(cc.no_carte = c.no_carte) JOIN code AS co ON(co.no_code = cc.no_code) " +
                "WHERE c.no_carte IN(" + cartes + ") ORDER BY c.no_membre, c.no_carte, co.code"))
            using (IDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    string no_membre = Texte(rd, 0);
                    if (!codes.ContainsKey(no_membre))
                        codes.Add(no_membre, new List<string[]>());
                    // Array layout is card, validity, issue date, discount, code; a NULL validity
                    // is written as "%nil%" and a NULL issue date as "".
                    codes[no_membre].Add(new string[] { Texte(rd, 1), rd.IsDBNull(2) ? "%nil%" : StringSQL.FormatSQLDateTime(rd.GetDateTime(2)),
                        rd.IsDBNull(3) ? "" : StringSQL.FormatSQLDateTime(rd.GetDateTime(3)), Texte(rd, 4), Texte(rd, 5) });
                }
            }

            string fichier = ctx.GetTempFilename();
            int nb = 0;
            // UTF8Encoding(false) writes no byte-order mark at the start of the file.
            using (StreamWriter sw = new StreamWriter(fichier, false, new UTF8Encoding(false)))
            using (IDbCommand cmd = Commande(ctx, prefixes, "SELECT m.no_membre, m.ident, m.nom, m.prenom, m.tel1, m.tel2, m.sexe, m.jj1, m.jj2, m.jj3, m.mm1, m.mm2, m.mm3, " +
                "m.aa1, m.aa2, m.aa3, m.crit1, m.crit2, m.crit3, m.mail, m.motdepasse, m.flag & 1, a.adresse1, a.adresse2, a.adresse3, a.code_postal, a.ville, " +
                "a.tel1, a.fax, a.no_pays, f.date_create, p.md5, p.size, p.data, " + ReadDate() +
                "FROM membre AS m LEFT JOIN familleclient AS f ON(f.no_familleclient = m.no_familleclient) " +
                "LEFT JOIN adresses AS a ON(a.no_adresses = f.no_adresses) " +
                "LEFT JOIN listesequencephoto AS l ON(l.no_sequencephoto = m.no_sequencephoto AND l.index = 0) " +
                "LEFT JOIN photo AS p ON(p.no_photo = l.no_photo) " +
                "WHERE m.no_membre IN(SELECT no_membre FROM carte WHERE no_carte IN(" + cartes + ")) AND COALESCE(f.quarantaine, 0) = 0 ORDER BY m.no_membre"))
            using (IDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    ctx.ProgressTraitment.CancelCheck();
                    List<string> ligne = new List<string>();
                    // Columns 1 to 29 (ident through no_pays) go out as text; the member number in
                    // column 0 is only used as the lookup key.
                    for (int i = 1; i <= 29; i++)
                        ligne.Add(Texte(rd, i));
                    ligne.Add(rd.IsDBNull(30) ? "" : StringSQL.FormatSQLDateTime(rd.GetDateTime(30)));
                    // The photo fields (md5, size, data) are written only when the size is
                    // positive; otherwise "", "0", "".
                    bool photo = !rd.IsDBNull(32) && Convert.ToInt64(rd.GetValue(32)) > 0;
                    ligne.Add(photo ? Texte(rd, 31) : "");
                    ligne.Add(photo ? Texte(rd, 32) : "0");
                    ligne.Add(photo ? Texte(rd, 33) : "");

                    // Une entrée par carte (validité, émission, remise), une par code (code et sa carte)
                    List<string> validite = new List<string>(), emission = new List<string>(), remise = new List<string>(), code = new List<string>(), carte = new List<string>();
                    // Example: card A with codes x and y, then card B with code z, gives validity
                    // "vA,vB", codes "x,y,z" and cards "A,A,B".
                    string derniere = null;
                    // Each member selected has a card from the same subquery, and that card brings
                    // at least its matching code, so the lookup finds an entry.
                    foreach (string[] c in codes[Texte(rd, 0)])
                    {
                        if (c[0] != derniere)
                        {
                            validite.Add(c[1]);
                            emission.Add(c[2]);
                            remise.Add(c[3]);
                            derniere = c[0];
                        }
                        code.Add(c[4]);
                        carte.Add(c[0]);
                    }
                    ligne.Add(string.Join(",", validite.ToArray()));
                    ligne.Add(string.Join(",", emission.ToArray()));
                    ligne.Add(string.Join(",", remise.ToArray()));
                    ligne.Add(string.Join(",", code.ToArray()));
                    ligne.Add(string.Join(",", carte.ToArray()));
                    // The last field is the latest modification date from ReadDate.
                    ligne.Add(rd.IsDBNull(34) ? "" : StringSQL.FormatSQLDateTime(rd.GetDateTime(34)));
                    sw.WriteLine(string.Join("\t", ligne.ToArray()));
                    nb++;
                }
            }

            SendFiles(ctx, _Configuration.URL, _Configuration.EmailAddress, "", "", _Configuration.EmailSubject, LoadPack.StringFormat("{0} client(s) exporté(s)", nb),
                new string[] { fichier }, new string[] { string.Format("ClientPrivate{0}.Txt", ctx.Daemon.Licence.LicenceID) }, true, false);
            OutArgs.Message = LoadPack.StringFormat("{0} client(s) exporté(s)", nb);
        }

        /// <summary>
        /// Each command gets the prefix list as its parameters, as both queries embed the same card
        /// subquery.
        /// </summary>
        private static IDbCommand Commande(ContexteReplicateur ctx, List<string> Prefixes, string SQL)
        {
            IDbCommand cmd = ctx.SqlConnection.CreateCommand();
            cmd.CommandText = SQL;
            RepGestionSQL.SQLDirectReader.Parametres(cmd, Prefixes.ToArray());
            return cmd;
        }

        /// <summary>
        /// Valeur d'une colonne en texte sur une ligne (sans tabulation ni retour à la ligne), "" pour NULL.
        /// </summary>
        private static string Texte(IDataReader rd, int i)
        {
            // Keeps a value on its line: tabs and line breaks become spaces, so the tab-separated
            // layout holds.
            if (rd.IsDBNull(i))
                return "";
            return Convert.ToString(rd.GetValue(i), CultureInfo.InvariantCulture).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
