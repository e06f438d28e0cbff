namespace Listes
{
    public partial class BColumnHeader
    {
        /// <summary>
        /// Zones de saisie par leur rang dans ControlSaisies (TypeSaisie) : 0 la zone de texte de
        /// la liste, 1 la quantité (au mètre pour un modèle à la mesure).
        /// </summary>
        public static class TypeDeSaisie
        {
            public const int STSTexte = 0;
            public const int STSMetrique = 1;
        }
    }
}
