using System;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Requête SOAP refusée lors d'une importation : son message va au rapport de la tâche.
    /// </summary>
    public class SOAPException : Exception
    {
        public SOAPException(string Message) : base(Message) { }
        public SOAPException(string Message, Exception Inner) : base(Message, Inner) { }
    }
}
