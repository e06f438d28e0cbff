using System;

namespace Parametrage.Controls.Afficheur
{
    /// <summary>
    /// Un message de l'afficheur client : le texte, sa présentation sur la première ligne
    /// (position ou défilement, pas du défilement en millisecondes) et, avec Temps, sa durée
    /// d'affichage (Delay, en millisecondes).
    /// </summary>
    [Serializable]
    public class CommandeAffichage
    {
        public string Text = "";
        public TypeAffichage TypeAffichage1 = TypeAffichage.Gauche;
        public int Defilement1;
        public bool Temps;
        public int Delay;
    }
}
