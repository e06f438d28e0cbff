using System;
using System.Windows.Forms;

namespace FrontEnd
{
    /// <summary>The front end's start: shows the main window.</summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
