/*
 * Specialises the document report for transfers. The header tiers is left empty because each line
 * names its sending and receiving stores through two store joins. The price column follows the
 * PrixHT and PrixReception flags.
 */
using System.Globalization;
using Filters;
using LoadResources;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet.ParamsControl;

namespace EditionsSpec.Bons
{
    /// <summary>
    /// Bons de transfert (enttra, ligtra) : magasins émetteur et receveur, quantités transférées, au prix
    /// d'achat HT (PrixHT) ou de vente, du magasin qui reçoit (PrixReception) ou qui émet.
    /// </summary>
    public class BonsTransfert : Bons
    {
        /// <summary>
        /// Both flags are read each time Prix is evaluated, so set them before Build.
        /// </summary>
        public bool PrixHT;
        public bool PrixReception;

        public BonsTransfert(IParamsValues UserParam, FilterComponent Filters, string NoCollection, CronArgsBon.PlageBon[] NoBons)
            : base(UserParam, Filters, NoCollection, NoBons)
        {
        }

        protected override string Table { get { return "tra"; } }

        protected override string Titre(CultureInfo Culture) { return LoadPack.Translate(Culture, "Bons de transfert"); }

        protected override string TiersEntete { get { return "''"; } }

        protected override string JointuresEntete { get { return ""; } }

        /// <summary>
        /// The md and mc aliases come from JointuresLigne; the titles De and Vers follow in the
        /// same order.
        /// </summary>
        protected override string[] ColonnesLigne { get { return new[] { "coalesce(md.nom, '')", "coalesce(mc.nom, '')" }; } }

        protected override string[] TitresLigne(CultureInfo Culture) { return new[] { LoadPack.Translate(Culture, "De"), LoadPack.Translate(Culture, "Vers") }; }

        protected override string JointuresLigne
        {
            get { return " LEFT JOIN magasin AS md ON (md.no_magasin = l.no_magasind) LEFT JOIN magasin AS mc ON (mc.no_magasin = l.no_magasinc)"; }
        }

        protected override string Quantite { get { return "l.qt_t"; } }

        protected override string Prix
        {
            // HT with reception gives l.pac, HT alone l.pad, reception alone l.pvc, and neither
            // l.pvd. Montant is not overridden, so the amount is l.qt_t times the chosen price.
            get { return PrixHT ? (PrixReception ? "l.pac" : "l.pad") : (PrixReception ? "l.pvc" : "l.pvd"); }
        }
    }
}
