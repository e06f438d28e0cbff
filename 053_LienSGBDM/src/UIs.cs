/*
 * FileSchema reads a column's maximum length, precision and scale from information_schema for the
 * current schema. It caches the result per table and column in a static dictionary shared by every
 * instance. SchemaNumericUpDown and SchemaTextBox call Colonne when their control is created and
 * only tighten the limits they already have. In design mode, or when a name is missing or the
 * lookup fails, the result is three nulls, so no limit is applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using RepGestionSQL;

namespace LienSGBDM.UIs
{
    /// <summary>
    /// Table dont des zones de saisie prennent les limites de leurs colonnes (longueur, précision)
    /// dans le schéma de la base.
    /// </summary>
    public class FileSchema : Component
    {
        /// <summary>
        /// The key is "table.champ", compared without regard to case. Entries are never removed, so
        /// a later schema change is not seen by this process.
        /// </summary>
        private static readonly Dictionary<string, object[]> _Cache = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);

        public FileSchema()
        {
        }

        public FileSchema(IContainer Container)
            : this()
        {
            if (Container != null) Container.Add(this);
        }

        /// <summary>Nom de la table.</summary>
        public string Table { get; set; } = "";

        /// <summary>
        /// Longueur maximale, précision et échelle de la colonne (null chacune quand le schéma ne
        /// les donne pas ; tout null quand la colonne ou la base manquent).
        /// </summary>
        public object[] Colonne(string Champ)
        {
            // This early return is not cached, so a later call with names set still queries the
            // base.
            if (string.IsNullOrEmpty(Table) || string.IsNullOrEmpty(Champ) || Parametre.Params.DesignMode) return new object[3];
            string cle = Table + "." + Champ;
            lock (_Cache)
            {
                object[] r;
                // A hit can also be an all-null entry left by a failed lookup.
                if (_Cache.TryGetValue(cle, out r)) return r;
                r = new object[3];
                try
                {
                    ISqlConnectionsPool pool = SGBDM.ListeConnexions;
                    IDbConnection c = pool.GetConnection();
                    try
                    {
                        using (IDbCommand cmd = c.CreateCommand())
                        {
                            cmd.CommandText = "SELECT character_maximum_length, numeric_precision, numeric_scale FROM information_schema.columns "
                                + "WHERE table_name = @t AND column_name = @c AND table_schema = current_schema()";
                            // Both names are compared in lowercase, so a column stored with
                            // capitals is not found and gets no limits.
                            Param(cmd, "@t", Table.ToLowerInvariant());
                            Param(cmd, "@c", Champ.ToLowerInvariant());
                            using (IDataReader rd = cmd.ExecuteReader())
                            {
                                if (rd.Read())
                                    for (int i = 0; i < 3; i++) r[i] = rd.IsDBNull(i) ? null : (object)Convert.ToInt32(rd.GetValue(i));
                            }
                        }
                    }
                    finally
                    {
                        // The connection goes back to the pool even when the query throws.
                        pool.ReleaseConnection(c);
                    }
                }
                catch (Exception)
                {
                    // Sans base : pas de limite.
                }
                // The result is stored even after an exception, so a failed lookup is not retried.
                _Cache[cle] = r;
                return r;
            }
        }

        private static void Param(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }

    /// <summary>Zone numérique limitée par la colonne Champs de la table de FileSchema.</summary>
    public partial class SchemaNumericUpDown : VegaControl.VNumericUpDown
    {
        public SchemaNumericUpDown()
        {
            // These wide defaults stand until OnCreateControl narrows them from the schema.
            Maximum = decimal.MaxValue;
            Minimum = decimal.MinValue;
            DecimalPlaces = 2;
        }

        public FileSchema FileSchema { get; set; }
        public string Champs { get; set; } = "";

        public double ValueDouble
        {
            get { return (double)Value; }
            // The value is clamped to the current bounds. A double outside decimal range throws on
            // the cast before any clamping.
            set { Value = Math.Max(Minimum, Math.Min(Maximum, (decimal)value)); }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (FileSchema == null) return;
            object[] c = FileSchema.Colonne(Champs);
            if (c[1] == null) return;
            int precision = (int)c[1], echelle = c[2] == null ? 0 : (int)c[2];
            // A decimal holds at most 28 to 29 digits, so a precision that is zero, negative or
            // above 28 leaves the defaults.
            if (precision <= 0 || precision > 28) return;
            DecimalPlaces = Math.Min(echelle, 10);
            // For precision 5 and scale 2: 10^3 - 10^-2 = 999.99, so the range becomes -999.99 to
            // 999.99.
            decimal max = (decimal)Math.Pow(10, precision - echelle) - (decimal)Math.Pow(10, -echelle);
            // Bounds are only narrowed, never widened, so tighter limits set before creation are
            // kept.
            if (Maximum > max) Maximum = max;
            if (Minimum < -max) Minimum = -max;
        }
    }

    /// <summary>Zone de texte limitée à la longueur de la colonne Champs de la table de FileSchema.</summary>
    public class SchemaTextBox : VegaControl.VTextBox
    {
        /// <summary>Casse imposée au texte.</summary>
        public enum TAffichage
        {
            Normal,
            Majuscule,
            Minuscule
        }

        private TAffichage _Affichage = TAffichage.Normal;

        public FileSchema FileSchema { get; set; }
        public string Champs { get; set; } = "";

        public TAffichage Affichage
        {
            get { return _Affichage; }
            set
            {
                _Affichage = value;
                CharacterCasing = value == TAffichage.Majuscule ? CharacterCasing.Upper : value == TAffichage.Minuscule ? CharacterCasing.Lower : CharacterCasing.Normal;
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (FileSchema == null) return;
            object[] c = FileSchema.Colonne(Champs);
            // MaxLength changes only for a positive length. Columns with no length, such as
            // numeric or unbounded text, keep the current MaxLength.
            if (c[0] != null && (int)c[0] > 0) MaxLength = (int)c[0];
        }
    }
}
