/*
 * Lets the user drag a row of a BListView onto another row and swaps the two. Setting
 * ParentListView wires the mouse and drag handlers. A left press records the row and point, and a
 * move beyond the system drag size starts DoDragDrop with that row as data. DragOver allows or
 * refuses the move, and DragDrop finds the row under the drop point and calls Swap. Swap raises
 * EvAvantSwap, exchanges the two positions and selects the target index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Listes.DragDroppers
{
    /// <summary>Déplacement d'une ligne : la ligne prise et l'index où elle est posée.</summary>
    public class SwapEventArgs : EventArgs
    {
        public BListViewItem Item;
        public int Index;

        public SwapEventArgs(BListViewItem Item, int Index)
        {
            this.Item = Item;
            this.Index = Index;
        }
    }

    /// <summary>
    /// Glisser-déposer des lignes d'une liste : la ligne prise est échangée avec celle où elle est
    /// posée, après EvAvantSwap.
    /// </summary>
    [ToolboxItem(true)]
    public class ListDragDropper : Component
    {
        public enum RestrictMode
        {
            /// <summary>Seulement dans la même liste.</summary>
            On,
            /// <summary>Sans restriction.</summary>
            Off
        }

        public event EventHandler<SwapEventArgs> EvAvantSwap;

        private BListView _ParentListView = null;
        private BListViewItem _Prise = null;
        private Point _Depart;

        public RestrictMode Restriction { get; set; } = RestrictMode.On;

        public BListView ParentListView
        {
            get { return _ParentListView; }
            set
            {
                // Handlers leave the previous list first, so a component moved to another list
                // stops reacting to the old one.
                if (_ParentListView != null)
                {
                    _ParentListView.MouseDown -= Liste_MouseDown;
                    _ParentListView.MouseMove -= Liste_MouseMove;
                    _ParentListView.DragOver -= Liste_DragOver;
                    _ParentListView.DragDrop -= Liste_DragDrop;
                }
                _ParentListView = value;
                if (value != null)
                {
                    // WinForms raises DragOver and DragDrop only on a control whose AllowDrop is
                    // true.
                    value.AllowDrop = true;
                    value.MouseDown += Liste_MouseDown;
                    value.MouseMove += Liste_MouseMove;
                    value.DragOver += Liste_DragOver;
                    value.DragDrop += Liste_DragDrop;
                }
            }
        }

        /// <summary>Échange la ligne avec celle d'index Index, après EvAvantSwap.</summary>
        public void Swap(BListViewItem Item, int Index)
        {
            BListViewItemCollection items = _ParentListView.Items;
            int depart = items.IndexOf(Item);
            // An item not in the list, a target out of range or a drop on the same row does
            // nothing and raises no event.
            if (depart < 0 || Index < 0 || Index >= items.Count || depart == Index) return;
            // EvAvantSwap carries no cancel flag, so subscribers see the move before it happens
            // but cannot stop it.
            if (EvAvantSwap != null) EvAvantSwap(this, new SwapEventArgs(Item, Index));
            BListViewItem autre = items[Index];
            // Writing both slots exchanges the rows; dragging row 1 onto row 4 puts it at 4 and
            // the old row 4 at 1.
            items[Index] = Item;
            items[depart] = autre;
            _ParentListView.Selected = Index;
        }

        private void Liste_MouseDown(object sender, MouseEventArgs e)
        {
            int l = _ParentListView.LigneA(e.Location);
            // Only a left press on a row arms a drag; any other press clears _Prise, so a later
            // move starts nothing.
            _Prise = (l >= 0 && e.Button == MouseButtons.Left) ? _ParentListView.Items[l] : null;
            _Depart = e.Location;
        }

        private void Liste_MouseMove(object sender, MouseEventArgs e)
        {
            if (_Prise == null || e.Button != MouseButtons.Left) return;
            // A movement smaller than SystemInformation.DragSize on both axes still counts as a
            // click.
            if (Math.Abs(e.X - _Depart.X) < SystemInformation.DragSize.Width && Math.Abs(e.Y - _Depart.Y) < SystemInformation.DragSize.Height) return;
            _ParentListView.DoDragDrop(_Prise, DragDropEffects.Move);
            // DoDragDrop returns when the drag ends, so clearing afterwards keeps the same press
            // from starting a second drag.
            _Prise = null;
        }

        private void Liste_DragOver(object sender, DragEventArgs e)
        {
            BListViewItem item = e.Data.GetData(typeof(BListViewItem)) as BListViewItem;
            // In On mode, only a row already in this list can be dropped; Off accepts a row from
            // any source.
            bool permis = item != null && (Restriction == RestrictMode.Off || _ParentListView.Items.Contains(item));
            e.Effect = permis ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void Liste_DragDrop(object sender, DragEventArgs e)
        {
            BListViewItem item = e.Data.GetData(typeof(BListViewItem)) as BListViewItem;
            if (item == null) return;
            // e.X and e.Y are screen coordinates, hence PointToClient before looking up the row.
            int l = _ParentListView.LigneA(_ParentListView.PointToClient(new Point(e.X, e.Y)));
            // A drop below the last row finds no row and changes nothing.
            if (l >= 0) Swap(item, l);
        }
    }
}
