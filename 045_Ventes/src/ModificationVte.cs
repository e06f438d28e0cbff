using System.Windows.Forms;
using LoadResources;

namespace Ventes
{
	/// <summary>
	/// La fenêtre de modification d'une vente ("Ventes.ModificationVte, Ventes") : la fenêtre de
	/// saisie des ventes ouverte par OVentes sur un débit déjà enregistré (No_LigVte donné, EnModif).
	/// OVentes y montre le débit repris ; Tab sur son numéro le rouvre pour le changer, et son bouton
	/// Valider le valide (OVentes.FinDeDebit : le code de fin de transaction ne le fait pas en modification).
	/// </summary>
	public class ModificationVte : StandardVentes, IVentes
	{
		private readonly Button vValider = new Button();

		public ModificationVte()
		{
			Text = LoadPack.Translate("Modification d'une vente");
			vValider.Text = LoadPack.Translate("Valider");
			vValider.Dock = DockStyle.Bottom;
			vValider.Height = 28;
			vValider.Enabled = false;
			vValider.Click += delegate { _OVentes.FinDeDebit(); };
			SplitContainerDroite.Panel1.Controls.Add(vValider);
		}

		/// <summary>Le titre que OVentes donne (la journée) suit celui de la modification.</summary>
		string IVentes.Titre
		{
			set { Titre = LoadPack.Translate("Modification d'une vente") + " - " + value; }
		}

		/// <summary>Le débit rouvert (vente, règlement) se valide.</summary>
		void IVentes.ChangementDePhase(OVentes.PhaseDeVente PhaseDeVente)
		{
			ChangementDePhase(PhaseDeVente);
			vValider.Enabled = PhaseDeVente == OVentes.PhaseDeVente.Vente || PhaseDeVente == OVentes.PhaseDeVente.Reglement;
		}
	}
}
