using System;

namespace RepGestionBase
{
    /// <summary>
    /// Réponse du réplicateur qui n'est pas un succès, levée en exception : le message est le texte de
    /// la réponse (son code et son erreur).
    /// </summary>
    public class RepException : Exception
    {
        /// <summary>La réponse reçue (un RepClient.RepMessage ou un texte).</summary>
        public readonly object Reponse;

        public RepException(object Reponse)
            : base(Convert.ToString(Reponse))
        {
            this.Reponse = Reponse;
        }
    }
}
