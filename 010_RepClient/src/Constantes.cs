namespace RepClient
{
    /// <summary>
    /// Constantes des échanges avec le réplicateur.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Codes de réponse du réplicateur, sous leurs noms côté client.
        /// </summary>
        public static class NetAnswer
        {
            /// <summary>Requête exécutée (250).</summary>
            public const RepAnswerStatus Client_Request_OK = RepAnswerStatus.Succeed;
        }
    }

    /// <summary>
    /// Codes de réponse du réplicateur attendus par les traitements (MAJVTE ...).
    /// </summary>
    public static class Code_Answer
    {
        /// <summary>Traitement exécuté (250).</summary>
        public const RepAnswerStatus OK = RepAnswerStatus.Succeed;
    }
}
