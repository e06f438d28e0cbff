using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using norteRo;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
	/// <summary>
	/// Choix parmi les réponses d'une recherche de code (QueVeuxTuTA) quand il y en a plusieurs :
	/// la réponse choisie est rendue par EventSelect. Dans l'assemblage de ses appelants (la caisse),
	/// celui de QueVeuxTuTA n'ayant pas les fenêtres.
	/// </summary>
	public class Ambiguite : VForm
	{
		public event EventHandler<EventArgsSelect> EventSelect;

		private readonly ListView _Liste = new ListView();

		public Ambiguite(List<RetourRecherche> Informations)
		{
			Text = LoadPack.Translate("Plusieurs réponses");
			ClientSize = new Size(420, 220);
			StartPosition = FormStartPosition.CenterParent;
			_Liste.Dock = DockStyle.Fill;
			_Liste.View = View.Details;
			_Liste.FullRowSelect = true;
			_Liste.MultiSelect = false;
			_Liste.Columns.Add(LoadPack.Translate("Genre"), 120);
			_Liste.Columns.Add(LoadPack.Translate("Réponse"), 280);
			foreach (RetourRecherche r in Informations)
			{
				ListViewItem item = new ListViewItem(new string[] { LoadPack.Translate(r.TypeInformation.ToString()), Description(r) });
				item.Tag = r;
				_Liste.Items.Add(item);
			}
			if (_Liste.Items.Count > 0) _Liste.Items[0].Selected = true;
			_Liste.ItemActivate += delegate
			{
				if (_Liste.SelectedItems.Count == 0) return;
				object choix = _Liste.SelectedItems[0].Tag;
				DialogResult = DialogResult.OK;
				Close();
				if (EventSelect != null) EventSelect(this, new EventArgsSelect(choix));
			};
			Controls.Add(_Liste);
			FocusControl = _Liste;
		}

		/// <summary>Ce qui distingue une réponse : son code, son client ou son numéro.</summary>
		private static string Description(RetourRecherche r)
		{
			if (r is RetourArticle) return ((RetourArticle)r).Code;
			if (r is RetourCarteInterne) return ((RetourCarteInterne)r).Code;
			if (r is RetourClient) return ((RetourClient)r).No_Membre != "" ? ((RetourClient)r).No_Membre : ((RetourClient)r).No_Carte;
			if (r is RetourBon) return ((RetourBon)r).No_Bon;
			if (r is RetourReglement) return ((RetourReglement)r).No_Reglement;
			if (r is RetourVendeur) return ((RetourVendeur)r).No_Vendeur;
			if (r is RetourSousFamille) return Convert.ToString(((RetourSousFamille)r).No_Sous_Famille);
			if (r is RetourAction) return ((RetourAction)r).Action.ToString();
			return "";
		}
	}
}
