/*
 * Represents one address row: its lines, contact fields, member link, country and address type.
 * CreateAdresses reads one row by numeric id. EnPrincipale chains that load into the member's
 * family-client record, lets the client swap in the address, and returns the client's write
 * instructions followed by the address's. Most text setters lowercase their input before comparing
 * and storing, while Adresse1 to Adresse3 and No_Membre keep the case they are given. Every setter
 * raises _Modifier only when the stored value actually changes.
 */
namespace GestionBase.ClassWrite
{
    using RepCommon;
    using RepGestionBase.Replication;
    using RepGestionSQL;
    using System;

    public class TAdresses : TClassWrite
    {
        internal string _C_Adresse1 = "";
        internal string _C_Adresse2 = "";
        internal string _C_Adresse3 = "";
        internal string _C_Code_Postal = "";
        internal string _C_Fax = "";
        internal string _C_Libelle = "";
        internal string _C_Memo = "";
        /// <summary>
        /// Starts as the "%nil%" marker rather than empty; EnPrincipale passes No_Membre unchanged
        /// to the family-client lookup, so an address with no member assigned sends that marker.
        /// </summary>
        internal string _C_No_Membre = "%nil%";
        /// <summary>
        /// Has no initial value, so No_Pays returns null until it is assigned or read.
        /// </summary>
        internal string _C_No_Pays;
        internal string _C_RaisonSociale = "";
        internal string _C_Tel1 = "";
        internal int _C_TypeAdresse = 0;
        internal string _C_Ville = "";
        internal string _I_No_Adresses = "";
        /// <summary>
        /// The country object is created up front and exposed read-only by Pays; no code here fills
        /// it from No_Pays.
        /// </summary>
        [NonWrited]
        internal TPays _Pays = new TPays();

        public static TAdresses CreateAdresses(string No_Adresses, SQLDirectReader Source)
        {
            TAdresses adresses = new TAdresses();
            adresses.Traitment = Source;
            // The id is parsed as a long with the invariant culture before any SQL is built, so
            // non-numeric text throws FormatException and "007" becomes the filter
            // adresses.no_adresses = 7.
            adresses.Read("adresses.no_adresses = " + long.Parse(No_Adresses, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture));
            return adresses;
        }

        /// <summary>
        /// Loads the address, finds the family client of its member, and lets ChangeAdresses hand
        /// back the address object to write, gathering both writes into one batch.
        /// </summary>
        public static Instructions EnPrincipale(string No_Adresses, SQLDirectReader Source)
        {
            Instructions instructions = new Instructions();
            TAdresses aAdr = CreateAdresses(No_Adresses, Source);
            TFamilleClient client = TFamilleClient.CreateFamilleClientToMembre(aAdr.No_Membre, Source);
            // The address that gets written is the one ChangeAdresses returns, which need not be
            // aAdr itself.
            TAdresses adresses = client.ChangeAdresses(aAdr);
            // The client's instructions enter the batch before the address's, so whatever runs the
            // batch sees the client change first.
            instructions.Add(client.InstructionWrite());
            instructions.Add(adresses.InstructionWrite());
            return instructions;
        }

        public string Adresse1
        {
            get
            {
                return this._C_Adresse1;
            }
            set
            {
                if (this._C_Adresse1 != value)
                {
                    this._C_Adresse1 = value;
                    this._Modifier = true;
                }
            }
        }

        public string Adresse2
        {
            get
            {
                return this._C_Adresse2;
            }
            set
            {
                if (this._C_Adresse2 != value)
                {
                    this._C_Adresse2 = value;
                    this._Modifier = true;
                }
            }
        }

        public string Adresse3
        {
            get
            {
                return this._C_Adresse3;
            }
            set
            {
                if (this._C_Adresse3 != value)
                {
                    this._C_Adresse3 = value;
                    this._Modifier = true;
                }
            }
        }

        public string Code_Postal
        {
            get
            {
                return this._C_Code_Postal;
            }
            set
            {
                // The input is lowercased, using the current culture, before both the comparison
                // and the store, so "AB1" over a stored "ab1" is no change; a null value throws
                // NullReferenceException from ToLower.
                if (this._C_Code_Postal != value.ToLower())
                {
                    this._C_Code_Postal = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        public string Fax
        {
            get
            {
                return this._C_Fax;
            }
            set
            {
                if (this._C_Fax != value.ToLower())
                {
                    this._C_Fax = value.ToLower();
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

        public string Memo
        {
            get
            {
                return this._C_Memo;
            }
            set
            {
                if (this._C_Memo != value.ToLower())
                {
                    this._C_Memo = value.ToLower();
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
                // Compares case-sensitively with no lowercasing, unlike most text setters in this
                // class.
                if (this._C_No_Membre != value)
                {
                    this._C_No_Membre = value;
                    this._Modifier = true;
                }
            }
        }

        public string No_Pays
        {
            get
            {
                return this._C_No_Pays;
            }
            set
            {
                // Lowercased like the contact fields; because _C_No_Pays starts null, the first
                // non-null assignment always counts as a change.
                if (this._C_No_Pays != value.ToLower())
                {
                    this._C_No_Pays = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        public TPays Pays
        {
            get
            {
                return this._Pays;
            }
        }

        public string RaisonSociale
        {
            get
            {
                return this._C_RaisonSociale;
            }
            set
            {
                if (this._C_RaisonSociale != value.ToLower())
                {
                    this._C_RaisonSociale = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        public string Tel1
        {
            get
            {
                return this._C_Tel1;
            }
            set
            {
                if (this._C_Tel1 != value.ToLower())
                {
                    this._C_Tel1 = value.ToLower();
                    this._Modifier = true;
                }
            }
        }

        public RepCommon.TypeAdresses TypeAdresse
        {
            get
            {
                return (RepCommon.TypeAdresses)this._C_TypeAdresse;
            }
            set
            {
                // The enum is held as its int value, so an undefined value is still stored and
                // flagged, and the getter casts the same number back.
                if (this._C_TypeAdresse != (int) value)
                {
                    this._C_TypeAdresse = (int) value;
                    this._Modifier = true;
                }
            }
        }

        public string Ville
        {
            get
            {
                return this._C_Ville;
            }
            set
            {
                if (this._C_Ville != value.ToLower())
                {
                    this._C_Ville = value.ToLower();
                    this._Modifier = true;
                }
            }
        }
    }
}
