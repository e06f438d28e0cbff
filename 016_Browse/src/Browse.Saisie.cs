using Listes;

namespace Browse
{
    public partial class Browse
    {
        /// <summary>Valeur de la colonne ajoutée n° Index (SqlAddColSelect) pour la ligne Item.</summary>
        public object GetCustomData(BListViewItem Item, int Index)
        {
            object[] c = Item == null ? null : Item.CustomData;
            return (c != null && Index >= 0 && Index < c.Length) ? c[Index] : null;
        }

        /// <summary>Reconstruit la liste et y sélectionne la ligne de cette référence.</summary>
        public void GeneListe(object Reference)
        {
            SelectReference = Reference;
            GeneListe();
        }
    }
}
