using System;
using System.Collections.Generic;
using System.Reflection;

namespace TemplateObjet.ParamsControl
{
    /// <summary>
    /// Les valeurs en mémoire des paramètres d'un jeu : une valeur par paramètre (sa valeur par
    /// défaut au départ). Les paramètres qui sont des champs des réglages de comportement, de
    /// thème ou de graphiques sont reportés dans ces objets.
    /// </summary>
    public class ParamsValuesInterne
    {
        private readonly Dictionary<string, object> _Valeurs = new Dictionary<string, object>();
        private ParamsSet _Set;

        public readonly PreParamsComportement Comportement = new PreParamsComportement();
        public readonly PreParamsTheme Theme = new PreParamsTheme();
        public readonly PreParamsGraphs Graphs = new PreParamsGraphs();
        public IOLicence.IOLicence Licence;
        public string No_Profil = "";
        public string No_Magasin = "";
        public string XmlFilter = "";
        public string Username = "";
        public bool Drafting = false;
        private DateTime _ValidityDate = DateTime.Now;

        /// <summary>Levé quand les valeurs ont changé (après un chargement).</summary>
        public event EventHandler Changed;

        /// <summary>Valeurs par défaut de tous les paramètres du jeu.</summary>
        public static ParamsValuesInterne CreateFromSet(ParamsSet Set, IOLicence.IOLicence Licence, string No_Profil)
        {
            ParamsValuesInterne v = new ParamsValuesInterne();
            v._Set = Set;
            v.Licence = Licence;
            v.No_Profil = No_Profil ?? "";
            foreach (Param p in Set)
                v[p.Name] = AutoObject.StaticClone(p.DefaultValue);
            return v;
        }

        /// <summary>Date depuis laquelle les valeurs actuelles sont en place.</summary>
        public DateTime ValidityDate
        {
            get { return _ValidityDate; }
        }

        public bool IsExistKey(string Key)
        {
            lock (_Valeurs) return Key != null && _Valeurs.ContainsKey(Key.ToLower().Trim());
        }

        /// <summary>Valeur d'un paramètre ; écrire une valeur d'un autre type que celui du paramètre lève InvalidCastException.</summary>
        public object this[string Key]
        {
            get
            {
                lock (_Valeurs)
                {
                    object v;
                    return _Valeurs.TryGetValue(Key.ToLower().Trim(), out v) ? v : null;
                }
            }
            set
            {
                string k = Key.ToLower().Trim();
                Param p = _Set == null ? null : _Set[k];
                if (p != null && value != null && !p.DefaultValue.GetType().IsInstanceOfType(value))
                    throw new InvalidCastException(k);
                lock (_Valeurs) _Valeurs[k] = value;
                Reporter(Comportement, k, value);
                Reporter(Theme, k, value);
                Reporter(Graphs, k, value);
            }
        }

        private static void Reporter(object cible, string k, object value)
        {
            foreach (FieldInfo f in cible.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (!f.IsInitOnly && string.Equals(f.Name, k, StringComparison.OrdinalIgnoreCase)
                    && value != null && f.FieldType.IsInstanceOfType(value))
                    f.SetValue(cible, value);
            }
        }

        /// <summary>Signale que les valeurs ont changé.</summary>
        public void SetChanged()
        {
            _ValidityDate = DateTime.Now;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
