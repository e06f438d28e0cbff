using System.Windows.Forms;

namespace TemplateRecord.Block
{
    public partial class BlockListe
    {
        /// <summary>La liste du bloc (ses lignes : SQL, filtre, colonnes posés par le bloc dérivé).</summary>
        public Browse.Browse browseListe;

        public BlockListe()
        {
            browseListe = new Browse.Browse { Dock = DockStyle.Fill };
            Controls.Add(browseListe);
        }
    }
}
