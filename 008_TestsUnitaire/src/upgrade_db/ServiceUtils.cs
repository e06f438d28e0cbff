using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;

namespace upgrade_db
{
    /// <summary>
    /// Démarrage et arrêt des services du système par le gestionnaire de services (commande sc).
    /// </summary>
    public static class ServiceUtils
    {
        private static readonly TimeSpan _Timeout = TimeSpan.FromMinutes(2);

        private static int _Sc(string Args, out string Output)
        {
            return PostgreSqlUtils.Run("sc", Args, null, out Output);
        }

        /// <summary>État du service d'après "sc query" (RUNNING, STOPPED, START_PENDING ...).</summary>
        public static string GetState(string Name)
        {
            string output;
            int code = _Sc("query \"" + Name + "\"", out output);
            Match m = Regex.Match(output, @"STATE\s*:\s*\d+\s+(\w+)");
            if (code != 0 || !m.Success)
                throw new InvalidOperationException("Service '" + Name + "' introuvable (" + code + ") " + output.Trim());
            return m.Groups[1].Value;
        }

        private static void _Control(string Verb, string Name, string State)
        {
            if (GetState(Name) == State)
                return;
            string output;
            int code = _Sc(Verb + " \"" + Name + "\"", out output);
            // un refus (déjà démarré 1056, pas démarré 1062) est sans suite si le service est dans l'état voulu
            if (code != 0 && GetState(Name) != State)
                throw new InvalidOperationException(string.Format("sc {0} \"{1}\" a échoué ({2}) {3}", Verb, Name, code, output.Trim()));
            _WaitState(Name, State, _Timeout);
        }

        private static void _WaitState(string Name, string State, TimeSpan Timeout)
        {
            DateTime end = DateTime.Now + Timeout;
            while (GetState(Name) != State)
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("Le service '" + Name + "' n'est pas passé à l'état " + State);
                Thread.Sleep(500);
            }
        }

        public static void StartService(string Name)
        {
            _Control("start", Name, "RUNNING");
        }

        public static void StopService(string Name)
        {
            _Control("stop", Name, "STOPPED");
        }

        /// <summary>Attend que le service s'arrête de lui-même.</summary>
        public static void WaitStop(string Name)
        {
            _WaitState(Name, "STOPPED", TimeSpan.FromMinutes(30));
        }
    }
}
