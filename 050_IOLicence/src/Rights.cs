using System;
using System.Collections.Generic;

namespace IOLicence
{
    /// <summary>
    /// Les droits d'un profil. Sous forme de texte (colonne rights de la table profil) : les noms de code des
    /// droits séparés par des « ; », des « , » ou des blancs ; « * » donne tous les droits.
    /// </summary>
    public class Rights
    {
        private readonly HashSet<CSTRights> _Droits = new HashSet<CSTRights>();

        public Rights(params CSTRights[] Droits)
        {
            foreach (CSTRights d in Droits)
                if (d != null && d != CSTRights.Aucun) _Droits.Add(d);
        }

        /// <summary>
        /// Lit les droits d'un profil. Un nom inconnu lève une exception quand Strict est vrai, sinon il est ignoré.
        /// </summary>
        public static Rights FromString(string Texte, bool Strict)
        {
            Rights r = new Rights();
            if (string.IsNullOrEmpty(Texte)) return r;
            foreach (string code in Texte.Split(new char[] { ';', ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (code == "*")
                {
                    foreach (CSTRights d in CSTRights.Tous()) r._Droits.Add(d);
                    continue;
                }
                CSTRights droit = CSTRights.FromCode(code);
                if (droit == null)
                {
                    if (Strict) throw new ArgumentException("Droit inconnu : " + code);
                    continue;
                }
                if (droit != CSTRights.Aucun) r._Droits.Add(droit);
            }
            return r;
        }

        /// <summary>Vrai si le profil a chacun de ces droits (<see cref="CSTRights.Aucun"/> est toujours acquis).</summary>
        public bool ContainsAll(params CSTRights[] Droits)
        {
            foreach (CSTRights d in Droits)
                if (d != CSTRights.Aucun && !_Droits.Contains(d)) return false;
            return true;
        }

        /// <summary>Vrai si le profil a au moins un de ces droits.</summary>
        public bool ContainsAtLeastOne(params CSTRights[] Droits)
        {
            foreach (CSTRights d in Droits)
                if (d == CSTRights.Aucun || _Droits.Contains(d)) return true;
            return false;
        }

        /// <summary>Les noms de code des droits, séparés par des « ; ».</summary>
        public override string ToString()
        {
            List<string> codes = new List<string>();
            foreach (CSTRights d in _Droits) codes.Add(d.Code);
            codes.Sort(StringComparer.Ordinal);
            return string.Join(";", codes.ToArray());
        }
    }
}
