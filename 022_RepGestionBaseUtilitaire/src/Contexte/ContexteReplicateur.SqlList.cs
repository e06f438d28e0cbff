using System;
using System.Collections.Generic;
using RepGestionSQL;

namespace RepGestionBase
{
    public partial class ContexteReplicateur
    {
        /// <summary>La première colonne de chaque ligne lue, convertie en T (les NULL sont sautés).</summary>
        public List<T> SqlList<T>(string SQL)
        {
            List<T> liste = new List<T>();
            SQLReader(SQL, delegate(SQLReaderResult r)
            {
                if (!r.DataReader.IsDBNull(0))
                    liste.Add((T)Convert.ChangeType(r.DataReader.GetValue(0), typeof(T)));
            });
            return liste;
        }
    }
}
