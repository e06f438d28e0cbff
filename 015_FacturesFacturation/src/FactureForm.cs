using LoadResources;
using norteRo.Metier.Mouvement;
using TemplateRecord.Block;

namespace Factures.Facturation
{
    /// <summary>
    /// Fenêtre d'une nouvelle facture professionnelle : le bloc BlockFacturationPro sur une facture vide.
    /// </summary>
    public class FactureForm : FormBlock<MetierFacture>
    {
        public FactureForm()
        {
            Text = LoadPack.Translate("Facture professionnelle");
            Width = 480;
            Height = 680;
            AddBlock(new BlockFacturationPro());
            MetierFacture facture = new MetierFacture();
            facture.NewMetier();
            Metier = facture;
        }
    }
}
