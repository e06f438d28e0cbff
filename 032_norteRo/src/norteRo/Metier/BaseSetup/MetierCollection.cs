using System;
using RepGestionBase;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Les collections (table collection).
    /// </summary>
    public partial class MetierCollection
    {
        /// <summary>
        /// La collection proposée d'office : la collection par défaut des paramètres de l'utilisateur
        /// quand elle existe, sinon null.
        /// </summary>
        public static long? AutoCollection(ContexteMetier Contexte)
        {
            string defaut = Contexte.UserParams == null || Contexte.UserParams.LocalComportement == null ? "" : Contexte.UserParams.LocalComportement.CollectionDefaut;
            long no;
            if (!long.TryParse(defaut, out no)) return null;
            object existe = Contexte.SQLReader("SELECT no_collection FROM collection WHERE no_collection = " + no);
            return existe == null || existe is DBNull ? (long?)null : no;
        }
    }
}
