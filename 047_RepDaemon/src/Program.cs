using System;
using System.Threading;
using logger;
using RepCommon;
using UnixSpecs;

namespace RepDaemon
{
    /// <summary>
    /// The scheduling service's start: runs until stopped (SIGUSR1 through HandlePosixSignals, or Ctrl-C).
    /// Arguments "Name=value" override the service's settings (Smtp, MailFrom, Proxy, TempFolder).
    /// </summary>
    static class Program
    {
        static readonly ManualResetEvent Stop = new ManualResetEvent(false);

        static int Main(string[] args)
        {
            ISignalHandler signals = new HandlePosixSignals();
            signals.Start(() => Stop.Set());
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; Stop.Set(); };
            ULog logs = ULog.AppLog;
            Service service = new Service(logs, args);
            // The plug-ins beside the program, whose PluginCronTache entries name the tasks of crontab.
            PlugIns.PluginManager plugins = PlugIns.PluginManager.DefaultManager;
            foreach (string erreur in plugins.Erreurs) logs.Warning("Plug-in : {0}", erreur);
            try
            {
                service.ChargerUtilisateur(plugins);
            }
            catch (Exception ex)
            {
                // Without the user's params the tasks still run, each with its profile's params.
                logs.Error(ex, "Paramètres de l'utilisateur");
                Console.WriteLine(ex.Message);
            }
            Console.WriteLine("RepDaemon started");
            logs.Info("RepDaemon démarré ({0}), {1} plug-in(s)", service.ServiceName, plugins.Plugins.Count);
            // One pass at the start, then one every 30 seconds: a task is due once its next execution has passed.
            do
            {
                try
                {
                    service.RunDueTasks(DateTime.Now);
                }
                catch (Exception ex)
                {
                    logs.Error(ex, "Passage du planificateur");
                    Console.WriteLine(ex.Message);
                }
            }
            while (!Stop.WaitOne(TimeSpan.FromSeconds(30)));
            signals.Stop();
            logs.Info("RepDaemon arrêté");
            Console.WriteLine("RepDaemon stopped");
            return 0;
        }
    }
}
