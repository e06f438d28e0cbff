using System.Globalization;
using System.Windows.Forms;

namespace LienSGBDM.Impressions
{
    /// <summary>
    /// Un état que l'impression des états sait construire et montrer : il se construit (lectures
    /// comprises) dans une culture et donne sa fenêtre d'aperçu.
    /// </summary>
    public interface IReportPreview
    {
        Form CreatePreview(CultureInfo Culture);
    }

    /// <summary>
    /// Impression des états.
    /// </summary>
    public static class VReporter
    {
        /// <summary>
        /// Construit l'état et ouvre son aperçu au-dessus d'Owner (sur le fil de la fenêtre si
        /// l'appel vient d'un traitement) ; rend la fenêtre d'aperçu.
        /// </summary>
        public static Form BuildAndPreview(IWin32Window Owner, IReportPreview Report, CultureInfo Culture)
        {
            Form apercu = Report.CreatePreview(Culture);
            Control c = Owner as Control;
            if (c != null && c.IsHandleCreated && c.InvokeRequired)
                c.Invoke((MethodInvoker)delegate { apercu.Show(Owner); });
            else if (Owner != null)
                apercu.Show(Owner);
            else
                apercu.Show();
            return apercu;
        }
    }
}
