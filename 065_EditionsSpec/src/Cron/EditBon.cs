/*
 * Runs the scheduled bon edition. From the configuration it picks the builder for the bon type,
 * builds the report in the current culture, writes it as text to a temporary file and attaches
 * that file to the task result. The attachment name is taken from the configured template, with
 * date and time placeholders replaced; the result message reports how many report tables were
 * produced.
 */
using System;
using System.Globalization;
using System.IO;
using EditionsSpec.Bons;
using Filters;
using LoadResources;
using norroZo.IMail;
using norroZo.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Utilitaire.TacheCron;

namespace EditionsSpec.Cron
{
    /// <summary>
    /// Tâche programmée de l'édition des bons : l'état des bons choisis, en texte, joint au compte rendu
    /// sous le nom des options ({y} {m} {d} {h} {i} : date et heure du passage).
    /// </summary>
    public class EditBon : CronTacheWithArgs<CronArgsBon>
    {
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            FilterComponent filtre = new FilterComponent();
            // The saved XML filter is loaded into a new component, so the builder applies the same
            // conditions that were chosen on screen.
            filtre.XMLFilter = _Configuration.ReportOptions.Filters;
            Bons.Bons b;
            // Transfert gets its own builder with the HT and reception price options, Mouvement
            // gets the delivery builder, and any other type falls back to purchase orders.
            if (_Configuration.TBon == TypeBon.Transfert)
                b = new BonsTransfert(null, filtre, _Configuration.NoCollection, _Configuration.Bons) { PrixHT = _Configuration.TraPrixHT, PrixReception = _Configuration.TraPrixRec };
            else if (_Configuration.TBon == TypeBon.Mouvement)
                b = new BonsLivraison(null, filtre, _Configuration.NoCollection, _Configuration.Bons);
            else
                b = new BonsCommande(null, filtre, _Configuration.NoCollection, _Configuration.Bons);
            b.Params = _Configuration.Params;
            b.TypeBon = _Configuration.TEditionBon;

            VReport.VReport rep = b.Build(LoadPack.CurrentCulture);
            DateTime n = DateTime.Now;
            // An empty name uses the default template. Placeholders are replaced in order, and
            // ".txt" is always added; for example, "Bons-{h}{i}" run at 14:05 gives
            // "Bons-1405.txt".
            string nom = (_Configuration.ReportOptions.Name == "" ? "Bons-{y}-{m}-{d}-{h}-{i}" : _Configuration.ReportOptions.Name)
                         .Replace("{y}", n.ToString("yyyy")).Replace("{m}", n.ToString("MM")).Replace("{d}", n.ToString("dd"))
                         .Replace("{h}", n.ToString("HH")).Replace("{i}", n.ToString("mm")) + ".txt";
            // The file on disk gets a random GUID name, so two runs in a row never overwrite each
            // other; the readable name exists only on the attachment.
            string fichier = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(fichier, rep.ToText());
            OutArgs.Attachments.Add(new UMessageAttachment { Name = nom, DataFilename = fichier });
            OutArgs.IsError = false;
            // The count shown is the number of tables in the report, which is taken here as the
            // number of bons edited.
            OutArgs.Message = LoadPack.StringFormat(CultureInfo.InvariantCulture, "{0} bon(s) édité(s)", rep.Tables.Count);
        }
    }
}
