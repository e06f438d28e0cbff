using System.Globalization;
using Filters;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Bons
{
    /// <summary>
    /// Bons de réception (entmvt, ligmvt) : quantités livrées au prix d'achat.
    /// </summary>
    public class BonsLivraison : Bons
    {
        public BonsLivraison(IParamsValues UserParam, FilterComponent Filters, string NoCollection, CronArgsBon.PlageBon[] NoBons)
            : base(UserParam, Filters, NoCollection, NoBons)
        {
        }

        protected override string Table { get { return "mvt"; } }

        protected override string Titre(CultureInfo Culture) { return LoadPack.Translate(Culture, "Bons de réception"); }

        protected override string Quantite { get { return "l.qt_liv"; } }

        // l.pa holds the line total (totals triggers): the unit price is that total over the quantity.
        protected override string Prix { get { return "sdiv(l.pa, l.qt_liv)"; } }

        protected override string Montant { get { return "l.pa"; } }
    }
}
