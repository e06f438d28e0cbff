namespace Filters
{
    public partial class FilterComponent
    {
        /// <summary>Le filtre brut (son texte XML), pour le recopier d'un composant à l'autre.</summary>
        public string RAWFilter
        {
            get { return XMLFilter; }
            set { XMLFilter = value; }
        }
    }
}
