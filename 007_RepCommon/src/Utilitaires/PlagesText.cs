using System.Collections.Generic;
using System.Text;

namespace RepCommon.Utilitaires
{
    /// <summary>
    /// Rassemble des codes numériques et les écrit en plages: 1, 2, 3, 5, 7, 8 donnent "1-3, 5, 7-8".
    /// </summary>
    public class PlagesText
    {
        private readonly SortedSet<long> _Codes = new SortedSet<long>();

        /// <summary>
        /// Ajoute un code (un code déjà présent ne compte qu'une fois).
        /// </summary>
        public void AddCode(long Code)
        {
            _Codes.Add(Code);
        }

        /// <summary>
        /// Oublie les codes ajoutés.
        /// </summary>
        public void Clear()
        {
            _Codes.Clear();
        }

        /// <summary>
        /// Les codes ajoutés, en plages croissantes ("" sans code).
        /// </summary>
        public string Plage
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                long Debut = 0, Fin = 0;
                bool Ouverte = false;
                foreach (long c in _Codes)
                {
                    if (Ouverte && c == Fin + 1)
                    {
                        Fin = c;
                        continue;
                    }
                    if (Ouverte) Ecrire(sb, Debut, Fin);
                    Debut = Fin = c;
                    Ouverte = true;
                }
                if (Ouverte) Ecrire(sb, Debut, Fin);
                return sb.ToString();
            }
        }

        private static void Ecrire(StringBuilder sb, long Debut, long Fin)
        {
            if (sb.Length > 0) sb.Append(", ");
            sb.Append(Debut);
            if (Fin != Debut) sb.Append('-').Append(Fin);
        }
    }
}
