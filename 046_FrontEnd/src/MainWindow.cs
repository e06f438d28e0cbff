using System.Drawing;
using System.Windows.Forms;
using Parametre;
using PlugIns;

namespace FrontEnd
{
    /// <summary>The main window: its menus are built from the plug-ins' entries.</summary>
    public class MainWindow : Form
    {
        public readonly MenuStrip MainMenu = new MenuStrip();
        public readonly StatusStrip BarreStatut = new StatusStrip();
        public readonly ToolStripStatusLabel TexteStatut = new ToolStripStatusLabel();

        public MainWindow()
        {
            Text = "Gestion commerciale";
            Size = new Size(1024, 700);
            IsMdiContainer = true;
            MainMenuStrip = MainMenu;
            BarreStatut.Items.Add(TexteStatut);
            Controls.Add(BarreStatut);
            Controls.Add(MainMenu);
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
