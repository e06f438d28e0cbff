/*
 * Holds the SorterItem values of one sorter in order. Inserts, removals and clears are mirrored
 * into the AvTreeSorterForm set as parent. Each inserted item is linked back to this collection,
 * so that item property changes can repaint that form. With no parent set, changes stay in the
 * collection only.
 */
using System.Collections;
using System.Windows.Forms;
using TemplateObjet;

namespace LanveTo
{
    public class CollectionSorterItem : CollectionBase<SorterItem>
    {
        internal AvTreeSorterForm _Parent;
        public AvTreeSorterForm Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }
        /// <summary>  
        /// Constructeur  
        /// </summary>  
        public CollectionSorterItem() : base()
        {

        }
        ///// <summary>  
        ///// Constructeur prenant en paramètre la fenêtre parente  
        ///// </summary>  
        public CollectionSorterItem(AvTreeSorterForm parent) : base()
        {
            _Parent = parent;
        }

        /// <summary>
        /// Exchanges two positions through the indexer; the form's list lines are not reordered
        /// here, so callers reverse those lines themselves.
        /// </summary>
        public void SwapItems(int Index1, int Index2)
        {
            SorterItem sTemp = this[Index1];
            this[Index1] = this[Index2];
            this[Index2] = sTemp;
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            if (_Parent != null)
                _Parent.Clear();
        }

        /// <summary>
        /// The removed item is passed on so the form can drop that item's own list line.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            if (_Parent != null)
                _Parent.RemoveItem(value as SorterItem);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            // Only SorterItem values are linked; that link lets the item's setters reach the form
            // through this collection.
            if (value is SorterItem)
            {
                (value as SorterItem)._Parent = this;
                if (_Parent != null)
                    _Parent.AddItem(value as SorterItem);
            }
        }
    }
}
