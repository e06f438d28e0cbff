using System.Collections.Generic;

namespace Listes
{
    /// <summary>
    /// Lignes en arbre dans une collection à plat : la fille est mise sous sa mère (AddTree) et
    /// dans la collection.
    /// </summary>
    public static class BListViewItemCollectionArbre
    {
        /// <summary>Ajoute Item à la fin de la collection, fille de Mere (racine si Mere est null).</summary>
        public static void AddTree(this BListViewItemCollection Items, BListViewItem Item, BListViewItem Mere, bool Racine = false)
        {
            if (Mere != null)
                Mere.AddTree(Item);
            else
            {
                Item.Node = null;
                Item.NiveauAbs = Racine ? 1 : 0;
            }
            Items.Add(Item);
        }

        /// <summary>
        /// Insère à la position Index les lignes de Lignes (mères avant filles) ; leurs racines
        /// deviennent filles de Mere quand elle est donnée.
        /// </summary>
        public static void InsertRangeTree(this BListViewItemCollection Items, BListViewItemCollection Lignes, BListViewItem Mere, int Index, bool Racine = false)
        {
            List<BListViewItem> l = new List<BListViewItem>(Lignes);
            for (int i = 0; i < l.Count; i++)
            {
                if (Mere != null && l[i].Node == null)
                    Mere.AddTree(l[i]);
                Items.Insert(Index + i, l[i]);
            }
        }
    }
}
