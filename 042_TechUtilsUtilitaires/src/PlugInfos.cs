using IOLicence;
using PlugIns;

namespace TechUtils.Utilitaires
{
    /// <summary>La fenêtre des utilitaires techniques au menu principal (outil d'administrateur).</summary>
    public class PlugInfos : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] { new VFormPluginEntry("", "Outils|Utilitaires", "", typeof(FormUtilitaires), CSTRights.Right_MaintenanceAvencee) };
        }
    }
}
