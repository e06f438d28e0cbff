using IOLicence;
using LoadResources;
using PlugIns;

namespace Ventes
{
	/// <summary>
	/// Les écrans des journées de ventes au menu principal : la liste des journées, l'ouverture de la
	/// journée du jour de cette caisse (la liste ouvre les statistiques et utilitaires de caisses).
	/// </summary>
	public class PlugInfos : Plugin
	{
		protected override string GetName()
		{
			return "Ventes";
		}

		protected override PluginEntry[] GetEntries()
		{
			string menu = LoadPack.Translate("&Ventes") + "|";
			return new PluginEntry[] {
				new VFormPluginEntry("", menu + LoadPack.Translate("&Journées de ventes"), "", typeof(ListeVentes), CSTRights.Aucun),
				new VFormPluginEntry("", menu + LoadPack.Translate("&Caisse du jour"), "", typeof(AutoVente), CSTRights.Aucun)
			};
		}
	}
}
