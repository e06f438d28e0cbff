namespace Listes
{
    /// <summary>Une clé de tri de la liste (BListView.ColonnesRecherche) : la colonne et le sens.</summary>
    public partial class ORecherche
    {
        public BColumnHeader ColonneRecherche { get; set; }
        public bool OrdreCroissant { get; set; } = true;
    }
}
