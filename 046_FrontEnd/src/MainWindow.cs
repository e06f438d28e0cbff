using System.Drawing;
using System.Windows.Forms;
using Parametre;
using PlugIns;

namespace FrontEnd
{
    /// <summary>
    /// The main window: its menus are built from the plug-ins' entries. A VForm (its size and place kept for the
    /// user), opened maximised (the forms it hosts are taller than its normal size), declared as the program's main
    /// window: the screens it opens find it as their owner.
    /// </summary>
    public class MainWindow : AvForm.VForm
    {
        public readonly MenuStrip MainMenu = new MenuStrip();
        public readonly StatusStrip BarreStatut = new StatusStrip();
        public readonly ToolStripStatusLabel TexteStatut = new ToolStripStatusLabel();

        public MainWindow()
        {
            Text = "Gestion commerciale";
            Size = new Size(1024, 700);
            WindowState = FormWindowState.Maximized;
            IsMdiContainer = true;
            MainMenuStrip = MainMenu;
            BarreStatut.Items.Add(TexteStatut);
            Controls.Add(BarreStatut);
            Controls.Add(MainMenu);
            AvForm.WindowsManager.Manager.MainWindow = this;
        }

        /// <summary>Les menus des entrées des plug-ins chargés auxquelles l'utilisateur a droit.</summary>
        public MainWindow(PluginManager Manager, Profil Profil, string Statut)
            : this()
        {
            PluginMenus.Construire(MainMenu, Manager, Profil.Rights);
            TexteStatut.Text = Statut;
        }
    }
}
