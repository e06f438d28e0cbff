/*
 * Adds block sends to ContexteReplicateur, plus overloads taking a priority and a work type that
 * only forward to the plain sends. Each block goes through the single-batch SendToReplicateur, so
 * blocks join the open transaction if there is one. LecteurLigne wraps the row reader given to
 * SQLReader callbacks: navigation and raw access pass through, and typed reads convert the value,
 * turning NULL into null, 0, false or DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using RepGestionBase.Replication;

namespace RepGestionBase
{
    public partial class ContexteReplicateur
    {
        /// <summary>
        /// Journalise le traitement sous ce nom jusqu'au Dispose (les options d'affichage ne changent rien ici).
        /// </summary>
        public IDisposable UseLog(string Name, params bool[] Options)
        {
            // Only Name reaches the logger; Options are dropped.
            return _ProgressTraitment.UseLog(Name);
        }

        /// <summary>
        /// Envoie les instructions par blocs de Bloc (dans la transaction ouverte s'il y en a une).
        /// </summary>
        public NoReturns SendToReplicateur(int Bloc, Instructions Instructions)
        {
            NoReturns r = new NoReturns();
            // A zero or negative size means one block holding everything; Math.Max keeps it at
            // least 1 so the loop advances, and an empty list returns an empty NoReturns.
            if (Bloc <= 0)
                Bloc = Math.Max(Instructions.Count, 1);
            // Blocks go in order, the last one shorter: 5 instructions with Bloc 2 give sends of
            // 2, 2 and 1.
            for (int i = 0; i < Instructions.Count; i += Bloc)
                r.Add(SendToReplicateur(new Instructions(Instructions.GetRange(i, Math.Min(Bloc, Instructions.Count - i)))));
            return r;
        }

        /// <summary>
        /// Même envoi ; la priorité et le genre de travail ordonnaient la file vers les autres sites, non reconstruite.
        /// </summary>
        public NoReturns SendToReplicateur(int Bloc, Instructions Instructions, Enum Priorite, Enum TypeTravail)
        {
            // Priorite and TypeTravail are not used.
            return SendToReplicateur(Bloc, Instructions);
        }

        public NoReturns SendToReplicateur(Instructions Instructions, Enum Priorite, Enum TypeTravail)
        {
            return SendToReplicateur(Instructions);
        }

        public NoReturns SendToReplicateur(Instruction Instruction, Enum Priorite, Enum TypeTravail)
        {
            return SendToReplicateur(Instruction);
        }
    }

    /// <summary>
    /// Lecteur d'une ligne tel que les traitements le lisent : NULL se lit null (texte) ou 0, et chaque
    /// valeur se convertit au type demandé (un numéro se lit en texte).
    /// </summary>
    public class LecteurLigne : IDataReader
    {
        private readonly IDataReader _R;

        public LecteurLigne(IDataReader Reader)
        {
            _R = Reader;
        }

        private object V(int i)
        {
            object v = _R.GetValue(i);
            // DBNull becomes null so each typed getter can choose its default with ??.
            return v is DBNull ? null : v;
        }

        public string GetString(int i)
        {
            object v = V(i);
            return v == null ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Numeric getters convert whatever the column holds with the invariant culture, so text
        /// "12" reads as 12.
        /// </summary>
        public int GetInt32(int i) { return Convert.ToInt32(V(i) ?? 0, CultureInfo.InvariantCulture); }
        public long GetInt64(int i) { return Convert.ToInt64(V(i) ?? 0, CultureInfo.InvariantCulture); }
        public short GetInt16(int i) { return Convert.ToInt16(V(i) ?? 0, CultureInfo.InvariantCulture); }
        public decimal GetDecimal(int i) { return Convert.ToDecimal(V(i) ?? 0, CultureInfo.InvariantCulture); }
        public double GetDouble(int i) { return Convert.ToDouble(V(i) ?? 0, CultureInfo.InvariantCulture); }
        public float GetFloat(int i) { return Convert.ToSingle(V(i) ?? 0, CultureInfo.InvariantCulture); }
        public bool GetBoolean(int i)
        {
            object v = V(i);
            if (v == null) return false;
            // Text is true only for "1", "t" or any casing of "true"; any other string reads
            // false, while other values go through Convert.ToBoolean, where a nonzero number is
            // true.
            if (v is string s) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "t";
            return Convert.ToBoolean(v, CultureInfo.InvariantCulture);
        }
        public DateTime GetDateTime(int i) { return Convert.ToDateTime(V(i) ?? DateTime.MinValue, CultureInfo.InvariantCulture); }
        /// <summary>
        /// GetValue and IsDBNull pass through, so callers can still tell NULL from 0.
        /// </summary>
        public object GetValue(int i) { return _R.GetValue(i); }
        public bool IsDBNull(int i) { return _R.IsDBNull(i); }
        public int GetOrdinal(string name) { return _R.GetOrdinal(name); }
        public string GetName(int i) { return _R.GetName(i); }
        public int FieldCount { get { return _R.FieldCount; } }
        public object this[int i] { get { return _R[i]; } }
        public object this[string name] { get { return _R[name]; } }
        /// <summary>
        /// Read moves the wrapped reader itself, so both stay on the same row.
        /// </summary>
        public bool Read() { return _R.Read(); }
        public bool NextResult() { return _R.NextResult(); }
        public void Close() { _R.Close(); }
        public void Dispose() { _R.Dispose(); }
        public int Depth { get { return _R.Depth; } }
        public bool IsClosed { get { return _R.IsClosed; } }
        public int RecordsAffected { get { return _R.RecordsAffected; } }
        public DataTable GetSchemaTable() { return _R.GetSchemaTable(); }
        /// <summary>
        /// No culture is given here, so text is parsed with the current culture.
        /// </summary>
        public byte GetByte(int i) { return Convert.ToByte(V(i) ?? 0); }
        public long GetBytes(int i, long o, byte[] b, int bo, int l) { return _R.GetBytes(i, o, b, bo, l); }
        public char GetChar(int i) { return _R.GetChar(i); }
        public long GetChars(int i, long o, char[] b, int bo, int l) { return _R.GetChars(i, o, b, bo, l); }
        public IDataReader GetData(int i) { return _R.GetData(i); }
        public string GetDataTypeName(int i) { return _R.GetDataTypeName(i); }
        public Type GetFieldType(int i) { return _R.GetFieldType(i); }
        public Guid GetGuid(int i) { return _R.GetGuid(i); }
        public int GetValues(object[] values) { return _R.GetValues(values); }
    }
}
