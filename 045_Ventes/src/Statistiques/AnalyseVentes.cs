using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using Filters;
using LienSGBDM;
using LoadResources;
using RepCommon;

namespace Ventes.Statistiques
{
	/// <summary>
	/// Fenêtre d'analyse du chiffre d'affaires des journées de ventes que retient ParameCaisse (dates,
	/// magasins, caisses) : par regroupement, le nombre de débits, d'articles, le chiffre d'affaires,
	/// le panier moyen et la part du total. Seuls comptent les débits validés (ni en attente ni annulés)
	/// et les lignes hors quarantaine.
	/// </summary>
	public abstract class AnalyseVentes : VForm
	{
		private readonly ListView vListe = new ListView();

		/// <param name="Cles">Les expressions SQL du regroupement (alias e entvte, mag magasin, l ligvte, d detvte).</param>
		/// <param name="Titres">Le titre de la colonne de chaque clé.</param>
		/// <param name="Jointures">Les tables ajoutées aux ventes pour les clés.</param>
		protected AnalyseVentes(ParameCaisse Parame, string Titre, string[] Cles, string[] Titres, string Jointures)
		{
			Text = LoadPack.StringFormat("{0} du {1:d} au {2:d}", LoadPack.Translate(Titre), Parame.DateDeb, Parame.DateFin);
			Size = new Size(700, 420);
			vListe.Dock = DockStyle.Fill;
			vListe.View = View.Details;
			vListe.FullRowSelect = true;
			foreach (string t in Titres)
				vListe.Columns.Add(LoadPack.Translate(t), 140);
			foreach (string t in new string[] { "Débits", "Articles", "Chiffre d'affaires", "Panier moyen", "Part" })
				vListe.Columns.Add(LoadPack.Translate(t), 100, HorizontalAlignment.Right);
			Controls.Add(vListe);
			_Remplir(Parame, Cles, Jointures);
		}

		/// <summary>Les lignes affichées, la dernière étant le total.</summary>
		public ListView Liste
		{
			get { return vListe; }
		}

		private void _Remplir(ParameCaisse Parame, string[] Cles, string Jointures)
		{
			string from = "FROM entvte AS e JOIN magasin AS mag ON (mag.no_magasin = e.no_magasin)"
				+ " JOIN ligvte AS l ON (l.no_entvte = e.no_entvte AND l.quarantaine = 0 AND l.flag & 3 = 0)"
				+ " JOIN detvte AS d ON (d.no_ligvte = l.no_ligvte AND d.quarantaine = 0) " + Jointures;
			FilterComponent filtre = FilterComponent.CreateForEntvte(SGBDM.ListeConnexions, Parametre.CurrentUser.Params, Parame.DateDeb, Parame.DateFin,
				Parame.AllCaisse, Parame.CaisseDeb, Parame.CaisseFin, Parame.ListMagasin);
			filtre.FilterQuery(from);
			string where = filtre.SQLFilter;
			string cles = string.Join(", ", Cles);
			string chiffres = "count(DISTINCT l.no_ligvte), coalesce(sum(d.qt_vte), 0), coalesce(sum(d.pvt), 0) " + from + (where != "" ? " WHERE " + where : "");
			List<object[]> lignes = _Lire("SELECT " + cles + ", " + chiffres + " GROUP BY " + cles + " ORDER BY " + cles);
			object[] total = _Lire("SELECT " + chiffres)[0];
			decimal ca = Convert.ToDecimal(total[2]);

			foreach (object[] l in lignes)
			{
				string[] cellules = new string[Cles.Length];
				for (int i = 0; i < Cles.Length; i++)
					cellules[i] = l[i] is DBNull ? "" : Convert.ToString(l[i]);
				_Ajoute(cellules, Convert.ToInt64(l[Cles.Length]), Convert.ToInt64(l[Cles.Length + 1]), Convert.ToDecimal(l[Cles.Length + 2]), ca);
			}
			string[] pied = new string[Cles.Length];
			pied[0] = LoadPack.Translate("Total");
			for (int i = 1; i < pied.Length; i++)
				pied[i] = "";
			_Ajoute(pied, Convert.ToInt64(total[0]), Convert.ToInt64(total[1]), ca, ca);
		}

		private static List<object[]> _Lire(string Sql)
		{
			List<object[]> lignes = new List<object[]>();
			IDbConnection cnx = SGBDM.ListeConnexions.GetConnection();
			try
			{
				using (IDbCommand cmd = cnx.CreateCommand())
				{
					cmd.CommandText = Sql;
					using (IDataReader r = cmd.ExecuteReader())
						while (r.Read())
						{
							object[] l = new object[r.FieldCount];
							r.GetValues(l);
							lignes.Add(l);
						}
				}
			}
			finally
			{
				SGBDM.ListeConnexions.ReleaseConnection(cnx);
			}
			return lignes;
		}

		private void _Ajoute(string[] Cles, long Debits, long Articles, decimal CA, decimal Total)
		{
			ListViewItem it = new ListViewItem(Cles);
			it.SubItems.Add(Debits.ToString());
			it.SubItems.Add(Articles.ToString());
			it.SubItems.Add(CA.ToString("n2", LoadPack.CurrentCulture));
			it.SubItems.Add((Debits == 0 ? 0 : CA / Debits).ToString("n2", LoadPack.CurrentCulture));
			it.SubItems.Add((Total == 0 ? 0 : CA / Total).ToString("p1", LoadPack.CurrentCulture));
			vListe.Items.Add(it);
		}
	}

	/// <summary>Chiffre d'affaires par sous-famille (rayon, famille, sous-famille : code RFS).</summary>
	public class AnalyseRFS : AnalyseVentes
	{
		public AnalyseRFS(ParameCaisse Parame)
			: base(Parame, "Chiffre d'affaires par RFS", new string[] { "coalesce(sf.code_rfs, '')", "coalesce(sf.libelle, '')" }, new string[] { "RFS", "Libellé" },
				   "LEFT JOIN sous_famille AS sf ON (sf.no_sous_famille = d.no_sous_famille)")
		{
		}
	}

	/// <summary>Chiffre d'affaires général : par jour, magasin et caisse.</summary>
	public class AnalyseGeneral : AnalyseVentes
	{
		public AnalyseGeneral(ParameCaisse Parame)
			: base(Parame, "Chiffre d'affaires général", new string[] { "to_char(e.date_vte, 'YYYY-MM-DD')", "mag.code_magasin || ' ' || mag.nom", "e.caisse" },
				   new string[] { "Date", "Magasin", "Caisse" }, "")
		{
		}
	}

	/// <summary>Chiffre d'affaires par tranche horaire (heure des lignes de vente).</summary>
	public class AnalyseCaTrancheHoraire : AnalyseVentes
	{
		public AnalyseCaTrancheHoraire(ParameCaisse Parame)
			: base(Parame, "Chiffre d'affaires par tranche horaire",
				   new string[] { "to_char(d.heure, 'HH24') || 'h - ' || to_char(d.heure + interval '1 hour', 'HH24') || 'h'" }, new string[] { "Tranche horaire" }, "")
		{
		}
	}
}
