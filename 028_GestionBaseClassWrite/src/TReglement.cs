/*
 * Loads and edits a payment type record. Each setter raises the change flag only on a real change.
 * The static factories build a blank instance, give it the SQL source and the currency parity
 * date, and then Read it using a condition on number, type or flag bits. String values are quoted
 * after doubling single quotes, and the Is… properties test bits of the flag.
 */
using System;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace GestionBase.ClassWrite {
    public class TReglement : TClassWrite {
        internal string _I_No_Reglement = "";
        /// <summary>
        /// Raw int behind ComportementReglement; the Is… properties and the CreateOnCR conditions
        /// test its bits.
        /// </summary>
        internal int _C_flag = 0;
        internal string _C_No_Monnaies;
        internal string _C_Type_Reg;
        internal string _C_Libelle;
        internal string _C_LibelleCourt;

        internal LMonnaies _Monnaies = new LMonnaies();

        public LMonnaies Monnaies { get { return _Monnaies; } }
        public string No_Monnaies {
            get { return _C_No_Monnaies; }
            set {
                if (_C_No_Monnaies != value) {
                    _C_No_Monnaies = value;
                    _Modifier = true;
                }
            }
        }
        public string Type_Reg {
            get { return _C_Type_Reg; }
            set {
                if (_C_Type_Reg != value) {
                    _C_Type_Reg = value;
                    _Modifier = true;
                }
            }
        }
        public string Libelle {
            get { return _C_Libelle; }
            set {
                if (_C_Libelle != value) {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }
        public string LibelleCourt {
            get { return _C_LibelleCourt; }
            set {
                if (_C_LibelleCourt != value) {
                    _C_LibelleCourt = value;
                    _Modifier = true;
                }
            }
        }
        public ComportementReglement ComportementReglement {
            get { return (ComportementReglement)_C_flag; }
            set {
                if (_C_flag != (int)value) {
                    _C_flag = (int)value;
                    _Modifier = true;
                }
            }
        }

        public TReglement() {
        }

        /// <summary>
        /// Doubles each single quote, so a value such as l'euro becomes l''euro inside the quoted
        /// SQL literal; null is returned as null.
        /// </summary>
        private static string EchapperSql(string Valeur) {
            return Valeur == null ? null : Valeur.Replace("'", "''");
        }

        public static TReglement CreateOnReglement(string No_Reglement, DateTime DateParite, SQLDirectReader Source) {
            // The source and parity date are set before Read so they are in place when the lookup
            // runs, and every factory here keeps this same order.
            TReglement TempReglement = new TReglement();
            TempReglement.Traitment = Source;
            TempReglement.Monnaies.Parites.Date_Ref = DateParite;
            TempReglement.Read("reglement.no_reglement = '" + EchapperSql(No_Reglement) + "'");
            return TempReglement;
        }
        public static TReglement CreateOnTypeReg(string Type_Reg, DateTime DateParite, SQLDirectReader Source) {
            TReglement TempReglement = new TReglement();
            TempReglement.Traitment = Source;
            TempReglement.Monnaies.Parites.Date_Ref = DateParite;

            TempReglement.Read("reglement.type_reg = '" + EchapperSql(Type_Reg) + "'");
            return TempReglement;
        }
        public static TReglement CreateOnCR(ComportementReglement CR, DateTime DateParite, SQLDirectReader Source) {
            TReglement TempReglement = new TReglement();
            TempReglement.Traitment = Source;
            TempReglement.Monnaies.Parites.Date_Ref = DateParite;
            // Only the bits under the type mask K_RG_ANY_TYPE are compared, so other flag bits do not stop a
            // match.
            TempReglement.Read(string.Format("reglement.flag & {0} = '{1}'", CSTComportementReglement.K_RG_ANY_TYPE, (int)CR));
            return TempReglement;
        }

        /// <summary>
        /// Adds to the type match a check that every bit of Autre is set: with Autre 4096, the
        /// condition requires flag &amp; 4096 to equal 4096.
        /// </summary>
        public static TReglement CreateOnCR(ComportementReglement CR, ComportementReglement Autre, DateTime DateParite, SQLDirectReader Source) {
            TReglement TempReglement = new TReglement();
            TempReglement.Traitment = Source;
            TempReglement.Monnaies.Parites.Date_Ref = DateParite;
            TempReglement.Read(string.Format("reglement.flag & {0} = '{1}' AND reglement.flag & {2} = '{2}'", CSTComportementReglement.K_RG_ANY_TYPE, (int)CR, (int)Autre));
            return TempReglement;
        }

        /// <summary>
        /// True when bit 4096 is set and bit 2048 is clear. A flag of 4096 gives true, while 6144
        /// (4096 + 2048) gives false and makes IsRemiseAuto true instead.
        /// </summary>
        public bool IsRemiseManuel {
            get {
                return ((int)ComportementReglement & 4096) == 4096 && ((int)ComportementReglement & 2048) != 2048;
            }
        }
        public bool IsRemiseAuto {
            get {
                return ((int)ComportementReglement & 4096) == 4096 && ((int)ComportementReglement & 2048) == 2048;
            }
        }
        /// <summary>
        /// Tests bit 4096 alone, so it is true exactly when IsRemiseManuel or IsRemiseAuto is true.
        /// </summary>
        public bool IsRemise {
            get {
                return ((int)ComportementReglement & 4096) == 4096;
            }
        }
    }
}
