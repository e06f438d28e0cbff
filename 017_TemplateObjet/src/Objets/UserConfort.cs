/*
 * Per-window user preferences kept as name/value pairs. The constructor loads the XML file into a
 * dictionary, LoadParam reads from it converting to the caller's default type, and SauvParam
 * stores a value then rewrites the whole file. Each value is written with its assembly-qualified
 * type name and the invariant-culture text from that type's TypeConverter, and read back through
 * the converter of the named type. The dictionary also serves as the lock for reading and writing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml;

namespace TemplateObjet
{
    /// <summary>
    /// Réglages de confort d'une fenêtre pour l'utilisateur (dernières options cochées, affichage
    /// choisi...), gardés dans un fichier XML : un élément par réglage, type et valeur.
    /// </summary>
    public class UserConfort
    {
        private readonly string _Fichier;
        /// <summary>
        /// Holds the values as converted on load or as given to SauvParam.
        /// </summary>
        private readonly Dictionary<string, object> _Valeurs = new Dictionary<string, object>();

        /// <summary>Nom de la fenêtre.</summary>
        public readonly string Nom;

        /// <summary>Réglages de la fenêtre Nom, gardés dans Fichier (en mémoire seulement si null).</summary>
        public UserConfort(string Nom, string Fichier)
        {
            this.Nom = Nom;
            _Fichier = Fichier;
            // A missing file, or a null Fichier, leaves the dictionary empty.
            Lire();
        }

        /// <summary>Valeur gardée sous ce nom, ou Defaut (et du type de Defaut) si aucune.</summary>
        public object LoadParam(string Name, object Defaut)
        {
            lock (_Valeurs)
            {
                object v;
                // A missing name and a stored null both give Defaut.
                if (!_Valeurs.TryGetValue(Name, out v) || v == null) return Defaut;
                // Defaut's type decides the result. A stored long 5 with Defaut 0 (an int) comes
                // back as int 5, while a value that cannot convert, such as "abc" for an int,
                // gives Defaut. With a null Defaut the stored value is returned as is.
                if (Defaut != null && v.GetType() != Defaut.GetType())
                {
                    try
                    {
                        v = Defaut.GetType().IsEnum ? Enum.ToObject(Defaut.GetType(), v) : Convert.ChangeType(v, Defaut.GetType(), CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        return Defaut;
                    }
                }
                return v;
            }
        }

        /// <summary>Garde la valeur sous ce nom et réécrit le fichier.</summary>
        public void SauvParam(string Name, object Value)
        {
            lock (_Valeurs)
            {
                _Valeurs[Name] = Value;
                // Every call rewrites the entire file inside the lock. An I/O error reaches the
                // caller with the new value already kept in memory.
                Ecrire();
            }
        }

        private void Lire()
        {
            if (_Fichier == null || !File.Exists(_Fichier)) return;
            try
            {
                // No external resources are fetched while the file loads.
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(_Fichier);
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("param"))
                {
                    // A type name that no longer resolves makes Type.GetType return null, and that
                    // entry is skipped.
                    Type t = Type.GetType(e.GetAttribute("type"));
                    if (t == null) continue;
                    // When a name appears twice, the later element wins.
                    _Valeurs[e.GetAttribute("name")] = TypeDescriptor.GetConverter(t).ConvertFromInvariantString(e.InnerText);
                }
            }
            catch (Exception ex)
            {
                // Any error ends loading, but entries read before it stay in the dictionary.
                logger.ULog.AppLog.Warning(ex, _Fichier);
            }
        }

        private void Ecrire()
        {
            if (_Fichier == null) return;
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("confort");
            root.SetAttribute("nom", Nom);
            doc.AppendChild(root);
            foreach (KeyValuePair<string, object> kv in _Valeurs)
            {
                // Null values are dropped from the file.
                if (kv.Value == null) continue;
                TypeConverter c = TypeDescriptor.GetConverter(kv.Value.GetType());
                // A value whose converter cannot go both to and from string stays in memory only
                // and is not written.
                if (!c.CanConvertTo(typeof(string)) || !c.CanConvertFrom(typeof(string))) continue;
                XmlElement e = doc.CreateElement("param");
                e.SetAttribute("name", kv.Key);
                e.SetAttribute("type", kv.Value.GetType().AssemblyQualifiedName);
                e.InnerText = c.ConvertToInvariantString(kv.Value);
                root.AppendChild(e);
            }
            // The folder is created on the first save.
            string dir = Path.GetDirectoryName(Path.GetFullPath(_Fichier));
            Directory.CreateDirectory(dir);
            doc.Save(_Fichier);
        }
    }
}
