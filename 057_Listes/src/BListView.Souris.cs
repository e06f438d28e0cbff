/*
 * Tracks which row and column are under the mouse pointer and raises a right-click event that can
 * stop the context menu from opening. Mouse moves and leaves update the hovered cell through
 * NotePreSelection, which repaints only when the hovered row changes and HyperSelection is on. On
 * right mouse-up the hovered cell is computed again from the click point, RightClick is raised
 * with it, and the handler's CancelContextMenu is kept in _SansMenu. WndProc then swallows the
 * next WM_CONTEXTMENU message once and clears the flag.
 */
using System;
using System.Windows.Forms;

namespace Listes
{
    public partial class BListView
    {
        /// <summary>Niveau de l'arbre (TreeColumn) que la sélection retient.</summary>
        public enum SelectionNiveau
        {
            None = 0
        }

        /// <summary>Clic droit sur la liste : CancelContextMenu empêche l'ouverture du menu contextuel.</summary>
        public class RightClickEventArgs : EventArgs
        {
            public readonly int Ligne;
            public readonly int Colonne;
            public bool CancelContextMenu;

            public RightClickEventArgs(int Ligne, int Colonne)
            {
                this.Ligne = Ligne;
                this.Colonne = Colonne;
            }
        }

        public delegate void RightClickEventHandler(BListView Source, RightClickEventArgs args);

        /// <summary>Clic droit sur la liste (PreSelect, PreColSelect : la case cliquée).</summary>
        public event RightClickEventHandler RightClick;

        /// <summary>
        /// Windows message asking the control to show its context menu; WndProc intercepts it when
        /// the last right click cancelled the menu.
        /// </summary>
        private const int WM_CONTEXTMENU = 0x007B;
        /// <summary>
        /// Set from the last right click's CancelContextMenu and cleared by the first context-menu
        /// message that follows.
        /// </summary>
        private bool _SansMenu;
        private int _PreSelect = -1;
        private int _PreColSelect = -1;

        /// <summary>La ligne sous la souris (-1 : aucune).</summary>
        [System.ComponentModel.Browsable(false)]
        public int PreSelect
        {
            get { return _PreSelect; }
            // Any index below zero or past the last row becomes -1; a repaint is requested only
            // with HyperSelection, since the hovered row is drawn only then.
            set { _PreSelect = (value < 0 || value >= _Items.Count) ? -1 : value; if (HyperSelection) Invalidate(); }
        }

        /// <summary>La colonne (Index) sous la souris (-1 : aucune).</summary>
        [System.ComponentModel.Browsable(false)]
        public int PreColSelect
        {
            get { return _PreColSelect; }
        }

        /// <summary>La ligne sous la souris est marquée (ColorPreSelectFond).</summary>
        public bool HyperSelection { get; set; } = true;

        /// <summary>Note la case sous la souris.</summary>
        private void NotePreSelection(System.Drawing.Point P)
        {
            int l = LigneA(P);
            BColumnHeader c = ColonneA(P);
            int cl = c == null ? -1 : c.Index;
            // Moving inside the same cell changes nothing and returns without any repaint.
            if (l == _PreSelect && cl == _PreColSelect) return;
            // Only the hovered row is drawn, so a column change alone updates the fields without
            // invalidating.
            bool redessine = HyperSelection && l != _PreSelect;
            _PreSelect = l;
            _PreColSelect = cl;
            if (redessine) Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            NotePreSelection(e.Location);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving with nothing hovered needs no work; otherwise both indexes are reset so the
            // hover band disappears.
            if (_PreSelect < 0 && _PreColSelect < 0) return;
            _PreSelect = -1;
            _PreColSelect = -1;
            if (HyperSelection) Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            // The cell is recomputed from the click point rather than taken from the last move, so
            // the event carries the cell actually clicked.
            NotePreSelection(e.Location);
            RightClickEventArgs a = new RightClickEventArgs(_PreSelect, _PreColSelect);
            if (RightClick != null) RightClick(this, a);
            // The handler's choice is held until WndProc sees the WM_CONTEXTMENU that follows the
            // right mouse-up.
            _SansMenu = a.CancelContextMenu;
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CONTEXTMENU && _SansMenu)
            {
                // The flag is cleared before returning so only one menu is suppressed; the next
                // right click decides again.
                _SansMenu = false;
                return;
            }
            base.WndProc(ref m);
        }
    }
}
