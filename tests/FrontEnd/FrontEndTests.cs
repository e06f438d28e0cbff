/*
 * Tests of the plugin menus, rights, licence filtering and cron task lookup. Manager builds a
 * plugin manager over a default licence and the test assembly that holds the PluginEssai types.
 * ProfilEcrit inserts a profil row with given rights and reads it back with Profil.Charger. Textes
 * and Article turn menu items into comparable text and find an item by its exact text. Each test
 * builds menus with PluginMenus.Construire or queries the manager or Rights directly, then checks
 * what appears.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using IOLicence;
using Parametre;
using PlugIns;
using RepGestionSQL;
using Xunit;

namespace Tests.FrontEnd
{
    public class FrontEndTests
    {
        private static PluginManager Manager()
        {
            // Only the assembly holding PluginEssaiMenus is handed to the manager, so the menus
            // come from the test plugins.
            return new PluginManager(new IOLicence.IOLicence(), new[] { typeof(PluginEssaiMenus).Assembly });
        }

        /// <summary>Writes a profile with these rights for a new user and reads it back as the front end does.</summary>
        private static Profil ProfilEcrit(string Droits)
        {
            string nom = "essai-" + Guid.NewGuid().ToString("N");
            // The pooled connection is released in finally even if the insert or the read throws.
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO profil (utilisateur, rights) VALUES (@u, @r)";
                    IDbDataParameter u = cmd.CreateParameter(); u.ParameterName = "u"; u.Value = nom; cmd.Parameters.Add(u);
                    IDbDataParameter r = cmd.CreateParameter(); r.ParameterName = "r"; r.Value = Droits; cmd.Parameters.Add(r);
                    cmd.ExecuteNonQuery();
                }
                // The profile is read back on the same connection right after the insert.
                return Profil.Charger(c, nom);
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
        }

        private static string[] Textes(ToolStripItemCollection Articles)
        {
            // Separators become "-", so the expected arrays can place them.
            return Articles.Cast<ToolStripItem>().Select(a => a is ToolStripSeparator ? "-" : a.Text).ToArray();
        }

        private static ToolStripMenuItem Article(ToolStripItemCollection Articles, string Texte)
        {
            // Separators and other non-menu items are skipped; the result is null when no text
            // matches exactly, which the Assert.Null checks rely on.
            return Articles.OfType<ToolStripMenuItem>().FirstOrDefault(a => a.Text == Texte);
        }

        [Fact]
        public void MenusFollowPathsAndAnchorsAndOpenTheForm()
        {
            Form principale = new Form();
            // The window must be an MDI container for the clicked entry's form to show up in
            // MdiChildren.
            principale.IsMdiContainer = true;
            MenuStrip menu = new MenuStrip();
            principale.Controls.Add(menu);
            principale.Show();
            try
            {
                // Rights "*" let every entry through, so only paths and anchors decide the layout.
                PluginMenus.Construire(menu, Manager(), ProfilEcrit("*").Rights);

                ToolStripMenuItem racine = Article(menu.Items, PluginEssaiMenus.Racine);
                Assert.Equal(new[] { "&Ventes", "&Stock" }, Textes(racine.DropDownItems));
                ToolStripMenuItem stock = Article(racine.DropDownItems, "&Stock");
                // The expected order puts a separator between "&Retours" and "&Devis".
                Assert.Equal(new[] { "&Commandes", "&Retours", "-", "&Devis", "&Réceptions" }, Textes(stock.DropDownItems));

                // Clicking the entry must open exactly one child, of type FenetreEssai.
                Article(stock.DropDownItems, "&Commandes").PerformClick();
                Assert.Single(principale.MdiChildren);
                Assert.IsType<FenetreEssai>(principale.MdiChildren[0]);
            }
            finally
            {
                // Closing in finally keeps the window from outliving a failed assertion.
                principale.Close();
            }
        }

        [Fact]
        public void EntryWhoseRightsTheUserLacksGetsNoMenu()
        {
            MenuStrip menu = new MenuStrip();
            // With only MESDEVIS and accesGable, the test plugin's root keeps a single entry,
            // "Devis".
            PluginMenus.Construire(menu, Manager(), ProfilEcrit("MESDEVIS;accesGable").Rights);

            ToolStripMenuItem racine = Article(menu.Items, PluginEssaiDroits.Racine);
            Assert.Equal(new[] { "Devis" }, Textes(racine.DropDownItems));
        }

        [Fact]
        public void UserWithoutProfileHasNoRights()
        {
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                Profil p = Profil.Charger(c, "absent-" + Guid.NewGuid().ToString("N"));
                // A user with no profil row gets an empty No_Profil rather than an exception, and
                // holds no rights.
                Assert.Equal("", p.No_Profil);
                Assert.False(p.Rights.ContainsAtLeastOne(CSTRights.MESDEVIS));
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
        }

        [Fact]
        public void LicenceRefusesPluginsThatNeedAnOptionOrASpecific()
        {
            PluginManager m = Manager();
            // The default licence lacks the DevisCde option.
            Assert.False(m.Licence.HaveOption(IOLicenceOptions.DevisCde));

            Assert.Contains(m.Plugins, p => p is PluginEssaiOption);
            // The plugins are discovered (present in Plugins) but refused by the licence, so they
            // are absent from Loaded.
            Assert.DoesNotContain(m.Loaded, p => p is PluginEssaiOption || p is PluginEssaiSpecifique);
            Assert.Contains(m.Loaded, p => p is PluginEssaiMenus);

            MenuStrip menu = new MenuStrip();
            // Even with every right, refused plugins get no menu.
            PluginMenus.Construire(menu, m, Rights.FromString("*", true));
            Assert.Null(Article(menu.Items, "EssaiOption"));
            Assert.Null(Article(menu.Items, "EssaiSpecifique"));
        }

        [Fact]
        public void DefaultManagerFindsTheTaskBesideTheProgramByEntryName()
        {
            PluginCronTache t = PluginManager.DefaultManager.SearchCronTaskByEntryName("Tests|Tests.FrontEnd.TacheEssai");
            Assert.NotNull(t);
            Assert.Equal(typeof(TacheEssai), t.CallEntry);
            Assert.IsType<PluginEssaiCron>(t.ParentPlugin);
            // Control passes with GestionNF525_Admin_Auditeur and fails with MESDEVIS alone.
            Assert.True(t.Control(new IOLicence.IOLicence(), Rights.FromString("GestionNF525_Admin_Auditeur", true)));
            Assert.False(t.Control(new IOLicence.IOLicence(), Rights.FromString("MESDEVIS", true)));
            // An unknown entry name returns null rather than throwing.
            Assert.Null(PluginManager.DefaultManager.SearchCronTaskByEntryName("Tests|Tests.FrontEnd.Absente"));
        }

        [Fact]
        public void RightsFromStringReadsCodesAndRefusesUnknownOnesWhenStrict()
        {
            // In non-strict mode, commas and semicolons both separate codes, and a dotted code is
            // accepted; "inconnu" does not make the parse fail.
            Rights r = Rights.FromString("MESDEVIS, Mouvement.DecoteEtVisu;inconnu", false);
            // ContainsAll holds for MESDEVIS, Mouvement.DecoteEtVisu and Aucun together, but not
            // once MESCDECLIENT is added; ContainsAtLeastOne only needs one of the codes listed.
            Assert.True(r.ContainsAll(CSTRights.MESDEVIS, CSTRights.Mouvement.DecoteEtVisu, CSTRights.Aucun));
            Assert.False(r.ContainsAll(CSTRights.MESDEVIS, CSTRights.MESCDECLIENT));
            Assert.True(r.ContainsAtLeastOne(CSTRights.MESCDECLIENT, CSTRights.MESDEVIS));
            // In strict mode the unknown code makes FromString throw ArgumentException.
            Assert.Throws<ArgumentException>(() => Rights.FromString("MESDEVIS;inconnu", true));
        }
    }
}
