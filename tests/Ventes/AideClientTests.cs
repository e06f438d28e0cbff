using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ventes;
using Ventes.GestionVente;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// Customer help at the till (F6, Ventes.GestionVente.AideClient).
    /// </summary>
    public class AideClientTests
    {
        static AideClientTests()
        {
            // The user's settings as the till tests set them (VenteTests' static constructor).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
        }

        /// <summary>
        /// The member chosen in the search box (no photo, no card) is read with its household in the
        /// background and handed back in Ret with OK when the cashier selects it.
        /// </summary>
        [Fact]
        public void CustomerHelpFindsAMemberWithoutPhotoAndHandsItBack()
        {
            string nom = "sansphoto" + Guid.NewGuid().ToString("N").Substring(0, 8);
            long famille = Convert.ToInt64(BaseEssai.Sql("INSERT INTO familleclient (date_create) VALUES (now()) RETURNING no_familleclient"));
            long membre = Convert.ToInt64(BaseEssai.Sql("INSERT INTO membre (no_familleclient, nom, prenom, chef) VALUES (@p0, @p1, 'Anne', true) RETURNING no_membre", famille, nom));

            InfoVente info = new InfoVente();
            info.Date_Vte = DateTime.Today;
            AideClient aide = new AideClient(info, OVentes.PhaseDeVente.Vente);
            try
            {
                aide.Show();
                AvTextBox.AvRechFile recherche = (AvTextBox.AvRechFile)aide.Controls.Find("avRechClient", true)[0];
                recherche.Choix = membre.ToString();
                typeof(AideClient).GetMethod("avRechClient_DataValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(aide, new object[] { recherche, EventArgs.Empty });

                FieldInfo champ = typeof(AideClient).GetField("_Membre", BindingFlags.Instance | BindingFlags.NonPublic);
                DateTime fin = DateTime.Now.AddSeconds(30);
                while (champ.GetValue(aide) == null && DateTime.Now < fin)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                GestionBase.ClassWrite.LMembre lu = (GestionBase.ClassWrite.LMembre)champ.GetValue(aide);
                Assert.NotNull(lu);
                Assert.Equal(nom, lu.Nom);
                Assert.Equal(famille.ToString(), lu.FamilleClient.No_Interne);
                Assert.False(lu.SequencePhoto.ReadOk());

                ((Button)aide.Controls.Find("vSelect", true)[0]).PerformClick();
                Assert.Equal(DialogResult.OK, aide.DialogResult);
                Assert.Equal(membre.ToString(), aide.Ret);
            }
            finally
            {
                aide.Dispose();
            }
        }
    }
}
