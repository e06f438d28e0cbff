/*
 * Keeps one shared record of the program's main window and wraps the standard message box so that
 * callers work only with the application's own button and result enums.
 */
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>
    /// Les fenêtres du programme : MainWindow est la fenêtre principale (celle que le programme
    /// déclare, sinon la première ouverte).
    /// </summary>
    public class WindowsManager
    {
        /// <summary>
        /// Created once when the type is first used; every caller of Manager gets this same
        /// instance.
        /// </summary>
        private static readonly WindowsManager _Manager = new WindowsManager();
        private Form _MainWindow;

        public static WindowsManager Manager
        {
            get { return _Manager; }
        }

        public Form MainWindow
        {
            get
            {
                // A declared window is returned only while it is not disposed. Otherwise the first
                // entry of Application.OpenForms is used, or null when no form is open.
                if (_MainWindow != null && !_MainWindow.IsDisposed)
                    return _MainWindow;
                return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            }
            set { _MainWindow = value; }
        }
    }
}

namespace AvForm.msgBox
{
    public enum MsgBoxButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }

    public enum MsgBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    /// <summary>Boîte de message (MessageBox) aux boutons et réponses de l'application.</summary>
    public static class MsgBox
    {
        public static MsgBoxResult Show(IWin32Window Owner, string Texte, string Titre, MsgBoxButtons Boutons)
        {
            // Each value maps to the MessageBoxButtons member of the same name. Any value outside
            // the three tested ones, including OK, falls back to OK alone.
            MessageBoxButtons b = Boutons == MsgBoxButtons.OKCancel ? MessageBoxButtons.OKCancel
                : Boutons == MsgBoxButtons.YesNo ? MessageBoxButtons.YesNo
                : Boutons == MsgBoxButtons.YesNoCancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.OK;
            switch (MessageBox.Show(Owner, Texte, Titre, b))
            {
                case DialogResult.OK: return MsgBoxResult.OK;
                case DialogResult.Cancel: return MsgBoxResult.Cancel;
                case DialogResult.Yes: return MsgBoxResult.Yes;
                case DialogResult.No: return MsgBoxResult.No;
                // Any result other than the four mapped ones, such as Abort, Retry or Ignore,
                // comes back as None.
                default: return MsgBoxResult.None;
            }
        }
    }
}
