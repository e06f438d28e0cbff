/*
 * Test plug-ins, each overriding only the Plugin members it needs: menu entries that open an empty
 * window, entries guarded by rights, a scheduled task, and a required licence option or specific.
 * Every override builds and returns a new array, and entry paths join their levels with "|" under
 * a public root constant.
 */
using System.Windows.Forms;
using IOLicence;
using PlugIns;

namespace Tests.FrontEnd
{
    /// <summary>A window that a test entry opens.</summary>
    public class FenetreEssai : Form
    {
    }

    /// <summary>A test plug-in whose entries exercise the menu paths and anchors.</summary>
    public class PluginEssaiMenus : Plugin
    {
        /// <summary>
        /// Shared first level of every path this plug-in returns.
        /// </summary>
        public const string Racine = "&EssaiMenus";

        protected override int GetPriority()
        {
            return 5;
        }

        protected override PluginEntry[] GetEntries()
        {
            // Common prefix that puts each entry below one level under "&Stock", for example
            // "&EssaiMenus|&Stock|&Commandes".
            string stock = Racine + "|&Stock|";
            // The first argument is either empty or the full path of another entry here, prefixed
            // with "-" or "+". The last entry anchors on a Stock entry while its own path lies
            // under "&Ventes". The second entry's last level is "-" and it names no window type.
            return new PluginEntry[]
            {
                new VFormPluginEntry("", stock + "&Commandes", "", typeof(FenetreEssai), CSTRights.Aucun),
                new VFormPluginEntry("", stock + "-", "", null, CSTRights.Aucun),
                new VFormPluginEntry("", stock + "&Réceptions", "", typeof(FenetreEssai), CSTRights.Aucun),
                new VFormPluginEntry("-" + stock + "&Réceptions", stock + "&Devis", "", typeof(FenetreEssai), CSTRights.Aucun),
                new VFormPluginEntry("+" + stock + "&Commandes", stock + "&Retours", "", typeof(FenetreEssai), CSTRights.Aucun),
                new VFormPluginEntry("-" + stock + "&Commandes", Racine + "|&Ventes|&Caisse", "", typeof(FenetreEssai), CSTRights.Aucun),
            };
        }
    }

    /// <summary>A test plug-in whose entries need rights.</summary>
    public class PluginEssaiDroits : Plugin
    {
        public const string Racine = "EssaiDroits";

        protected override PluginEntry[] GetEntries()
        {
            // The third entry takes an array holding both rights that the first two entries each
            // require alone.
            return new PluginEntry[]
            {
                new VFormPluginEntry("", Racine + "|Devis", "", typeof(FenetreEssai), CSTRights.MESDEVIS),
                new VFormPluginEntry("", Racine + "|Commandes", "", typeof(FenetreEssai), CSTRights.MESCDECLIENT),
                new VFormPluginEntry("", Racine + "|Les deux", "", typeof(FenetreEssai), new CSTRights[] { CSTRights.MESDEVIS, CSTRights.MESCDECLIENT }),
            };
        }
    }

    /// <summary>A scheduled task that a test plug-in registers.</summary>
    public class TacheEssai
    {
    }

    /// <summary>A test plug-in that registers a scheduled task.</summary>
    public class PluginEssaiCron : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            // The string names the same type as typeof(TacheEssai), written as a type name
            // followed by the Tests assembly.
            return new PluginEntry[] { new PluginCronTache("Tâche d'essai", typeof(TacheEssai), "Tests.FrontEnd.TacheEssai, Tests", "Essai", CSTRights.GestionNF525_Admin_Auditeur) };
        }
    }

    /// <summary>A test plug-in that needs a licence option.</summary>
    public class PluginEssaiOption : Plugin
    {
        protected override IOLicenceOptions[] GetLicenceNeed()
        {
            // Makes the plug-in require the DevisCde licence option.
            return new IOLicenceOptions[] { IOLicenceOptions.DevisCde };
        }

        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] { new VFormPluginEntry("", "EssaiOption|Devis", "", typeof(FenetreEssai), CSTRights.Aucun) };
        }
    }

    /// <summary>A test plug-in that needs a licence specific.</summary>
    public class PluginEssaiSpecifique : Plugin
    {
        protected override string GetSpecificsNeed()
        {
            // Makes the plug-in require the licence specific "Essai".
            return "Essai";
        }

        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] { new VFormPluginEntry("", "EssaiSpecifique|Devis", "", typeof(FenetreEssai), CSTRights.Aucun) };
        }
    }
}
