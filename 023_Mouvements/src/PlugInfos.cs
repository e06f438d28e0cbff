/*
 * Registers the wholesale movements plugin, which needs the GestionMouvementDyn licence option. It
 * exposes two menu form entries and two model selectors for quotes and customer orders, each
 * guarded by its own right. Both list classes reuse ListeMouvements and differ only in the
 * movement type they set in their constructor.
 */
using System.Windows.Forms;
using IOLicence;
using AvForm;
using utilitaires;
using PlugIns;
using LoadResources;
using norteRo.Metier.Mouvement;




namespace Mouvements
{
	public class PlugInfos : Plugin
	{
		protected override string GetName()
		{
			return "Mouvements de vente en gros";
		}


		public override void SetParamsList( TemplateObjet.ParamsControl.ParamsSet Params )
		{
			base.SetParamsList( Params );
		}



		protected override IOLicence.IOLicenceOptions [ ] GetLicenceNeed()
		{
			return new IOLicenceOptions [  ] { IOLicenceOptions.GestionMouvementDyn};
		}

		protected override PluginEntry [ ] GetEntries()
		{
			// Each segment is translated separately and joined by "|", with a trailing "|" so the
			// label appended later becomes the last segment, e.g. "&Stock|&Négoce|&Devis" before
			// translation.
			string nmenu = LoadPack.Translate( "&Stock" ) + "|" + LoadPack.Translate( "&Négoce" ) + "|" ;
			// The first path of the second entry repeats the second path of the first entry;
			// changing one label means changing both.
			PluginEntry [  ] inter = new PluginEntry [ ] {
				new VFormPluginEntry( 
					"-"
						+ nmenu
						+ LoadPack.Translate( "&Vente en gros" ), 
					nmenu 
						+ LoadPack.Translate( "&Devis" ), 
					"",
					typeof( ListeDevis ),  
					new CSTRights [ ]{ CSTRights.MESDEVIS} ) ,
			new VFormPluginEntry( 
				"+" 
					+ nmenu
					+ LoadPack.Translate( "&Devis" ), 
				nmenu 
					+ LoadPack.Translate( "&Commande client" ),          
				"",                             
				typeof( ListeCdeClient ), 
				new CSTRights [ ]{ CSTRights.MESCDECLIENT} ) ,
			new PluginSelectModele( LoadPack.Translate( "Devis" ), typeof( ListeDevis ), new CSTRights [ ]{ CSTRights.MESDEVIS} ) ,
			new PluginSelectModele( LoadPack.Translate( "Commande client" ), typeof( ListeCdeClient ), new CSTRights [ ]{ CSTRights.MESCDECLIENT} )
			} ;
			return inter;

		}

		protected override int GetPriority()
		{

			return 201;
		}
	}


	internal class ListeDevis : ListeMouvements
	{
		public ListeDevis()
		{
			// CurrentShow is set in the constructor, so the movement type is fixed before the
			// inherited list is used.
			this.CurrentShow = MetierMvt.TypeRealMvt.Devis;
		}
    }

    internal class ListeCdeClient : ListeMouvements
    {
        public ListeCdeClient()
		{

			this.CurrentShow = MetierMvt.TypeRealMvt.CdeCli;
			
		} 
	}
}
