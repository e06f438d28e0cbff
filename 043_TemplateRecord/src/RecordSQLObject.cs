/*
 * Edits one row of GetSQLTableName(). When an existing reference is opened, the key condition is
 * appended to SqlSelect, the first returned row is read as text and handed to ReceiptSQLData. Save
 * asks InstructionAdd or InstructionUpdate for one instruction, sends it through a
 * ContexteFrontEnd, and on creation takes the internal number the replicator returns as the new
 * reference. Delete gathers one InstructionDelete per reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DesignProgress;
using LienSGBDM;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepCommon;
using TemplateObjet;

namespace TemplateRecord
{
    /// <summary>
    /// Saisie d'une ligne d'une table (GetSQLTableName) : lue par SqlSelect (colonnes, la clé de
    /// la table en condition) et passée en texte à ReceiptSQLData ; écrite par l'instruction
    /// d'InstructionAdd (création) ou d'InstructionUpdate, supprimée par celle d'InstructionDelete.
    /// </summary>
    public class RecordSQLObject : RecordObjectControl
    {
        private Instruction _Instruction;

        /// <summary>Colonnes lues (« SELECT ... FROM ... ») ; la condition sur la clé est ajoutée.</summary>
        public string SqlSelect { get; set; } = "";

        /// <summary>Magasins où l'écriture est envoyée (aucun : tous).</summary>
        public virtual string[] No_Magasins
        {
            get { return new string[0]; }
        }

        /// <summary>Les valeurs lues, en texte, dans l'ordre des colonnes de SqlSelect.</summary>
        protected virtual void ReceiptSQLData(string[] SqlData)
        {
        }

        /// <summary>Lecture complémentaire, dans le traitement de lecture (aussi en création).</summary>
        protected virtual void ThreadLecture_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
        }

        /// <summary>
        /// A null instruction makes WritingData return without sending anything.
        /// </summary>
        protected virtual Instruction InstructionAdd()
        {
            return null;
        }

        protected virtual Instruction InstructionUpdate(string reference)
        {
            return null;
        }

        /// <summary>
        /// A null return leaves that reference out of the deletion batch.
        /// </summary>
        protected virtual Instruction InstructionDelete(string reference, string Quarantaine)
        {
            return null;
        }

        protected override void OnOpeningCreation()
        {
            base.OnOpeningCreation();
            // LoadingData is not called in creation, so the extra reading gets its own progress
            // treatment here.
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += ThreadLecture_TraitmentProc;
                t.Execute(null);
            }
        }

        protected override object LoadingData(Traitment ReadingTraitment)
        {
            // Stats is passed only when the treatment is a ProgressTraitment, otherwise null.
            ThreadLecture_TraitmentProc(ReadingTraitment, (ReadingTraitment as ProgressTraitment) == null ? null : ((ProgressTraitment)ReadingTraitment).Stats);
            if (string.IsNullOrEmpty(SqlSelect)) return null;
            string table = GetSQLTableName();
            // For example, with SqlSelect "SELECT a FROM article", table "article" and reference
            // O'B, the query ends "WHERE article.no_article = 'O''B'". If SqlSelect already
            // contains " WHERE " (case-insensitive), " AND " is used instead.
            string sql = SqlSelect + (SqlSelect.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase) >= 0 ? " AND " : " WHERE ")
                + table + ".no_" + table + " = '" + Convert.ToString(_Reference).Replace("'", "''") + "'";
            string[] valeurs = null;
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, sql);
            r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Resultat)
            {
                IDataReader rd = Resultat.DataReader;
                // Only the first row is read. With no row, valeurs stays null and DataLoaded skips
                // ReceiptSQLData.
                if (!rd.Read()) return;
                valeurs = new string[rd.FieldCount];
                for (int i = 0; i < rd.FieldCount; i++)
                {
                    object v = rd.GetValue(i);
                    // DBNull becomes "", DateTime uses the SQL date format, and other values use
                    // the invariant culture, so 1.5 keeps its dot.
                    valeurs[i] = v is DBNull ? "" : v is DateTime ? StringSQL.FormatSQLDateTime((DateTime)v) : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                }
            };
            r.Execute(ReadingTraitment);
            return valeurs;
        }

        protected override void DataLoaded(object LoadedData)
        {
            base.DataLoaded(LoadedData);
            if (LoadedData is string[]) ReceiptSQLData((string[])LoadedData);
        }

        protected override object PrepareSaving(ref bool Cancel)
        {
            // Save calls this before WritingData, so the choice follows the mode that LoadData
            // set.
            _Instruction = IsInCreation ? InstructionAdd() : InstructionUpdate(Convert.ToString(_Reference));
            return _Instruction;
        }

        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            Instruction ins = Data as Instruction;
            if (ins == null) return;
            Instructions l = new Instructions();
            l.Add(ins);
            using (ContexteFrontEnd c = new ContexteFrontEnd(WritingTraitment))
            {
                NoReturns n = c.SendToReplicateur(l);
                // On creation the window's reference becomes the returned internal number of this
                // table. It stays unchanged if none is returned.
                if (IsInCreation && n != null)
                {
                    string no = n.ReturnNo_Interne(GetSQLTableName());
                    if (!string.IsNullOrEmpty(no)) _Reference = no;
                }
            }
        }

        protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
        {
            Instructions l = new Instructions();
            for (int i = 0; i < reference.Length; i++)
            {
                // References without a matching quarantine mark get "".
                Instruction ins = InstructionDelete(Convert.ToString(reference[i]), Quarantaine != null && i < Quarantaine.Length ? Convert.ToString(Quarantaine[i]) : "");
                if (ins != null) l.Add(ins);
            }
            if (l.Count == 0) return;
            using (ContexteFrontEnd c = new ContexteFrontEnd(DeleteTraitment))
            {
                c.SendToReplicateur(l);
            }
        }
    }
}
