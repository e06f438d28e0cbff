using Filters;
using RepGestionBase;

namespace norreTra
{
    /// <summary>
    /// Filtre de l'utilisateur au nom duquel la tâche s'exécute, sur la base du contexte.
    /// </summary>
    internal static class ContexteReplicateurFiltre
    {
        public static UserFilterComponent CreateFilter(this ContexteReplicateur Contexte)
        {
            return new UserFilterComponent(Contexte.Pool, Contexte.UserParams, "");
        }
    }
}
