/*
 * Registers the plug-in under the name quaveZa with two scheduled tasks in the translated Ventes
 * group: one runs TacheCronMajVentes and needs the Drt_UpdDataVente right, and the other runs
 * TacheCronControleVentes with no right required.
 */
using IOLicence;
using LoadResources;
using PlugIns;

namespace quaveZa
{
    /// <summary>
    /// Les tâches planifiées des journées de ventes, que nul autre plug-in n'enregistre.
    /// </summary>
    public class PlugInfos : Plugin
    {
        protected override string GetName()
        {
            return "quaveZa";
        }

        protected override PluginEntry[] GetEntries()
        {
            string groupe = LoadPack.Translate("Ventes");
            return new PluginEntry[]
            {
                new PluginCronTache(LoadPack.Translate("Mise à jour des journées de ventes"), typeof(TacheCronMajVentes), "", groupe, CSTRights.Drt_UpdDataVente),
                new PluginCronTache(LoadPack.Translate("Contrôle des journées de ventes"), typeof(TacheCronControleVentes), "", groupe, CSTRights.Aucun)
            };
        }
    }
}
