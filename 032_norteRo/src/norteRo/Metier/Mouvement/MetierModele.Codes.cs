using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RepCommon.TInstruction;
using RepGestionBase;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierModele
    {
        public partial class CritMod
        {
            /// <summary>L'article se vend aussi en vrac (hors de sa grille de colis).</summary>
            public bool Vrac
            {
                get
                {
                    object v = _CritMod["vrac"];
                    return v != null && !(v is DBNull) && Convert.ToString(v) != "" && Convert.ToBoolean(v);
                }
            }
        }

        /// <summary>
        /// Les codes barres du type Type des articles enregistrés du modèle (Quarantaine : aussi
        /// ceux en quarantaine) ; Creation : chaque taille d'article sans code y prend une place
        /// vide à saisir.
        /// </summary>
        public MetierGencod AddGencod(ContexteMetier Contexte, bool Creation, bool Quarantaine, TTypeDeCode Type)
        {
            MetierGencod g = new MetierGencod(Type);
            List<long> critmods = GetCritMods().Where(c => c.No_CritMod.HasValue).Select(c => c.No_CritMod.Value).ToList();
            if (critmods.Count == 0) return g;
            using (IDbCommand cmd = Contexte.SqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT cc.no_critmod, cc.no_libtaille, co.no_code, co.code FROM critcode AS cc JOIN code AS co ON (co.no_code = cc.no_code) "
                    + "WHERE cc.no_critmod IN (" + string.Join(", ", critmods.Select(c => c.ToString()).ToArray()) + ") AND co.type = @t"
                    + (Quarantaine ? "" : " AND COALESCE(co.quarantaine, 0) = 0") + " ORDER BY cc.no_critmod, cc.no_libtaille, co.no_code";
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "@t";
                p.Value = (int)Type;
                cmd.Parameters.Add(p);
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                        g.Codes.Add(new MetierGencod.Gencod
                        {
                            No_CritMod = Convert.ToInt64(r.GetValue(0)),
                            No_LibTaille = r.IsDBNull(1) ? (long?)null : Convert.ToInt64(r.GetValue(1)),
                            No_Code = Convert.ToInt64(r.GetValue(2)),
                            Code = r.IsDBNull(3) ? "" : Convert.ToString(r.GetValue(3))
                        });
                }
            }
            if (Creation)
            {
                foreach (long c in critmods)
                    foreach (Taille t in _Tailles.Where(x => x.IsLibelle))
                        if (!g.Codes.Any(x => x.No_CritMod == c && x.No_LibTaille == t.No_LibTaille))
                            g.Codes.Add(new MetierGencod.Gencod { No_CritMod = c, No_LibTaille = t.No_LibTaille, Code = "" });
            }
            return g;
        }
    }

    /// <summary>Les codes barres d'un type des articles d'un modèle (tables code, critcode).</summary>
    public class MetierGencod
    {
        /// <summary>Un code : l'article et la taille qu'il désigne.</summary>
        public class Gencod
        {
            public long No_CritMod;
            public long? No_LibTaille;
            /// <summary>Null pour une place à saisir.</summary>
            public long? No_Code;
            public string Code = "";
        }

        public readonly TTypeDeCode Type;
        public readonly List<Gencod> Codes = new List<Gencod>();

        public MetierGencod(TTypeDeCode Type)
        {
            this.Type = Type;
        }
    }
}
