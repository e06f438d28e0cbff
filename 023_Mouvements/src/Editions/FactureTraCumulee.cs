/*
 * Shows the cumulative transfer invoice dialog. Its options are restored from the user's comfort
 * parameters, stored as XML under "OptionsFactureCum", when the ApresLectureXml event is raised,
 * and written back when AvantSauvegardXml is raised. Both handlers are wired in the designer.
 */
using System;

using System.Windows.Forms;

using EditionsSpec.FactureTraCumulee;

using CronDesigner;

using VReport;

using LienSGBDM.Impressions;

using LoadResources;

using AvForm;

using Parametre;

using VegaControl;
using VegaControl.Templates;

using Filters;

using ExtractionWindow;

using TemplateObjet;


namespace Mouvements.Editions
{
    /// <summary>
    /// Permet d'imprimer la facture récapitulative d'une série de transferts
    /// </summary>
    internal partial class FactureTraCumulee : VForm
    {
        public FactureTraCumulee()
        {
            this.InitializeComponent();
            DefautParamUser = new FactureTransfertCumuleeOptions();
        }

        private void vButtonTemplateEdit_Click(object sender, EventArgs e)
        {
            // Validation des données
            if (factureTraCumuleeParamControl1.Check())
            {
                // This runs only when Check succeeds; otherwise the click does nothing. The report
                // combines the user's parameters with the control's options.
                FactureTransfertCumulee report = new FactureTransfertCumulee(CurrentUser.Params, factureTraCumuleeParamControl1.Options, new FrontEndFilterComponent());

                // Affichage de l'aperçu

                VReporter.BuildAndPreview(this, report, LoadPack.CurrentCulture);
            }
        }

        private void vButtonTemplateAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Fact_ApresLectureXml(object sender, EventArgs e)
        {
            // The XML of a new, default options object is passed as the fallback for when no value
            // has been saved.
            string xml = (string)CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "OptionsFactureCum", (new FactureTransfertCumuleeOptions()).ToXml());
            factureTraCumuleeParamControl1.Options = SerializableXml<FactureTransfertCumuleeOptions>.LoadFromXML(xml);
        }

        private void Fact_AvantSauvegardXml(object sender, EventArgs e)
        {
            // This uses the same key as Fact_ApresLectureXml, so the next load restores these
            // options.
            CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "OptionsFactureCum", factureTraCumuleeParamControl1.Options.ToXml());
        }
    }
}
