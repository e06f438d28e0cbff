/*
 * Represents one loyalty card row with change-tracked properties, and holds the rules for whether
 * a card may be used and how many points it holds. IsValide checks the store against the card
 * type. It then accepts the current validity date or, for an expired card whose option allows it,
 * moves the date forward and zeroes the running counters through _Reset. GetNPoint adds to the
 * stored balance the floating points that IsPointFlottantValide accepts, then subtracts the points
 * already debited in the sale.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionSQL;
using RepGestionBase;
using RepGestionBase.Replication;
using torbeZo;
using TemplateObjet.API;

namespace GestionBase.ClassWrite
{
    public class LCarte : TClassWrite
    {
        internal string _I_No_Carte = "";
        internal string _C_No_Membre;
        internal string _C_No_TypeCarte;
        internal int _C_N_Article = 0;
        internal decimal _C_Vente;
        internal int _C_N_Passage = 0;
        internal decimal _C_Montant_Cadeaux;
        internal decimal _C_Total_Vente;
        internal decimal _C_Total_Article;
        internal decimal _C_Total_Passage;
        internal int _C_N_Point = 0;
        /// <summary>
        /// Defaults to DateTime.MaxValue, so a new card passes the date test in IsValide until a
        /// real validity date is set.
        /// </summary>
        internal DateTime _C_Date_Validite = DateTime.MaxValue;
        internal DateTime _C_Date_Passage = DateTime.MinValue;
        internal DateTime _C_Date_Emit = DateTime.MinValue;
        internal decimal _C_P_Rem;
        internal int _C_Flag = 0;
        /// <summary>
        /// Filled by LCartes.AddPointFlottant; while inside the validity window, each entry adds
        /// Point minus PointConso to the balance computed in GetNPoint.
        /// </summary>
        internal List<CPointFlottant> LPointFlottant = new List<CPointFlottant>();
        internal LMembre _Membre = new LMembre();

        public string Symbole { get { return _Symbole; } }

        public TTypeCarte TypeCarte { get { return _TypeCarte; } }

        internal TCodeCartes _CodeCartes = new TCodeCartes();

        public TCodeCartes CodeCartes { get { return _CodeCartes; } }

        public LMembre Membre
        {
            get { return _Membre; }
            set { _Membre = value; }
        }

        /// <summary>
        /// Pattern used by every writable property below: compare, assign, and set _Modifier only
        /// on a real change, so assigning the current value leaves the card unmodified.
        /// </summary>
        public string No_Membre
        {
            get { return _C_No_Membre; }
            set
            {
                if (_C_No_Membre != value)
                {
                    _C_No_Membre = value;
                    _Modifier = true;
                }
            }
        }

        public string No_TypeCarte
        {
            get { return _C_No_TypeCarte; }
            set
            {
                if (_C_No_TypeCarte != value)
                {
                    _C_No_TypeCarte = value;
                    _Modifier = true;
                }
            }
        }

        public DateTime Date_Validite
        {
            get { return _C_Date_Validite; }
            set
            {
                if (_C_Date_Validite != value)
                {
                    _C_Date_Validite = value;
                    _Modifier = true;
                }
            }
        }

        public int N_Article
        {
            get { return _C_N_Article; }
            set
            {
                if (_C_N_Article != value)
                {
                    _C_N_Article = value;
                    _Modifier = true;
                }
            }
        }

        public decimal Vente
        {
            get { return _C_Vente; }
            set
            {
                if (_C_Vente != value)
                {
                    _C_Vente = value;
                    _Modifier = true;
                }
            }
        }

        public int N_Passage
        {
            get { return _C_N_Passage; }
            set
            {
                if (_C_N_Passage != value)
                {
                    _C_N_Passage = value;
                    _Modifier = true;
                }
            }
        }

        public decimal Montant_Cadeaux
        {
            get { return _C_Montant_Cadeaux; }
            set
            {
                if (_C_Montant_Cadeaux != value)
                {
                    _C_Montant_Cadeaux = value;
                    _Modifier = true;
                }
            }
        }

        public decimal Total_Vente
        {
            get { return _C_Total_Vente; }
            set
            {
                if (_C_Total_Vente != value)
                {
                    _C_Total_Vente = value;
                    _Modifier = true;
                }
            }
        }

        public decimal Total_Article
        {
            get { return _C_Total_Article; }
            set
            {
                if (_C_Total_Article != value)
                {
                    _C_Total_Article = value;
                    _Modifier = true;
                }
            }
        }

        public decimal Total_Passage
        {
            get { return _C_Total_Passage; }
            set
            {
                if (_C_Total_Passage != value)
                {
                    _C_Total_Passage = value;
                    _Modifier = true;
                }
            }
        }

        public DateTime Date_Passage
        {
            get { return _C_Date_Passage; }
            set
            {
                if (_C_Date_Passage != value)
                {
                    _C_Date_Passage = value;
                    _Modifier = true;
                }
            }
        }

        public DateTime Date_Emit
        {
            get { return _C_Date_Emit; }
            set
            {
                if (_C_Date_Emit != value)
                {
                    _C_Date_Emit = value;
                    _Modifier = true;
                }
            }
        }

        public decimal P_Rem
        {
            get
            {
                // With a TRemise option that has ForcerPourcentageDefaut, the getter returns the
                // type's PourcentageDefaut and ignores the stored rate. The setter still stores
                // and flags its own value, which the getter returns again once forcing is off.
                if (TypeCarte.OptionCarte is TRemise)
                {
                    if (((TRemise)TypeCarte.OptionCarte).ForcerPourcentageDefaut)
                        return ((TRemise)TypeCarte.OptionCarte).PourcentageDefaut;
                }

                return _C_P_Rem;
            }
            set
            {
                if (_C_P_Rem != value)
                {
                    _C_P_Rem = value;
                    _Modifier = true;
                }
            }
        }

        public int Flag
        {
            get { return _C_Flag; }
            set
            {
                if (_C_Flag != value)
                {
                    _C_Flag = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Card type of this card; TypeCarte, P_Rem, IsValide, GetNPoint and IsPointFlottantValide
        /// all read its OptionCarte or its store list.
        /// </summary>
        [NonWrited]
        internal TTypeCarte _TypeCarte = new TTypeCarte();
        /// <summary>
        /// Becomes true once _Reset has run; nothing in this class sets it back to false.
        /// </summary>
        internal bool Reset = false;
        /// <summary>
        /// Currency symbol set by LCartes.AddSymbole; stays empty when no store linked to the card
        /// type yields a symbol.
        /// </summary>
        internal string _Symbole = "";

        public LCarte()
        {
            // Sets the join mode of the card type and of its store links to LEFT.
            _TypeCarte.Jointure = "LEFT";
            _TypeCarte._CarteMagasins.Jointure = "LEFT";
        }

        /// <summary>
        /// Returns false whenever No_Magasin is not among the card type's stores. A Date_Validite
        /// on or after the sale date, or equal to DateTime.MinValue, makes the card valid as is. An
        /// expired card is renewed only by one of the three option branches, each of which sets a
        /// new date from the sale date, zeroes counters and returns true. Any other option returns
        /// false.
        /// </summary>
        public bool IsValide(string No_Magasin, DateTime DateVte)
        {
            if (TypeCarte.CarteMagasins.MagasinExist(No_Magasin))
            {
                if (Date_Validite >= DateVte || Date_Validite == DateTime.MinValue)
                {
                    return true;
                }
                else if (TypeCarte.OptionCarte.Validite == torbeZo.Validite.NbJours)
                {
                    // NbJours renews without checking AutoModifValidite: with NbJour 30 the new
                    // validity is the sale date plus 30 days.
                    Date_Validite = DateVte.AddDays(Convert.ToDouble(TypeCarte.OptionCarte.NbJour));
                    _Reset();
                    return true;
                }
                else if (TypeCarte.OptionCarte.Validite == torbeZo.Validite.InscriptionFormuletemporelle && TypeCarte.OptionCarte.AutoModifValidite)
                {
                    // The new date comes from FormatDate.ScriptDate applied to the sale date with
                    // the option's script. This happens only when AutoModifValidite is set.
                    Date_Validite = FormatDate.ScriptDate(DateVte, TypeCarte.OptionCarte.ScriptDate);
                    _Reset();
                    return true;
                }
                else if (TypeCarte.OptionCarte.Validite == torbeZo.Validite.NbMois && TypeCarte.OptionCarte.AutoModifValidite)
                {
                    Date_Validite = DateVte.AddDays(Convert.ToDouble(TypeCarte.OptionCarte.NbJour));
                    _Reset();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Starts a new period: sale amount, article and visit counts, stored points and gift
        /// amount go to zero, while the Total_ values are kept. Four go through setters and so set
        /// _Modifier; _C_N_Point is written directly.
        /// </summary>
        private void _Reset()
        {
            Vente = 0;
            N_Article = 0;
            N_Passage = 0;
            _C_N_Point = 0;
            Montant_Cadeaux = 0;
            Reset = true;
        }

        /// <summary>
        /// Last computed floating balance and the sale date it was computed for; GetNPoint reuses
        /// tmppoint when DVente equals oldate.
        /// </summary>
        private int tmppoint = int.MinValue;
        private DateTime oldate = DateTime.MinValue;

        /// <summary>
        /// Without floating points the result is _C_N_Point minus DebitAvant's points, if any: 120
        /// stored and 20 debited gives 100. With floating points, each entry still in the window
        /// adds Point minus PointConso. For example, 10 stored points plus a valid entry of 50 with
        /// 20 used and an expired entry of 40 give 10 + 30 = 40 before the debit.
        /// </summary>
        public int GetNPoint(DateTime DVente, TLigVte DebitAvant)
        {
            if (!(TypeCarte.OptionCarte is TPoint) || !((TPoint)TypeCarte.OptionCarte).PointFlottant)
                return _C_N_Point - (DebitAvant == null ? 0 : DebitAvant._C_N_Point);

            if (oldate != DVente)
            {
                tmppoint = _C_N_Point;
                foreach (CPointFlottant point in LPointFlottant)
                {
                    if (IsPointFlottantValide(point.Datecreation, DVente))
                    {
                        tmppoint += (point.Point - point.PointConso);
                    }
                }
                return tmppoint - (DebitAvant == null ? 0 : DebitAvant._C_N_Point);
            }
            else
                return tmppoint - (DebitAvant == null ? 0 : DebitAvant._C_N_Point);

        }

        /// <summary>
        /// Adds Point to the stored balance directly, without setting _Modifier; a negative value
        /// lowers it.
        /// </summary>
        public void SetTempPoint(int Point)
        {
            _C_N_Point += Point;
        }

        public bool IsPointFlottantValide(DateTime DatePoint, DateTime DateVte)
        {

            if (TypeCarte.OptionCarte is TPoint)
            {
                if (((TPoint)TypeCarte.OptionCarte).PointFlottant)
                {
                    // The window starts on day 1 of the sale's month, moved back
                    // NMoisPointFlottant months: with 3, a sale in month M accepts points created
                    // on or after day 1 of month M-3. Times of day are ignored.
                    DateTime Retour = new DateTime(DateVte.Year, DateVte.Month, 1).AddMonths(-((TPoint)TypeCarte.OptionCarte).NMoisPointFlottant);
                    return (DatePoint.Date >= Retour.Date);
                }
            }
            // When the option is not a TPoint with PointFlottant, every entry counts as valid.
            return true;
        }
    }
}
