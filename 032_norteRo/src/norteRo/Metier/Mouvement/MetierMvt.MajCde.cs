/*
 * Loads the per-size ordered quantities of one model across the open supplier orders of a fixed
 * set of stores, and lets a grid read and change them. The constructor cleans the store list and
 * reads the store names. LoadCritMod must run before GetMagasinCdes, because that method returns
 * an empty list while no model is set. LoadCritMod fills the size labels and the maps between
 * article, store and size order, then loads the model's detcde rows into _Dets. GetMagasinCdes
 * builds MagasinCde rows: the computed rows are closures over the stock, sales and detail rows, so
 * they are recalculated on every read. The editable rows read and write qt_cde in _Dets under
 * MutexRead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt
    {
        /// <summary>
        /// Validation des commandes des magasins : pour un modèle, les quantités commandées par
        /// taille (detcde.qt_cde) des commandes fournisseurs en cours (entcde.maj = 0, non annulées)
        /// des magasins, avec leur stock et leurs ventes. Les quantités corrigées s'écrivent par Sauvegarde.
        /// </summary>
        public class MajCde : CMetier
        {
            /// <summary>
            /// Created in NewClass. Holds the detcde rows read by LoadCritMod and those SetQuantite
            /// adds, and Detail and DetailTaille enumerate it.
            /// </summary>
            private TClassTables _Dets;
            /// <summary>
            /// Every SQL IN list in this class is built from these numbers, in the order the caller
            /// gave them.
            /// </summary>
            private readonly List<long> _Magasins = new List<long>();
            private readonly Dictionary<long, string> _NomMagasins = new Dictionary<long, string>();
            private long _NoCritmod;
            /// <summary>
            /// GetTailles and GetQuantiteTotal walk places 1 to this value, so a size whose order
            /// is above it is neither shown nor totalled.
            /// </summary>
            private int _NombreMaxTaille = 20;
            /// <summary>
            /// Maps size order to label. When different size ranges share an order, their labels
            /// are joined with "/".
            /// </summary>
            private readonly SortedDictionary<int, string> _Tailles = new SortedDictionary<int, string>();
            /// <summary>(magasin, ordre de la taille) : article du modèle.</summary>
            private readonly Dictionary<Tuple<long, int>, long> _Articles = new Dictionary<Tuple<long, int>, long>();
            /// <summary>
            /// Maps article to its size order. This is how a detcde row is placed in a grid column.
            /// </summary>
            private readonly Dictionary<long, int> _Ordres = new Dictionary<long, int>();
            private SystemeMetrique _Unite = SystemeMetrique.Quantite;
            /// <summary>
            /// Both stay at 1 when the model row leaves them null.
            /// </summary>
            private int _TailleEnAchat = 1, _TailleEnVente = 1;

            /// <summary>Le modèle en cours ou ses quantités ont changé.</summary>
            public event EventHandler EvChangedModele;
            /// <summary>L'écran demande l'enregistrement des quantités.</summary>
            public event EventHandler EvSauveVirtual;

            private class Ref_DetCde : TRefTable
            {
                public Ref_DetCde()
                    : base("detcde")
                {
                    // The fields arrive in the order Detail passes them to AddNewClassTable (order
                    // line, then article), and a new detail starts at quantity 0.
                    EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e)
                    {
                        e.ClassTable["no_ligcde"] = e.Champs[0];
                        e.ClassTable["no_article"] = e.Champs[1];
                        e.ClassTable["qt_cde"] = 0;
                    };
                }
            }

            protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
            {
                _Dets = new TClassTables(Parent, new Ref_DetCde(), ContexteCMetier);
                return new TClassTable[] { _Dets };
            }

            /// <summary>La validation des commandes des magasins Magasins.</summary>
            public MajCde(ContexteMetier ContexteMetier, List<long> Magasins)
            {
                // Zeros and repeats are dropped, so { 3, 0, 3, 5 } keeps { 3, 5 }.
                if (Magasins != null) _Magasins.AddRange(Magasins.Where(m => m != 0).Distinct());
                // A missing or non-positive setting keeps the 20 places.
                if (ContexteMetier.UserParams != null && ContexteMetier.UserParams.LocalComportement != null && ContexteMetier.UserParams.LocalComportement.NombreMaxTaille > 0)
                    _NombreMaxTaille = ContexteMetier.UserParams.LocalComportement.NombreMaxTaille;
                // The query is skipped with no store, which avoids an empty IN list.
                if (_Magasins.Count > 0)
                    ContexteMetier.SQLReader("SELECT no_magasin, nom FROM magasin WHERE no_magasin IN (" + string.Join(",", _Magasins) + ")", r =>
                    {
                        // A store with no magasin row gets no name here, and GetMagasinCdes then
                        // shows its number instead.
                        _NomMagasins[Convert.ToInt64(r.DataReader.GetValue(0))] = Convert.ToString(r.DataReader.GetValue(1));
                    });
            }

            /// <summary>Les magasins dont les commandes se valident.</summary>
            public List<long> GetMagasins() { return new List<long>(_Magasins); }

            /// <summary>Condition SQL sur entcde (alias e) : commandes en cours des magasins.</summary>
            public string ConditionCommandes(string Alias)
            {
                // An empty store list becomes "0", a number the constructor never keeps, so the
                // SQL stays valid but matches no store. A null maj counts as open and a null
                // annulation as not cancelled. With Alias "e" and stores 3 and 5 the result is
                // "e.no_magasin IN (3,5) AND coalesce(e.maj, 0) = 0 AND NOT coalesce(e.annulation,
                // false)".
                return Alias + ".no_magasin IN (" + (_Magasins.Count == 0 ? "0" : string.Join(",", _Magasins)) + ") AND coalesce(" + Alias + ".maj, 0) = 0 AND NOT coalesce(" + Alias + ".annulation, false)";
            }

            public long GetNoCritmod() { return _NoCritmod; }
            public SystemeMetrique GetModeleUnite() { return _Unite; }
            public int GetModeleTailleEnAchat() { return _TailleEnAchat; }
            public int GetModeleTailleEnVente() { return _TailleEnVente; }

            /// <summary>
            /// LoadCritMod and ClearModele raise it after leaving the lock.
            /// </summary>
            public void OnEvChangedModele() { if (EvChangedModele != null) EvChangedModele(this, EventArgs.Empty); }
            public void OnEvSauveVirtual() { if (EvSauveVirtual != null) EvSauveVirtual(this, EventArgs.Empty); }

            /// <summary>
            /// Lit le modèle No_Critmod : ses tailles, ses articles dans les magasins et les détails
            /// de ses lignes dans les commandes en cours.
            /// </summary>
            public void LoadCritMod(ContexteMetier ContexteMetier, string No_Critmod)
            {
                // Long turns null, DBNull or "" into 0.
                long critmod = Long(No_Critmod);
                // The maps and details are reset and refilled in one lock, so GetQuantite and
                // SetQuantite never mix two models.
                lock (MutexRead)
                {
                    _NoCritmod = critmod;
                    _Tailles.Clear();
                    _Articles.Clear();
                    _Ordres.Clear();
                    // Rows come sorted by size order. An article with a null store still enters
                    // _Ordres but gets no (store, order) key. If two ranges label order 3 as "M"
                    // and "38", the label becomes "M/38", and a second "M" is not added again.
                    ContexteMetier.SQLReader("SELECT a.no_article, a.no_magasin, t.ordre, t.libelle FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) WHERE a.no_critmod = " + critmod + " ORDER BY t.ordre", r =>
                    {
                        long art = Convert.ToInt64(r.DataReader.GetValue(0));
                        int ordre = Convert.ToInt32(r.DataReader.GetValue(2));
                        string lib = Convert.ToString(r.DataReader.GetValue(3));
                        _Ordres[art] = ordre;
                        if (!r.DataReader.IsDBNull(1)) _Articles[Tuple.Create(Convert.ToInt64(r.DataReader.GetValue(1)), ordre)] = art;
                        string deja;
                        if (!_Tailles.TryGetValue(ordre, out deja)) _Tailles[ordre] = lib;
                        else if (!deja.Split('/').Contains(lib)) _Tailles[ordre] = deja + "/" + lib;
                    });
                    ContexteMetier.SQLReader("SELECT m.unite, m.tailleenachat, m.tailleenvente FROM critmod AS c JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE c.no_critmod = " + critmod, r =>
                    {
                        // A null unit falls back to Quantite.
                        _Unite = r.DataReader.IsDBNull(0) ? SystemeMetrique.Quantite : (SystemeMetrique)Convert.ToInt32(r.DataReader.GetValue(0));
                        _TailleEnAchat = r.DataReader.IsDBNull(1) ? 1 : Convert.ToInt32(r.DataReader.GetValue(1));
                        _TailleEnVente = r.DataReader.IsDBNull(2) ? 1 : Convert.ToInt32(r.DataReader.GetValue(2));
                    });
                    // AUCUN is handled as Quantite.
                    if (_Unite == SystemeMetrique.AUCUN) _Unite = SystemeMetrique.Quantite;
                    // Only details of the model's lines on the stores' open orders are loaded,
                    // using the same condition GetMagasinCdes uses for its order lines.
                    Load(ContexteMetier, new ChampWhere("detcde", "detcde.no_ligcde IN (SELECT l.no_ligcde FROM ligcde AS l JOIN entcde AS e ON (e.no_entcde = l.no_entcde) WHERE l.no_critmod = "
                        + critmod + " AND " + ConditionCommandes("e") + ")"));
                }
                OnEvChangedModele();
            }

            /// <summary>Plus de modèle en cours.</summary>
            public void ClearModele()
            {
                lock (MutexRead)
                {
                    // With the model at 0, GetMagasinCdes returns an empty grid.
                    _NoCritmod = 0;
                    NewMetier();
                }
                OnEvChangedModele();
            }

            /// <summary>La grille des tailles du modèle en cours, une place par ordre.</summary>
            public List<MvtTaille> GetTailles()
            {
                List<MvtTaille> r = new List<MvtTaille>();
                // There is one place per order, and an order with no article of the model gets "".
                for (int i = 1; i <= _NombreMaxTaille; i++)
                {
                    string lib;
                    r.Add(new MvtTaille(i, _Tailles.TryGetValue(i, out lib) ? lib : ""));
                }
                return r;
            }

            /// <summary>Le détail de l'article dans la ligne de commande (créé au besoin).</summary>
            internal TClassTable Detail(long No_LigCde, long No_Article, bool Creer)
            {
                // Rows marked for deletion are ignored. Nothing is created for article 0, so a
                // size the store lacks returns null.
                TClassTable d = _Dets.FirstOrDefault(x => !x.A_Supprimer && Long(x["no_ligcde"]) == No_LigCde && Long(x["no_article"]) == No_Article);
                if (d == null && Creer && No_Article != 0) d = _Dets.AddNewClassTable(No_LigCde, No_Article);
                return d;
            }

            /// <summary>Le détail de la ligne de commande pour la taille d'ordre Ordre (null s'il n'y en a pas).</summary>
            internal TClassTable DetailTaille(long No_LigCde, int Ordre)
            {
                // This is a linear scan that matches on the size order of the row's article. Rows
                // whose article is not in _Ordres are skipped, and the first match wins.
                foreach (TClassTable x in _Dets)
                {
                    int o;
                    if (x.A_Supprimer || Long((object)x["no_ligcde"]) != No_LigCde || !_Ordres.TryGetValue(Long((object)x["no_article"]), out o)) continue;
                    if (o == Ordre) return x;
                }
                return null;
            }

            internal long Article(long No_Magasin, int Ordre)
            {
                long a;
                // Returns 0 when the store has no article of the model in that size.
                return _Articles.TryGetValue(Tuple.Create(No_Magasin, Ordre), out a) ? a : 0;
            }

            /// <summary>
            /// Les lignes de la grille du modèle en cours : stock, ventes (depuis la date Depuis quand
            /// Suivi est ParDate), total commandé et stock après commandes de tous les magasins, puis
            /// pour chaque magasin une ligne modifiable par commande en cours et son stock après commandes.
            /// </summary>
            public List<MagasinCde> GetMagasinCdes(ContexteMetier ContexteMetier, MetierModele.ModeleSuivi? Suivi, DateTime Depuis)
            {
                List<MagasinCde> r = new List<MagasinCde>();
                if (_NoCritmod == 0 || _Magasins.Count == 0) return r;
                string mags = string.Join(",", _Magasins);
                Dictionary<Tuple<long, int>, int> stocks = new Dictionary<Tuple<long, int>, int>();
                // Stock is summed per store and size, and a null sum counts as 0.
                ContexteMetier.SQLReader("SELECT a.no_magasin, t.ordre, sum(a.stock) FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) WHERE a.no_critmod = "
                    + _NoCritmod + " AND a.no_magasin IN (" + mags + ") GROUP BY a.no_magasin, t.ordre", rd =>
                {
                    stocks[Tuple.Create(Convert.ToInt64(rd.DataReader.GetValue(0)), Convert.ToInt32(rd.DataReader.GetValue(1)))] = rd.DataReader.IsDBNull(2) ? 0 : Convert.ToInt32(rd.DataReader.GetValue(2));
                });
                Dictionary<int, int> ventes = new Dictionary<int, int>();
                // Sales are filtered by date only in ParDate mode, with Depuis formatted as
                // yyyy-MM-dd; otherwise all sales count.
                string date = Suivi == MetierModele.ModeleSuivi.ParDate ? " AND e.date_vte >= '" + Depuis.ToString("yyyy-MM-dd") + "'" : "";
                // Sales are summed per size over all the stores together, not per store.
                ContexteMetier.SQLReader("SELECT t.ordre, sum(d.qt_vte) FROM detvte AS d JOIN ligvte AS l ON (l.no_ligvte = d.no_ligvte) JOIN entvte AS e ON (e.no_entvte = l.no_entvte) "
                    + "JOIN article AS a ON (a.no_article = d.no_article) JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) WHERE a.no_critmod = " + _NoCritmod
                    + " AND a.no_magasin IN (" + mags + ")" + date + " GROUP BY t.ordre", rd =>
                {
                    ventes[Convert.ToInt32(rd.DataReader.GetValue(0))] = rd.DataReader.IsDBNull(1) ? 0 : Convert.ToInt32(rd.DataReader.GetValue(1));
                });
                // Commandes en cours (magasin, commande, ligne) du modèle.
                List<object[]> cdes = new List<object[]>();
                // Sorting by store, order and line fixes the sequence of each store's rows. The
                // label uses code_ent, or the order number when code_ent is null.
                ContexteMetier.SQLReader("SELECT e.no_magasin, e.no_entcde, l.no_ligcde, coalesce(e.code_ent, e.no_entcde) FROM ligcde AS l JOIN entcde AS e ON (e.no_entcde = l.no_entcde) WHERE l.no_critmod = "
                    + _NoCritmod + " AND " + ConditionCommandes("e") + " ORDER BY e.no_magasin, e.no_entcde, l.no_ligcde", rd =>
                {
                    cdes.Add(new object[] { Convert.ToInt64(rd.DataReader.GetValue(0)), Convert.ToInt64(rd.DataReader.GetValue(1)), Convert.ToInt64(rd.DataReader.GetValue(2)), rd.DataReader.GetValue(3) });
                });

                // This list starts empty and is filled by the loop below. The total closures read
                // it only when called, so they include every editable row.
                List<MagasinCde> details = new List<MagasinCde>();
                Func<long, int, int> stock = (m, o) => { int s; return stocks.TryGetValue(Tuple.Create(m, o), out s) ? s : 0; };
                r.Add(new MagasinCde(this, MagasinCde.TypeLigne.entete1, 0, 0, "Stock", o => _Magasins.Sum(m => stock(m, o))));
                r.Add(new MagasinCde(this, MagasinCde.TypeLigne.entete2, 0, 0, "Ventes", o => { int v; return ventes.TryGetValue(o, out v) ? v : 0; }));
                // For example, with two order rows of 4 and 6 in size 2 and a stock of 3, Total
                // commandé shows 10 and Stock après commandes shows 13.
                r.Add(new MagasinCde(this, MagasinCde.TypeLigne.total, 0, 0, "Total commandé", o => details.Sum(d => d.GetQuantite(o))));
                r.Add(new MagasinCde(this, MagasinCde.TypeLigne.total, 0, 0, "Stock après commandes", o => _Magasins.Sum(m => stock(m, o)) + details.Sum(d => d.GetQuantite(o))));
                foreach (long m in _Magasins)
                {
                    string nom;
                    if (!_NomMagasins.TryGetValue(m, out nom)) nom = m.ToString();
                    List<MagasinCde> duMagasin = new List<MagasinCde>();
                    foreach (object[] c in cdes.Where(c => (long)c[0] == m))
                    {
                        // No closure is given, so the quantities come from detcde through
                        // DetailTaille.
                        MagasinCde l = new MagasinCde(this, MagasinCde.TypeLigne.detail, m, (long)c[2], nom + " - Cde " + Convert.ToString(c[3]), null) { Modifiable = true };
                        duMagasin.Add(l);
                        details.Add(l);
                        r.Add(l);
                    }
                    // This per-store result row adds that store's stock to its own order rows
                    // only, and Inversion marks it for display as a header.
                    r.Add(new MagasinCde(this, MagasinCde.TypeLigne.detail, m, 0, nom + " - Stock après commandes", o => stock(m, o) + duMagasin.Sum(d => d.GetQuantite(o))) { Inversion = true });
                }
                return r;
            }

            /// <summary>
            /// Une ligne de la grille : une commande d'un magasin (modifiable, quantités des détails
            /// de sa ligne) ou une ligne calculée (stock, ventes, totaux).
            /// </summary>
            public class MagasinCde
            {
                public enum TypeLigne
                {
                    entete1,
                    entete2,
                    detail,
                    total
                }

                private readonly MajCde _Metier;
                /// <summary>
                /// When set, the row is computed and never touches detcde.
                /// </summary>
                private readonly Func<int, int> _Calcul;
                public readonly TypeLigne TypeDeLigne;
                public readonly long NoMagasin;
                /// <summary>La ligne de commande (ligcde) d'une ligne modifiable, 0 sinon.</summary>
                public readonly long NoLigCde;
                public readonly string Libelle;
                public bool Modifiable;
                /// <summary>Ligne de résultat d'un magasin, montrée comme une entête.</summary>
                public bool Inversion;

                internal MagasinCde(MajCde Metier, TypeLigne Type, long NoMagasin, long NoLigCde, string Libelle, Func<int, int> Calcul)
                {
                    _Metier = Metier;
                    TypeDeLigne = Type;
                    this.NoMagasin = NoMagasin;
                    this.NoLigCde = NoLigCde;
                    this.Libelle = Libelle;
                    _Calcul = Calcul;
                }

                /// <summary>Vrai pour les lignes d'un magasin.</summary>
                public object GetMagasin() { return NoMagasin != 0; }

                /// <summary>La quantité de la taille d'ordre Ordre.</summary>
                public int GetQuantite(int Ordre)
                {
                    // Computed rows return without taking the lock. Detail rows take it because
                    // SetQuantite and LoadCritMod change _Dets.
                    if (_Calcul != null) return _Calcul(Ordre);
                    lock (_Metier.MutexRead)
                    {
                        TClassTable d = _Metier.DetailTaille(NoLigCde, Ordre);
                        return d == null ? 0 : (int)Long(d["qt_cde"]);
                    }
                }

                public int GetQuantiteTotal()
                {
                    int t = 0;
                    // Each place calls GetQuantite, so on a total row every detail row is read
                    // again for each size.
                    for (int i = 1; i <= _Metier._NombreMaxTaille; i++) t += GetQuantite(i);
                    return t;
                }

                /// <summary>
                /// The value is wrapped in a one-element array, the same shape SetQuantite takes
                /// and returns.
                /// </summary>
                public object GetQuantiteMetrique(int Ordre) { return new object[] { GetQuantite(Ordre) }; }
                public object GetQuantiteMetriqueTotal() { return new object[] { GetQuantiteTotal() }; }

                /// <summary>
                /// Saisie de la grille : Saisie[0] est la quantité commandée de la taille ; rend
                /// { quantité retenue } (inchangée sur une ligne non modifiable ou une taille sans article).
                /// </summary>
                public object[] SetQuantite(int Ordre, object[] Saisie)
                {
                    // Null or empty input counts as 0. Convert.ToInt32 throws on text that is not
                    // a number.
                    int q = Saisie == null || Saisie.Length == 0 || Saisie[0] == null ? 0 : Convert.ToInt32(Saisie[0]);
                    // A row that is not editable, has no order line, or gets a negative value
                    // keeps its quantity, and the current value is returned so the cell shows it
                    // again.
                    if (!Modifiable || NoLigCde == 0 || q < 0) return new object[] { GetQuantite(Ordre) };
                    lock (_Metier.MutexRead)
                    {
                        // An existing detail of that size is used first. Otherwise a detail is
                        // created for the store's article of that size; if the store has none,
                        // Article gives 0 and Detail returns null.
                        TClassTable d = _Metier.DetailTaille(NoLigCde, Ordre) ?? _Metier.Detail(NoLigCde, _Metier.Article(NoMagasin, Ordre), true);
                        if (d == null) return new object[] { 0 };
                        // A quantity of 0 is stored on the row; the detail is kept, not removed.
                        d["qt_cde"] = q;
                    }
                    return new object[] { q };
                }
            }
        }
    }
}
