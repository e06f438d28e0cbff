/*
 * Loads one sale line and shows it read-only in three parts. LoadingData runs three parameterised
 * queries in a single SQLDirectReader pass and gathers the header, the detail rows and the
 * payments into a Donnees object as ready-made strings. DataLoaded then copies that object into
 * the title label and the two list views. _Lire is the shared query loop: it binds the line number
 * as @p0 and hands each row to a delegate. For details and payments, only rows with quarantaine =
 * 0 are kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using LoadResources;
using RepGestionSQL;

namespace Ventes
{
	/// <summary>
	/// Détail d'un débit (liste des débits de ListeVentes) : ses lignes (article, quantité, prix)
	/// et ses règlements, en lecture seule. La référence est le numéro du débit (no_ligvte).
	/// </summary>
	public class DetailVente : TemplateRecord.RecordObjectControl
	{
		private readonly Label vTitre = new Label();
		private readonly ListView vLignes = new ListView();
		private readonly ListView vReglements = new ListView();

		/// <summary>Ce que LoadingData lit : l'entête, les lignes, les règlements.</summary>
		private class Donnees
		{
			public string Entete = "";
			public readonly List<string[]> Lignes = new List<string[]>();
			public readonly List<string[]> Reglements = new List<string[]>();
		}

		/// <summary>
		/// Docking is laid out from the last added control back to the first. The title therefore
		/// takes the top and the payments a 110-pixel bottom strip, and the lines, added first,
		/// fill what is left.
		/// </summary>
		public DetailVente()
		{
			Size = new Size(560, 380);
			vTitre.Dock = DockStyle.Top;
			vTitre.Height = 24;
			vTitre.TextAlign = ContentAlignment.MiddleLeft;
			_Colonnes(vLignes, DockStyle.Fill, new string[] { "Code", "Article", "Qté", "PV", "PVT" }, new int[] { 110, 200, 50, 80, 80 });
			_Colonnes(vReglements, DockStyle.Bottom, new string[] { "Règlement", "Montant" }, new int[] { 300, 100 });
			vReglements.Height = 110;
			Controls.Add(vLignes);
			Controls.Add(vReglements);
			Controls.Add(vTitre);
			ParentResizable = true;
		}

		/// <summary>
		/// Columns from index 2 on are right-aligned so the numeric columns of the lines line up.
		/// The payment list has only two columns, so its amount stays left-aligned.
		/// </summary>
		private static void _Colonnes(ListView Liste, DockStyle Dock, string[] Titres, int[] Largeurs)
		{
			Liste.Dock = Dock;
			Liste.View = View.Details;
			Liste.FullRowSelect = true;
			for (int i = 0; i < Titres.Length; i++)
				Liste.Columns.Add(LoadPack.Translate(Titres[i]), Largeurs[i], i >= 2 ? HorizontalAlignment.Right : HorizontalAlignment.Left);
		}

		/// <summary>Lignes du débit affichées (code, article, quantité, PV, PVT).</summary>
		public ListView Lignes
		{
			get { return vLignes; }
		}

		/// <summary>Règlements du débit affichés (libellé, montant).</summary>
		public ListView Reglements
		{
			get { return vReglements; }
		}

		protected override string GetSQLTableName()
		{
			return "ligvte";
		}

		protected override string GetTitleOnUpdate()
		{
			return LoadPack.Translate("Détail d'un débit");
		}

		/// <summary>Les lignes hors quarantaine du débit, puis ses règlements hors quarantaine.</summary>
		protected override object LoadingData(Traitment ReadingTraitment)
		{
			Donnees d = new Donnees();
			// The reference is the ligvte key, and this one number feeds all three queries.
			long no = Convert.ToInt64(_Reference);
			SQLDirectReader lecture = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
			lecture.RawTraitement += delegate(SQLDirectReader Reader)
			{
				// The LEFT JOIN keeps the header even when no entvte row matches. If no ligvte row
				// exists at all, Entete stays empty.
				_Lire(Reader, "SELECT l.n_debit, e.date_vte, e.caisse FROM ligvte AS l LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) WHERE l.no_ligvte = @p0", no, delegate(IDataReader r)
				{
					// A null sale date is passed as an empty string, so the {1:d} slot prints
					// nothing instead of calling GetDateTime on a null.
					d.Entete = LoadPack.StringFormat("Débit n° {0} du {1:d}, caisse {2}", r.GetValue(0), r.IsDBNull(1) ? (object)"" : r.GetDateTime(1), r.GetValue(2));
				});
				_Lire(Reader, "SELECT d.code, COALESCE(c.libelle, ''), d.qt_vte, d.pv, d.pvt FROM detvte AS d LEFT JOIN critmod AS c ON(c.no_critmod = d.no_critmod) WHERE d.no_ligvte = @p0 AND d.quarantaine = 0 ORDER BY d.no_detvte", no, delegate(IDataReader r)
				{
					// Prices are formatted with n2 here in the current culture, so DataLoaded only
					// copies finished strings; for example, 12.5 shows as 12.50.
					d.Lignes.Add(new string[] { Convert.ToString(r.GetValue(0)), r.GetString(1), Convert.ToString(r.GetValue(2)), r.GetDecimal(3).ToString("n2"), r.GetDecimal(4).ToString("n2") });
				});
				_Lire(Reader, "SELECT COALESCE(g.libelle, ''), m.rg FROM modreg AS m LEFT JOIN reglement AS g ON(g.no_reglement = m.no_reglement) WHERE m.no_ligvte = @p0 AND m.quarantaine = 0 ORDER BY m.no_modreg", no, delegate(IDataReader r)
				{
					d.Reglements.Add(new string[] { r.GetString(0), r.GetDecimal(1).ToString("n2") });
				});
			};
			lecture.Execute(ReadingTraitment);
			return d;
		}

		private static void _Lire(SQLDirectReader Reader, string Sql, long No_LigVte, Action<IDataReader> Ligne)
		{
			// The using blocks close each reader and command before the next query runs on the
			// same connection.
			using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
			{
				cmd.CommandText = Sql;
				IDbDataParameter p = cmd.CreateParameter();
				p.ParameterName = "p0";
				p.Value = No_LigVte;
				cmd.Parameters.Add(p);
				using (IDataReader r = cmd.ExecuteReader())
				{
					while (r.Read())
					{
						Reader.CancelCheck();
						Ligne(r);
					}
				}
			}
		}

		protected override void DataLoaded(object LoadedData)
		{
			Donnees d = (Donnees)LoadedData;
			vTitre.Text = d.Entete;
			// Clearing first keeps a reload from appending to the rows of the previously shown
			// debit.
			vLignes.Items.Clear();
			foreach (string[] l in d.Lignes) vLignes.Items.Add(new ListViewItem(l));
			vReglements.Items.Clear();
			foreach (string[] l in d.Reglements) vReglements.Items.Add(new ListViewItem(l));
		}
	}
}
