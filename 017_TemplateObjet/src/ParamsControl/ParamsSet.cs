using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace TemplateObjet.ParamsControl
{
    /// <summary>Où un paramètre est gardé.</summary>
    public enum ParamLocation
    {
        All,
        /// <summary>Dans la base, commun à tous (params_base).</summary>
        Repertoire,
        /// <summary>Dans la base, commun à tous, lu aussi par magasin.</summary>
        RepertoireMagasin,
        /// <summary>Par magasin (params_magasin).</summary>
        Magasin,
        /// <summary>Par profil (params_profil).</summary>
        Profil,
        /// <summary>Par magasin et profil (params_magasin_profil).</summary>
        MagasinProfil,
        /// <summary>Sur le poste (fichier local).</summary>
        Local
    }

    /// <summary>Marque d'un contexte métier dans lequel les paramètres se sauvent.</summary>
    public interface IContexteMetier
    {
    }

    /// <summary>Description d'un paramètre : nom (en minuscules), valeur par défaut (qui en donne le type), lieu.</summary>
    public class Param
    {
        public readonly string Name;
        public readonly object DefaultValue;
        public readonly ParamLocation SaveMethod;
        public string Description;

        public Param(string Name, object DefaultValue, ParamLocation SaveMethod)
        {
            if (DefaultValue == null) throw new ArgumentNullException("DefaultValue");
            this.Name = Name.ToLower().Trim();
            this.DefaultValue = DefaultValue;
            this.SaveMethod = SaveMethod;
        }

        public Param(string Name, object DefaultValue, ParamLocation SaveMethod, string Description)
            : this(Name, DefaultValue, SaveMethod)
        {
            this.Description = Description;
        }
    }

    /// <summary>
    /// Le jeu des paramètres connus. Il contient d'office les champs des réglages de comportement
    /// (par magasin), de thème et de graphiques (par profil) ; les plug-ins y ajoutent les leurs.
    /// </summary>
    public partial class ParamsSet : IEnumerable<Param>
    {
        private readonly Dictionary<string, Param> _Params = new Dictionary<string, Param>();
        private readonly List<Param> _Ordre = new List<Param>();

        public ParamsSet()
        {
            AddFields(new PreParamsComportement(), ParamLocation.Magasin);
            AddFields(new PreParamsTheme(), ParamLocation.Profil);
            AddFields(new PreParamsGraphs(), ParamLocation.Profil);
        }

        private void AddFields(object defauts, ParamLocation lieu)
        {
            foreach (FieldInfo f in defauts.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(defauts);
                if (v != null) Add(new Param(f.Name, v, lieu));
            }
        }

        /// <summary>Ajoute (ou remplace) un paramètre.</summary>
        public void Add(Param Param)
        {
            if (_Params.ContainsKey(Param.Name)) _Ordre.Remove(_Params[Param.Name]);
            _Params[Param.Name] = Param;
            _Ordre.Add(Param);
        }

        /// <summary>Le paramètre de ce nom (sans égard à la casse), null s'il est inconnu.</summary>
        public Param this[string Key]
        {
            get
            {
                Param p;
                return Key != null && _Params.TryGetValue(Key.ToLower().Trim(), out p) ? p : null;
            }
        }

        public int Count
        {
            get { return _Ordre.Count; }
        }

        public IEnumerator<Param> GetEnumerator()
        {
            return _Ordre.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
