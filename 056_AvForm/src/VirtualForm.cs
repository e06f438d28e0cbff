using System;
using System.Drawing;
using System.Windows.Forms;

namespace AvForm.VirtualForms
{
    /// <summary>
    /// Petite fenêtre flottante sans bordure, posée contre un contrôle de la fenêtre qui la
    /// possède ; elle ne prend pas l'activation.
    /// </summary>
    public class VVirtualForm : Form
    {
        public VVirtualForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = false;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>Affiche la fenêtre sous le contrôle (au-dessus s'il n'y a pas la place).</summary>
        protected void ShowNear(Control Cible)
        {
            Form owner = Cible == null ? null : Cible.FindForm();
            if (Cible != null && Cible.IsHandleCreated)
            {
                Point p = Cible.PointToScreen(new Point(0, Cible.Height));
                Rectangle ecran = Screen.FromControl(Cible).WorkingArea;
                if (p.Y + Height > ecran.Bottom)
                    p.Y = Cible.PointToScreen(Point.Empty).Y - Height;
                if (p.X + Width > ecran.Right)
                    p.X = Math.Max(ecran.Left, ecran.Right - Width);
                Location = p;
            }
            if (owner != null && owner.Visible)
                Show(owner);
            else
                Show();
        }
    }
}
