/*
 * Holds an incoming-goods voucher in memory as one header per store, lines per model and details
 * per size. The constructor flag fixes whether it is a supplier order (entcde/ligcde/detcde) or a
 * stock movement such as a reception (entmvt/ligmvt/detmvt). Static loaders and Reload fill the
 * headers from SQL, LoadLignes and ChargeLignes add lines and details, and
 * AddEntete/AddLigne/AddDetail extend the tree, reusing existing nodes whose keys match.
 * Sauvegarde and SauveEntete turn the tree into one Instructions batch sent through the context
 * and then copy the generated numbers back, so Cloture, which needs every header numbered, comes
 * after a save. Values shared by all headers (supplier, date, coefficients, multi number) live
 * once in private fields, taken from the first header read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Les entêtes d'un bon d'entrée (un par magasin, liés par entmulti), ses lignes par modèle et
    /// leurs détails par taille. Les valeurs « All » sont communes à tous les entêtes.
    /// </summary>
    public partial class MetierEntrer
    {
        /// <summary>L'entête d'un magasin (entcde ou entmvt).</summary>
        public class Entete
        {
            /// <summary>
            /// Null until the header is inserted; NotesEntetes fills it from the generated key
            /// after saving, and Cloture does nothing while any header lacks it.
            /// </summary>
            public long? No_Entete;
            /// <summary>
            /// Set to 0 when the column is NULL on load; AddEntete and the line lookups match on
            /// it.
            /// </summary>
            public long No_Magasin;
            /// <summary>La commande que l'entête de réception reçoit.</summary>
            public long? No_EntCde;
            /// <summary>
            /// Copied back from the row by NotesEntetes; InstructionsEntetes gives the first known
            /// code to every new header.
            /// </summary>
            public long? Code_Ent;
            /// <summary>
            /// New headers start in progress; Cloture moves them to CdeCloturees or ADejaMisAjour,
            /// and only in-progress movement headers are posted to stock.
            /// </summary>
            public OpMaj Maj = OpMaj.ENCOURS;
            /// <summary>
            /// Cancelled headers are left out by Cloture and by the SQL filters of Load with Multi
            /// and of Reload.
            /// </summary>
            public bool Annulation;
        }

        /// <summary>Une ligne (ligcde ou ligmvt) : un modèle dans un magasin.</summary>
        public partial class Ligne
        {
            /// <summary>
            /// Back-references to the owning voucher and header; a line's store always comes from
            /// its header.
            /// </summary>
            public readonly MetierEntrer MetierEntrer;
            public readonly Entete Entete;
            /// <summary>
            /// Null until the line is inserted; Sauvegarde then copies the generated number back.
            /// </summary>
            public long? No_Ligne;
            /// <summary>
            /// A line without a model is skipped by Sauvegarde, so the placeholder made by
            /// GetLignes(long) is not written unless a model is set on it later.
            /// </summary>
            public long? No_CritMod;
            /// <summary>La ligne de commande reçue (lignes de réception).</summary>
            public long? No_LigCde;
            /// <summary>
            /// Read and written only for orders (ligcde.date_liv).
            /// </summary>
            public DateTime? Date_Liv;
            /// <summary>
            /// Holds at most one detail per size when filled through AddDetail; LoadLignes adds
            /// through GetDetails without that check.
            /// </summary>
            private readonly List<Detail> _Details = new List<Detail>();

            /// <summary>
            /// Only the voucher creates lines, always attached to one of its headers.
            /// </summary>
            internal Ligne(MetierEntrer MetierEntrer, Entete Entete)
            {
                this.MetierEntrer = MetierEntrer;
                this.Entete = Entete;
            }

            public long No_Magasin { get { return Entete.No_Magasin; } }

            /// <summary>L'entête de la ligne est annulé.</summary>
            public bool EnteteAnnulation { get { return Entete.Annulation; } }

            /// <summary>
            /// Returns the live list, not a copy; callers that add to it bypass the one-per-size
            /// check of AddDetail.
            /// </summary>
            public List<Detail> GetDetails()
            {
                return _Details;
            }

            /// <summary>
            /// Le détail de la taille No_LibTaille (créé s'il manque) ; son article est celui du modèle
            /// dans le magasin de la ligne, ou No_Article quand il est donné.
            /// </summary>
            public Detail AddDetail(ContexteMetier Contexte, long? No_Article, long No_LibTaille)
            {
                // An existing detail for the size is returned unchanged, so a second call with
                // another No_Article does not change its article.
                Detail d = _Details.FirstOrDefault(x => x.No_LibTaille == No_LibTaille);
                if (d != null) return d;
                d = new Detail(this) { No_LibTaille = No_LibTaille, No_Article = No_Article };
                // The lookup runs only when no article was given, the line has a model and a
                // context exists; when nothing matches, Lire yields null and Sauvegarde later
                // queues the article's creation.
                if (!d.No_Article.HasValue && No_CritMod.HasValue && Contexte != null)
                {
                    // When several articles match, ORDER BY with LIMIT 1 keeps the lowest article
                    // number.
                    d.No_Article = Lire<long?>(Contexte, "SELECT no_article FROM article WHERE no_critmod = @c AND no_magasin = @m AND no_libtaille = @t ORDER BY no_article LIMIT 1",
                        "@c", No_CritMod.Value, "@m", No_Magasin, "@t", No_LibTaille);
                }
                d.LireArticle(Contexte);
                _Details.Add(d);
                return d;
            }
        }

        /// <summary>Un détail (detcde ou detmvt) : une taille d'une ligne.</summary>
        public partial class Detail
        {
            /// <summary>
            /// Owner line, giving access to the voucher, the line's model and its store.
            /// </summary>
            public readonly Ligne Ligne;
            /// <summary>
            /// Null until inserted; IsPrimaryKey and Sauvegarde use it to choose between update and
            /// insert.
            /// </summary>
            public long? No_Detail;
            public long? No_Article;
            /// <summary>
            /// Size label; 0 when the article row is missing at load time, because the size comes
            /// through a LEFT JOIN on article.
            /// </summary>
            public long No_LibTaille;
            /// <summary>Le détail de commande reçu (détails de réception).</summary>
            public long? No_DetCde;
            /// <summary>Quantité commandée (commande) ou entrée (réception).</summary>
            public int Qte;
            /// <summary>
            /// On movements LoadLignes leaves Qt_Liv and Qt_Ann at 0, so they only carry meaning
            /// for order details.
            /// </summary>
            public int Qt_Liv;
            /// <summary>
            /// Qt_Rest is Qte − Qt_Liv − Qt_Ann: ordered 10, delivered 6, cancelled 1 leaves 3; for
            /// a loaded movement detail it equals Qte.
            /// </summary>
            public int Qt_Ann;
            /// <summary>Prix catalogue fournisseur, avant coefficient.</summary>
            public decimal PCF;
            /// <summary>
            /// Written unchanged to pa and pv; nothing in this class derives one price from
            /// another.
            /// </summary>
            public decimal PA;
            public decimal PV;
            /// <summary>Les mêmes prix dans la monnaie secondaire.</summary>
            public decimal PCF2;
            public decimal PA2;
            public decimal PV2;

            /// <summary>
            /// Internal, so details only come from AddDetail or the loaders, always tied to a line.
            /// </summary>
            internal Detail(Ligne Ligne)
            {
                this.Ligne = Ligne;
            }

            public MetierEntrer MetierEntrer { get { return Ligne.MetierEntrer; } }

            /// <summary>Ce qui reste à livrer de la commande.</summary>
            public int Qt_Rest { get { return Qte - Qt_Liv - Qt_Ann; } }

            /// <summary>La quantité que le détail fait bouger (commandée ou entrée).</summary>
            public int MoveQte { get { return Qte; } }

            /// <summary>Le détail est enregistré.</summary>
            public bool IsPrimaryKey { get { return No_Detail.HasValue; } }
        }

        /// <summary>
        /// Fixed at construction; it selects the table triple through Ent, Lig and Det and the
        /// column layout of every query, so one instance never mixes orders and movements.
        /// </summary>
        private readonly bool _Commande;
        /// <summary>
        /// After a load, ordered by store then header number, so index 0 is the header
        /// GetAllFlagMaj reports.
        /// </summary>
        private readonly List<Entete> _Entetes = new List<Entete>();
        private readonly List<Ligne> _Lignes = new List<Ligne>();
        /// <summary>
        /// Multi-store number shared by all headers of one voucher; while null, InstructionsEntetes
        /// asks for a generated one for new headers.
        /// </summary>
        private long? _EntMulti;
        private long? _No_Collection;
        private long? _No_Fournisseur;
        private long? _No_Double_Monnaie;
        private long? _No_Entech;
        private string _Libelle = "";
        private string _Memo = "";
        private DateTime _DateEnt = DateTime.Today;
        /// <summary>
        /// Holds either a TypeCde or a TypeMvt as its integer, whichever setter ran last; both
        /// getters cast the same value.
        /// </summary>
        private int _FlagType;
        /// <summary>
        /// The defaults of 1 for the coefficient and the parity match what LireEntetes substitutes
        /// for NULL columns.
        /// </summary>
        private decimal _CoefPa = 1;
        private decimal _Frais;
        private decimal _Parite = 1;
        /// <summary>
        /// Read only by Cloture, where it cancels what remains of the received order lines.
        /// </summary>
        private bool _Reliquat;
        /// <summary>
        /// Written to the multi column of every header; LireEntetes does not read it back.
        /// </summary>
        private bool _Multi;
        private TSaisieRecCde _SaisieRecCde;
        private MetierModele _MetierModele;

        /// <summary>Modification complète : les droits et la clôture ne bloquent pas la saisie.</summary>
        public bool ModifFull;

        /// <summary>Commande : entcde, ligcde, detcde ; sinon entmvt, ligmvt, detmvt.</summary>
        public MetierEntrer(bool Commande)
        {
            _Commande = Commande;
        }

        public bool IsCommande { get { return _Commande; } }
        /// <summary>
        /// Every key column follows the pattern "no_" + table name, such as no_entcde or no_ligmvt,
        /// and the queries below build them that way.
        /// </summary>
        private string Ent { get { return _Commande ? "entcde" : "entmvt"; } }
        private string Lig { get { return _Commande ? "ligcde" : "ligmvt"; } }
        private string Det { get { return _Commande ? "detcde" : "detmvt"; } }

        /// <summary>Le modèle en cours de saisie.</summary>
        public MetierModele MetierModele
        {
            // Created lazily, so the getter never returns null; after RazModele the next access
            // builds an empty one.
            get { return _MetierModele ?? (_MetierModele = new MetierModele()); }
        }

        /// <summary>Oublie le modèle en cours de saisie.</summary>
        public void RazModele()
        {
            _MetierModele = null;
        }

        #region Chargement
        public static MetierEntrer CreateReception(ContexteMetier Contexte)
        {
            // The context is not used; the voucher starts empty, in movement mode, with no header.
            return new MetierEntrer(false);
        }

        public static MetierEntrer LoadCommand(ContexteMetier Contexte, long No_EntCde)
        {
            // Single-header load of an order; Load explains the fallback.
            return Load(Contexte, true, No_EntCde, false);
        }

        /// <summary>Tous les entêtes de la commande multi-magasins dont No_EntCde fait partie.</summary>
        public static MetierEntrer LoadCommandMultiEnt(ContexteMetier Contexte, long No_EntCde)
        {
            return Load(Contexte, true, No_EntCde, true);
        }

        public static MetierEntrer LoadReception(ContexteMetier Contexte, long No_EntMvt)
        {
            return Load(Contexte, false, No_EntMvt, false);
        }

        /// <summary>Tous les entêtes de réception dont No_EntMvt fait partie.</summary>
        public static MetierEntrer LoadReceptionMultiEnt(ContexteMetier Contexte, long No_EntMvt)
        {
            return Load(Contexte, false, No_EntMvt, true);
        }

        /// <summary>Les entêtes de réception de numéro multiple EntMulti (du magasin No_Magasin s'il est donné).</summary>
        public static MetierEntrer LoadReceptionMulti(ContexteMetier Contexte, long EntMulti, long? No_Magasin)
        {
            MetierEntrer m = new MetierEntrer(false);
            // Rows are sorted by store then number, so the first header read, whose values become
            // the common ones, is the lowest store.
            m.LireEntetes(Contexte, "entmulti = @n" + (No_Magasin.HasValue ? " AND no_magasin = @m" : ""), "@n", EntMulti, "@m", No_Magasin ?? 0);
            return m;
        }

        /// <summary>
        /// L'entête No_Entete, ou avec Multi tous ceux de son numéro multiple (les entêtes annulés
        /// seulement en modification complète).
        /// </summary>
        public static MetierEntrer Load(ContexteMetier Contexte, bool Commande, long No_Entete, bool Multi)
        {
            MetierEntrer m = new MetierEntrer(Commande);
            // Key column of the header table, e.g. no_entcde for an order.
            string no = "no_" + m.Ent;
            // The subquery finds the voucher's multi number; when it is NULL the comparison
            // matches no row, and cancelled headers are filtered out.
            if (Multi)
                m.LireEntetes(Contexte, "entmulti = (SELECT entmulti FROM " + m.Ent + " WHERE " + no + " = @n) AND annulation = false", "@n", No_Entete);
            // Fallback when the multi query found nothing (no multi number, all siblings
            // cancelled, or Multi false): the header is read by its own number, whatever its
            // cancellation state.
            if (m._Entetes.Count == 0)
                m.LireEntetes(Contexte, no + " = @n", "@n", No_Entete);
            // If no header has that number the voucher comes back empty, with default common
            // values.
            return m;
        }

        /// <summary>
        /// Recharge les entêtes de numéro multiple No (Multi), ou l'entête No suivi des autres entêtes
        /// non annulés du même bon.
        /// </summary>
        public void Reload(ContexteMetier Contexte, long No, bool Multi)
        {
            // Lines are cleared too, because they point at header objects that are about to be
            // replaced.
            _Entetes.Clear();
            _Lignes.Clear();
            if (Multi) LireEntetes(Contexte, "entmulti = @n AND annulation = false", "@n", No);
            else
            {
                // The common fields are not reset first, so when no row matches they keep their
                // earlier values, _EntMulti included.
                LireEntetes(Contexte, "no_" + Ent + " = @n", "@n", No);
                // This read appends after header No; the list is no longer empty, so the common
                // values stay those of No. Example: reloading header 12 with multi number 5 reads
                // 12, then the other active headers of 5.
                if (_EntMulti.HasValue)
                    LireEntetes(Contexte, "entmulti = @m AND annulation = false AND no_" + Ent + " <> @n", "@m", _EntMulti.Value, "@n", No);
            }
        }

        private void LireEntetes(ContexteMetier Contexte, string Condition, params object[] Parametres)
        {
            // Columns 0–14 are shared; 15–17 are no_entcde, no_entech and frais for movements and
            // NULL, NULL, 0 for orders, so the same indexes serve both modes.
            string sql = "SELECT no_" + Ent + ", no_magasin, code_ent, entmulti, no_collection, no_fournisseur, libelle, memo, date_ent, flag_type, maj, "
                + "coef_pa, annulation, no_double_monnaie, parite, "
                + (_Commande ? "NULL, NULL, 0" : "no_entcde, no_entech, frais")
                + " FROM " + Ent + " WHERE " + Condition + " ORDER BY no_magasin, no_" + Ent;
            // Parameters arrive as name/value pairs; Condition is pasted into the SQL text as
            // given.
            using (IDbCommand cmd = Commande(Contexte, sql, Parametres))
            using (IDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // Per-header values; a NULL maj reads as 0 and a NULL annulation as false.
                    Entete e = new Entete
                    {
                        No_Entete = Long(r[0]),
                        No_Magasin = Long(r[1]) ?? 0,
                        Code_Ent = Long(r[2]),
                        Maj = (OpMaj)Convert.ToInt32(Nul(r[10]) ?? 0),
                        Annulation = Convert.ToBoolean(Nul(r[12]) ?? false),
                        No_EntCde = Long(r[15])
                    };
                    // Only the first row read into an empty list sets the common values, so
                    // appending headers never overwrites them.
                    if (_Entetes.Count == 0)
                    {
                        _EntMulti = Long(r[3]);
                        _No_Collection = Long(r[4]);
                        _No_Fournisseur = Long(r[5]);
                        _Libelle = Convert.ToString(Nul(r[6]) ?? "");
                        _Memo = Convert.ToString(Nul(r[7]) ?? "");
                        // A NULL date falls back to today, like the field's initial value.
                        _DateEnt = Nul(r[8]) == null ? DateTime.Today : Convert.ToDateTime(r[8]);
                        _FlagType = Convert.ToInt32(Nul(r[9]) ?? 0);
                        // A NULL coefficient or parity becomes 1, NULL fees 0.
                        _CoefPa = Convert.ToDecimal(Nul(r[11]) ?? 1m);
                        _No_Double_Monnaie = Long(r[13]);
                        _Parite = Convert.ToDecimal(Nul(r[14]) ?? 1m);
                        _No_Entech = Long(r[16]);
                        _Frais = Convert.ToDecimal(Nul(r[17]) ?? 0m);
                    }
                    _Entetes.Add(e);
                }
            }
        }
        #endregion

        #region Entêtes
        /// <summary>Il y a au moins un entête enregistré.</summary>
        public bool IsOneEntete
        {
            // Unsaved headers don't count; an empty voucher gives false.
            get { return _Entetes.Any(e => e.No_Entete.HasValue); }
        }

        public List<Entete> GetEntetes()
        {
            // Live list; AddEntete and the loaders change it in place.
            return _Entetes;
        }

        /// <summary>Les numéros des entêtes enregistrés.</summary>
        public List<long> GetNoEntetes()
        {
            // Unsaved headers are left out, so the result can be shorter than GetEntetes.
            return _Entetes.Where(e => e.No_Entete.HasValue).Select(e => e.No_Entete.Value).ToList();
        }

        public long? GetOneNoEntete()
        {
            // First in list order, which after a load is the lowest store.
            Entete e = _Entetes.FirstOrDefault(x => x.No_Entete.HasValue);
            return e == null ? null : e.No_Entete;
        }

        public long? GetOneCodeEnt()
        {
            // Any header's code serves, since InstructionsEntetes gives new headers the same code.
            Entete e = _Entetes.FirstOrDefault(x => x.Code_Ent.HasValue);
            return e == null ? null : e.Code_Ent;
        }

        /// <summary>Les magasins des entêtes.</summary>
        public List<long> Magasins()
        {
            // Distinct, because one store can hold several headers receiving different orders.
            return _Entetes.Select(e => e.No_Magasin).Distinct().ToList();
        }

        /// <summary>Ajoute l'entête du magasin No_Magasin s'il n'y est pas (No_EntCde : la commande qu'il reçoit).</summary>
        public Entete AddEntete(long No_Magasin, long? No_EntCde)
        {
            // With No_EntCde null any header of the store matches; otherwise the order must match
            // too. Example: with a header for store 3 receiving order 10, AddEntete(3, null)
            // returns it while AddEntete(3, 11) creates a second header for store 3.
            Entete e = _Entetes.FirstOrDefault(x => x.No_Magasin == No_Magasin && (!No_EntCde.HasValue || x.No_EntCde == No_EntCde));
            if (e == null)
            {
                e = new Entete { No_Magasin = No_Magasin, No_EntCde = No_EntCde };
                _Entetes.Add(e);
            }
            return e;
        }

        public long? GetAllEntMulti() { return _EntMulti; }
        public long? GetAllNoCollection() { return _No_Collection; }
        public long? GetAllNoFournisseur() { return _No_Fournisseur; }
        public long? GetAllNoDoubleMonnaie() { return _No_Double_Monnaie; }
        public string GetAllLibelle() { return _Libelle; }
        public string GetAllMemo() { return _Memo; }
        public DateTime GetAllDateEnt() { return _DateEnt; }
        public decimal GetAllCoefPa() { return _CoefPa; }
        public decimal GetAllFrais() { return _Frais; }
        public decimal GetAllParite() { return _Parite; }
        public TypeCde GetAllCdeFlagType() { return (TypeCde)_FlagType; }
        public TypeMvt GetAllMvtFlagType() { return (TypeMvt)_FlagType; }
        public TSaisieRecCde GetSaisieRecCde() { return _SaisieRecCde; }

        /// <summary>L'état de mise à jour du premier entête (en cours pour un bon neuf).</summary>
        public OpMaj GetAllFlagMaj()
        {
            // An empty voucher reports in progress; otherwise only the first header's state is
            // considered.
            return _Entetes.Count == 0 ? OpMaj.ENCOURS : _Entetes[0].Maj;
        }

        /// <summary>Tous les entêtes sont annulés.</summary>
        public bool GetAllAnnulation()
        {
            // False for an empty voucher, where All over no header would be true.
            return _Entetes.Count > 0 && _Entetes.All(e => e.Annulation);
        }

        public void SetAllNoCollection(long? No_Collection) { _No_Collection = No_Collection; }
        public void SetAllNoFournisseur(long? No_Fournisseur) { _No_Fournisseur = No_Fournisseur; }
        public void SetAllNoDoubleMonnaie(long? No_Double_Monnaie) { _No_Double_Monnaie = No_Double_Monnaie; }
        public void SetAllNoEntech(long? No_Entech) { _No_Entech = No_Entech; }
        /// <summary>
        /// Null text is stored as "" so ChampsCommuns never writes NULL into libelle or memo.
        /// </summary>
        public void SetAllLibelle(string Libelle) { _Libelle = Libelle ?? ""; }
        public void SetAllMemo(string Memo) { _Memo = Memo ?? ""; }
        public void SetAllDateEnt(DateTime DateEnt) { _DateEnt = DateEnt; }
        /// <summary>
        /// Both overloads write the same field; the last call wins, whichever enum it used.
        /// </summary>
        public void SetAllFlagType(TypeCde Type) { _FlagType = (int)Type; }
        public void SetAllFlagType(TypeMvt Type) { _FlagType = (int)Type; }
        public void SetAllCoefPa(decimal CoefPa) { _CoefPa = CoefPa; }
        public void SetAllFrais(decimal Frais) { _Frais = Frais; }
        public void SetAllParite(decimal Parite) { _Parite = Parite; }
        /// <summary>Les reliquats de la commande reçue sont annulés à l'enregistrement de la réception.</summary>
        public void SetAllReliquat(bool Reliquat) { _Reliquat = Reliquat; }
        public void SetSaisieRecCde(TSaisieRecCde SaisieRecCde) { _SaisieRecCde = SaisieRecCde; }
        /// <summary>Le bon est saisi sur plusieurs magasins à la fois.</summary>
        public void SetAllMulti(bool Multi) { _Multi = Multi; }

        /// <summary>
        /// Columns written for every header on insert and update: its own store plus the shared
        /// values; entmulti, code_ent, maj and annulation are absent, so updates never change them.
        /// </summary>
        private Field[] ChampsCommuns(Entete e)
        {
            List<Field> f = new List<Field>
            {
                new Field("no_magasin", e.No_Magasin),
                new Field("no_collection", _No_Collection),
                new Field("no_fournisseur", _No_Fournisseur),
                new Field("libelle", _Libelle),
                new Field("memo", _Memo),
                new Field("date_ent", _DateEnt),
                new Field("flag_type", _FlagType),
                new Field("coef_pa", _CoefPa),
                new Field("no_double_monnaie", _No_Double_Monnaie),
                new Field("parite", _Parite),
                new Field("multi", _Multi)
            };
            // Only movement headers carry fees, the received order and the entech reference.
            if (!_Commande)
            {
                f.Add(new Field("frais", _Frais));
                f.Add(new Field("no_entcde", e.No_EntCde));
                f.Add(new Field("no_entech", _No_Entech));
            }
            return f.ToArray();
        }

        /// <summary>
        /// Ajoute aux instructions l'écriture des entêtes : mise à jour des valeurs communes, création
        /// des nouveaux (même numéro multiple et même code que les autres) ; rend leurs champs clés.
        /// </summary>
        private Dictionary<Entete, MagicField> InstructionsEntetes(Instructions l)
        {
            // Maps each header to be inserted to its key field, so Sauvegarde can link lines to it
            // and NotesEntetes can read its number after sending.
            Dictionary<Entete, MagicField> nouveaux = new Dictionary<Entete, MagicField>();
            AutoMulti premierMulti = null;
            AutoCode premierCode = null;
            // Taken once before the loop so every new header of this batch gets the same code.
            long? code = GetOneCodeEnt();
            foreach (Entete e in _Entetes)
            {
                if (e.No_Entete.HasValue)
                {
                    // Saved headers only get their shared values rewritten, keyed by their number.
                    l.Add(new InstructionUpdate(Ent, ChampsCommuns(e), e.No_Entete.Value.ToString()));
                    continue;
                }
                MagicField no = new MagicField("no_" + Ent);
                // New headers start in progress and not cancelled.
                List<Field> champs = new List<Field> { no, new Field("maj", (int)OpMaj.ENCOURS), new Field("annulation", false) };
                champs.AddRange(ChampsCommuns(e));
                List<AutoCalCul> autos = new List<AutoCalCul>();
                // A known multi number is reused so new stores join the existing voucher.
                if (_EntMulti.HasValue) champs.Add(new Field("entmulti", _EntMulti.Value));
                else
                {
                    // Without one, each new header gets an AutoMulti; those after the first are
                    // added by IdAuto to the first one's Liens, tying the batch to one generated
                    // value.
                    AutoMulti multi = new AutoMulti("entmulti");
                    if (premierMulti == null) premierMulti = multi;
                    else premierMulti.Liens.Add(multi.IdAuto);
                    autos.Add(multi);
                }
                if (code.HasValue) champs.Add(new Field("code_ent", code.Value));
                else
                {
                    // Same linking for the code, with no_collection passed as the AutoCode's
                    // second argument.
                    AutoCode c = new AutoCode("code_ent", "no_collection");
                    if (premierCode == null) premierCode = c;
                    else premierCode.Liens.Add(c.IdAuto);
                    autos.Add(c);
                }
                l.Add(new InsInsertMagic(Ent, champs.ToArray(), autos.ToArray()));
                // Keyed by the header object, which is what Sauvegarde looks up for each line.
                nouveaux[e] = no;
            }
            return nouveaux;
        }

        /// <summary>Relit le numéro, le code et le numéro multiple des entêtes qui viennent d'être créés.</summary>
        private void NotesEntetes(ContexteMetier Contexte, Dictionary<Entete, MagicField> Nouveaux)
        {
            // Must run after the instructions were sent, since the key fields are read only then.
            foreach (KeyValuePair<Entete, MagicField> n in Nouveaux)
            {
                // A key that got no number, or a non-numeric one, leaves the header unsaved and it
                // is skipped.
                n.Key.No_Entete = Long(n.Value.Value);
                if (!n.Key.No_Entete.HasValue) continue;
                // The generated code and multi number are read from the inserted row.
                using (IDbCommand cmd = Commande(Contexte, "SELECT code_ent, entmulti FROM " + Ent + " WHERE no_" + Ent + " = @n", "@n", n.Key.No_Entete.Value))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    if (r.Read())
                    {
                        n.Key.Code_Ent = Long(r[0]);
                        // Each new header overwrites _EntMulti; they all agree when the linking in
                        // InstructionsEntetes held.
                        _EntMulti = Long(r[1]);
                    }
                }
            }
        }

        /// <summary>Enregistre les entêtes (valeurs communes ; les nouveaux sont créés).</summary>
        public void SauveEntete(ContexteMetier Contexte)
        {
            // Nothing is sent for an empty voucher.
            if (_Entetes.Count == 0) return;
            Instructions l = new Instructions();
            Dictionary<Entete, MagicField> nouveaux = InstructionsEntetes(l);
            // Headers only; lines and details are written by Sauvegarde.
            Contexte.SendToReplicateur(l);
            NotesEntetes(Contexte, nouveaux);
        }
        #endregion

        #region Lignes
        public List<Ligne> GetLignes()
        {
            return _Lignes;
        }

        /// <summary>Les lignes du magasin No_Magasin (créée sur son entête si elle manque).</summary>
        public List<Ligne> GetLignes(long No_Magasin)
        {
            List<Ligne> lignes = _Lignes.Where(x => x.No_Magasin == No_Magasin).ToList();
            // When the store has no line yet, an empty line without model is attached to the
            // store's header, creating that header if needed, so the result is never empty.
            if (lignes.Count == 0)
            {
                Ligne n = new Ligne(this, AddEntete(No_Magasin, null));
                _Lignes.Add(n);
                lignes.Add(n);
            }
            return lignes;
        }

        /// <summary>Les lignes filtrées par magasin, modèle (critmod) et numéro de ligne (null : tous).</summary>
        public List<Ligne> GetLignes(long? No_Magasin, long? No_CritMod, long? No_Ligne)
        {
            // Null filters match everything; a given No_Ligne never matches an unsaved line.
            return _Lignes.Where(x => (!No_Magasin.HasValue || x.No_Magasin == No_Magasin)
                && (!No_CritMod.HasValue || x.No_CritMod == No_CritMod)
                && (!No_Ligne.HasValue || x.No_Ligne == No_Ligne)).ToList();
        }

        /// <summary>Ajoute la ligne du modèle No_CritMod à l'entête du magasin No_Magasin.</summary>
        public Ligne AddLigne(long No_Magasin, long No_CritMod)
        {
            // Lines tied to an order line (No_LigCde set) are never reused here, so manual lines
            // and received lines of the same model stay apart.
            Ligne l = _Lignes.FirstOrDefault(x => x.No_Magasin == No_Magasin && x.No_CritMod == No_CritMod && !x.No_LigCde.HasValue);
            if (l == null)
            {
                // The store's header is reused or created through AddEntete without an order.
                l = new Ligne(this, AddEntete(No_Magasin, null)) { No_CritMod = No_CritMod };
                _Lignes.Add(l);
            }
            return l;
        }

        /// <summary>Charge les lignes enregistrées des entêtes, avec leurs détails.</summary>
        public void LoadLignes(ContexteMetier Contexte)
        {
            // All in-memory lines are dropped, including unsaved ones and those of unsaved
            // headers.
            _Lignes.Clear();
            foreach (Entete e in _Entetes.Where(x => x.No_Entete.HasValue))
            {
                Dictionary<long, Ligne> lignes = new Dictionary<long, Ligne>();
                // Columns 2 and 3 are date_liv and NULL for orders, NULL and no_ligcde for
                // movements, so r[2] and r[3] keep one meaning in both modes.
                string sql = "SELECT l.no_" + Lig + ", l.no_critmod, " + (_Commande ? "l.date_liv, NULL" : "NULL, l.no_ligcde")
                    + " FROM " + Lig + " AS l WHERE l.no_" + Ent + " = @e ORDER BY l.no_" + Lig;
                using (IDbCommand cmd = Commande(Contexte, sql, "@e", e.No_Entete.Value))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        Ligne l = new Ligne(this, e) { No_Ligne = Long(r[0]), No_CritMod = Long(r[1]), No_LigCde = Long(r[3]) };
                        if (Nul(r[2]) != null) l.Date_Liv = Convert.ToDateTime(r[2]);
                        // The map lets the detail query attach each row to its line by number.
                        lignes[l.No_Ligne.Value] = l;
                        _Lignes.Add(l);
                    }
                }
                // No detail query for a header without lines.
                if (lignes.Count == 0) continue;
                // Movements store the entered quantity in qt_liv, read here as Qte with Qt_Liv and
                // Qt_Ann at 0; orders map qt_cde, qt_liv and qt_ann directly. The size comes from
                // article through a LEFT JOIN.
                sql = "SELECT d.no_" + Det + ", d.no_" + Lig + ", d.no_article, a.no_libtaille, "
                    + (_Commande ? "d.qt_cde, d.qt_liv, d.qt_ann, NULL" : "d.qt_liv, 0, 0, d.no_detcde")
                    + ", d.pa_hc, d.pa, d.pv, d.pa_hc2, d.pa2, d.pv2 FROM " + Det + " AS d JOIN " + Lig + " AS l ON (l.no_" + Lig + " = d.no_" + Lig + ")"
                    + " LEFT JOIN article AS a ON (a.no_article = d.no_article) WHERE l.no_" + Ent + " = @e ORDER BY d.no_" + Det;
                using (IDbCommand cmd = Commande(Contexte, sql, "@e", e.No_Entete.Value))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        Ligne l;
                        // A detail row whose line was not read under this header is ignored.
                        if (!lignes.TryGetValue(Long(r[1]) ?? 0, out l)) continue;
                        // Added straight to the list, bypassing AddDetail's one-per-size check and
                        // article lookup.
                        l.GetDetails().Add(new Detail(l)
                        {
                            No_Detail = Long(r[0]),
                            No_Article = Long(r[2]),
                            No_LibTaille = Long(r[3]) ?? 0,
                            Qte = Convert.ToInt32(Nul(r[4]) ?? 0),
                            Qt_Liv = Convert.ToInt32(Nul(r[5]) ?? 0),
                            Qt_Ann = Convert.ToInt32(Nul(r[6]) ?? 0),
                            No_DetCde = Long(r[7]),
                            PCF = Convert.ToDecimal(Nul(r[8]) ?? 0m),
                            PA = Convert.ToDecimal(Nul(r[9]) ?? 0m),
                            PV = Convert.ToDecimal(Nul(r[10]) ?? 0m),
                            PCF2 = Convert.ToDecimal(Nul(r[11]) ?? 0m),
                            PA2 = Convert.ToDecimal(Nul(r[12]) ?? 0m),
                            PV2 = Convert.ToDecimal(Nul(r[13]) ?? 0m)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Enregistre les entêtes, les lignes et les détails (les articles qui manquent sont créés).
        /// Avec Cloture, le bon est clôturé ensuite.
        /// </summary>
        public void Sauvegarde(ContexteMetier Contexte, bool Cloture)
        {
            // Everything goes into one batch, headers first, so line inserts can refer to the
            // header key fields created before them.
            Instructions l = new Instructions();
            Dictionary<Entete, MagicField> nouveaux = InstructionsEntetes(l);
            List<KeyValuePair<Ligne, MagicField>> lignes = new List<KeyValuePair<Ligne, MagicField>>();
            List<KeyValuePair<Detail, MagicField>> details = new List<KeyValuePair<Detail, MagicField>>();
            // Lines without a model, such as the placeholders from GetLignes(long), are not
            // written, nor are their details.
            foreach (Ligne lig in _Lignes.Where(x => x.No_CritMod.HasValue))
            {
                // Le champ clé d'un entête ou d'une ligne pas encore écrits reçoit son numéro à l'insertion :
                // les instructions suivantes qui portent le même champ le lisent.
                Field noEnt = nouveaux.ContainsKey(lig.Entete) ? nouveaux[lig.Entete] : new Field("no_" + Ent, lig.Entete.No_Entete);
                Field noLig;
                if (lig.No_Ligne.HasValue)
                {
                    // A saved line reuses its number as a plain field; on orders its delivery date
                    // is rewritten and nothing else on the line.
                    noLig = new Field("no_" + Lig, lig.No_Ligne.Value);
                    if (_Commande) l.Add(new InstructionUpdate(Lig, new Field("date_liv", lig.Date_Liv), lig.No_Ligne.Value.ToString()));
                }
                else
                {
                    // A new line is inserted with its header key, its model and either the date
                    // (order) or the received order line (movement); code_ligne is generated per
                    // header and ligmulti is generated too.
                    MagicField m = new MagicField("no_" + Lig);
                    List<Field> champs = new List<Field> { m, noEnt, new Field("no_critmod", lig.No_CritMod.Value) };
                    if (_Commande) champs.Add(new Field("date_liv", lig.Date_Liv));
                    else champs.Add(new Field("no_ligcde", lig.No_LigCde));
                    l.Add(new InsInsertMagic(Lig, champs.ToArray(), new AutoCode("code_ligne", "no_" + Ent), new AutoMulti("ligmulti")));
                    // Remembered so the generated number can be copied back after sending.
                    lignes.Add(new KeyValuePair<Ligne, MagicField>(lig, m));
                    noLig = m;
                }
                foreach (Detail d in lig.GetDetails())
                {
                    Field article;
                    // A missing article is queued for creation in the same batch, before the
                    // detail that uses it, from the line's model, store and the detail's size.
                    if (d.No_Article.HasValue) article = new Field("no_article", d.No_Article.Value);
                    else
                    {
                        MagicField a = new MagicField("no_article");
                        l.Add(new InstArticle(a, new Field("no_critmod", lig.No_CritMod.Value), new Field("no_magasin", lig.No_Magasin), new Field("no_libtaille", d.No_LibTaille)));
                        article = a;
                    }
                    // Prices go into pa_hc, pa and pv and their second-currency columns in both
                    // modes.
                    List<Field> champs = new List<Field> { article, new Field("pa_hc", d.PCF), new Field("pa", d.PA), new Field("pv", d.PV),
                        new Field("pa_hc2", d.PCF2), new Field("pa2", d.PA2), new Field("pv2", d.PV2) };
                    // Orders write Qte as qt_cde; movements write it as qt_liv along with the
                    // received order detail, mirroring how LoadLignes reads them.
                    if (_Commande) champs.Add(new Field("qt_cde", d.Qte));
                    else
                    {
                        champs.Add(new Field("qt_liv", d.Qte));
                        champs.Add(new Field("no_detcde", d.No_DetCde));
                    }
                    // A saved detail is updated without its line key, so it never moves to another
                    // line.
                    if (d.No_Detail.HasValue) l.Add(new InstructionUpdate(Det, champs.ToArray(), d.No_Detail.Value.ToString()));
                    else
                    {
                        MagicField m = new MagicField("no_" + Det);
                        // New details put their own key first and the line key second; noLig is
                        // either the saved number or the new line's key field.
                        champs.Insert(0, m);
                        champs.Insert(1, noLig);
                        l.Add(new InsInsertMagic(Det, champs.ToArray()));
                        details.Add(new KeyValuePair<Detail, MagicField>(d, m));
                    }
                }
            }
            // One send for the whole voucher; the numbers below are read from the key fields only
            // after it.
            Contexte.SendToReplicateur(l);
            NotesEntetes(Contexte, nouveaux);
            // Copying numbers back makes a second save update these rows instead of inserting them
            // again.
            foreach (KeyValuePair<Ligne, MagicField> n in lignes) n.Key.No_Ligne = Long(n.Value.Value);
            foreach (KeyValuePair<Detail, MagicField> n in details) n.Key.No_Detail = Long(n.Value.Value);
            // Closing needs every header numbered, which NotesEntetes has just provided when the
            // save produced numbers.
            if (Cloture) this.Cloture(Contexte);
        }

        /// <summary>
        /// Annule la ligne No_Ligne : sur une commande, ses quantités restantes passent en annulées ;
        /// sur un bon en cours, ses quantités sont remises à zéro.
        /// </summary>
        public void AutoAnnuleLigne(ContexteMetier Contexte, long No_Ligne)
        {
            // Orders pick only details with something left (ordered − delivered − cancelled > 0);
            // movements pick every detail of the line.
            string sql = _Commande
                ? "SELECT no_detcde, qt_cde - qt_liv - qt_ann FROM detcde WHERE no_ligcde = @l AND qt_cde - qt_liv - qt_ann > 0"
                : "SELECT no_detmvt, qt_liv FROM detmvt WHERE no_ligmvt = @l";
            Instructions l = new Instructions();
            using (IDbCommand cmd = Commande(Contexte, sql, "@l", No_Ligne))
            using (IDataReader r = cmd.ExecuteReader())
            {
                while (r.Read())
                {
                    // The number is kept as text because these instructions take key values as
                    // strings.
                    string no = Convert.ToString(r[0]);
                    int reste = Convert.ToInt32(r[1]);
                    // On orders the remainder goes to the same InstMajCde form that Cloture uses
                    // to cancel remainders; on movements the entered quantity is set to 0.
                    if (_Commande) l.Add(new InstMajCde(no, 0, reste, null, true));
                    else l.Add(new InstructionUpdate("detmvt", new Field("qt_liv", 0), no));
                }
            }
            // Nothing is sent when no detail qualified.
            if (l.Count > 0) Contexte.SendToReplicateur(l);
            // The in-memory copy is brought in line with what was sent. Example: Qte 10, Qt_Liv 4,
            // Qt_Ann 1 becomes Qt_Ann 6, leaving nothing to deliver.
            foreach (Detail d in _Lignes.Where(x => x.No_Ligne == No_Ligne).SelectMany(x => x.GetDetails()))
            {
                if (_Commande) d.Qt_Ann = d.Qte - d.Qt_Liv;
                else d.Qte = 0;
            }
        }
        #endregion

        #region Réception sur commande
        /// <summary>Charge la ligne No_Ligne du bon (avec ses détails) et le modèle de son article.</summary>
        public void LoadNoLigne(ContexteMetier Contexte, long No_Ligne)
        {
            // The condition uses the alias l of the line table.
            ChargeLignes(Contexte, "l.no_" + Lig + " = @l", No_Ligne);
        }

        /// <summary>
        /// Charge les lignes du même article que la ligne No_Ligne dans tous les entêtes de son
        /// numéro multiple (une par magasin), et le modèle de l'article.
        /// </summary>
        public void LoadAllNoLigneOnCritmod(ContexteMetier Contexte, long No_Ligne)
        {
            // Selects the lines with the same model as line No_Ligne in every header sharing its
            // multi number, cancelled headers included.
            ChargeLignes(Contexte, "l.no_critmod = (SELECT no_critmod FROM " + Lig + " WHERE no_" + Lig + " = @l) AND e.entmulti = "
                + "(SELECT x.entmulti FROM " + Ent + " AS x JOIN " + Lig + " AS y ON (y.no_" + Ent + " = x.no_" + Ent + ") WHERE y.no_" + Lig + " = @l)", No_Ligne);
        }

        private void ChargeLignes(ContexteMetier Contexte, string Condition, long No_Ligne)
        {
            // Each row holds line number, header number, store and model, NULLs read as 0; all
            // rows are read before any other query runs.
            List<long[]> lus = new List<long[]>();
            using (IDbCommand cmd = Commande(Contexte, "SELECT l.no_" + Lig + ", e.no_" + Ent + ", e.no_magasin, l.no_critmod FROM " + Lig + " AS l JOIN " + Ent
                + " AS e ON (e.no_" + Ent + " = l.no_" + Ent + ") WHERE " + Condition + " ORDER BY e.no_magasin", "@l", No_Ligne))
            using (IDataReader r = cmd.ExecuteReader())
            {
                while (r.Read()) lus.Add(new long[] { Long(r[0]) ?? 0, Long(r[1]) ?? 0, Long(r[2]) ?? 0, Long(r[3]) ?? 0 });
            }
            foreach (long[] lu in lus)
            {
                // Headers not yet in memory are loaded by number, one at a time.
                if (!_Entetes.Any(e => e.No_Entete == lu[1]))
                {
                    MetierEntrer m = Load(Contexte, _Commande, lu[1], false);
                    // An unsaved header of the same store gives way to the saved one.
                    Entete vide = _Entetes.FirstOrDefault(e => !e.No_Entete.HasValue && e.No_Magasin == lu[2]);
                    if (vide != null) _Entetes.Remove(vide);
                    _Entetes.AddRange(m._Entetes);
                    // The voucher takes the multi number of a header loaded this way if it had
                    // none.
                    if (!_EntMulti.HasValue) _EntMulti = m._EntMulti;
                }
            }
            // LoadLignes replaces every line, so the current lines are set aside to be merged
            // back.
            List<Ligne> avant = new List<Ligne>(_Lignes);
            LoadLignes(Contexte);
            // From the full reload only the lines matched by the condition are kept.
            List<Ligne> chargees = _Lignes.Where(l => lus.Any(lu => lu[0] == l.No_Ligne)).ToList();
            _Lignes.Clear();
            _Lignes.AddRange(avant.Where(l => !chargees.Any(c => c.No_Ligne == l.No_Ligne)));
            _Lignes.AddRange(chargees);
            // The model comes from the first row, the lowest store; with no row the lines are
            // merely reloaded.
            if (lus.Count > 0) _MetierModele = MetierModele.LoadFromCritMod(Contexte, lus[0][3]);
        }

        /// <summary>
        /// Ajoute à chaque entête du bon (du magasin No_Magasin s'il est donné) la ligne de réception
        /// de la ligne de commande No_LigCde ; avec Details, chaque taille commandée dans ce magasin
        /// y prend un détail (quantité nulle, prix de la commande). Le modèle de l'article est lu.
        /// </summary>
        public void AddLigne(ContexteMetier Contexte, long? No_Magasin, long? No_CritMod, long No_LigCde, bool Details)
        {
            // Lire<long> returns 0 when the order line doesn't exist, so the lines then get model
            // 0.
            long critmod = No_CritMod ?? Lire<long>(Contexte, "SELECT no_critmod FROM ligcde WHERE no_ligcde = @l", "@l", No_LigCde);
            // Headers are filtered by store when one is given; each gets at most one line per
            // order line.
            foreach (Entete e in _Entetes.Where(x => !No_Magasin.HasValue || x.No_Magasin == No_Magasin.Value).ToList())
            {
                Ligne l = _Lignes.FirstOrDefault(x => x.Entete == e && x.No_LigCde == No_LigCde);
                if (l == null)
                {
                    l = new Ligne(this, e) { No_CritMod = critmod, No_LigCde = No_LigCde };
                    _Lignes.Add(l);
                }
                // Without Details only the lines are ensured.
                if (!Details) continue;
                // Picks the order details of every order line sharing the ligmulti of No_LigCde,
                // in order headers of the same multi number, keeping only those ordered for this
                // header's store.
                string sql = "SELECT d.no_detcde, a.no_libtaille, d.pa_hc, d.pa, d.pv, d.pa_hc2, d.pa2, d.pv2 FROM detcde AS d JOIN ligcde AS lc ON (lc.no_ligcde = d.no_ligcde) "
                    + "JOIN article AS a ON (a.no_article = d.no_article) WHERE lc.ligmulti = (SELECT ligmulti FROM ligcde WHERE no_ligcde = @l) "
                    + "AND lc.no_entcde IN (SELECT no_entcde FROM entcde WHERE entmulti = (SELECT e.entmulti FROM entcde AS e JOIN ligcde AS x ON (x.no_entcde = e.no_entcde) WHERE x.no_ligcde = @l)) "
                    + "AND (SELECT no_magasin FROM entcde WHERE no_entcde = lc.no_entcde) = @m ORDER BY d.no_detcde";
                // Rows are read in full before AddDetail runs, so AddDetail's own query never runs
                // while this reader is open.
                List<object[]> dets = new List<object[]>();
                using (IDbCommand cmd = Commande(Contexte, sql, "@l", No_LigCde, "@m", e.No_Magasin))
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        object[] v = new object[r.FieldCount];
                        r.GetValues(v);
                        dets.Add(v);
                    }
                }
                foreach (object[] v in dets)
                {
                    // One detail per size; an existing detail keeps its quantity but takes the
                    // order detail's number and prices, and a new one starts at 0 with its article
                    // looked up for the line's model in this store.
                    Detail d = l.AddDetail(Contexte, null, Long(v[1]) ?? 0);
                    d.No_DetCde = Long(v[0]);
                    d.PCF = Convert.ToDecimal(Nul(v[2]) ?? 0m);
                    d.PA = Convert.ToDecimal(Nul(v[3]) ?? 0m);
                    d.PV = Convert.ToDecimal(Nul(v[4]) ?? 0m);
                    d.PCF2 = Convert.ToDecimal(Nul(v[5]) ?? 0m);
                    d.PA2 = Convert.ToDecimal(Nul(v[6]) ?? 0m);
                    d.PV2 = Convert.ToDecimal(Nul(v[7]) ?? 0m);
                }
            }
            // Loaded whenever the model number is known, even if no header matched.
            _MetierModele = MetierModele.LoadFromCritMod(Contexte, critmod);
        }

        /// <summary>
        /// Les magasins du bon deviennent NoMagasins : ceux qui manquent y prennent un entête qui reçoit
        /// la commande No_EntCde, les entêtes pas encore enregistrés des autres sont retirés.
        /// </summary>
        public void SetAllMagasin(ContexteMetier Contexte, List<long> NoMagasins, long No_EntCde)
        {
            // Only unsaved headers can be dropped; saved ones remain even when their store isn't
            // listed. ToList copies first because the loop removes from _Entetes.
            foreach (Entete e in _Entetes.Where(x => !x.No_Entete.HasValue && !NoMagasins.Contains(x.No_Magasin)).ToList())
            {
                _Entetes.Remove(e);
                // Their lines go too, so no line is left pointing at a removed header.
                _Lignes.RemoveAll(l => l.Entete == e);
            }
            // A store whose header receives another order gets a second header, as AddEntete
            // matches on store and order.
            foreach (long m in NoMagasins) AddEntete(m, No_EntCde);
        }

        /// <summary>
        /// Les détails de commande qui restent à livrer parmi ceux que Condition retient (alias d, l,
        /// e, m de detcde, ligcde, entcde, magasin) : détail, ligne, article, commande, magasin,
        /// article commandé, taille, reste, prix.
        /// </summary>
        private List<object[]> RestesCommande(ContexteMetier Contexte, string Condition)
        {
            // Column order: 0 order detail, 1 order line, 2 model, 3 order header, 4 store, 5
            // article, 6 size, 7 remaining quantity, 8–13 prices.
            List<object[]> restes = new List<object[]>();
            // The LEFT JOINs let a detail through even when its line, header, store or article is
            // missing, with NULLs in those columns; only positive remainders are kept, sorted by
            // store code, line code and detail.
            Contexte.SQLReader("SELECT d.no_detcde, l.no_ligcde, l.no_critmod, e.no_entcde, e.no_magasin, d.no_article, a.no_libtaille, "
                + "d.qt_cde - d.qt_liv - d.qt_ann, d.pa_hc, d.pa, d.pv, d.pa_hc2, d.pa2, d.pv2 "
                + "FROM detcde AS d LEFT JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) LEFT JOIN entcde AS e ON (l.no_entcde = e.no_entcde) "
                + "LEFT JOIN magasin AS m ON (e.no_magasin = m.no_magasin) LEFT JOIN article AS a ON (a.no_article = d.no_article) "
                + "WHERE (" + Condition + ") AND d.qt_cde - d.qt_liv - d.qt_ann > 0 ORDER BY m.code_magasin, l.code_ligne, d.no_detcde", r =>
                {
                    object[] v = new object[r.DataReader.FieldCount];
                    r.DataReader.GetValues(v);
                    restes.Add(v);
                });
            return restes;
        }

        /// <summary>
        /// Prépare une réception manuelle : un entête par commande que Condition retient, dans le
        /// magasin No_MagasinRec, enregistré.
        /// </summary>
        public void ReceptionManuelInit(ContexteMetier Contexte, long? No_MagasinRec, string Condition)
        {
            // One header per store and order pair, duplicates collapsing through AddEntete;
            // without No_MagasinRec a row with no store makes .Value throw
            // InvalidOperationException.
            foreach (object[] v in RestesCommande(Contexte, Condition))
                AddEntete(No_MagasinRec ?? Long(v[4]).Value, Long(v[3]));
            // Only headers are saved; no lines or details are created here.
            SauveEntete(Contexte);
        }

        /// <summary>
        /// Réception automatique : tout ce qui reste à livrer des détails de commande que Condition
        /// retient entre dans le bon, dans le magasin No_MagasinRec (null : le magasin de chaque
        /// commande), au prix de la commande ; le bon est enregistré (en cours).
        /// </summary>
        public void ReceptionAuto(ContexteMetier Contexte, long? No_MagasinRec, string Condition)
        {
            foreach (object[] v in RestesCommande(Contexte, Condition))
            {
                // The forced reception store, or else the order's own store.
                long magasin = No_MagasinRec ?? Long(v[4]).Value;
                Entete e = AddEntete(magasin, Long(v[3]));
                long noLigCde = Long(v[1]).Value;
                // One reception line per header and order line.
                Ligne l = _Lignes.FirstOrDefault(x => x.Entete == e && x.No_LigCde == noLigCde);
                if (l == null)
                {
                    l = new Ligne(this, e) { No_CritMod = Long(v[2]), No_LigCde = noLigCde };
                    _Lignes.Add(l);
                }
                // The order's article is reused only when the goods go into the order's store;
                // otherwise AddDetail looks up the model's article in the receiving store, and
                // Sauvegarde queues an InstArticle if none is found.
                long? article = magasin == Long(v[4]) ? Long(v[5]) : null;
                Detail d = l.AddDetail(Contexte, article, Long(v[6]) ?? 0);
                d.No_DetCde = Long(v[0]);
                // Adds rather than sets, so two remaining order details of the same size on one
                // line merge. Example: remainders 3 and 2 give Qte 5, and No_DetCde keeps the
                // second one.
                d.Qte += Convert.ToInt32(v[7]);
                d.PCF = Convert.ToDecimal(Nul(v[8]) ?? 0m);
                d.PA = Convert.ToDecimal(Nul(v[9]) ?? 0m);
                d.PV = Convert.ToDecimal(Nul(v[10]) ?? 0m);
                d.PCF2 = Convert.ToDecimal(Nul(v[11]) ?? 0m);
                d.PA2 = Convert.ToDecimal(Nul(v[12]) ?? 0m);
                d.PV2 = Convert.ToDecimal(Nul(v[13]) ?? 0m);
            }
            // Saved without closing, so the headers stay in progress.
            Sauvegarde(Contexte, false);
        }
        #endregion

        #region Clôture
        public string Cloture(ContexteMetier Contexte)
        {
            // Closes without cancelling order remainders and without forcing.
            return Cloture(Contexte, false, false);
        }

        /// <summary>
        /// Clôture les entêtes du bon. Une commande passe à CdeCloturees (AnnuleReliquats : ses restes
        /// sont annulés). Une réception en cours entre au stock (les retours fournisseurs en sortent),
        /// livre les détails de commande qu'elle reçoit (leurs reliquats sont annulés quand
        /// SetAllReliquat l'a demandé) et passe à ADejaMisAjour. Rend null quand un entête n'a pas
        /// encore de numéro, un message quand il n'y a rien à clôturer (sauf Forcer), "" sinon.
        /// </summary>
        public string Cloture(ContexteMetier Contexte, bool AnnuleReliquats, bool Forcer)
        {
            // Any unsaved header makes the whole call return null with nothing done.
            if (_Entetes.Count == 0 || _Entetes.Any(e => !e.No_Entete.HasValue)) return null;
            // Sibling headers of the same multi number are added first, so the whole voucher
            // closes together.
            AjouteFreres(Contexte);
            List<Entete> actifs = _Entetes.Where(e => !e.Annulation).ToList();
            // The IN list is built from header numbers held as long values, not from outside text.
            string liste = string.Join(", ", actifs.Select(e => e.No_Entete.Value.ToString()).ToArray());
            // When every header is cancelled there is nothing to do and "" is returned.
            if (actifs.Count == 0) return "";
            long lignes = Convert.ToInt64(Contexte.SQLReader("SELECT COUNT(*) FROM " + Lig + " WHERE no_" + Ent + " IN (" + liste + ")"));
            // Forcer lets a voucher without lines close anyway.
            if (lignes == 0 && !Forcer) return "Aucune ligne à clôturer.";

            Instructions l = new Instructions();
            OpMaj etat;
            if (_Commande)
            {
                // Every active order header is set to closed, even one already closed.
                etat = OpMaj.CdeCloturees;
                if (AnnuleReliquats)
                {
                    // Each detail with something left gets a cancellation instruction for that
                    // remainder.
                    Contexte.SQLReader("SELECT d.no_detcde, d.qt_cde - d.qt_liv - d.qt_ann FROM detcde AS d JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) "
                        + "WHERE l.no_entcde IN (" + liste + ") AND d.qt_cde - d.qt_liv - d.qt_ann > 0",
                        r => l.Add(new InstMajCde(Convert.ToString(r.DataReader.GetValue(0)), 0, Convert.ToInt32(r.DataReader.GetValue(1)), null, true)));
                }
            }
            else
            {
                etat = OpMaj.ADejaMisAjour;
                TypeMvt type = GetAllMvtFlagType();
                // Returns and minus adjustments take stock out; every other type puts it in.
                int signe = type == TypeMvt.RetourFournisseur || type == TypeMvt.RetourC || type == TypeMvt.RetourAutofacturationFournisseur
                    || type == TypeMvt.SupplierReturnsWithAvoir || type == TypeMvt.StockAdjustmentMinus ? -1 : 1;
                // Price, tariff and label-request movements change no stock, but still close and
                // still deliver order details.
                bool stock = !(type == TypeMvt.ChangementPrix || type == TypeMvt.ChangementTarifs || type == TypeMvt.Tarification || type == TypeMvt.DemandesEtiquettes);
                // Only in-progress headers are posted, so a closed reception is never posted
                // twice.
                List<string> enCours = actifs.Where(e => e.Maj == OpMaj.ENCOURS).Select(e => e.No_Entete.Value.ToString()).ToList();
                // With none in progress, "" comes back before anything is sent.
                if (enCours.Count == 0) return "";
                HashSet<string> ligCdes = new HashSet<string>();
                // Per detail of those headers: a stock change of sign × quantity when stock moves,
                // the quantity isn't 0 and an article exists (4 units on a supplier return give
                // stock −4); an InstMajCde delivering the quantity on the received order detail;
                // and the order line is noted for remainders.
                Contexte.SQLReader("SELECT d.no_detmvt, d.no_article, d.qt_liv, d.no_detcde, l.no_ligcde FROM detmvt AS d JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) "
                    + "WHERE l.no_entmvt IN (" + string.Join(", ", enCours.ToArray()) + ")", r =>
                    {
                        int q = Convert.ToInt32(r.DataReader.GetValue(2));
                        object article = r.DataReader.GetValue(1);
                        if (stock && q != 0 && !(article is DBNull))
                            l.Add(new InstMajArticle(Convert.ToString(article), true, new Field("stock", signe * q)));
                        if (!(r.DataReader.GetValue(3) is DBNull))
                            l.Add(new InstMajCde(Convert.ToString(r.DataReader.GetValue(3)), q, 0, Convert.ToString(r.DataReader.GetValue(0)), true));
                        if (!(r.DataReader.GetValue(4) is DBNull)) ligCdes.Add(Convert.ToString(r.DataReader.GetValue(4)));
                    });
                // Runs only when SetAllReliquat(true) was called and the reception refers to order
                // lines.
                if (_Reliquat && ligCdes.Count > 0)
                {
                    // Reliquats : ce qui reste des lignes de commande reçues, une fois cette réception livrée.
                    Dictionary<string, int> livre = new Dictionary<string, int>();
                    // Sums, per order detail, what this closing delivers; at this point the only
                    // InstMajCde in the batch are the deliveries just added.
                    foreach (InstMajCde m in l.OfType<InstMajCde>()) livre[m.No_DetCde] = (livre.ContainsKey(m.No_DetCde) ? livre[m.No_DetCde] : 0) + m.Qt_Liv;
                    Contexte.SQLReader("SELECT no_detcde, qt_cde - qt_liv - qt_ann FROM detcde WHERE no_ligcde IN (" + string.Join(", ", ligCdes.ToArray()) + ")", r =>
                    {
                        string no = Convert.ToString(r.DataReader.GetValue(0));
                        // The database remainder doesn't yet include this reception, so it is
                        // subtracted. Example: ordered 10, delivered 2, cancelled 0, received now
                        // 5 leaves 3 to cancel; 0 or less cancels nothing.
                        int reste = Convert.ToInt32(r.DataReader.GetValue(1)) - (livre.ContainsKey(no) ? livre[no] : 0);
                        if (reste > 0) l.Add(new InstMajCde(no, 0, reste, null, true));
                    });
                }
                // Only in-progress headers switch to ADejaMisAjour.
                actifs = actifs.Where(e => e.Maj == OpMaj.ENCOURS).ToList();
            }
            foreach (Entete e in actifs)
                l.Add(new InstructionUpdate(Ent, new Field("maj", (int)etat), e.No_Entete.Value.ToString()));
            // The state changes travel in the same batch as the stock and order updates.
            Contexte.SendToReplicateur(l);
            // Memory is updated only after the send.
            foreach (Entete e in actifs) e.Maj = etat;
            return "";
        }
        #endregion

        /// <summary>Ajoute les autres entêtes enregistrés du même numéro multiple (les magasins du même bon).</summary>
        private void AjouteFreres(ContexteMetier Contexte)
        {
            // A voucher without multi number has no siblings to add.
            if (!_EntMulti.HasValue) return;
            // A separate instance reads the siblings so this voucher's common values are not
            // overwritten; cancelled siblings come too and Cloture filters them.
            MetierEntrer freres = new MetierEntrer(_Commande);
            freres.LireEntetes(Contexte, "entmulti = @n", "@n", _EntMulti.Value);
            // Headers already present by number are not duplicated.
            foreach (Entete e in freres._Entetes)
                if (!_Entetes.Any(x => x.No_Entete == e.No_Entete)) _Entetes.Add(e);
        }

        #region Outils
        private static object Nul(object V)
        {
            // Maps both null and DBNull to null so that ?? can supply the defaults.
            return V == null || V is DBNull ? null : V;
        }

        private static long? Long(object V)
        {
            V = Nul(V);
            if (V == null) return null;
            // Goes through text, so a value whose text isn't an integer, such as "abc", yields
            // null instead of throwing.
            string s = Convert.ToString(V);
            long n;
            return long.TryParse(s, out n) ? n : (long?)null;
        }

        private static IDbCommand Commande(ContexteMetier Contexte, string Sql, params object[] Parametres)
        {
            // Built on the context's connection; the callers dispose it through using.
            IDbCommand cmd = Contexte.SqlConnection.CreateCommand();
            cmd.CommandText = Sql;
            // Reads name/value pairs; an odd trailing element is ignored. Example: ("@n", 5, "@m")
            // binds only @n.
            for (int i = 0; i + 1 < Parametres.Length; i += 2)
                Parametre(cmd, (string)Parametres[i], Parametres[i + 1]);
            return cmd;
        }

        private static T Lire<T>(ContexteMetier Contexte, string Sql, params object[] Parametres)
        {
            using (IDbCommand cmd = Commande(Contexte, Sql, Parametres))
            {
                // A NULL, DBNull or missing result gives default(T): null for long?, 0 for long.
                object v = Nul(cmd.ExecuteScalar());
                if (v == null) return default(T);
                // For a nullable T the value is converted to the underlying type, so long?
                // receives a long.
                Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)Convert.ChangeType(v, t);
            }
        }
        #endregion
    }
}
