using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Browse;
using Listes;
using RepCommon;

namespace Mouvements
{
    /// <summary>
    /// Lignes de réception d'un article pour la revalorisation : une case à cocher (ligne à
    /// revaloriser), date, bon, magasin, quantité reçue, prix d'achat et de vente ; une ligne par
    /// ligne de réception (l.no_ligmvt). Les tables viennent de SqlAddTable, où "@no_profil" prend
    /// le profil de l'utilisateur.
    /// </summary>
    public class BrowseMouvement : Browse.Browse
    {
        private readonly BrowseColumnHeader _Coche;

        /// <summary>L'utilisateur a coché ou décoché une ligne.</summary>
        public event EventHandler EvMultiSelectCheckChange;

        public BrowseMouvement()
        {
            ActiveGroupeBy = true;
            _Coche = Colonne("", "", ColumnCasing.Alpha, 22);
            _Coche.CheckBox = true;
            Columns.AddRange(new BColumnHeader[]
            {
                _Coche,
                Colonne("Date", "e.date_ent", ColumnCasing.Date, 80),
                Colonne("Bon", "e.libelle", ColumnCasing.Alpha, 90),
                Colonne("Magasin", "mag.nom", ColumnCasing.Alpha, 90),
                Colonne("Qté", "SUM(d.qt_liv)", ColumnCasing.Quantite, 50),
                Colonne("PA", "MAX(d.pa)", ColumnCasing.Monetaire, 60),
                Colonne("PV", "MAX(d.pv)", ColumnCasing.Monetaire, 60)
            });
            EvCheckBoxChange += (s, e) =>
            {
                if (e.Column == _Coche && EvMultiSelectCheckChange != null)
                    EvMultiSelectCheckChange(this, EventArgs.Empty);
            };
        }

        private static BrowseColumnHeader Colonne(string Titre, string Champ, ColumnCasing Format, int Largeur)
        {
            return new BrowseColumnHeader { Text = LoadResources.LoadPack.Translate(Titre), ChampSQL = Champ, FormatChamp = Format, Width = Largeur };
        }

        /// <summary>Coche la ligne (sans prévenir EvMultiSelectCheckChange).</summary>
        public void AddMultiCheck(BListViewItem Item)
        {
            Item.data[_Coche.Index].Check = CheckState.Checked;
        }

        public void RemoveMultiCheck(BListViewItem Item)
        {
            Item.data[_Coche.Index].Check = CheckState.Unchecked;
        }

        /// <summary>Les lignes cochées.</summary>
        public BListViewItem[] GetMultiSelectCheck()
        {
            List<BListViewItem> r = new List<BListViewItem>();
            foreach (BListViewItem i in Items)
                if (i.data[_Coche.Index].Check == CheckState.Checked)
                    r.Add(i);
            return r.ToArray();
        }

        /// <summary>Référence (no_ligmvt) de la ligne.</summary>
        public object GetNoReference(BListViewItem Item)
        {
            return GetChampDeReference(Item);
        }

        public override void GeneListe()
        {
            if (SqlAddTable.Contains("@no_profil"))
                SqlAddTable = SqlAddTable.Replace("@no_profil", Convert.ToString(Parametre.CurrentUser.Params.No_Profil));
            base.GeneListe();
        }
    }
}
