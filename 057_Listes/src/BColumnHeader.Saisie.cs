namespace Listes
{
    public partial class BColumnHeader
    {
        /// <summary>Numéro du groupe de colonnes liées (0 : aucun).</summary>
        public int Lieur { get; set; }

        /// <summary>Réglage de la colonne : après la saisie d'une case, aller à la ligne suivante de la même colonne.</summary>
        public bool ReturnLigneCol { get; set; }
    }
}
