using Filters;

namespace ExtractionWindow
{
    public partial class FrontEndFilterComponent
    {
        /// <summary>
        /// Un filtre détaché de l'écran portant les mêmes choix, que l'appelant peut modifier
        /// (Include, ExcludeAll) sans toucher à celui-ci.
        /// </summary>
        public FilterComponent CreateFromFilterComponent()
        {
            FilterComponent f = new FilterComponent();
            f.XMLFilter = XMLFilter;
            return f;
        }
    }
}
