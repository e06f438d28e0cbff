using System;
using System.Windows.Forms;
using System.Drawing;

namespace VegaControl
{
    /// <summary>
    /// la barre d'objet sert directement dans la gestion de fenetre
    /// </summary>
    public partial class BarWindows : UserControl
    {

        #region constructeur

        public BarWindows()
        {
            InitializeComponent();
            SetStyle( ControlStyles.UserPaint 
                | ControlStyles.AllPaintingInWmPaint 
                | ControlStyles.DoubleBuffer 
                | ControlStyles.OptimizedDoubleBuffer , true );
        }
        #endregion


        #region SysControl

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.Clear( Parent.BackColor );
        }

        #endregion

        #region Event

        private void BarWindows_ParentChanged(object sender, EventArgs e)
        {
            Anchor = AnchorStyles.Left | AnchorStyles.Top;
           Dock = DockStyle.Top; 
        }

        private void BarWindows_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder3D( e.Graphics , e.ClipRectangle , Border3DStyle.Etched , Border3DSide.Top );
        }

        #endregion

    }
}
