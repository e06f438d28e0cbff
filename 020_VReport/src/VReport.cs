/*
 * Builds a text report in memory: a VReport holds a title, the filters shown under it and tables
 * created through AddTable, so each table shares the report's culture. Cells are turned into
 * strings as soon as a row or total is added, and each table remembers which columns received
 * numbers so those columns are right-aligned. ToText lays everything out in fixed-width columns
 * separated by two spaces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace VReport
{
    /// <summary>
    /// Un état construit : titre, filtres appliqués, puis des tableaux (colonnes, lignes, ligne de total).
    /// ToText le met en page en texte à colonnes alignées ; VReportPreview l'affiche et l'imprime.
    /// </summary>
    public partial class VReport
    {
        public string Titre = "";

        public CultureInfo Culture = CultureInfo.CurrentCulture;

        public List<FilterShowData> Filtres = new List<FilterShowData>();

        public List<VReportTable> Tables = new List<VReportTable>();

        public VReport(string Titre, CultureInfo Culture)
        {
            this.Titre = Titre ?? "";
            this.Culture = Culture ?? CultureInfo.CurrentCulture;
        }

        public VReportTable AddTable(string Titre, params string[] Colonnes)
        {
            // The table keeps this report to read Culture at each AddLigne or SetTotal, so a
            // culture changed later only affects cells added afterwards.
            VReportTable t = new VReportTable(this, Titre, Colonnes);
            Tables.Add(t);
            return t;
        }

        /// <summary>
        /// Le tableau de ce titre (null s'il manque).
        /// </summary>
        public VReportTable this[string Titre]
        {
            // Find returns the first table whose title matches exactly and case-sensitively, so
            // later tables with the same title are unreachable here.
            get { return Tables.Find(t => t.Titre == Titre); }
        }

        public string ToText()
        {
            StringBuilder s = new StringBuilder();
            s.AppendLine(Titre);
            // The rule has at least one '=' so an empty title still gets one.
            s.AppendLine(new string('=', Math.Max(Titre.Length, 1)));
            foreach (FilterShowData f in Filtres)
                s.AppendLine(f.Category + " : " + f.List);
            foreach (VReportTable t in Tables)
            {
                s.AppendLine();
                t.ToText(s);
            }
            return s.ToString();
        }
    }

    /// <summary>
    /// Un tableau d'un état. Les nombres sont écrits au format de la culture de l'état, alignés à droite.
    /// </summary>
    public class VReportTable
    {
        private readonly VReport _Report;

        public string Titre;

        public string[] Colonnes;

        public List<string[]> Lignes = new List<string[]>();

        /// <summary>
        /// Ligne de total (null sans total).
        /// </summary>
        public string[] Total;

        /// <summary>
        /// One flag per column, set the first time a number lands in that column and never reset,
        /// so the header, text cells and total of that column are right-aligned as well.
        /// </summary>
        private readonly List<bool> _Droite = new List<bool>();

        internal VReportTable(VReport Report, string Titre, string[] Colonnes)
        {
            _Report = Report;
            this.Titre = Titre ?? "";
            this.Colonnes = Colonnes;
            foreach (string c in Colonnes)
                _Droite.Add(false);
        }

        public string[] AddLigne(params object[] Valeurs)
        {
            string[] l = Texte(Valeurs);
            Lignes.Add(l);
            return l;
        }

        public void SetTotal(params object[] Valeurs)
        {
            Total = Texte(Valeurs);
        }

        private string[] Texte(object[] Valeurs)
        {
            string[] l = new string[Colonnes.Length];
            for (int i = 0; i < l.Length; i++)
            {
                // Values beyond the column count are ignored, and missing ones become empty cells.
                object v = i < Valeurs.Length ? Valeurs[i] : null;
                if (v is decimal || v is double || v is float)
                {
                    // Floating and decimal values get two decimals and group separators, e.g.
                    // 1234.5 in en-US gives "1,234.50".
                    l[i] = Convert.ToDecimal(v).ToString("N2", _Report.Culture);
                    _Droite[i] = true;
                }
                else if (v is int || v is long)
                {
                    l[i] = Convert.ToString(v, _Report.Culture);
                    _Droite[i] = true;
                }
                else if (v is DateTime)
                    l[i] = ((DateTime)v).ToString("d", _Report.Culture);
                else
                    l[i] = v == null || v is DBNull ? "" : Convert.ToString(v, _Report.Culture);
            }
            return l;
        }

        internal void ToText(StringBuilder s)
        {
            int[] larg = new int[Colonnes.Length];
            // The header and total are counted in a copy, so no cell is cut and Lignes is left
            // unchanged.
            List<string[]> toutes = new List<string[]>(Lignes);
            toutes.Add(Colonnes);
            if (Total != null)
                toutes.Add(Total);
            foreach (string[] l in toutes)
                for (int i = 0; i < larg.Length; i++)
                    larg[i] = Math.Max(larg[i], (l[i] ?? "").Length);

            if (Titre != "")
                s.AppendLine(Titre);
            s.AppendLine(Ligne(Colonnes, larg));
            int total = 0;
            // Each column counts its width plus the two-space gap, and the last gap is dropped:
            // widths 5 and 8 give 7 + 10 - 2 = 15, the full width of a line.
            foreach (int w in larg)
                total += w + 2;
            s.AppendLine(new string('-', Math.Max(total - 2, 1)));
            foreach (string[] l in Lignes)
                s.AppendLine(Ligne(l, larg));
            if (Total != null)
            {
                s.AppendLine(new string('-', Math.Max(total - 2, 1)));
                s.AppendLine(Ligne(Total, larg));
            }
        }

        private string Ligne(string[] l, int[] larg)
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < larg.Length; i++)
            {
                if (i > 0)
                    s.Append("  ");
                string v = l[i] ?? "";
                s.Append(_Droite[i] ? v.PadLeft(larg[i]) : v.PadRight(larg[i]));
            }
            // TrimEnd drops the padding of a left-aligned last column.
            return s.ToString().TrimEnd();
        }
    }

    /// <summary>
    /// Ce que l'impression des états demande à un état : se construire (lectures comprises) dans une culture.
    /// </summary>
    public interface IVReportBuilder
    {
        VReport Build(CultureInfo Culture);
    }
}
