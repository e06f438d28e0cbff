/*
 * Represents one voucher row together with an owned code object and currency list, and turns it
 * into database instructions. Factory methods load a voucher by number or by code text through the
 * given reader. InstructionWrite writes the code first and nests the voucher's own instruction
 * under it when the code produces one. It then drops the n_retour column unless SetN_Retour
 * changed it. SetCarte derives the member link from a card and its member, and every setter raises
 * _Modifier only on a real change.
 */
namespace GestionBase.ClassWrite
{
    using RepCommon;
    using RepGestionBase.Replication;
    using RepGestionSQL;
    using System;

    public class TBon : TClassWrite
    {
        /// <summary>
        /// Owned code object; its instructions lead the batch that InstructionWrite builds.
        /// </summary>
        [NonWrited]
        private BCode _Code = new BCode();
        internal int _C_Flag = 0;
        internal string _C_Libelle;
        internal string _C_No_Code;
        /// <summary>
        /// These link fields start as the "%nil%" marker, which SetCarte also puts back into
        /// No_Membre when no readable card member is available.
        /// </summary>
        internal string _C_No_LigVte = "%nil%";
        internal string _C_No_Membre = "%nil%";
        internal string _C_No_ModReg = "%nil%";
        internal string _C_No_Monnaies;
        internal string _C_No_Si_EntCdeCli = "%nil%";
        internal int _C_N_Retour = 0;
        internal int _C_Quarantaine = 0;
        internal decimal _C_Montant;
        /// <summary>
        /// Dates start at DateTime.MinValue, since the fields are not nullable.
        /// </summary>
        internal DateTime _C_Date_Emis = DateTime.MinValue;
        internal DateTime _C_Date_Retour = DateTime.MinValue;
        internal DateTime _C_Date_Validite = DateTime.MinValue;
        internal int _C_Type_Bon;
        internal string _I_No_Bon = "";
        /// <summary>
        /// Currency list owned by the voucher; the constructor sets its alias and the alias of its
        /// parités before any read.
        /// </summary>
        [NonWrited]
        private LMonnaies _Monnaies = new LMonnaies();
        /// <summary>
        /// Only SetN_Retour sets this, and only when the count actually changes. Nothing here
        /// clears it, so once set, every later InstructionWrite keeps n_retour.
        /// </summary>
        private bool _N_Retour = false;

        /// <summary>
        /// Sets the aliases mbon, pbon and cbon on the nested currency list, its parités and the
        /// code object.
        /// </summary>
        public TBon()
        {
            this._Monnaies.AliasTable = "mbon";
            this._Monnaies.Parites.AliasTable = "pbon";
            this._Code.AliasTable = "cbon";
        }

        public static TBon CreateOnBon(string No_Bon, SQLDirectReader Source)
        {
            TBon bon = new TBon();
            bon.Traitment = Source;
            // The number is quoted as text and escaped, so a'b gives the filter bon.no_bon =
            // 'a''b'.
            bon.Read("bon.no_bon = '" + EscapeLiteral(No_Bon) + "'");
            return bon;
        }

        public static TBon CreateOnCode(string Code, SQLDirectReader Source)
        {
            TBon bon = new TBon();
            bon.Traitment = Source;
            // The code is matched through a subquery on the code table with type 9; string.Format
            // renders 9 inside quotes, so the type is compared as the text '9'.
            bon.Read(string.Format("bon.no_code  = (SELECT no_code FROM code WHERE code = '{0}' AND type = '{1}')", EscapeLiteral(Code), 9));
            return bon;
        }

        /// <summary>
        /// Doubles single quotes and maps null to an empty literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        public override Instructions InstructionWrite()
        {
            base.AutoClean();
            Instructions target = new Instructions();
            target.Add(this._Code.InstructionWrite());
            // If the code produced instructions, the voucher's write is appended to the first code
            // instruction's own list, otherwise it stands alone: a code yielding [C] gives [C
            // containing bon], and a code yielding nothing gives [bon].
            if (target.Count > 0)
            {
                target[0].Instructions.Add(base.InstructionWrite());
            }
            else
            {
                target.Add(base.InstructionWrite());
            }
            // Removes the n_retour field from base.Instruction after it was placed in the batch,
            // so n_retour stays among the written fields only when SetN_Retour changed it.
            // base.Instruction must be an InstructionIU here, or the cast throws.
            if ((base.Instruction != null) && !this._N_Retour)
            {
                Field field = ((InstructionIU) base.Instruction).Fields.ReturnObject("n_retour");
                if (field != null)
                {
                    ((InstructionIU) base.Instruction).Fields.Remove(field);
                }
            }
            return target;
        }

        /// <summary>
        /// A readable card with a readable member sets the member's No_Interne. A readable card
        /// without one, or no readable card at all, sets "%nil%". The field is written directly, so
        /// this method raises _Modifier itself.
        /// </summary>
        public void SetCarte(LCarte Carte)
        {
            if ((Carte != null) && Carte.ReadOk())
            {
                if ((Carte.Membre != null) && Carte.Membre.ReadOk())
                {
                    if (this._C_No_Membre != Carte.Membre.No_Interne)
                    {
                        this._C_No_Membre = Carte.Membre.No_Interne;
                        this._Modifier = true;
                    }
                }
                else if (this._C_No_Membre != "%nil%")
                {
                    this._C_No_Membre = "%nil%";
                    this._Modifier = true;
                }
            }
            else if (this._C_No_Membre != "%nil%")
            {
                this._C_No_Membre = "%nil%";
                this._Modifier = true;
            }
        }

        /// <summary>
        /// The only way to change the return count; along with _Modifier it sets _N_Retour so that
        /// InstructionWrite keeps the n_retour column. Passing the current value changes nothing.
        /// </summary>
        public void SetN_Retour(int N_Retour)
        {
            if (this._C_N_Retour != N_Retour)
            {
                this._C_N_Retour = N_Retour;
                this._Modifier = true;
                this._N_Retour = true;
            }
        }

        public string Libelle
        {
            get
            {
                return this._C_Libelle;
            }
            set
            {
                if (this._C_Libelle != value)
                {
                    this._C_Libelle = value;
                    this._Modifier = true;
                }
            }
        }

        public string No_LigVte
        {
            get
            {
                return this._C_No_LigVte;
            }
            set
            {
                if (this._C_No_LigVte != value)
                {
                    this._C_No_LigVte = value;
                    this._Modifier = true;
                }
            }
        }

        public string No_Si_EntCdeCli
        {
            get
            {
                return this._C_No_Si_EntCdeCli;
            }
            set
            {
                if (this._C_No_Si_EntCdeCli != value)
                {
                    this._C_No_Si_EntCdeCli = value;
                    this._Modifier = true;
                }
            }
        }

        public string No_ModReg
        {
            get
            {
                return this._C_No_ModReg;
            }
            set
            {
                if (this._C_No_ModReg != value)
                {
                    this._C_No_ModReg = value;
                    this._Modifier = true;
                }
            }
        }

        public BCode Code
        {
            get
            {
                return this._Code;
            }
        }

        public string No_Code
        {
            get
            {
                return this._C_No_Code;
            }
            set
            {
                if (this._C_No_Code != value)
                {
                    this._C_No_Code = value;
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

        public string No_Membre
        {
            get
            {
                return this._C_No_Membre;
            }
            set
            {
                if (this._C_No_Membre != value)
                {
                    this._C_No_Membre = value;
                    this._Modifier = true;
                }
            }
        }

        public DateTime Date_Emis
        {
            get
            {
                return this._C_Date_Emis;
            }
            set
            {
                if (this._C_Date_Emis != value)
                {
                    this._C_Date_Emis = value;
                    this._Modifier = true;
                }
            }
        }

        public DateTime Date_Retour
        {
            get
            {
                return this._C_Date_Retour;
            }
            set
            {
                if (this._C_Date_Retour != value)
                {
                    this._C_Date_Retour = value;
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

        /// <summary>
        /// Stored as int and cast back, so an undefined TType_Bon value round-trips as its number.
        /// </summary>
        public TType_Bon Type_Bon
        {
            get
            {
                return (TType_Bon) this._C_Type_Bon;
            }
            set
            {
                if (this._C_Type_Bon != (int) value)
                {
                    this._C_Type_Bon = (int) value;
                    this._Modifier = true;
                }
            }
        }

        /// <summary>
        /// Read-only, so callers have to go through SetN_Retour to change it.
        /// </summary>
        public int N_Retour
        {
            get
            {
                return this._C_N_Retour;
            }
        }

        public int Flag
        {
            get
            {
                return this._C_Flag;
            }
            set
            {
                if (this._C_Flag != value)
                {
                    this._C_Flag = value;
                    this._Modifier = true;
                }
            }
        }

        public RepCommon.TypeQuarantaine Quarantaine
        {
            get
            {
                return (RepCommon.TypeQuarantaine)this._C_Quarantaine;
            }
            set
            {
                if (this._C_Quarantaine != (int)value)
                {
                    this._C_Quarantaine = (int)value;
                    this._Modifier = true;
                }
            }
        }

        public LMonnaies Monnaies
        {
            get
            {
                return this._Monnaies;
            }
        }

        public DateTime Date_Validite
        {
            get
            {
                return this._C_Date_Validite;
            }
            set
            {
                if (this._C_Date_Validite != value)
                {
                    this._C_Date_Validite = value;
                    this._Modifier = true;
                }
            }
        }
    }
}
