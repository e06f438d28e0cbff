/*
 * Holds one cash-drawer row: a starting float, a sale header number, a currency number and a cash
 * handover amount. Each property setter writes its field and raises the inherited _Modifier flag
 * only when the new value differs. Assigning an equal value therefore leaves the object
 * unmodified. _I_No_GestionCaisse has no property and no code here reads or writes it.
 */
namespace GestionBase.ClassWrite
{
    using RepGestionBase.Replication;

    public class LGestionCaisse : TClassWrite
    {
        /// <summary>
        /// Fields start at zero and empty strings, so setting a property to one of these defaults
        /// on a fresh object does not flag a change.
        /// </summary>
        internal decimal _C_FondCaisse = 0M;
        internal string _C_No_EntVte = "";
        internal string _C_No_Monnaies = "";
        internal decimal _C_RemiseEspece = 0M;
        internal string _I_No_GestionCaisse = "";

        public decimal FondCaisse
        {
            get
            {
                return this._C_FondCaisse;
            }
            set
            {
                // Decimal equality compares values, so assigning 10.00 over a stored 10.0 is not a
                // change and does not raise _Modifier.
                if (this._C_FondCaisse != value)
                {
                    this._C_FondCaisse = value;
                    this._Modifier = true;
                }
            }
        }

        public string No_EntVte
        {
            get
            {
                return this._C_No_EntVte;
            }
            set
            {
                if (this._C_No_EntVte != value)
                {
                    this._C_No_EntVte = value;
                    this._Modifier = true;
                }
            }
        }

        public string No_Monnaies
        {
            get
            {
                return this._C_No_Monnaies;
            }
            set
            {
                if (this._C_No_Monnaies != value)
                {
                    this._C_No_Monnaies = value;
                    this._Modifier = true;
                }
            }
        }

        public decimal RemiseEspece
        {
            get
            {
                return this._C_RemiseEspece;
            }
            set
            {
                if (this._C_RemiseEspece != value)
                {
                    this._C_RemiseEspece = value;
                    this._Modifier = true;
                }
            }
        }
    }
}
