/*
 * Abstract rows for the modele, critmod, sous_famille and niveau tables, followed by the concrete
 * level, sub-family and size classes built on them. Setters follow one pattern: store the value
 * and set _Modifier only on a real change, so an unchanged assignment leaves the row unmarked.
 * Link columns begin at the literal "%nil%" and text columns at "". AModele exposes its unit and
 * sale length read-only, so callers can read them but not change them through a property.
 */
using System;

namespace GestionBase.ClassWrite.StuctureTable
{
    /// <summary>
    /// Table modele : le modèle d'article, sa sous-famille et son groupe de taxe.
    /// </summary>
    public abstract class AModele : TClassWrite
    {
        internal string _I_No_Modele = "";
        internal string _C_Code_Modele = "";
        internal string _C_Libelle = "";
        internal string _C_No_Sous_Famille = "%nil%";
        internal string _C_No_Groupe_Taxe = "%nil%";
        internal string _C_No_Marque = "%nil%";
        /// <summary>
        /// Starts undefined; with no setter, any other value has to be placed in the field directly
        /// by code of this assembly, such as a read of the row.
        /// </summary>
        internal RepCommon.SystemeMetrique _C_Unite = RepCommon.SystemeMetrique.NonDefini;
        /// <summary>
        /// Defaults to 1; like Unite it has only a getter, so it changes only through the internal
        /// field.
        /// </summary>
        internal int _C_TailleEnVente = 1;

        /// <summary>Unité de vente (pièce ou mètre).</summary>
        public RepCommon.SystemeMetrique Unite
        {
            get { return _C_Unite; }
        }

        /// <summary>Au mètre : longueur d'une unité vendue, en centimètres.</summary>
        public int TailleEnVente
        {
            get { return _C_TailleEnVente; }
        }

        public string Code_Modele
        {
            get { return _C_Code_Modele; }
            set
            {
                // Example: setting Code_Modele to "A1" when it already holds "A1" does nothing;
                // setting "A2" stores it and marks the row.
                if (_C_Code_Modele != value)
                {
                    _C_Code_Modele = value;
                    _Modifier = true;
                }
            }
        }

        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }

        public string No_Sous_Famille
        {
            get { return _C_No_Sous_Famille; }
            set
            {
                if (_C_No_Sous_Famille != value)
                {
                    _C_No_Sous_Famille = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>Marque du modèle (modele.no_marque).</summary>
        public string No_Marque
        {
            get { return _C_No_Marque; }
            set
            {
                if (_C_No_Marque != value)
                {
                    _C_No_Marque = value;
                    _Modifier = true;
                }
            }
        }

        public string No_Groupe_Taxe
        {
            get { return _C_No_Groupe_Taxe; }
            set
            {
                if (_C_No_Groupe_Taxe != value)
                {
                    _C_No_Groupe_Taxe = value;
                    _Modifier = true;
                }
            }
        }
    }

    /// <summary>
    /// Table critmod : un modèle dans un critère (couleur...), rangé par niveaux 1 à 4.
    /// </summary>
    public abstract class ACritmod : TClassWrite
    {
        internal string _I_No_Critmod = "";
        internal string _C_No_Modele = "%nil%";
        internal string _C_Libelle = "";
        /// <summary>
        /// The four level links have no property; being internal, they can only be set by code of
        /// this assembly through the fields themselves.
        /// </summary>
        internal string _C_No_Niveau1 = "%nil%";
        internal string _C_No_Niveau2 = "%nil%";
        internal string _C_No_Niveau3 = "%nil%";
        internal string _C_No_Niveau4 = "%nil%";
        internal string _C_No_SequencePhoto = "%nil%";

        public string No_Modele
        {
            get { return _C_No_Modele; }
            set
            {
                // Changing the model of a critmod marks the row like any other column, so the new
                // link is written on the next save.
                if (_C_No_Modele != value)
                {
                    _C_No_Modele = value;
                    _Modifier = true;
                }
            }
        }

        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }

        public string No_SequencePhoto
        {
            get { return _C_No_SequencePhoto; }
            set
            {
                if (_C_No_SequencePhoto != value)
                {
                    _C_No_SequencePhoto = value;
                    _Modifier = true;
                }
            }
        }
    }

    /// <summary>
    /// Table sous_famille : le rayon d'un article (code RFS) et son groupe de taxe.
    /// </summary>
    public abstract class ASous_Familles : TClassWrite
    {
        internal string _I_No_Sous_Famille = "";
        internal string _C_Code_Rfs = "";
        internal string _C_Libelle = "";
        internal string _C_No_Groupe_Taxe = "%nil%";

        /// <summary>
        /// The table name is returned here as sous_famille, while the class is named
        /// ASous_Familles, so reads and writes address that table.
        /// </summary>
        public override string GetNameTable()
        {
            return "sous_famille";
        }

        public string Code_Rfs
        {
            get { return _C_Code_Rfs; }
            set
            {
                if (_C_Code_Rfs != value)
                {
                    _C_Code_Rfs = value;
                    _Modifier = true;
                }
            }
        }

        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }

        public string No_Groupe_Taxe
        {
            get { return _C_No_Groupe_Taxe; }
            set
            {
                if (_C_No_Groupe_Taxe != value)
                {
                    _C_No_Groupe_Taxe = value;
                    _Modifier = true;
                }
            }
        }
    }

    /// <summary>
    /// Tables niveau1 à niveau4 : les libellés de classement d'un critère.
    /// </summary>
    public abstract class ANiveau : TClassWrite
    {
        /// <summary>
        /// Only the label is shared here; each concrete level class adds the identifier field of
        /// its own table.
        /// </summary>
        internal string _C_Libelle = "";

        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }
    }
}

namespace GestionBase.ClassWrite
{
    using GestionBase.ClassWrite.StuctureTable;

    /// <summary>
    /// Each level class carries the identifier of its own table, niveau1 to niveau4, beside the
    /// shared Libelle inherited from ANiveau.
    /// </summary>
    public class LNiveau1 : ANiveau { internal string _I_No_Niveau1 = ""; }
    public class LNiveau2 : ANiveau { internal string _I_No_Niveau2 = ""; }
    public class LNiveau3 : ANiveau { internal string _I_No_Niveau3 = ""; }
    public class LNiveau4 : ANiveau { internal string _I_No_Niveau4 = ""; }

    /// <summary>
    /// Sous-famille d'un modèle.
    /// </summary>
    public class TSous_Famille : ASous_Familles
    {
    }

    /// <summary>
    /// Taille d'article.
    /// </summary>
    public class TLibTaille : TClassWrite
    {
        internal string _I_No_LibTaille = "";
        internal string _C_Libelle = "";
        /// <summary>
        /// Sorting position of the size in its grid; TGrille_Taille.Ajouter fills this field and
        /// _C_Libelle directly, bypassing the setters, so a size it creates is not marked modified
        /// by those values.
        /// </summary>
        internal int _C_Ordre = 0;

        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }

        public int Ordre
        {
            get { return _C_Ordre; }
            set
            {
                // Example: with Ordre at 3, setting 3 leaves the row untouched; setting 4 stores
                // it and marks the row for writing.
                if (_C_Ordre != value)
                {
                    _C_Ordre = value;
                    _Modifier = true;
                }
            }
        }
    }
}
