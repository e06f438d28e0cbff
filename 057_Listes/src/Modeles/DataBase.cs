namespace Modeles.BasesData
{
    /// <summary>Apparences des cases des grilles de saisie (BListViewModule.Apparence).</summary>
    public static class DataBase
    {
        /// <summary>
        /// BrnGrille : case normale, à saisir ; Image : montrée seulement (grisée) ; Lien : valeur qui
        /// suit d'une autre saisie, dans le premier style de la liste (StyleCase[0]).
        /// </summary>
        public enum ObjetInfoSaisie
        {
            BrnGrille = 0,
            Image = 1,
            Lien = 2
        }
    }
}
