using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using RepGestionSQL;

namespace Ventes.GestionVente
{
	/// <summary>
	/// Les débits en attente de la journée de ventes (No_EntVte) : le débit choisi est rendu par
	/// No_LigVte ("" si la liste est fermée sans choix) pour être repris.
	/// </summary>
	public class ListeDebitAttente : VForm
	{
		private readonly ListView _Liste = new ListView();
		private string _No_LigVte = "";

		/// <summary>La journée de ventes dont les débits en attente sont listés.</summary>
		public string No_EntVte = "";

		public ListeDebitAttente()
		{
			Text = LoadPack.Translate("Débits en attente");
			ClientSize = new Size(460, 280);
			StartPosition = FormStartPosition.CenterParent;
			_Liste.Dock = DockStyle.Fill;
			_Liste.View = View.Details;
			_Liste.FullRowSelect = true;
			_Liste.MultiSelect = false;
			_Liste.HideSelection = false;
			_Liste.Columns.Add(LoadPack.Translate("N° débit"), 90, HorizontalAlignment.Right);
			_Liste.Columns.Add(LoadPack.Translate("Libellé"), 220);
			_Liste.Columns.Add(LoadPack.Translate("Montant"), 110, HorizontalAlignment.Right);
			_Liste.ItemActivate += delegate
			{
				if (_Liste.SelectedItems.Count == 0) return;
				_No_LigVte = (string)_Liste.SelectedItems[0].Tag;
				DialogResult = DialogResult.OK;
				Close();
			};
			Controls.Add(_Liste);
			FocusControl = _Liste;
			Shown += ListeDebitAttente_Shown;
		}

		/// <summary>Le débit choisi ("" sans choix).</summary>
		public string No_LigVte
		{
			get { return _No_LigVte; }
		}

		/// <summary>Les débits de la journée marqués en attente (bit 1 de ligvte.flag), par numéro.</summary>
		private void ListeDebitAttente_Shown(object sender, EventArgs e)
		{
			long noEntVte;
			if (!long.TryParse(No_EntVte, out noEntVte)) return;
			SQLDirectReader lecture = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
			lecture.RawTraitement += delegate(SQLDirectReader Reader)
			{
				using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
				{
					cmd.CommandText = "SELECT l.no_ligvte, l.n_debit, l.libelle, COALESCE((SELECT SUM(d.pvt) FROM detvte AS d WHERE d.no_ligvte = l.no_ligvte AND d.quarantaine = 0), 0) FROM ligvte AS l WHERE l.no_entvte = @p0 AND l.flag & 1 = 1 ORDER BY l.n_debit";
					IDbDataParameter p = cmd.CreateParameter();
					p.ParameterName = "p0";
					p.Value = noEntVte;
					cmd.Parameters.Add(p);
					using (IDataReader r = cmd.ExecuteReader())
					{
						while (r.Read())
						{
							Reader.CancelCheck();
							ListViewItem item = new ListViewItem(new string[] { Convert.ToString(r.GetValue(1)), r.IsDBNull(2) ? "" : r.GetString(2), r.GetDecimal(3).ToString("n2") });
							item.Tag = Convert.ToString(r.GetValue(0));
							_Liste.Items.Add(item);
						}
					}
				}
			};
			lecture.Execute(null);
			if (_Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
		}
	}
}
