using System;

namespace RepClient
{
    /// <summary>
    /// Codes de réponse du réplicateur (trois chiffres, comme SMTP/FTP).
    /// </summary>
    public enum RepAnswerStatus
    {
        Ready = 220,
        Succeed = 250,
        ServiceUnavailable = 421,
        ActionAborted = 451,
        SyntaxError = 500
    }

    /// <summary>
    /// Réponse du réplicateur : code et texte (message d'erreur, ou données rendues en cas de succès).
    /// </summary>
    public class RepMessage
    {
        public RepAnswerStatus AnswerCode;
        public string StrErr;

        public RepMessage(RepAnswerStatus AnswerCode, string StrErr)
        {
            this.AnswerCode = AnswerCode;
            this.StrErr = StrErr ?? "";
        }

        public override string ToString()
        {
            return (int)AnswerCode + " " + StrErr;
        }
    }
}
