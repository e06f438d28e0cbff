using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Libellé ; ColorFix garde les couleurs du designer quand le thème est appliqué.
    /// </summary>
    public class VLabel : Label
    {
        /// <summary>Les couleurs ne suivent pas le thème.</summary>
        public bool ColorFix { get; set; }

        /// <summary>Le texte affiché.</summary>
        public string Libelle
        {
            get { return Text; }
            set { Text = value; }
        }
    }

    public class VLinkLabel : LinkLabel
    {
    }
}
