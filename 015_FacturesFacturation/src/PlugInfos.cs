/*
 * Registers the invoicing plug-in: one menu entry under Stock, then Négoce, opens a FactureForm
 * and is tied to the right CSTRights.Mouvement_Achat_Facture.
 */
using IOLicence;
using LoadResources;
using PlugIns;

namespace Factures.Facturation
{
    /// <summary>
    /// Plug-in des factures : la saisie d'une facture professionnelle, sous Stock|Négoce.
    /// </summary>
    public class PlugInfos : Plugin
    {
        protected override string GetName()
        {
            return LoadPack.Translate("Facturation");
        }

        protected override PluginEntry[] GetEntries()
        {
            // Menu levels are separated by "|", and each level is translated on its own.
            string prefixeNego = LoadPack.Translate("&Stock") + "|" + LoadPack.Translate("&Négoce") + "|";
            return new PluginEntry[]
            {
                new VFormPluginEntry("", prefixeNego + LoadPack.Translate("&Facture professionnelle"), "", typeof(FactureForm), CSTRights.Mouvement_Achat_Facture)
            };
        }
    }
}
