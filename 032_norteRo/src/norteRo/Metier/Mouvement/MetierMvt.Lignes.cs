using System;
using System.Collections.Generic;
using System.Linq;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt
    {
        public partial class MvtTaille
        {
            /// <summary>Disponibilités en vrac et en colis, et leurs dates ; date de mise en place.</summary>
            public decimal DispoVrac, DispoPack;
            public DateTime? DateDispoVrac, DateDispoPack, DateMEP;
            /// <summary>La taille se livre en vrac.</summary>
            public bool VracTaille;
            /// <summary>Grille des tailles du modèle en cours.</summary>
            public long No_GrilleTaille;
        }

        public partial class MvtTransfert
        {
            public object NomMagasin;
            /// <summary>Le magasin émetteur pour les lignes des autres magasins (null : la ligne de l'émetteur).</summary>
            public long? NoMagasinLien;
            public long _No_Magasin { get { return NoMagasin; } }

            /// <summary>Le libellé de la ligne : son genre.</summary>
            public string Libelle { get { return GetLibelle(TypeDeLigne); } }

            public string GetLibelle(TypeLigneAffiche Type)
            {
                switch (Type)
                {
                    case TypeLigneAffiche.Analyse: return "Quantités";
                    case TypeLigneAffiche.StockDisponible: return "Stock";
                    case TypeLigneAffiche.StockApres: return "Stock après";
                    case TypeLigneAffiche.StockReste: return "Reste";
                    case TypeLigneAffiche.Vente: return "Ventes";
                    case TypeLigneAffiche.PerfVentes: return "Perf. ventes";
                    default: return Type.ToString();
                }
            }

            /// <summary>Le stock de la taille d'ordre Ordre dans le magasin de la ligne.</summary>
            private int Stock(int Ordre)
            {
                int s = 0;
                if (Metier._Contexte == null) return 0;
                // Une connexion pour le mouvement : la grille la lit du fil de la fenêtre et des traitements à la fois.
                lock (Metier._Contexte) Metier._Contexte.SQLReader("SELECT coalesce(sum(a.stock), 0) FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) "
                    + "WHERE a.no_critmod = " + NoCritmod + " AND a.no_magasin = " + NoMagasin + " AND t.ordre = " + Ordre, r => { s = Convert.ToInt32(r.DataReader.GetValue(0)); });
                return s;
            }

            /// <summary>La quantité saisie (mvtdet) de la taille d'ordre Ordre.</summary>
            private int QteSaisie(int Ordre)
            {
                if (Metier._Contexte == null) return 0;
                long article;
                lock (Metier._Contexte) article = Article(Metier._Contexte, Ordre);
                TClassTable d = article == 0 ? null : Detail(article, false);
                return d == null ? 0 : (int)Long(d["qt_mvt"]);
            }

            /// <summary>
            /// La valeur de la taille d'ordre Ordre selon le genre de la ligne : quantité transférée
            /// (rien pour l'émetteur s'il a des récepteurs), stock, stock après ou reste après le transfert, ventes.
            /// </summary>
            public int GetQuantite(int Ordre)
            {
                int q = QteSaisie(Ordre);
                bool emetteur = NoMagasin == Metier.GetMvtEntNoMagasin();
                switch (TypeDeLigne)
                {
                    // L'émetteur ne montre rien quand des récepteurs portent la quantité ; seul, il la porte.
                    case TypeLigneAffiche.Analyse: return emetteur && Metier.GetMagasinsActif().Any(m => m != 0 && m != NoMagasin) ? 0 : q;
                    case TypeLigneAffiche.StockDisponible: return Stock(Ordre);
                    case TypeLigneAffiche.StockApres:
                    case TypeLigneAffiche.StockApresSansRetour: return Stock(Ordre) + (emetteur ? -q : q);
                    case TypeLigneAffiche.StockReste: return Stock(Ordre) - (emetteur ? q : 0);
                    case TypeLigneAffiche.Vente: return GetPerfVte(Ordre);
                    default: return 0;
                }
            }

            public List<int> GetQuantites()
            {
                return Enumerable.Range(1, Metier._NombreMaxTaille).Select(GetQuantite).ToList();
            }

            public int GetQuantiteTotal() { return GetQuantites().Sum(); }

            /// <summary>Une quantité pour la colonne de saisie : { quantité, unité } (PAnalyse lit les deux).</summary>
            public object GetValeurMetrique(int Qte) { return new object[] { Qte, "" }; }
            public object GetQuantiteMetrique(int Ordre) { return GetValeurMetrique(GetQuantite(Ordre)); }
            public object GetQuantiteMetriqueTotal() { return GetValeurMetrique(GetQuantiteTotal()); }

            /// <summary>Le total de la ligne du genre Type du même modèle et du même magasin.</summary>
            public object GetQuantiteMetriqueTotal(TypeLigneAffiche Type)
            {
                MvtTransfert t = Type == TypeDeLigne ? this : Metier.GetTransfert(NoMagasinLien ?? NoMagasin, NoMagasin, NoCritmod, Type);
                return GetValeurMetrique(t == null ? 0 : t.GetQuantiteTotal());
            }

            /// <summary>Les ventes de la taille d'ordre Ordre dans le magasin (depuis la date du suivi).</summary>
            public int GetPerfVte(int Ordre)
            {
                int v;
                return Metier._Ventes.TryGetValue(Tuple.Create(NoMagasin, Ordre), out v) ? v : 0;
            }

            public int GetPerfVteTotal() { return Enumerable.Range(1, Metier._NombreMaxTaille).Sum(GetPerfVte); }

            /// <summary>Saisie de la grille : Saisie[0] est la quantité ; rend { quantité retenue }.</summary>
            public object[] SetQuantite(ContexteMetier ContexteMetier, int Ordre, object[] Saisie)
            {
                int q = Saisie == null || Saisie.Length == 0 || Saisie[0] == null ? 0 : Convert.ToInt32(Saisie[0]);
                return new object[] { SetQuantite(ContexteMetier, Ordre, q) };
            }

            public void AddQuantite(ContexteMetier ContexteMetier, int Ordre, int Qte)
            {
                SetQuantite(ContexteMetier, Ordre, Qte, false);
            }

            /// <summary>Donne les quantités Qtes (taille 1, 2 ...).</summary>
            public void SetQuantites(ContexteMetier ContexteMetier, List<int> Qtes)
            {
                for (int i = 0; i < Qtes.Count; i++) SetQuantite(ContexteMetier, i + 1, Qtes[i]);
            }

            /// <summary>Transfère tout le stock de l'émetteur, taille par taille.</summary>
            public void SetStockRestant(ContexteMetier ContexteMetier)
            {
                SetStockPourcentage(ContexteMetier, 100m);
            }

            /// <summary>Transfère P100 % du stock de l'émetteur, taille par taille (arrondi à l'unité inférieure).</summary>
            public void SetStockPourcentage(ContexteMetier ContexteMetier, decimal P100)
            {
                MvtTransfert e = new MvtTransfert(Metier, Metier.GetMvtEntNoMagasin(), NoCritmod);
                for (int i = 1; i <= Metier._NombreMaxTaille; i++)
                    SetQuantite(ContexteMetier, i, (int)Math.Floor(Math.Max(0, e.Stock(i)) * P100 / 100m));
            }

            /// <summary>Répartit Qte pièces sur les tailles au prorata du stock de l'émetteur.</summary>
            public void SetStockQuantite(ContexteMetier ContexteMetier, int Qte)
            {
                MvtTransfert e = new MvtTransfert(Metier, Metier.GetMvtEntNoMagasin(), NoCritmod);
                int[] stocks = Enumerable.Range(1, Metier._NombreMaxTaille).Select(i => Math.Max(0, e.Stock(i))).ToArray();
                int total = stocks.Sum(), reste = Qte;
                for (int i = 0; i < stocks.Length; i++)
                {
                    int q = total == 0 ? 0 : Math.Min(reste, (int)Math.Round((decimal)Qte * stocks[i] / total));
                    reste -= SetQuantite(ContexteMetier, i + 1, q) == q ? q : 0;
                }
            }

            /// <summary>Donne à chaque taille le reste à recevoir des commandes d'origine (qt_cde - qt_ann - reçu).</summary>
            public void SetResteEnCde(ContexteMetier ContexteMetier)
            {
                List<long> cdes = Metier.GetNoCdes();
                if (cdes.Count == 0) return;
                Dictionary<int, int> reste = new Dictionary<int, int>();
                ContexteMetier.SQLReader("SELECT t.ordre, sum(d.qt_cde - d.qt_ann - d.qt_liv) FROM detcde AS d JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) "
                    + "JOIN article AS a ON (a.no_article = d.no_article) JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) "
                    + "WHERE l.no_critmod = " + NoCritmod + " AND l.no_entcde IN (" + string.Join(",", cdes) + ") GROUP BY t.ordre", r =>
                {
                    reste[Convert.ToInt32(r.DataReader.GetValue(0))] = Convert.ToInt32(r.DataReader.GetValue(1));
                });
                foreach (KeyValuePair<int, int> k in reste) SetQuantite(ContexteMetier, k.Key, Math.Max(0, k.Value));
            }

            /// <summary>Retire le modèle du mouvement (sa ligne et ses détails).</summary>
            public void SetSuppression()
            {
                lock (Metier.MutexRead)
                {
                    TClassTable l = Metier.Ligne(NoCritmod);
                    if (l != null) l.Delete();
                    Metier._Transferts.RemoveAll(t => t.NoCritmod == NoCritmod);
                }
            }

            /// <summary>Retire tous les modèles du mouvement.</summary>
            public void SetSupresssionAll()
            {
                lock (Metier.MutexRead)
                {
                    foreach (TClassTable l in Metier._MvtMagasin.GetTables("mvtlig").ToList()) l.Delete();
                    Metier._Transferts.Clear();
                }
            }
        }
    }
}
