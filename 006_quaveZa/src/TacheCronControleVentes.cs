/*
 * Looks for sales days that are not closed and whose control field is not empty, and builds an
 * HTML mail body that lists them. The SQL text and the opening paragraphs are built first. The
 * reader's callback then adds one line per row (date, formatted store, register) while the reader
 * runs. Finally the closing paragraphs are added and the text is stored in OutArgs.Message.
 * Finding any row marks the run as an error.
 */
using System.Linq;
using System.Text;
using norroZo.Utilitaire;
using RepGestionBase.Replication;
using RepGestionBase;

using RepGestionSQL;
using System.Data.Common;
using LoadResources;
using RepCommon;

namespace quaveZa
{
	public class TacheCronControleVentes : CronTacheWithArgs<CronArgsCV>
	{
		protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
		{
 
            // Cleared up front so that a run returning no rows reports success.
            OutArgs.IsError = false;
			try
			{
				StringBuilder s = new StringBuilder();
				s.Append("SELECT e.date_vte, e.caisse, m.code_magasin, m.nom, m.ville, m.t_nomsociete ");
				s.Append("FROM entvte AS e ");
                s.Append("LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) ");
				// The callback reads columns by position: 0 is the date, 1 the register, 2 the
				// store code, 3 the name, 4 the city, 5 the company name. Reordering this SELECT
				// breaks those reads.
				s.Append("WHERE e.findejournee = false AND e.controle <> ''");
				
				StringBuilder msg = new StringBuilder();
				msg.AppendLine("<p class=\"hello\">");
				msg.AppendLine(LoadPack.Translate("Bonjour,"));
				msg.AppendLine("</p>");
				msg.AppendLine("<p>");
                msg.AppendLine(LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadPack.ProductName));
				msg.AppendLine("</p>");
                msg.AppendLine(LoadPack.Translate("Voici la liste des journées des ventes à contrôler:"));
				SQLDirectReader Reader = new SQLDirectReader(ctx.Pool, s.ToString());
				// Every row sets IsError, so even one sales day to check makes the run fail, while
				// the message still gets the rows the loop reads.
				Reader.DatasTraitment += delegate(SQLDirectReader Reader2, SQLReaderResult SqlDataResult)
                {
					while (SqlDataResult.DataReader.Read())
					{
						OutArgs.IsError = true;
						Reader2.CancelCheck();
						msg.AppendFormat(
                            LoadPack.Translate("{0:d} magasin {1} caisse {2}\n"),
                            SqlDataResult.DataReader.GetDateTime(0),
                            ProcedureFormatage.PMagasin(ctx.UserParam, null,
                                SqlDataResult.DataReader.GetInt32(2),
                                SqlDataResult.DataReader.GetString(3),
                                SqlDataResult.DataReader.GetString(4),
                                SqlDataResult.DataReader.GetString(5)),
						    SqlDataResult.DataReader.GetInt32(1));
					}
				};
				Reader.Execute(ctx.ProgressTraitment);
				msg.AppendLine("<p>");
				msg.AppendLine("</p>");
				msg.AppendLine("<p class=\"sign\">");
				msg.AppendLine(LoadPack.Translate("Le robot de tâches automatisées."));
				msg.AppendLine("</p>");

                OutArgs.Message = msg.ToString();
            }
			catch
			{
				// Marks the failure in OutArgs and then rethrows, so the caller still receives the
				// original exception.
				OutArgs.IsError = true;
				throw;
			}
        }

    }
}
