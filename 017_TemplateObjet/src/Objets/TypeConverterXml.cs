/*
 * TypeConverter between a T and its XmlSerializer text, so a composite setting can be stored
 * wherever a string converter is used. Any other source or destination type is left to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace TemplateObjet
{
    /// <summary>
    /// Convertisseur entre un objet et son texte XML (XmlSerializer), pour garder un réglage
    /// composé dans un champ texte (paramètres, réglages de confort).
    /// </summary>
    public class TypeConverterXml<T> : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string s = value as string;
            if (s == null) return base.ConvertFrom(context, culture, value);
            // Blank or whitespace-only text gives a new T with default values. Unreadable XML
            // still throws from Deserialize.
            if (s.Trim().Length == 0) return Activator.CreateInstance<T>();
            using (StringReader r = new StringReader(s))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(r);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a T is written. The text has no XML declaration, and ConvertFrom reads it back.
            if (destinationType == typeof(string) && value is T)
                return SerializableXml.ToXml(value, typeof(T));
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
