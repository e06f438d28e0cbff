using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using LoadResources;

namespace VReport
{
    /// <summary>
    /// Aperçu d'un état : son texte mis en page, et l'impression sur l'imprimante par défaut.
    /// </summary>
    public class VReportPreview : Form
    {
        private readonly VReport _Report;
        private readonly TextBox _Texte = new TextBox();
        private readonly Button _Imprimer = new Button();
        private string[] _Lignes;
        private int _Position;

        public VReportPreview(VReport Report)
        {
            _Report = Report;
            Text = Report.Titre;
            Size = new Size(800, 600);
            _Texte.Multiline = true;
            _Texte.ReadOnly = true;
            _Texte.ScrollBars = ScrollBars.Both;
            _Texte.WordWrap = false;
            _Texte.Font = new Font(FontFamily.GenericMonospace, 9f);
            _Texte.Dock = DockStyle.Fill;
            _Texte.Text = Report.ToText().Replace("\r\n", "\n").Replace("\n", "\r\n");
            _Imprimer.Text = LoadPack.Translate("Imprimer");
            _Imprimer.Dock = DockStyle.Bottom;
            _Imprimer.Click += delegate { Imprimer(); };
            Controls.Add(_Texte);
            Controls.Add(_Imprimer);
        }

        public VReport Report
        {
            get { return _Report; }
        }

        /// <summary>
        /// Texte affiché.
        /// </summary>
        public string Contenu
        {
            get { return _Texte.Text; }
        }

        private void Imprimer()
        {
            _Lignes = _Report.ToText().Replace("\r\n", "\n").Split('\n');
            _Position = 0;
            using (PrintDocument doc = new PrintDocument())
            {
                doc.DocumentName = _Report.Titre;
                doc.PrintPage += Doc_PrintPage;
                doc.Print();
            }
        }

        private void Doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // En points, police en unités de la page : sous Mono, le texte de l'imprimante prend ses coordonnées
            // pour des points et grossit une police en points, ce qui le poussait hors de la page (à droite, en bas).
            e.Graphics.PageUnit = GraphicsUnit.Point;
            float y = e.MarginBounds.Top * 0.72f;
            float h = _Texte.Font.GetHeight(e.Graphics);
            using (Font police = new Font(_Texte.Font.FontFamily, _Texte.Font.SizeInPoints, FontStyle.Regular, GraphicsUnit.World))
                while (_Position < _Lignes.Length && y + h <= e.MarginBounds.Bottom * 0.72f)
                {
                    e.Graphics.DrawString(_Lignes[_Position++], police, Brushes.Black, e.MarginBounds.Left * 0.72f, y);
                    y += h;
                }
            e.HasMorePages = _Position < _Lignes.Length;
        }
    }
}
