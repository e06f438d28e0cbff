using IOLicence;
using LoadResources;
using PlugIns;

namespace EditionsSpec.Cron
{
    /// <summary>
    /// La tâche programmée de l'édition des bons, que l'écran d'édition des bons cherche sous
    /// « EditionsSpec|EditionsSpec.Cron.EditBon ».
    /// </summary>
    public class PlugInfos : Plugin
    {
        protected override string GetName()
        {
            return "EditionsSpec";
        }

        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[]
            {
                new PluginCronTache(LoadPack.Translate("Edition des bons"), typeof(EditBon), "", LoadPack.Translate("Editions"), CSTRights.EntreeEditerBon)
            };
        }
    }
}
