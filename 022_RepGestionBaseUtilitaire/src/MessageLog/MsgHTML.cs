/*
 * Base for log messages that render themselves as CSV rows from user settings, time, level and a
 * prefix.
 */
using System;
using System.Collections.Generic;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;

namespace RepGestionBase.Utilitaire.MessageLog
{
    public abstract class MsgHtml : IMsgHtml
    {
		public abstract List<string> ToStringForCSV(IParamsValues UserParams, DateTime datetime, Typeligne typeligne, string entete);
    }
}
