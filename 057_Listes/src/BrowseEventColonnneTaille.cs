using System;

namespace Listes
{
    /// <summary>Une colonne de taille va être ajoutée à la liste (grille de tailles).</summary>
    public delegate void PEventAddColonneTaille(object sender, BrowseEventColonnneTaille e);

    /// <summary>La colonne de taille que la liste va ajouter, à mettre en forme avant l'ajout.</summary>
    public partial class BrowseEventColonnneTaille : EventArgs
    {
        public BrowseEventColonnneTaille(BColumnHeader ColonneTaille, object NoTaille)
        {
            this.ColonneTaille = ColonneTaille;
            this.NoTaille = NoTaille;
        }

        /// <summary>La colonne de la taille.</summary>
        public BColumnHeader ColonneTaille { get; private set; }

        /// <summary>Le numéro de la taille (SqlNoGT).</summary>
        public object NoTaille { get; private set; }
    }
}
