using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using IOLicence;
using RepGestionBase.Utilitaire.MessageLog;
using RepGestionSQL;
using Xunit;

namespace Tests.Ui
{
    /// <summary>
    /// The inputs that read the users' profiles (profil table): the authorization window FormPW and a lookup field.
    /// </summary>
    [Collection("UiLists")]
    public class UiFormsTestsProfil
    {
        private static void Profil(string Utilisateur, string MotDePasse, string Droits)
        {
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO profil (utilisateur, password, rights) VALUES (@u, @p, @r)";
                    foreach (var v in new[] { Tuple.Create("u", Utilisateur), Tuple.Create("p", MotDePasse), Tuple.Create("r", Droits) })
                    {
                        IDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = v.Item1;
                        p.Value = v.Item2;
                        cmd.Parameters.Add(p);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
        }

        /// <summary>
        /// A wrong password or a profile without the asked right is refused with a hot spot and
        /// the window stays open; the right password of a profile with the right closes it with
        /// OK, and the message takes that user's name.
        /// </summary>
        [Fact]
        public void FormPWGrantsOnlyTheRightPasswordOfAProfileWithTheRight()
        {
            string g = Guid.NewGuid().ToString("N");
            string chef = "chef-" + g, vendeur = "vendeur-" + g;
            Profil(chef, "secret", "Connexion;accesGetstockTransfert");
            Profil(vendeur, "vente", "Connexion");

            MsgLogin msg = new MsgLogin("", CSTRights.accesGetstockTransfert);
            Form parent = new Form();
            parent.Show();
            FormPW f = new FormPW(msg);
            bool reactive = false;
            f.ApresParentReactive += delegate { reactive = true; };
            f.ShowOwned(parent);
            Application.DoEvents();

            f.Saisir(chef, "faux");
            Assert.False(f.Valider());
            Assert.True(f.Visible);

            f.Saisir(vendeur, "vente");
            Assert.False(f.Valider());
            Assert.True(f.Visible);
            Assert.Equal("", msg.Nom);

            f.Saisir(chef, "secret");
            Assert.True(f.Valider());
            Application.DoEvents();
            Assert.True(reactive);
            Assert.Equal(DialogResult.OK, f.DialogResult);
            Assert.Equal(chef, msg.Nom);
            Assert.NotEqual("", msg.No_Profil);
            parent.Close();
        }
    

        /// <summary>
        /// A lookup field on the users' table finds a typed user whatever its case and keeps its
        /// profile number; an unknown or quarantined user is refused with a hot spot.
        /// </summary>
        [Fact]
        public void AvRechFileFindsTheTypedCodeAndRefusesAnUnknownOne()
        {
            string g = Guid.NewGuid().ToString("N");
            Profil("Lecteur-" + g, "x", "");
            Profil("parti-" + g, "x", "");
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            string no;
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "UPDATE profil SET quarantaine = 1 WHERE utilisateur = 'parti-" + g + "'";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "SELECT no_profil FROM profil WHERE utilisateur = 'Lecteur-" + g + "'";
                    no = Convert.ToString(cmd.ExecuteScalar());
                }
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }

            Form f = new Form();
            AvTextBox.AvRechFile rech = new AvTextBox.AvRechFile { TableToUse = AvTextBox.AvRechFile.table.USERS };
            f.Controls.Add(rech);
            f.Show();

            rech.Text = "LECTEUR-" + g;
            Assert.True(rech.CheckMustExist(true));
            Assert.Equal(no, rech.Choix);
            Assert.Equal("Lecteur-" + g, rech.Text);

            rech.Text = "parti-" + g;
            Assert.False(rech.CheckMustExist(true));
            Assert.Equal("", rech.Choix);
            Assert.NotNull(VCtrlHotSpot.Sur(rech));

            rech.Text = "";
            Assert.Null(VCtrlHotSpot.Sur(rech));
            Assert.True(rech.CheckMustExist(false));
            Assert.False(rech.CheckMustExist(true));
            f.Close();
        }
    

        private static string Magasin(int Code, string Nom)
        {
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO magasin (code_magasin, nom) VALUES (" + Code + ", @n) RETURNING no_magasin";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "n";
                    p.Value = Nom;
                    cmd.Parameters.Add(p);
                    return Convert.ToString(cmd.ExecuteScalar());
                }
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
        }

        /// <summary>
        /// The shop chooser lists the shops of the database; once restricted to the active shops,
        /// another shop can't be chosen and an empty choice is refused unless "all shops" is checked.
        /// </summary>
        [Fact]
        public void AvMagasinOffersOnlyTheActiveShops()
        {
            int code = new Random().Next(100000, 900000);
            string nord = Magasin(code, "Nord"), sud = Magasin(code + 1, "Sud");
            Form f = new Form();
            AvTextBox.AvMagasin mag = new AvTextBox.AvMagasin();
            f.Controls.Add(mag);
            f.Show();
            Application.DoEvents();
            Assert.Contains(mag.Lignes, l => l.Cle == sud && l.Nom == "Sud");

            mag.SetActivity(new[] { nord });
            Assert.Equal(new[] { nord }, mag.Lignes.Select(l => l.Cle).ToArray());
            mag.SetNoMagasin(sud);
            Assert.Equal("", mag.Choix);
            Assert.False(mag.CheckMustExist(true));

            mag.Checked = true;
            Assert.True(mag.CheckMustExist(true));
            mag.Checked = false;
            mag.SetNoMagasin(nord);
            Assert.Equal(nord, mag.Choix);
            f.Close();
        }
    }
}
