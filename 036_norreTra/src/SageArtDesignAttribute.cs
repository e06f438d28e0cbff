using System;
using System.Reflection;

namespace norreTra
{
    /// <summary>
    /// Attribut pour le listing des désignations articles
    /// </summary>
    public class SageArtDesignAttribute : Attribute
    {
        /// <summary>
        /// Champs de la base sur lesquels il faut trier
        /// </summary>
        public readonly string[] SQLFieldToSort = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="Field">Champs de la base sur lesquels il faut trier</param>
        public SageArtDesignAttribute(params string[] Field)
        {
            this.SQLFieldToSort = Field;
        }

        /// <summary>
        /// Retourne l'attribut d'une enum
        /// </summary>
        /// <param name="value">Valeur de l'enum</param>
        /// <returns>Attribut de l'enum</returns>
        public static SageArtDesignAttribute ReturnAttribute(object value)
        {
            // Any failure (enum value without a name, or a member without this attribute) returns
            // null instead of throwing, so callers must handle a null result.
            try
            {
                FieldInfo fi = value.GetType().GetField(Enum.GetName(value.GetType(), value));
                // Index 0 throws when the member has no attribute; the catch below turns that into
                // null.
                return (SageArtDesignAttribute)(fi.GetCustomAttributes(typeof(SageArtDesignAttribute), false)[0]);
            }
            catch
            {
                return null;
            }
        }
    }
}
