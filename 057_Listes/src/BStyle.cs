using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Listes
{
    /// <summary>
    /// Apparence d'une case : une case dont Apparence vaut n (n >= 2) prend le style StyleCase[n - 2]
    /// (0 = style de la colonne, 1 = ligne désactivée).
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BStyle : Component
    {
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Color BackColor { get; set; } = SystemColors.Window;
        public Color SelectForeColor { get; set; } = SystemColors.HighlightText;
        public Color SelectBackColor { get; set; } = SystemColors.Highlight;
        public Color CadreColor { get; set; } = Color.Black;
        public Font Font { get; set; } = Control.DefaultFont;
        public Font SelectFont { get; set; } = Control.DefaultFont;
        public string IconPackImg { get; set; }
        public int IconSize { get; set; } = 16;
        /// <summary>Image de la liste (SmallImageList) dessinée dans la case, -1 pour aucune.</summary>
        public int ImageIndex { get; set; } = -1;
        /// <summary>Côtés de la case entourés de CadreColor.</summary>
        public AnchorStyles Bordure { get; set; } = AnchorStyles.None;
        /// <summary>Garde la police de la colonne au lieu de Font.</summary>
        public bool EcritureStyleDefaut { get; set; } = true;
        /// <summary>Garde la couleur du texte de la ligne au lieu de ForeColor.</summary>
        public bool ColorStyleDefaut { get; set; } = true;
        /// <summary>Garde le fond de la ligne au lieu de BackColor.</summary>
        public bool ColorStyleBackDefaut { get; set; } = true;
    }

    /// <summary>Les styles d'une liste.</summary>
    public partial class BStyleCollection : IEnumerable<BStyle>, IEnumerable
    {
        private readonly List<BStyle> _List = new List<BStyle>();

        public int Count { get { return _List.Count; } }

        public BStyle this[int Index] { get { return _List[Index]; } }

        public void Add(BStyle Style) { _List.Add(Style); }

        public void AddRange(BStyle[] Styles) { _List.AddRange(Styles); }

        public void Clear() { _List.Clear(); }

        public IEnumerator<BStyle> GetEnumerator() { return _List.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return _List.GetEnumerator(); }
    }
}
