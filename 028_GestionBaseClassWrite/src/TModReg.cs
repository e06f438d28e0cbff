/*
 * Models one payment line tied to a sale line and built on TClassWrite. Setters store values and
 * raise the change flag, and the Set methods attach the payment type, return voucher, emitted
 * voucher and card while keeping their stored numbers in step. InstructionWrite then turns this
 * state into write instructions. Call SetSi_EntCdeCli before SetBonEmis, and attach the payment
 * type before writing, because InstructionWrite reads its flags.
 */
using System;
namespace GestionBase.ClassWrite {
    using GestionBase;
using torbeZo;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;


    public class TModReg : TClassWrite, IModReg {
        internal string _I_No_ModReg = "";
        internal string _C_No_LigVte = "";
        internal string _C_No_Reglement = "";
        /// <summary>
        /// "%nil%" is the no-voucher marker here, and SetBonRetour restores it when the return
        /// voucher is cleared.
        /// </summary>
        internal string _C_No_Bon = "%nil%";
        internal DateTime _C_Date_Reg = DateTime.MinValue;
        internal string _C_TransacId = "";
        internal decimal _C_Rg = 0;
        internal decimal _C_ValeurDevise = 0;
        internal DateTime _C_Date_Dif = DateTime.MinValue;
        internal string _C_No_CP_Carte = "%nil%";

        /// <summary>
        /// Held as an int and exposed through Quarantaine, which casts it to TypeQuarantaine.
        /// </summary>
        internal int _C_Quarantaine;

        [NonWrited]
        internal TReglement _Reglement = new TReglement();
        [NonWrited] [NonReaded]
        internal TBon _BonEmit = null;
        [NonWrited]
        internal TBon _BonRetour = new TBon();
        [NonWrited]
        internal TCP_Carte _CP_Carte = new TCP_Carte();

        private bool _VerrouTPE = false;

        public bool VerrouTPE { get { return _VerrouTPE; } }
        public TCP_Carte CP_Carte { get { return _CP_Carte; } }
        public string No_CP_Carte {
            get { return _C_No_CP_Carte; }
            set {
                // Like every setter in this class, it raises the change flag only when the value
                // really differs, so assigning the same value leaves the record unmodified.
                if (_C_No_CP_Carte != value) {
                    _C_No_CP_Carte = value;
                    _Modifier = true;
                }
            }
        }

        public bool CreationCarte = false;
        public string No_Profil = "";
        private string _No_Si_EntCdeCli = "%nil%";

        public TBon BonEmit { get { return _BonEmit; } }
        public TBon BonRetour { get { return _BonRetour; } }
        public TypeQuarantaine Quarantaine {
            get { return (TypeQuarantaine)_C_Quarantaine; }
            set {
                if (_C_Quarantaine != (int)value) {
                    _C_Quarantaine = (int)value;
                    _Modifier = true;
                }
            }
        }
        public string No_LigVte {
            get { return _C_No_LigVte; }
            set {
                if (_C_No_LigVte != value) {
                    _C_No_LigVte = value;
                    _Modifier = true;
                }
            }
        }
        public string No_Reglement {
            get { return _C_No_Reglement; }
            set {
                if (_C_No_Reglement != value) {
                    _C_No_Reglement = value;
                    _Modifier = true;
                }
            }
        }
        public string TransacId {
            get { return _C_TransacId; }
            set {
                if (_C_TransacId != value) {
                    _C_TransacId = value;
                    _Modifier = true;
                }
            }
        }
        public DateTime Date_Reg {
            get { return _C_Date_Reg; }
            set {
                if (_C_Date_Reg != value) {
                    _C_Date_Reg = value;
                    _Modifier = true;
                }
            }
        }
        public string No_Bon {
            get { return _C_No_Bon; }
            set {
                if (_C_No_Bon != value) {
                    _C_No_Bon = value;
                    _Modifier = true;
                }
            }
        }
        public decimal Rg {
            get { return _C_Rg; }
            set {
                if (_C_Rg != value) {
                    _C_Rg = value;
                    _Modifier = true;
                }
            }
        }
        public decimal ValeurDevise {
            get { return _C_ValeurDevise; }
            set {
                if (_C_ValeurDevise != value) {
                    _C_ValeurDevise = value;
                    _Modifier = true;
                }
            }
        }
        public DateTime Date_Dif {
            get { return _C_Date_Dif; }
            set {
                if (_C_Date_Dif != value) {
                    _C_Date_Dif = value;
                    _Modifier = true;
                }
            }
        }
        public TReglement Reglement { get { return _Reglement; } }


        public TModReg() {
            // The return voucher gets the condition pairing modreg.no_bon with bon.no_bon, and the
            // card's parameters get "LEFT" as their join kind.
            _BonRetour.AddOn = "modreg.no_bon = bon.no_bon";

            _CP_Carte.CP_Param.Jointure = "LEFT";
        }

        /// <summary>
        /// Reglement must not be null, because its No_Interne is read at once and copied into
        /// No_Reglement so the stored key matches the attached object.
        /// </summary>
        public void SetReglement(TReglement Reglement) {
            _Reglement = Reglement;
            if (No_Reglement != _Reglement.No_Interne) {
                No_Reglement = _Reglement.No_Interne;
                _Modifier = true;
            }
        }

        /// <summary>
        /// A null voucher resets No_Bon to "%nil%" and leaves BonRetour returning null; otherwise
        /// No_Bon takes the voucher's No_Interne.
        /// </summary>
        public void SetBonRetour(TBon Bon) {
            _BonRetour = Bon;
            if (_BonRetour != null) {
                if (No_Bon != _BonRetour.No_Interne) {
                    No_Bon = _BonRetour.No_Interne;
                    _Modifier = true;
                }
            }
            else {
                if (No_Bon != "%nil%") {
                    No_Bon = "%nil%";
                    _Modifier = true;
                }
            }
        }

        /// <summary>
        /// Bon must not be null. The voucher receives this payment's No_Interne and the stored
        /// order number only when its No_Interne differs from No_Bon; that order number is whatever
        /// SetSi_EntCdeCli last stored, "%nil%" by default.
        /// </summary>
        public void SetBonEmis(TBon Bon) {
            _BonEmit = Bon;
            if (No_Bon != _BonEmit.No_Interne) {
                _BonEmit.No_ModReg = No_Interne;
                _BonEmit.No_Si_EntCdeCli = _No_Si_EntCdeCli;
                _Modifier = true;
            }
        }

        public override Instructions InstructionWrite() {
            AutoClean();
            Instructions instrReturn = base.InstructionWrite();
            // When the base produced instructions for this record, the emitted voucher's write is
            // nested under this record's instruction and its id is added as a link. Otherwise the
            // voucher is first given this record's No_Interne and its instructions go straight
            // into the returned list.
            if (instrReturn.Count > 0) {
                if (_BonEmit != null) {
                    Instruction.Instructions.Add(_BonEmit.InstructionWrite());
                    if (_BonEmit.Instruction != null) Instruction.Liens.Add(_BonEmit.Instruction.IdInsttruction);
                }
            }
            else {
                if (_BonEmit != null) {
                    _BonEmit.No_ModReg = No_Interne;
                    instrReturn.Add(_BonEmit.InstructionWrite());
                }
            }

            //verrou de la carte
            if (_C_No_CP_Carte != "%nil%" && _C_No_CP_Carte != ""
                && (Reglement.ComportementReglement & ComportementReglement.CompteID) == ComportementReglement.CarteBanqueInterne) {
                // The card row is locked only when a card number is set (neither "%nil%" nor
                // empty), the payment type's CompteID bits equal CarteBanqueInterne, and
                // UtilisableUneFois is on. In that case an update setting verrou to true on that
                // cp_carte row is appended.
                if (CP_Carte.CP_Param.OptionCarte.UtilisableUneFois) {
                    InstructionUpdate instrUpdate = new InstructionUpdate("cp_carte", new Field[] { new Field("verrou", true) }, _C_No_CP_Carte);
                    instrReturn.Add(instrUpdate);
                }
            }
            return instrReturn;
        }

        /// <summary>
        /// Only raises the flag: nothing in this class clears it, and InstructionWrite does not
        /// read it.
        /// </summary>
        public void ActiveVerrouTPE() {
            _VerrouTPE = true;
        }

        /// <summary>
        /// A null card resets No_CP_Carte to "%nil%" and puts a new empty TCP_Carte in place, so
        /// CP_Carte never returns null.
        /// </summary>
        public void SetCP_Carte(TCP_Carte CP_Carte) {
            if (CP_Carte != null) {
                No_CP_Carte = CP_Carte.No_Interne;
                _CP_Carte = CP_Carte;
            }
            else {
                No_CP_Carte = "%nil%";
                _CP_Carte = new TCP_Carte();
            }
        }

        /// <summary>
        /// An empty string is stored as "%nil%"; any other value, null included, is kept as given
        /// and reaches the emitted voucher only through a later SetBonEmis.
        /// </summary>
        public void SetSi_EntCdeCli(string No_Si_EntCdeCli) {
            if (No_Si_EntCdeCli=="") _No_Si_EntCdeCli = "%nil%";
            else _No_Si_EntCdeCli = No_Si_EntCdeCli;
        }
    }
}
