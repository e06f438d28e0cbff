/*
 * Sales objective record holding a store number, a sale date and an expected turnover, either read
 * from the objective table through a SQLDirectReader or composed in memory from given values.
 */
using System;
using GestionBase.ClassWrite.StuctureTable;
using System.Runtime.Serialization.Formatters.Binary;
using RepGestionSQL;
using Microsoft.Win32;
using RepCommon;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Objectif
    /// </summary>
    public class TObjectif : TClassWrite
    {
        internal string _I_No_Objectif = "";

        internal string _C_No_Magasin;
        /// <summary>
        /// Each setter raises _Modifier only when the value actually changes, so assigning the
        /// current value leaves the record unmodified.
        /// </summary>
        public string No_Magasin { get { return _C_No_Magasin; } set { if (_C_No_Magasin != value) { _C_No_Magasin = value; _Modifier = true; } } }

        internal DateTime _C_Date_Vte;
        public DateTime Date_Vte { get { return _C_Date_Vte; } set { if (_C_Date_Vte != value) { _C_Date_Vte = value; _Modifier = true; } } }

        internal decimal _C_Ca_Prev;
        public decimal Ca_Prev { get { return _C_Ca_Prev; } set { if (_C_Ca_Prev != value) { _C_Ca_Prev = value; _Modifier = true; } } }

        /// <summary>
        /// Assembler les informations d'une Objectif à partir d'un numero
        /// </summary>
        /// <param name="No_Objectif">Le numéro à retourner</param>
        /// <param name="Source">La source</param>
        public static TObjectif CreateObjectif(string No_Objectif, SQLDirectReader Source)
        {
            TObjectif LO = new TObjectif();
            LO.Traitment = Source;
            // A null number is read as empty, and single quotes are doubled before the condition
            // is built.
            LO.Read("objectif.no_objectif = '" + (No_Objectif ?? "").Replace("'", "''") + "'");
            return LO;
        }

        /// <summary>
        /// Compose un objectif
        /// </summary>
        public static TObjectif CreateObjectif(string No_Objectif, string No_Magasin, DateTime Date_Vte, decimal Ca_Prev)
        {
            // The initializer writes the backing fields directly, bypassing the setters, so these
            // assignments do not set _Modifier.
            TObjectif LO = new TObjectif()
            {
                _I_No_Objectif = No_Objectif,
                _C_No_Magasin = No_Magasin,
                _C_Date_Vte = Date_Vte,
                _C_Ca_Prev = Ca_Prev
            };
            return LO;
        }
    }
}
