using System;
using System.Windows.Forms;
using Listes;
using LoadResources;

namespace TelleLio.Lieur
{
    /// <summary>
    /// Lieur des factures d'une liste : la colonne Colonne montre le numéro de la facture (colonne
    /// ajoutée IndexFacture) de chaque ligne, et le menu contextuel de la liste demande la facture
    /// de la ligne sélectionnée (événement DemandeFacture, avec son magasin : colonne ajoutée
    /// IndexMagasin).
    /// </summary>
    public class LieurFacture
    {
        private readonly Browse.Browse _Liste;
        private readonly int _Colonne;
        private readonly int _IndexFacture;
        private readonly int _IndexMagasin;
        private readonly MenuItem _Menu;

        /// <summary>Genre des factures liées.</summary>
        public readonly Enum TypeFacture;

        /// <summary>Demande d'ouverture d'une facture : numéro, magasin, genre.</summary>
        public static event Action<string, string, Enum> DemandeFacture;

        public LieurFacture(Browse.Browse Liste, int Colonne, int IndexFacture, int IndexMagasin, Enum TypeFacture)
        {
            _Liste = Liste;
            _Colonne = Colonne;
            _IndexFacture = IndexFacture;
            _IndexMagasin = IndexMagasin;
            this.TypeFacture = TypeFacture;
            _Liste.ApresConstructionListe += delegate { Remplit(); };
            _Menu = new MenuItem(LoadPack.Translate("Voir la facture"), delegate
            {
                string no = NoFacture(_Liste.Selected);
                if (no != null && DemandeFacture != null)
                    DemandeFacture(no, Convert.ToString(_Liste.GetCustomData(_IndexMagasin)), this.TypeFacture);
            });
            if (_Liste.ContextMenu == null) _Liste.ContextMenu = new ContextMenu();
            _Liste.ContextMenu.MenuItems.Add(_Menu);
            _Liste.ContextMenu.Popup += delegate { _Menu.Enabled = NoFacture(_Liste.Selected) != null; };
        }

        /// <summary>Numéro de la facture de la ligne, null sans facture.</summary>
        public string NoFacture(int Ligne)
        {
            object v = _Liste.GetCustomData(Ligne, _IndexFacture);
            return v == null ? null : Convert.ToString(v);
        }

        private void Remplit()
        {
            for (int i = 0; i < _Liste.Items.Count; i++)
            {
                BListViewItem l = _Liste.Items[i];
                if (_Colonne >= 0 && _Colonne < l.data.Length) l.data[_Colonne].donnee = NoFacture(i) ?? "";
            }
        }
    }
}
