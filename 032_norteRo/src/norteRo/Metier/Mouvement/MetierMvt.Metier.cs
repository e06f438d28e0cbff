using System;
using System.Collections.Generic;
using System.Linq;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Le mouvement lui-même : l'entête (mvtmagasin : magasin émetteur no_magasin, récepteur
    /// no_magasinlien, genre typeent, sous-type soustype), ses lignes par modèle (mvtlig) et le
    /// détail de chaque ligne par article, c'est-à-dire par taille (mvtdet).
    /// </summary>
    public partial class MetierMvt : CMetier
    {
        private TClassTable _MvtMagasin;
        private ContexteMetier _Contexte;
        private readonly List<MvtTransfert> _Transferts = new List<MvtTransfert>();

        /// <summary>Vrai : la saisie vérifie les magasins du mouvement.</summary>
        public bool ControlMagasin { get; set; }

        private MetierMvt()
        {
            EvApresSauvegardeAvantCommit += (s, e) => EcrireCloture(e.ContexteMetier);
            EvApresSauvegarde += delegate { _ACloturer = false; };
        }

        private class Ref_MvtMagasin : TRefTable
        {
            public Ref_MvtMagasin()
                : base("mvtmagasin")
            {
                // Un nouveau mouvement prend le numéro de bon suivant de sa collection, ses lignes 1, 2 ...
                AutoCalCuls = new AutoCalCul[] { new AutoCode("code_ent", "no_collection") };
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_MvtLig());
                };
            }
        }

        private class Ref_MvtLig : TRefTable
        {
            public Ref_MvtLig()
                : base("mvtlig")
            {
                AutoCalCuls = new AutoCalCul[] { new AutoCode("code_ligne", "no_mvtmagasin") };
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_MvtDet());
                };
                EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e)
                {
                    e.ClassTable["no_critmod"] = e.Champs[0];
                };
            }
        }

        private class Ref_MvtDet : TRefTable
        {
            public Ref_MvtDet()
                : base("mvtdet")
            {
                EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e)
                {
                    e.ClassTable["no_article"] = e.Champs[0];
                    e.ClassTable["qt_mvt"] = 0;
                };
            }
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _MvtMagasin = new TClassTable(Parent, new Ref_MvtMagasin(), ContexteCMetier);
            _Transferts.Clear();
            return new[] { _MvtMagasin };
        }

        #region Création et lecture
        /// <summary>Un mouvement vide, sans genre.</summary>
        public static MetierMvt CreateMvt()
        {
            return new MetierMvt();
        }

        /// <summary>Un nouveau mouvement du genre Type, daté du jour, pas encore mis à jour.</summary>
        public static MetierMvt CreateMvt(ContexteMetier ContexteMetier, TypeRealMvt Type)
        {
            MetierMvt m = new MetierMvt();
            m._MvtMagasin["typeent"] = (int)Type;
            m._MvtMagasin["soustype"] = 0;
            m._MvtMagasin["date_ent"] = DateTime.Now;
            m._MvtMagasin["maj"] = 0;
            m._MvtMagasin["coef_pa"] = 1m;
            m.ChargeMagasins(ContexteMetier);
            m.Reglages(ContexteMetier);
            return m;
        }

        /// <summary>
        /// Un nouveau mouvement du sous-type Type (son genre est le premier de ceux où il s'emploie),
        /// fait depuis les bons NoBons (commandes fournisseurs : le premier est gardé dans no_entcde).
        /// </summary>
        public static MetierMvt CreateMvt(ContexteMetier ContexteMetier, TypeUniversalMvt Type, string[] NoBons)
        {
            int genres = ((int)Type >> 16) & 0xFFFF;
            int genre = genres & -genres;
            MetierMvt m = CreateMvt(ContexteMetier, (TypeRealMvt)genre);
            m._MvtMagasin["soustype"] = (int)Type;
            if (NoBons != null && NoBons.Length > 0 && !string.IsNullOrEmpty(NoBons[0]))
                m._MvtMagasin["no_entcde"] = Convert.ToInt64(NoBons[0]);
            return m;
        }

        /// <summary>Lit le mouvement n° No_MvtMagasin, ses lignes et leurs détails.</summary>
        public static MetierMvt LoadFromMetierMvtMagasin(ContexteMetier ContexteMetier, string No_MvtMagasin)
        {
            MetierMvt m = new MetierMvt();
            m.Load(ContexteMetier, new ChampWhere("mvtmagasin", "mvtmagasin.no_mvtmagasin = " + Convert.ToInt64(No_MvtMagasin)));
            m.ChargeMagasins(ContexteMetier);
            m.Reglages(ContexteMetier);
            foreach (TClassTable l in m._MvtMagasin.GetTables("mvtlig")) m.ChargeTailles(ContexteMetier, Long(l["no_critmod"]));
            return m;
        }

        /// <summary>Le nombre de places de la grille des tailles (réglages de l'utilisateur).</summary>
        private void Reglages(ContexteMetier ContexteMetier)
        {
            // Un contexte à lui pour ses lectures suivantes : celui de sa création se ferme avec le traitement qui l'a lu.
            _Contexte = new ContexteMetier(new TemplateObjet.ProgressTraitment(), ContexteMetier.Pool) { UserParams = ContexteMetier.UserParams };
            if (ContexteMetier.UserParams != null && ContexteMetier.UserParams.LocalComportement != null && ContexteMetier.UserParams.LocalComportement.NombreMaxTaille > 0)
                _NombreMaxTaille = ContexteMetier.UserParams.LocalComportement.NombreMaxTaille;
        }
        #endregion

        #region Entête
        internal static long Long(object Valeur)
        {
            return Valeur == null || Valeur is DBNull || Convert.ToString(Valeur) == "" ? 0L : Convert.ToInt64(Valeur);
        }

        /// <summary>Le mouvement est mis à jour (maj non nul) : il ne se modifie plus.</summary>
        public bool IsMaj()
        {
            return Long(_MvtMagasin["maj"]) != 0;
        }

        public long GetMvtEntNoCollection() { return Long(_MvtMagasin["no_collection"]); }
        public void SetMvtEntNoCollection(long No_Collection) { _MvtMagasin["no_collection"] = No_Collection == 0 ? null : (object)No_Collection; }

        /// <summary>Magasin émetteur.</summary>
        public long GetMvtEntNoMagasin() { return Long(_MvtMagasin["no_magasin"]); }
        public void SetMvtEntNoMagasin(long No_Magasin) { _MvtMagasin["no_magasin"] = No_Magasin == 0 ? null : (object)No_Magasin; }

        /// <summary>Magasin récepteur.</summary>
        public long GetMagasinReception() { return Long(_MvtMagasin["no_magasinlien"]); }
        public void SetMagasinReception(long No_Magasin) { _MvtMagasin["no_magasinlien"] = No_Magasin == 0 ? null : (object)No_Magasin; }

        public string GetMvtEntLibelle() { return Convert.ToString(_MvtMagasin["libelle"]); }
        public void SetMvtEntLibelle(string Libelle) { _MvtMagasin["libelle"] = Libelle ?? ""; }

        /// <summary>Numéro du mouvement, "" tant qu'il n'est pas écrit.</summary>
        public string GetMvtEntNoMvtEnt() { return RetourRef(); }
        #endregion

        #region Tailles
        private readonly SortedDictionary<int, string> _Tailles = new SortedDictionary<int, string>();
        private int _NombreMaxTaille = 20;

        /// <summary>Une place de la grille des tailles : son ordre (libtaille.ordre) et son libellé ("" : place vide).</summary>
        public partial class MvtTaille
        {
            public readonly int Ordre;
            public readonly string libTaille;
            /// <summary>Dispo porte la disponibilité de la taille.</summary>
            public bool ADispo;
            public decimal Dispo;

            public MvtTaille(int Ordre, string libTaille)
            {
                this.Ordre = Ordre;
                this.libTaille = libTaille ?? "";
            }
        }

        /// <summary>Lit les libellés des tailles des articles du modèle No_Critmod, par ordre.</summary>
        private void ChargeTailles(ContexteMetier ContexteMetier, long No_Critmod)
        {
            ContexteMetier.SQLReader("SELECT DISTINCT t.ordre, t.libelle FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) "
                + "WHERE a.no_critmod = " + No_Critmod + " ORDER BY t.ordre", r =>
            {
                int ordre = Convert.ToInt32(r.DataReader.GetValue(0));
                string lib = Convert.ToString(r.DataReader.GetValue(1));
                string deja;
                if (!_Tailles.TryGetValue(ordre, out deja)) _Tailles[ordre] = lib;
                else if (!deja.Split('/').Contains(lib)) _Tailles[ordre] = deja + "/" + lib;
            });
        }

        /// <summary>
        /// La grille des tailles des modèles du mouvement : une place par ordre de 1 au nombre de
        /// tailles des réglages, vide ("") quand aucun modèle n'a de taille de cet ordre.
        /// </summary>
        public List<MvtTaille> GetTailles()
        {
            List<MvtTaille> r = new List<MvtTaille>();
            for (int i = 1; i <= _NombreMaxTaille; i++)
            {
                string lib;
                r.Add(new MvtTaille(i, _Tailles.TryGetValue(i, out lib) ? lib : ""));
            }
            return r;
        }
        #endregion

        #region Magasins
        private readonly List<MvtMagasin> _Magasins = new List<MvtMagasin>();

        /// <summary>Un magasin que le mouvement peut toucher ; SelectMagain : retenu pour la saisie.</summary>
        public class MvtMagasin
        {
            public readonly long NoMagasin;
            /// <summary>{ nom, code, numéro, société } du magasin.</summary>
            public readonly object[] NomMagasin;
            public bool SelectMagain;

            public MvtMagasin(long NoMagasin, object[] NomMagasin)
            {
                this.NoMagasin = NoMagasin;
                this.NomMagasin = NomMagasin;
            }
        }

        /// <summary>Lit les magasins ; ceux du mouvement (émetteur, récepteur) sont retenus.</summary>
        private void ChargeMagasins(ContexteMetier ContexteMetier)
        {
            _Magasins.Clear();
            ContexteMetier.SQLReader("SELECT no_magasin, nom, code_magasin, t_nomsociete FROM magasin ORDER BY code_magasin, nom", r =>
            {
                long no = Convert.ToInt64(r.DataReader.GetValue(0));
                MvtMagasin m = new MvtMagasin(no, new object[] { r.DataReader.GetValue(1), r.DataReader.GetValue(2), no, r.DataReader.GetValue(3) });
                m.SelectMagain = no == GetMvtEntNoMagasin() || no == GetMagasinReception();
                _Magasins.Add(m);
            });
        }

        /// <summary>Les magasins, lus à la création ou à la lecture du mouvement.</summary>
        public List<MvtMagasin> GetMagasins()
        {
            return _Magasins;
        }
        #endregion

        #region Lignes
        /// <summary>La ligne du modèle No_Critmod (null s'il n'est pas dans le mouvement).</summary>
        internal TClassTable Ligne(long No_Critmod)
        {
            return _MvtMagasin.GetTables("mvtlig").FirstOrDefault(l => !l.A_Supprimer && Long(l["no_critmod"]) == No_Critmod);
        }

        /// <summary>
        /// Ajoute au mouvement le modèle No_Critmod (une ligne mvtlig) et ses tailles, si ce n'est fait.
        /// </summary>
        public void LoadCritMod(ContexteMetier ContexteMetier, string No_Critmod)
        {
            long no = Convert.ToInt64(No_Critmod);
            lock (MutexRead)
            {
                if (Ligne(no) == null)
                    _MvtMagasin.GetTables("mvtlig").AddNewClassTable(no);
                ChargeTailles(ContexteMetier, no);
                _ModeleCourant = no;
            }
            OnEvChangedModele();
        }

        /// <summary>
        /// Les lignes de saisie du mouvement vers le magasin NoMagasin : une par modèle du mouvement.
        /// </summary>
        public List<MvtTransfert> GetTransferts(string NoMagasin)
        {
            lock (MutexRead)
            {
                List<MvtTransfert> r = new List<MvtTransfert>();
                foreach (TClassTable l in _MvtMagasin.GetTables("mvtlig").Where(x => !x.A_Supprimer))
                {
                    long critmod = Long(l["no_critmod"]);
                    long mag = Long(NoMagasin);
                    MvtTransfert t = _Transferts.FirstOrDefault(x => x.NoCritmod == critmod && x.NoMagasin == mag && x.TypeDeLigne == MvtTransfert.TypeLigneAffiche.Analyse);
                    if (t == null)
                        _Transferts.Add(t = new MvtTransfert(this, mag, critmod));
                    r.Add(t);
                }
                return r;
            }
        }
        #endregion

        /// <summary>
        /// Une ligne de saisie : un modèle du mouvement pour un magasin, ses quantités par taille
        /// (Ordre : l'ordre de la taille, libtaille.ordre).
        /// </summary>
        public partial class MvtTransfert
        {
            /// <summary>Ce qu'une ligne affichée montre.</summary>
            [Flags]
            public enum TypeLigneAffiche
            {
                Analyse = 1,
                AnalyseCumul = 2,
                Categorie = 4,
                Commande = 8,
                Commande2 = 16,
                CommandeInterne = 32,
                Livraison = 64,
                PerfVentes = 128,
                RemiseStock = 256,
                StockApres = 512,
                StockApresSansRetour = 1024,
                StockDisponible = 2048,
                StockReste = 4096,
                StockSansQCI = 8192,
                Vente = 16384
            }

            public readonly MetierMvt Metier;
            /// <summary>Le magasin de la ligne.</summary>
            public readonly long NoMagasin;
            public readonly long NoCritmod;
            public TypeLigneAffiche TypeDeLigne = TypeLigneAffiche.Analyse;
            public bool Modifiable = true;
            public object Tag;

            internal MvtTransfert(MetierMvt Metier, long NoMagasin, long NoCritmod)
            {
                this.Metier = Metier;
                this.NoMagasin = NoMagasin;
                this.NoCritmod = NoCritmod;
            }

            /// <summary>L'article du modèle dans le magasin émetteur pour la taille d'ordre Ordre (0 s'il n'existe pas).</summary>
            internal long Article(ContexteMetier ContexteMetier, int Ordre)
            {
                object no = null;
                ContexteMetier.SQLReader("SELECT a.no_article FROM article AS a JOIN libtaille AS t ON (t.no_libtaille = a.no_libtaille) "
                    + "WHERE a.no_critmod = " + NoCritmod + " AND a.no_magasin = " + Metier.GetMvtEntNoMagasin()
                    + " AND t.ordre = " + Ordre + " ORDER BY a.no_article LIMIT 1", r => { no = r.DataReader.GetValue(0); });
                return Long(no);
            }

            /// <summary>Le détail (mvtdet) de l'article dans la ligne du modèle.</summary>
            internal TClassTable Detail(long No_Article, bool Creer)
            {
                TClassTable ligne = Metier.Ligne(NoCritmod);
                if (ligne == null) return null;
                TClassTables dets = ligne.GetTables("mvtdet");
                TClassTable d = dets.FirstOrDefault(x => !x.A_Supprimer && Long(x["no_article"]) == No_Article);
                if (d == null && Creer) d = dets.AddNewClassTable(No_Article);
                return d;
            }

            /// <summary>
            /// Donne Qte pièces à la taille d'ordre Ordre ; rend la quantité retenue (0 quand le modèle
            /// n'a pas d'article de cette taille dans le magasin émetteur ou la ligne n'est pas modifiable).
            /// </summary>
            public int SetQuantite(ContexteMetier ContexteMetier, int Ordre, int Qte)
            {
                return SetQuantite(ContexteMetier, Ordre, Qte, true);
            }

            /// <summary>Comme SetQuantite ; Remplace faux : Qte s'ajoute à la quantité de la taille.</summary>
            public int SetQuantite(ContexteMetier ContexteMetier, int Ordre, int Qte, bool Remplace)
            {
                if (!Modifiable) return 0;
                long article = Article(ContexteMetier, Ordre);
                if (article == 0) return 0;
                lock (Metier.MutexRead)
                {
                    // La quantité va au magasin de la ligne quand ce n'est pas l'émetteur : il est le récepteur.
                    if (NoMagasin != Metier.GetMvtEntNoMagasin()) Metier.SetMagasinReception(NoMagasin);
                    TClassTable d = Detail(article, true);
                    if (d == null) return 0;
                    int q = Remplace ? Qte : (int)Long(d["qt_mvt"]) + Qte;
                    d["qt_mvt"] = q;
                    return q;
                }
            }
        }
    }
}
