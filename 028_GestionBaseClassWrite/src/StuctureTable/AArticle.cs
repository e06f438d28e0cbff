/*
 * Abstract rows of the article, code and pays tables, each column held in an internal field behind
 * a property. Every setter writes its field and sets _Modifier only when the new value differs, so
 * reassigning an unchanged value leaves the row unmarked for writing. Reference columns start at
 * the literal "%nil%", while text columns start empty and numbers at zero. ACode also overrides
 * two TClassWrite methods to control when a row is written as a create and when the number mask
 * applies.
 */
using System;
using RepCommon;

namespace GestionBase.ClassWrite.StuctureTable
{
    /// <summary>
    /// Table article : un modèle critère dans une taille, pour un magasin (stock, prix d'achat).
    /// </summary>
    public abstract class AArticle : TClassWrite
    {
        internal string _I_No_Article = "";
        internal string _C_No_Critmod = "%nil%";
        internal string _C_No_LibTaille = "%nil%";
        internal string _C_No_Magasin = "%nil%";
        internal int _C_Stock = 0;
        internal decimal _C_PVA = 0;
        internal int _C_Quarantaine = 0;

        public string No_Critmod
        {
            get { return _C_No_Critmod; }
            set
            {
                // Example: with _C_No_Critmod holding "12", assigning "12" changes nothing, while
                // assigning "13" stores it and marks the row modified.
                if (_C_No_Critmod != value)
                {
                    _C_No_Critmod = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// A second spelling of No_Critmod that goes through that property, so both names read and
        /// write the same field and share its change test.
        /// </summary>
        public string No_CritMod
        {
            get { return No_Critmod; }
            set { No_Critmod = value; }
        }

        public string No_LibTaille
        {
            get { return _C_No_LibTaille; }
            set
            {
                if (_C_No_LibTaille != value)
                {
                    _C_No_LibTaille = value;
                    _Modifier = true;
                }
            }
        }

        public string No_Magasin
        {
            get { return _C_No_Magasin; }
            set
            {
                if (_C_No_Magasin != value)
                {
                    _C_No_Magasin = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Stock du magasin.
        /// </summary>
        public int Stock
        {
            get { return _C_Stock; }
            set
            {
                // Example: with a stock of 5, setting 5 leaves _Modifier as it was; setting 4
                // stores 4 and marks the row.
                if (_C_Stock != value)
                {
                    _C_Stock = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Prix d'achat.
        /// </summary>
        public decimal PVA
        {
            get { return _C_PVA; }
            set
            {
                if (_C_PVA != value)
                {
                    _C_PVA = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// The enum is kept as its int value and the setter compares the casts, so the row is
        /// marked only when the numeric value changes.
        /// </summary>
        public TypeQuarantaine Quarantaine
        {
            get { return (TypeQuarantaine)_C_Quarantaine; }
            set
            {
                if (_C_Quarantaine != (int)value)
                {
                    _C_Quarantaine = (int)value;
                    _Modifier = true;
                }
            }
        }
    }

    /// <summary>
    /// Table code : un code barre et son type (code de membre, de carte prépayée, d'article...).
    /// </summary>
    public abstract class ACode : TClassWrite
    {
        internal string _I_No_Code = "";
        internal string _C_Code = "";
        internal int _C_Type = 0;

        public string Code
        {
            get { return _C_Code; }
            set
            {
                if (_C_Code != value)
                {
                    _C_Code = value;
                    _Modifier = true;
                }
            }
        }

        public RepCommon.TInstruction.TTypeDeCode Type
        {
            get { return (RepCommon.TInstruction.TTypeDeCode)_C_Type; }
            set
            {
                if (_C_Type != (int)value)
                {
                    _C_Type = (int)value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Un code nouveau est toujours écrit ; son numéro est calculé par le masque s'il est vide.
        /// </summary>
        public override bool IsCreateInstruction()
        {
            // True when the base asks for a create or when no row was read, so a code built in
            // memory is always emitted as a create rather than an update.
            return base.IsCreateInstruction() || !ReadOk();
        }

        public override RepGestionBase.Replication.Instructions InstructionWrite()
        {
            // The auto-calculation settings are saved here so they can be put back once the write
            // is built.
            RepGestionBase.Replication.AutoCalCul[] auto = _AutoCalCul;
            // A code that is already given (neither empty nor Nil) is written as it stands:
            // clearing _AutoCalCul for this one write keeps the base from computing a number for
            // it, while an empty code keeps the mask.
            if (!string.IsNullOrEmpty(_C_Code) && _C_Code != Nil)
                _AutoCalCul = null;
            try
            {
                return base.InstructionWrite();
            }
            finally
            {
                // Restored in finally, so the settings are back in place for the next write even
                // when the base write throws.
                _AutoCalCul = auto;
            }
        }
    }

    /// <summary>
    /// Table pays (avec sa province).
    /// </summary>
    public abstract class APays : TClassWrite
    {
        internal string _I_No_Pays = "";
        internal string _C_Pays = "";
        internal string _C_Province = "";

        public string Pays
        {
            get { return _C_Pays; }
            set
            {
                if (_C_Pays != value)
                {
                    _C_Pays = value;
                    _Modifier = true;
                }
            }
        }

        public string Province
        {
            get { return _C_Province; }
            set
            {
                if (_C_Province != value)
                {
                    _C_Province = value;
                    _Modifier = true;
                }
            }
        }
    }
}
