/*
 * Registers the Sage invoice export with the plugin host. GetEntries offers a single
 * PluginCronTache entry that runs TacheExportFact, and GetSpecificsNeed reports "Sage" as the
 * specific it needs.
 */
using LoadResources;
using PlugIns;

namespace norreTra
{
    public class PluginSage : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] 
            {
                new PluginCronTache(LoadPack.Translate("Exports factures Sage"), typeof(TacheExportFact), Sage.ExportFactArgsConf.XCLIENTARG_ARGTYPENAME2, LoadPack.Translate("Sage"), TachesManager.CSTAssemblyKeyUserAssemblyFolder, TemplateObjet.AffectationTacheFakeType.constFAKE_TYPE_CA) 
            };
        }

        protected override string GetSpecificsNeed()
        {
            return "Sage";
        }
    }
}
