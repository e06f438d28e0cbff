/*
 * Defines the columns of a customer family, with setters that set _Modifier only on a real change.
 * _C_Flag is also a bit field. Bit 0 is the account type read by TCompte, and bits 1 to 4 are the
 * client type read by TClient, and both share storage with the raw Flag property. The six totals
 * are read-only, and InstructionWrite removes them from insert and update instructions, so this
 * object never writes them.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionSQL;
using RepGestionBase;
using RepGestionBase.Replication;

namespace GestionBase.ClassWrite.StuctureTable
{
    public abstract class AFamilleClient : TClassWrite
    {
        internal string _I_No_FamilleClient = "";
        internal string _C_No_Magasin;
        internal string _C_No_Adresses;
        internal string _C_No_SecteurCom = "%nil%";
        internal DateTime _C_Date_Create = DateTime.MinValue;
        [NonWrited]
        internal TAdresses _Adresses = new TAdresses();
        internal int _C_Quarantaine = 0;
        internal int _C_Flag = 0;
        internal decimal _C_TotalAvoir = 0M;
        internal decimal _C_TotalCredit = 0M;
        internal decimal _C_TotalArrhes = 0M;
        internal decimal _C_TotalAcompte = 0M;
        internal decimal _C_TotalBonCad = 0M;
        internal decimal _C_TotalChCad = 0M;

        public decimal TotalAvoir { get { return _C_TotalAvoir; } }
        public decimal TotalCredit { get { return _C_TotalCredit; } }
        public decimal TotalArrhes { get { return _C_TotalArrhes; } }
        public decimal TotalAcompte { get { return _C_TotalAcompte; } }
        public decimal TotalBonCad { get { return _C_TotalBonCad; } }
        public decimal TotalChCad { get { return _C_TotalChCad; } }

        public RepCommon.TypeQuarantaine Quarantaine
        {
            get { return (RepCommon.TypeQuarantaine)_C_Quarantaine; }
            set
            {
                if ((int)value != _C_Quarantaine)
                {
                    _C_Quarantaine = (int)value;
                    _Modifier = true;
                }
            }
        }

        public string No_Adresses
        {
            get { return _C_No_Adresses; }
            set
            {
                if (_C_No_Adresses != value)
                {
                    _C_No_Adresses = value;
                    _Modifier = true;
                }
            }
        }

        public string No_SecteurCom
        {
            get { return _C_No_SecteurCom; }
            set
            {
                if (_C_No_SecteurCom != value)
                {
                    _C_No_SecteurCom = value;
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
        /// Bit 0 of _C_Flag. The setter clears it with &amp; -2, which keeps every other bit, and
        /// adds the value: with Flag 7, setting 0 gives 6.
        /// </summary>
        public RepCommon.TypeCompte TCompte
        {
            get
            {
                return (RepCommon.TypeCompte)(_C_Flag & 1);
            }
            set
            {
                if ((_C_Flag & 1) != (int)value)
                {
                    _C_Flag = (_C_Flag & -2) + (int)value;
                    _Modifier = true;
                }
            }
        }

        public string No_Magasin
        {
            get { return _C_No_Magasin; }
            set
            {
                // Compared and stored lowercased, so MAG1 over mag1 is not a change; a null value
                // throws NullReferenceException from ToLower.
                if (_C_No_Magasin != value.ToLower())
                {
                    _C_No_Magasin = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public DateTime Date_Create
        {
            get { return _C_Date_Create; }
            set
            {
                if (_C_Date_Create != value)
                {
                    _C_Date_Create = value;
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Correspond à la cible du client voir <see cref="TypeClient"/>
        /// </summary>
        public RepCommon.TypeClient TClient
        {
            get
            {
                // Mask 30 keeps bits 1 to 4. The setter clears them with & -31 and adds the value:
                // with Flag 7 and a value of 8, (7 & -31) + 8 = 9, and bit 0 (TCompte) stays set.
                return (RepCommon.TypeClient)(_C_Flag & 30);
            }
            set
            {
                if ((_C_Flag & 30) != (int)value)
                {
                    _C_Flag = (_C_Flag & -31) + (int)value;
                    _Modifier = true;
                }
            }
        }

        public TAdresses Adresses { get { return _Adresses; } }

        public string No_FamilleClient { get { return _I_No_FamilleClient; } }


        public override RepGestionBase.Replication.Instructions InstructionWrite()
        {
            // After the base call, if the current Instruction is an InstructionIU, the six total
            // columns are removed from it; other instruction kinds stay as built, and the base
            // result is returned.
            var Retour = base.InstructionWrite();
            if (Instruction != null && Instruction is InstructionIU)
            {
                InstructionIU instr = (InstructionIU)Instruction;
                instr.Fields.Remove(instr.Fields.ReturnObject("totalavoir"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalcredit"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalarrhes"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalacompte"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalboncad"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalchcad"));
            }
            return Retour;
        }
    }
}
