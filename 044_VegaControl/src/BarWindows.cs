/*
 * Sets the bar's name and 40x4 size, and hooks up its paint and parent-change handlers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    partial class BarWindows : UserControl
    {
        /// <summary>
        /// The constructor calls this before it turns on double buffering.
        /// </summary>
        void InitializeComponent()
        {
            this.Name = "BarWindows";
            this.Size = new Size( 40, 4 );

            this.Paint += BarWindows_Paint;
            this.ParentChanged += BarWindows_ParentChanged;
        }
    }
}
