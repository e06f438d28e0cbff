/*
 * Opens today's sale for the current till automatically, from a form kept tiny and off-screen.
 * Once the form is shown, a background task works out the store number and reads today's sale
 * header for that till and store into locals that the completion handler then uses. If a sale was
 * found, the handler either closes the form after the closing check or opens the sale. If none was
 * found, it opens a ModifVente record window, and the form closes unless that window returns OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Ventes
{
	public class AutoVente : AvForm.VForm
	{
		public AutoVente()
		{
			Shown += new System.EventHandler(AutoVente_Shown);

			SauvePos = false;
			// A 1x1 size at a negative position keeps this form out of view, so only the windows
			// it opens are seen.
			Location = new System.Drawing.Point(-40, -40);
			Size = new System.Drawing.Size(1, 1);
		}

		private void AutoVente_Shown(object sender, EventArgs e)
		{
			string		no_entvte;
			DateTime	datevte;
			int			code_magasin;
			int			caisse;
			string		no_magasin;
			bool		cloture;
			bool		findejournee;

			DesignProgress.Traitment	traitment;

			// These captured locals carry the results from the task body to the completion
			// handler; an empty no_entvte means no sale header was found.
			no_entvte		= "";
			datevte			= DateTime.MinValue;
			code_magasin	= 0;
			caisse			= 0;
			no_magasin		= "0";
			cloture			= false;
			findejournee	= false;

			traitment = new DesignProgress.Traitment();
			traitment.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
			{
				// The count lets the reader adopt MIN(no_magasin) only when exactly one store
				// passes the filter, and COALESCE yields '0' when the table is empty.
				string sqlquery = "SELECT COALESCE(MIN(no_magasin), '0'), count(*) FROM magasin";
				ExtractionWindow.FrontEndFilterComponent filter = new ExtractionWindow.FrontEndFilterComponent(sqlquery);
				filter.FilterQuery(sqlquery);
				string sqlfilter = filter.SQLFilter;
				if (sqlfilter != "") sqlquery += " WHERE " + sqlfilter;

				RepGestionSQL.SQLDirectReader	sqlDirectReader = new RepGestionSQL.SQLDirectReader(
					LienSGBDM.SGBDM.ListeConnexions,
					sqlquery);
				sqlDirectReader.DatasTraitment += delegate(
					RepGestionSQL.SQLDirectReader Reader,
					RepGestionSQL.SQLReaderResult SqlDataResult)
				{
					while (SqlDataResult.DataReader.Read())
					{
						Reader.CancelCheck();

						// Only the first row is read; when the count is not 1, no_magasin stays
						// "0".
						if (SqlDataResult.DataReader.GetInt32(1) == 1) no_magasin = SqlDataResult.DataReader.GetString(0);
						break;
					}
				};
				sqlDirectReader.Execute(Source);

				// "0" means no single store was identified, so the replication token's store
				// number is used.
				if (no_magasin == "0") no_magasin = LienSGBDM.SGBDM.Replicateur.CurrentToken.NoMagasin;

				sqlDirectReader	= new RepGestionSQL.SQLDirectReader(
					LienSGBDM.SGBDM.ListeConnexions,
					string.Format(
					"SELECT e.no_entvte, e.date_vte, m.code_magasin, e.caisse, m.no_magasin, e.cloture, e.findejournee FROM entvte AS e LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) WHERE e.date_vte = '{0}' AND e.caisse ='{1}' AND e.no_magasin = '{2}'",
					RepCommon.StringSQL.FormatSQLDate(DateTime.Now),
					Convert.ToString(LienSGBDM.SGBDM.Replicateur.CurrentToken.CodeCaisse).Replace("'", "''"),
					(no_magasin ?? "").Replace("'", "''")));
				sqlDirectReader.DatasTraitment += delegate(
					RepGestionSQL.SQLDirectReader Reader,
					RepGestionSQL.SQLReaderResult SqlDataResult)
				{
					// Only the first matching header is read; with no match every local keeps its
					// initial value.
					if (SqlDataResult.DataReader.Read())
					{
						no_entvte		= SqlDataResult.DataReader.GetString(0);
						datevte			= SqlDataResult.DataReader.GetDateTime(1);
						code_magasin	= SqlDataResult.DataReader.GetInt32(2);
						caisse			= SqlDataResult.DataReader.GetInt32(3);
						no_magasin		= SqlDataResult.DataReader.GetString(4);
						cloture			= SqlDataResult.DataReader.GetBoolean(5);
						findejournee	= SqlDataResult.DataReader.GetBoolean(6);
					}
				};
				sqlDirectReader.Execute(Source);
			};
			traitment.TraitmentComplete += delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled )
			{
				// When the task failed, nothing is opened and the form stays open.
				if (Error == null )
				{
					if (no_entvte != "")
					{
						// When VerificationCloture returns true, the form closes instead of
						// opening the sale.
						if (ListeVentes.VerificationCloture(cloture, findejournee, this))
						{
							Close();
						}
						else
						{
							OVentes ventes = new OVentes();
							ventes.Run(no_entvte, this, datevte, code_magasin, no_magasin, caisse, null);
						}
					}
					else
					{
						Listes.IBrowseRecordFormTemplate	login1template = new ModifVente();
						AvForm.VForm						login1 = login1template.CreateRecordWindow(this);
						login1.ApresParentReactive += delegate(object sender1, EventArgs e1)
						{
							AvForm.VForm	login1senderinstance = (AvForm.VForm)sender1;
							// Any result other than OK closes this hidden form as well.
							if (login1senderinstance.DialogResult != DialogResult.OK) Close();
						};
						login1.Owner = this;
						login1template.LoadData("", false);
					}
				}
			};
			traitment.BeginExecute(this);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			AutoVisible = false;
			ClientSize = new System.Drawing.Size(292, 266);
			Name = "AutoVente";
			vToolTip.SetToolTip(this, "");
			ResumeLayout(false);
		}
	}
}
