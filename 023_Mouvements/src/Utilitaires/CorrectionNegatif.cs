/*
 * Dialog that, on OK, runs the negative-quantity correction through SGBDM.Action, then shows the
 * resulting log and closes; Cancel just closes.
 */
using System;
using System.Windows.Forms;
using VegaControl;
using VegaControl.Templates;
using AvForm;
using LienSGBDM;
using DesignProgress;
using RepGestionBase;
using TemplateObjet;
using logger;


namespace Mouvements.Utilitaires
{
    public partial class CorrectionNegatif : VForm
    {
        public CorrectionNegatif()
        {
            InitializeComponent();
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            TemplateObjet.API.ULogInfo info = null;
            // info is filled in the first callback and read in the second, so showing the journal
            // relies on the first having run before it.
            SGBDM.Action(FindForm(), (c) =>
            {
                info = norteRo.Metier.Mouvement.MetierEntrer.SuppressionDesNegatif(c, null);
            }, (t) =>
            {
                Form frm = FindForm();

                // On lance l'affichage du journal
                Journal.ViewJournal(info, frm.Owner, false, false, true);
                Close();

            });
        }
    }
}
