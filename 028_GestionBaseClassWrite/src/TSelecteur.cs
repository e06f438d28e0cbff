/*
 * Represents one selector row of a card type: label, type, card-type link, parameter text, a
 * decimal datum, a quarantine value and a rounding rule stored as XML. GetArrondi parses that XML
 * on first access and caches the result until the Arrondi text changes. Two SQL templates build
 * article queries with a slot for one extra column.
 */
namespace GestionBase.ClassWrite
{
    using RepCommon;
    using RepGestionBase.Replication;
    using RepGestionSQL;
    using System;
    using TemplateObjet;
    using TemplateObjet.ParamsControl.TypeParametre;

    public class TSelecteur : TClassWrite
    {
        /// <summary>
        /// Format template whose {0} takes one extra select expression. It walks from article to
        /// critmod, libtaille, modele and the four niveau tables through left joins, so articles
        /// missing any link still appear with null labels.
        /// </summary>
        public const string RFiltre = "SELECT m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, a.no_article, {0}, a.no_critmod, a.no_libtaille  FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN niveau1 AS n1 ON (c.no_niveau1 = n1.no_niveau1) LEFT JOIN niveau2 AS n2 ON (c.no_niveau2 = n2.no_niveau2) LEFT JOIN niveau3 AS n3 ON (c.no_niveau3 = n3.no_niveau3) LEFT JOIN niveau4 AS n4 ON (c.no_niveau4 = n4.no_niveau4)";
        /// <summary>
        /// Shorter template with the same {0} slot that returns only article, critmod and libtaille
        /// numbers; it joins critmod, libtaille and modele but no niveau tables.
        /// </summary>
        public const string ControleFiltre = "SELECT a.no_article, {0}, a.no_critmod, a.no_libtaille FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele)";
        internal string _C_Libelle = "";
        internal string _C_No_TypeCarte;
        /// <summary>
        /// Cache for GetArrondi; null means the XML has not been parsed since the last change.
        /// </summary>
        private Arrondi _Arrondi = null;
        internal string _C_Arrondi = "";
        internal decimal _C_Donnee = 0M;
        internal string _C_ParamSelecteur = "";
        internal int _C_Quarantaine = 0;
        internal int _C_Type;
        internal string _I_No_Selecteur = "";

        /// <summary>
        /// Parses _C_Arrondi only when the cache is empty, so repeated reads return the same
        /// instance, and edits made to it last until Arrondi is reassigned.
        /// </summary>
        public Arrondi GetArrondi
        {
            get
            {
                if (_Arrondi == null)
                {
                    _Arrondi = SerializableXml<Arrondi>.LoadFromXML(_C_Arrondi);
                }
                return _Arrondi;
            }
        }

        public string Arrondi
        {
            get
            {
                return this._C_Arrondi;
            }
            set
            {
                if (this._C_Arrondi != value)
                {
                    this._C_Arrondi = value;
                    // Clearing the cache makes the next GetArrondi parse the new XML instead of
                    // returning the old rule.
                    this._Arrondi = null;
                    this._Modifier = true;
                }
            }
        }
        public string Libelle
        {
            get
            {
                return this._C_Libelle;
            }
            set
            {
                // Lowercased before comparison and storage, so "Promo" is stored as "promo"; a
                // null value throws.
                if (this._C_Libelle != value.ToLower())
                {
                    this._C_Libelle = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        public string No_TypeCarte
        {
            get
            {
                return this._C_No_TypeCarte;
            }
            set
            {
                if (this._C_No_TypeCarte != value)
                {
                    this._C_No_TypeCarte = value;
                    this._Modifier = true;
                }
            }
        }

        public string ParamSelecteur
        {
            get
            {
                return this._C_ParamSelecteur;
            }
            set
            {
                if (this._C_ParamSelecteur != value)
                {
                    this._C_ParamSelecteur = value;
                    this._Modifier = true;
                }
            }
        }

        public decimal Donnee
        {
            get
            {
                return this._C_Donnee;
            }
            set
            {
                if (this._C_Donnee != value)
                {
                    this._C_Donnee = value;
                    this._Modifier = true;
                }
            }
        }

        /// <summary>
        /// Kept as a plain int with no enum cast, unlike Quarantaine on the voucher class.
        /// </summary>
        public int Quarantaine
        {
            get
            {
                return this._C_Quarantaine;
            }
            set
            {
                if (this._C_Quarantaine != value)
                {
                    this._C_Quarantaine = value;
                    this._Modifier = true;
                }
            }
        }

        public TypeSelecteur Type
        {
            get
            {
                return (TypeSelecteur)this._C_Type;
            }
            set
            {
                // Stored as the enum's int value and cast back by the getter.
                if (this._C_Type != (int)value)
                {
                    this._C_Type = (int)value;
                    this._Modifier = true;
                }
            }
        }
    }
}
