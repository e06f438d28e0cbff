using RepClient;

namespace Mouvements
{
    /// <summary>
    /// Codes de réponse du réplicateur sous le nom qu'emploient les utilitaires des mouvements.
    /// </summary>
    internal static class EnumAnswerReplicateur
    {
        public const RepAnswerStatus Success = RepAnswerStatus.Succeed;
    }
}
