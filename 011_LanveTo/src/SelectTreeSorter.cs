/*
 * SelectTreeSorter wraps an AvTreeSorterForm in a borderless form whose client height follows that
 * control. PopupWindowHelper keeps track of at most one popup at a time. It places each popup at a
 * given point and closes it as soon as it loses activation.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanveTo
{
    /// <summary>Fenêtre surgissante d'un AvTreeSorter : l'organisation des niveaux de tri.</summary>
    public class SelectTreeSorter : Form
    {
        internal AvTreeSorterForm avTreeSorterForm1;

        public SelectTreeSorter(AvTreeSorter Parent)
        {
            avTreeSorterForm1 = new AvTreeSorterForm();
            avTreeSorterForm1.TreeSorterParent = Parent;
            avTreeSorterForm1.Dock = DockStyle.Fill;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            // The starting client size is copied from the inner control before it is added, so the
            // docked control keeps its own size.
            ClientSize = avTreeSorterForm1.Size;
            Controls.Add(avTreeSorterForm1);
            // Only the height follows the inner control; the width set at creation is kept.
            avTreeSorterForm1.SizeChanged += delegate { ClientSize = new Size(ClientSize.Width, avTreeSorterForm1.Height); };
        }
    }
}

namespace utilitaires
{
    /// <summary>Affiche une fenêtre surgissante à un point de l'écran, fermée quand elle perd la main.</summary>
    public class PopupWindowHelper
    {
        private Form _Popup = null;

        public void ShowPopup(Form Owner, Form Popup, Point Location)
        {
            // Any earlier popup is closed first, so only one is tracked.
            ClosePopup();
            _Popup = Popup;
            Popup.StartPosition = FormStartPosition.Manual;
            Popup.Location = Location;
            // Losing focus closes the popup; the disposed check avoids closing a form twice.
            Popup.Deactivate += delegate { if (!Popup.IsDisposed) Popup.Close(); };
            // The field is cleared only if it still holds this popup, so a late close of an older
            // popup cannot forget a newer one.
            Popup.FormClosed += delegate { if (_Popup == Popup) _Popup = null; };
            if (Owner != null) Popup.Show(Owner); else Popup.Show();
        }

        public void ClosePopup()
        {
            if (_Popup != null && !_Popup.IsDisposed) _Popup.Close();
            _Popup = null;
        }
    }
}
