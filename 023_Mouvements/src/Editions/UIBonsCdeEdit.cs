/*
 * Turns the shared slip edit form into the one for order slips: InitTypeBon sets the configurator
 * to the Commande type and sets the translated title, and CreateBon builds a BonsCommande from the
 * user parameters, filters, collection and slip ranges.
 */
using TemplateObjet.ParamsControl;
using EditionsSpec.Bons;
using Filters;
using PlageBon = RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon;
using EditionsSpec;
using Mouvements.Editions;

namespace Mouvements.Editions {

	/// <summary>
	/// Edition de bons de commande
	/// </summary>
	internal partial class UIBonsCdeEdit : UIBonsEdit {

		protected override void InitTypeBon() {
			bonEditConfigurator1.TBon = RepCommon.TypeBon.Commande;
			Text = LoadResources.LoadPack.Translate("Edition des bons de commande");
		}

		/// <summary>
		/// The edition type is copied from the configurator after construction, through the object
		/// initializer.
		/// </summary>
		protected override Bons CreateBon(IParamsValues UserParam, FilterComponent Filters, string NoCollection, PlageBon[] NoBons) { return new BonsCommande(UserParam, Filters, NoCollection, NoBons) { TypeBon = bonEditConfigurator1.TEditionBon }; }
	}
}
