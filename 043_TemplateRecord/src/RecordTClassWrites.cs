using System;
using DesignProgress;
using GestionBase.ClassWrite;
using GestionBase.ClassWrite.Code;
using LienSGBDM;
using logger;
using RepClient;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace TemplateRecord
{
    /// <summary>
    /// Fenêtre de saisie d'une liste d'enregistrements (TClassWrites) : la liste est créée
    /// (CreationTClassWrites) ou lue (ModificationTClassWrites), la saisie y est reportée par
    /// Implementation sur une copie, et la copie est écrite par le réplicateur avec les
    /// instructions qu'AddInstructions ajoute.
    /// </summary>
    public class RecordTClassWrites : RecordObjectControl
    {
        /// <summary>La liste saisie (null avant la création ou la lecture).</summary>
        protected TClassWrites _TClassWrites = null;

        protected virtual TClassWrites CreationTClassWrites()
        {
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "CreationTClassWrites" });
        }

        protected virtual TClassWrites ModificationTClassWrites(SQLDirectReader LoadingTraitment)
        {
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "ModificationTClassWrites" });
        }

        /// <summary>Reporte la saisie dans la liste donnée.</summary>
        protected virtual void Implementation(TClassWrites TModules)
        {
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "Implementation" });
        }

        /// <summary>Instructions écrites avec celles de la liste.</summary>
        protected virtual void AddInstructions(Instructions instructions)
        {
        }

        protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
            _TClassWrites = CreationTClassWrites();
        }

        protected override object LoadingData(Traitment ReadingTraitment)
        {
            SQLDirectReader lecteur = new SQLDirectReader(SGBDM.ListeConnexions);
            lecteur.RawTraitement += delegate(SQLDirectReader Reader) { _TClassWrites = ModificationTClassWrites(Reader); };
            lecteur.Execute(ReadingTraitment);
            return _TClassWrites;
        }

        protected override object PrepareSaving(ref bool Cancel)
        {
            if (_TClassWrites == null) throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_SURCHARGER_CREATION, new object[] { });
            TClassWrites copie = (TClassWrites)_TClassWrites.Clone();
            Implementation(copie);
            return copie;
        }

        /// <summary>Écrit la liste préparée et les instructions ajoutées en une fois.</summary>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            if (Parametre.Params.DesignMode) return;
            Instructions instructions = ((TClassWrites)Data).InstructionWrite();
            AddInstructions(instructions);
            if (instructions.Count == 0) return;
            RepMessage reponse = SGBDM.SendToReplicateur(WritingTraitment, instructions);
            if (reponse.AnswerCode != RepAnswerStatus.Succeed)
                throw new UEG_Exception(new InvalidOperationException(reponse.StrErr), (int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION, new object[] { });
            _TClassWrites = (TClassWrites)Data;
        }

        public override bool ContainHasBeenModified()
        {
            if (_TClassWrites == null || GetIfRecordValidated()) return false;
            TClassWrites copie = (TClassWrites)_TClassWrites.Clone();
            Implementation(copie);
            return copie.IsCreateInstruction();
        }
    }
}
