using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace VReport.Etiquette
{
    /// <summary>
    /// Un champ d'étiquette : un nom de donnée (Libelle, Prix ...) ou un texte fixe entre accolades.
    /// </summary>
    public class EtiquetteField
    {
        public string FieldUID = "";

        public EtiquetteField()
        {
        }

        public EtiquetteField(string FieldUID)
        {
            this.FieldUID = FieldUID ?? "";
        }

        /// <summary>
        /// Le texte du champ pour les données d'un article (clés sans casse) ; "" pour un champ vidé
        /// ou une donnée absente.
        /// </summary>
        public string Rendre(IDictionary<string, string> Donnees)
        {
            if (FieldUID == "")
                return "";
            if (FieldUID.StartsWith("{") && FieldUID.EndsWith("}"))
                return FieldUID.Substring(1, FieldUID.Length - 2);
            foreach (KeyValuePair<string, string> d in Donnees)
                if (string.Equals(d.Key, FieldUID.Trim(), StringComparison.OrdinalIgnoreCase))
                    return d.Value ?? "";
            return "";
        }
    }

    /// <summary>
    /// Une étiquette : ses champs dans l'ordre d'impression.
    /// </summary>
    public class Etiquette
    {
        public List<EtiquetteField> Fields = new List<EtiquetteField>();

        /// <summary>Lit une définition : un champ par ligne, lignes vides écartées.</summary>
        public static Etiquette FromDefinition(string Definition)
        {
            Etiquette e = new Etiquette();
            foreach (string l in (Definition ?? "").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                if (l.Trim() != "")
                    e.Fields.Add(new EtiquetteField(l.Trim()));
            return e;
        }

        /// <summary>Le texte de l'étiquette d'un article : ses champs non vides, séparés par des blancs.</summary>
        public string Rendre(IDictionary<string, string> Donnees)
        {
            StringBuilder sb = new StringBuilder();
            foreach (EtiquetteField f in Fields)
            {
                string t = f.Rendre(Donnees);
                if (t == "")
                    continue;
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(t);
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// Un format d'étiquettes (table etiquette) : son libellé et ses étiquettes normale, de solde
    /// et de second solde.
    /// </summary>
    public class Etiquettes
    {
        public string Libelle = "";
        public Etiquette Normal = new Etiquette();
        public Etiquette Solde = new Etiquette();
        public Etiquette Solde2 = new Etiquette();

        /// <summary>
        /// Les colonnes que CreateFromSQLResult lit, dans son ordre (5 colonnes), préfixées de l'alias donné.
        /// </summary>
        public static string SqlFields(string Alias)
        {
            string a = string.IsNullOrEmpty(Alias) ? "" : Alias + ".";
            return string.Format("{0}libelle, {0}typeetiquette, {0}normal, {0}solde, {0}solde2", a);
        }

        /// <summary>
        /// Le format de la ligne courante d'un lecteur ouvert sur SqlFields ; null si la ligne n'en est
        /// pas un. Sans SoldeParDefaut, une étiquette de solde vide reste vide ; avec, elle reprend
        /// la normale (et la seconde, la première).
        /// </summary>
        public static Etiquettes CreateFromSQLResult(IDataReader Reader, bool SoldeParDefaut)
        {
            if (Reader == null || Reader.FieldCount < 5 || Reader.IsDBNull(2))
                return null;
            Etiquettes e = new Etiquettes();
            e.Libelle = Reader.IsDBNull(0) ? "" : Convert.ToString(Reader.GetValue(0)).Trim();
            e.Normal = Etiquette.FromDefinition(Convert.ToString(Reader.GetValue(2)));
            e.Solde = Etiquette.FromDefinition(Reader.IsDBNull(3) ? "" : Convert.ToString(Reader.GetValue(3)));
            e.Solde2 = Etiquette.FromDefinition(Reader.IsDBNull(4) ? "" : Convert.ToString(Reader.GetValue(4)));
            if (SoldeParDefaut)
            {
                if (e.Solde.Fields.Count == 0)
                    e.Solde = Etiquette.FromDefinition(Convert.ToString(Reader.GetValue(2)));
                if (e.Solde2.Fields.Count == 0)
                    e.Solde2 = Etiquette.FromDefinition(Reader.IsDBNull(3) || Convert.ToString(Reader.GetValue(3)).Trim() == "" ? Convert.ToString(Reader.GetValue(2)) : Convert.ToString(Reader.GetValue(3)));
            }
            return e;
        }
    }
}
