/*
 * Stores automatic-change parameter sets. Each set holds its options as XML text in ParamObject,
 * parsed into a TOptionChAuto when read from a row, plus a list of selectors and a list of store
 * links. Sets are loaded by internal number, or for a store, among non-quarantined sets linked to
 * it through paramchautomagasin. Writing a set first deletes its existing store links when the
 * store list needs writing, then adds the base write; each store link writes a plain link row.
 */
using System;

using System.Collections.Generic;
using TemplateObjet;

using RepCommon.TInstruction;
using RepGestionBase.Replication;
using RepGestionSQL;
using System.Data;

using RepCommon;
using torbeZo;

namespace GestionBase.ClassWrite
{
    public class TParamChAutoMagasins : TClassWrites<TParamChAutoMagasin>
    {
        public bool MagasinExist(string No_Magasin)
        {
            foreach (TParamChAutoMagasin Magasin in this)
            {
                if (Magasin.No_Magasin == No_Magasin)
                    return true;
            }
            return false;
        }
    }

    public class TParamChAutoMagasin : TClassWrite
    {
        public TParamChAutoMagasin()
        {
            this.Jointure = "RIGHT";
        }

        /// <summary>
        /// Référence interne du paramètre changement auto auquel rattaché ce magasin
        /// </summary>
        public string No_ParamChAuto
        {
            get { return _C_No_ParamChAuto; }
            set
            {
                if (_C_No_ParamChAuto != value)
                {
                    _C_No_ParamChAuto = value;
                    _Modifier = true;
                }
            }
        }
        internal string _C_No_ParamChAuto;

        /// <summary>
        /// Référence interne du magasin au quel sera rattaché le paramètre changement auto
        /// </summary>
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
        /// <summary>
        /// Starts null, as does _C_No_ParamChAuto, so a link written before both are set is built
        /// from null values.
        /// </summary>
        internal string _I_No_Magasin;

        public override Instructions InstructionWrite()
        {
            base.AutoClean();

            Instructions L = new Instructions();
            // The link instruction is added to the list but not stored in _Instruction, so this
            // method offers no instruction for others to attach link ids to.
            L.Add(new InstInsLien(base.GetNameTable(), new Field("No_ParamChAuto", _C_No_ParamChAuto), new Field("No_Magasin", _I_No_Magasin)));
            return L;
        }
    }

    public class TParamChAuto : TClassWrite
    {
        public TParamChAuto()
        {
            this.Jointure = "RIGHT";
        }

        internal string _I_No_ParamChAuto = "";

        internal string _C_ParamObject = "";

        public string ParamObject
        {
            get { return _C_ParamObject; }
            set
            {
                // Unlike TCP_Param, changing the text does not re-parse it; OptionChAuto keeps
                // what Construction parsed.
                if (_C_ParamObject != value)
                {
                    _C_ParamObject = value;
                    _Modifier = true;
                }
            }
        }

        public TOptionChAuto OptionChAuto
        {
            get { return _OptionChAuto; }
        }
        private TOptionChAuto _OptionChAuto = null;

        public TSelecteurChAutos SelecteurChAutos
        {
            get { return _SelecteurChAutos; }
        }
        internal TSelecteurChAutos _SelecteurChAutos = new TSelecteurChAutos();

        public TParamChAutoMagasins ParamChAutoMagasins
        {
            get { return _ParamChAutoMagasins; }
        }
        internal TParamChAutoMagasins _ParamChAutoMagasins = new TParamChAutoMagasins();

        /// <summary>
        /// Libelle du paramètre
        /// </summary>
        public string Libelle
        {
            get { return _C_Libelle; }
            set
            {
                // Lowercased before comparison and storage, so a change of casing alone does not
                // set _Modifier; a null value throws.
                if (_C_Libelle != value.ToLower())
                {
                    _C_Libelle = value.ToLower();
                    _Modifier = true;
                }
            }
        }
        internal string _C_Libelle;

        static public TParamChAuto CreateToParamChAuto(string No_ParamChAuto, SQLDirectReader Source)
        {
            TParamChAuto ParamChAuto = new TParamChAuto(); 
            ParamChAuto.Traitment = Source;
            // Quotes are doubled and null becomes empty; the object is returned whether or not
            // Read matched a row.
            ParamChAuto.Read(string.Format("paramchauto.no_paramchauto = '{0}'", (No_ParamChAuto ?? "").Replace("'", "''")));
            return ParamChAuto;
        }

        static public TParamChAuto CreateToMagasin(string No_Magasin, SQLDirectReader Source)
        {
            TParamChAuto ParamChAuto = new TParamChAuto();
            ParamChAuto.Traitment = Source;
            // Filters on quarantaine '0' and on a store link for No_Magasin.
            ParamChAuto.Read(string.Format("paramchauto.quarantaine = '0' AND paramchauto.no_paramchauto IN (SELECT no_paramchauto FROM paramchautomagasin WHERE no_magasin = '{0}')", (No_Magasin ?? "").Replace("'", "''")));
            return ParamChAuto;
        }
        public override Instructions InstructionWrite()
        {
            base.AutoClean();
            Instructions LI = new Instructions();

            // Existing store links are deleted only for a set that already has a number and whose
            // store list needs writing, ahead of the base write.
            if (_I_No_ParamChAuto.Length > 0 && _ParamChAutoMagasins.IsCreateInstruction())
                LI.Add(new InstDeleteLien("paramchautomagasin", _I_No_ParamChAuto, "No_ParamChAuto"));

            LI.Add(base.InstructionWrite());

            return LI;
        }

        public override void Construction(IDataReader Reader, HashTableClone ListeChampRequete, List<ITClassWrites> ListSDs)
        {
            base.Construction(Reader, ListeChampRequete, ListSDs);
            try
            {
                // The field defaults to an empty string rather than %nil%, so an empty value still
                // reaches LoadFromXML; any exception there is swallowed.
                if (_OptionChAuto == null && _C_ParamObject != "%nil%")
                {
                    _OptionChAuto = TOptionChAuto.LoadFromXML(_C_ParamObject);
                }
            }
            catch { }

            // The fallback ensures OptionChAuto is not null after Construction; before
            // Construction it is null.
            if (_OptionChAuto == null)
            {
                _OptionChAuto = new TOptionChAuto();
            }
        }
    }
}
