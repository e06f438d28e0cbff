using System;
using System.Collections.Generic;
using System.Globalization;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Une colonne et sa valeur dans une instruction ("%nil%" = NULL).
    /// </summary>
    [Serializable]
    public class Field
    {
        public const string Nil = "%nil%";

        public string Name;
        public object Value;

        public Field()
        {
        }

        public Field(string Name, object Value)
        {
            this.Name = Name;
            this.Value = Value;
        }

        /// <summary>
        /// Nom de la colonne en minuscules.
        /// </summary>
        public string Colonne
        {
            get { return Name.ToLowerInvariant(); }
        }

        /// <summary>
        /// La valeur sous forme de texte SQL (invariant), null pour NULL.
        /// </summary>
        public string ValeurSQL()
        {
            return ValeurSQL(Value);
        }

        public static string ValeurSQL(object Value)
        {
            if (Value == null || Value is DBNull)
                return null;
            if (Value is string s)
                return s == Nil ? null : s;
            if (Value is bool b)
                return b ? "true" : "false";
            if (Value is DateTime d)
                return d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture);
            if (Value is Enum)
                return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture);
            if (Value is IFormattable f)
                return f.ToString(null, CultureInfo.InvariantCulture);
            return Value.ToString();
        }

        public override string ToString()
        {
            return Name + "=" + ValeurSQL();
        }
    }

    /// <summary>
    /// Liste de champs, recherche par nom sans tenir compte de la casse.
    /// </summary>
    [Serializable]
    public class Fields : List<Field>
    {
        public Fields()
        {
        }

        public Fields(IEnumerable<Field> Fields)
        {
            if (Fields != null)
                AddRange(Fields);
        }

        public Field ReturnObject(string Name)
        {
            return Find(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Remplace la valeur du champ, ou l'ajoute.
        /// </summary>
        public void SetValue(string Name, object Value)
        {
            Field f = ReturnObject(Name);
            if (f == null)
                Add(new Field(Name, Value));
            else
                f.Value = Value;
        }
    }
}
