/*
 * Represents a card type with its label, default UID format, option parameters stored as XML, and
 * owned selector and card-store collections. Construction turns the XML parameters into a
 * TOptionCarte after the base has filled the fields, falling back to default options. When the
 * card-store collection has instructions to create for a stored type, InstructionWrite first
 * clears the existing cartemagasin links, then does the inherited write.
 */
namespace GestionBase.ClassWrite
{
    using torbeZo;
    using RepGestionBase.Replication;
    using RepGestionSQL;
    using System;
    using System.Data;
    using TemplateObjet;
    using TemplateObjet.ParamsControl.TypeParametre;

    public class TTypeCarte : TClassWrite
    {
        internal string _C_Libelle;
        internal string _C_format_def_uid;
        internal TCarteMagasins _CarteMagasins = new TCarteMagasins();
        internal string _C_ParamObject;
        internal string _I_No_TypeCarte = "";
        private TOptionCarte _OptionCarte = null;
        internal TSelecteurs _Selecteurs = new TSelecteurs();

        public TTypeCarte()
        {
            // Sets the inherited Jointure to "RIGHT" on every new instance.
            this.Jointure = "RIGHT";
        }

        public static TTypeCarte CreateTypeCarte(string No_TypeCarte, SQLDirectReader Source)
        {
            TTypeCarte carte = new TTypeCarte();
            carte.Traitment = Source;
            // The id is parsed as a long, so non-numeric text throws FormatException and "042"
            // becomes 42.
            carte.Read("typecarte.no_typecarte = " + long.Parse(No_TypeCarte).ToString());
            return carte;
        }

        public override Instructions InstructionWrite()
        {
            base.AutoClean();
            Instructions instructions = new Instructions();
            // Only a card type with an id removes links, since a new one with an empty id has none
            // to delete; the delete is queued before the inherited write.
            if ((this._I_No_TypeCarte.Length != 0) && this._CarteMagasins.IsCreateInstruction())
            {
                instructions.Add(new InstDeleteLien("cartemagasin", this._I_No_TypeCarte, "No_TypeCarte"));
            }
            instructions.Add(base.InstructionWrite());
            return instructions;
        }

        public override void Construction(IDataReader Reader, HashTableClone ListeChampRequete, System.Collections.Generic.List<ITClassWrites> ListSDs)
        {
            // Base construction runs first so that _C_ParamObject holds the read value before it
            // is parsed.
            base.Construction(Reader, ListeChampRequete, ListSDs);
            try
            {
                // The "%nil%" value is skipped, and any exception during deserialization is
                // swallowed by the empty catch.
                if ((this._OptionCarte == null) && (this._C_ParamObject != "%nil%"))
                {
                    this._OptionCarte = SerializableXml<SerialiseurOption>.LoadFromXML(this._C_ParamObject).OptionCarte;
                }
            }
            catch
            {
            }
            // Ensures OptionCarte is non-null after Construction, using a default TOptionCarte
            // when parsing gave nothing.
            if (this._OptionCarte == null)
            {
                this._OptionCarte = new TOptionCarte();
            }
        }

        public string ParamObject
        {
            get
            {
                return this._C_ParamObject;
            }
            set
            {
                if (this._C_ParamObject != value)
                {
                    this._C_ParamObject = value;
                    this._Modifier = true;
                }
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
                if (this._C_Libelle != value.ToLower())
                {
                    this._C_Libelle = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        public string FormatDefUID
        {
            get
            {
                return this._C_format_def_uid;
            }
            set
            {
                // Lowercased before comparison and storage; a null value throws from ToLower.
                if (this._C_format_def_uid != value.ToLower())
                {
                    this._C_format_def_uid = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        /// <summary>
        /// Returns null until Construction has run.
        /// </summary>
        public TOptionCarte OptionCarte
        {
            get
            {
                return this._OptionCarte;
            }
        }

        public TSelecteurs Selecteurs
        {
            get
            {
                return this._Selecteurs;
            }
        }

        public TCarteMagasins CarteMagasins
        {
            get
            {
                return this._CarteMagasins;
            }
        }
    }
}
