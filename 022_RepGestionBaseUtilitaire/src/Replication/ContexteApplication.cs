/*
 * Applies a batch of Instruction objects to a PostgreSQL database in one transaction and collects
 * the keys of the rows they create. Appliquer chooses the caller's transaction or opens and
 * finishes its own. AppliquerLot indexes every instruction of the tree by id, then AppliquerListe
 * walks it depth-first, applying each instruction once and handing its returned key to its
 * children and to the instructions named in its Liens. Instructions call back into the public
 * helpers, which build SQL from quoted identifiers and untyped parameters. Column lists and linked
 * automatic values are cached for one batch only, since a context serves a single batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Le réplicateur local : applique un lot d'instructions à la base PostgreSQL dans une transaction,
    /// donne leurs numéros aux nouvelles lignes et les rend. Une instruction en échec annule tout le lot.
    /// </summary>
    internal class ContexteApplication
    {
        /// <summary>
        /// Only ASCII letters, digits and underscores, not starting with a digit, are accepted; any
        /// other name is rejected by Identifiant, never escaped.
        /// </summary>
        private static readonly Regex _Identifiant = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        private static readonly Regex _Marque = new Regex(@"'\{(\d+)\}'|\{(\d+)\}");

        private readonly NpgsqlConnection _Connexion;
        private readonly NpgsqlTransaction _Transaction;
        /// <summary>
        /// Outer key is the table name exactly as given (case-sensitive); inner keys are column
        /// names compared without case, mapped to information_schema data_type.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _Colonnes = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Holds nested instructions too, so Lier can reach an instruction that has not been
        /// visited yet.
        /// </summary>
        private readonly Dictionary<uint, Instruction> _Index = new Dictionary<uint, Instruction>();
        private readonly Dictionary<uint, string> _Cles = new Dictionary<uint, string>();
        /// <summary>
        /// Column/value pairs for instructions not applied yet, replayed by AppliquerListe just
        /// before they run.
        /// </summary>
        private readonly Dictionary<uint, List<KeyValuePair<string, string>>> _EnAttente = new Dictionary<uint, List<KeyValuePair<string, string>>>();
        /// <summary>
        /// Makes each id run at most once, even if it appears at several places in the tree.
        /// </summary>
        private readonly HashSet<uint> _Faites = new HashSet<uint>();
        /// <summary>
        /// Values of calculations, stored under the IdAuto of the calculations linked to them.
        /// </summary>
        private readonly Dictionary<string, object> _ValeursAuto = new Dictionary<string, object>();
        private readonly NoReturns _Retours = new NoReturns();

        private ContexteApplication(NpgsqlConnection Connexion, NpgsqlTransaction Transaction)
        {
            _Connexion = Connexion;
            _Transaction = Transaction;
        }

        /// <summary>
        /// Applique le lot dans la transaction donnée, ou dans une transaction à lui sur la connexion
        /// (ouverte si besoin) qu'il valide ou annule.
        /// </summary>
        public static NoReturns Appliquer(IDbConnection Connexion, IDbTransaction Transaction, IEnumerable<Instruction> Lot)
        {
            NpgsqlConnection cnx = Connexion as NpgsqlConnection;
            // Any other provider is refused before anything is done.
            if (cnx == null)
                throw new ArgumentException("Le réplicateur local demande une connexion PostgreSQL.", "Connexion");
            List<Instruction> lot = Lot.Where(i => i != null).ToList();
            // With a caller's transaction nothing is committed or rolled back here: the caller
            // decides the outcome.
            if (Transaction != null)
                return new ContexteApplication(cnx, (NpgsqlTransaction)Transaction).AppliquerLot(lot);
            // Remembered so that the finally block closes the connection only if it was opened
            // here.
            bool ouverte = cnx.State == ConnectionState.Open;
            if (!ouverte)
                cnx.Open();
            try
            {
                using (NpgsqlTransaction tr = cnx.BeginTransaction())
                {
                    try
                    {
                        NoReturns r = new ContexteApplication(cnx, tr).AppliquerLot(lot);
                        tr.Commit();
                        return r;
                    }
                    catch
                    {
                        // Rollback undoes every instruction already applied, then the original
                        // exception goes on to the caller.
                        tr.Rollback();
                        throw;
                    }
                }
            }
            finally
            {
                if (!ouverte)
                    cnx.Close();
            }
        }

        private NoReturns AppliquerLot(List<Instruction> Lot)
        {
            // Built before anything runs so that links to later or deeper instructions resolve;
            // with duplicate ids the last one wins.
            foreach (Instruction i in Lot.SelectMany(i => i.Toutes()))
                _Index[i.IdInsttruction] = i;
            AppliquerListe(Lot, null, null);
            return _Retours;
        }

        private void AppliquerListe(IEnumerable<Instruction> Lot, Instruction Mere, string CleMere)
        {
            foreach (Instruction i in Lot)
            {
                // Add returns false for an id already applied, which is then skipped entirely,
                // children included.
                if (!_Faites.Add(i.IdInsttruction))
                    continue;
                // The parent's key is passed under the parent's ColonneCle, only when the parent
                // returned a key and Recoit accepts it.
                if (Mere != null && CleMere != null && Recoit(i, Mere))
                    i.RecoitCle(Mere.ColonneCle, CleMere);
                List<KeyValuePair<string, string>> attente;
                // Keys queued by Lier from instructions applied earlier are given after the
                // parent's key.
                if (_EnAttente.TryGetValue(i.IdInsttruction, out attente))
                    foreach (KeyValuePair<string, string> kv in attente)
                        i.RecoitCle(kv.Key, kv.Value);

                string no;
                try
                {
                    no = i.Appliquer(this);
                }
                catch (ReplicationException)
                {
                    // Rethrown unchanged so it keeps the instruction that raised it, possibly a
                    // nested one.
                    throw;
                }
                catch (Exception e)
                {
                    // Any other failure is wrapped with the instruction being applied.
                    throw new ReplicationException(i, e);
                }

                // A null or empty result records no key, produces no NoReturn and resolves no
                // link; children then get a null CleMere and receive nothing from this parent.
                if (!string.IsNullOrEmpty(no))
                {
                    _Cles[i.IdInsttruction] = no;
                    _Retours.Add(new NoReturn(i.Table, no));
                    foreach (uint lien in i.Liens)
                        Lier(i, no, lien);
                }
                // Children run right after their parent, before its next sibling, so they see its
                // key.
                AppliquerListe(i.Instructions, i, no);
            }
        }

        /// <summary>
        /// Une instruction à champs reçoit la clé d'une autre table si sa table en a la colonne ; les
        /// autres choisissent elles-mêmes (RecoitCle).
        /// </summary>
        private bool Recoit(Instruction Receveuse, Instruction Source)
        {
            // Instructions without fields always accept; their RecoitCle decides what to keep.
            if (!(Receveuse is InstructionIU))
                return true;
            // A field instruction never takes a key from its own table, and only takes one its
            // table has a column for.
            return Receveuse.Table != Source.Table && Colonnes(Receveuse.Table).ContainsKey(Source.ColonneCle);
        }

        /// <summary>
        /// L'instruction liée reçoit la clé (colonne no_&lt;table&gt;) : avant d'être appliquée, ou par une
        /// mise à jour si elle l'a déjà été.
        /// </summary>
        private void Lier(Instruction Source, string No, uint IdLiee)
        {
            Instruction liee;
            // Unknown ids and refused keys are dropped silently.
            if (!_Index.TryGetValue(IdLiee, out liee) || !Recoit(liee, Source))
                return;
            string cleLiee;
            if (_Cles.TryGetValue(IdLiee, out cleLiee))
            {
                // The linked instruction already ran: its row, found by its own key, gets the
                // source key by UPDATE; without a key column nothing is written.
                if (liee is InstructionIU && Colonnes(liee.Table).ContainsKey(liee.ColonneCle))
                    MettreAJour(liee.Table, new Fields(new Field[] { new Field(Source.ColonneCle, No) }), liee.ColonneCle + " = {0}", new object[] { cleLiee });
                return;
            }
            List<KeyValuePair<string, string>> attente;
            // Several sources may queue keys for the same instruction; all are kept in order.
            if (!_EnAttente.TryGetValue(IdLiee, out attente))
                _EnAttente[IdLiee] = attente = new List<KeyValuePair<string, string>>();
            attente.Add(new KeyValuePair<string, string>(Source.ColonneCle, No));
        }

        /// <summary>
        /// Nom de table ou de colonne, contrôlé et cité.
        /// </summary>
        public string Identifiant(string Nom)
        {
            // Null or invalid names throw; a valid name is lowercased and double-quoted, e.g.
            // NoArticle gives "noarticle".
            if (Nom == null || !_Identifiant.IsMatch(Nom))
                throw new ArgumentException("Nom SQL invalide : " + Nom);
            return "\"" + Nom.ToLowerInvariant() + "\"";
        }

        /// <summary>
        /// Colonnes de la table et leur type.
        /// </summary>
        public Dictionary<string, string> Colonnes(string Table)
        {
            Dictionary<string, string> cols;
            if (_Colonnes.TryGetValue(Table, out cols))
                return cols;
            cols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Only the current schema is searched, with the table name lowercased.
            using (NpgsqlCommand cmd = Commande("SELECT column_name, data_type FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @t"))
            {
                cmd.Parameters.AddWithValue("t", Table.ToLowerInvariant());
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        cols[r.GetString(0)] = r.GetString(1);
            }
            // Nothing is cached for an unknown table, so each later call queries again and throws
            // again.
            if (cols.Count == 0)
                throw new ReplicationException(null, "table inconnue : " + Table);
            _Colonnes[Table] = cols;
            return cols;
        }

        /// <summary>
        /// Vrai si la table existe et a toutes ces colonnes.
        /// </summary>
        public bool AColonnes(string Table, params string[] Noms)
        {
            try
            {
                // Only the unknown-table error becomes false; database errors still propagate.
                Dictionary<string, string> cols = Colonnes(Table);
                return Noms.All(n => cols.ContainsKey(n));
            }
            catch (ReplicationException)
            {
                return false;
            }
        }

        private NpgsqlCommand Commande(string Sql)
        {
            // Every command is bound to the context's connection and transaction.
            return new NpgsqlCommand(Sql, _Connexion, _Transaction);
        }

        /// <summary>
        /// Paramètre sans type : PostgreSQL le lit comme un littéral selon la colonne.
        /// </summary>
        private void Parametre(NpgsqlCommand Cmd, string Nom, string Table, string Colonne, object Valeur)
        {
            string texte = Field.ValeurSQL(Valeur);
            string type;
            // An empty string becomes NULL for non-text columns: "" for an integer column is sent
            // as NULL. Conditions pass a null Colonne, so their "" stays "".
            if (texte == "" && Colonne != null && Colonnes(Table).TryGetValue(Colonne, out type) && !type.Contains("char") && type != "text")
                texte = null;
            // Bytes go as bytea; anything else as untyped text that the server casts from its
            // context, with null as DBNull.
            NpgsqlParameter p = Valeur is byte[]
                ? new NpgsqlParameter(Nom, NpgsqlDbType.Bytea) { Value = Valeur }
                : new NpgsqlParameter(Nom, NpgsqlDbType.Unknown) { Value = (object)texte ?? DBNull.Value };
            Cmd.Parameters.Add(p);
        }

        /// <summary>
        /// Remplace les {0}, '{0}'... de la condition par des paramètres.
        /// </summary>
        private string Condition(NpgsqlCommand Cmd, string Table, string Condition, object[] Valeurs)
        {
            // Empty conditions throw, so no UPDATE, DELETE or count built here runs without a
            // WHERE.
            if (string.IsNullOrWhiteSpace(Condition))
                throw new ArgumentException("condition vide");
            HashSet<int> faits = new HashSet<int>();
            string sql = _Marque.Replace(Condition, m =>
            {
                // An index past the end of Valeurs throws IndexOutOfRangeException.
                int n = int.Parse(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
                // A repeated marker adds its parameter once: "a = {1} OR b < {1}" gives a single
                // @w1.
                if (faits.Add(n))
                    Parametre(Cmd, "w" + n, Table, null, Valeurs[n]);
                return "@w" + n;
            });
            return sql;
        }

        /// <summary>
        /// Un champ par colonne : le dernier donné l'emporte.
        /// </summary>
        private static List<Field> Uniques(Fields Champs)
        {
            // Groups keep the order of each name's first appearance and take the last field:
            // [qt=1, Prix=2, QT=3] gives [QT=3, Prix=2].
            return Champs.Where(f => f != null).GroupBy(f => f.Colonne).Select(g => g.Last()).ToList();
        }

        public string Inserer(string Table, Fields Champs)
        {
            Dictionary<string, string> cols = Colonnes(Table);
            string cle = "no_" + Table;
            using (NpgsqlCommand cmd = Commande(""))
            {
                List<string> noms = new List<string>();
                List<string> valeurs = new List<string>();
                // Un nouveau numéro porte le NUR de cette base dans ses 14 bits bas.
                string type;
                // Only a bigint key with no given value gets this expression: nextval 5 and NUR 3
                // give 5 × 16384 + 3 = 81923.
                string numero = cols.TryGetValue(cle, out type) && type == "bigint"
                    && !Uniques(Champs).Any(f => string.Equals(f.Name, cle, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(f.ValeurSQL()))
                    ? "nextval(pg_get_serial_sequence(@t, @c)) * 16384 + " + logger.ULog.AppLog.NUR : null;
                if (numero != null)
                {
                    noms.Add(Identifiant(cle));
                    valeurs.Add(numero);
                    cmd.Parameters.AddWithValue("t", Table.ToLowerInvariant());
                    cmd.Parameters.AddWithValue("c", cle.ToLowerInvariant());
                }
                foreach (Field f in Uniques(Champs))
                {
                    // An empty key field is skipped so that the generated number or the column
                    // default applies.
                    if (string.Equals(f.Name, cle, StringComparison.OrdinalIgnoreCase) && string.IsNullOrEmpty(f.ValeurSQL()))
                        continue;
                    noms.Add(Identifiant(f.Name));
                    // Parameter numbers follow valeurs.Count, which counts the key expression, so
                    // they may start at @p1.
                    valeurs.Add("@p" + valeurs.Count);
                    Parametre(cmd, "p" + (valeurs.Count - 1), Table, f.Name, f.Value);
                }
                StringBuilder sql = new StringBuilder("INSERT INTO " + Identifiant(Table));
                if (noms.Count == 0)
                    sql.Append(" DEFAULT VALUES");
                else
                    sql.Append(" (" + string.Join(", ", noms) + ") VALUES (" + string.Join(", ", valeurs) + ")");
                // A table with a no_<table> column returns the new key as text; other tables
                // return null.
                if (cols.ContainsKey(cle))
                {
                    sql.Append(" RETURNING " + Identifiant(cle));
                    cmd.CommandText = sql.ToString();
                    return Convert.ToString(cmd.ExecuteScalar());
                }
                cmd.CommandText = sql.ToString();
                cmd.ExecuteNonQuery();
                return null;
            }
        }

        public int MettreAJour(string Table, Fields Champs, string ConditionFormat, object[] Valeurs)
        {
            using (NpgsqlCommand cmd = Commande(""))
            {
                // Without fields it only counts matching rows, so callers still get the number of
                // rows the condition hits.
                if (Champs.Count == 0)
                {
                    cmd.CommandText = "SELECT count(*) FROM " + Identifiant(Table) + " WHERE " + Condition(cmd, Table, ConditionFormat, Valeurs);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
                List<string> sets = new List<string>();
                foreach (Field f in Uniques(Champs))
                {
                    sets.Add(Identifiant(f.Name) + " = @p" + sets.Count);
                    Parametre(cmd, "p" + (sets.Count - 1), Table, f.Name, f.Value);
                }
                // The condition's @w parameters are added after the @p ones; the two prefixes keep
                // names apart.
                cmd.CommandText = "UPDATE " + Identifiant(Table) + " SET " + string.Join(", ", sets) + " WHERE " + Condition(cmd, Table, ConditionFormat, Valeurs);
                return cmd.ExecuteNonQuery();
            }
        }

        public int Supprimer(string Table, string ConditionFormat, object[] Valeurs)
        {
            using (NpgsqlCommand cmd = Commande(""))
            {
                cmd.CommandText = "DELETE FROM " + Identifiant(Table) + " WHERE " + Condition(cmd, Table, ConditionFormat, Valeurs);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Ajoute les valeurs aux colonnes (colonne = colonne + valeur) des lignes de la condition.
        /// </summary>
        public int Ajouter(string Table, Fields Champs, string ConditionFormat, object[] Valeurs)
        {
            using (NpgsqlCommand cmd = Commande(""))
            {
                List<string> sets = new List<string>();
                foreach (Field f in Champs)
                {
                    string c = Identifiant(f.Name);
                    // COALESCE treats NULL as 0: qvt NULL plus 2 gives 2.
                    sets.Add(c + " = COALESCE(" + c + ", 0) + @p" + sets.Count);
                    Parametre(cmd, "p" + (sets.Count - 1), Table, f.Name, f.Value);
                }
                cmd.CommandText = "UPDATE " + Identifiant(Table) + " SET " + string.Join(", ", sets) + " WHERE " + Condition(cmd, Table, ConditionFormat, Valeurs);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Exécute une requête du réplicateur dont les {0}, {1}... sont des paramètres.
        /// </summary>
        public int Executer(string SqlFormat, params object[] Valeurs)
        {
            using (NpgsqlCommand cmd = Commande(""))
            {
                // Table is null, so values are never matched to a column type; callers add CAST
                // where the type matters.
                cmd.CommandText = Condition(cmd, null, SqlFormat, Valeurs);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Numéro (no_&lt;table&gt;) de la première ligne qui remplit la condition, null s'il n'y en a pas.
        /// </summary>
        public string Chercher(string Table, string ConditionFormat, object[] Valeurs)
        {
            string cle = "no_" + Table;
            // For a table without key column a found row returns "" and no row returns null, which
            // still tells them apart.
            bool avecCle = Colonnes(Table).ContainsKey(cle);
            using (NpgsqlCommand cmd = Commande(""))
            {
                cmd.CommandText = "SELECT " + (avecCle ? Identifiant(cle) : "1") + " FROM " + Identifiant(Table) + " WHERE " + Condition(cmd, Table, ConditionFormat, Valeurs) + " LIMIT 1";
                object o = cmd.ExecuteScalar();
                if (o == null)
                    return null;
                return avecCle ? Convert.ToString(o) : "";
            }
        }

        /// <summary>
        /// Valeur d'un calcul automatique ; un calcul lié à un calcul déjà fait en reprend la valeur.
        /// </summary>
        public object CalculAuto(Instruction Instruction, AutoCalCul Auto, Fields Champs)
        {
            object v;
            // A calculation whose IdAuto another one stored reuses that value: A computes 42 with
            // Liens [B.IdAuto], then B returns 42 without computing.
            if (!_ValeursAuto.TryGetValue(Auto.IdAuto, out v))
                v = Auto.Calculer(this, Instruction, Champs);
            // Even a reused value is passed on to this calculation's own links, so chains spread.
            foreach (string lien in Auto.Liens)
                _ValeursAuto[lien] = v;
            return v;
        }

        /// <summary>
        /// Plus grand nombre de la colonne (parmi les lignes du groupe), plus un.
        /// </summary>
        public long NumeroSuivant(string Table, string Colonne, string ColonneGroupe, object Groupe, string Prefixe, string Suffixe)
        {
            using (NpgsqlCommand cmd = Commande(""))
            {
                string col = Identifiant(Colonne) + "::text";
                // The prefix and the suffix, escaped with Regex.Escape, are cut from the text:
                // prefix "F" turns "F012" into "012". With both empty the pattern is '^|$' and
                // removes nothing.
                string nombre = "regexp_replace(" + col + ", '^' || @pre || '|' || @suf || '$', '', 'g')";
                cmd.Parameters.AddWithValue("pre", Regex.Escape(Prefixe ?? ""));
                cmd.Parameters.AddWithValue("suf", Regex.Escape(Suffixe ?? ""));
                // Only 1 to 18 digits are cast, so the bigint cast fits; other values are ignored
                // and an empty table gives 1. After "F012", the next number is 13.
                string sql = "SELECT COALESCE(MAX(CASE WHEN " + nombre + " ~ '^[0-9]{1,18}$' THEN " + nombre + "::bigint END), 0) + 1 FROM " + Identifiant(Table);
                if (ColonneGroupe != null)
                {
                    string g = Field.ValeurSQL(Groupe);
                    // A null or empty group compares with IS NULL; any other group is a parameter
                    // typed from the group column.
                    if (g == null || g == "")
                        sql += " WHERE " + Identifiant(ColonneGroupe) + " IS NULL";
                    else
                    {
                        sql += " WHERE " + Identifiant(ColonneGroupe) + " = @g";
                        Parametre(cmd, "g", Table, ColonneGroupe, Groupe);
                    }
                }
                cmd.CommandText = sql;
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Numéro suivant des codes de la forme Prefixe + Chiffres chiffres (+ clé).
        /// </summary>
        public long NumeroSuivantCode(string Table, string Colonne, string Prefixe, int Chiffres)
        {
            using (NpgsqlCommand cmd = Commande(""))
            {
                // Reads Chiffres characters after the prefix: for prefix "28" and 10 digits,
                // "2800000000057" gives "0000000005", so the next number is 6.
                string morceau = "substr(" + Identifiant(Colonne) + "::text, @lg + 1, @nb)";
                cmd.CommandText = "SELECT COALESCE(MAX(CASE WHEN " + morceau + " ~ '^[0-9]+$' THEN " + morceau + "::bigint END), 0) + 1 FROM " + Identifiant(Table)
                    + " WHERE " + Identifiant(Colonne) + "::text LIKE @pre || '%' AND length(" + Identifiant(Colonne) + "::text) >= @lg + @nb";
                cmd.Parameters.AddWithValue("lg", Prefixe.Length);
                // A count of 0 is read as 1, so substr always takes at least one character.
                cmd.Parameters.AddWithValue("nb", Math.Max(Chiffres, 1));
                // % and _ are escaped with a backslash, LIKE's default escape, so the prefix
                // matches literally.
                cmd.Parameters.AddWithValue("pre", Prefixe.Replace("%", "\\%").Replace("_", "\\_"));
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }
    }
}
