using RepCommon.TInstruction;

namespace RepCommon
{
    /// <summary>
    /// Conditions SQL sur le type d'un code (table code) selon ce qu'il désigne.
    /// </summary>
    public static class ConditionCode
    {
        /// <summary>
        /// Codes d'article (types 0 à 2) de l'alias donné.
        /// </summary>
        public static string RetourWhereArticle(string Alias)
        {
            return string.Format("{0}.type IN (0, {1}, 2)", Alias, (int)TTypeDeCode.EAN13);
        }

        /// <summary>
        /// Codes des bons de l'alias donné.
        /// </summary>
        public static string RetourWhereBon(string Alias)
        {
            return string.Format("{0}.type = {1}", Alias, (int)TTypeDeCode.CodeBarreMembre);
        }

        /// <summary>
        /// Codes de client (cartes, bons, membres) de l'alias donné.
        /// </summary>
        public static string RetourWhereClient(string Alias)
        {
            return string.Format("{0}.type IN ({1}, {2}, {3})", Alias,
                (int)TTypeDeCode.TElectronique, (int)TTypeDeCode.CodeBarreMembre, (int)TTypeDeCode.CodeActivation);
        }
    }
}
