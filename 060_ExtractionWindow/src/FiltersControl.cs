using System;
using System.Windows.Forms;

namespace ExtractionWindow
{
    /// <summary>
    /// Onglet des filtres d'un écran : le filtre de son composant d'extraction, relu à l'affichage et
    /// réécrit en quittant la saisie (un texte illisible est refusé et la saisie reste ouverte).
    /// </summary>
    public class FiltersControl : UserControl
    {
        internal readonly TextBox Filtre = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private FrontEndFilterComponent _ExtractComponent;

        public FiltersControl()
        {
            Controls.Add(Filtre);
            Filtre.Validating += delegate(object s, System.ComponentModel.CancelEventArgs e)
            {
                if (_ExtractComponent == null)
                    return;
                try
                {
                    _ExtractComponent.XMLFilter = Filtre.Text;
                }
                catch (System.Xml.XmlException)
                {
                    e.Cancel = true;
                }
            };
        }

        public FrontEndFilterComponent ExtractComponent
        {
            get { return _ExtractComponent; }
            set
            {
                _ExtractComponent = value;
                Filtre.Text = value == null ? "" : value.XMLFilter;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && _ExtractComponent != null)
                Filtre.Text = _ExtractComponent.XMLFilter;
        }
    }
}
