using System;
using System.Collections.Generic;
using RepCommon;
using System.Text;
using System.IO;

namespace norreTra
{
    /// <summary>
    /// Champ Sql
    /// </summary>
    public class SageSqlField
    {
        // Liste des champs sql
        private List<string> _Fields = new List<string>();

        /// <summary>
        /// Champs Sql
        /// </summary>
        public string[] Fields
        {
            get
            {
                return _Fields.ToArray();
            }
        }

        // Longueur maximale du champ
        public int MaxLength = 0;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="SqlFields">Noms des champs Sql</param>
        public SageSqlField(params string[] SqlFields)
        {
            _Fields.AddRange(SqlFields);
        }

        /// <summary>
        /// Ecrit un champ dans le stream
        /// </summary>
        /// <param name="Sw">Stream Writer</param>
        /// <param name="Values">Liste des valeurs</param>
        /// <returns>Champ non nul</returns>
        public virtual bool WriteField(StreamWriter Sw, List<string> Values)
        {
            // The values are joined into one output line; a null value is skipped and does not add
            // a separator.
            bool Assign = true;
            bool NonNull = false;

            StringBuilder Line = new StringBuilder();

            foreach (string Elem in Values)
            {
                if (Elem == null) continue;
                // An empty value is not null, so it still adds a space separator; "a", "", "b"
                // gives "a  b".
                if (!Assign) Line.Append(" "); else Assign = false;
                Line.Append(Elem.Trim());
                // Returns true when at least one value is non-empty; callers use this to detect a
                // missing mandatory field.
                if (Elem != null && Elem != "") NonNull = true;
            }

            // Cut after trimming and joining, so the length limit covers the separators as well.
            if (MaxLength > 0 && Line.Length > MaxLength)
                Sw.WriteLine(Line.ToString(0, MaxLength));
            else
                Sw.WriteLine(Line.ToString());

            return NonNull;
        }
    }

    /// <summary>
    /// Champ Sql Date
    /// </summary>
    public class SageDateSqlField : SageSqlField
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="Fields">Noms des champs Sql</param>
        public SageDateSqlField(params string[] Fields)
            : base(Fields)
        { 
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public override bool WriteField(StreamWriter Sw, List<string> Values)
        {
            if (Values.Count > 0)
            {
                List<string> NewValues = new List<string>();
                // Only the first column is used; a value that cannot be parsed depends on
                // StringSQL.FromSQLDateTime.
                DateTime Dt = StringSQL.FromSQLDateTime(Values[0]);
                Dt = Dt.Date;
                // Two-digit year without separators; for example, 5 March 2024 becomes 050324.
                string Str = Dt.ToString("ddMMyy");

                NewValues.Add(Str);
                return base.WriteField(Sw, NewValues);
            }
            else return base.WriteField(Sw, Values);
        }
    }

    /// <summary>
    /// Champ Sql obligatoire
    /// </summary>
    public class SageMandatorySqlField : SageSqlField
    {
        // Erreur
        private string _Error = "";

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="Error">Erreur si la valeur n'est pas trouvée</param>
        /// <param name="Fields">Noms des champs Sql</param>
        public SageMandatorySqlField(string Error, params string[] Fields)
            : base(Fields)
        {
            _Error = Error;
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public override bool WriteField(StreamWriter Sw, List<string> Values)
        {
            // The line is written before the check, so the output already has a partial record
            // when the exception is thrown.
            bool NonNull = base.WriteField(Sw, Values);
            if (!NonNull) throw new ArgumentException(_Error);
            return NonNull;
        }
    }
}
