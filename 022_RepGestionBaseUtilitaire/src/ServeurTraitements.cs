/*
 * Runs a processing request from a packet. Executer splits the command text into a verb and its
 * arguments and hands them to a MAJGeneric processing, the sales update or a scheduled task. Each
 * of these yields a ULogInfo, which Journal writes through the same context as one logapplicatif
 * insert with nested detlog inserts, so every path returns the numbers written by that log.
 * LancerTacheCron reaches the scheduled-task classes only by reflection. When the context has no
 * daemon, it installs a DaemonLocal before running the task.
 */
using System;
using System.Linq;
using System.Reflection;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet.API;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Commande ou traitement inconnu du réplicateur (réponse 500).
    /// </summary>
    public class TraitementInconnuException : ArgumentException
    {
        public TraitementInconnuException(string Nom)
            : base("Traitement inconnu : " + Nom)
        {
        }
    }

    /// <summary>
    /// Les traitements que le réplicateur exécute à la demande d'un paquet : "TRAITMENT &lt;Nom&gt; &lt;args&gt;"
    /// (sous-classes de MAJGeneric), "MAJVTE &lt;ParameCaisse&gt;" et "LAUNCHCRON new &lt;CronTacheLaunchArgs&gt;".
    /// Chacun rend les numéros écrits, dont celui du journal du traitement (logapplicatif).
    /// </summary>
    public static class ServeurTraitements
    {
        public static NoReturns Executer(ContexteReplicateur Contexte, string Commande, string Args)
        {
            // Command and arguments are joined and nulls count as empty. So "TRAITMENT Stock 12"
            // with empty Args parses the same as "TRAITMENT" with Args "Stock 12".
            string texte = ((Commande ?? "") + " " + (Args ?? "")).Trim();
            string verbe = Mot(ref texte);
            // The verb is matched case-insensitively, but the "new" keyword of LAUNCHCRON is
            // compared exactly.
            switch (verbe.ToUpperInvariant())
            {
                case "TRAITMENT":
                    {
                        string nom = Mot(ref texte);
                        MAJGeneric t = MAJGeneric.CreateFromName(nom);
                        if (t == null)
                            throw new TraitementInconnuException(nom);
                        // Whatever follows the processing name, possibly "", is passed unparsed as
                        // that processing's arguments.
                        ULogInfo info = t.Execute(Contexte, texte);
                        return Journal(Contexte, t.GetTraitmentName(), info);
                    }
                case "MAJVTE":
                    {
                        // The whole rest of the text must be ParameCaisse XML.
                        ParameCaisse p = ParameCaisse.LoadFromXMLWithError(texte);
                        ULogInfo info = new MAJVentes(Contexte, p).MettreAJour();
                        return Journal(Contexte, "Mise à jour des ventes", info);
                    }
                case "LAUNCHCRON":
                    {
                        // The second word must be exactly "new" in lowercase. The remaining text
                        // is the CronTacheLaunchArgs XML.
                        if (Mot(ref texte) != "new")
                            throw new TraitementInconnuException("LAUNCHCRON");
                        string message = LancerTacheCron(Contexte, texte);
                        // The task's message becomes one "INFO " line, which Journal stores as a
                        // Normal detlog line with that prefix stripped.
                        ULogInfo info = new ULogInfo();
                        info.Lignes.Add("INFO " + message);
                        info.NbInfos = 1;
                        return Journal(Contexte, "Tâche planifiée", info);
                    }
                default:
                    // Empty or blank input yields an empty verb and ends here.
                    throw new TraitementInconnuException(verbe);
            }
        }

        private static string Mot(ref string Texte)
        {
            // Consumes the first word and leaves the rest in Texte. Example: "  TRAITMENT Stock
            // 12" returns "TRAITMENT" and leaves "Stock 12". Only a space separates words, so a
            // tab stays inside the word, and with no space the whole text is the word and Texte
            // becomes "".
            Texte = Texte.TrimStart();
            int i = Texte.IndexOf(' ');
            string mot = i < 0 ? Texte : Texte.Substring(0, i);
            Texte = i < 0 ? "" : Texte.Substring(i + 1);
            return mot;
        }

        /// <summary>
        /// Écrit le journal du traitement (logapplicatif et ses lignes detlog, de la gravité de leur
        /// niveau) et rend son numéro.
        /// </summary>
        public static NoReturns Journal(ContexteReplicateur Contexte, string Titre, ULogInfo Info)
        {
            // Errors outrank warnings: NbErreurs 0 with NbWarnings 2 gives Avertissement, and any
            // error gives Erreur.
            Typeligne niveau = Info.NbErreurs > 0 ? Typeligne.Erreur : Info.NbWarnings > 0 ? Typeligne.Avertissement : Typeligne.Normal;
            // The datetime columns get UTC time while date gets the local day. Titles over 100
            // characters are cut to their first 100.
            InstructionInsert log = new InstructionInsert("logapplicatif",
                new Field("datetime", DateTime.UtcNow), new Field("date", DateTime.Today),
                new Field("titre", Titre.Length > 100 ? Titre.Substring(0, 100) : Titre),
                new Field("type", (int)TypeLogApplicatif.Information), new Field("flag", (int)niveau));
            foreach (string ligne in Info.Lignes)
            {
                // Each line's first word is its level. "WARNING Stock bas" is stored as "Stock
                // bas" with type Avertissement. Lowercase levels or lines without a space fall to
                // Normal, and the latter keep their full text.
                int i = ligne.IndexOf(' ');
                string lvl = i < 0 ? "" : ligne.Substring(0, i);
                Typeligne t = lvl == "WARNING" ? Typeligne.Avertissement : lvl == "ERROR" || lvl == "CRITICAL" ? Typeligne.Erreur : Typeligne.Normal;
                // Detail lines are nested in the log insert, so they go in the same send as their
                // header.
                log.Instructions.Add(new InstructionInsert("detlog", new Field("message", i < 0 ? ligne : ligne.Substring(i + 1)),
                    new Field("type", (int)t), new Field("datetime", DateTime.UtcNow)));
            }
            NoReturns r = Contexte.SendToReplicateur(log);
            NoReturn n = r.ReturnNoReturn("logapplicatif");
            // The level is kept on the returned number for the caller. Tag is XmlIgnore, so it
            // does not survive XML serialization of the reply.
            if (n != null)
                n.Tag = niveau;
            return r;
        }

        /// <summary>
        /// Exécute maintenant la tâche planifiée que décrivent les CronTacheLaunchArgs (XML) et rend son
        /// message ; la tâche est trouvée par les plug-ins (norroZo.Utilitaire.CronTache).
        /// </summary>
        public static string LancerTacheCron(ContexteReplicateur Contexte, string Xml)
        {
            // Both types must load (throwOnError true), so a missing plug-in assembly throws here.
            Type tArgs = Type.GetType("norroZo.Utilitaire.CronTacheLaunchArgs, norroZo", true);
            Type tCron = Type.GetType("norroZo.Utilitaire.CronTache, norroZo", true);
            // LoadFromXMLWithError is looked up on the base type as a public static method. This
            // call sits outside the try, so its failures stay wrapped in
            // TargetInvocationException.
            object args = tArgs.BaseType.GetMethod("LoadFromXMLWithError", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { Xml });
            Func<string, object> champ = n => tArgs.GetField(n).GetValue(args);
            object tache;
            try
            {
                // The task is located by "PluginName|EntryName" taken from the loaded arguments.
                tache = tCron.GetMethod("CreateFromOperation").Invoke(null, new object[] { champ("PluginName") + "|" + champ("EntryName") });
                tCron.GetProperty("Config").SetValue(tache, champ("ConfigurationString"));
                tCron.GetField("Libelle").SetValue(tache, champ("Libelle"));
                tCron.GetField("Flags").SetValue(tache, champ("Flags"));
                tCron.GetField("SendReportTo").SetValue(tache, champ("SendReportTo"));
                // The daemon is stored on the caller's context and stays there after the task.
                if (Contexte.Daemon == null)
                    Contexte.Daemon = new DaemonLocal();
                // The Run overload is picked by its exact parameter types. "LAUNCHCRON" is passed
                // as its string argument.
                return (string)tCron.GetMethod("Run", new[] { typeof(ContexteReplicateur), typeof(string) }).Invoke(tache, new object[] { Contexte, "LAUNCHCRON" });
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the task's own exception instead of the reflection wrapper.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Le service vu d'une tâche lancée hors de RepDaemon : ses réglages par défaut, sans messages internes.
        /// </summary>
        private class DaemonLocal : NetworkLayer.Comm.VNWDaemon
        {
            public override void SendIMessage(TemplateObjet.ProgressTraitment Traitment, RepEnvironment Environment, System.Data.IDbConnection SqlConnection, string SenderName, string[] NoProfils, string Destinataires, string Subject, string Body, string Dossier, IMessage.MetierMsgAttachement[] Attachments)
            {
                // Any task that tries to send an internal message fails when run this way.
                throw new NotSupportedException("Messages internes indisponibles hors du service");
            }
        }
    }
}
