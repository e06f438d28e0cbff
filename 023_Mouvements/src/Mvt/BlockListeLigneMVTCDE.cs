using System;
using Browse;
using DesignProgress;
using LienSGBDM;
using LoadResources;
using TemplateRecord.Block;
using MajCde = norteRo.Metier.Mouvement.MetierMvt.MajCde;

namespace Mouvements.Mvt
{
	/// <summary>
	/// Liste des modèles des commandes en cours des magasins (validation de commandes) : le modèle
	/// sélectionné est lu dans l'objet métier, et ses quantités s'enregistrent à la demande.
	/// </summary>
	public class BlockListeLigneMVTCDE : BlockListe, IBlockSaisie<MajCde>
	{
		private readonly BrowseColumnHeader bModele = new BrowseColumnHeader();
		private readonly BrowseColumnHeader bLibelle = new BrowseColumnHeader();
		private readonly BrowseColumnHeader bQte = new BrowseColumnHeader();

		public BlockListeLigneMVTCDE()
		{
			bModele.Text = LoadPack.Translate("Modèle");
			bModele.ChampSQL = "m.code_modele";
			bModele.Width = 120;
			bLibelle.Text = LoadPack.Translate("Libellé");
			bLibelle.ChampSQL = "m.libelle";
			bLibelle.Width = 200;
			bQte.Text = LoadPack.Translate("Quantité commandée");
			bQte.ChampSQL = "SUM(d.qt_cde)";
			bQte.FormatChamp = RepCommon.ColumnCasing.Quantite;
			bQte.Width = 80;
			browseListe.Columns.AddRange(new Listes.BColumnHeader[] { bModele, bLibelle, bQte });
			browseListe.SqlChampDeReference = "c.no_critmod";
			// La colonne ajoutée n° 1 porte le modèle de la ligne (PosCustomNoCritmods de la fiche stock).
			browseListe.SqlAddColSelect = "'', c.no_critmod";
			browseListe.SqlAddOrder = "1";
			browseListe.ActiveGroupeBy = true;
			browseListe.SauveFiltre = false;

			EvMetierInit += delegate(object sender, EventArgData e)
			{
				if (Metier == null) return;
				browseListe.SqlAddTable = "ligcde AS l JOIN entcde AS e ON (e.no_entcde = l.no_entcde) JOIN critmod AS c ON (c.no_critmod = l.no_critmod) "
					+ "LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) LEFT JOIN detcde AS d ON (d.no_ligcde = l.no_ligcde)";
				browseListe.SqlAddWhere = Metier.ConditionCommandes("e");
				Metier.EvSauveVirtual += delegate { Enregistre(); };
				browseListe.GeneListe();
			};

			browseListe.SelectedIndexChanged += delegate
			{
				if (Metier == null) return;
				if (!browseListe.SelectValide())
				{
					Metier.ClearModele();
					return;
				}
				string no = Convert.ToString(browseListe.ChampDeReference);
				SGBDM.Action(FindForm(), c => Metier.LoadCritMod(c, no));
			};
		}

		public MajCde Metier
		{
			get { return _GetMetier == null ? null : (MajCde)_GetMetier.Metier; }
		}

		/// <summary>Enregistre les quantités du modèle en cours, relit le modèle et la liste.</summary>
		internal void Enregistre()
		{
			MajCde metier = Metier;
			SGBDM.Action(FindForm(), c =>
			{
				metier.Sauvegarde(c);
				metier.LoadCritMod(c, metier.GetNoCritmod().ToString());
			}, t => browseListe.GeneListe());
		}
	}
}
