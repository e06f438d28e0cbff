using System;
using RepCommon;
using RepGestionBase.Replication;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Codes barres d'une carte.
    /// </summary>
    public class TCodeCartes : TClassWrites<TCodeCarte>
    {
    }

    /// <summary>
    /// Lien entre une carte et un code barre (écrit avec lui).
    /// </summary>
    public class TCodeCarte : TClassWrite
    {
        internal string _I_No_CodeCarte = "";
        internal string _C_No_Carte = "%nil%";
        internal string _C_No_Code = "%nil%";
        internal BCode _Code = new BCode();

        public TCodeCarte()
        {
            _Code.AliasTable = "ccode";
        }

        public string No_Carte
        {
            get { return _C_No_Carte; }
            set
            {
                if (_C_No_Carte != value)
                {
                    _C_No_Carte = value;
                    _Modifier = true;
                }
            }
        }

        public string No_Code
        {
            get { return _C_No_Code; }
            set
            {
                if (_C_No_Code != value)
                {
                    _C_No_Code = value;
                    _Modifier = true;
                }
            }
        }

        public BCode Code { get { return _Code; } }

        /// <summary>
        /// Un lien nouveau est toujours écrit.
        /// </summary>
        public override bool IsCreateInstruction()
        {
            return base.IsCreateInstruction() || !ReadOk();
        }
    }

    /// <summary>
    /// Magasins où un type de carte est valable (table de liaison cartemagasin).
    /// </summary>
    public class TCarteMagasins : TClassWrites<TCarteMagasin>
    {
        public bool MagasinExist(string No_Magasin)
        {
            foreach (TCarteMagasin m in this)
                if (m.No_Interne == No_Magasin)
                    return true;
            return false;
        }
    }

    /// <summary>
    /// Un magasin d'un type de carte ; les liens sont réécrits en entier par le type de carte.
    /// </summary>
    public class TCarteMagasin : TClassWrite
    {
        internal string _C_No_TypeCarte = "";
        internal string _I_No_Magasin = "";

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

        public string No_Magasin
        {
            get { return _I_No_Magasin; }
            set
            {
                if (_I_No_Magasin != value)
                {
                    _I_No_Magasin = value;
                    _Modifier = true;
                }
            }
        }

        public override Instructions InstructionWrite()
        {
            AutoClean();
            Instructions L = new Instructions();
            _Instruction = new InstInsLien(GetNameTable(), new Field("No_TypeCarte", _C_No_TypeCarte), new Field("No_Magasin", _I_No_Magasin));
            L.Add(_Instruction);
            return L;
        }
    }
}
