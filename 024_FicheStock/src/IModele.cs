using System.Drawing;
using System.Windows.Forms;
using Listes;
using LoadResources;
using VegaControl;

namespace FicheStock
{
    /// <summary>Ce qu'affiche l'en-tête d'un onglet de la fiche stock : le modèle suivi.</summary>
    public class InfoModele
    {
        public long No_Critmod;
        public string Code = "";
        public string Libelle = "";
        public string Critere = "";
        public string Collection = "";
    }

    /// <summary>
    /// En-tête du modèle montré par un onglet de la fiche stock (visible quand l'onglet flotte) :
    /// code, libellé, critère et collection.
    /// </summary>
    public class IModele : VUserControl
    {
        private readonly VLabel vLabelModele;
        private readonly VLabel vLabelCollection;
        private InfoModele _Info = new InfoModele();

        public IModele()
        {
            vLabelCollection = new VLabel();
            vLabelCollection.Dock = DockStyle.Top;
            vLabelCollection.Height = 16;
            vLabelModele = new VLabel();
            vLabelModele.Dock = DockStyle.Top;
            vLabelModele.Height = 16;
            vLabelModele.Font = new Font(Font, FontStyle.Bold);
            Controls.Add(vLabelCollection);
            Controls.Add(vLabelModele);
            Height = 33;
        }

        /// <summary>La liste des modèles dont la sélection est montrée.</summary>
        public ListeAvecBouton BrowseRef { get; set; }

        /// <summary>Montre le modèle donné.</summary>
        public void ModifInfo(InfoModele Info)
        {
            _Info = Info ?? new InfoModele();
            vLabelModele.Text = NomDuModele();
            vLabelCollection.Text = _Info.Collection == "" ? "" : LoadPack.Translate("Collection") + " : " + _Info.Collection;
        }

        /// <summary>Code, libellé et critère du modèle montré.</summary>
        public string NomDuModele()
        {
            string s = (_Info.Code + " " + _Info.Libelle).Trim();
            if (_Info.Critere != "") s += " - " + _Info.Critere;
            return s;
        }
    }
}
