/*
 * Handles cards carrying a decimal value, the parameter sets that govern them, and the stores each
 * set applies to. A card holds a barcode (PCode) and a TCP_Param. The OptionCP of that TCP_Param,
 * parsed from the XML in ParamObject, drives the card factory: validity date, barcode mask, capped
 * and bonus-adjusted value, and a lowercased code of at most four characters. Cards are loaded by
 * internal number or by barcode value; IsValide then checks store membership and expiry against
 * the parameter set held in the card. Writing a card emits the barcode's instructions first, and
 * writing a parameter set clears its store links before rewriting them.
 */
using System;
using System.Collections.Generic;
using System.Text;

using RepGestionSQL;
using RepGestionBase.Replication;
using torbeZo;
using System.Data;

using RepCommon;
using RepCommon.TInstruction;
using GestionBase.ClassWrite.StuctureTable;
using TemplateObjet;

namespace GestionBase.ClassWrite
{
    public class TCP_Carte : TClassWrite
    {
        public TCP_Param CP_Param { get { return _CP_Param; } }
        [NonWrited]
        private TCP_Param _CP_Param = new TCP_Param();

        public PCode CodeBarre { get { return _Code; } }

        [NonWrited]
        internal PCode _Code = new PCode();

        internal string _I_No_Cp_Carte = "";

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
        internal string _C_No_Code;
        
        public string No_Cp_Param
        {
            get { return _C_No_Cp_Param; }
            set
            {
                if (_C_No_Cp_Param != value)
                {
                    _C_No_Cp_Param = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_No_Cp_Param;

        public string No_Membre
        {
            get { return _C_No_Membre; }
            set
            {
                if (_C_No_Membre != value)
                {
                    _C_No_Membre = value;
                    _Modifier = true;
                }
            }
        }
        /// <summary>
        /// Defaults to %nil%, the same marker CreateCP_Carte assigns when no member number is
        /// given.
        /// </summary>
        internal string _C_No_Membre = "%nil%";

        public DateTime Date_Emit
        {
            get { return _C_Date_Emit; }
            set
            {
                if (_C_Date_Emit != value)
                {
                    _C_Date_Emit = value;
                    _Modifier = true;
                }
            }
        }
        internal DateTime _C_Date_Emit;

        public DateTime Date_Depart
        {
            get { return _C_Date_Depart; }
            set
            {
                if (_C_Date_Depart != value)
                {
                    _C_Date_Depart = value;
                    _Modifier = true;
                }
            }
        }
        internal DateTime _C_Date_Depart;

        public DateTime Date_Validite
        {
            get { return _C_Date_Validite; }
            set
            {
                if (_C_Date_Validite != value)
                {
                    _C_Date_Validite = value;
                    _Modifier = true;
                }
            }
        }
        /// <summary>
        /// IsValide reads a MinValue here as a card with no expiry.
        /// </summary>
        internal DateTime _C_Date_Validite = DateTime.MinValue;

        public DateTime Date_Passage
        {
            get { return _C_Date_Passage; }
            set
            {
                if (_C_Date_Passage != value)
                {
                    _C_Date_Passage = value;
                    _Modifier = true;
                }
            }
        }
        internal DateTime _C_Date_Passage = DateTime.MinValue;

        public decimal Valeur
        {
            get { return _C_Valeur; }
            set
            {
                if (_C_Valeur != value)
                {
                    _C_Valeur = value;
                    _Modifier = true;
                }
            }
        }
        internal decimal _C_Valeur = 0;

        internal string _C_Code;
        /// <summary>
        /// The setter lowercases before comparing, so assigning ABC over abc is no change; a null
        /// value throws at ToLower.
        /// </summary>
        public string Code
        {
            get { return _C_Code; }
            set
            {
                if (_C_Code != value.ToLower())
                {
                    _C_Code = value.ToLower();
                    _Modifier = true;
                }
            }
        }

        public bool Vendue
        {
            get { return _C_Vendue; }
            set
            {
                if (_C_Vendue != value)
                {
                    _C_Vendue = value;
                    _Modifier = true;
                }
            }
        }
        internal bool _C_Vendue = false;

        public bool Verrou
        {
            get { return _C_Verrou; }
            set
            {
                if (_C_Verrou != value)
                {
                    _C_Verrou = value;
                    _Modifier = true;
                }
            }
        }
        internal bool _C_Verrou = false;

        /// <summary>
        /// Sets the reader as Traitment before Read so the query runs on that source. Quotes are
        /// doubled and null becomes an empty string, and the card is returned whether or not a row
        /// matched.
        /// </summary>
        static public TCP_Carte CreateCP_Carte(string No_CP_Carte, SQLDirectReader Source)
        {
            TCP_Carte CP_Carte = new TCP_Carte();
            CP_Carte.Traitment = Source;
            CP_Carte.Read(string.Format("cp_carte.no_cp_carte = '{0}'", (No_CP_Carte ?? "").Replace("'", "''")));
            return CP_Carte;
        }

        static public TCP_Carte CreateCP_CarteCode(string Code, SQLDirectReader Source)
        {
            string no_cp_carte = "";
            // Whitespace and leading zeros are stripped, so ' 00123 ' is looked up as 123; a null
            // Code throws here.
            Code = Code.Trim().TrimStart(new char[] { '0' });
           
            // Finds the card through its code row, restricted to code rows of type 11.
            SQLDirectReader j = new SQLDirectReader(Source.SQLConnection, string.Format("SELECT cc.no_cp_carte FROM cp_carte AS cc LEFT JOIN code AS c ON(c.no_code = cc.no_code) WHERE c.code = '{0}' AND c.type = 11", Code.Replace("'", "''")));
            j.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                // Each row overwrites no_cp_carte, so when several cards match, the last row read
                // wins; CancelCheck runs once per row.
                while (SqlDataResult.DataReader.Read())
                {
                    Reader.CancelCheck();
                    no_cp_carte = SqlDataResult.DataReader.GetString(0);
                }
            };
            j.Execute(Source);
            // No match returns null instead of an empty card; a match triggers a second query that
            // loads the full card by number.
            if (no_cp_carte == "") return null;
            return CreateCP_Carte(no_cp_carte, Source);
        }
        
        static public TCP_Carte CreateCP_Carte(OptionCP OptionCP, string No_Cp_Param, decimal Montant, DateTime Date, DateTime DateDepart,string CodeMP, string No_Membre, string CodeBarre)
        {
            TCP_Carte CpCarte = new TCP_Carte();
            CpCarte.No_Cp_Param = No_Cp_Param;

            CpCarte.Date_Emit = Date;
            CpCarte.Date_Depart = DateDepart;
            CpCarte.Date_Passage = DateTime.MinValue;
            CpCarte.Date_Validite = DateValidite(OptionCP, Date);

            // Without an explicit barcode, the auto generator gets a mask: the fixed one, which
            // equals PCode's default, when EncodageDefaut is set, otherwise OptionCP.FormatCode.
            if (CodeBarre == null)
            {
                if (OptionCP.EncodageDefaut == false)
                    CpCarte.CodeBarre.AutoCodeBarres.Masque = OptionCP.FormatCode;
                else
                    CpCarte.CodeBarre.AutoCodeBarres.Masque = "27<id>______<key>";
            }
            else CpCarte.CodeBarre.Code = CodeBarre;

            // The amount is capped before the bonus. With MaxValue 100, an amount of 150 becomes
            // 100, and RecalculValeur may then raise it above 100 unless it caps again.
            if (OptionCP.ValeurMax)
                if (Montant > OptionCP.MaxValue)
                    Montant = OptionCP.MaxValue;

            CpCarte.Valeur = RecalculValeur(Montant, OptionCP, Date);
            // Keeps at most the first four characters, which the Code setter then lowercases, so
            // CBXYZ becomes cbxy; a null CodeMP throws.
            CpCarte.Code = CodeMP.Substring(0, Math.Min(4, CodeMP.Length));
            
            // An empty member number becomes %nil%; null does not match this test and is assigned
            // as is.
            if (No_Membre != "")
                CpCarte.No_Membre = No_Membre;
            else
                CpCarte.No_Membre = "%nil%";

            return CpCarte;
        }

        /// <summary>
        /// Fixed dates come from the configured script. Offset and JourToJour both add NombreDeJour
        /// to the date part only, so a sale at 15:30 with 30 days gives midnight thirty days later.
        /// Other types return MinValue, which IsValide treats as no expiry.
        /// </summary>
        static public DateTime DateValidite(OptionCP OptionCP, DateTime DateVte)
        {
            switch (OptionCP.TypeValidite)
            {
                case Validite.DateFixe: return TemplateObjet.API.FormatDate.ScriptDate(OptionCP.ScriptDate);
                case Validite.Offset:                          case Validite.JourToJour: return DateVte.Date.AddDays(OptionCP.NombreDeJour);
                default: return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The bonus applies only when it is enabled and Date lies within the bounds, both
        /// inclusive, with each bound ignored when its flag is off. The amount is multiplied by
        /// (P100 / 100) + 1 and capped again only when ValeurMax is set and DebordementPlaton is
        /// false.
        /// </summary>
        static public decimal RecalculValeur(decimal Montant, OptionCP OptionCP, DateTime Date)
        {
            if (OptionCP.ActiverBonus)
            {
                if ((OptionCP.ADateDebut == false || OptionCP.DateDebut <= Date) && (OptionCP.ADateFin == false || OptionCP.DateFin >= Date))
                {
                    Montant *= (OptionCP.P100 / 100) + 1;
                    if (OptionCP.DebordementPlaton == false && OptionCP.ValeurMax)
                        if (Montant > OptionCP.MaxValue)
                            Montant = OptionCP.MaxValue;
                }
            }
            return Montant;
        }

        /// <summary>
        /// Store membership is checked against the parameter set held in _CP_Param, not against
        /// No_Cp_Param; validity compares full date and time, and equality counts as valid.
        /// </summary>
        public bool IsValide(string No_Magasin, DateTime DateVte)
        {
            if (_CP_Param.CP_Magasins.MagasinExist(No_Magasin))
            {
                if (Date_Validite >= DateVte || Date_Validite == DateTime.MinValue)
                {
                    return true;
                }
            }

            return false;
        }

        public override Instructions InstructionWrite()
        {
            Instructions instructions = new Instructions();

            instructions.Add(CodeBarre.InstructionWrite());
            // When the barcode produced an instruction, the card write is placed inside that
            // instruction's Instructions; otherwise it is appended at top level after the
            // barcode's instructions.
            if (CodeBarre.Instruction != null)
            {
                CodeBarre.Instruction.Instructions.Add(base.InstructionWrite());
            }
            else
            {
                instructions.Add(base.InstructionWrite());
            }
            return instructions;
        }

        /// <summary>
        /// Keeps the stored number and the held object in step; setting No_Cp_Param alone leaves
        /// _CP_Param pointing at the previous set.
        /// </summary>
        public void SetCp_Param(TCP_Param CP_Param)
        {
            No_Cp_Param = CP_Param.No_Interne;
            _CP_Param = CP_Param;
        }
    }

    public class CP_Magasins : TClassWrites<TCP_Magasin>
    {
        /// <summary>
        /// Linear scan with ordinal string equality; a null number matches a store whose number is
        /// null.
        /// </summary>
        public bool MagasinExist(string No_Magasin)
        {
            foreach (TCP_Magasin Magasin in this)
            {
                if (Magasin.No_Magasin == No_Magasin)
                    return true;
            }
            return false;
        }
    }

    public class TCP_Magasin : TClassWrite
    {
        internal string _C_No_CP_Param = "";
        internal string _I_No_Magasin = "";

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

        public string No_CP_Param
        {
            get { return _C_No_CP_Param; }
            set
            {
                if (_C_No_CP_Param != value)
                {
                    _C_No_CP_Param = value;
                    _Modifier = true;
                }
            }
        }

        public override Instructions InstructionWrite()
        {
            base.AutoClean();

            Instructions L = new Instructions();
            // The link row carries the parameter set number and the store number, and is kept in
            // _Instruction.
            _Instruction = new InstInsLien("cp_magasin", new Field("No_CP_Param", _C_No_CP_Param), new Field("No_Magasin", _I_No_Magasin));
            
            L.Add(_Instruction);

            return L;
        }
    }

    public class TCP_Param : TClassWrite
    {
        public TCP_Param()
        {
            Jointure = "RIGHT";
        }

        internal string _I_No_CP_Param = "";

        internal string _C_No_Critmod;
        internal string _C_ParamObject;
        internal string _C_Libelle;

        public CP_Magasins CP_Magasins
        {
            get { return _CP_Magasins; }
        }
        private CP_Magasins _CP_Magasins = new CP_Magasins();

        static public TCP_Param CreateCP_Param(string No_CP_Param, SQLDirectReader Source)
        {
            TCP_Param CP_Param = new TCP_Param();
            CP_Param.Traitment = Source;
            CP_Param.Read(string.Format("cp_param.no_cp_param= '{0}'", (No_CP_Param ?? "").Replace("'", "''")));
            return CP_Param;
        }

        public string No_Critmod
        {
            get { return _C_No_Critmod; }
            set
            {
                if (_C_No_Critmod != value)
                {
                    _C_No_Critmod = value;
                    _Modifier = true;
                }
            }
        }

        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                if (_C_Libelle != value)
                {
                    _C_Libelle = value;
                    _Modifier = true;
                }
            }
        }

        public string ParamObject
        {
            get { return _C_ParamObject; }
            set
            {
                if (_C_ParamObject != value)
                {
                    _C_ParamObject = value;
                    _Modifier = true;
                    // Every real change re-parses the XML into _OptionCarte; parse failures are
                    // not caught here, unlike in Construction.
                    _OptionCarte = OptionCPXml.LoadFromXML(_C_ParamObject).OptionCP;
                }
                                        
            }
        }

        private OptionCP _OptionCarte = null;

        public OptionCP OptionCarte
        {
            get 
            {
                return _OptionCarte;
            }
            // Serialises the option through OptionCPXml and assigns it via ParamObject, so the
            // text is stored, re-parsed into _OptionCarte, and _Modifier is set.
            set
            {
                OptionCPXml v = new OptionCPXml();
                v.OptionCP = value;
                ParamObject = v.ToXml();
            }
        }

        public override Instructions InstructionWrite()
        {
            base.AutoClean();

            Instructions instruction = new Instructions();
            // Old store links are removed only for an existing set whose store list needs writing,
            // so the list is rewritten in full.
            if (_I_No_CP_Param.Length > 0 && _CP_Magasins.IsCreateInstruction())
                instruction.Add(new InstDeleteLien("cp_magasin", _I_No_CP_Param, "No_CP_Param"));

            instruction.Add(base.InstructionWrite());

            return instruction;
        }

        /// <summary>
        /// Sets the internal number directly, without raising _Modifier.
        /// </summary>
        public void SetNo_CP_Param(string No_CP_Param)
        {
            _I_No_CP_Param = No_CP_Param;
        }

        public override void Construction(System.Data.IDataReader Reader, HashTableClone ListeChampRequete, List<ITClassWrites> ListSDs)
        {
            base.Construction(Reader, ListeChampRequete, ListSDs);
            try
            {
                // Parses only when no option is set yet and the text is not the %nil% marker; any
                // exception is swallowed.
                if (_OptionCarte == null && _C_ParamObject != "%nil%")
                {
                    OptionCPXml mc = OptionCPXml.LoadFromXML(_C_ParamObject);
                    if (mc != null) _OptionCarte = mc.OptionCP;
                }
            }
            catch { }

            // The fallback ensures OptionCarte is not null after Construction, even when the XML
            // failed to parse.
            if (_OptionCarte == null)
            {
                _OptionCarte = new OptionCP();
            }
        }
    }

}
