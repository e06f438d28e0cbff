/*
 * Lists three ways of measuring a product's life, each with a French Description attribute giving
 * readable text.
 */
namespace FicheStock
{
    using System.ComponentModel;
    public enum ModeleSuivi : int
    {
        [Description("Vie totale du produit")]
        VieTotal = 0,

        [Description("Vie depuis la collection")]
        VieCollection = 1,

        [Description("Vie depuis la 1ière date de réception")]
        VieDateLivraison = 2
    }
}
