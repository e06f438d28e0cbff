using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Parametre;
using PlugIns;
using quaveZa;
using RepGestionSQL;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.FrontEnd
{
    public class DemarrageTests
    {
        /// <summary>
        /// The front end's start (FrontEnd.Demarrage, as Program.Main calls it) reads the user's profile,
        /// then the user's params: a theme setting kept by profile and the till's options kept by store; then the main
        /// window opens maximised.
        /// </summary>
        [Fact]
        public void StartGivesAUserWhoseParamsAreReadFromTheDatabase()
        {
            string nom = "essai-" + Guid.NewGuid().ToString("N");
            long magasin = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", nom));
            long profil = Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur, rights, no_magasin) VALUES (@p0, '*', @p1) RETURNING no_profil", nom, magasin));
            BaseEssai.Sql("INSERT INTO params_profil (no_profil, params_key, params_value) VALUES (@p0, 'paramsunelignesur2', 'false')", profil);
            ParamVente options = new ParamVente { Promotion = true, P100Remise = 42 };
            BaseEssai.Sql("INSERT INTO params_magasin (no_magasin, params_key, params_value) VALUES (@p0, 'optionvente', @p1)",
                magasin, TypeDescriptor.GetConverter(typeof(ParamVente)).ConvertToInvariantString(options));

            Profil avant = CurrentUser.Profil;
            IParamsValues avantParams = CurrentUser.Params;
            ParamVente avantOptions = ParamVente.OptionVente;
            try
            {
                // FrontEnd.exe sits in the suite's bin/, two levels above the tests' own bin/.
                Assembly frontEnd = Assembly.LoadFrom(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "FrontEnd.exe")));
                PluginManager manager = new PluginManager(new IOLicence.IOLicence(), new Assembly[0]);
                frontEnd.GetType("FrontEnd.Demarrage").GetMethod("ChargerUtilisateur").Invoke(null, new object[] { SqlConnectionsPool.Default, nom, manager });

                Assert.Equal(profil.ToString(), CurrentUser.Profil.No_Profil);
                IParamsValues p = CurrentUser.Params;
                Assert.Equal(profil.ToString(), p.No_Profil);
                Assert.Equal(magasin.ToString(), p.No_Magasin);
                Assert.Equal(nom, p.Username);
                Assert.False(p.GetBool("paramsunelignesur2"));
                Assert.False(p.Theme.ParamsUneligneSur2);
                Assert.True(ParamVente.OptionVente.Promotion);
                Assert.Equal(42, ParamVente.OptionVente.P100Remise);

                using (Form principale = (Form)Activator.CreateInstance(frontEnd.GetType("FrontEnd.MainWindow"), manager, CurrentUser.Profil, nom))
                {
                    // its state once the user's kept window settings are read (VForm.OnLoad), as asked of the window
                    // manager (a bare Xvfb has none to carry it out)
                    FormWindowState etat = FormWindowState.Minimized;
                    principale.Load += delegate { etat = principale.WindowState; };
                    principale.Show();
                    Assert.Equal(FormWindowState.Maximized, etat);
                }
            }
            finally
            {
                CurrentUser.Profil = avant;
                CurrentUser.Params = avantParams;
                ParamVente.OptionVente = avantOptions;
                AvForm.WindowsManager.Manager.MainWindow = null;
            }
        }
    }
}
