/*
 * Wraps another IDataReader and forwards every call to it, except the typed getters for string,
 * integer, decimal, floating-point, boolean and DateTime values. Those go through Lire, which
 * turns DBNull into the type's default and converts the stored value into the requested type using
 * the invariant culture.
 */
using System;
using System.Data;
using System.Globalization;

namespace RepGestionSQL
{
    /// <summary>
    /// Le lecteur passé aux DatasTraitment : celui de Npgsql, mais qui convertit la valeur quand le code la lit
    /// sous un autre type que celui de la colonne (les clés bigint lues par GetString, par exemple) ; NULL se lit comme la valeur par défaut du type.
    /// </summary>
    internal sealed class LecteurConverti : IDataReader
    {
        private readonly IDataReader _Lecteur;

        public LecteurConverti(IDataReader Lecteur)
        {
            _Lecteur = Lecteur;
        }

        /// <summary>
        /// Worked example: a bigint column holding 42 and read with GetString comes back as a long.
        /// That is not a string, so ChangeType produces "42".
        /// </summary>
        private T Lire<T>(int i)
        {
            object v = _Lecteur.GetValue(i);
            // NULL reads as null for string, 0 for numbers and false for bool, so callers cannot
            // tell NULL from zero here; IsDBNull still reports it.
            if (v is DBNull) return default(T);
            // Une date lue en texte s'écrit comme PostgreSQL l'écrit (année d'abord), que StringSQL.FromSQLDateTime relit.
            if (v is DateTime && typeof(T) == typeof(string)) return (T)(object)((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.FFFFFF", CultureInfo.InvariantCulture);
            // A value that cannot be converted makes ChangeType throw, for example "abc" read as
            // int. The invariant culture means "1.5" parses with a dot whatever the machine's
            // locale.
            return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
        }

        public string GetString(int i) { return Lire<string>(i); }
        public int GetInt32(int i) { return Lire<int>(i); }
        public long GetInt64(int i) { return Lire<long>(i); }
        public short GetInt16(int i) { return Lire<short>(i); }
        public decimal GetDecimal(int i) { return Lire<decimal>(i); }
        public double GetDouble(int i) { return Lire<double>(i); }
        public float GetFloat(int i) { return Lire<float>(i); }
        public bool GetBoolean(int i) { return Lire<bool>(i); }

        /// <summary>
        /// The indexers and GetValue return the raw value unconverted, with DBNull left as DBNull.
        /// </summary>
        public object this[int i] { get { return _Lecteur[i]; } }
        public object this[string name] { get { return _Lecteur[name]; } }
        public int Depth { get { return _Lecteur.Depth; } }
        public bool IsClosed { get { return _Lecteur.IsClosed; } }
        public int RecordsAffected { get { return _Lecteur.RecordsAffected; } }
        public int FieldCount { get { return _Lecteur.FieldCount; } }
        public void Close() { _Lecteur.Close(); }
        public void Dispose() { _Lecteur.Dispose(); }
        public DataTable GetSchemaTable() { return _Lecteur.GetSchemaTable(); }
        public bool NextResult() { return _Lecteur.NextResult(); }
        public bool Read() { return _Lecteur.Read(); }
        /// <summary>
        /// GetByte, GetChar, GetGuid and the byte or char buffer reads are not converted; they
        /// behave as the wrapped reader does.
        /// </summary>
        public byte GetByte(int i) { return _Lecteur.GetByte(i); }
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length) { return _Lecteur.GetBytes(i, fieldOffset, buffer, bufferoffset, length); }
        public char GetChar(int i) { return _Lecteur.GetChar(i); }
        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length) { return _Lecteur.GetChars(i, fieldoffset, buffer, bufferoffset, length); }
        public IDataReader GetData(int i) { return _Lecteur.GetData(i); }
        public string GetDataTypeName(int i) { return _Lecteur.GetDataTypeName(i); }
        public DateTime GetDateTime(int i) { return Lire<DateTime>(i); }
        public Type GetFieldType(int i) { return _Lecteur.GetFieldType(i); }
        public Guid GetGuid(int i) { return _Lecteur.GetGuid(i); }
        public string GetName(int i) { return _Lecteur.GetName(i); }
        public int GetOrdinal(string name) { return _Lecteur.GetOrdinal(name); }
        public object GetValue(int i) { return _Lecteur.GetValue(i); }
        public int GetValues(object[] values) { return _Lecteur.GetValues(values); }
        public bool IsDBNull(int i) { return _Lecteur.IsDBNull(i); }
    }
}
