using System;
using LoadResources;
using norteRo.Metier.Mouvement;
using TemplateRecord.Block;

namespace Factures.Facturation
{
    /// <summary>
    /// Fenêtre d'une nouvelle facture professionnelle : le bloc BlockFacturationPro, qui reçoit une
    /// facture vide quand la fenêtre s'affiche (le bloc ne se remplit que visible).
    /// </summary>
    public class FactureForm : FormBlock<MetierFacture>
    {
        public FactureForm()
        {
            Text = LoadPack.Translate("Facture professionnelle");
            Width = 480;
            Height = 680;
            AddBlock(new BlockFacturationPro());
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (Metier == null)
            {
                MetierFacture facture = new MetierFacture();
                facture.NewMetier();
                Metier = facture;
            }
        }
    }
}
