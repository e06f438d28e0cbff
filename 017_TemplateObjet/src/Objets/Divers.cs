/*
 * Small helpers. EnumDescription gives a display label for an enum value, translated through
 * LoadResources. ExecutionPlan runs an action once after a delay, on a System.Threading.Timer
 * callback. SystemInformations gathers a snapshot of the machine for problem reports: OS, runtime,
 * uptime, memory (from /proc/meminfo where that file exists) and disk sizes in MB.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace TemplateObjet
{
    /// <summary>Procédure qui reçoit ses arguments en tableau.</summary>
    public delegate void TemplateDelegateP<T>(params T[] Parametres);

    /// <summary>Libellés des valeurs d'énumération.</summary>
    public static class EnumDescription
    {
        /// <summary>Le texte de l'attribut Description de la valeur, sinon son nom.</summary>
        public static string ReturnDescription(Enum valeur)
        {
            if (valeur == null) return "";
            // For a combined flags value, ToString gives text like "A, B", which matches no field,
            // so the plain name text is returned.
            FieldInfo f = valeur.GetType().GetField(valeur.ToString());
            if (f != null)
            {
                DescriptionAttribute d = (DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));
                // The Description text is used as the translation key.
                if (d != null) return LoadResources.LoadPack.Translate(d.Description);
            }
            return valeur.ToString();
        }
    }

    /// <summary>Travaux différés.</summary>
    public static class ExecutionPlan
    {
        /// <summary>Lance action sur un fil de travail après delaiMs millisecondes ; une erreur est journalisée.</summary>
        public static void Delay(int delaiMs, Action action)
        {
            Timer timer = null;
            // timer is declared first so the callback can dispose it after its single firing.
            // Math.Max turns a negative delay into an immediate run, and the Infinite period means
            // it never repeats.
            timer = new Timer(delegate
            {
                timer.Dispose();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // The exception is logged rather than left to escape the timer thread.
                    logger.ULog.AppLog.Error(ex);
                }
            }, null, Math.Max(0, delaiMs), Timeout.Infinite);
        }
    }

    /// <summary>Description du poste pour les rapports de problème (mémoire et disques en Mo).</summary>
    public class SystemInformations
    {
        public OperatingSystem OSVersion;
        public Version FrameworkVersion;
        public string sMachineName;
        /// <summary>Temps depuis le démarrage du poste.</summary>
        public TimeSpan tsDuration;
        /// <summary>Mémoire physique disponible.</summary>
        public long PhysicalMemory;
        /// <summary>Part de la mémoire d'échange occupée, en %.</summary>
        public double lSwapUsedMemory;
        /// <summary>Mémoire occupée par le programme, en octets.</summary>
        public long lAllocatedPolarisMemory;
        public long lDisksSize;
        public long lAppDiskSpace;
        public long lTmpDiskSpace;

        public static SystemInformations Collect()
        {
            SystemInformations si = new SystemInformations();
            si.OSVersion = Environment.OSVersion;
            si.FrameworkVersion = Environment.Version;
            si.sMachineName = Environment.MachineName;
            // TickCount goes negative after about 24.9 days. Masking off the sign bit keeps the
            // uptime non-negative, so it restarts near zero each time the counter wraps.
            si.tsDuration = TimeSpan.FromMilliseconds(Environment.TickCount & int.MaxValue);
            si.lAllocatedPolarisMemory = Process.GetCurrentProcess().WorkingSet64;
            // Where /proc/meminfo is absent, PhysicalMemory and lSwapUsedMemory stay 0.
            if (File.Exists("/proc/meminfo"))
            {
                long dispo = 0, swapTotal = 0, swapLibre = 0;
                foreach (string l in File.ReadAllLines("/proc/meminfo"))
                {
                    // A line such as "MemAvailable:  8123456 kB" splits into name, number and
                    // unit, so p[1] is the value in kB.
                    string[] p = l.Split(new[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
                    if (p.Length < 2) continue;
                    long kb;
                    if (!long.TryParse(p[1], out kb)) continue;
                    if (p[0] == "MemAvailable") dispo = kb;
                    else if (p[0] == "SwapTotal") swapTotal = kb;
                    else if (p[0] == "SwapFree") swapLibre = kb;
                }
                // kB to MB: 8123456 kB gives 7933.
                si.PhysicalMemory = dispo / 1024;
                // With SwapTotal 2097152 and SwapFree 524288 the result is 75.0. No swap gives 0
                // instead of a division by zero.
                si.lSwapUsedMemory = swapTotal > 0 ? (swapTotal - swapLibre) * 100.0 / swapTotal : 0;
            }
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                try
                {
                    // Sums the total size, in MB, of fixed drives that are ready. A drive that
                    // throws while being queried is skipped.
                    if (d.IsReady && d.DriveType == DriveType.Fixed) si.lDisksSize += d.TotalSize / (1024 * 1024);
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
            si.lAppDiskSpace = FreeMb(AppDomain.CurrentDomain.BaseDirectory);
            si.lTmpDiskSpace = FreeMb(Path.GetTempPath());
            return si;
        }

        /// <summary>
        /// Picks the drive whose root is the longest prefix of the full path, so with / and /home
        /// both mounted, a path under /home uses /home. Returns 0 when no drive matches or on
        /// IOException.
        /// </summary>
        private static long FreeMb(string chemin)
        {
            try
            {
                DriveInfo best = null;
                string full = Path.GetFullPath(chemin);
                foreach (DriveInfo d in DriveInfo.GetDrives())
                    if (full.StartsWith(d.RootDirectory.FullName) && (best == null || d.RootDirectory.FullName.Length > best.RootDirectory.FullName.Length))
                        best = d;
                return best == null ? 0 : best.AvailableFreeSpace / (1024 * 1024);
            }
            catch (IOException)
            {
                return 0;
            }
        }
    }
}
