using System;
using RepCommon;
using TemplateObjet.ParamsControl;

namespace LogApplicatif
{
    /// <summary>
    /// Mise en texte d'une colonne qui porte une valeur de l'énumération T : sa description.
    /// </summary>
    public static class CEnum<T> where T : struct
    {
        /// <summary>
        /// La description de la valeur lue (première valeur de la ligne) ; rien pour une valeur absente.
        /// </summary>
        public static string PEnum(IParamsValues UserParams, IDonneeTransform IDonneeTransform, params object[] Reader)
        {
            if (Reader == null || Reader.Length == 0 || Reader[0] == null || Reader[0] is DBNull)
                return "";
            return TemplateObjet.EnumDescription.ReturnDescription((Enum)Enum.ToObject(typeof(T), Convert.ToInt64(Reader[0])));
        }
    }
}
