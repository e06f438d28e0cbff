/*
 * Runs the server-side update of one transfer. It reads the size rows of the transfer's lines that
 * are not yet marked done (maj 2) and keeps those the arguments choose. For each row it moves the
 * remaining quantity from the sender's article stock to the receiver's, as far as the sender's
 * stock allows, and then cancels or keeps what is left. Stock is tracked in one dictionary that
 * starts from the database and adds up every move, so rows drawing on the same article see each
 * other's withdrawals. All writes go into one Instructions set, which is sent to the replicator
 * only at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using IOLicence;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using TemplateObjet.API;

namespace piu_Transferts
{
    /// <summary>
    /// Traitement serveur "TRAITMENT MAJTransfert &lt;MiseAJourArgs&gt;" : fait les transferts des lignes
    /// choisies. Chaque taille passe du stock de l'émetteur à celui du récepteur dans la limite du stock
    /// émetteur ; le reste est annulé, ou gardé (ConserverLesReliquats) et alors, sur demande, commandé au
    /// premier fournisseur de la marque dans l'ordre de priorité donné.
    /// </summary>
    public class MAJTransfert : MAJGeneric
    {
        /// <summary>
        /// Set by SetParams from the XML argument; Run reads it without a null check.
        /// </summary>
        private MiseAJourArgs _Args;

        /// <summary>
        /// One dettra row together with its ligtra line and the model's brand; the remaining
        /// quantity is always QteD − QteA − QteT (requested minus cancelled minus transferred).
        /// </summary>
        private class Detail
        {
            public string NoDetTra, NoLigTra, NoLibTaille, NoArticleE, NoArticleR, NoCritmod, NoMagasinE, NoMagasinR, NoMarque;
            public int QteD, QteA, QteT;
        }

        protected override void SetParams(string Args)
        {
            _Args = MiseAJourArgs.LoadFromXMLWithError(Args.Trim());
        }

        public override CSTRights[] NeedRights()
        {
            return new[] { CSTRights.accesGetstockTransfert };
        }

        public override string GetTraitmentName()
        {
            return "Mise à jour des demandes de transferts";
        }

        protected override ULogInfo Run()
        {
            ULogInfo info = new ULogInfo();
            // Nombre turns the header number into a plain integer string, throwing FormatException
            // otherwise, before it is put into SQL text.
            string noEnt = ManageTransfert.Nombre(_Args.NoEntTra);
            IDbConnection cnx = _ContexteReplicateur.SqlConnection;

            // Lignes pas encore mises à jour et leurs tailles
            List<Detail> details = new List<Detail>();
            // Maps each line number read to its code_ligne, for the warning texts and for
            // Choisie's code-range test.
            Dictionary<string, string> codes = new Dictionary<string, string>();
            using (IDbCommand c = cnx.CreateCommand())
            {
                // The LEFT JOINs keep rows whose critmod or model is missing, and NoMarque is then
                // "". Ordering by line code, then detail number, fixes which rows draw on a shared
                // stock first.
                c.CommandText = "SELECT d.no_dettra, l.no_ligtra, l.code_ligne, d.no_libtaille, d.no_articled, d.no_articlec, l.no_critmod, l.no_magasind, l.no_magasinc,"
                    + " COALESCE(d.qt_d, 0), COALESCE(d.qt_a, 0), COALESCE(d.qt_t, 0), m.no_marque"
                    + " FROM ligtra AS l JOIN dettra AS d ON (d.no_ligtra = l.no_ligtra) LEFT JOIN critmod AS cm ON (cm.no_critmod = l.no_critmod)"
                    + " LEFT JOIN modele AS m ON (m.no_modele = cm.no_modele)"
                    + " WHERE l.no_enttra = " + noEnt + " AND COALESCE(l.maj, 0) != 2 ORDER BY l.code_ligne, d.no_dettra";
                using (IDataReader r = c.ExecuteReader())
                    while (r.Read())
                    {
                        Detail d = new Detail
                        {
                            NoDetTra = T(r, 0), NoLigTra = T(r, 1), NoLibTaille = T(r, 3), NoArticleE = T(r, 4), NoArticleR = T(r, 5),
                            NoCritmod = T(r, 6), NoMagasinE = T(r, 7), NoMagasinR = T(r, 8),
                            QteD = Convert.ToInt32(r.GetValue(9)), QteA = Convert.ToInt32(r.GetValue(10)), QteT = Convert.ToInt32(r.GetValue(11)),
                            NoMarque = T(r, 12)
                        };
                        // The code is recorded for every line read, chosen or not.
                        codes[d.NoLigTra] = T(r, 2);
                        if (ManageTransfert.Choisie(_Args, d.NoLigTra, codes[d.NoLigTra], d.NoMagasinE, d.NoMagasinR))
                            details.Add(d);
                    }
            }

            bool garder = (_Args.Options & OptionsMiseAJour.ConserverLesReliquats) != 0;
            // Article number to its stock after the moves made so far in this run; filled lazily
            // by Stock.
            Dictionary<string, int> stocks = new Dictionary<string, int>();
            Instructions inst = new Instructions();
            List<Detail> reliquats = new List<Detail>();
            int pieces = 0;
            foreach (Detail d in details)
            {
                // Example: QteD 10, QteA 2, QteT 3 gives reste 5. With a sender stock of 3, q is 3
                // and 2 pieces are left over. Rows with nothing left are skipped and get no dettra
                // update.
                int reste = d.QteD - d.QteA - d.QteT;
                if (reste <= 0)
                    continue;
                // A negative sender stock counts as 0 available.
                int dispo = Math.Max(0, Stock(cnx, stocks, d.NoArticleE));
                int q = Math.Min(reste, dispo);
                if (q > 0)
                {
                    if (d.NoArticleR == "")
                    {
                        // A receiver without an article gets a number from the article sequence
                        // through Numero and an insert with stock 0. Its cached stock starts at 0,
                        // so the stock update added later writes the real total.
                        d.NoArticleR = ManageTransfert.Numero(Scalaire(cnx, "SELECT nextval(pg_get_serial_sequence('article', 'no_article'))"));
                        stocks[d.NoArticleR] = 0;
                        inst.Add(new InstructionInsert("article", new Field("no_article", d.NoArticleR), new Field("no_critmod", d.NoCritmod),
                            new Field("no_libtaille", d.NoLibTaille), new Field("no_magasin", d.NoMagasinR), new Field("stock", 0)));
                    }
                    // Both reads come from the cache, so a second row on the same article starts
                    // from the already reduced value.
                    stocks[d.NoArticleE] = Stock(cnx, stocks, d.NoArticleE) - q;
                    stocks[d.NoArticleR] = Stock(cnx, stocks, d.NoArticleR) + q;
                    d.QteT += q;
                    pieces += q;
                }
                reste -= q;
                if (reste > 0)
                {
                    // Kept remainders stay open (QteA unchanged), so the line is not finished;
                    // otherwise they are added to the cancelled count.
                    if (garder)
                        reliquats.Add(d);
                    else
                        d.QteA += reste;
                    info.Lignes.Add("WARNING Ligne " + codes[d.NoLigTra] + " : " + reste + " pièce(s) non transférée(s), stock insuffisant" + (garder ? " (reliquat gardé)" : " (annulées)"));
                    info.NbWarnings++;
                }
                // Every row with something left to move is written back, even when q was 0, with
                // its possibly new receiver article.
                inst.Add(new InstructionUpdate("dettra", new[] { new Field("no_articlec", d.NoArticleR), new Field("qt_a", d.QteA), new Field("qt_t", d.QteT) }, d.NoDetTra));
            }
            // Every article read or moved gets a stock update, including ones whose value did not
            // change.
            foreach (KeyValuePair<string, int> s in stocks)
                inst.Add(new InstructionUpdate("article", new Field("stock", s.Value), s.Key));

            // Lignes : totaux et marque "mise à jour" quand plus rien n'y reste à transférer
            foreach (IGrouping<string, Detail> g in details.GroupBy(d => d.NoLigTra))
            {
                // A line gets maj 2 only when none of its chosen rows has anything left; its
                // totals are summed over the chosen rows only.
                bool finie = g.All(d => d.QteD - d.QteA - d.QteT <= 0);
                inst.Add(new InstructionUpdate("ligtra", new[] { new Field("qt_a", g.Sum(d => d.QteA)), new Field("qt_t", g.Sum(d => d.QteT)), new Field("maj", finie ? 2 : 0) }, g.Key));
            }

            // Supplier orders are made only when both options are set and some remainder was kept.
            if ((_Args.Options & OptionsMiseAJour.GenererLesCommandesInternes) != 0 && garder && reliquats.Count > 0)
                GenererCommandes(cnx, reliquats, inst, info);

            // Counts the transfer's unfinished lines outside this run's selection; the NOT IN
            // clause is dropped when nothing was chosen, since an empty list is not valid SQL.
            int restantes = Convert.ToInt32(Scalaire(cnx, "SELECT count(*) FROM ligtra WHERE no_enttra = " + noEnt + " AND COALESCE(maj, 0) != 2"
                + (details.Count == 0 ? "" : " AND no_ligtra NOT IN (" + string.Join(",", details.Select(d => d.NoLigTra).Distinct()) + ")")));
            // The header is Terminee only if no other line is open and every chosen line is
            // finished, otherwise MiseAJourPartielle.
            bool toutFini = restantes == 0 && details.GroupBy(d => d.NoLigTra).All(g => g.All(d => d.QteD - d.QteA - d.QteT <= 0));
            inst.Add(new InstructionUpdate("enttra", new Field("maj", (int)(toutFini ? OpMaj.Terminee : OpMaj.MiseAJourPartielle)), noEnt));

            _ContexteReplicateur.SendToReplicateur(inst);
            // Inserted at index 0 so the summary comes before the warnings written during the
            // loop.
            info.Lignes.Insert(0, "INFO Transfert " + noEnt + " : " + pieces + " pièce(s) transférée(s) sur " + details.Select(d => d.NoLigTra).Distinct().Count() + " ligne(s)");
            info.NbInfos++;
            return info;
        }

        /// <summary>
        /// Une commande par fournisseur et magasin récepteur pour les reliquats : le fournisseur est le
        /// premier de la liste de priorité lié à la marque du modèle (lienfourmarque ou marque).
        /// </summary>
        private void GenererCommandes(IDbConnection Cnx, List<Detail> Reliquats, Instructions Inst, ULogInfo Info)
        {
            // Headers are keyed by "supplier|receiver shop" and lines by that key plus "|critmod".
            // Rows sharing these keys therefore share one order header and one order line.
            Dictionary<string, InstructionInsert> entetes = new Dictionary<string, InstructionInsert>();
            Dictionary<string, InstructionInsert> lignes = new Dictionary<string, InstructionInsert>();
            foreach (Detail d in Reliquats)
            {
                string four = null;
                if (d.NoMarque != "")
                {
                    HashSet<string> lies = new HashSet<string>();
                    using (IDbCommand c = Cnx.CreateCommand())
                    {
                        // The brand's suppliers are the union of those linked through
                        // lienfourmarque and the brand's own no_fournisseur; NULLs are skipped.
                        c.CommandText = "SELECT no_fournisseur FROM lienfourmarque WHERE no_marque = " + d.NoMarque
                            + " UNION SELECT no_fournisseur FROM marque WHERE no_marque = " + d.NoMarque;
                        using (IDataReader r = c.ExecuteReader())
                            while (r.Read())
                                if (!r.IsDBNull(0))
                                    lies.Add(r.GetValue(0).ToString());
                    }
                    // The first supplier in the priority list that is also linked to the brand. A
                    // null list counts as empty, so no order is made for that row.
                    four = (_Args.PrioriteFournisseurs ?? new string[0]).FirstOrDefault(f => lies.Contains(f));
                }
                if (four == null)
                {
                    Info.Lignes.Add("WARNING Aucun fournisseur prioritaire pour le modèle " + d.NoCritmod + " : pas de commande");
                    Info.NbWarnings++;
                    continue;
                }
                string cleEnt = four + "|" + d.NoMagasinR;
                InstructionInsert ent;
                if (!entetes.TryGetValue(cleEnt, out ent))
                {
                    // The header label uses NoEntTra as given, not as reformatted by Nombre.
                    ent = new InstructionInsert("entcde", new Field("no_fournisseur", four), new Field("no_magasin", d.NoMagasinR),
                        new Field("libelle", "Transfert " + _Args.NoEntTra), new Field("date_ent", DateTime.Today));
                    entetes[cleEnt] = ent;
                    Inst.Add(ent);
                }
                string cleLig = cleEnt + "|" + d.NoCritmod;
                InstructionInsert lig;
                if (!lignes.TryGetValue(cleLig, out lig))
                {
                    lig = new InstructionInsert("ligcde", new Field("no_critmod", d.NoCritmod), new Field("date_liv", _Args.DateLivraison));
                    lignes[cleLig] = lig;
                    // The line is nested in its header's instructions and each detail in its
                    // line's, rather than being added to Inst directly.
                    ent.Instructions.Add(lig);
                }
                // The ordered quantity is what is still open after this run's move. For example,
                // 10 requested, 0 cancelled and 3 just transferred gives 7.
                lig.Instructions.Add(new InstructionInsert("detcde", new Field("no_article", d.NoArticleR == "" ? null : d.NoArticleR),
                    new Field("qt_cde", d.QteD - d.QteA - d.QteT)));
            }
            if (entetes.Count > 0)
            {
                Info.Lignes.Add("INFO " + entetes.Count + " commande(s) fournisseur générée(s) pour les reliquats");
                Info.NbInfos++;
            }
        }

        private static int Stock(IDbConnection Cnx, Dictionary<string, int> Stocks, string NoArticle)
        {
            int s;
            if (NoArticle == "")
                return 0;
            // An empty article number gives 0 and is not cached. Otherwise the first read comes
            // from the database, and a missing row gives "" and so 0; later calls return the
            // cached value.
            if (!Stocks.TryGetValue(NoArticle, out s))
                Stocks[NoArticle] = s = Convert.ToInt32(Scalaire(Cnx, "SELECT COALESCE(stock, 0) FROM article WHERE no_article = " + NoArticle) is string v && v != "" ? v : "0", CultureInfo.InvariantCulture);
            return s;
        }

        private static string Scalaire(IDbConnection Cnx, string Sql)
        {
            return ManageTransfert.Scalaire(Cnx, Sql);
        }

        private static string T(IDataReader r, int i)
        {
            return ManageTransfert.Texte(r, i);
        }
    }
}
