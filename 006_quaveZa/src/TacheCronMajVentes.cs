/*
 * Brings up to date the sales days whose detail count differs from their updated count, for the
 * configured stores and registers, then reports the state of each one. A first query collects the
 * matching sale-header ids. The same pass stretches DateDeb and DateFin in the shared ParameCaisse
 * so they span those days. MAJJournee then runs with that ParameCaisse. After a ten-second pause,
 * a second query re-reads the collected ids. The mail shows each day as up to date when n_detail
 * minus n_maj is zero, and as still in error otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using norroZo.Utilitaire;
using RepGestionBase.Replication;
using RepGestionBase;

using norteRo.Metier.Mouvement;
using System.Threading;
using RepGestionSQL;
using System.Data.Common;
using LoadResources;
using TemplateObjet;
using RepCommon;


namespace quaveZa
{
	public class TacheCronMajVentes : CronTacheWithArgs<CronArgsMajVente>
	{
		protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
		{
			OutArgs.IsError = false;

			StringBuilder s;
            s = new StringBuilder();
            // Columns are read by position: 0 is the date, 1 to 4 are the store fields, 5 the
            // register, 6 the pending difference, 7 the header id. Only headers with n_detail
            // different from n_maj are kept, limited to the stores in ListMagasin.
            s.Append(
                "SELECT distinct date_vte, m.code_magasin, m.nom, m.ville, m.t_nomsociete, " +
                "e.caisse, e.n_detail - e.n_maj, e.no_entvte " +
                "FROM entvte AS e " +
                "LEFT JOIN magasin AS m USING(no_magasin) " +
                "WHERE e.n_detail <> e.n_maj " +
                " AND e.no_magasin IN(" + RepCommon.StringSQL.GenerationIN(_Configuration.ParameCaisse.ListMagasin) + ")");
            // When AllCaisse is false, the register range is inclusive: CaisseDeb 2 and CaisseFin
            // 5 keep registers 2, 3, 4 and 5.
            if (!_Configuration.ParameCaisse.AllCaisse)
                s.AppendFormat(
                    " AND caisse >= {0} AND caisse <= {1}", 
                    _Configuration.ParameCaisse.CaisseDeb, 
                    _Configuration.ParameCaisse.CaisseFin);
            try
            {
				// Ids of the headers found pending. They are kept so the report re-reads exactly
				// these days after the update.
				List<long> vte = new List<long>();
				
                StringBuilder msg;
                msg = new StringBuilder();
				msg.AppendLine("<p class=\"hello\">");
				msg.AppendLine(LoadPack.Translate("Bonjour,"));
				msg.AppendLine("</p>");
				msg.AppendLine("<p>");
                msg.AppendLine(LoadPack.StringFormat("Vous recevez ce message car vous êtes marqué comme étant le destinataire d'une tâche automatisée {0} consistant à produire un export de données.", LoadPack.ProductName));
				msg.AppendLine("</p>");
                msg.AppendLine(LoadPack.Translate("Voici la liste des journées des ventes mises à jour :"));
                // These start values let the first row set both bounds, replacing any dates
                // already in the configuration. For example, rows dated the 3rd and the 7th give
                // DateDeb the 3rd and DateFin the 7th.
                _Configuration.ParameCaisse.DateDeb = DateTime.MaxValue;
                _Configuration.ParameCaisse.DateFin = DateTime.MinValue;
                ctx.SQLDirectReader(s.ToString(), delegate(SQLReaderResult data)
                {
                    DateTime dt = data.DataReader.GetDateTime(0);
                    if (_Configuration.ParameCaisse.DateDeb > dt)
                    {
                        _Configuration.ParameCaisse.DateDeb = dt;
                    }
                    if (_Configuration.ParameCaisse.DateFin < dt)
                    {
                        _Configuration.ParameCaisse.DateFin = dt;
                    }
                    vte.Add(data.DataReader.GetInt64(7));
                });
                // DateFin is still MinValue here when the first query read no row, so there is
                // nothing to update.
                if (_Configuration.ParameCaisse.DateFin == DateTime.MinValue) {
                    msg.Append(LoadPack.Translate("Toutes les journées sont ajoures"));
                } else {
                    // MAJJournee gets the ParameCaisse whose date range was just computed from the
                    // pending rows.
                    MAJJournee maj = new MAJJournee(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection, _Configuration.ParameCaisse);
                    NoReturns none = maj.MettreAJour();
                }
                Thread.Sleep(10000);
                s = new StringBuilder();
                // Selecting by id instead of by n_detail <> n_maj keeps the days that the update
                // fixed, so the report can show them as up to date.
                s.Append(
                    "SELECT distinct date_vte, m.code_magasin, m.nom, m.ville, m.t_nomsociete, " +
                    "e.caisse, e.n_detail - e.n_maj, e.no_entvte " +
                    "FROM entvte AS e " +
                    "LEFT JOIN magasin AS m USING(no_magasin) " +
                    "WHERE no_entvte IN(" + RepCommon.StringSQL.GenerationIN(vte) + ")");
                ctx.SQLDirectReader(s.ToString(), delegate(SQLReaderResult data)
                {
                    DateTime d = data.DataReader.GetDateTime(0);
                    string etat = LoadPack.Translate("Journée toujours en erreur");
                    // Column 6 is n_detail minus n_maj. Zero means every detail has been applied.
                    if (data.DataReader.GetInt32(6) == 0)
                    {
                        etat = LoadPack.Translate("Journée à jour");
                    }
                    msg.AppendFormat(
                        LoadPack.Translate("{0:d} magasin {1} caisse {2} ({3})\n"),
                        d, ProcedureFormatage.PMagasin(ctx.UserParam, null,
                            data.DataReader.GetInt32(1),
                            data.DataReader.GetString(2),
                            data.DataReader.GetString(3),
                            data.DataReader.GetString(4)),
                        data.DataReader.GetInt32(5), etat);
                });

                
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
