/*
 * Gives a label sheet its working configuration and delegates preparation work to it. A sheet that
 * is actually a PlancheEtiquettesFormat uses that format's Configuration; any other sheet lazily
 * creates its own private ConfigurationPlanche. The filter, the prepared print job and the
 * label-format loading all go through ConfigurationPlanche, so the sheet holds no rule of its own
 * for them.
 */
using LienSGBDM;
using RepCommon;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Etiquettes
{
    public partial class PlancheEtiquettes
    {
        /// <summary>
        /// Created on first read; it is never used for PlancheEtiquettesFormat instances.
        /// </summary>
        private ConfigurationPlanche _ConfigurationTravail;

        /// <summary>Ce que la planche imprime (format, lignes, quantités, tri, options).</summary>
        public ConfigurationPlanche ConfigurationTravail
        {
            get
            {
                // The format subclass owns its configuration, so edits made through this property
                // reach the format object and not the private field.
                PlancheEtiquettesFormat f = this as PlancheEtiquettesFormat;
                if (f != null)
                    return f.Configuration;
                if (_ConfigurationTravail == null)
                    _ConfigurationTravail = new ConfigurationPlanche();
                return _ConfigurationTravail;
            }
        }

        /// <summary>Le filtre des lignes de la planche.</summary>
        public global::Filters.FilterComponent Filters
        {
            // This is the filter of the working configuration, so replacing the configuration also
            // replaces the filter.
            get { return ConfigurationTravail.Filtre; }
        }

        /// <summary>La planche des lignes de bons données (no_lig), rendue au format eti.</summary>
        public static PlancheEtiquettes GetPlancheFromLigneBons(IParamsValues Params, ISqlConnectionsPool Pool, VReport.Etiquette.Etiquette eti, TypeBon Type, global::Filters.FilterComponent Filtre, params string[] NosLignes)
        {
            // The sheet is built from a fresh configuration, so it shares nothing with any
            // existing sheet's configuration.
            ConfigurationPlanche c = new ConfigurationPlanche();
            c.ConstructPlancheLigneBons(Params, Pool, eti, Type, Filtre, NosLignes);
            return c.CreatePlanche(Pool);
        }

        public EditionsSpec.TravailPrepare.TravailImpressionPreparee GetTravailPrepare(DesignProgress.Traitment Source, ISqlConnectionsPool Pool, out int NbEtiquettes, out int NbIntercalaires, int Colonnes)
        {
            // Counts of labels and separator labels come back through the out parameters set by
            // the configuration.
            return ConfigurationTravail.GetTravailPrepare(Source, Pool, out NbEtiquettes, out NbIntercalaires, Colonnes);
        }

        public static VReport.Etiquette.Etiquettes LoadEtiquetteFormat(DesignProgress.Traitment Source, ISqlConnectionsPool Pool, string NoEtiquette, bool SoldeParDefaut)
        {
            return ConfigurationPlanche.LoadEtiquetteFormat(Source, Pool, NoEtiquette, SoldeParDefaut);
        }
    }
}
