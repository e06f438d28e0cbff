/*
 * Builds a browse list of critmod rows joined to their modele, docks it above a TabFicheStock, and
 * hands the list to the fiche, so the list's selection and rebuilds drive what the fiche shows.
 * SelectModele narrows the list to the declinaisons of one modele and preselects one of them.
 */
using System.Windows.Forms;
using AvForm;

namespace FicheStock
{
    /// <summary>
    /// Fenêtre de la fiche stock d'un modèle : la liste de ses déclinaisons (critmod) en haut,
    /// la fiche stock (TabFicheStock) de la déclinaison choisie en dessous.
    /// </summary>
    public class FSMere : VForm
    {
        private readonly Browse.Browse browseCritmod;
        private readonly Browse.BrowseColumnHeader bModele;
        private readonly TabFicheStock tabFicheStock;

        public FSMere()
        {
            Text = LoadResources.LoadPack.Translate("Fiche stock");
            Size = new System.Drawing.Size(820, 520);
            browseCritmod = new Browse.Browse();
            bModele = new Browse.BrowseColumnHeader();
            bModele.Text = LoadResources.LoadPack.Translate("Modèle");
            bModele.ChampSQL = "m.code_modele || ' ' || m.libelle || ' ' || c.libelle";
            bModele.Width = 400;
            bModele.ListView = browseCritmod;
            browseCritmod.Columns.Add(bModele);
            browseCritmod.SqlAddTable = "critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)";
            browseCritmod.SqlChampDeReference = "c.no_critmod";
            browseCritmod.SqlAddOrder = "c.no_critmod";
            browseCritmod.Dock = DockStyle.Top;
            browseCritmod.Height = 110;
            tabFicheStock = new TabFicheStock();
            tabFicheStock.Dock = DockStyle.Fill;
            // The Fill control is added before the Top list so the list takes its 110 pixels first
            // and the fiche fills the rest.
            Controls.Add(tabFicheStock);
            Controls.Add(browseCritmod);
            // Set last: the setter subscribes to the list's events and calls Actualise at once.
            tabFicheStock.BrowseCritmod = browseCritmod;
        }

        /// <summary>La fiche montrée.</summary>
        public TabFicheStock FicheStock
        {
            get { return tabFicheStock; }
        }

        /// <summary>Liste les déclinaisons du modèle du critmod et choisit celle-ci.</summary>
        public void SelectModele(string No_Critmod)
        {
            long no;
            // A value that does not parse as a long leaves the list unchanged.
            if (!long.TryParse(No_Critmod, out no))
                return;
            // For example, critmod 42 lists every critmod whose no_modele equals that of critmod
            // 42, with 42 preselected.
            browseCritmod.SqlAddWhere = string.Format("c.no_modele = (SELECT cm.no_modele FROM critmod AS cm WHERE cm.no_critmod = {0})", no);
            browseCritmod.SelectReference = no.ToString();
            browseCritmod.GeneListe();
        }
    }
}
