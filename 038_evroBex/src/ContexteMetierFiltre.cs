using Filters;
using RepGestionBase;

namespace evroBex
{
    /// <summary>
    /// Filtre de l'utilisateur du contexte métier, sur la base du contexte.
    /// </summary>
    internal static class ContexteMetierFiltre
    {
        public static UserFilterComponent CreateFilter(this ContexteMetier Contexte)
        {
            return new UserFilterComponent(Contexte.Pool, Contexte.UserParam, "");
        }
    }
}
