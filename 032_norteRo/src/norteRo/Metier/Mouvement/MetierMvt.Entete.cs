using System;
using System.Collections.Generic;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Entête du mouvement vue par l'assistant de saisie : réglages (politiques, prix manuels,
    /// coefficients, frais), client, commandes d'origine, magasins actifs, événements.
    /// </summary>
    public partial class MetierMvt
    {
        /// <summary>Ce qui a changé : Type 1 = magasin (Data : son numéro).</summary>
        public class EventArgData : EventArgs
        {
            public readonly int Type;
            public readonly object Data;

            public EventArgData(int Type, object Data)
            {
                this.Type = Type;
                this.Data = Data;
            }
        }

        /// <summary>Le modèle en cours de saisie a changé.</summary>
        public event EventHandler EvChangedModele;
        /// <summary>Un réglage de la saisie a changé.</summary>
        public event EventHandler<EventArgData> EvChangedParametre;
        /// <summary>Le mouvement est à relire à l'écran.</summary>
        public event EventHandler EvReLoad;

        private long _ModeleCourant;
        private readonly Dictionary<int, object> _Datas = new Dictionary<int, object>();

        /// <summary>Vrai : la saisie des quantités est en cours (un modèle est chargé).</summary>
        public bool IsSaisie { get { return _ModeleCourant != 0; } }
        /// <summary>Vrai : les prix se saisissent pour tous les magasins à la fois.</summary>
        public bool allMagasinPrix { get; set; }

        public void OnEvReLoad() { if (EvReLoad != null) EvReLoad(this, EventArgs.Empty); }
        public void OnEvChangedModele() { if (EvChangedModele != null) EvChangedModele(this, EventArgs.Empty); }
        private void OnEvChangedParametre(int Type, object Data) { if (EvChangedParametre != null) EvChangedParametre(this, new EventArgData(Type, Data)); }

        /// <summary>Garde une donnée de la saisie (1 : modèle choisi dans la liste, 2 : code lu).</summary>
        public void SetData(int Index, object Data) { _Datas[Index] = Data; }
        public object GetData(int Index) { object d; return _Datas.TryGetValue(Index, out d) ? d : null; }

        /// <summary>Plus de modèle en cours de saisie.</summary>
        public void ClearModele()
        {
            _ModeleCourant = 0;
            OnEvChangedModele();
        }

        private object Champ(string Nom) { return _MvtMagasin[Nom]; }
        private static decimal Dec(object v, decimal Defaut) { return v == null || v is DBNull || Convert.ToString(v) == "" ? Defaut : Convert.ToDecimal(v); }
        private static bool Bool(object v) { return v != null && !(v is DBNull) && Convert.ToString(v) != "" && Convert.ToBoolean(v); }

        #region Genre et sous-type
        public TypeRealMvt GetMvtEntTypeEntConfiguration() { return (TypeRealMvt)(int)Long(Champ("typeent")); }
        public TypeUniversalMvt GetMvtEntSousTypeConfiguration() { return (TypeUniversalMvt)(int)Long(Champ("soustype")); }

        /// <summary>Le mouvement n'est pas encore écrit (pas de numéro).</summary>
        public bool IsCreationMvtEnt() { return RetourRef() == ""; }

        /// <summary>Change le sous-type (et le genre s'il ne s'y emploie pas).</summary>
        public void SetMvtEntSousType(TypeUniversalMvt Type, ContexteMetier ContexteMetier)
        {
            int genres = ((int)Type >> 16) & 0xFFFF;
            if ((genres & (int)GetMvtEntTypeEntConfiguration()) == 0 && genres != 0)
                _MvtMagasin["typeent"] = genres & -genres;
            _MvtMagasin["soustype"] = (int)Type;
            OnEvChangedParametre(2, Type);
        }

        /// <summary>Les sous-types possibles du genre du mouvement.</summary>
        public List<TypeUniversalMvt> GetTypeDefaut() { return GetTypeDefaut(GetMvtEntTypeEntConfiguration()); }
        /// <summary>Le sous-type par défaut des nouveaux mouvements (réglage) : il ne change pas celui du mouvement.</summary>
        public TypeUniversalMvt GetTypeDefautDefaut() { return _TypeDefautDefaut ?? GetMvtEntSousTypeConfiguration(); }
        public void SetTypeDefautDefaut(TypeUniversalMvt Type) { _TypeDefautDefaut = Type; }
        private TypeUniversalMvt? _TypeDefautDefaut;
        /// <summary>Vrai : le sous-type est celui par défaut des nouveaux mouvements.</summary>
        public bool IsTypeDefaut() { return Bool(Champ("typedefaut")); }
        public void SetTypeDefaut(bool Oui) { _MvtMagasin["typedefaut"] = Oui; }

        /// <summary>Réception sur commande fournisseur éclatée par transferts.</summary>
        public bool IsRecCdeParTra() { return GetMvtEntSousTypeConfiguration() == TypeUniversalMvt.ColCdeFournisseurEtTra; }
        /// <summary>Comme IsRecCdeParTra, et les commandes d'origine sont choisies.</summary>
        public bool IsRecCdeParTraLaVraix() { return IsRecCdeParTra() && GetNoCdes().Count > 0; }
        /// <summary>Comme IsRecCdeParTra ; le contexte (peut être null) n'y sert pas.</summary>
        public bool IsRecCdeParTra(ContexteMetier ContexteMetier) { return IsRecCdeParTra(); }
        public bool IsRecCdeParTraLaVraix(ContexteMetier ContexteMetier) { return IsRecCdeParTraLaVraix(); }
        #endregion

        #region Champs de l'entête
        public decimal GetMvtEntCoefPa() { return Dec(Champ("coef_pa"), 1m); }
        public void SetMvtEntCoefPa(decimal Coef) { _MvtMagasin["coef_pa"] = Coef; }
        /// <summary>Coefficient de taxe d'entrée des commandes d'origine (0 : pas donné).</summary>
        public decimal GetMvtCdeCoefPa() { return Dec(Champ("coef_pa_cde"), 0m); }
        public void SetMvtCdeCoefPa(decimal Coef) { _MvtMagasin["coef_pa_cde"] = Coef; }
        public DateTime GetMvtEntDateValeur() { object d = Champ("datevaleur"); return d == null || d is DBNull ? DateTime.Today : Convert.ToDateTime(d); }
        public void SetMvtEntDateValeur(DateTime Date) { _MvtMagasin["datevaleur"] = Date; }
        public decimal GetMvtEntFrais() { return Dec(Champ("frais"), 0m); }
        public void SetMvtEntFrais(decimal Frais) { _MvtMagasin["frais"] = Frais; }
        /// <summary>Frais en part du prix (0,05 : 5 %), null s'ils ne sont pas donnés.</summary>
        public decimal? GetMvtEntFraisCoef() { object v = Champ("frais_coef"); return v == null || v is DBNull ? (decimal?)null : Convert.ToDecimal(v); }
        public void SetMvtEntFraisCoef(decimal Coef) { _MvtMagasin["frais_coef"] = Coef; }
        public long? GetMvtEntNoMembre() { long n = Long(Champ("no_membre")); return n == 0 ? (long?)null : n; }
        public void SetMvtEntNoMembre(long No_Membre) { _MvtMagasin["no_membre"] = No_Membre == 0 ? null : (object)No_Membre; }
        public string[] GetMvtEntTextInfo() { return Convert.ToString(Champ("textinfo")).Replace("\r", "").Split('\n'); }
        public void SetMvtEntTextInfo(string Texte) { _MvtMagasin["textinfo"] = Texte ?? ""; }
        public Tarification GetMvtEntTarification() { return (Tarification)(int)Long(Champ("tarification")); }
        public void SetMvtEntTarification(Tarification T) { _MvtMagasin["tarification"] = (int)T; }
        /// <summary>La tarification de la saisie en cours (non écrite).</summary>
        private Tarification _TarificationEnCours;
        public Tarification GetMvtEntTarificationEnCours() { return _TarificationEnCours; }
        public void SetMvtEntTarificationEnCours(Tarification T) { _TarificationEnCours = T; }
        /// <summary>Vrai : le stock du magasin émetteur peut devenir négatif.</summary>
        public void SetNegatif(bool Oui) { _MvtMagasin["negatif"] = Oui; }
        public bool IsNegatif() { return Bool(Champ("negatif")); }
        public bool IsPcManuel() { return Bool(Champ("pcmanuel")); }
        public void SetPcManuel(bool Oui) { _MvtMagasin["pcmanuel"] = Oui; }
        public bool IsPvManuel() { return Bool(Champ("pvmanuel")); }
        public void SetPvManuel(bool Oui) { _MvtMagasin["pvmanuel"] = Oui; }
        public bool GetAutoCoefficient() { return Bool(Champ("autocoef")); }
        public void SetAutoCoefficient(bool Oui) { _MvtMagasin["autocoef"] = Oui; }

        /// <summary>
        /// Clôt le mouvement : il est mis à jour et ne se modifie plus ; la sauvegarde qui suit fait le
        /// transfert (InstructionsCloture).
        /// </summary>
        public void Cloture()
        {
            _MvtMagasin["maj"] = 1;
            _MvtMagasin["date_validation"] = DateTime.Now;
            _ACloturer = true;
        }

        private bool _ACloturer;

        /// <summary>
        /// Ce que fait la clôture d'un transfert, à la fin de sa sauvegarde (avant sa validation) : chaque pièce d'un
        /// détail (article de l'émetteur) passe à l'article de même modèle et taille du récepteur (créé
        /// s'il manque) ; le transfert est écrit fait (enttra, ligtra, dettra) et l'entête du mouvement
        /// (no_mvtent) le désigne, pour la mise à jour des transferts.
        /// </summary>
        private void EcrireCloture(ContexteMetier Ctx)
        {
            long emetteur = GetMvtEntNoMagasin(), recepteur = GetMagasinReception();
            if (!_ACloturer || (GetMvtEntTypeEntConfiguration() & TypeRealMvt.TRANSFERT) == 0 || recepteur == 0 || recepteur == emetteur) return;
            Instructions r = new Instructions();
            // L'entête et les articles créés sont numérotés par le réplicateur (NUR de cette base dans les 14 bits bas) ;
            // le transfert porte le numéro de bon du mouvement.
            object codeEnt = Lire(Ctx, "SELECT code_ent FROM mvtmagasin WHERE no_mvtmagasin = @p0", Long(RetourRef()))[0];
            string noEnt = Ctx.SendToReplicateur(new InstructionInsert("enttra", new Field("no_collection", _MvtMagasin["no_collection"]), new Field("code_ent", codeEnt), new Field("libelle", GetMvtEntLibelle()),
                new Field("date_ent", DateTime.Now), new Field("optra", (int)OpTra.Emission), new Field("typetra", (int)TypeTra.MagToMag), new Field("maj", (int)OpMaj.Terminee))).ReturnNo_Interne("enttra");
            int code = 0;
            foreach (TClassTable l in _MvtMagasin.GetTables("mvtlig").Where(x => !x.A_Supprimer))
            {
                InstructionInsert lig = new InstructionInsert("ligtra", new Field("no_enttra", noEnt), new Field("code_ligne", ++code), new Field("no_critmod", l["no_critmod"]),
                    new Field("no_magasind", emetteur), new Field("no_magasinc", recepteur), new Field("maj", 2));
                int total = 0;
                decimal pa = 0, pv = 0;
                foreach (TClassTable d in l.GetTables("mvtdet").Where(x => !x.A_Supprimer && Long(x["qt_mvt"]) != 0))
                {
                    int q = (int)Long(d["qt_mvt"]);
                    object[] a = Lire(Ctx, "SELECT a.no_critmod, a.no_libtaille, (SELECT min(no_article) FROM article WHERE no_critmod = a.no_critmod AND no_libtaille IS NOT DISTINCT FROM a.no_libtaille AND no_magasin = @p1), "
                        + "a.pa, a.pva FROM article AS a WHERE a.no_article = @p0", Long(d["no_article"]), recepteur);
                    if (a[2] == null)
                        a[2] = Ctx.SendToReplicateur(new InstructionInsert("article", new Field("no_critmod", a[0]), new Field("no_libtaille", a[1]), new Field("no_magasin", recepteur),
                            new Field("stock", 0))).ReturnNo_Interne("article");
                    r.Add(new InstMajArticle(Convert.ToString(d["no_article"]), true, new Field("stock", -q)));
                    r.Add(new InstMajArticle(Convert.ToString(a[2]), true, new Field("stock", q)));
                    lig.Instructions.Add(new InstructionInsert("dettra", new Field("no_libtaille", a[1]), new Field("no_articled", d["no_article"]), new Field("no_articlec", a[2]),
                        new Field("qt_d", q), new Field("qt_t", q)));
                    total += q;
                    pa += q * Dec(a[3], 0m);
                    pv += q * Dec(a[4], 0m);
                }
                lig.Fields.Add(new Field("qt_d", total));
                lig.Fields.Add(new Field("qt_t", total));
                // Prix unitaires de la ligne chez l'émetteur (PA HT, PV TTC de ses articles), moyens sur les pièces transférées.
                lig.Fields.Add(new Field("pad", total == 0 ? 0m : Math.Round(pa / total, 2)));
                lig.Fields.Add(new Field("pvd", total == 0 ? 0m : Math.Round(pv / total, 2)));
                r.Add(lig);
            }
            r.Add(new InstructionUpdate("mvtmagasin", new Field("no_mvtent", noEnt), RetourRef()));
            Ctx.SendToReplicateur(r);
        }

        /// <summary>La première ligne de Sql (valeurs en @p0, @p1 ...) lue sur la connexion de Ctx ; NULL se lit null.</summary>
        private static object[] Lire(ContexteMetier Ctx, string Sql, params object[] Valeurs)
        {
            using (System.Data.IDbCommand c = Ctx.SqlConnection.CreateCommand())
            {
                c.CommandText = Sql;
                RepGestionSQL.SQLDirectReader.Parametres(c, Valeurs);
                using (System.Data.IDataReader rd = c.ExecuteReader())
                {
                    object[] v = new object[rd.FieldCount];
                    if (rd.Read()) for (int i = 0; i < v.Length; i++) v[i] = rd.IsDBNull(i) ? null : rd.GetValue(i);
                    return v;
                }
            }
        }
        #endregion

        #region Politiques
        private static List<T> Valeurs<T>() { return Enum.GetValues(typeof(T)).Cast<T>().Distinct().ToList(); }
        public List<PolitiqueDeSaisie> GetPolitiqueDeSaisie() { return Valeurs<PolitiqueDeSaisie>(); }
        public PolitiqueDeSaisie GetPolitiqueDeSaisieDefaut() { return (PolitiqueDeSaisie)(int)Long(Champ("politique")); }
        public void SetMvtEntPolitiqueDeSaisie(PolitiqueDeSaisie P) { _MvtMagasin["politique"] = (int)P; }

        /// <summary>Les prix de cession possibles ; seuls les transferts ont des prix de cession.</summary>
        public List<PolitiquePrixCession> GetPolitiquePrixCession(ContexteMetier ContexteMetier)
        {
            if (!IsTransfert()) return new List<PolitiquePrixCession>();
            return Valeurs<PolitiquePrixCession>();
        }

        /// <summary>Le mouvement passe d'un magasin à un autre (transferts, commandes internes, rétrocessions).</summary>
        public bool IsTransfert()
        {
            TypeRealMvt t = GetMvtEntTypeEntConfiguration();
            if ((int)t < 0x10000)
                return (t & (TypeRealMvt.TRANSFERT | TypeRealMvt.RTR_TRANSF | TypeRealMvt.C_TRANSF | TypeRealMvt.RetroCession)) != 0;
            switch (t)
            {
                case TypeRealMvt.Transfert:
                case TypeRealMvt.Trans_sortie:
                case TypeRealMvt.TransfertEntree:
                case TypeRealMvt.TransfertEntreeSortie:
                case TypeRealMvt.MVT_TRANSFERT:
                case TypeRealMvt.MVT_TRANSFERTTAILLECOULEUR:
                case TypeRealMvt.ENT_TRA_REINIT:
                case TypeRealMvt.ENT_TRA_INVENTAIRE:
                case TypeRealMvt.SortieRetrocession:
                    return true;
                default:
                    return false;
            }
        }
        public PolitiquePrixCession GetMvtEntPolitiquePrixCession() { return (PolitiquePrixCession)(int)Long(Champ("politiquepa")); }
        public PolitiquePrixCession GetPolitiquePrixCessionDefaut() { return GetMvtEntPolitiquePrixCession(); }
        public void SetMvtEntPolitiquePrixCession(PolitiquePrixCession P, ContexteMetier ContexteMetier)
        {
            _MvtMagasin["politiquepa"] = (int)P;
            _PrixTras.Clear();
            OnEvChangedParametre(3, P);
        }
        public List<PolitiquePrixBoutique> GetPolitiquePrixBoutique() { return Valeurs<PolitiquePrixBoutique>(); }
        public PolitiquePrixBoutique GetPolitiquePrixBoutiqueDefaut() { return (PolitiquePrixBoutique)(int)Long(Champ("politiquepv")); }
        public void SetMvtEntPolitiquePrixBoutique(PolitiquePrixBoutique P) { _MvtMagasin["politiquepv"] = (int)P; _PrixTras.Clear(); }
        #endregion

        #region Commandes d'origine
        private readonly List<long> _NoCdes = new List<long>();

        /// <summary>Les commandes fournisseurs dont le mouvement est fait (no_entcde et celles ajoutées).</summary>
        public List<long> GetNoCdes()
        {
            List<long> r = new List<long>(_NoCdes);
            long c = Long(Champ("no_entcde"));
            if (c != 0 && !r.Contains(c)) r.Insert(0, c);
            return r;
        }

        /// <summary>Ajoute les commandes NoCdes au mouvement, et leurs modèles (ligcde) en lignes.</summary>
        public void AddBonCde(ContexteMetier ContexteMetier, string[] NoCdes)
        {
            foreach (string s in NoCdes ?? new string[0])
            {
                long no = Long(s);
                if (no == 0 || GetNoCdes().Contains(no)) continue;
                _NoCdes.Add(no);
                List<long> critmods = new List<long>();
                ContexteMetier.SQLReader("SELECT DISTINCT no_critmod FROM ligcde WHERE no_entcde = " + no + " AND no_critmod IS NOT NULL", r => critmods.Add(Convert.ToInt64(r.DataReader.GetValue(0))));
                foreach (long c in critmods) LoadCritMod(ContexteMetier, c.ToString());
            }
            OnEvReLoad();
        }

        /// <summary>Retire les commandes NoCdes du mouvement.</summary>
        public void RemoveBonCde(ContexteMetier ContexteMetier, string[] NoCdes)
        {
            foreach (string s in NoCdes ?? new string[0])
            {
                long no = Long(s);
                _NoCdes.Remove(no);
                if (Long(Champ("no_entcde")) == no) _MvtMagasin["no_entcde"] = _NoCdes.Count > 0 ? (object)_NoCdes[0] : null;
            }
            OnEvReLoad();
        }
        #endregion

        #region Magasins actifs
        /// <summary>Les magasins retenus pour la saisie, l'émetteur d'abord et le récepteur.</summary>
        public List<long> GetMagasinsActif()
        {
            List<long> r = _Magasins.Where(m => m.SelectMagain).Select(m => m.NoMagasin).ToList();
            long l = GetMagasinReception();
            if (l != 0 && !r.Contains(l)) r.Add(l);
            long e = GetMvtEntNoMagasin();
            if (e != 0) { r.Remove(e); r.Insert(0, e); }
            if (r.Count == 0) r.Add(0);
            return r;
        }

        public string GetMagasinsActifString() { return string.Join(",", GetMagasinsActif().Where(n => n != 0)); }

        /// <summary>Nombre de lignes par magasin dans la grille : une par genre de ligne affiché.</summary>
        public int GetNbParMagasin(MvtTransfert.TypeLigneAffiche Types)
        {
            int n = 1;
            foreach (MvtTransfert.TypeLigneAffiche t in Enum.GetValues(typeof(MvtTransfert.TypeLigneAffiche)))
                if (t != MvtTransfert.TypeLigneAffiche.Analyse && (Types & t) != 0) n++;
            return n;
        }

        /// <summary>Une seule monnaie (magasin.no_monnaies) parmi les magasins retenus.</summary>
        public bool IsMonnaieUnique()
        {
            List<long> mags = GetMagasinsActif().Where(n => n != 0).ToList();
            if (_Contexte == null || mags.Count < 2) return true;
            int n = 0;
            lock (_Contexte) _Contexte.SQLReader("SELECT count(DISTINCT coalesce(no_monnaies, 0)) FROM magasin WHERE no_magasin IN (" + string.Join(",", mags) + ")", r => { n = Convert.ToInt32(r.DataReader.GetValue(0)); });
            return n <= 1;
        }
        /// <summary>Vrai : un seul prix par modèle (pas par taille).</summary>
        public bool GetCriterePM() { return GetMvtEntTarification() == Tarification.Est_TailleUnique; }
        #endregion
    }
}
