using System;
using GestionBase.ClassRead;
using RepCommon;

namespace GestionBase.ClassRead
{
    /// <summary>
    /// Type d'une taxe : appliquée au hors taxe ou au toutes taxes.
    /// </summary>
    public enum TypeTaxe
    {
        HT = 0,
        TTC = 1,
    }

    /// <summary>
    /// Taxes d'un groupe : pour chaque type, celle du pays en vigueur à la date de référence.
    /// </summary>
    public class LTaxes : GestionBase.ClassWrite.TClassWrites<LTaxe>
    {
        protected internal override string FiltreEnfants(string Alias)
        {
            GestionBase.ClassWrite.LGroupe_Taxe groupe = _Parent as GestionBase.ClassWrite.LGroupe_Taxe;
            if (groupe == null)
                return "";
            DateTime date = groupe.Date_Ref == DateTime.MinValue ? DateTime.Today : groupe.Date_Ref;
            string pays = string.IsNullOrEmpty(groupe.Pays_Ref) || groupe.Pays_Ref == Nil ? "" : " AND t.no_pays = " + Alias + ".no_pays AND " + Alias + ".no_pays = '" + groupe.Pays_Ref.Replace("'", "''") + "'";
            return Alias + ".date_debut = (SELECT max(t.date_debut) FROM taxe AS t WHERE t.no_groupe_taxe = " + Alias + ".no_groupe_taxe AND t.typetaxe = " + Alias + ".typetaxe AND t.date_debut <= '" + StringSQL.FormatSQLDate(date) + "'" + pays + ")";
        }

        private const string Nil = "%nil%";
    }

    /// <summary>
    /// Une taxe d'un groupe pour un pays, en vigueur depuis sa date de début.
    /// </summary>
    public class LTaxe : GestionBase.ClassWrite.TClassWrite
    {
        internal string _I_No_Taxe = "";
        internal string _C_No_Groupe_Taxe = "%nil%";
        internal string _C_No_Pays = "%nil%";
        internal int _C_TypeTaxe = 0;
        internal DateTime _C_Date_Debut = DateTime.MinValue;
        internal string _C_No_TauxTaxe = "%nil%";
        [GestionBase.ClassWrite.NonWrited]
        internal LTauxTaxe _TauxTaxe = new LTauxTaxe();

        public TypeTaxe TypeTaxe
        {
            get { return (TypeTaxe)_C_TypeTaxe; }
            set
            {
                if (_C_TypeTaxe != (int)value)
                {
                    _C_TypeTaxe = (int)value;
                    _Modifier = true;
                }
            }
        }

        public LTauxTaxe TauxTaxe { get { return _TauxTaxe; } }
    }

    /// <summary>
    /// Un taux de taxe (0.2 pour 20 %).
    /// </summary>
    public class LTauxTaxe : GestionBase.ClassWrite.TClassWrite
    {
        internal string _I_No_TauxTaxe = "";
        internal string _C_Libelle = "";
        internal decimal _C_Taux = 0;

        public decimal Taux
        {
            get { return _C_Taux; }
            set
            {
                if (_C_Taux != value)
                {
                    _C_Taux = value;
                    _Modifier = true;
                }
            }
        }
    }

}

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Groupe de taxe : ses taxes sont lues pour le pays et à la date de référence.
    /// </summary>
    public class LGroupe_Taxe : TClassWrite
    {
        internal string _I_No_Groupe_Taxe = "";
        internal string _C_Libelle = "";
        internal LTaxes _Taxes = new LTaxes();

        /// <summary>
        /// Pays dont les taxes sont lues (toutes si vide).
        /// </summary>
        public string Pays_Ref = "";
        /// <summary>
        /// Date à laquelle les taux sont pris (aujourd'hui si non donnée).
        /// </summary>
        public DateTime Date_Ref = DateTime.MinValue;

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

        public LTaxes Taxes { get { return _Taxes; } }

        /// <summary>
        /// Lit le groupe de taxe avec ses taxes en vigueur dans le pays donné à la date donnée.
        /// </summary>
        public static LGroupe_Taxe CreateOnGroupe_Taxe(string No_Groupe_Taxe, string No_Pays, DateTime Date_Vte, RepGestionSQL.SQLDirectReader Source)
        {
            LGroupe_Taxe groupe = new LGroupe_Taxe();
            groupe.Pays_Ref = No_Pays ?? "";
            groupe.Date_Ref = Date_Vte;
            groupe.Traitment = Source;
            groupe.Read("groupe_taxe.no_groupe_taxe = '" + (No_Groupe_Taxe ?? "").Replace("'", "''") + "'");
            return groupe;
        }
    }

    /// <summary>
    /// Une monnaie et sa parité à la date de référence.
    /// </summary>
    public class LMonnaies : TClassWrite
    {
        internal string _I_No_Monnaies = "";
        internal string _C_Nom = "";
        internal string _C_Symbole = "";
        [NonWrited]
        internal LParites _Parites = new LParites();

        public string Nom
        {
            get { return _C_Nom; }
            set
            {
                if (_C_Nom != value)
                {
                    _C_Nom = value;
                    _Modifier = true;
                }
            }
        }

        public string Symbole
        {
            get { return _C_Symbole; }
            set
            {
                if (_C_Symbole != value)
                {
                    _C_Symbole = value;
                    _Modifier = true;
                }
            }
        }

        public LParites Parites { get { return _Parites; } }

        /// <summary>
        /// Lit la monnaie avec sa parité à la date donnée.
        /// </summary>
        public static LMonnaies CreateOnMonnaies(string No_Monnaies, DateTime DateParite, RepGestionSQL.SQLDirectReader Source)
        {
            LMonnaies monnaie = new LMonnaies();
            monnaie._Parites.Date_Ref = DateParite;
            monnaie.Traitment = Source;
            monnaie.Read("monnaies.no_monnaies = '" + (No_Monnaies ?? "").Replace("'", "''") + "'");
            return monnaie;
        }

        /// <summary>
        /// Convertit un montant de la monnaie Monnaies dans celle-ci, arrondi à Decimales.
        /// </summary>
        public decimal ToConvert(decimal Montant, LMonnaies Monnaies, int Decimales)
        {
            decimal source = Monnaies == null || Monnaies._Parites.Taux == 0 ? 1 : Monnaies._Parites.Taux;
            decimal cible = _Parites.Taux == 0 ? 1 : _Parites.Taux;
            return Math.Round(Montant * source / cible, Decimales);
        }
    }

    /// <summary>
    /// Parité d'une monnaie : la valeur d'une unité dans la monnaie de référence, depuis une date.
    /// </summary>
    public class LParites : TClassWrite
    {
        internal string _I_No_Parites = "";
        internal string _C_No_Monnaies = "%nil%";
        internal DateTime _C_Date_Parite = DateTime.MinValue;
        internal decimal _C_Taux = 1;

        /// <summary>
        /// Date de la parité lue (aujourd'hui si non donnée).
        /// </summary>
        public DateTime Date_Ref = DateTime.MinValue;

        public decimal Taux
        {
            get { return _C_Taux; }
            set
            {
                if (_C_Taux != value)
                {
                    _C_Taux = value;
                    _Modifier = true;
                }
            }
        }

        protected internal override string ConditionJointure(string Alias)
        {
            DateTime date = Date_Ref == DateTime.MinValue ? DateTime.Today : Date_Ref;
            return Alias + ".date_parite = (SELECT max(p.date_parite) FROM parites AS p WHERE p.no_monnaies = " + Alias + ".no_monnaies AND p.date_parite <= '" + StringSQL.FormatSQLDate(date) + "')";
        }
    }
}
