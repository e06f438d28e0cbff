using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace TemplateObjet
{
    /// <summary>Objet qui se sauve et se relit en XML (XmlSerializer).</summary>
    [Serializable]
    public class SerializableXml<T>
    {
        /// <summary>Le texte XML de l'objet.</summary>
        public virtual string ToXml()
        {
            return SerializableXml.ToXml(this, typeof(T));
        }

        /// <summary>Relit un objet ; un texte vide ou illisible rend un objet neuf (valeurs par défaut).</summary>
        public static T LoadFromXML(string XML)
        {
            if (string.IsNullOrEmpty(XML)) return Activator.CreateInstance<T>();
            try
            {
                return LoadFromXMLWithError(XML);
            }
            catch (InvalidOperationException ex)
            {
                logger.ULog.AppLog.Warning(ex, typeof(T).Name);
                return Activator.CreateInstance<T>();
            }
        }

        /// <summary>Relit un objet ; un texte illisible lève InvalidOperationException.</summary>
        public static T LoadFromXMLWithError(string XML)
        {
            XmlSerializer s = new XmlSerializer(typeof(T));
            using (StringReader r = new StringReader(XML))
            {
                return (T)s.Deserialize(r);
            }
        }
    }

    /// <summary>Outils XML communs.</summary>
    public static class SerializableXml
    {
        /// <summary>Texte XML (sans déclaration) d'un objet du type donné.</summary>
        public static string ToXml(object o, Type type)
        {
            XmlSerializer s = new XmlSerializer(type);
            StringBuilder sb = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                s.Serialize(w, o);
            }
            return sb.ToString();
        }

        /// <summary>Retire d'un texte les caractères interdits en XML, pour le stocker dans un champ XML.</summary>
        public static string StringXML(string text)
        {
            if (text == null) return "";
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
                if (XmlConvert.IsXmlChar(c) || char.IsSurrogate(c)) sb.Append(c);
            return sb.ToString();
        }
    }
}
