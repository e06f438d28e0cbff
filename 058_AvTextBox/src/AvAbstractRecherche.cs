using System;

namespace AvTextBox
{
    /// <summary>
    /// Recherche d'une fiche dont l'écran fixe aussi la valeur (code caissier de la vente) :
    /// EvFinRecherche suit chaque recherche, FixeValeur pose clé et texte sans chercher.
    /// </summary>
    public partial class AvAbstractRecherche : AvRecherche
    {
        /// <summary>La recherche lancée à la validation est finie (Choix est à jour).</summary>
        public event EventHandler EvFinRecherche;

        /// <summary>Pose la fiche retenue (Cle) et le texte affiché.</summary>
        public void FixeValeur(string Cle, string Texte)
        {
            Choix = Cle;
            Text = Texte ?? "";
        }

        /// <summary>Vide la saisie et le choix.</summary>
        public void ResetObject()
        {
            Choix = "";
            Text = "";
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            if (EvFinRecherche != null) EvFinRecherche(this, EventArgs.Empty);
        }
    }
}
