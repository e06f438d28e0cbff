using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanveTo;
using Xunit;

namespace Tests.Screens
{
    /// <summary>The web application window of 011 (WebApp hosting WebView.WebUser).</summary>
    [Collection("UiLists")]
    public class WebAppTests
    {
        /// <summary>
        /// The window takes its title and opens the asked page of the web application found in
        /// WebApps beside the program; an address given as the application is used as such.
        /// </summary>
        [Fact]
        public void WebAppOpensThePageOfItsApplication()
        {
            string app = "app-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string dossier = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebApps", app);
            Directory.CreateDirectory(dossier);
            File.WriteAllText(Path.Combine(dossier, "stock.html"), "<html><body>stock</body></html>");
            try
            {
                WebApp f = new WebApp("Stocks " + app, app, "stock.html");
                f.Show();
                Application.DoEvents();
                WebView.WebUser w = f.Controls.OfType<WebView.WebUser>().Single();
                Assert.Equal("Stocks " + app, f.Text);
                Assert.Equal(Path.Combine(dossier, "stock.html"), w.Adresse.LocalPath);
                Assert.True(File.Exists(w.Adresse.LocalPath));
                f.Close();

                WebApp distante = new WebApp("Site", "http://127.0.0.1:8080/appli", "/page");
                Assert.Equal("http://127.0.0.1:8080/appli/page", distante.Controls.OfType<WebView.WebUser>().Single().Adresse.AbsoluteUri);
                distante.Dispose();
            }
            finally
            {
                Directory.Delete(dossier, true);
            }
        }
    }
}
