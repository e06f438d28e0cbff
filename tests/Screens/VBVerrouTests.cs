/*
 * Tests for the VBVerrou padlock and its VBVerrou.Autorisation rights check, run against test
 * profiles that Essai.Profil creates. Each test picks the user through a ReplicateurLocal set on
 * SGBDM.Replicateur and resets it to null at the end. A user with the right gets the field
 * unlocked or the action run without a prompt. A user without it gets a FormPW prompt, which the
 * tests answer or cancel. The first test then reads the application log back through
 * BaseEssai.Sql.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using IOLicence;
using LanveTo;
using LienSGBDM;
using RepGestionBase.Utilitaire.MessageLog;
using Xunit;

namespace Tests.Screens
{
    /// <summary>The padlock VBVerrou of 011 and its rights check VBVerrou.Autorisation.</summary>
    [Collection("UiLists")]
    public class VBVerrouTests
    {
        /// <summary>
        /// Creates a profile with a random number in [100000, 900000) and the shop name "Mag " plus
        /// the name; the first test uses the returned string as the shop number of the log row.
        /// </summary>
        private static string Utilisateur(string Nom, string MotDePasse, string Droits)
        {
            return Essai.Profil(Nom, MotDePasse, Droits, new Random().Next(100000, 900000), "Mag " + Nom);
        }

        /// <summary>
        /// A user without the right is asked for the password of one who has it: once given, the
        /// action runs and the authorization is logged (an "Autorisation" log of the user's shop
        /// whose line names the user who authorized).
        /// </summary>
        [Fact]
        public void AutorisationAsksAPasswordThenLogsTheAuthorization()
        {
            // A fresh 12-character suffix keeps both user names apart from profiles that earlier
            // runs left in the database.
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            string mag = Utilisateur("caissier-" + g, "c", "Connexion");
            Utilisateur("responsable-" + g, "chef", "Connexion;Drt_UpdDataVente");
            // Runs as the cashier, who has only Connexion, so Autorisation has to fall back to the
            // password prompt.
            SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "caissier-" + g);
            Form parent = new Form();
            try
            {
                parent.Show();
                bool valide = false;
                MsgLogin msg = new MsgLogin();
                // Returns false because the current user lacks the right; the delegate runs only
                // after someone with the right validates the prompt.
                Assert.False(VBVerrou.Autorisation(CSTRights.Drt_UpdDataVente, parent, msg, delegate { valide = true; }));
                // Last takes the prompt just opened, even if an earlier test left another FormPW
                // open.
                FormPW pw = Application.OpenForms.OfType<FormPW>().Last();
                pw.Saisir("responsable-" + g, "chef");
                Assert.True(pw.Valider());
                Assert.True(Essai.Attendre(() => valide));

                // If no matching log row exists, max gives NULL, which Convert.ToString turns into
                // the empty string the next assertion rejects.
                string no = Convert.ToString(BaseEssai.Sql("SELECT max(no_logapplicatif) FROM logapplicatif WHERE type = 3 AND no_magasin = " + Convert.ToInt64(mag)));
                Assert.NotEqual("", no);
                string message = Convert.ToString(BaseEssai.Sql("SELECT message FROM detlog WHERE no_logapplicatif = " + Convert.ToInt64(no)));
                Assert.Contains("responsable-" + g, message);
                Assert.Contains("Drt_UpdDataVente", message);
            }
            finally
            {
                parent.Close();
                // Cleared so that later tests in the collection do not run as this cashier.
                SGBDM.Replicateur = null;
            }
        }

        /// <summary>
        /// The padlock unlocks its field at once for a user with the right; for a user without it,
        /// a refused password prompt leaves the padlock and the field locked.
        /// </summary>
        [Fact]
        public void VBVerrouUnlocksItsFieldOnlyWithTheRight()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            Utilisateur("chef-" + g, "x", "Connexion;Drt_UpdDataVente");
            Utilisateur("vendeur-" + g, "y", "Connexion");
            foreach (string u in new[] { "chef-" + g, "vendeur-" + g })
            {
                // Each pass logs in as the next user, first the one with the right, then the one
                // without it.
                SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, u);
                Form f = new Form();
                try
                {
                    TextBox champ = new TextBox();
                    VBVerrou verrou = new VBVerrou { Droit = CSTRights.Drt_UpdDataVente, ControlVerrouille = champ };
                    f.Controls.Add(champ);
                    f.Controls.Add(verrou);
                    f.Show();
                    // The padlock locks its field as soon as the form is shown.
                    Assert.False(champ.Enabled);
                    verrou.Checked = true;
                    // Lets the padlock's handling of the check run before the field is tested.
                    Application.DoEvents();
                    if (u.StartsWith("chef"))
                    {
                        Assert.True(champ.Enabled);
                        Assert.Equal(u, verrou.MsgLogin.Nom);
                        verrou.Checked = false;
                        Assert.False(champ.Enabled);
                    }
                    else
                    {
                        Assert.False(champ.Enabled);
                        FormPW pw = Application.OpenForms.OfType<FormPW>().Last();
                        // Cancel followed by Close stands for a refused prompt; the padlock must
                        // then uncheck itself.
                        pw.DialogResult = DialogResult.Cancel;
                        pw.Close();
                        Assert.True(Essai.Attendre(() => !verrou.Checked));
                        Assert.False(champ.Enabled);
                    }
                }
                finally
                {
                    f.Close();
                    SGBDM.Replicateur = null;
                }
            }
        }
    }
}
