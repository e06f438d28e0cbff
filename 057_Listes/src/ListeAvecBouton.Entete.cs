namespace Listes
{
    public partial class ListeAvecBouton
    {
        /// <summary>L'entête des colonnes reste collé en haut de la liste (réglage du concepteur).</summary>
        public bool ActiveColleEntete { get; set; }
    }
}
