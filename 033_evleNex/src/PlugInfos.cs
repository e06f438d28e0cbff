/*
 * Registers four scheduled tasks for sales and customer export and import under one translated
 * menu group, all requiring no right (CSTRights.Aucun).
 */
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
            // Plug-in name under which these entries are registered.
            return "evleNex";
        }

        protected override PluginEntry[] GetEntries()
        {
            // Translated once and shared by all four entries, so they appear together.
            string groupe = LoadPack.Translate("Import - Export/Ralvemex");
            return new PluginEntry[]
            {
                new PluginCronTache(LoadPack.Translate("Ralvemex export ventes"), typeof(TacheRalvemexVente), "", groupe, CSTRights.Aucun),
                new PluginCronTache(LoadPack.Translate("Ralvemex import ventes"), typeof(TacheRalvemexImportVente), "", groupe, CSTRights.Aucun),
                new PluginCronTache(LoadPack.Translate("Ralvemex export clients"), typeof(TacheRalvemexClient), "Ralvemex.ArgsRalvemexClient, Ralvemex", groupe, CSTRights.Aucun),
                new PluginCronTache(LoadPack.Translate("Ralvemex import clients"), typeof(TacheRalvemexImportClient), "Ralvemex.ArgsRalvemexImportClient, Ralvemex", groupe, CSTRights.Aucun),
            };
        }
    }
}
