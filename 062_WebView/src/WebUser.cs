using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace WebView
{
    /// <summary>
    /// Une application web dans une fenêtre : NameApp est son adresse (http://...) ou le nom de son
    /// dossier dans WebApps à côté du programme ; Chemin la page ouverte (vide : index.html).
    /// </summary>
    public class WebUser : UserControl
    {
        private readonly WebBrowser _Navigateur;
        private string _NameApp;
        private string _Chemin = "";

        public WebUser()
        {
            _Navigateur = new WebBrowser();
            _Navigateur.Dock = DockStyle.Fill;
            _Navigateur.ScriptErrorsSuppressed = true;
            Controls.Add(_Navigateur);
        }

        [DefaultValue(null)]
        public string NameApp
        {
            get { return _NameApp; }
            set { _NameApp = value; _Ouvrir(); }
        }

        [DefaultValue("")]
        public string Chemin
        {
            get { return _Chemin; }
            set { _Chemin = value ?? ""; _Ouvrir(); }
        }

        /// <summary>L'adresse de la page de l'application (null sans application).</summary>
        public Uri Adresse
        {
            get
            {
                if (string.IsNullOrEmpty(_NameApp))
                    return null;
                string page = _Chemin.TrimStart('/', '\\');
                Uri absolue;
                if (Uri.TryCreate(_NameApp, UriKind.Absolute, out absolue) && !absolue.IsFile)
                    return page == "" ? absolue : new Uri(new Uri(absolue.AbsoluteUri.TrimEnd('/') + "/"), page);
                string dossier = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebApps", _NameApp);
                return new Uri(Path.Combine(dossier, page == "" ? "index.html" : page));
            }
        }

        private void _Ouvrir()
        {
            if (DesignMode) return;
            Uri a = Adresse;
            if (a != null)
                _Navigateur.Navigate(a);
        }
    }
}
