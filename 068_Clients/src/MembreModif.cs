using System;
using GestionBase.ClassWrite;
using LoadResources;
using RepGestionBase.Replication;

namespace Clients
{
	/// <summary>
	/// Fiche d'un membre : en création, un membre de plus dans la famille que donne le contexte
	/// (son numéro de famille), écrit seul ; en mise à jour, comme la fiche d'un client.
	/// </summary>
	public class MembreModif : ClientsModif
	{
		protected override string GetTitleOnCreate()
		{
			return LoadPack.Translate("Création d'un membre");
		}

		protected override void OnOpeningCreation()
		{
			base.OnOpeningCreation();
			string famille = _BrowseContext as string;
			if (string.IsNullOrEmpty(famille)) return;
			_Famille = null;
			_Membre = TMembre.CreateMembre();
			_Membre.No_FamilleClient = famille;
			_Membre.Sexe = torbeZo.OptionClient.SexeDefaut;
			_Remplir();
		}

		protected override Instructions InstructionsEcriture()
		{
			return _Famille == null ? _Membre.InstructionWrite() : base.InstructionsEcriture();
		}
	}
}
