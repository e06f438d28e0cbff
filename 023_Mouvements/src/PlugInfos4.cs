/*
 * The valuation plugin registers the stock revaluation form, the printing of slips and labels for
 * orders and receptions, and the back rebate form. The menu paths are built with the same
 * translated prefixes as in PlugInfos3, so entries from both plugins share the same submenus. Each
 * entry pairs a path or caption with a form type and a licence right.
 */
using AvForm;
using IOLicence;
using LoadResources;
using Mouvements;
using PlugIns;
using RepCommon;
using System.Collections.Generic;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;

namespace Mouvements
{
	public class PlugInfos4 : Plugin
	{
		protected override string GetName()
		{
			return "Valorisation";
		}

		public override void SetParamsList(ParamsSet Params)
		{
			base.SetParamsList(Params);
		}

		protected override PluginEntry[] GetEntries()
		{
			// These strings match PlugInfos3 character for character. A change to one of these
			// labels must be made in both files, or the entries will split into separate menus.
			string prefixeGestion = LoadPack.Translate("&Stock") + "|";
			string prefixeCdes = prefixeGestion + LoadPack.Translate("&Commandes") + "|";
			string prefixeRecep = prefixeGestion + LoadPack.Translate("&Livraisons && corrections de stock") + "|";
			string prefixeTransf = prefixeGestion + LoadPack.Translate("&Transferts") + "|";
			string prefixeNego = prefixeGestion + LoadPack.Translate("&Négoce") + "|";
			string prefixeAlerte = prefixeGestion + LoadPack.Translate("Stock d'&alerte") + "|";
			List<PluginEntry> plugInEntries = new List<PluginEntry>();
			// Revaluation is reached from the deliveries and corrections menu under the id
			// "livraison".
			plugInEntries.Add(new VFormPluginEntry("", prefixeRecep + LoadPack.Translate("&Revalorisation du stock"), "livraison", typeof(Valorisation), CSTRights.accesGetstockValorisation));
			// The same Valorisation form and right are offered a second time as a
			// PluginSelectModele entry, which takes a caption but no menu path.
			plugInEntries.Add(new PluginSelectModele(LoadPack.Translate("Revalorisation du stock"), typeof(Valorisation), CSTRights.accesGetstockValorisation));
			// Slips and labels of supplier orders and receptions, beside their transfer twins of PlugInfos3.
			plugInEntries.Add(new VFormPluginEntry("-" + prefixeRecep + LoadPack.Translate("&Revalorisation du stock"), prefixeCdes + LoadPack.Translate("Edition des &bons"), "", typeof(Editions.UIBonsCdeEdit), CSTRights.accesGetstockEditBonMvt));
			plugInEntries.Add(new VFormPluginEntry("", prefixeCdes + LoadPack.Translate("Edition des &étiquettes"), "", typeof(Etiquettes.UIEtiquettesMvtCde), CSTRights.accesGetstockEtiquetteMvt));
			// Label sheets use UIEtiquettesEdit for orders but UIEtiquettesLivEdit for receptions
			// at the later entry. Both are gated by the label right.
			plugInEntries.Add(new VFormPluginEntry("", prefixeCdes + LoadPack.Translate("&Planches d'étiquettes"), "", typeof(Etiquettes.UIEtiquettesEdit), CSTRights.accesGetstockEtiquetteMvt));
			plugInEntries.Add(new VFormPluginEntry("", prefixeRecep + LoadPack.Translate("Edition des &bons"), "", typeof(Editions.UIBonsLivEdit), CSTRights.accesGetstockEditBonMvt));
			plugInEntries.Add(new VFormPluginEntry("", prefixeRecep + LoadPack.Translate("Edition des &étiquettes"), "", typeof(Etiquettes.UIEtiquettesMvtRec), CSTRights.accesGetstockEtiquetteMvt));
			plugInEntries.Add(new VFormPluginEntry("", prefixeRecep + LoadPack.Translate("&Planches d'étiquettes"), "", typeof(Etiquettes.UIEtiquettesLivEdit), CSTRights.accesGetstockEtiquetteMvt));
			// The supplier's back rebate rewrites the purchase prices of the period's receptions.
			plugInEntries.Add(new VFormPluginEntry("", prefixeCdes + LoadPack.Translate("&Remises arrières"), "", typeof(RemiseArriere.RemiseArriereFrom), CSTRights.RIGHT_CHGTPRIX));
			return plugInEntries.ToArray();
		}

		/// <summary>
		/// Priority 201, one below PlugInfos3's 202.
		/// </summary>
		protected override int GetPriority()
		{
			return 201;
		}
	}
}
