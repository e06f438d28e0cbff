using System;

// Comme les réponses de QueVeuxTu : dans cet assemblage, que les contrôles qui lèvent la sélection
// et les écrans qui la lisent référencent tous.
namespace norteRo
{
    /// <summary>
    /// Une réponse choisie à la fin d'une recherche (code lu, liste d'ambiguïté) : Parametre est
    /// la réponse (RetourArticle, RetourClient ...).
    /// </summary>
    public class EventArgsSelect : EventArgs
    {
        public readonly object Parametre;

        public EventArgsSelect(object Parametre)
        {
            this.Parametre = Parametre;
        }
    }
}
