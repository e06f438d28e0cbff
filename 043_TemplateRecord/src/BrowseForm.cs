using System;
using System.Windows.Forms;
using DesignProgress;
using GestionBase.ClassWrite.Code;
using LienSGBDM;
using Listes;
using logger;
using RepClient;
using RepGestionBase.Replication;
using TemplateObjet;

namespace TemplateRecord
{
    /// <summary>
    /// Fenêtre de saisie ouverte par une liste (TypeFormSaisie) qui est elle-même la fenêtre : elle
    /// reçoit le contexte de la liste, s'ouvre sur une référence, et supprime par le réplicateur une
    /// instruction (InstructionDelete) par référence.
    /// </summary>
    public partial class BrowseForm : AvForm.VForm, IBrowseRecordFormTemplate
    {
        protected object _Reference = "";
        protected object _BrowseContext = null;
        protected bool _Again = false;
        protected bool _RecordValidated = false;

        /// <summary>La fenêtre (la fenêtre elle-même).</summary>
        public BrowseForm GetWindow()
        {
            return this;
        }

        /// <summary>Table des enregistrements supprimés.</summary>
        protected virtual string GetSQLTableName()
        {
            return "";
        }

        /// <summary>Instruction qui supprime l'enregistrement reference.</summary>
        protected virtual Instruction InstructionDelete(string reference, string Quarantaine)
        {
            return new RepGestionBase.Replication.InstructionDelete(GetSQLTableName(), reference);
        }

        /// <summary>Applique les réglages de confort de la fenêtre.</summary>
        public virtual void UpdateIU()
        {
            UpdateIU(UserConfort);
        }

        public virtual AvForm.VForm CreateRecordWindow(Form Parent)
        {
            if (Parent != null) Owner = Parent;
            return this;
        }

        public virtual void SetBrowseContext(object Data)
        {
            _BrowseContext = Data;
        }

        public virtual void SetAgainFlag(bool Value)
        {
            _Again = Value;
        }

        public virtual bool GetIfWantToBeRecalled()
        {
            return _Again;
        }

        public virtual bool GetIfRecordValidated()
        {
            return _RecordValidated;
        }

        public virtual object GetActiveReference()
        {
            return _Reference;
        }

        /// <summary>La fenêtre peut reprendre une saisie laissée en cours.</summary>
        public virtual bool GetCanGetBack()
        {
            return false;
        }

        /// <summary>Reprend la saisie laissée en cours.</summary>
        public virtual void InitGetBack()
        {
        }

        /// <summary>Ouvre la fenêtre sur la référence ("" en création).</summary>
        public virtual void LoadData(object Ref, bool Clone = false, string NamePluginsAddons = "")
        {
            _Reference = Clone ? "" : (Ref ?? "");
            if (!Visible && !IsDisposed) ShowOwned(Owner);
        }

        public virtual void DeleteData(object[] References, object[] Quarantaine)
        {
            Instructions instructions = new Instructions();
            for (int i = 0; i < References.Length; i++)
            {
                object q = (Quarantaine != null && i < Quarantaine.Length) ? Quarantaine[i] : null;
                Instruction ins = InstructionDelete(Convert.ToString(References[i]), Convert.ToString(q));
                if (ins != null) instructions.Add(ins);
            }
            if (instructions.Count == 0) return;
            using (ProgressTraitment t = new ProgressTraitment())
            {
                RepMessage reponse = SGBDM.SendToReplicateur(t, instructions);
                if (reponse.AnswerCode != RepAnswerStatus.Succeed)
                    throw new UEG_Exception(new InvalidOperationException(reponse.StrErr), (int)eGestionError.ERREUR_REPLICATEUR_IMPLEMENTATION, new object[] { });
            }
            _RecordValidated = true;
        }
    }
}
