using System;

namespace Listes
{
    public partial class BColumnHeader
    {
        /// <summary>Les réglages d'affichage de l'utilisateur ont changé : la colonne les réapplique.</summary>
        public event EventHandler Comportement;

        /// <summary>Lève Comportement (après un changement des réglages de l'utilisateur).</summary>
        public void OnComportement()
        {
            if (Comportement != null)
                Comportement(this, EventArgs.Empty);
        }
    }
}
