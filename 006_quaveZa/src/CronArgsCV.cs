/*
 * Empty argument type, with no fields, that the sales-check cron task takes as its configuration.
 */
using TemplateObjet;

namespace quaveZa
{
    public class CronArgsCV : SerializableXml<CronArgsCV>
    {

    }
}
