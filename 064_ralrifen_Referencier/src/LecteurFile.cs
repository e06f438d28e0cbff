using System.Collections.Generic;
using System.Text;
using ralrifen_Referencier.Common;

namespace ralrifen_Referencier.Common
{
    /// <summary>Les séparateurs des fichiers échangés.</summary>
    public enum TSeparateur
    {
        /// <summary>« | »</summary>
        Pipe,
        /// <summary>« ; »</summary>
        pvrg,
        /// <summary>« ; »</summary>
        POINT_VIRGULE,
        /// <summary>Tabulation.</summary>
        Tab,
        /// <summary>« ; », les valeurs entre guillemets.</summary>
        DelimiteurDePoint_VG_AV
    }
}

namespace ralrifen_Referencier.EDI
{
    /// <summary>Lecture des lignes des fichiers échangés.</summary>
    public static class LecteurFile
    {
        /// <summary>
        /// Les valeurs de la ligne, coupée au séparateur ; une valeur entre guillemets perd ses guillemets
        /// et garde les séparateurs qu'elle contient (« "" » y vaut un guillemet).
        /// </summary>
        public static List<string> AvSplit(string Ligne, TSeparateur Separateur)
        {
            char sep = Separateur == TSeparateur.Pipe ? '|' : Separateur == TSeparateur.Tab ? '\t' : ';';
            List<string> res = new List<string>();
            StringBuilder v = new StringBuilder();
            bool entreGuillemets = false;
            string l = Ligne ?? "";
            for (int i = 0; i < l.Length; i++)
            {
                char c = l[i];
                if (entreGuillemets)
                {
                    if (c != '"') v.Append(c);
                    else if (i + 1 < l.Length && l[i + 1] == '"') v.Append(l[++i]);
                    else entreGuillemets = false;
                }
                else if (c == '"' && v.Length == 0) entreGuillemets = true;
                else if (c == sep)
                {
                    res.Add(v.ToString());
                    v.Clear();
                }
                else v.Append(c);
            }
            res.Add(v.ToString());
            return res;
        }
    }
}
