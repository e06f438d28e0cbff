/*
 * Exports invoices matching a configured filter to a SAGE text file, exports the articles those
 * invoices reference to a second file, and mails both files. TacheExportFactArgs holds the task
 * settings. TacheExportFact.Run uses them in order: it builds the invoice export, collects article
 * numbers through a callback fired while invoice lines are written, runs the article export
 * limited to those numbers, then sends the message. SageArtDesign lists the selectable article
 * designation fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Net.Mail;
using System.Globalization;
using LoadResources;
using norroZo.Utilitaire;
using TemplateObjet;
using RepGestionBase;
using RepCommon;
using RepGestionBase.Utilitaire.TacheCron;
using RepGestionBase.Utilitaire.IMessage;
using norroZo.IMail;
using NetworkLayer.Comm;
using Filters;

namespace norreTra
{
    public class TacheExportFactArgs : SerializableXml<TacheExportFactArgs>, ISendResultCronTask
    {
        private UMessageModele _Msg = null;
        /// <summary>
        /// XML filter text applied on top of SageCHEN.FilterQuery to choose which invoices are
        /// exported.
        /// </summary>
        public string FilterFact;

        public UMessageModele MsgOut
        {
            get { return _Msg; }
            set { _Msg = value; }
        }

        /// <summary>
        /// Designation fields given to both the invoice lines and the article export; defaults to
        /// model label, variant label and size.
        /// </summary>
        public SageArtDesign[] DesignArt = new SageArtDesign[]
        {
            SageArtDesign.LibModele,
            SageArtDesign.LibCritmod,
            SageArtDesign.Taille
        };

        /// <summary>
        /// Builds a new sanitizer on every read, with the translated subject and HTML body used to
        /// clean MsgOut before sending.
        /// </summary>
        public UMessageSanitizer MsgSanitizer
        {
            get { return
                new UMessageSanitizer(
                    LoadPack.Translate("Exportation factures SAGE"),
                    LoadPack.Translate(
                        "Bonjour,<br/><br/>"+
                        "Veuillez trouver ci-joint l'exportation au format SAGE."+
                        "<br/>"), null, null, false); }
        }
    }

    public class TacheExportFact : CronTacheWithArgs<TacheExportFactArgs>
    {
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            var f = ctx.CreateFilter();
            f.FilterQuery(SageCHEN.FilterQuery);
            f.XMLFilter = _Configuration.FilterFact;
            // The SQL form of the combined filter becomes the WHERE clause of the invoice export.
            var exp = new SageCHEN { Where = f.SQLFilter };
            var nosArticles = new HashSet<long>();

            try
            {
                exp.Lines.SetDesignation(_Configuration.DesignArt);
                // Fires during exp.Load below, so it must be attached before that call; field 2
                // carries the article number, and only its first value is collected.
                exp.Lines.OnWriteEnreg += delegate(int FieldIndex, List<string> Values)
                {
                    if (FieldIndex == 2)
                    {
                        if (Values.Count > 0)
                        {
                            // Values are hexadecimal, so "1F" gives article 31; a non-hex value
                            // throws and is reported through the catch block.
                            var noArticle = long.Parse(Values[0], NumberStyles.HexNumber);
                            if (!nosArticles.Contains(noArticle))
                                nosArticles.Add(noArticle);
                        }
                    }
                };

                var fTmp = ((VNWDaemon)ctx.Daemon).GetNewTmpFilename();
                using (var fs = File.Create(fTmp))
                    using (var sw = new StreamWriter(fs, Encoding.GetEncoding(850)))
                    {
                        // Both export files start with these two header lines, and both are
                        // written in code page 850.
                        sw.WriteLine("#FLG 000");
                        sw.WriteLine("#VER 17");
                        exp.Load(ctx, sw);
                    }

                var fTmp2 = ((VNWDaemon)ctx.Daemon).GetNewTmpFilename();
                // The article export runs only when at least one invoice line named an article.
                if (nosArticles.Count > 0)
                {
                    var expArt = new SageCART();
                    expArt.SetDesignation(_Configuration.DesignArt);
                    // Limits the article export to the collected numbers, joined into an SQL IN
                    // list.
                    expArt.Where = "no_article IN (" + StringSQL.GenerationIN(nosArticles) + ")";
                    using (var fs = File.Create(fTmp2))
                        using (var sw = new StreamWriter(fs, Encoding.GetEncoding(850)))
                        {
                            sw.WriteLine("#FLG 000");
                            sw.WriteLine("#VER 17");
                            expArt.Load(ctx, sw);
                        }
                }

                // The configured message is sanitized first; both temporary files are then
                // attached under names stamped with today's date.
                UMessage m = new UMessage(
                    _Configuration.MsgSanitizer.Sanitize(_Configuration.MsgOut));
                m.SystemName = LoadPack.Translate("Polaris");
                m.AddAttachment(
                    UMessageAttachment.CreateFromFile(
                        fTmp, "factures-"+DateTime.Now.Date.ToString("dd-MM-yy")+".txt",
                        "text/plain", true), "");
                m.AddAttachment(
                    UMessageAttachment.CreateFromFile(
                        fTmp2, "articles-"+DateTime.Now.Date.ToString("dd-MM-yy")+".txt",
                        "text/plain", true), "");

                m.SendNow(ctx, "Polaris", true, true, false);
            }
            catch (Exception ex)
            {
                // Walks to the innermost exception so the task result reports the root cause
                // rather than a wrapper.
                for (; ex.InnerException != null; ex = ex.InnerException) { }
                OutArgs.IsError = true;
                OutArgs.Message = ex.Message;
            }
        }
    }

    /// <summary>
    /// Each member pairs a display label (Description) with a column reference string given through
    /// the SageArtDesign attribute.
    /// </summary>
    public enum SageArtDesign
    {
        [Description("Libellé modèle"), SageArtDesign("mod.libelle")]
        LibModele,
        [Description("Libellé déclinaison"), SageArtDesign("c.libelle")]
        LibCritmod,
        [Description("Code modèle"), SageArtDesign("mod.code_modele")]
        CodeModele,
        [Description("Niveau 1"), SageArtDesign("niv1.libelle")]
        Niveau1,
        [Description("Niveau 2"), SageArtDesign("niv2.libelle")]
        Niveau2,
        [Description("Niveau 3"), SageArtDesign("niv3.libelle")]
        Niveau3,
        [Description("Niveau 4"), SageArtDesign("niv4.libelle")]
        Niveau4,
        [Description("Catégorie 1"), SageArtDesign("cat1.libelle")]
        Cat1,
        [Description("Catégorie 2"), SageArtDesign("cat2.libelle")]
        Cat2,
        [Description("Catégorie 3"), SageArtDesign("cat3.libelle")]
        Cat3,
        [Description("Catégorie 4"), SageArtDesign("cat4.libelle")]
        Cat4,
        [Description("Taille"), SageArtDesign("lt.libelle")]
        Taille,
        [Description("RFS"), SageArtDesign("sf.code_rfs")]
        RFS,
        [Description("Marque"), SageArtDesign("mar.nom")]
        Marque
    }
}
