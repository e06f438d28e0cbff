/*
 * Holds a point count tied to a sale line number, with setters that set _Modifier only on a real
 * change, and declares TLigVteCdeClis as a plain collection of TLigVteCdeCli.
 */
using RepCommon;
using RepCommon.TInstruction;
using RepGestionBase.Replication;

namespace GestionBase.ClassWrite
{
    public class TCartePointFlottant : TClassWrite
    {
        /// <summary>
        /// Starts empty, and no member of this class assigns it.
        /// </summary>
        internal string _I_No_CartePointFlottant = "";
        internal string _C_No_LigVte = "";
        internal int _C_Point = 0;

        public TCartePointFlottant() { }

        public string No_LigVte
        {
            get { return _C_No_LigVte; }
            set
            {
                if (_C_No_LigVte != value)
                {
                    _C_No_LigVte = value;
                    _Modifier = true;
                }
            }
        }

        public int Point
        {
            get { return _C_Point; }
            set
            {
                if (_C_Point != value)
                {
                    _C_Point = value;
                    _Modifier = true;
                }
            }
        }
    }

    public class TLigVteCdeClis : TClassWrites<TLigVteCdeCli> { }
}
