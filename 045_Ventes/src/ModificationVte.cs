using LoadResources;

namespace Ventes
{
	/// <summary>
	/// La fenêtre de modification d'une vente ("Ventes.ModificationVte, Ventes") : la fenêtre de
	/// saisie des ventes ouverte par OVentes sur un débit déjà enregistré (No_LigVte donné, EnModif).
	/// OVentes y montre le débit repris ; Tab sur son numéro le rouvre pour le changer et le valider.
	/// </summary>
	public class ModificationVte : StandardVentes, IVentes
	{
		public ModificationVte()
		{
			Text = LoadPack.Translate("Modification d'une vente");
		}

		/// <summary>Le titre que OVentes donne (la journée) suit celui de la modification.</summary>
		string IVentes.Titre
		{
			set { Titre = LoadPack.Translate("Modification d'une vente") + " - " + value; }
		}
	}
}
