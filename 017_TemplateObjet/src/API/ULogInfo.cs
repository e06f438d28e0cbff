/*
 * Summarises a log. GetUlogInfo walks the log's parsed lines once, copies each one as "level text"
 * into Lignes, and counts it in exactly one of the three tallies.
 */
using System;
using System.Collections.Generic;
using logger;

namespace TemplateObjet.API
{
    /// <summary>Bilan d'un traitement journalisé : ses lignes et le nombre d'avertissements et d'erreurs.</summary>
    [Serializable]
    public class ULogInfo
    {
        public List<string> Lignes = new List<string>();
        public int NbInfos;
        public int NbWarnings;
        public int NbErreurs;
    }

    public static class SUlogInfo
    {
        /// <summary>Le bilan des lignes écrites dans ce journal.</summary>
        public static ULogInfo GetUlogInfo(ULog log)
        {
            ULogInfo info = new ULogInfo();
            // A null log gives an empty summary with every count at zero, not an exception.
            if (log == null) return info;
            foreach (ULogParsedLine l in log.Lines)
            {
                info.Lignes.Add(l.Level + " " + l.Text);
                switch (l.Level)
                {
                    case LogLevel.WARNING: info.NbWarnings++; break;
                    // ERROR and CRITICAL both count as errors. Every other level, including any
                    // not named here, counts as info, so the three counts always add up to
                    // Lignes.Count.
                    case LogLevel.ERROR:
                    case LogLevel.CRITICAL: info.NbErreurs++; break;
                    default: info.NbInfos++; break;
                }
            }
            return info;
        }
    }
}
