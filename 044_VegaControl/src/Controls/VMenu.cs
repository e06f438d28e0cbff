using System.Drawing;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Élément de menu ; ActiveChecked en fait un élément à cocher.
    /// </summary>
    public class VMenuItem : MenuItem
    {
        private string _ImageFromIconPack;
        private bool _ActiveChecked;

        public VMenuItem()
        {
        }

        public VMenuItem(string text) : base(text)
        {
        }

        /// <summary>Un clic sur l'élément inverse sa coche.</summary>
        public bool ActiveChecked
        {
            get { return _ActiveChecked; }
            set { _ActiveChecked = value; }
        }

        protected override void OnClick(System.EventArgs e)
        {
            if (_ActiveChecked)
                Checked = !Checked;
            base.OnClick(e);
        }

        public Image Image { get; set; }

        public string ImageFromIconPack
        {
            get { return _ImageFromIconPack; }
            set
            {
                _ImageFromIconPack = value;
                if (!string.IsNullOrEmpty(value))
                    Image = IconPack.Get(value, 16);
            }
        }
    }

    /// <summary>
    /// Menu contextuel avec la couleur de sa barre et son icône.
    /// </summary>
    public class VContextMenu : ContextMenu
    {
        public Color ColorBar { get; set; } = SystemColors.Highlight;
        public Image IconMenu { get; set; }
    }

    public class VTooltip : ToolTip
    {
        public VTooltip()
        {
        }

        public VTooltip(System.ComponentModel.IContainer cont) : base(cont)
        {
        }

        /// <summary>Donne l'info-bulle du contrôle ; sans Remplacer, une info-bulle déjà donnée reste.</summary>
        public void SetToolTip(System.Windows.Forms.Control Controle, string Texte, bool Remplacer)
        {
            if (Remplacer || string.IsNullOrEmpty(GetToolTip(Controle)))
                SetToolTip(Controle, Texte);
        }
    }
}
