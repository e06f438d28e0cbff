/*
 * Holds a settlement number, a sale header number and an amount for one row, with setters that
 * raise the inherited _Modifier flag only on a real change.
 */
namespace GestionBase.ClassWrite
{
    using RepGestionBase.Replication;

    public class LRemiseAveugle : TClassWrite
    {
        /// <summary>
        /// Unlike the identifier field, these fields start unset: both strings are null and the
        /// amount is zero until read or assigned.
        /// </summary>
        internal string _C_No_Reglement;
        internal string _C_No_EntVte;
        internal decimal _C_Montant;
        internal string _I_No_RemiseAveugle = "";

        public string No_Reglement
        {
            get
            {
                return this._C_No_Reglement;
            }
            set
            {
                // String inequality compares by value, so assigning an equal string held in a
                // different instance does not flag a change; neither does assigning null over
                // null.
                if (this._C_No_Reglement != value)
                {
                    this._C_No_Reglement = value;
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

        public decimal Montant
        {
            get
            {
                return this._C_Montant;
            }
            set
            {
                if (this._C_Montant != value)
                {
                    this._C_Montant = value;
                    this._Modifier = true;
                }
            }
        }
    }
}
