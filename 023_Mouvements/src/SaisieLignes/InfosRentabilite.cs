/*
 * Shows three profitability projections side by side (one criterion, the modifications, the whole
 * order), each as a margin amount, a margin rate and a mark rate. Callers fill RentaCrit, RentaMod
 * and RentaCde, may call SetMonnaie, then call RefreshFromInfoRenta to recompute and rewrite the
 * labels. The order column combines RentaCde with RentaMod.
 */
using System;
using norteRo.Metier;
using norteRo.Metier.BaseSetup;

namespace Mouvements.SaisieLignes
{
    public partial class InfosRentabilite : VegaControl.VUserControl
    {
        public InfoRenta RentaCrit = new InfoRenta();
        public InfoRenta RentaMod = new InfoRenta();
        public InfoRenta RentaCde = new InfoRenta();
        /// <summary>
        /// Symbol appended to margin amounts; stays "€" until SetMonnaie replaces it with the
        /// trimmed parity symbol.
        /// </summary>
        string _CurrentMonnaie = "€";

        public InfosRentabilite()
        {
            InitializeComponent();
        }
        internal void SetMonnaie(MetierMonnaiesParites Monnaie)
        {
            _CurrentMonnaie = Monnaie.GetPariteSymbole().Trim();
        }
        public void RefreshFromInfoRenta()
        {
            // les infos par critère
            decimal Marge = RentaCrit.PVHT - RentaCrit.PAHT;
            // Margin rate relates the margin to the purchase price and stays 0 when PAHT is 0,
            // avoiding a division by zero. Example: PVHT 120, PAHT 100 gives margin 20, margin
            // rate 20 % and mark rate 16.67 %.
            decimal TauxMarge = 0;
            if (RentaCrit.PAHT != 0)
                TauxMarge = 100 * ((RentaCrit.PVHT - RentaCrit.PAHT) / RentaCrit.PAHT);
            // Mark rate relates the margin to the sale price and stays 0 when PVHT is 0.
            decimal TauxMarque = 0;
            if (RentaCrit.PVHT != 0)
                TauxMarque = 100 * ((RentaCrit.PVHT - RentaCrit.PAHT) / RentaCrit.PVHT);
            // Amounts are rounded to 4 decimals and rates to 2.
            vLabMarge.Text = Math.Round(Marge, 4).ToString() + " " + _CurrentMonnaie;
            vLabTxMarge.Text = Math.Round(TauxMarge, 2).ToString() + " %";
            vLabTxMarque.Text = Math.Round(TauxMarque, 2).ToString() + " %";
            // les infos des modifs
            TauxMarge = 0;
            TauxMarque = 0;
            Marge = RentaMod.PVHT - RentaMod.PAHT;
            if (RentaMod.PAHT != 0)
                TauxMarge = 100 * ((RentaMod.PVHT - RentaMod.PAHT) / RentaMod.PAHT);
            if (RentaMod.PVHT != 0)
                TauxMarque = 100 * ((RentaMod.PVHT - RentaMod.PAHT) / RentaMod.PVHT);
            vLabMargeMod.Text = Math.Round(Marge, 4).ToString() + " " + _CurrentMonnaie;
            vLabTxMargeMod.Text = Math.Round(TauxMarge, 2).ToString() + " %";
            vLabTxMarqueMod.Text = Math.Round(TauxMarque, 2).ToString() + " %";
            // les infos de la commande
            TauxMarge = 0;
            TauxMarque = 0;
            // The modifications are added to the order totals before computing. Example: order
            // 200/150 plus modifications 120/100 gives margin 70, margin rate 28 % and mark rate
            // 21.88 %.
            Marge = RentaCde.PVHT + RentaMod.PVHT - RentaCde.PAHT - RentaMod.PAHT;
            if ((RentaCde.PAHT + RentaMod.PAHT) != 0)
                TauxMarge = 100 * ((RentaCde.PVHT + RentaMod.PVHT - RentaCde.PAHT - RentaMod.PAHT) / (RentaCde.PAHT + RentaMod.PAHT));
            if ((RentaCde.PVHT + RentaMod.PVHT) != 0)
                TauxMarque = 100 * ((RentaCde.PVHT + RentaMod.PVHT - RentaCde.PAHT - RentaMod.PAHT) / (RentaCde.PVHT + RentaMod.PVHT));
            vLabMargeCde.Text = Math.Round(Marge, 4).ToString() + " " + _CurrentMonnaie;
            vLabTxMargeCde.Text = Math.Round(TauxMarge, 2).ToString() + " %";
            vLabTxMarqueCde.Text = Math.Round(TauxMarque, 2).ToString() + " %";
            Refresh();
        }
    }

    public class InfoRenta
    {
        public decimal PVTTC = 0;
        public decimal PVHT = 0;
        public decimal PAHT = 0;
    }
}
