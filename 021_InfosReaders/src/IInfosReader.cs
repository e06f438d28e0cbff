using TemplateObjet.ParamsControl;

namespace InfosReaders
{
    /// <summary>
    /// Une fiche lue de la base, affichable pour un utilisateur.
    /// </summary>
    public interface IInfosReader
    {
        string ToString(IParamsValues UserParams);
    }
}
