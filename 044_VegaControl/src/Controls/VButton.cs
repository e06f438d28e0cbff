using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Bouton dont l'image vient du pack d'icônes (ImageFromIconPack, à la taille IconSize).
    /// </summary>
    public class VButton : Button
    {
        private int _IconSize = 16;
        private string _ImageFromIconPack;
        private bool _MultiLineLabel;

        /// <summary>Taille en pixels de l'icône.</summary>
        [DefaultValue(16)]
        public int IconSize
        {
            get { return _IconSize; }
            set
            {
                _IconSize = value;
                if (!string.IsNullOrEmpty(_ImageFromIconPack))
                    Image = IconPack.Get(_ImageFromIconPack, _IconSize);
            }
        }

        /// <summary>Nom de l'icône du pack affichée sur le bouton.</summary>
        public string ImageFromIconPack
        {
            get { return _ImageFromIconPack; }
            set
            {
                _ImageFromIconPack = value;
                if (!string.IsNullOrEmpty(value))
                    Image = IconPack.Get(value, _IconSize);
            }
        }

        /// <summary>Le libellé passe à la ligne ; sinon il tient sur une ligne, coupé par « ... ».</summary>
        public bool MultiLineLabel
        {
            get { return _MultiLineLabel; }
            set { _MultiLineLabel = value; AutoEllipsis = !value; }
        }
    }

    /// <summary>
    /// Bouton qui ne prend pas le focus quand on clique dessus.
    /// </summary>
    public class BoutonSansFocus : VButton
    {
        public BoutonSansFocus()
        {
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }
    }

    /// <summary>
    /// Bouton de liste déroulante : une flèche vers le bas à droite du libellé.
    /// </summary>
    public class VButtonComboBox : VButton
    {
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int x = Width - 12, y = Height / 2 - 2;
            pevent.Graphics.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                new Point[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }
    }
}
