/*
 * Holds the ParameCaisse settings that the sales-update cron task reads and also overwrites.
 */
using TemplateObjet;

namespace quaveZa
{
    public class CronArgsMajVente : SerializableXml<CronArgsMajVente>
    {
        public RepCommon.ParameCaisse ParameCaisse = new RepCommon.ParameCaisse();

    }
}
