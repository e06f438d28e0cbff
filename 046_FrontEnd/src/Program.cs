using System;
using System.Windows.Forms;
using Parametre;
using PlugIns;
using RepGestionSQL;

namespace FrontEnd
{
    /// <summary>
    /// The front end's start: reads the settings, takes the user they name and the rights of the user's profile,
    /// loads the plug-ins beside the program that the licence allows, and shows the main window with their menus.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Profil profil = new Profil();
            string statut;
            PluginManager manager = new PluginManager(new IOLicence.IOLicence(), AppDomain.CurrentDomain.BaseDirectory);
            PluginManager.DefaultManager = manager;
            foreach (string erreur in manager.Erreurs)
                Console.Error.WriteLine(erreur);
            try
            {
                SqlSettings reglages = SqlSettings.Current;
                profil = Demarrage.ChargerUtilisateur(SqlConnectionsPool.Default, reglages.UserName, manager);
                statut = string.Format("{0} ({1}@{2}/{3})", profil.Utilisateur, reglages.User, reglages.Host, reglages.Database);
            }
            catch (Exception ex)
            {
                // Without the database the window still opens, with no rights and so no menus.
                Console.Error.WriteLine(ex);
                statut = ex.Message;
                CurrentUser.Profil = profil;
            }
            Application.Run(new MainWindow(manager, profil, statut));
        }
    }
}
