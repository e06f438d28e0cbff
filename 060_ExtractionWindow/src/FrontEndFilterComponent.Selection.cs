using System;
using Filters;

namespace ExtractionWindow
{
    public partial class FrontEndFilterComponent
    {
        /// <summary>Quand un nouveau filtre (XMLFilter) change ce qui est retenu.</summary>
        public event EventHandler SelectionChanged;

        public override string XMLFilter
        {
            get { return base.XMLFilter; }
            set
            {
                string avant = base.XMLFilter;
                base.XMLFilter = value;
                if (avant != base.XMLFilter && SelectionChanged != null)
                    SelectionChanged(this, EventArgs.Empty);
            }
        }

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
