using IOLicence;
using LoadResources;
using PlugIns;

namespace evleNex
{
    /// <summary>
    /// Les tâches planifiées Ralvemex EC (échanges de clients et de ventes), que nul autre plug-in n'enregistre.
    /// </summary>
    public class PlugInfos : Plugin
    {
        protected override string GetName()
        {
            return "evleNex";
        }

        protected override PluginEntry[] GetEntries()
        {
            string groupe = LoadPack.Translate("Import - Export/Ralvemex");
            return new PluginEntry[]
            {
                new PluginCronTache(LoadPack.Translate("Ralvemex export ventes"), typeof(TacheRalvemexVente), "", groupe, CSTRights.Aucun),
            };
        }
    }
}
