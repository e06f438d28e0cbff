using System;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using RepMetier;

using System.Drawing;
using System.ComponentModel;
using LoadResources;
using TemplateObjet;
using TemplateObjet.API;
using logger;
using ParamsControl = TemplateObjet.ParamsControl;
using ParamLocation = TemplateObjet.ParamsControl.ParamLocation;

namespace norroZo.Parametre
{
    /// <summary>
    /// Implements IParamsValues mostly by forwarding to _Options; the nested Ref_ classes describe
    /// the tables that NewClass may attach.
    /// </summary>
    public class MetierParametre : CMetier, IAutoObject, ICloneable, IComparable, ParamsControl.IParamsValues
    {
        #region Gestion des repertoires
        /// <summary>
        /// Reference sur les <see cref="TClassTable"/> issues de la table spécialisée
        /// </summary>
        class Ref_ParamsBase : TRefTable
        {
            /// <summary>
            /// Binds to table params_base with Delete_Insert writes; the construction handler calls
            /// SetLecture with 0 on the quarantaine field of the parent it receives, the field that
            /// _MajOption compares with EnQuarantaine before loading a value.
            /// </summary>
            public Ref_ParamsBase()
                : base("params_base")
            {
                TypeInsWrite = TypeInsWrite.Delete_Insert;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        class Ref_ParamsMagasin : TRefTable
        {
            /// <summary>
            /// Same setup as Ref_ParamsBase, for params_magasin, whose rows also get no_magasin
            /// filled by SetValue.
            /// </summary>
            public Ref_ParamsMagasin() : base("params_magasin")
            {
                TypeInsWrite = TypeInsWrite.Delete_Insert;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        class Ref_ParamsMagasinProfil : TRefTable
        {
            /// <summary>
            /// Same setup as Ref_ParamsBase, for params_magasin_profil, whose rows get both
            /// no_magasin and no_profil filled by SetValue.
            /// </summary>
            public Ref_ParamsMagasinProfil() : base("params_magasin_profil")
            {
                TypeInsWrite = TypeInsWrite.Delete_Insert;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        class Ref_ParamsProfil : TRefTable
        {
            /// <summary>
            /// Same setup as Ref_ParamsBase, for params_profil, whose rows get no_profil filled by
            /// SetValue.
            /// </summary>
            public Ref_ParamsProfil()
                : base("params_profil")
            {
                TypeInsWrite = TypeInsWrite.Delete_Insert;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        class Ref_Profil : TRefTable
        {
            /// <summary>
            /// Maps table profil under the name userprofil, which is the name the Load* factories
            /// use in their ChampWhere filters for this row.
            /// </summary>
            public Ref_Profil()
                : base("profil", "userprofil")
            {
                TypeRW = RepCommon.TypeRW.Write;
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // ForceAll sets Read on every column first, then Force sets Write on the three
                    // named columns only.
                    e.Parent.Comportement.ForceAll(RepCommon.TypeRW.Read);
                    e.Parent.Comportement.Force(RepCommon.TypeRW.Write, "no_profil", "utilisateur", "datafilters");
                };
            }
        }
        #endregion
        #region Rendu vers l'extérieur
        /// <summary>
        /// Both Clone overloads return this same instance rather than a copy, and both CompareTo
        /// overloads report every object as equal (0).
        /// </summary>
        public object Clone(Hashtable Analyse) { return this; }
        public int CompareTo(Hashtable Analyse, object obj) { return 0; }
        public object Clone() { return this; }
        public int CompareTo(object obj) { return 0; }
        #endregion
        #region IParamsValues Membres

        /// <summary>
        /// Sauvegarde uniquement dans la base de données.
        /// </summary>
        /// <param name="IContexteMetier">Le contexte metier dans lequel réaliser la sauvegarde</param>
        public void Sauvegarde(ParamsControl.IContexteMetier IContexteMetier)
        {
            // The cast needs the RepGestionBase.ContexteMetier implementation, and any other
            // IContexteMetier throws InvalidCastException; if the base raises EvApresSauvegarde,
            // the handler registered in the constructor also rewrites the local XML file when
            // Local is active.
            Sauvegarde((RepGestionBase.ContexteMetier)IContexteMetier, false);
        }
        public CultureInfo ProfilCulture
        {
            // Set once from LoadPack.CurrentCulture at field initialisation and never reassigned
            // in this class.
            get { return _ProfilCulture; }
        }

        public ParamsControl.ParamsSet Set
        {
            get { return _Set; }
        }

        public ParamsControl.PreParamsTheme Theme
        {
            // Theme, Comportement, Graphs, No_Profil, XmlFilter, Licence, Drafting and
            // ValidityDate all read through _Options, which stays null for an instance built with
            // CreateDefault.
            get { return _Options.Theme; }
        }

        public ParamsControl.PreParamsComportement Comportement
        {
            get { return _Options.Comportement; }
        }

        public ParamsControl.PreParamsGraphs Graphs
        {
            get { return _Options.Graphs; }
        }

        public string No_Profil
        {
            get { return _Options.No_Profil; }
        }

        public string XmlFilter
        {
            get { return _Options.XmlFilter; }
        }

        public string No_Magasin
        {
            get
            {
                return _Options.No_Magasin;
            }
            set
            {
                // The value set here is what SetValue later converts into the no_magasin column of
                // Magasin and MagasinProfil rows.
                _Options.No_Magasin = value;
            }
        }

        public IOLicence.IOLicence Licence
        {
            get { return _Options.Licence; }
        }

        public bool Drafting
        {
            get { return _Options.Drafting; }
            set { _Options.Drafting = value; }
        }

        public string Username
        {
            get
            {
                // Returns the raw utilisateur column, while EvApresLoad stores a
                // StylePrenom-formatted copy in _Options.Username; empty when no profile row was
                // created.
                if (_Profil != null) return _Profil["utilisateur"];
                else return "";
            }
        }

        public DateTime ValidityDate
        {
            get { return _Options.ValidityDate; }
        }
        #endregion

        #region ParamLocationParamete
        /// <summary>
        /// Set of locations that an instance reads and writes; table creation, local file access,
        /// SetValue and the factories all consult it through IsParamLocation.
        /// </summary>
        public class ParamLocationParam
        {
            HashSet<ParamLocation> _ParamLocations = new HashSet<ParamLocation>();


            /// <summary>
            /// Leaves the set empty, so IsParamLocation answers false for every location.
            /// </summary>
            internal ParamLocationParam()
            {
            }
            public ParamLocationParam(params ParamLocation[] ParamLocations)
            {
                foreach (var loc in ParamLocations)
                {
                    // All expands to the six concrete locations and returns at once, replacing
                    // earlier arguments and ignoring later ones; All itself is never stored, so
                    // IsParamLocation(All) is false. Example: (Profil, All) ends with all six.
                    if (loc == ParamLocation.All)
                    {
                        _ParamLocations = new HashSet<ParamLocation>();
                        _ParamLocations.Add(ParamLocation.RepertoireMagasin);
                        _ParamLocations.Add(ParamLocation.Repertoire);
                        _ParamLocations.Add(ParamLocation.Local);
                        _ParamLocations.Add(ParamLocation.Profil);
                        _ParamLocations.Add(ParamLocation.MagasinProfil);
                        _ParamLocations.Add(ParamLocation.Magasin);
                        return;
                    }
                    // Duplicates collapse: (Magasin, Magasin) yields a single entry.
                    if (!_ParamLocations.Contains(loc)) _ParamLocations.Add(loc);
                }
            }

            public bool IsParamLocation(ParamLocation ParamLocation)
            {
                return _ParamLocations.Contains(ParamLocation);
            }
        }
        #endregion Type ParamsLocations


        // Attributs
        public static String PathToLocalParams = "./Local/local-params.xml";
        /// <summary>
        /// The public constructor replaces this with its argument, so only CreateDefault keeps this
        /// all-locations default.
        /// </summary>
        private ParamLocationParam _ParamLocationParam = new ParamLocationParam(ParamLocation.All);
        /// <summary>
        /// Table children created by NewClass; each is null when its location is inactive, and the
        /// load handler and _SetGeneric test for null before use.
        /// </summary>
        private TClassTables _ParamsBase = null;
        private TClassTables _ParamsMagasin = null;
        private TClassTables _ParamsProfil = null;
        private TClassTables _ParamsMagasinProfil = null;
        /// <summary>
        /// Single user-profile row, created by NewClass when Profil or MagasinProfil is active.
        /// </summary>
        private TClassTable _Profil = null;

        /// <summary>
        /// One key-to-row map per table, with keys lower-cased and trimmed; _MajOption rebuilds
        /// each after a load, and _SetGeneric uses them to find or register the row for a key.
        /// </summary>
        Dictionary<string, TClassTable> _DicBase = new Dictionary<string, TClassTable>();
        Dictionary<string, TClassTable> _DicMagasin = new Dictionary<string, TClassTable>();
        Dictionary<string, TClassTable> _DicProfil = new Dictionary<string, TClassTable>();
        Dictionary<string, TClassTable> _DicMagasinProfil = new Dictionary<string, TClassTable>();

        private ParamsControl.ParamsSet _Set = null;
        private CultureInfo _ProfilCulture = LoadPack.CurrentCulture;
        private IOLicence.IOLicence _Licence = null;
        /// <summary>
        /// Holds the merged current values; built from Set in the public constructor and null
        /// otherwise.
        /// </summary>
        private ParamsControl.ParamsValuesInterne _Options = null;
        private ParamsControl.LocalComportement _LocalComportement = null;

        /// <summary>
        /// Shared by CreateDefault and the public constructor, so both get base(false) and a
        /// LocalComportement wrapping this instance.
        /// </summary>
        private MetierParametre() : base(false)
        {
            _LocalComportement = new ParamsControl.LocalComportement(this);
        }

        // Constructeur
        public MetierParametre(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, ParamLocationParam ParamLocationParam, string No_Magasin, string No_Profil, Boolean Init) : this()
        {
            TransactionClient = false;
            SegmentationMagasin = false;
            _Set = Set;
            _Licence = Licence;
            _ParamLocationParam = ParamLocationParam;

            // _Options is built from Set first, then overlaid by the local file here and by
            // database rows when EvApresLoad fires.
            _Options = ParamsControl.ParamsValuesInterne.CreateFromSet(Set, Licence, No_Profil);
            _Options.No_Magasin = No_Magasin;

            // The local file is read during construction, so local values exist before any Load; a
            // later database row for a key whose SaveMethod is Local or All can still overwrite
            // them in _MajOption.
            if (_ParamLocationParam.IsParamLocation(ParamLocation.Local)) LocalParamsRead(PathToLocalParams);

            // Tables are applied in a fixed order (Repertoire, Magasin, Profil, MagasinProfil), so
            // a key accepted by several tables keeps the last value. Example: a RepertoireMagasin
            // key present in both params_base and params_magasin_profil ends with the
            // magasin-profil value.
            EvApresLoad += delegate(object sender, ContexteMetierForLoadEventArgs e)
            {
                if (_Options != null)
                {
                    if (_ParamsBase != null) _MajOption(ParamLocation.Repertoire, _ParamsBase, _DicBase, e.ContexteMetier);
                    if (_ParamsMagasin != null) _MajOption(ParamLocation.Magasin, _ParamsMagasin, _DicMagasin, e.ContexteMetier);
                    if (_ParamsProfil != null) _MajOption(ParamLocation.Profil, _ParamsProfil, _DicProfil, e.ContexteMetier);
                    if (_ParamsMagasinProfil != null) _MajOption(ParamLocation.MagasinProfil, _ParamsMagasinProfil, _DicMagasinProfil, e.ContexteMetier);
                    // Profile fields are copied only from a row not marked IsCreation; a null
                    // datafilters becomes an empty string so XmlFilter is never null after this
                    // step.
                    if (_Profil != null && !_Profil.IsCreation)
                    {
                        _Options.Username = TemplateObjet.API.FormatString.StylePrenom(_Profil["utilisateur"]);
                        _Options.XmlFilter = _Profil["datafilters"];
                        if (_Options.XmlFilter == null) _Options.XmlFilter = "";
                    }
                }
            };


            // Rewrites the local file from the current _Options values after a save, only when
            // Local is an active location.
            EvApresSauvegarde += delegate(object sender, ContexteMetierNoReturnsEventArgs e)
            {
                if (_Options != null && _ParamLocationParam.IsParamLocation(ParamLocation.Local))
                {
                    LocalParamsSave(PathToLocalParams, _Options);
                }
            };
            // Init decides whether NewMetier runs here; every factory passes true.
            if (Init) NewMetier();
        }

        /// <summary>
        /// Builds the child tables for the active locations and records them in the fields, setting
        /// the scoped tables of inactive locations to null. The returned order is base, magasin,
        /// profil, magasin-profil, then profile row. RepertoireMagasin alone also enables
        /// params_base, and either Profil or MagasinProfil enables the profile row.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            List<TClassTable> Buffer = new List<TClassTable>();
            if (_ParamLocationParam.IsParamLocation(ParamLocation.Repertoire) || _ParamLocationParam.IsParamLocation(ParamLocation.RepertoireMagasin))
            {
                _ParamsBase = new TClassTables(Parent, new Ref_ParamsBase(), ContexteCMetier);
                Buffer.Add(_ParamsBase);
            } else _ParamsBase = null;

            if (_ParamLocationParam.IsParamLocation(ParamLocation.Magasin))
            {
                _ParamsMagasin = new TClassTables(Parent, new Ref_ParamsMagasin(), ContexteCMetier);
                Buffer.Add(_ParamsMagasin);
            } else _ParamsMagasin = null;

            if (_ParamLocationParam.IsParamLocation(ParamLocation.Profil))
            {
                _ParamsProfil = new TClassTables(Parent, new Ref_ParamsProfil(), ContexteCMetier);
                Buffer.Add(_ParamsProfil);
            } else _ParamsProfil = null;

            if (_ParamLocationParam.IsParamLocation(ParamLocation.MagasinProfil))
            {
                _ParamsMagasinProfil = new TClassTables(Parent, new Ref_ParamsMagasinProfil(), ContexteCMetier);
                Buffer.Add(_ParamsMagasinProfil);
            } else _ParamsMagasinProfil = null;

            if (_ParamLocationParam.IsParamLocation(ParamLocation.MagasinProfil) || _ParamLocationParam.IsParamLocation(ParamLocation.Profil))
            {
                _Profil = new TClassTable(Parent, new Ref_Profil(), ContexteCMetier);
                Buffer.Add(_Profil);
            }

            return Buffer.ToArray();
        }

        // Méthodes

        public object GetValue(string Params_Key)
        {
            // Every getter takes MutexRead, the lock SetValue also takes, so reads and writes made
            // through these methods do not interleave; the key is used as given, and an absent key
            // returns null here.
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    return _Options[Params_Key];
                }
                return null;
            }
        }

        public Color GetColor(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // The cast needs a boxed Color; an absent key gives Color.White.
                    return (Color)_Options[Params_Key];
                }
                return Color.White;
            }
        }

        public string GetString(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // An absent key gives an empty string rather than null.
                    return (string)_Options[Params_Key];
                }
                return "";
            }
        }

        public Font GetFont(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // An absent key gives a new Arial 10 Font on each call, which the caller then
                    // owns.
                    return (Font)_Options[Params_Key];
                }
                return new Font("Arial", 10);
            }
        }

        public int GetInt32(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // Unboxing cast: the stored object must be exactly an int, and a boxed long
                    // throws InvalidCastException. An absent key gives 0.
                    return (int)_Options[Params_Key];
                }
                return 0;
            }
        }

        public Int64 GetInt64(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // Convert.ToInt64 accepts any convertible numeric, so a stored int 5 returns
                    // 5L; an absent key gives 0.
                    return Convert.ToInt64(_Options[Params_Key]);
                }
                return 0;
            }
        }

        public decimal GetDecimal(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // Convert.ToDecimal accepts any convertible numeric, and a stored string is
                    // parsed with the current culture; an absent key gives 0.
                    return Convert.ToDecimal(_Options[Params_Key]);
                }
                return 0;
            }
        }

        public bool GetBool(string Params_Key)
        {
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    // Unboxing cast, so the stored object must be a bool; an absent key gives
                    // false.
                    return (bool)_Options[Params_Key];
                }
                return false;
            }
        }

        public DateTime GetDateTime(string Params_Key)
        {
            lock (MutexRead)
            {
                // Only this getter lower-cases and trims the key, so " Date " finds "date"; the
                // other getters pass the key unchanged.
                Params_Key = Params_Key.ToLower().Trim();
                if (_Options.IsExistKey(Params_Key))
                {
                    return (DateTime)_Options[Params_Key];
                }
                return DateTime.MinValue;
            }
        }

        public void SetValue(string Params_Key, object Params_Value)
        {
            // Nothing happens when the key is unknown to _Options or _Set, or when the parameter's
            // SaveMethod is not an active location; in that last case _Options is left untouched
            // as well.
            lock (MutexRead)
            {
                if (_Options.IsExistKey(Params_Key))
                {
                    ParamsControl.Param _Param = _Set[Params_Key];
                    if (_Param != null)
                    {
                        if (!_ParamLocationParam.IsParamLocation(_Param.SaveMethod)) return;
                        TClassTable _Line = null;
                        // _Options changes before the row does, so the in-memory value is updated
                        // even when _SetGeneric deletes the row or creates none.
                        _Options[Params_Key] = Params_Value;

                        switch (_Param.SaveMethod)
                        {
                            case ParamLocation.Repertoire:
                            case ParamLocation.RepertoireMagasin:
                                _SetGeneric(_ParamsBase, Params_Key, Params_Value, _Param, _DicBase);
                                break;
                            // Local values are persisted only by LocalParamsSave, from _Options,
                            // after a save.
                            case ParamLocation.Local:
                                break;
                            case ParamLocation.Profil:
                                _Line = _SetGeneric(_ParamsProfil, Params_Key, Params_Value, _Param, _DicProfil);
                                // A null row means the value equals the default or the table is
                                // absent; otherwise the owner columns are filled, skipped when the
                                // number is empty. Example: No_Profil "12" writes 12L to
                                // no_profil.
                                if (_Line != null)
                                {
                                    if (_Options.No_Profil != "") _Line["no_profil"] = Convert.ToInt64(_Options.No_Profil);
                                }
                                break;
                            case ParamLocation.MagasinProfil:
                                _Line = _SetGeneric(_ParamsMagasinProfil, Params_Key, Params_Value, _Param, _DicMagasinProfil);
                                if (_Line != null)
                                {
                                    if (_Options.No_Magasin != "") _Line["no_magasin"] = Convert.ToInt64(_Options.No_Magasin);
                                    if (_Options.No_Profil != "") _Line["no_profil"] = Convert.ToInt64(_Options.No_Profil);
                                }
                                break;
                            case ParamLocation.Magasin:
                                _Line = _SetGeneric(_ParamsMagasin, Params_Key, Params_Value, _Param, _DicMagasin);
                                if (_Line != null)
                                {
                                    if (_Options.No_Magasin != "") _Line["no_magasin"] = Convert.ToInt64(_Options.No_Magasin);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the value into text, then finds or creates the row for the key in DicRecherche. A
        /// row still pending creation whose new value equals the default is deleted and null is
        /// returned. An existing row gets the new text. An unknown key gets a new row only when the
        /// value differs from the default. The row is returned so SetValue can fill the owner
        /// columns.
        /// </summary>
        private TClassTable _SetGeneric(TClassTables Class, string Params_Key, object Params_Value, ParamsControl.Param Param_Descriptor, Dictionary<string, TClassTable> DicRecherche)
        {
            IFormatProvider _En = new System.Globalization.CultureInfo("en-GB", true);
            string _Value = "";

            // Decimals are written with en-GB formatting, which gives a '.' separator (1.5m
            // becomes "1.5") that ConvertParamValueFromString reads back with InvariantCulture;
            // other types use their TypeConverter with InvariantCulture.
            if (Param_Descriptor.DefaultValue is decimal)
            {
                _Value = ((decimal)Params_Value).ToString(_En);
            }
            else
            {
                TypeConverter _Convert = System.ComponentModel.TypeDescriptor.GetConverter(Param_Descriptor.DefaultValue.GetType());
                _Value = _Convert.ConvertToString(null, CultureInfo.InvariantCulture, Params_Value);
            }

            if (Class != null)
            {
                if (DicRecherche.ContainsKey(Params_Key))
                {
                    // Equals compares with the descriptor's default, so the boxed types must
                    // match: an int 0 does not equal a long default 0.
                    if (DicRecherche[Params_Key].IsCreation && Params_Value.Equals(Param_Descriptor.DefaultValue))
                    {
                        DicRecherche[Params_Key].Delete();
                        return null;
                    }
                    DicRecherche[Params_Key]["params_value"] = _Value;
                    DicRecherche[Params_Key].Restore();
                    return DicRecherche[Params_Key];
                }
                else
                {
                    if (!Params_Value.Equals(Param_Descriptor.DefaultValue))
                    {
                        // The new row goes into DicRecherche at once, so a second SetValue on the
                        // same key updates it instead of adding another.
                        TClassTable CL = Class.AddNewClassTable();
                        CL["params_key"] = Params_Key;
                        CL["params_value"] = _Value;
                        DicRecherche.Add(Params_Key, CL);
                        return CL;
                    }
                    else return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns stored text into the descriptor's type. The descriptor comes from the argument or,
        /// failing that, from _Set by lower-cased paramName. With neither, an ArgumentException is
        /// thrown, and an unknown name throws or returns null according to
        /// throwExceptionOnParamNotFound.
        /// </summary>
        public object ConvertParamValueFromString(string paramValue, string paramName = null, ParamsControl.Param paramDescriptor = null, bool throwExceptionOnParamNotFound = true)
        {
            if (paramDescriptor == null)
            {
                if (paramName == null)
                    throw new ArgumentException("paramName ou paramDescriptor doivent être renseignés");
                paramDescriptor = _Set[paramName.ToLower()];

                if (paramDescriptor == null)
                {
                    if (throwExceptionOnParamNotFound)
                        throw new Exception(LoadPack.Translate("Le paramètre spécifié n'a pas été trouvé"));
                    return null;
                }
            }

            if (paramValue == null)
            {
                // A null text yields the descriptor's default value.
                return paramDescriptor.DefaultValue;
            }
            else if (paramDescriptor.DefaultValue is decimal)
            {
                // Decimals parse with InvariantCulture, matching the text that _SetGeneric writes:
                // "1.5" becomes 1.5m.
                return Convert.ToDecimal(paramValue, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                if (paramDescriptor.DefaultValue is bool)
                {
                    // Boolean values may be stored as 1 or 0; these are mapped to true or false
                    // before conversion, so "1" becomes true, and other texts pass unchanged.
                    if (paramValue == "1") paramValue = "true";
                    else if (paramValue == "0") paramValue = "false";
                }
                // The first attempt uses InvariantCulture; on any failure the culture-dependent
                // overload is tried, and its exception, if any, reaches the caller.
                try
                {
                    return TypeDescriptor.GetConverter(paramDescriptor.DefaultValue.GetType()).ConvertFromString(null, System.Globalization.CultureInfo.InvariantCulture, paramValue);
                }
                catch
                {
                    return TypeDescriptor.GetConverter(paramDescriptor.DefaultValue.GetType()).ConvertFromString(paramValue);
                }
            }
        }

        /// <summary>
        /// Rebuilds DicRecherche from the loaded rows of one table and copies their values into
        /// _Options. A row is taken when its key is unknown to _Set or its SaveMethod is All,
        /// Local, RepertoireMagasin or the table's own location, and rows reserved for other
        /// locations are ignored. Failures are logged per row, and the loop goes on.
        /// </summary>
        private void _MajOption(ParamLocation paramLocation, IEnumerable<TClassTable> IEnumerables, Dictionary<string, TClassTable> DicRecherche, RepGestionBase.ContexteMetier ContexteMetier)
        {
            DicRecherche.Clear();

            foreach (TClassTable _Enumerable in IEnumerables)
            {
                try
                {
                    dynamic _Quarantaine = _Enumerable["quarantaine"];
                    string _ParamsKey = _Enumerable["params_key"];
                    // Rows without a key are skipped and never registered.
                    if (_ParamsKey == null)
                    {
                        continue;
                    }
                    _ParamsKey = _ParamsKey.ToLower().Trim();
                    ParamsControl.Param _Param = _Set[_ParamsKey];

                    if (_Param == null ||
                        _Param.SaveMethod == ParamLocation.All ||
                        _Param.SaveMethod == ParamLocation.Local ||
                        _Param.SaveMethod == ParamLocation.RepertoireMagasin ||
                        _Param.SaveMethod == paramLocation)
                    {
                        #region Charge la valeur
                        // Only the first row seen for a key is registered, so with duplicates
                        // SetValue later updates that first row, while each non-quarantined
                        // duplicate still overwrites _Options in turn.
                        if (!DicRecherche.ContainsKey(_ParamsKey))
                        {
                            DicRecherche.Add(_ParamsKey, _Enumerable);
                        }
                        //Si la donnée n'est pas en quarantaine, on la charge
                        if (_Quarantaine != (int)RepCommon.TypeQuarantaine.EnQuarantaine)
                        {
                            _ParamsKey = _ParamsKey.ToLower();

                            //Calcul de la valeur et mise à jour du champ.
                            try
                            {
                                ParamsControl.Param _LocalParam = _Set[_ParamsKey];
                                // Keys unknown to _Set are registered in DicRecherche but never
                                // loaded into _Options.
                                if (_LocalParam != null)
                                {
                                    object _Value = ConvertParamValueFromString(_Enumerable["params_value"], null, _LocalParam);
                                    try
                                    {
                                        // A failing assignment into _Options is ignored silently
                                        // and leaves the previous value.
                                        _Options[_ParamsKey] = _Value;
                                    }
                                    catch { }
                                }
                            }
                            catch (Exception Ex)
                            {
                                ContexteMetier.ProgressTraitment.Logs.Error(new UEG_Exception(Ex, 33554603, _ParamsKey));
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        //On ne prend pas en charge les valeurs réservés à un autre type de sauvegarde
                    }
                }
                catch (Exception Ex)
                {
                    // Errors outside the conversion step, such as reading the row's fields, are
                    // logged as warnings against the table instead of errors against the key.
                    ContexteMetier.ProgressTraitment.Logs.Warning(new UEG_Exception(Ex, 33554561, IEnumerables.ToString()));
                }
            }
        }

        public ParamsControl.LocalComportement LocalComportement
        {
            get
            {
                // Created once in the private constructor around this instance.
                return _LocalComportement;
            }
        }

        /// <summary>
        /// Lecture des paramètres locaux dans le fichier xml
        /// </summary>
        /// <param name="Filename"></param>
        private void LocalParamsRead(String Filename)
        {
            // Locks this instance, the same lock that LocalParamsSave takes, so reading and
            // rewriting the file do not overlap for one instance.
            lock (this)
            {
                try
                {
                    System.Xml.XmlDocument _XmlDocument = new System.Xml.XmlDocument();
                    // A null XmlResolver stops XmlDocument from resolving external resources such
                    // as DTDs or entities referenced by the file.
                    _XmlDocument.XmlResolver = null;
                    _XmlDocument.Load(Filename);

                    // LocalParamsSave writes no XML declaration, so the first node is the
                    // <localparams> root; element names are lower-cased before lookup, and names
                    // unknown to _Set are skipped here but kept by LocalParamsSave.
                    foreach (System.Xml.XmlNode _Node in _XmlDocument.FirstChild)
                    {
                        String _NodeKey = _Node.LocalName.ToLower();
                        ParamsControl.Param _Param = _Set[_NodeKey];
                        if (_Param != null)
                        {
                            try
                            {
                                object _Value = null;
                                try
                                {
                                    // Same two-step conversion as ConvertParamValueFromString,
                                    // invariant first and then culture-dependent, but without its
                                    // decimal and 1/0 handling.
                                    _Value = TypeDescriptor.GetConverter(_Param.DefaultValue.GetType()).ConvertFromString(null, CultureInfo.InvariantCulture, _Node.InnerText);
                                }
                                catch
                                {
                                    _Value = TypeDescriptor.GetConverter(_Param.DefaultValue.GetType()).ConvertFromString(_Node.InnerText);
                                }

                                try
                                {
                                    _Options[_NodeKey] = _Value;
                                }
                                catch
                                {
                                }
                            }
                            catch (Exception EX)
                            {
                                logger.ULog.AppLog.Error(new UEG_Exception(EX, 33554603, _NodeKey));
                            }
                        }
                    }
                }
                catch (System.IO.DirectoryNotFoundException EX)
                {
                    // A missing directory or file only logs a warning and leaves _Options as built
                    // from Set; any other error is wrapped and rethrown.
                    logger.ULog.AppLog.Warning(EX, "Les paramètres locaux n'ont pas été trouvés, utilisation des valeurs par défaut...");
                }
                catch (System.IO.FileNotFoundException EX)
                {
                    logger.ULog.AppLog.Warning(EX, "Les paramètres locaux n'ont pas été trouvés, utilisation des valeurs par défaut...");
                }
                catch (Exception EX)
                {
                    throw new UEG_Exception(EX, 33554562);
                }
                finally
                {
                    // SetChanged runs whether reading succeeded or not, including when the wrapped
                    // exception is rethrown.
                    _Options.SetChanged();
                }
            }
        }

        /// <summary>
        /// Rewrites the local file under a &lt;localparams&gt; root. Entries of the current file
        /// whose names are not in _Set are kept with their text, then every Local parameter of _Set
        /// is written from SetToSave.
        /// </summary>
        private void LocalParamsSave(string Filename, ParamsControl.ParamsValuesInterne SetToSave)
        {
            lock (this)
            {
                Dictionary<string, string> _Buffer = new Dictionary<string, string>();
                try
                {
                    System.Xml.XmlDocument _XmlDocument = new System.Xml.XmlDocument();
                    _XmlDocument.XmlResolver = null;
                    _XmlDocument.Load(Filename);

                    foreach (System.Xml.XmlNode _Node in _XmlDocument.FirstChild)
                    {
                        String _NodeKey = _Node.LocalName.ToLower();
                        ParamsControl.Param _Param = _Set[_NodeKey];
                        if (_Param == null)
                        {
                            // Preserved names are lower-cased, and a repeated unknown name makes
                            // Add throw, which the general catch below wraps and rethrows before
                            // anything is written.
                            _Buffer.Add(_Node.LocalName.ToLower(), _Node.InnerText);
                        }
                    }
                }
                catch (System.IO.FileNotFoundException)
                {
                }
                catch (Exception EX)
                {
                    // Only FileNotFoundException is tolerated above, which leaves _Buffer empty;
                    // anything else, including a missing directory, is wrapped here before any
                    // file is created.
                    throw new UEG_Exception(EX, 33554562);
                }

                System.IO.FileInfo _FileInfo = new System.IO.FileInfo(Filename);
                // The temporary file is placed in the target's own directory, which keeps it on
                // the same volume as required by FileInfo.Replace.
                string _TempFilename = _FileInfo.Directory.FullName.TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar + "tempmane.sav";
                System.IO.TextWriter _Write = System.IO.File.CreateText(_TempFilename);
                try
                {
                    _Write.WriteLine("<localparams>");
                    foreach (KeyValuePair<string, string> _Kvp in _Buffer)
                    {
                        _Write.WriteLine(string.Format("<{0}>{1}</{0}>", _Kvp.Key, System.Security.SecurityElement.Escape(_Kvp.Value)));
                    }

                    foreach (ParamsControl.Param Cur in _Set)
                    {
                        if (Cur.SaveMethod == ParamLocation.Local)
                        {
                            object _Obj = SetToSave[Cur.Name];
                            // Values are written with their TypeConverter and InvariantCulture,
                            // the culture LocalParamsRead tries first; SecurityElement.Escape
                            // replaces <, >, &, quotes and apostrophes, so a value a<b is stored
                            // as a&lt;b.
                            string _Value = TypeDescriptor.GetConverter(_Obj.GetType()).ConvertToString(null, CultureInfo.InvariantCulture, _Obj);
                            string _Key = Cur.Name;
                            _Write.WriteLine(string.Format("<{0}>{1}</{0}>", _Key, System.Security.SecurityElement.Escape(_Value)));
                        }
                    }
                    _Write.WriteLine("</localparams>");
                }
                finally
                {
                    // Close runs in finally, so the temp file handle is released even when a
                    // conversion throws, and the target file stays unchanged in that case.
                    _Write.Close();
                }
                System.IO.FileInfo _TempFileInfo = new System.IO.FileInfo(_TempFilename);
                System.IO.FileInfo _FileInfo2 = new System.IO.FileInfo(Filename);
                // An existing target is swapped out with its previous content kept as
                // Filename.bak; otherwise the temp file is simply moved into place.
                if (_FileInfo2.Exists) _TempFileInfo.Replace(Filename, Filename + ".bak");
                else _TempFileInfo.MoveTo(Filename);
            }
        }
        #region Statics
        /// <summary>
        /// Crée un jeu de paramètres indépendant du profil et du magasin. Pas de chargement effectué depuis la base de données
        /// </summary>
        /// <returns>Une nouvelle instance de <see cref="MetierParametre"/></returns>
        public static MetierParametre CreateDefault()
        {
            // Uses the private constructor only: no Set, no _Options, no tables, and nothing
            // loaded.
            return new MetierParametre();
        }

        public static MetierParametre CreateFromProfil(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Profil)
        {
            // Profil-only location set, so the empty No_Magasin is never checked.
            return CreateFromMagasinProfil(Licence, Set, new ParamLocationParam(ParamLocation.Profil), "", No_Profil);
        }

        public static MetierParametre CreateFromMagasin(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin)
        {
            return CreateFromMagasinProfil(Licence, Set, new ParamLocationParam(ParamLocation.Magasin), No_Magasin, "");
        }

        public static MetierParametre CreateFromAllMagasinProfil(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin, string No_Profil)
        {
            // All expands to every location, so both numbers must parse as Int64 and the local
            // file is read.
            return CreateFromMagasinProfil(Licence, Set, new ParamLocationParam(ParamLocation.All), No_Magasin, No_Profil);
        }

        public static MetierParametre CreateFromRepMagasinProfil(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin, string No_Profil)
        {
            // Lists the five database locations and leaves out Local, so the local file is neither
            // read nor written.
            return CreateFromMagasinProfil(Licence, Set, new ParamLocationParam(ParamLocation.RepertoireMagasin, ParamLocation.Repertoire, ParamLocation.Profil, ParamLocation.MagasinProfil, ParamLocation.Magasin), No_Magasin, No_Profil);
        }

        public static MetierParametre CreateFromRepMagasin(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin)
        {
            // Base and magasin tables only; no profile row is created because neither Profil nor
            // MagasinProfil is present.
            return CreateFromMagasinProfil(Licence, Set, new ParamLocationParam(ParamLocation.RepertoireMagasin, ParamLocation.Repertoire, ParamLocation.Magasin), No_Magasin, "");
        }

        /// <summary>
        /// Constructs with Init true, then checks the numbers. Magasin or MagasinProfil requires
        /// No_Magasin to parse as Int64, and Profil or MagasinProfil requires the same of
        /// No_Profil. A failure throws UEG_Exception with a translated message. Because the check
        /// follows construction, the local file has already been read when it throws.
        /// </summary>
        public static MetierParametre CreateFromMagasinProfil(IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, ParamLocationParam ParamLocationParam, string No_Magasin, string No_Profil)
        {
            MetierParametre _Res = new MetierParametre(Licence, Set, ParamLocationParam, No_Magasin, No_Profil, true);
            if (ParamLocationParam.IsParamLocation(ParamLocation.Magasin) || ParamLocationParam.IsParamLocation(ParamLocation.MagasinProfil))
            {
                try
                {
                    // Convert.ToInt64 throws for text such as "" or "abc"; the result itself is
                    // discarded.
                    Convert.ToInt64(No_Magasin);
                }
                catch
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Vous devez préciser un magasin valide"));
                }
            }

            if (ParamLocationParam.IsParamLocation(ParamLocation.Profil) || ParamLocationParam.IsParamLocation(ParamLocation.MagasinProfil))
            {
                try
                {
                    Convert.ToInt64(No_Profil);
                }
                catch
                {
                    throw new UEG_Exception(16777378, LoadPack.Translate("Vous devez préciser un profil valide"));
                }
            }
            return _Res;
        }

        public static MetierParametre LoadFromProfil(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Profil)
        {
            // The filters embed No_Profil as text after CreateFromProfil has checked that it
            // parses as Int64; they target params_profil and the userprofil row.
            MetierParametre _Res = CreateFromProfil(Licence, Set, No_Profil);
            _Res.Load(
                Contexte
                    , new ChampWhere("params_profil", string.Format("params_profil.no_profil = {0}", No_Profil), "", "")
                    , new ChampWhere("userprofil", string.Format("userprofil.no_profil = {0}", No_Profil), "", "")
            );
            return _Res;
        }

        public static MetierParametre LoadFromMagasin(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin)
        {
            // Only params_magasin gets a filter, since no profile tables exist for this location
            // set.
            MetierParametre _Res = CreateFromMagasin(Licence, Set, No_Magasin);
            _Res.Load(
                Contexte
                    , new ChampWhere("params_magasin", string.Format("params_magasin.no_magasin = {0}", No_Magasin), "", "")
            );
            return _Res;
        }

        public static MetierParametre LoadFromAllMagasinProfil(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin, string No_Profil)
        {
            // Filters cover the three scoped tables and the userprofil row; no ChampWhere is
            // passed for params_base.
            MetierParametre _Res = CreateFromAllMagasinProfil(Licence, Set, No_Magasin, No_Profil);
            _Res.Load(
                Contexte
                    , new ChampWhere("params_magasin", string.Format("params_magasin.no_magasin = {0}", No_Magasin), "", "")
                    , new ChampWhere("params_magasin_profil", string.Format("params_magasin_profil.no_magasin = {0} AND params_magasin_profil.no_profil = {1}", No_Magasin, No_Profil), "", "")
                    , new ChampWhere("params_profil", string.Format("params_profil.no_profil = {0}", No_Profil), "", "")
                    , new ChampWhere("userprofil", string.Format("userprofil.no_profil = {0}", No_Profil), "", "")
            );
            return _Res;
        }


        public static MetierParametre LoadFromRepMagasinProfil(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin, string No_Profil)
        {
            // Same filters as LoadFromAllMagasinProfil; only the location set differs, leaving out
            // Local.
            MetierParametre _Res = CreateFromRepMagasinProfil(Licence, Set, No_Magasin, No_Profil);
            _Res.Load(
                Contexte
                    , new ChampWhere("params_magasin", string.Format("params_magasin.no_magasin = {0}", No_Magasin), "", "")
                    , new ChampWhere("params_magasin_profil", string.Format("params_magasin_profil.no_magasin = {0} AND params_magasin_profil.no_profil = {1}", No_Magasin, No_Profil), "", "")
                    , new ChampWhere("params_profil", string.Format("params_profil.no_profil = {0}", No_Profil), "", "")
                    , new ChampWhere("userprofil", string.Format("userprofil.no_profil = {0}", No_Profil), "", "")
            );
            return _Res;
        }

        public static MetierParametre LoadFromRepMagasin(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, string No_Magasin)
        {
            // params_base and params_magasin are both created, but a ChampWhere is passed only for
            // params_magasin.
            MetierParametre _Res = CreateFromRepMagasin(Licence, Set, No_Magasin);
            _Res.Load(
                Contexte
                    , new ChampWhere("params_magasin", string.Format("params_magasin.no_magasin = {0}", No_Magasin), "", "")
            );
            return _Res;
        }

        public static MetierParametre LoadFromMagasinProfil(RepGestionBase.ContexteMetier Contexte, IOLicence.IOLicence Licence, ParamsControl.ParamsSet Set, ParamLocationParam ParamLocationParam, string No_Magasin, string No_Profil)
        {
            MetierParametre _Res = CreateFromMagasinProfil(Licence, Set, ParamLocationParam, No_Magasin, No_Profil);
            // Filters follow the location set: one per active scoped table, plus the userprofil
            // filter whenever a profile row exists, matching the children that NewClass creates.
            List<ChampWhere> _Where = new List<ChampWhere>();
            if (ParamLocationParam.IsParamLocation(ParamLocation.Magasin))
            {
                _Where.Add(new ChampWhere("params_magasin", string.Format("params_magasin.no_magasin = {0}", No_Magasin), "", ""));
            }
            if (ParamLocationParam.IsParamLocation(ParamLocation.Profil))
            {
                _Where.Add(new ChampWhere("params_profil", string.Format("params_profil.no_profil = {0}", No_Profil), "", ""));
            }
            if (ParamLocationParam.IsParamLocation(ParamLocation.MagasinProfil))
            {
                _Where.Add(new ChampWhere("params_magasin_profil", string.Format("params_magasin_profil.no_magasin = {0} AND params_magasin_profil.no_profil = {1}", No_Magasin, No_Profil), "", ""));
            }
            if (ParamLocationParam.IsParamLocation(ParamLocation.Profil) || ParamLocationParam.IsParamLocation(ParamLocation.MagasinProfil))
                _Where.Add(new ChampWhere("userprofil", string.Format("userprofil.no_profil = {0}", No_Profil), "", ""));

            _Res.Load(Contexte, _Where.ToArray());
            return _Res;
        }
        #endregion
        #region CMetier Override

        /// <summary>
        /// No data checks are defined here, so the list is always empty.
        /// </summary>
        public override List<int> ListCheckData() { return new List<int>(); }

        #endregion
    }
}
