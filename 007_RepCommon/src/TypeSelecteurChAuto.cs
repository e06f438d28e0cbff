/*
 * Defines two selector values, each with a French display label in its Description attribute.
 */
using System.ComponentModel;

namespace RepCommon
{
    public enum TypeSelecteurChAuto
    {
        [Description("Pourcentage du prix de l'article")]
        ArticleP100,

        [Description("Montant fixe")]
        ArticleFix
    }
}
