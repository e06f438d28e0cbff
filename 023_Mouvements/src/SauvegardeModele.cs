/*
 * Defines two plain data holders with public fields whose strings default to empty.
 * SauvegardeModele keeps a model's saved values together with a list of SauvegardeCritere entries.
 * Each SauvegardeCritere carries a label, four levels and a season.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace Mouvements
{
    internal class SauvegardeModele
    {
        /// <summary>
        /// Starts true. Nothing in these classes changes it.
        /// </summary>
        public bool Premier = true;
        public List<SauvegardeCritere> Criteres = new List<SauvegardeCritere>();
        public String No_Marque = "";
        public String No_Sous_Famille = "";

        public String Categorie1 = "";
        public String Categorie2 = "";
        public String Categorie3 = "";
        public String Categorie4 = "";
        public String No_Groupe_Taxe = "";
        public String No_Grille_Taille = "";

        public String No_Etiquette = "";
        public String _No_Saison = "";
        public String _DefSeasonName = "";
    }

    internal class SauvegardeCritere
    {
        public bool PM;
        public String Libelle = "";
        public String Niveau1 = "";
        public String Niveau2 = "";
        public String Niveau3 = "";
        public String Niveau4 = "";
        public String No_Saison = "";
        public String Saison = "";
    }
}
