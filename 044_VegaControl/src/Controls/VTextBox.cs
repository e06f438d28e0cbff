using System;
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Zone de texte : DataChanged à chaque modification, PressTabKey sur la touche tabulation
    /// (annulable), TextInterieur affiché en gris tant que la zone est vide.
    /// </summary>
    public class VTextBox : TextBox
    {
        /// <summary>Argument de PressTabKey : Cancel garde le focus dans la zone.</summary>
        public class EventArgTab : EventArgs
        {
            public bool Cancel;
            public bool Shift;
        }

        private string _TextInterieur = "";

        public event EventHandler DataChanged;
        public event EventHandler<EventArgTab> PressTabKey;

        /// <summary>Les couleurs du designer priment sur celles du thème.</summary>
        public bool ForceColor { get; set; }

        /// <summary>Le fond transparent du parent est repris.</summary>
        public bool SupportTransparency { get; set; }

        /// <summary>Texte d'aide affiché tant que la zone est vide.</summary>
        public string TextInterieur
        {
            get { return _TextInterieur; }
            set { _TextInterieur = value ?? ""; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (DataChanged != null)
                DataChanged(this, e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Tab && PressTabKey != null)
            {
                EventArgTab arg = new EventArgTab { Shift = (keyData & Keys.Shift) == Keys.Shift };
                PressTabKey(this, arg);
                if (arg.Cancel)
                    return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_PAINT : le texte d'aide est dessiné par-dessus une zone vide sans focus.
            if (m.Msg == 0x000F && Text.Length == 0 && _TextInterieur.Length > 0 && !Focused)
            {
                using (Graphics g = CreateGraphics())
                    TextRenderer.DrawText(g, _TextInterieur, Font, ClientRectangle, SystemColors.GrayText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
