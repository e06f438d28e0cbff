using System.Windows.Forms;
using Parametrage.Controls;
using TemplateObjet;
using TemplateRecord.Block;

namespace Parametrage
{
    /// <summary>
    /// Bloc « Arrondi par défaut » : les règles d'arrondi des prix de vente de l'utilisateur
    /// (réglages LocalComportement.Arrondi), enregistrées avec ses réglages.
    /// </summary>
    public class OArrondi : VBlockSaisie
    {
        private readonly ControlArrondi _ControlArrondi = new ControlArrondi { Dock = DockStyle.Fill };

        public OArrondi()
        {
            Height = 220;
            Controls.Add(_ControlArrondi);
            _ControlArrondi.Arrondi = global::Parametre.CurrentUser.Params.LocalComportement.Arrondi;
        }

        public override bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options)
        {
            global::Parametre.CurrentUser.Params.Sauvegarde(new LienSGBDM.ContexteFrontEnd(ProgressTraitment));
            return true;
        }
    }
}
