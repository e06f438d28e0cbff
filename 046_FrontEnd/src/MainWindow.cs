using System.Drawing;
using System.Windows.Forms;

namespace FrontEnd
{
    /// <summary>The main window: its menus are built from the plug-ins' entries.</summary>
    public class MainWindow : Form
    {
        public readonly MenuStrip MainMenu = new MenuStrip();

        public MainWindow()
        {
            Text = "Gestion commerciale";
            Size = new Size(1024, 700);
            IsMdiContainer = true;
            MainMenuStrip = MainMenu;
            Controls.Add(MainMenu);
        }
    }
}
