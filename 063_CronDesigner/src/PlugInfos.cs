using IOLicence;
using PlugIns;

namespace CronDesigner
{
    /// <summary>Le concepteur des tâches planifiées au menu principal.</summary>
    public class PlugInfos : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] { new VFormPluginEntry("", "Outils|Tâches planifiées", "", typeof(CronTab), CSTRights.Aucun) };
        }
    }
}
