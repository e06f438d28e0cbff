using System.Runtime.CompilerServices;

namespace PlugIns.Addons.PluginComportement
{
    /// <summary>
    /// Ce qu'un greffon de comportement rend à son appelant (NoReturns, « Attendre » : la suite viendra
    /// du greffon lui-même). La classe n'étant pas partielle, la valeur est gardée à côté de l'objet.
    /// </summary>
    public static class PluginComportementEnvironmentRetour
    {
        private static readonly ConditionalWeakTable<PluginComportementEnvironment, string> _Retours = new ConditionalWeakTable<PluginComportementEnvironment, string>();

        extension(PluginComportementEnvironment Environnement)
        {
            public string NoReturns
            {
                get
                {
                    string r;
                    return _Retours.TryGetValue(Environnement, out r) ? r : "";
                }
                set
                {
                    _Retours.Remove(Environnement);
                    _Retours.Add(Environnement, value ?? "");
                }
            }
        }
    }
}
