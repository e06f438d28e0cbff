using System;
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>
    /// Fenêtre dont les réglages sont relus à l'ouverture et gardés à la fermeture : le nom
    /// sous lequel ils sont gardés et les événements qui encadrent la lecture et
    /// l'enregistrement (VForm les lève).
    /// </summary>
    public class ThemeForm : Form
    {
        /// <summary>Après la lecture des réglages.</summary>
        public event EventHandler ApresLectureXml;
        /// <summary>Avant l'enregistrement des réglages.</summary>
        public event EventHandler AvantSauvegardXml;

        private string _NomDeSauveGarde;

        /// <summary>Nom sous lequel les réglages de la fenêtre sont gardés (par défaut le nom du type).</summary>
        public string NomDeSauveGarde
        {
            get { return string.IsNullOrEmpty(_NomDeSauveGarde) ? GetType().Name : _NomDeSauveGarde; }
            set { _NomDeSauveGarde = value; }
        }

        protected virtual void OnApresLectureXml(EventArgs e)
        {
            if (ApresLectureXml != null)
                ApresLectureXml(this, e);
        }

        protected virtual void OnAvantSauvegardXml(EventArgs e)
        {
            if (AvantSauvegardXml != null)
                AvantSauvegardXml(this, e);
        }
    }
}
