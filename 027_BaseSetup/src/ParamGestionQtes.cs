using System;
using System.Windows.Forms;
using AvForm;
using Listes;
using LoadResources;

namespace BaseSetup
{
    /// <summary>
    /// Choix d'une grille quantitative (grille_qte) parmi celles d'une grille de tailles : double
    /// clic ou « Choisir » lève OnSelect avec le numéro de la grille (ChampDeSelection) et ferme.
    /// </summary>
    public class ParamGestionQtes : VForm
    {
        /// <summary>La grille choisie : ChampDeSelection est son no_grille_qte.</summary>
        public event EventHandler<BrowseEventDataArgs> OnSelect;

        private readonly Browse.Browse _Liste = new Browse.Browse();

        public ParamGestionQtes()
        {
            Text = LoadPack.Translate("Grilles quantitatives");
            ClientSize = new System.Drawing.Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;
            _Liste.Dock = DockStyle.Fill;
            _Liste.SqlAddTable = "grille_qte AS g";
            _Liste.SqlChampDeReference = "g.no_grille_qte";
            _Liste.SqlAddOrder = "g.libelle";
            _Liste.SqlAddWhere = "false";
            _Liste.Columns.Add(new BColumnHeader { Text = LoadPack.Translate("Grille"), ChampSQL = "g.libelle", Width = 320 });
            _Liste.MouseDoubleClick += delegate { Choisir(); };
            Button choisir = new Button { Text = LoadPack.Translate("&Choisir"), Dock = DockStyle.Bottom };
            choisir.Click += delegate { Choisir(); };
            Controls.Add(_Liste);
            Controls.Add(choisir);
        }

        /// <summary>Ne montre que les grilles de la grille de tailles No_Grille_Taille.</summary>
        public void Filtre(string No_Grille_Taille)
        {
            long no;
            _Liste.SqlAddWhere = long.TryParse(No_Grille_Taille, out no)
                ? "COALESCE(g.quarantaine, 0) = 0 AND g.no_grille_taille = " + no
                : "false";
            _Liste.GeneListeNonThread();
        }

        /// <summary>Lève OnSelect pour la grille sélectionnée, puis ferme.</summary>
        public void Choisir()
        {
            if (!_Liste.SelectValide())
                return;
            if (OnSelect != null)
                OnSelect(this, new BrowseEventDataArgs(_Liste.ChampDeReference, new BListViewItem[] { _Liste.SelectedItem }));
            Close();
        }
    }
}
