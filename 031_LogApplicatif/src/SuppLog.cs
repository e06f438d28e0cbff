using System;
using DesignProgress;
using LienSGBDM;
using RepClient;
using RepGestionBase.Replication;
using TemplateRecord;

namespace LogApplicatif
{
    /// <summary>
    /// Suppression des journaux choisis dans la liste des journaux (TypeFormSaisie de ListeLog) :
    /// une instruction de suppression par journal, envoyée au réplicateur (le détail suit le journal).
    /// </summary>
    public class SuppLog : RecordObjectControl
    {
        protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
        {
            Instructions instructions = new Instructions();
            foreach (object r in reference)
                instructions.Add(new InstructionDelete("logapplicatif", Convert.ToString(r)));
            if (instructions.Count == 0) return;
            RepMessage reponse = SGBDM.SendToReplicateur(DeleteTraitment, instructions);
            if (reponse.AnswerCode != RepAnswerStatus.Succeed)
                throw new InvalidOperationException(reponse.StrErr);
        }
    }
}
