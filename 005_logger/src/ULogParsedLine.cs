/*
 * Converts between text log lines and their fields, and computes the chained signatures of AUDIT
 * lines. FormatBody joins the date, level, process and text with tabs, and the constructor splits
 * a line back into those same fields. Sign and Verify both hash the previous signature followed by
 * the UTF-8 body, so each AUDIT signature depends on the audit line before it.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace logger
{
    /// <summary>
    /// Une ligne de journal lue : "date TAB niveau TAB processus TAB texte [TAB signature]".
    /// </summary>
    public class ULogParsedLine
    {
        /// <summary>
        /// The same pattern is used for writing in FormatBody and for ParseExact, so a written date
        /// reads back to the millisecond.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public readonly string Line;
        public readonly int LineNumber;
        public readonly string Filename;
        public readonly DateTime Date;
        public readonly LogLevel Level;
        public readonly string Process;
        public readonly string Text;
        /// <summary>Partie signée de la ligne (sans la signature).</summary>
        public readonly string Body;
        /// <summary>Signature d'une ligne AUDIT (null sinon).</summary>
        public readonly byte[] Signature;
        /// <summary>Résultat de la vérification faite par ULog.ReadFile.</summary>
        public bool SignatureValide;

        public ULogParsedLine(string line, int lineNumber, string filename)
        {
            Line = line;
            LineNumber = lineNumber;
            Filename = filename;
            // The split is reliable because ULog.Write replaces tabs with spaces in the process
            // name and the text before the line is formatted.
            string[] parts = line.Split('\t');
            if (parts.Length < 4) throw new FormatException(line);
            Date = DateTime.ParseExact(parts[0], DateFormat, CultureInfo.InvariantCulture);
            // This reads back the enum name that FormatBody wrote through level's ToString.
            Level = (LogLevel)Enum.Parse(typeof(LogLevel), parts[1]);
            Process = parts[2];
            Text = parts[3];
            // Only the first four fields are rebuilt, so verification covers exactly the text that
            // was signed, without the signature.
            Body = string.Join("\t", parts, 0, 4);
            // An empty fifth field leaves Signature null, as on non-audit lines.
            if (parts.Length > 4 && parts[4].Length > 0) Signature = Convert.FromBase64String(parts[4]);
        }

        internal static string FormatBody(DateTime date, LogLevel level, string process, string text)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture) + "\t" + level + "\t" + process + "\t" + text;
        }

        /// <summary>
        /// With a 128-byte previous signature and a 40-byte body, the buffer is 168 bytes and the
        /// body starts at offset 128. For the first audit, previous is null and only the body is
        /// hashed.
        /// </summary>
        private static byte[] Hash(byte[] previous, string body)
        {
            byte[] b = Encoding.UTF8.GetBytes(body);
            byte[] all = new byte[(previous == null ? 0 : previous.Length) + b.Length];
            if (previous != null) Buffer.BlockCopy(previous, 0, all, 0, previous.Length);
            Buffer.BlockCopy(b, 0, all, all.Length - b.Length, b.Length);
            using (SHA1Managed sha = new SHA1Managed()) return sha.ComputeHash(all);
        }

        internal static byte[] Sign(AsymmetricAlgorithm key, byte[] previous, string body)
        {
            RSAPKCS1SignatureFormatter f = new RSAPKCS1SignatureFormatter(key);
            f.SetHashAlgorithm("SHA1");
            return f.CreateSignature(Hash(previous, body));
        }

        internal static bool Verify(AsymmetricAlgorithm key, byte[] previous, string body, byte[] signature)
        {
            RSAPKCS1SignatureDeformatter d = new RSAPKCS1SignatureDeformatter(key);
            d.SetHashAlgorithm("SHA1");
            return d.VerifySignature(Hash(previous, body), signature);
        }
    }
}
