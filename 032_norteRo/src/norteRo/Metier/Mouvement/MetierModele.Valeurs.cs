using System;
using System.Linq;
using RepCommon;
using RepGestionBase.Replication;
using RepMetier;
using RepGestionBase;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierModele
    {
        public string GetModeleCode_Modele() { return Convert.ToString(_Modele["code_modele"]); }
        public string GetModeleLibelle() { return Convert.ToString(_Modele["libelle"]); }
        public string GetModeleZonage() { return Convert.ToString(_Modele["zonage"]); }
        public long? GetModeleEtiquette() { return Entier(_Modele["no_etiquette"]); }
        public long? GetModeleGroupeTaxe() { return Entier(_Modele["no_groupe_taxe"]); }

        /// <summary>Catégorie N (1 à 4) du modèle.</summary>
        public long? GetModeleCategorie(int N)
        {
            if (N < 1 || N > 4)
                throw new ArgumentOutOfRangeException("N");
            return Entier(_Modele["no_categorie" + N]);
        }

        /// <summary>Catégorie Dimension du modèle : son numéro ; le libellé est celui affiché.</summary>
        public void SetModeleCategorie(norteRo.Metier.BaseSetup.Metiercategorie.DimCategorie Dimension, long? No_Categorie, string Libelle)
        {
            SetModeleCategorie((int)Dimension, No_Categorie, Libelle);
        }

        /// <summary>Deux articles du modèle ont le même libellé et les mêmes niveaux.</summary>
        public bool CheckDoublon()
        {
            return GetCritMods().GroupBy(c => string.Join("\u0001", new[] { c.Libelle, c.Niveau1, c.Niveau2, c.Niveau3, c.Niveau4 }).ToUpperInvariant())
                .Any(g => g.Count() > 1);
        }

        /// <summary>
        /// Propriété N (1 à 60) du modèle (colonne proprieteN) ; BesoinID : la valeur est le numéro
        /// d'une fiche (vide : aucune).
        /// </summary>
        public void SetModelePropriete(int N, string Valeur, bool BesoinID)
        {
            if (N < 1 || N > 60)
                throw new ArgumentOutOfRangeException("N");
            long n;
            if (BesoinID && !long.TryParse(Valeur, out n))
                Valeur = "";
            _Modele["propriete" + N] = Valeur ?? "";
        }

        public void SetModeleSous_Famille(long? No_Sous_Famille)
        {
            _Modele["no_sous_famille"] = No_Sous_Famille;
        }

        public void SetModeleGroupeTaxe(long? No_Groupe_Taxe)
        {
            _Modele["no_groupe_taxe"] = No_Groupe_Taxe;
        }

        /// <summary>Change la grille de tailles du modèle et relit ses tailles.</summary>
        public void SetModeleGrilleTaille(ContexteMetier Contexte, long? No_Grille_Taille)
        {
            _Modele["no_grille_taille"] = No_Grille_Taille;
            LireTailles(Contexte);
        }

        /// <summary>Ajoute un article (critmod) au modèle, sans niveau ni saison.</summary>
        public CritMod AddCritMod()
        {
            return new CritMod(_Modele.GetTables("critmod").AddNewClassTable());
        }

        /// <summary>Retire un article du modèle (supprimé à l'écriture s'il existait).</summary>
        public void RemoveCritMod(CritMod CritMod)
        {
            _Modele.GetTables("critmod").Delete(CritMod.MagicCritMod);
        }

        public partial class CritMod
        {
            /// <summary>Libellé du niveau N (1 à 4) de l'article.</summary>
            public string GetNiveau(int N)
            {
                if (N < 1 || N > 4)
                    throw new ArgumentOutOfRangeException("N");
                return Niveau(N);
            }

            /// <summary>Libellé de la saison de l'article.</summary>
            public string GetSaison()
            {
                return Saison;
            }

            public long? No_Niveau1 { get { return Entier(_CritMod["no_niveau1"]); } }
            public long? No_Niveau2 { get { return Entier(_CritMod["no_niveau2"]); } }
            public long? No_Niveau3 { get { return Entier(_CritMod["no_niveau3"]); } }
            public long? No_Niveau4 { get { return Entier(_CritMod["no_niveau4"]); } }

            /// <summary>Première et dernière dates de livraison, première et dernière dates de vente de l'article.</summary>
            public DateTime? Premiere_Date_Liv { get { return Date(_CritMod["premiere_date_liv"]); } }
            public DateTime? Derniere_Date_Liv { get { return Date(_CritMod["derniere_date_liv"]); } }
            public DateTime? PerDateVte { get { return Date(_CritMod["perdatevte"]); } }
            public DateTime? DerDateVte { get { return Date(_CritMod["derdatevte"]); } }

            /// <summary>Zonage de l'article (vide : celui du modèle).</summary>
            public string Zonage { get { return Convert.ToString(_CritMod["zonage"]); } }

            /// <summary>Quarantaine de l'article (colonne quarantaine).</summary>
            public TypeQuarantaine Quarantaine
            {
                get
                {
                    object q = _CritMod["quarantaine"];
                    return q == null ? TypeQuarantaine.Aucune : (TypeQuarantaine)Convert.ToInt32(q);
                }
            }

            /// <summary>Valeur de la propriété N (1 à 40) de l'article (colonne proprieteN), en texte.</summary>
            public string GetCritPropriete(int N)
            {
                if (N < 1 || N > 40)
                    throw new ArgumentOutOfRangeException("N");
                object v = _CritMod["propriete" + N];
                return v == null ? "" : Convert.ToString(v);
            }

            /// <summary>Identité de l'article en mémoire (avant comme après son écriture).</summary>
            public MagicNumber MagicCritMod { get { return _CritMod.MagicNumber; } }

            /// <summary>L'article existe dans la base.</summary>
            public bool IsPrimaryKey { get { return !_CritMod.IsCreation; } }

            /// <summary>Prix par taille (PrixDif) de l'article.</summary>
            public void SetPrixDif(bool PrixDif)
            {
                _CritMod["pm"] = PrixDif;
            }

            public void SetLibelle(string Libelle)
            {
                _CritMod["libelle"] = (Libelle ?? "").Trim();
            }

            /// <summary>Niveau N (1 à 4) de l'article : son numéro et le libellé montré.</summary>
            public void SetNiveau(int N, long? No_Niveau, string Libelle)
            {
                if (N < 1 || N > 4)
                    throw new ArgumentOutOfRangeException("N");
                _CritMod["no_niveau" + N] = No_Niveau;
                TClassTable niveau = _CritMod.GetTable("niveau" + N);
                if (niveau != null)
                {
                    niveau["no_niveau" + N] = No_Niveau;
                    niveau["libelle"] = Libelle ?? "";
                }
            }

            public void SetSaison(long? No_Saison, string Libelle)
            {
                _CritMod["no_saison"] = No_Saison;
                TClassTable saison = _CritMod.GetTable("saison");
                if (saison != null)
                {
                    saison["no_saison"] = No_Saison;
                    saison["libelle"] = Libelle ?? "";
                }
            }

            internal TClassTable Table { get { return _CritMod; } }

            private static DateTime? Date(object Valeur)
            {
                if (Valeur == null || Valeur is DBNull || Convert.ToString(Valeur) == "")
                    return null;
                return Convert.ToDateTime(Valeur);
            }
        }
    }
}
