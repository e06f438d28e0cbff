using System;

namespace RepGestionBase.Replication
{
    public abstract partial class Instruction
    {
        /// <summary>
        /// Aucun accusé de réception n'est attendu pour cette instruction (sans effet sur le réplicateur local).
        /// </summary>
        public bool DNRAM = false;
    }

    /// <summary>
    /// Une colonne qui reçoit un document XML (réglages d'une tâche ...), écrit tel quel.
    /// </summary>
    [Serializable]
    public class RefXMLField : Field
    {
        public RefXMLField(string Name, string Xml)
            : base(Name, Xml ?? "")
        {
        }
    }
}
