using System;

namespace TemplateObjet
{
    /// <summary>
    /// Annulation d'un traitement demandée par l'utilisateur.
    /// </summary>
    public class CancelException : OperationCanceledException
    {
        public CancelException(string Message)
            : base(Message)
        {
        }
    }
}
