/*
 * Shows suppliers in a list: the handler hooked in the constructor fills each row with the
 * supplier's name, a tick for active ones, and the supplier object itself.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using Mouvements;

namespace Mouvements
{
	public class BrowseFourn : Listes.BrowseMem<norteRo.StockMini.Fournisseur>
	{
		public BrowseFourn() {
			AppelLigneParLigne += BrowseFour_AppelLigneParLigne;
		}
	
		private void BrowseFour_AppelLigneParLigne(List<norteRo.StockMini.Fournisseur> Liste, norteRo.StockMini.Fournisseur DonneeDansListe, Listes.BListViewItem Ligne) {
			Ligne.data[0].donnee = DonneeDansListe.Nom;
			// This index equals the column count, one past the last column, so the object is kept
			// without being shown.
			Ligne.data[Columns.Count].donnee = DonneeDansListe;
            Ligne.data[0].Check = (DonneeDansListe.Actif)?CheckState.Checked:CheckState.Unchecked;
		}
	}
}
