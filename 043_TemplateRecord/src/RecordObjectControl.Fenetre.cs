using System;
using System.Windows.Forms;

namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        private EventHandler _ContainerShown;
        private Form _FenetreSuivie;

        /// <summary>Colonne clé des lignes de SqlSelect (alias.colonne) ; vide : &lt;table&gt;.no_&lt;table&gt;.</summary>
        public string IdTable { get; set; } = "";

        /// <summary>Levé quand la fenêtre qui contient la saisie s'affiche.</summary>
        public event EventHandler ContainerShown
        {
            add
            {
                if (_ContainerShown == null)
                    ParentChanged += _SuivreFenetre;
                _ContainerShown += value;
            }
            remove
            {
                _ContainerShown -= value;
            }
        }

        /// <summary>Posée dans sa fenêtre, la saisie suit l'affichage de celle-ci.</summary>
        private void _SuivreFenetre(object sender, EventArgs e)
        {
            Form f = FindForm();
            if (f == null || f == _FenetreSuivie) return;
            if (_FenetreSuivie != null) _FenetreSuivie.Shown -= _FenetreAffichee;
            _FenetreSuivie = f;
            f.Shown += _FenetreAffichee;
        }

        private void _FenetreAffichee(object sender, EventArgs e)
        {
            if (_ContainerShown != null) _ContainerShown(this, EventArgs.Empty);
        }
    }
}
