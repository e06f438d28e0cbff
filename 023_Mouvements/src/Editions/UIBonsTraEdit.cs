/*
 * Transfer-voucher variant of the voucher edition screen. It marks the configurator as Transfert,
 * sets the translated title, and builds the BonsTransfert edition from the given parameters,
 * filters, collection and voucher ranges.
 */
using System.Drawing;
using System.Windows.Forms;
using EditionsSpec.Bons;
using Filters;
using LoadResources;
using RepCommon;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet.ParamsControl;

namespace Mouvements.Editions
{
    internal class UIBonsTraEdit : UIBonsEdit
    {
        protected override void InitTypeBon()
        {
            bonEditConfigurator1.TBon = TypeBon.Transfert;
            Text = LoadPack.Translate("Edition des bons de transferts");
        }

        protected override Bons CreateBon(IParamsValues UserParam, FilterComponent Filters, string NoCollection, CronArgsBon.PlageBon[] NoBons)
        {
            // The two price options are copied from the configurator at build time, so later
            // changes in the configurator do not reach this instance.
            return new BonsTransfert(UserParam, Filters, NoCollection, NoBons) { PrixHT = bonEditConfigurator1.TraPrixHT, PrixReception = bonEditConfigurator1.TraPrixRec };
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // bonEditConfigurator1
            // 
            bonEditConfigurator1.SelectedBons = new CronArgsBon.PlageBon[0];
            bonEditConfigurator1.Size = new Size(620, 442);
            vToolTip.SetToolTip(bonEditConfigurator1, "");
            // 
            // UIBonsTraEdit
            // 
            ClientSize = new Size(656, 526);
            MinimumSize = new Size(662, 554);
            Name = "UIBonsTraEdit";
            vToolTip.SetToolTip(this, "");
            ResumeLayout(false);
        }
    }
}
