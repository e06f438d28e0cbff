namespace Mouvements
{
	/// <summary>
	/// Régénération de la liste des fournisseurs en gardant un fournisseur sélectionné.
	/// </summary>
	public static class BrowseFournSelection
	{
		/// <summary>
		/// Régénère la liste puis sélectionne la ligne qui porte le fournisseur donné.
		/// </summary>
		public static void GeneListe(this BrowseFourn Liste, norteRo.StockMini.Fournisseur Fournisseur)
		{
			Liste.GeneListe();
			for (int i = 0; i < Liste.Items.Count; i++)
			{
				norteRo.StockMini.Fournisseur f = Liste.Items[i].data[Liste.Columns.Count].donnee as norteRo.StockMini.Fournisseur;
				if (f != null && f.No_Fournisseur == Fournisseur.No_Fournisseur)
				{
					Liste.Selected = i;
					return;
				}
			}
		}
	}
}
