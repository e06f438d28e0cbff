/*
 * Holds one model row in memory, with its article rows and the sizes of its size grid. NewClass
 * declares the modele table with its defaults and a critmod collection; each critmod row gets
 * read-only niveau1 to niveau4 and saison subtables that carry the labels shown. LoadFromModele
 * and LoadFromCritMod run Load with a where clause and then fill _Tailles through LireTailles,
 * which also runs again when the grid changes. CritMod wraps one critmod row and reads and writes
 * through it. Getters go through Entier, so null, DBNull or empty values come back as null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RepCommon;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Un modèle (table modele), ses articles (critmod, avec leurs niveaux et leur saison) et les
    /// tailles de sa grille (libtaille de la grille no_grille_taille).
    /// </summary>
    public partial class MetierModele : CMetier
    {
        /// <summary>
        /// Suivi des ventes d'un modèle : sur toute sa vie, sur sa collection, ou depuis une date
        /// de référence (les trois dernières orthographes). Mêmes valeurs que FicheStock.ModeleSuivi.
        /// </summary>
        public enum ModeleSuivi
        {
            VieTotal = 0,
            VieCollection = 1,
            VieDateLivraison = 2,
            /// <summary>
            /// These three names share the value 2 with VieDateLivraison, so they cannot be told
            /// apart at run time and a switch can hold only one case for that value.
            /// </summary>
            Chronologie = VieDateLivraison,
            ParDate = VieDateLivraison,
            DateVieProduit = VieDateLivraison
        }

        /// <summary>Un article du modèle (ligne critmod).</summary>
        public partial class CritMod
        {
            /// <summary>
            /// The wrapped row itself: every getter and setter here works on it directly, so
            /// changes land in the model's critmod collection.
            /// </summary>
            private readonly TClassTable _CritMod;

            /// <summary>
            /// Built only over rows of the model's critmod collection, by GetCritMods and
            /// AddCritMod.
            /// </summary>
            internal CritMod(TClassTable CritMod)
            {
                _CritMod = CritMod;
            }

            public long? No_CritMod { get { return Entier(_CritMod["no_critmod"]); } }
            public string Libelle { get { return Convert.ToString(_CritMod["libelle"]); } }
            public string Niveau1 { get { return Niveau(1); } }
            public string Niveau2 { get { return Niveau(2); } }
            public string Niveau3 { get { return Niveau(3); } }
            public string Niveau4 { get { return Niveau(4); } }
            public long? No_Saison { get { return Entier(_CritMod["no_saison"]); } }
            /// <summary>
            /// Reads the label from the saison subtable that the critmod construction event in
            /// NewClass adds to each row.
            /// </summary>
            public string Saison { get { return Convert.ToString(_CritMod.GetTable("saison")["libelle"]); } }
            public long? No_ColisGrille { get { return Entier(_CritMod["no_colisgrille"]); } }
            public long? No_SequencePhoto { get { return Entier(_CritMod["no_sequencephoto"]); } }
            /// <summary>L'article se vend selon sa disponibilité.</summary>
            public bool Dispo { get { return Convert.ToBoolean(_CritMod["dispo"]); } }
            /// <summary>L'article a un prix par taille.</summary>
            public bool Pm { get { return Convert.ToBoolean(_CritMod["pm"]); } }

            public void SetNoSequencePhoto(long? No_SequencePhoto)
            {
                _CritMod["no_sequencephoto"] = No_SequencePhoto;
            }

            private string Niveau(int N)
            {
                // Reads the label from the nivea uN subtable added to each critmod row in
                // NewClass; N comes from the Niveau1 to Niveau4 properties or from GetNiveau,
                // which checks it is 1 to 4.
                return Convert.ToString(_CritMod.GetTable("niveau" + N)["libelle"]);
            }

            public override bool Equals(object obj)
            {
                CritMod c = obj as CritMod;
                // GetCritMods builds new wrappers on each call, so equality goes by the wrapped
                // row, or by no_critmod once both are saved. Two wrappers over the same row from
                // two calls are equal; two unsaved rows are equal only if they are the same row.
                return c != null && (c._CritMod == _CritMod || (No_CritMod.HasValue && c.No_CritMod == No_CritMod));
            }

            public override int GetHashCode()
            {
                // Matches Equals: saved rows hash by their number and unsaved rows by their row
                // object.
                return No_CritMod.HasValue ? No_CritMod.Value.GetHashCode() : _CritMod.GetHashCode();
            }
        }

        /// <summary>Une taille de la grille du modèle.</summary>
        public class Taille
        {
            /// <summary>
            /// Filled by LireTailles from libtaille; AddGencod uses it to add the empty code slots.
            /// </summary>
            public long? No_LibTaille;
            public string LibTaille = "";
            public int OrdreTaille;

            /// <summary>La taille porte un libellé (une taille sans libellé ne s'affiche pas).</summary>
            public bool IsLibelle { get { return LibTaille.Trim() != ""; } }
        }

        /// <summary>
        /// Root row built by NewClass; the critmod rows hang under it.
        /// </summary>
        private TClassTable _Modele;
        /// <summary>
        /// Set only by LoadFromCritMod; GetCritMod looks for this article first.
        /// </summary>
        private long? _No_CritModCourant;
        /// <summary>
        /// Emptied and refilled by each LireTailles call, and read by GetTaillesEncours and
        /// AddGencod.
        /// </summary>
        private readonly List<Taille> _Tailles = new List<Taille>();

        public MetierModele()
        {
            TransactionClient = true;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            TRefTable modele = new TRefTable("modele");
            // The construction event runs for each modele row built, so a new model starts with
            // these read defaults and its critmod collection.
            modele.EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
            {
                e.Parent.SetLecture("code_modele", "");
                e.Parent.SetLecture("libelle", "");
                e.Parent.SetLecture("zonage", "");
                // A new model counts in quantity, and sells and buys by one size step
                // (tailleenvente and tailleenachat set to 1).
                e.Parent.SetLecture("unite", (int)SystemeMetrique.Quantite);
                e.Parent.SetLecture("tailleenvente", 1);
                e.Parent.SetLecture("tailleenachat", 1);
                TRefTable critmod = new TRefTable("critmod");
                // Likewise, each critmod row gets an empty label, dispo and pm false, and its
                // label subtables.
                critmod.EvConstruction += delegate(object s, TRefTable.EventArgsConstruction c)
                {
                    c.Parent.SetLecture("libelle", "");
                    c.Parent.SetLecture("dispo", false);
                    c.Parent.SetLecture("pm", false);
                    for (int n = 1; n <= 4; n++)
                        new TClassTable(c.Parent, new TRefTable("niveau" + n, TypeRW.Read)).SetLecture("libelle", "");
                    new TClassTable(c.Parent, new TRefTable("saison", TypeRW.Read)).SetLecture("libelle", "");
                };
                // Attaches the critmod collection to the modele row, so GetTables("critmod") finds
                // it.
                new TClassTables(e.Parent, critmod);
            };
            _Modele = new TClassTable(Parent, modele, ContexteCMetier);
            return new TClassTable[] { _Modele };
        }

        /// <summary>Lit le modèle No_Modele, ses articles et sa grille de tailles.</summary>
        public static MetierModele LoadFromModele(ContexteMetier Contexte, long No_Modele)
        {
            MetierModele m = new MetierModele();
            // No_Modele is a long, so the where clause built here holds only digits.
            m.Load(Contexte, new ChampWhere("modele", "modele.no_modele = " + No_Modele));
            m.LireTailles(Contexte);
            return m;
        }

        /// <summary>Lit le modèle de l'article No_CritMod ; cet article devient l'article courant.</summary>
        public static MetierModele LoadFromCritMod(ContexteMetier Contexte, long No_CritMod)
        {
            MetierModele m = new MetierModele();
            m.Load(Contexte, new ChampWhere("modele", "modele.no_modele = (SELECT no_modele FROM critmod WHERE no_critmod = " + No_CritMod + ")"));
            // Kept so that GetCritMod returns this article instead of the first one.
            m._No_CritModCourant = No_CritMod;
            m.LireTailles(Contexte);
            return m;
        }

        private void LireTailles(ContexteMetier Contexte)
        {
            // Cleared first, so a model without a grid ends with no sizes instead of the sizes of
            // a former grid.
            _Tailles.Clear();
            long? grille = Entier(_Modele["no_grille_taille"]);
            if (!grille.HasValue)
                return;
            using (IDbCommand cmd = Contexte.SqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT no_libtaille, libelle, ordre FROM libtaille WHERE no_grille_taille = @g ORDER BY ordre, no_libtaille";
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "@g";
                p.Value = grille.Value;
                cmd.Parameters.Add(p);
                using (IDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        _Tailles.Add(new Taille
                        {
                            No_LibTaille = Convert.ToInt64(r.GetValue(0)),
                            LibTaille = r.IsDBNull(1) ? "" : r.GetString(1),
                            OrdreTaille = r.IsDBNull(2) ? _Tailles.Count + 1 : Convert.ToInt32(r.GetValue(2))
                        });
            }
        }

        private static long? Entier(object Valeur)
        {
            // For example, DBNull or "" gives null and "12" gives 12; text that is not a number
            // makes Convert throw.
            if (Valeur == null || Valeur is DBNull || Convert.ToString(Valeur) == "")
                return null;
            return Convert.ToInt64(Valeur);
        }

        #region Lectures
        public List<CritMod> GetCritMods()
        {
            // Each call builds new wrappers over the rows of A_Afficher, the same rows AddCritMod
            // and RemoveCritMod change.
            return _Modele.GetTables("critmod").A_Afficher.Select(c => new CritMod(c)).ToList();
        }

        /// <summary>L'article courant (celui du chargement, sinon le premier) ; null sans article.</summary>
        public CritMod GetCritMod()
        {
            List<CritMod> l = GetCritMods();
            // If the current article is no longer among the rows, it falls back to the first one,
            // and to null when there is none.
            CritMod c = _No_CritModCourant.HasValue ? l.FirstOrDefault(x => x.No_CritMod == _No_CritModCourant) : null;
            return c ?? l.FirstOrDefault();
        }

        /// <summary>Les tailles de la grille du modèle, par ordre.</summary>
        public List<Taille> GetTaillesEncours()
        {
            // A copy, so callers can't change the sizes the model keeps.
            return new List<Taille>(_Tailles);
        }

        public long? GetModeleNoModele() { return Entier(_Modele["no_modele"]); }
        public long? GetModeleSous_Famille() { return Entier(_Modele["no_sous_famille"]); }
        public long? GetModeleMarque() { return Entier(_Modele["no_marque"]); }
        public long? GetModeleGrilleTaille() { return Entier(_Modele["no_grille_taille"]); }
        public SystemeMetrique GetModeleUnite() { return (SystemeMetrique)Convert.ToInt32(_Modele["unite"]); }
        public SystemeMetrique Unite { get { return GetModeleUnite(); } }

        /// <summary>Vrai si le modèle a été lu (il existe dans la base).</summary>
        public bool ReadOk() { return !IsCreation(); }
        /// <summary>
        /// A value of 0 or below is read as 1; for example, 0 gives 1.
        /// </summary>
        public int GetModeleTailleEnVente() { return Math.Max(1, Convert.ToInt32(_Modele["tailleenvente"])); }
        public int GetModeleTailleEnAchat() { return Math.Max(1, Convert.ToInt32(_Modele["tailleenachat"])); }
        #endregion

        #region Ecritures
        public void SetModeleCode_Modele(string Code)
        {
            // The code is stored trimmed and in capitals: " ab1 " becomes "AB1".
            _Modele["code_modele"] = (Code ?? "").Trim().ToUpperInvariant();
        }

        public void SetModeleLibelle(string Libelle)
        {
            _Modele["libelle"] = (Libelle ?? "").Trim();
        }

        public void SetModeleMarque(long? No_Marque)
        {
            _Modele["no_marque"] = No_Marque;
        }

        public void SetModeleEtiquette(long? No_Etiquette)
        {
            _Modele["no_etiquette"] = No_Etiquette;
        }

        public void SetModeleZonage(string Zonage)
        {
            _Modele["zonage"] = (Zonage ?? "").Trim();
        }

        /// <summary>Catégorie N (1 à 4) du modèle : son numéro (colonne no_categorieN) ; le libellé est celui affiché.</summary>
        public void SetModeleCategorie(int N, long? No_Categorie, string Libelle)
        {
            if (N < 1 || N > 4)
                throw new ArgumentOutOfRangeException("N");
            // Only the number is written; Libelle is not stored here.
            _Modele["no_categorie" + N] = No_Categorie;
        }
        #endregion
    }
}
