/*
 * A scheduled task deletes the files in the service's temporary folder that were last written more
 * than a day before the run, and reports how many it deleted. The plugin registers this task as a
 * cron entry with CSTRights.Aucun.
 */
using System;
using System.IO;
using IOLicence;
using LoadResources;
using norroZo.Utilitaire;
using PlugIns;
using RepGestionBase;

namespace RepDaemon.TachesCron
{
    /// <summary>
    /// Tâche système : vide le dossier temporaire du service des fichiers de plus d'un jour.
    /// </summary>
    public class PurgeTempFiles : CronTache
    {
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            string dossier = ctx.Daemon.Config.TempFolder;
            int nb = 0;
            if (Directory.Exists(dossier))
            {
                // The limit is computed once, so every file is compared with the same instant. A
                // file written 23 hours earlier is kept.
                DateTime limite = DateTime.Now.AddDays(-1);
                // Only files directly in the folder are looked at; subfolders are left untouched.
                foreach (string f in Directory.GetFiles(dossier))
                {
                    ctx.ProgressTraitment.CancelCheck();
                    if (File.GetLastWriteTime(f) >= limite) continue;
                    File.Delete(f);
                    nb++;
                }
            }
            // The message is set even when the folder does not exist, and then reports 0 files.
            OutArgs.Message = LoadPack.StringFormat("{0} fichier(s) supprimé(s) de {1}", nb, dossier);
        }
    }

    /// <summary>
    /// Les tâches système du service.
    /// </summary>
    public class PluginTachesSysteme : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[]
            {
                new PluginCronTache(LoadPack.Translate("Purge du répertoire temporaire"), typeof(PurgeTempFiles), "", LoadPack.Translate("Système"), CSTRights.Aucun)
            };
        }
    }
}
