/*
 * Describes a cron task's launch settings and sends them as an XML query. A generic base keeps
 * each task's configuration as a typed object that is read and written as XML through Config. An
 * abstract POP3 import task builds on it: it lists mails and fills a shared SOAPEnvironment with
 * each mail's sender, subject and body. It then calls the subclass's ProcessSOAP and deletes the
 * mail only if that returns. A failure on one mail is added to OutArgs.Message and sets IsError,
 * and the loop moves on to the next mail.
 */
using System;

using System.Data.Common;
using TemplateObjet;
using LoadResources;
using RepGestionBase;
using ICSharpCode.SharpZipLib.Zip;
using RepGestionBase.Utilitaire.TacheCron;
using System.Text.RegularExpressions;
using NetworkLayer.Utilitaires;
using NetworkLayer.Utilitaires.MailClients;
using norroZo.Utilitaire;
using NetworkLayer.Comm;

namespace norroZo.Utilitaire
{
    public class CronTacheLaunchArgs : SerializableXml<CronTacheLaunchArgs>
    {
        public CronTacheLaunchArgs() { }
        /// <summary>
        /// Options is stored as Flags, and SendReportTo is empty unless given.
        /// </summary>
        public CronTacheLaunchArgs(string Libelle, string PluginName, string EntryName, CronTabOptions Options, string Configuration, string SendReportTo="")
        {
            this.Libelle = Libelle;
            this.PluginName = PluginName;
            this.EntryName = EntryName;
            this.Flags = Options;
            this.ConfigurationString = Configuration;
            this.SendReportTo = SendReportTo;
        }
        /// <summary>
        /// The entry is named by the type's namespace-qualified FullName, and SendReportTo is left
        /// empty.
        /// </summary>
        public CronTacheLaunchArgs(string Libelle, string PluginName, Type TypeOfEntry, CronTabOptions Options, string Configuration)
            : this(Libelle, PluginName, TypeOfEntry.FullName, Options, Configuration)
        { }
        public string Libelle = "";
        public CronTabOptions Flags = (CronTabOptions)0;
        public string PluginName = "";
        public string EntryName = "";
        public string ConfigurationString = "";
        public string SendReportTo = "";
        /// <summary>
        /// The fields are serialized when this is called, so any change must be made before
        /// building the packet.
        /// </summary>
        public VNWPacket GetQuery()
        {
            return VNWPacket.BuildQuery("LAUNCHCRON new", this.ToXml());
        }
    }

    public abstract class CronTacheWithArgs<TypeConf> : CronTache where TypeConf : SerializableXml<TypeConf>, new()
    {
        protected TypeConf _Configuration = null;
        public override string Config
        {
            get
            {
                // _Configuration starts null, so Config must be assigned before it is read.
                string RetVal = _Configuration.ToXml();
                return RetVal;
            }
            set
            {
                // An empty string gives a default TypeConf instead of being parsed as XML.
                if (value.Length > 0)
                    _Configuration = SerializableXml<TypeConf>.LoadFromXML(value);
                else
                    _Configuration = new TypeConf();
            }
        }
    }


    public abstract class CronTacheImportSOAP<TypeConf> : CronTacheWithArgs<TypeConf> where TypeConf : SerializableXml<TypeConf>, new()
    {

        /// <summary>
        /// One instance is created per Run and shared by all mails of that run. The contact,
        /// subject and message fields are overwritten for each mail.
        /// </summary>
        protected class SOAPEnvironment
        {
            public readonly System.Data.IDbConnection SqlConnection;
            public readonly CronTacheRunOutArgs OutArgs;
            public readonly VNWURL ImportConfig;
            public string ContactName = "";
            public string ContactEmail = "";
            public string MessageSubject = "";
            public string SOAPMessage = "";
            internal SOAPEnvironment(System.Data.IDbConnection SqlConnection, CronTacheRunOutArgs OutArgs, VNWURL ImportArgs)
            {
                this.SqlConnection = SqlConnection;
                this.OutArgs = OutArgs;
                this.ImportConfig = ImportArgs;
            }
        }
        protected abstract VNWURL GetImportConfiguration();

        protected abstract void ProcessSOAP(ContexteReplicateur ctx, SOAPEnvironment SOAP_Env);

        protected virtual void OnDecapsulateSOAPError(Exception ex) { }

        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            // GetImportConfiguration is called once per run, and its protocol decides whether the
            // import can happen.
            SOAPEnvironment SOAP_Env = new SOAPEnvironment(ctx.SqlConnection, OutArgs, GetImportConfiguration());
            OutArgs.IsError = false;
            OutArgs.Message = "";
            // The protocol is lowercased first, so "POP3" and "Pop3" are also accepted.
            if (SOAP_Env.ImportConfig.Protocol.ToLower() == "pop3")
            {
                IMailClient mailclient = new Pop3MailClient();
                mailclient.Connect(ctx.ProgressTraitment, SOAP_Env.ImportConfig);
                try
                {
                    Mail[] cibles = mailclient.ListMails(ctx.ProgressTraitment);
                    for (int i = 0; i < cibles.Length; i++)
                    {
                        Mail mail = cibles[i];
                        try
                        {
                            mailclient.RetrieveMail(ctx.ProgressTraitment, mail);
                            try
                            {
                                string From = mail.GetHeaderValue("From", "");
                                // A From header of a quoted display name followed by an address in
                                // angle brackets is split into name (group 1) and email (group 2).
                                // Any other form, such as a bare address, puts the whole header
                                // into both fields.
                                Regex ContactStuff = new System.Text.RegularExpressions.Regex("^\"(.*)\" <(.*)>$");
                                Match m = ContactStuff.Match(From);
                                if (m.Success && m.Groups.Count > 2 && m.Groups[1].Success && m.Groups[2].Success)
                                {
                                    SOAP_Env.ContactName = m.Groups[1].Value;
                                    SOAP_Env.ContactEmail = m.Groups[2].Value;
                                }
                                else
                                {
                                    SOAP_Env.ContactEmail = From;
                                    SOAP_Env.ContactName = SOAP_Env.ContactEmail;
                                }
                                SOAP_Env.MessageSubject = mail.GetHeaderValue("Subject", "");
                                // Each mail's subject is added to the run report, followed by a
                                // "---" separator.
                                SOAP_Env.OutArgs.Message = SOAP_Env.OutArgs.Message +LoadPack.StringFormat( "Traitement du message «{0}»", SOAP_Env.MessageSubject)+"\n---\n";
                                DecapsulateSOAPRequest(SOAP_Env, mail.MessageBody);
                            }
                            catch (Exception ex)
                            {
                                // The hook runs first, then the exception is thrown again and is
                                // recorded by the outer catch blocks.
                                OnDecapsulateSOAPError(ex);
                                throw ex;
                            }
                            // ProcessSOAP runs only after decapsulation succeeds. The mail is
                            // deleted only after ProcessSOAP returns, so a mail that fails stays
                            // on the server.
                            this.ProcessSOAP(ctx, SOAP_Env);
                            mailclient.Delete(ctx.ProgressTraitment, mail);
                        }
                        catch (RepGestionBase.Utilitaire.TacheCron.SOAPException soapEx)
                        {
                            // A SOAPException adds only its message, while other exceptions are
                            // formatted through the progress logs. Either way the loop goes on.
                            OutArgs.Message = OutArgs.Message + soapEx.Message + "\n\n";
                            OutArgs.IsError = true;
                        }
                        catch (Exception ex1)
                        {
                            OutArgs.Message = OutArgs.Message + ctx.ProgressTraitment.Logs.FormatException(ex1, "Importation SOAP Site Internet") + "\n\n";
                            OutArgs.IsError = true;
                        }
                    }
                }
                finally
                {
                    // Connect is called before the try, so Disconnect runs only once a connection
                    // was made.
                    mailclient.Disconnect(ctx.ProgressTraitment);
                }
            }
            else
                throw new NotSupportedException(LoadPack.Translate("L'importation SOAP n'est supportée que sur le protocol POP3"));
        }
        /// <summary>
        /// By default the body is stored unchanged. This runs inside the per-mail try, so an
        /// exception from an override reaches OnDecapsulateSOAPError.
        /// </summary>
        protected virtual void DecapsulateSOAPRequest(SOAPEnvironment soap_env, string Body)
        {
            soap_env.SOAPMessage = Body;
        }
    }

}
