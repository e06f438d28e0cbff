using System.Windows.Forms;

namespace TemplateRecord
{
    public partial class BrowseForm
    {
        /// <summary>Montre la fiche (restaurée si elle est réduite) au premier plan.</summary>
        protected void ForceVisible()
        {
            if (!Visible) Show();
            if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            BringToFront();
        }
    }
}
