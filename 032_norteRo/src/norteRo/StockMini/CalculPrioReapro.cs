/*
 * Computes, for each requested article, a dot-joined list of store codes ranked by sales index,
 * and keeps the per-store figures behind it in InfosCritmod. Calcul opens one pooled connection
 * and first loads the brand-by-store sales totals, which are cached across calls. It then runs
 * four grouped queries (stock, sales, deliveries, open orders), each feeding rows through Info
 * into a shared article → store map. From that map it derives each store's index and brand share,
 * then sorts the stores into the code. The brand cache holds the first DateVte used, so
 * ClearBrandsStats must run before a Calcul with other dates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace norteRo.StockMini
{
    /// <summary>
    /// Performance d'un article dans un magasin sur la période : stock, ventes, livraisons,
    /// commandes en cours, prix moyens, indice de vente (ventes / (ventes + stock)) et part de la
    /// marque dans les ventes du magasin (en %).
    /// </summary>
    public class InfoPerfMag
    {
        /// <summary>
        /// Store name from the first row seen for this article and store; later rows keep it.
        /// </summary>
        public string Magasin = "";
        public int Stock;
        public int Ventes;
        public int Livres;
        public int Commandes;
        public decimal PA;
        public decimal PV;
        /// <summary>
        /// Ventes / (Ventes + Stock), or 0 when that sum is not positive; a store with 0 here is
        /// left out of the code.
        /// </summary>
        public decimal IndVte;
        /// <summary>
        /// Brand sales in this store as a percentage of all its sales, or 0 when the store's total
        /// is not positive.
        /// </summary>
        public decimal PourcentMarque;
    }

    /// <summary>
    /// Codes de réapprovisionnement des articles : pour chacun, les codes des magasins qui le
    /// vendent, du meilleur indice de vente au moins bon (à indice égal, la plus forte part de sa
    /// marque), joints par des points ("12.7.30").
    /// </summary>
    public class CalculPrioReapro
    {
        /// <summary>Détails du dernier calcul : article → code magasin → performance.</summary>
        public readonly Dictionary<string, Dictionary<string, InfoPerfMag>> InfosCritmod = new Dictionary<string, Dictionary<string, InfoPerfMag>>();

        /// <summary>Ventes par marque et par magasin (marque|magasin), gardées d'un calcul à l'autre.</summary>
        private readonly Dictionary<string, decimal> _VentesMarques = new Dictionary<string, decimal>();
        /// <summary>
        /// Sum over all brands per store code, filled together with _VentesMarques; its Count
        /// doubles as the "already loaded" test, so a period with no sales is queried again on each
        /// call.
        /// </summary>
        private readonly Dictionary<string, decimal> _VentesMagasins = new Dictionary<string, decimal>();

        /// <summary>Oublie les parts de marque (à refaire quand les dates changent).</summary>
        public void ClearBrandsStats()
        {
            // The lock on _VentesMarques guards both dictionaries, as everywhere else in the
            // class.
            lock (_VentesMarques)
            {
                _VentesMarques.Clear();
                _VentesMagasins.Clear();
            }
        }

        /// <summary>
        /// Calcule le code de chaque article : ventes depuis DateVte, livraisons et commandes depuis
        /// DateMvt. Rend article → code ("" si aucun magasin ne le vend).
        /// </summary>
        public Dictionary<string, string> Calcul(ISqlConnectionsPool Pool, DesignProgress.Traitment Source, List<string> Nos_Critmod, IParamsValues UserParams, DateTime DateVte, DateTime DateMvt)
        {
            Dictionary<string, string> codes = new Dictionary<string, string>();
            // Old details are dropped first, so an article that now returns no rows does not keep
            // figures from an earlier run; if a query then throws, they stay removed.
            lock (InfosCritmod)
                foreach (string c in Nos_Critmod)
                    InfosCritmod.Remove(c);
            // Each entry must parse as Int64 or Convert throws; duplicates are merged, and the
            // numbers go straight into the IN lists below.
            List<long> nos = Nos_Critmod.Select(c => Convert.ToInt64(c)).Distinct().ToList();
            if (nos.Count == 0)
                return codes;

            // The connection is handed back in the finally block, including when a query or a
            // cancel check throws.
            IDbConnection cnx = Pool.GetConnection();
            try
            {
                // Runs before the article queries; with the cache already filled it returns at
                // once and the DateVte given here is ignored.
                LireVentesMarques(cnx, DateVte);
                string liste = string.Join(",", nos);
                Dictionary<string, Dictionary<string, InfoPerfMag>> infos = new Dictionary<string, Dictionary<string, InfoPerfMag>>();
                Dictionary<string, string> marques = new Dictionary<string, string>();
                Dictionary<string, int> codesMag = new Dictionary<string, int>();

                // Stock des articles par magasin, avec la marque du modèle.
                Lire(cnx, "SELECT a.no_critmod, m.code_magasin, m.nom, SUM(a.stock), COALESCE(mo.no_marque, 0) FROM article AS a "
                    + "JOIN magasin AS m ON (m.no_magasin = a.no_magasin) JOIN critmod AS c ON (c.no_critmod = a.no_critmod) "
                    + "LEFT JOIN modele AS mo ON (mo.no_modele = c.no_modele) "
                    + "WHERE a.no_critmod IN (" + liste + ") AND m.quarantaine = 0 GROUP BY a.no_critmod, m.code_magasin, m.nom, mo.no_marque", null, null,
                    delegate(IDataReader r)
                    {
                        InfoPerfMag i = Info(infos, codesMag, r);
                        i.Stock = Convert.ToInt32(r.GetValue(3));
                        // Brand comes only from the stock query; all rows of one article share a
                        // model, so overwriting per store keeps the same value.
                        marques[Convert.ToString(r.GetValue(0))] = Convert.ToString(r.GetValue(4));
                    });
                // Ventes depuis DateVte.
                Lire(cnx, "SELECT d.no_critmod, m.code_magasin, m.nom, SUM(d.qt_vte), AVG(d.pv) FROM detvte AS d "
                    + "JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) JOIN entvte AS e ON (e.no_entvte = l.no_entvte) "
                    + "JOIN magasin AS m ON (m.no_magasin = e.no_magasin) "
                    + "WHERE d.no_critmod IN (" + liste + ") AND e.date_vte >= @d AND d.quarantaine = 0 AND m.quarantaine = 0 "
                    + "GROUP BY d.no_critmod, m.code_magasin, m.nom", "@d", DateVte.Date,
                    delegate(IDataReader r)
                    {
                        InfoPerfMag i = Info(infos, codesMag, r);
                        i.Ventes = Convert.ToInt32(r.GetValue(3));
                        i.PV = r.IsDBNull(4) ? 0 : Convert.ToDecimal(r.GetValue(4));
                    });
                // Livraisons (réceptions) depuis DateMvt.
                Lire(cnx, "SELECT l.no_critmod, m.code_magasin, m.nom, SUM(d.qt_liv), AVG(d.pa) FROM detmvt AS d "
                    + "JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) JOIN entmvt AS e ON (e.no_entmvt = l.no_entmvt) "
                    + "JOIN magasin AS m ON (m.no_magasin = e.no_magasin) "
                    + "WHERE l.no_critmod IN (" + liste + ") AND e.date_ent >= @d AND e.quarantaine = 0 AND m.quarantaine = 0 "
                    + "GROUP BY l.no_critmod, m.code_magasin, m.nom", "@d", DateMvt.Date,
                    delegate(IDataReader r)
                    {
                        InfoPerfMag i = Info(infos, codesMag, r);
                        i.Livres = Convert.ToInt32(r.GetValue(3));
                        i.PA = r.IsDBNull(4) ? 0 : Convert.ToDecimal(r.GetValue(4));
                    });
                // Commandes restant à livrer, prévues depuis DateMvt.
                Lire(cnx, "SELECT l.no_critmod, m.code_magasin, m.nom, SUM(d.qt_cde - d.qt_liv - d.qt_ann) FROM detcde AS d "
                    + "JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) JOIN entcde AS e ON (e.no_entcde = l.no_entcde) "
                    + "JOIN magasin AS m ON (m.no_magasin = e.no_magasin) "
                    + "WHERE l.no_critmod IN (" + liste + ") AND l.date_liv >= @d AND e.quarantaine = 0 AND m.quarantaine = 0 "
                    + "GROUP BY l.no_critmod, m.code_magasin, m.nom", "@d", DateMvt.Date,
                    delegate(IDataReader r)
                    {
                        // Open quantity is ordered minus delivered minus cancelled, floored at 0:
                        // ordered 10, delivered 12, cancelled 0 gives −2, stored as 0.
                        Info(infos, codesMag, r).Commandes = Math.Max(0, Convert.ToInt32(r.GetValue(3)));
                    });

                foreach (KeyValuePair<string, Dictionary<string, InfoPerfMag>> article in infos)
                {
                    // Checked once per article, before its stores are computed.
                    if (Source != null)
                        Source.CancelCheck();
                    string marque;
                    marques.TryGetValue(article.Key, out marque);
                    foreach (KeyValuePair<string, InfoPerfMag> mag in article.Value)
                    {
                        InfoPerfMag i = mag.Value;
                        // Example: 10 sold and 30 in stock give 10 / 40 = 0.25; 0 sold gives 0,
                        // whatever the stock.
                        i.IndVte = i.Ventes + i.Stock > 0 ? (decimal)i.Ventes / (i.Ventes + i.Stock) : 0;
                        decimal total, part;
                        lock (_VentesMarques)
                        {
                            _VentesMagasins.TryGetValue(mag.Key, out total);
                            _VentesMarques.TryGetValue((marque ?? "0") + "|" + mag.Key, out part);
                        }
                        // Example: brand sales 2000 of a store total of 8000 give 2000 × 100 /
                        // 8000 = 25.
                        i.PourcentMarque = total > 0 ? part * 100 / total : 0;
                    }
                    // Ties on index fall to brand share, then to the numeric store code, so store
                    // 7 comes before 30 even though "30" sorts first as text. Example: 12 at 0.5,
                    // 7 at 0.25 with share 40, and 30 at 0.25 with share 10 give "12.7.30".
                    codes[article.Key] = string.Join(".", article.Value.Where(m => m.Value.IndVte > 0)
                        .OrderByDescending(m => m.Value.IndVte).ThenByDescending(m => m.Value.PourcentMarque).ThenBy(m => codesMag[m.Key])
                        .Select(m => m.Key).ToArray());
                }
                // Requested articles with no row in any query get "", so every input string is a
                // key of the result.
                foreach (string c in Nos_Critmod)
                    if (!codes.ContainsKey(c))
                        codes[c] = "";
                // Figures are published only after every code is computed, replacing the entries
                // removed at the start.
                lock (InfosCritmod)
                    foreach (KeyValuePair<string, Dictionary<string, InfoPerfMag>> article in infos)
                        InfosCritmod[article.Key] = article.Value;
            }
            finally
            {
                Pool.ReleaseConnection(cnx);
            }
            return codes;
        }

        /// <summary>La performance de l'article (colonne 0) dans le magasin (colonnes 1 et 2) de la ligne lue.</summary>
        private static InfoPerfMag Info(Dictionary<string, Dictionary<string, InfoPerfMag>> Infos, Dictionary<string, int> CodesMag, IDataReader R)
        {
            // Column 0 is the article, column 1 the numeric store code (Convert throws if it is
            // not numeric) and column 2 the store name.
            string article = Convert.ToString(R.GetValue(0));
            int code = Convert.ToInt32(R.GetValue(1));
            string mag = code.ToString();
            Dictionary<string, InfoPerfMag> parMag;
            // Article and store entries are created on first sight, so a store seen in any of the
            // four queries gets an entry, with 0 for the figures the other queries did not supply.
            if (!Infos.TryGetValue(article, out parMag))
                Infos[article] = parMag = new Dictionary<string, InfoPerfMag>();
            InfoPerfMag i;
            if (!parMag.TryGetValue(mag, out i))
                parMag[mag] = i = new InfoPerfMag { Magasin = R.IsDBNull(2) ? "" : R.GetString(2) };
            // Maps the text key back to the integer code, which the final sort uses as its last
            // tie-break.
            CodesMag[mag] = code;
            return i;
        }

        /// <summary>Ventes de chaque marque dans chaque magasin depuis DateVte (une fois, jusqu'à ClearBrandsStats).</summary>
        private void LireVentesMarques(IDbConnection Cnx, DateTime DateVte)
        {
            // The lock is held through the query, so callers arriving together wait and the totals
            // load only once.
            lock (_VentesMarques)
            {
                if (_VentesMagasins.Count > 0)
                    return;
                // Sums the pvt column per brand and store; sales whose article has no model fall
                // under brand 0 through the LEFT JOINs and the COALESCE.
                Lire(Cnx, "SELECT COALESCE(mo.no_marque, 0), m.code_magasin, SUM(d.pvt) FROM detvte AS d "
                    + "JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) JOIN entvte AS e ON (e.no_entvte = l.no_entvte) "
                    + "JOIN magasin AS m ON (m.no_magasin = e.no_magasin) LEFT JOIN critmod AS c ON (c.no_critmod = d.no_critmod) "
                    + "LEFT JOIN modele AS mo ON (mo.no_modele = c.no_modele) WHERE e.date_vte >= @d AND d.quarantaine = 0 "
                    + "GROUP BY mo.no_marque, m.code_magasin", "@d", DateVte.Date,
                    delegate(IDataReader r)
                    {
                        string mag = Convert.ToString(r.GetValue(1));
                        decimal v = r.IsDBNull(2) ? 0 : Convert.ToDecimal(r.GetValue(2));
                        // Key is brand|store, the same format that Calcul builds to look up the
                        // share.
                        _VentesMarques[Convert.ToString(r.GetValue(0)) + "|" + mag] = v;
                        decimal t;
                        _VentesMagasins.TryGetValue(mag, out t);
                        // Store total accumulates every brand row: rows of 300 and 500 for store
                        // 12 give 800.
                        _VentesMagasins[mag] = t + v;
                    });
            }
        }

        /// <summary>
        /// Runs one query with at most one named parameter and hands every row to Ligne; the
        /// command and the reader are disposed even when the callback throws.
        /// </summary>
        private static void Lire(IDbConnection Cnx, string Sql, string Parametre, object Valeur, Action<IDataReader> Ligne)
        {
            using (IDbCommand cmd = Cnx.CreateCommand())
            {
                cmd.CommandText = Sql;
                if (Parametre != null)
                {
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = Parametre;
                    p.Value = Valeur;
                    cmd.Parameters.Add(p);
                }
                using (IDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        Ligne(r);
            }
        }
    }
}
