using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RepCommon;
using RepGestionBase;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Ce que l'écran de saisie des lignes (SaisieCdeRec) lit en plus du bon : l'article du modèle
    /// de chaque ligne, les quantités gratuites, les colis, les valeurs de l'article de chaque
    /// détail (stock, PAMP, dernier PA, réservations) et la vie du produit.
    /// </summary>
    public partial class MetierEntrer
    {
        /// <summary>Genres de document que la répartition des lignes distingue.</summary>
        public static class TypeDocumentRepartition
        {
            /// <summary>
            /// Le genre d'une commande fournisseur à répartir entre les magasins (pas celui d'une
            /// commande normale, flag_type 0).
            /// </summary>
            public const TypeMvt enCommandeFournisseur = TypeMvt.CommandeRepartition;
        }

        private MetierVieProduit _VieProduit;
        private readonly Dictionary<long, MetierDisponibilite> _Disponibilites = new Dictionary<long, MetierDisponibilite>();

        /// <summary>La vie du produit (commandes, réservations, ventes, stock) des détails, lue par ReLoadVieProduit.</summary>
        public MetierVieProduit VieProduit
        {
            get { return _VieProduit ?? (_VieProduit = new MetierVieProduit()); }
        }

        /// <summary>
        /// Relit les valeurs des articles de tous les détails, leur vie sur la période Suivi
        /// (DateRef : début du suivi par date) et la disponibilité des articles des lignes.
        /// </summary>
        public void ReLoadVieProduit(ContexteMetier Contexte, MetierModele.ModeleSuivi Suivi, DateTime DateRef)
        {
            foreach (Ligne l in _Lignes.Where(x => x.No_CritMod.HasValue))
            {
                foreach (Detail d in l.GetDetails()) d.LireArticle(Contexte);
                if (!_Disponibilites.ContainsKey(l.No_CritMod.Value))
                    _Disponibilites[l.No_CritMod.Value] = MetierDisponibilite.Load(Contexte, l.No_CritMod.Value);
            }
            VieProduit.Load(Contexte, this, Suivi, DateRef);
        }

        /// <summary>
        /// Coefficient des quantités gratuites sur le prix d'achat : la part payée des quantités
        /// (Qte - gratuites) / Qte. Global : calculé sur toutes les lignes du même article (Pm : de
        /// la même taille), sinon sur la ligne (Pm : le détail). 1 sans quantité ou sans gratuité.
        /// </summary>
        public decimal CalculCoefQteGratuite(bool Global, Detail Detail)
        {
            if (Detail == null) return 1;
            bool pm = Detail.Ligne.CritMod != null && Detail.Ligne.CritMod.Pm;
            IEnumerable<Detail> details;
            if (Global)
                details = _Lignes.Where(l => l.No_CritMod == Detail.Ligne.No_CritMod).SelectMany(l => l.GetDetails())
                    .Where(d => !pm || d.No_LibTaille == Detail.No_LibTaille);
            else
                details = pm ? new[] { Detail } : Detail.Ligne.GetDetails().AsEnumerable();
            return CoefGratuite(details);
        }

        /// <summary>
        /// Même coefficient pour une ligne : toutes ses tailles (la taille Taille seule si elle est
        /// donnée), ou en Global celles de tout l'article.
        /// </summary>
        public decimal CalculCoefQteGratuite(bool Global, Ligne Ligne, MetierModele.Taille Taille = null)
        {
            if (Ligne == null) return 1;
            IEnumerable<Detail> details = Global
                ? _Lignes.Where(l => l.No_CritMod == Ligne.No_CritMod).SelectMany(l => l.GetDetails())
                : Ligne.GetDetails();
            if (Taille != null) details = details.Where(d => d.No_LibTaille == Taille.No_LibTaille);
            return CoefGratuite(details);
        }

        private static decimal CoefGratuite(IEnumerable<Detail> Details)
        {
            List<Detail> l = Details.ToList();
            int qte = l.Sum(d => d.Qte);
            int gratuite = l.Sum(d => d.QteGratuite);
            if (qte <= 0 || gratuite <= 0 || gratuite > qte) return 1;
            return (decimal)(qte - gratuite) / qte;
        }

        /// <summary>Total des prix de vente hors taxes (quantité × PV HT) de toutes les lignes.</summary>
        public decimal GetFullPvHT()
        {
            return _Lignes.SelectMany(l => l.GetDetails()).Sum(d => d.Qte * (d.CalPVHT(2) ?? 0));
        }

        public partial class Ligne
        {
            private MetierModele.CritMod _CritMod;

            /// <summary>L'article du modèle de la ligne (lu dans le modèle en cours, puis gardé).</summary>
            public MetierModele.CritMod CritMod
            {
                get
                {
                    if ((_CritMod == null || _CritMod.No_CritMod != No_CritMod) && MetierEntrer._MetierModele != null)
                    {
                        MetierModele.CritMod c = MetierEntrer._MetierModele.GetCritMods().FirstOrDefault(x => x.No_CritMod == No_CritMod);
                        if (c != null) _CritMod = c;
                    }
                    return _CritMod;
                }
            }

            /// <summary>Date de livraison prévue de la ligne.</summary>
            public DateTime? DatePrev
            {
                get { return Date_Liv; }
                set { Date_Liv = value; }
            }

            /// <summary>La ligne est enregistrée.</summary>
            public bool IsPrimaryKey { get { return No_Ligne.HasValue; } }

            /// <summary>Nombre de colis saisi (la grille de colis de l'article en donne les tailles).</summary>
            public int QteColis;

            /// <summary>La disponibilité des tailles de l'article de la ligne (null tant qu'elle n'est pas lue).</summary>
            public MetierDisponibilite MetierDisponibilite
            {
                get
                {
                    MetierDisponibilite d;
                    return No_CritMod.HasValue && MetierEntrer._Disponibilites.TryGetValue(No_CritMod.Value, out d) ? d : null;
                }
            }

            /// <summary>
            /// NbColis colis de la grille de colis de l'article : chaque taille de la grille reçoit
            /// NbColis fois sa quantité par colis.
            /// </summary>
            public void AppliqueColis(ContexteMetier Contexte, int NbColis)
            {
                QteColis = NbColis;
                MetierModele.CritMod c = CritMod;
                if (c == null || !c.No_ColisGrille.HasValue) return;
                List<KeyValuePair<long, int>> grille = new List<KeyValuePair<long, int>>();
                using (IDbCommand cmd = Commande(Contexte, "SELECT no_libtaille, qte FROM detcolisgrille WHERE no_colisgrille = @g ORDER BY no_libtaille", "@g", c.No_ColisGrille.Value))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        if (!r.IsDBNull(0)) grille.Add(new KeyValuePair<long, int>(Convert.ToInt64(r.GetValue(0)), r.IsDBNull(1) ? 0 : Convert.ToInt32(r.GetValue(1))));
                }
                foreach (KeyValuePair<long, int> t in grille)
                    AddDetail(Contexte, null, t.Key).Qte = NbColis * t.Value;
            }

            /// <summary>Les quantités des détails du même magasin dans Modele (le dernier article saisi, par magasin), taille par taille.</summary>
            public void AppliqueLigneQteModele(ContexteMetier Contexte, Dictionary<long, List<Detail>> Modele)
            {
                List<Detail> source;
                if (Modele == null || !Modele.TryGetValue(No_Magasin, out source) || source == null) return;
                foreach (Detail d in source)
                    if (d.Ligne != this) AddDetail(Contexte, null, d.No_LibTaille).Qte = d.Qte;
            }

            /// <summary>Chaque taille prend pour quantité le stock de son article (0 si négatif).</summary>
            public void AppliqueLigneQteStock()
            {
                foreach (Detail d in _Details) d.Qte = Math.Max(0, d.AStock);
            }

            /// <summary>Moyenne des anciens prix de vente (pva) non nuls des articles des tailles.</summary>
            public decimal GetAverageAPV()
            {
                return MoyenneNonNulle(_Details.Select(d => d.APV));
            }

            /// <summary>Moyenne des derniers prix d'achat non nuls des articles des tailles.</summary>
            public decimal GetAverageDerPA()
            {
                return MoyenneNonNulle(_Details.Select(d => d.DerPA));
            }

            /// <summary>
            /// Quantité gratuite : de la taille Taille pour un article à prix par taille, sinon de
            /// toute la ligne.
            /// </summary>
            public int ReturnQteGratuite(MetierModele.Taille Taille)
            {
                if (Taille != null && CritMod != null && CritMod.Pm)
                {
                    Detail d = _Details.FirstOrDefault(x => x.No_LibTaille == Taille.No_LibTaille);
                    return d == null ? 0 : d.QteGratuite;
                }
                return _Details.Sum(d => d.QteGratuite);
            }

            /// <summary>
            /// Saisie d'une quantité gratuite : sur la taille Taille (article à prix par taille),
            /// sinon sur la ligne, portée par sa première taille. Global : les autres magasins du
            /// même article reçoivent la même gratuité.
            /// </summary>
            public void SaisieQteGratuite(MetierModele.Taille Taille, int Qte, bool Global)
            {
                IEnumerable<Ligne> lignes = Global
                    ? MetierEntrer._Lignes.Where(l => l.No_CritMod == No_CritMod)
                    : new[] { this };
                foreach (Ligne l in lignes)
                {
                    if (Taille != null && CritMod != null && CritMod.Pm)
                    {
                        Detail d = l._Details.FirstOrDefault(x => x.No_LibTaille == Taille.No_LibTaille);
                        if (d != null) d.QteGratuite = Qte;
                        continue;
                    }
                    List<Detail> details = l._Details.OrderBy(x => x.GetTaille() == null ? int.MaxValue : x.GetTaille().OrdreTaille).ToList();
                    for (int i = 0; i < details.Count; i++) details[i].QteGratuite = i == 0 ? Qte : 0;
                }
            }

            private static decimal MoyenneNonNulle(IEnumerable<decimal> Valeurs)
            {
                List<decimal> l = Valeurs.Where(v => v != 0).ToList();
                return l.Count == 0 ? 0 : l.Sum() / l.Count;
            }
        }

        public partial class Detail
        {
            /// <summary>Quantité gratuite comprise dans la quantité.</summary>
            public int QteGratuite;
            /// <summary>Valeurs de l'article (lues par LireArticle) : stock, PAMP, dernier et premier PA, ancien PV, réservations.</summary>
            public int AStock;
            public decimal APamp;
            public decimal DerPA;
            public decimal PrePA;
            public decimal APV;
            public int ARev;
            /// <summary>Taux de taxe (en %) du modèle dans le pays du magasin.</summary>
            public decimal TauxTaxe;

            /// <summary>L'article du détail existe dans la base.</summary>
            public bool IsArticleExist { get { return No_Article.HasValue; } }

            /// <summary>Le détail est une taille de la ligne Ligne.</summary>
            public bool IsLigne(Ligne Ligne)
            {
                return Ligne != null && this.Ligne == Ligne;
            }

            /// <summary>PAMP et premier PA dans la monnaie secondaire (par la parité du bon).</summary>
            public decimal Pamp_M { get { return APamp * MetierEntrer.GetAllParite(); } }
            public decimal Pre_Pa_M { get { return PrePA * MetierEntrer.GetAllParite(); } }

            /// <summary>PV TTC arrondi à Decimales.</summary>
            public decimal? CalPVTTC(int Decimales)
            {
                return Math.Round(PV, Decimales);
            }

            /// <summary>PV hors taxes : PV / (1 + taux / 100), arrondi à Decimales.</summary>
            public decimal? CalPVHT(int Decimales)
            {
                return Math.Round(PV / (1 + TauxTaxe / 100m), Decimales);
            }

            /// <summary>Lit l'article de la taille dans le magasin de la ligne (le crée dans le détail s'il existe) et ses valeurs.</summary>
            internal void LireArticle(ContexteMetier Contexte)
            {
                if (Contexte == null || !Ligne.No_CritMod.HasValue) return;
                string sql = "SELECT a.no_article, a.stock, a.pamp, a.pa, a.premier_pa, a.pva, a.rev, "
                    + "(SELECT COALESCE(SUM(tt.taux), 0) FROM critmod AS c JOIN modele AS mo ON (mo.no_modele = c.no_modele) JOIN taxe AS t ON (t.no_groupe_taxe = mo.no_groupe_taxe) "
                    + "JOIN tauxtaxe AS tt ON (tt.no_tauxtaxe = t.no_tauxtaxe) LEFT JOIN magasin AS mg ON (mg.no_magasin = @m) "
                    + "WHERE c.no_critmod = @c AND (t.no_pays IS NULL OR t.no_pays = mg.no_pays)) "
                    + "FROM (SELECT 1) AS x LEFT JOIN article AS a ON (" + (No_Article.HasValue ? "a.no_article = @a" : "a.no_critmod = @c AND a.no_magasin = @m AND a.no_libtaille = @t") + ") "
                    + "ORDER BY a.no_article LIMIT 1";
                using (IDbCommand cmd = Commande(Contexte, sql, "@m", Ligne.No_Magasin, "@c", Ligne.No_CritMod.Value, "@t", No_LibTaille, "@a", No_Article ?? 0))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    if (!r.Read()) return;
                    if (!No_Article.HasValue) No_Article = Long(r[0]);
                    AStock = Convert.ToInt32(Nul(r[1]) ?? 0);
                    APamp = Convert.ToDecimal(Nul(r[2]) ?? 0m);
                    DerPA = Convert.ToDecimal(Nul(r[3]) ?? 0m);
                    PrePA = Convert.ToDecimal(Nul(r[4]) ?? 0m);
                    APV = Convert.ToDecimal(Nul(r[5]) ?? 0m);
                    ARev = Convert.ToInt32(Nul(r[6]) ?? 0);
                    TauxTaxe = Convert.ToDecimal(Nul(r[7]) ?? 0m);
                }
            }
        }
    }

    /// <summary>La vie d'un article d'une taille dans un magasin.</summary>
    public class InfoVieProduit
    {
        /// <summary>Quantité en commande fournisseur non reçue.</summary>
        public int Cde;
        /// <summary>Quantité réservée par les commandes clients.</summary>
        public int QRev;
        /// <summary>Quantité vendue sur la période suivie.</summary>
        public int Qvt;
        public int Stock;
    }

    /// <summary>
    /// Vie des articles des détails d'un bon : commandes, réservations, ventes sur la période
    /// (toute la vie, la collection du bon, ou depuis une date) et stock.
    /// </summary>
    public class MetierVieProduit
    {
        private readonly Dictionary<string, InfoVieProduit> _Infos = new Dictionary<string, InfoVieProduit>();

        private static string Cle(long No_CritMod, long No_Magasin, long No_LibTaille)
        {
            return No_CritMod + "/" + No_Magasin + "/" + No_LibTaille;
        }

        /// <summary>La vie de l'article du détail (tout à 0 s'il n'a pas été lu).</summary>
        public InfoVieProduit GetInfoVieProduit(MetierEntrer.Detail Detail)
        {
            InfoVieProduit i;
            if (Detail != null && Detail.Ligne.No_CritMod.HasValue
                && _Infos.TryGetValue(Cle(Detail.Ligne.No_CritMod.Value, Detail.Ligne.No_Magasin, Detail.No_LibTaille), out i))
                return i;
            return new InfoVieProduit();
        }

        /// <summary>Lit la vie des articles des lignes du bon.</summary>
        internal void Load(ContexteMetier Contexte, MetierEntrer Bon, MetierModele.ModeleSuivi Suivi, DateTime DateRef)
        {
            _Infos.Clear();
            foreach (long critmod in Bon.GetLignes().Where(l => l.No_CritMod.HasValue).Select(l => l.No_CritMod.Value).Distinct().ToList())
            {
                string ventes;
                if (Suivi == MetierModele.ModeleSuivi.VieTotal)
                    ventes = "a.qvt";
                else
                    ventes = "COALESCE((SELECT SUM(d.qt_vte) FROM detvte AS d JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) JOIN entvte AS e ON (e.no_entvte = l.no_entvte) "
                        + "WHERE d.no_article = a.no_article AND e.date_vte >= "
                        + (Suivi == MetierModele.ModeleSuivi.VieCollection ? "COALESCE((SELECT date_debut FROM collection WHERE no_collection = @col), @date)" : "@date") + "), 0)";
                string sql = "SELECT a.no_magasin, a.no_libtaille, a.stock, a.cde, a.rev, " + ventes + " FROM article AS a WHERE a.no_critmod = @c";
                IDbCommand cmd = Contexte.SqlConnection.CreateCommand();
                using (cmd)
                {
                    cmd.CommandText = sql;
                    Parametre(cmd, "@c", critmod);
                    Parametre(cmd, "@col", (object)Bon.GetAllNoCollection() ?? DBNull.Value);
                    Parametre(cmd, "@date", DateRef.Date);
                    using (IDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            if (r.IsDBNull(0) || r.IsDBNull(1)) continue;
                            string cle = Cle(critmod, Convert.ToInt64(r.GetValue(0)), Convert.ToInt64(r.GetValue(1)));
                            InfoVieProduit i;
                            if (!_Infos.TryGetValue(cle, out i)) _Infos[cle] = i = new InfoVieProduit();
                            i.Stock += r.IsDBNull(2) ? 0 : Convert.ToInt32(r.GetValue(2));
                            i.Cde += r.IsDBNull(3) ? 0 : Convert.ToInt32(r.GetValue(3));
                            i.QRev += r.IsDBNull(4) ? 0 : Convert.ToInt32(r.GetValue(4));
                            i.Qvt += r.IsDBNull(5) ? 0 : Convert.ToInt32(r.GetValue(5));
                        }
                    }
                }
            }
        }

        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }
}
