namespace RepMetier
{
    /// <summary>
    /// Complément d'un objet métier apporté par un onglet de sa fenêtre : il se branche sur les
    /// événements de l'objet (lecture, sauvegarde) quand l'objet le reçoit.
    /// </summary>
    public abstract class PluginMetier
    {
        public abstract void Attache(CMetier Metier);
    }

    /// <summary>
    /// Onglet qui apporte des compléments à l'objet métier de sa fenêtre.
    /// </summary>
    public interface IPluginMetier
    {
        System.Collections.Generic.IEnumerable<PluginMetier> PluginMetiers { get; }
    }
}
