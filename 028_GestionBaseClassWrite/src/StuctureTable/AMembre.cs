/*
 * Defines the columns of a member record, with setters that set _Modifier only on a real change.
 * Most string setters lowercase their value before comparing, so edits that only change case are
 * not changes. Bit 0 of _C_Flag carries TypeMailingMembre. InstructionWrite trims the built
 * instruction: the six totals are never written, and the password column is written on inserts but
 * on other instructions only when ModifMotDePasse is true.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet.API;

namespace GestionBase.ClassWrite.StuctureTable
{
    public abstract class AMembre : TClassWrite
    {
        internal string _I_No_Membre = "";
        internal string _C_No_FamilleClient;
        internal string _C_Ident = "";
        internal string _C_Nom = "";
        internal string _C_Prenom = "";
        internal string _C_Tel1 = "";
        internal string _C_Tel2 = "";
        internal int _C_Sexe = 0;
        internal string _C_Mail = "";
        internal int _C_JJ1 = 0;
        internal int _C_JJ2 = 0;
        internal int _C_JJ3 = 0;
        internal int _C_MM1 = 0;
        internal int _C_MM2 = 0;
        internal int _C_MM3 = 0;
        internal int _C_AA1 = 0;
        internal int _C_AA2 = 0;
        internal int _C_AA3 = 0;
        internal int _C_Crit1 = 0;
        internal int _C_Crit2 = 0;
        internal int _C_Crit3 = 0;
        internal string _C_Memo = "";
        internal string _C_MotDePasse = "";
        /// <summary>
        /// Members start as heads; LCartes.CreateToFamilleClient reads only cards of members whose
        /// chef column is 'true'.
        /// </summary>
        internal bool _C_Chef = true;
        internal int _C_Flag = 0;
        internal string _C_No_SequencePhoto = "%nil%";
        internal decimal _C_TotalAvoir = 0M;
        internal decimal _C_TotalCredit = 0M;
        internal decimal _C_TotalArrhes = 0M;
        internal decimal _C_TotalAcompte = 0M;
        internal decimal _C_TotalBonCad = 0M;
        internal decimal _C_TotalChCad = 0M;

        /// <summary>
        /// Must be true when writing for a non-insert instruction to keep motdepasse; nothing in
        /// this class sets it back to false.
        /// </summary>
        private bool _ModifMotDePasse = false;
        public bool ModifMotDePasse
        {
            get { return _ModifMotDePasse; }
            set { _ModifMotDePasse = value; }
        } 

        /// <summary>
        /// Read-only here; InstructionWrite removes their columns, so the values read are never
        /// written back.
        /// </summary>
        public decimal TotalAvoir { get { return _C_TotalAvoir; } }
        public decimal TotalCredit { get { return _C_TotalCredit; } }
        public decimal TotalArrhes { get { return _C_TotalArrhes; } }
        public decimal TotalAcompte { get { return _C_TotalAcompte; } }
        public decimal TotalBonCad { get { return _C_TotalBonCad; } }
        public decimal TotalChCad { get { return _C_TotalChCad; } }

        public RepCommon.TypeMailingMembre TypeMailingMembre
        {
            get
            {
                return (RepCommon.TypeMailingMembre)(_C_Flag & 1);
            }
            set
            {
                if ((_C_Flag & 1) != (int)value)
                {
                    // Clears bit 0 with & -2 and adds the value: setting 1 on Flag 4 gives 5, and
                    // the other bits stay the same.
                    _C_Flag = (_C_Flag & -2) + (int)value;
                    _Modifier = true;
                }
            }
        }

        public string No_SequencePhoto
        {
            get { return _C_No_SequencePhoto; }
            set
            {
                if (_C_No_SequencePhoto != value)
                {
                    _C_No_SequencePhoto = value;
                    _Modifier = true;
                }
            }
        }

        public string No_FamilleClient
        {
            get { return _C_No_FamilleClient; }
            set
            {
                // Lowercases like the text properties below; a null value throws
                // NullReferenceException from ToLower, so use an empty string to clear it.
                if (_C_No_FamilleClient != value.ToLower())
                {
                    _C_No_FamilleClient = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public string Ident
        {
            get { return _C_Ident; }
            set
            {
                // Comparison uses the lowercased value: setting ABC over abc changes nothing and
                // leaves _Modifier as it was.
                if (_C_Ident != value.ToLower())
                {
                    _C_Ident = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public string Nom
        {
            get { return _C_Nom; }
            set
            {
                if (_C_Nom != value.ToLower())
                {
                    _C_Nom = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public string Prenom
        {
            get { return _C_Prenom; }
            set
            {
                if (_C_Prenom != value.ToLower())
                {
                    _C_Prenom = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public string Tel1
        {
            get { return _C_Tel1; }
            set
            {
                if (_C_Tel1 != value.ToLower())
                {
                    _C_Tel1 = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public string Tel2
        {
            get { return _C_Tel2; }
            set
            {
                if (_C_Tel2 != value.ToLower())
                {
                    _C_Tel2 = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public RepCommon.Sexe Sexe
        {
            // Stored as the enum's integer; any cast integer is accepted without a range check.
            get { return (RepCommon.Sexe)_C_Sexe; }
            set
            {
                if ((int)value != _C_Sexe)
                {
                    _C_Sexe = (int)value;
                    _Modifier = true;
                }
            }
        }

        public string Mail
        {
            get { return _C_Mail; }
            set
            {
                if (_C_Mail != value.ToLower())
                {
                    _C_Mail = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public string MotDePasse
        {
            get { return _C_MotDePasse; }
            set
            {
                // Lowercased like the other text fields. Changing it sets _Modifier, but a
                // non-insert write keeps the column only when ModifMotDePasse is true.
                if (_C_MotDePasse != value.ToLower())
                {
                    _C_MotDePasse = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// The JJ, MM and AA triples and Crit1 to Crit3 are plain integers with no range check; any
        /// value, including 0, is stored.
        /// </summary>
        public int JJ1
        {
            get { return _C_JJ1; }
            set
            {
                if (_C_JJ1 != value)
                {
                    _C_JJ1 = value;
                    _Modifier = true;
                }
            }
        }

        public int JJ2
        {
            get { return _C_JJ2; }
            set
            {
                if (_C_JJ2 != value)
                {
                    _C_JJ2 = value;
                    _Modifier = true;
                }
            }
        }

        public int JJ3
        {
            get { return _C_JJ3; }
            set
            {
                if (_C_JJ3 != value)
                {
                    _C_JJ3 = value;
                    _Modifier = true;
                }
            }
        }

        public int MM1
        {
            get { return _C_MM1; }
            set
            {
                if (_C_MM1 != value)
                {
                    _C_MM1 = value;
                    _Modifier = true;
                }
            }
        }

        public int MM2
        {
            get { return _C_MM2; }
            set
            {
                if (_C_MM2 != value)
                {
                    _C_MM2 = value;
                    _Modifier = true;
                }
            }
        }
        public int MM3
        {
            get { return _C_MM3; }
            set
            {
                if (_C_MM3 != value)
                {
                    _C_MM3 = value;
                    _Modifier = true;
                }
            }
        }

        public int AA1
        {
            get { return _C_AA1; }
            set
            {
                if (_C_AA1 != value)
                {
                    _C_AA1 = value;
                    _Modifier = true;
                }
            }
        }

        public int AA2
        {
            get { return _C_AA2; }
            set
            {
                if (_C_AA2 != value)
                {
                    _C_AA2 = value;
                    _Modifier = true;
                }
            }
        }

        public int AA3
        {
            get { return _C_AA3; }
            set
            {
                if (_C_AA3 != value)
                {
                    _C_AA3 = value;
                    _Modifier = true;
                }
            }
        }

        public int Crit1
        {
            get { return _C_Crit1; }
            set
            {
                if (_C_Crit1 != value)
                {
                    _C_Crit1 = value;
                    _Modifier = true;
                }
            }
        }

        public int Crit2
        {
            get { return _C_Crit2; }
            set
            {
                if (_C_Crit2 != value)
                {
                    _C_Crit2 = value;
                    _Modifier = true;
                }
            }
        }

        public int Crit3
        {
            get { return _C_Crit3; }
            set
            {
                if (_C_Crit3 != value)
                {
                    _C_Crit3 = value;
                    _Modifier = true;
                }
            }
        }

        public string Memo
        {
            get { return _C_Memo; }
            set
            {
                // Lowercased before comparing, like the other text fields, so a null value throws
                // from ToLower.
                if (_C_Memo != value.ToLower())
                {
                    _C_Memo = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public bool Chef
        {
            get { return _C_Chef; }
            set
            {
                if (_C_Chef != value)
                {
                    _C_Chef = value;
                    _Modifier = true;
                }
            }
        }

        public string No_Membre { get { return _I_No_Membre; } }

        public AMembre()
        { }

      

        public override void AutoFields(Fields fields)
        {
            base.AutoFields(fields);
        }

        public override Instructions InstructionWrite()
        {
            // Works on the current Instruction after the base call and returns the base result.
            // Only an InstructionIU is trimmed: the six totals always go, and motdepasse goes as
            // well for anything other than an InstructionInsert unless ModifMotDePasse is set.
            var tmp = base.InstructionWrite();
            if (Instruction != null && Instruction is InstructionIU)
            {
                InstructionIU instr = (InstructionIU)Instruction;
                instr.Fields.Remove(instr.Fields.ReturnObject("totalavoir"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalcredit"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalarrhes"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalacompte"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalboncad"));
                instr.Fields.Remove(instr.Fields.ReturnObject("totalchcad"));

                // Inserts keep motdepasse, so a new member is written with its password whatever
                // ModifMotDePasse holds.
                if (Instruction is InstructionInsert)
                { }
                else
                {
                    if (!_ModifMotDePasse)
                        instr.Fields.Remove(instr.Fields.ReturnObject("motdepasse"));
                }
            }
            return tmp;
        }
    }
}
