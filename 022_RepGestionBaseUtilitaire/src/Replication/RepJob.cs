using System;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Un travail pour le réplicateur : des instructions, leur priorité et leur genre (qui ordonnaient
    /// la file vers les autres sites ; le réplicateur local les applique dans l'ordre d'envoi).
    /// </summary>
    [Serializable]
    public partial class RepJob
    {
        public readonly Instructions Instructions = new Instructions();
        public Constantes.RepPriorities Priority = Constantes.RepPriorities.Medium;
        public Constantes.JobTypes JobType = Constantes.JobTypes.Priority;

        public RepJob(params Instruction[] Instructions)
        {
            this.Instructions.Add(Instructions);
        }

        public RepJob(Instructions Instructions)
        {
            this.Instructions.Add(Instructions);
        }
    }
}
