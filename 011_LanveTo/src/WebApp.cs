/*
 * Shows a form hosting a docked web control, passing it an app name and optional path.
 */
using AvForm;
using LanveTo;
using System.Windows.Forms;

namespace LanveTo
{
    public partial class WebApp : VForm
    {
        private string _Chemin = "";
        public WebApp()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() creates webUser1 before its properties are set.
        /// </summary>
        public WebApp(string Titre, string NameApp , string chemin ="") : this()
        {
            this.Text = Titre;

            _NameApp = NameApp;
            _Chemin = chemin;
            webUser1.NameApp = _NameApp;
            webUser1.Chemin = _Chemin;
        }

        private string _NameApp;

    }
}
