/*
 * Links a sale line to a customer-order number and writes that link through a dedicated
 * InstMajCdeCli instruction instead of the inherited write.
 */
namespace GestionBase.ClassWrite
{
    using RepGestionBase.Replication;

    public class TLigVteCdeCli : TClassWrite
    {
        internal string _C_No_LigVte = "";
        internal string _I_No_Si_EntCdeCli = "";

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
                    this._Modifier = true;
                    this._C_No_LigVte = value;
                }
            }
        }

        public string No_Si_EntCdeCli
        {
            get
            {
                // This property wraps the _I_ field, while No_LigVte wraps a _C_ field.
                return this._I_No_Si_EntCdeCli;
            }
            set
            {
                if (this._I_No_Si_EntCdeCli != value)
                {
                    this._Modifier = true;
                    this._I_No_Si_EntCdeCli = value;
                }
            }
        }

        /// <summary>
        /// Always returns exactly one InstMajCdeCli built from the two current values, whether or
        /// not _Modifier was raised, and also stores it in base._Instruction.
        /// </summary>
        public override Instructions InstructionWrite()
        {
            base.AutoClean();
            Instructions instructions = new Instructions();
            base._Instruction = new InstMajCdeCli(this._I_No_Si_EntCdeCli, this._C_No_LigVte);
            instructions.Add(base._Instruction);
            return instructions;
        }
    }
}
