using System.Globalization;
using Filters;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Bons
{
    /// <summary>
    /// Bons de commande fournisseur (entcde, ligcde) : quantités commandées au prix d'achat.
    /// </summary>
    public class BonsCommande : Bons
    {
        public BonsCommande(IParamsValues UserParam, FilterComponent Filters, string NoCollection, CronArgsBon.PlageBon[] NoBons)
            : base(UserParam, Filters, NoCollection, NoBons)
        {
        }

        protected override string Table { get { return "cde"; } }

        protected override string Titre(CultureInfo Culture) { return LoadPack.Translate(Culture, "Bons de commande"); }

        protected override string[] ColonnesLigne { get { return new[] { "l.date_liv" }; } }

        protected override string[] TitresLigne(CultureInfo Culture) { return new[] { LoadPack.Translate(Culture, "Livraison") }; }

        protected override string Quantite { get { return "l.qt_cde"; } }

        // l.pa holds the line total (totals triggers): the unit price is that total over the quantity.
        protected override string Prix { get { return "sdiv(l.pa, l.qt_cde)"; } }

        protected override string Montant { get { return "l.pa"; } }
    }
}
