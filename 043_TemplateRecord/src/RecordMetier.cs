using System;
using DesignProgress;
using GestionBase.ClassWrite.Code;
using LienSGBDM;
using logger;
using RepClient;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using TemplateObjet;

namespace TemplateRecord
{
    /// <summary>
    /// Fenêtre de saisie d'un objet métier (CMetier) : créé (CreationMetier) ou lu
    /// (ModificationMetier), la saisie y est reportée par la fenêtre, puis il se sauvegarde par le
    /// réplicateur ; la suppression envoie une instruction par référence sur GetSQLTableName().
    /// </summary>
    public class RecordMetier : RecordObjectControl
    {
        /// <summary>L'objet métier saisi (null avant la création ou la lecture).</summary>
        protected CMetier _Metier = null;

        protected virtual CMetier CreationMetier()
        {
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "CreationMetier" });
        }

        protected virtual CMetier ModificationMetier(SQLDirectReader LoadingTraitment)
        {
            throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION_IL_FAUT_LA_SURCHARGER, new object[] { "ModificationMetier" });
        }

        protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
            _Metier = CreationMetier();
        }

        protected override object LoadingData(Traitment ReadingTraitment)
        {
            SQLDirectReader lecteur = new SQLDirectReader(SGBDM.ListeConnexions);
            lecteur.RawTraitement += delegate(SQLDirectReader Reader) { _Metier = ModificationMetier(Reader); };
            lecteur.Execute(ReadingTraitment);
            return _Metier;
        }

        protected override object PrepareSaving(ref bool Cancel)
        {
            if (_Metier == null) throw new UEG_Exception((int)eGestionError.ERREUR_REPLICATEUR_SURCHARGER_CREATION, new object[] { });
            return _Metier;
        }

        /// <summary>Sauvegarde l'objet métier ; sa référence devient celle de la fenêtre.</summary>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            if (Parametre.Params.DesignMode) return;
            CMetier metier = (CMetier)Data;
            metier.Sauvegarde(new ContexteFrontEnd(WritingTraitment), false);
            _Reference = metier.RetourRef();
        }

        /// <summary>Supprime par le réplicateur les enregistrements de GetSQLTableName() donnés par leurs références.</summary>
        protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
        {
            Instructions instructions = new Instructions();
            foreach (object r in reference)
                instructions.Add(new InstructionDelete(GetSQLTableName(), Convert.ToString(r)));
            if (instructions.Count == 0) return;
            RepMessage reponse = SGBDM.SendToReplicateur(DeleteTraitment, instructions);
            if (reponse.AnswerCode != RepAnswerStatus.Succeed)
                throw new UEG_Exception(new InvalidOperationException(reponse.StrErr), (int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION, new object[] { });
        }
    }
}
