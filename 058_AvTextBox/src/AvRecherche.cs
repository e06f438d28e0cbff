/*
 * Links a text box to a database record by storing the found key in _Choix. RechercheInformation
 * runs a one-row query that looks for the trimmed text in Champ over Source and keeps the returned
 * key. OuvrirListe runs a prefix query over the list columns and shows the rows in a modal
 * ListView; on OK it copies the first column into Text and the key into _Choix. Both raise
 * DataValidated only when the key actually changes. OnValidated and CheckMustExist re-run the
 * lookup, and every query takes a connection from ListeConnexions and releases it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using LoadResources;
using RepGestionSQL;

namespace AvTextBox
{
    /// <summary>
    /// Zone de texte qui retrouve une fiche : le texte saisi est cherché dans la colonne Champ de
    /// Table (jointures SQLAddJointure) et la fiche trouvée donne Choix (sa clé RefInterne) ; F4
    /// ouvre la liste (SqlChampDeReference, colonnes Columns, de SqlAddTable) filtrée par le texte.
    /// </summary>
    public class AvRecherche : LienSGBDM.UIs.SchemaTextBox
    {
        private string _Choix = "";
        private readonly List<BColumnHeader> _Columns = new List<BColumnHeader>();

        /// <summary>Une fiche vient d'être retenue (ou le choix vidé).</summary>
        public event EventHandler DataValidated;

        /// <summary>
        /// When non-empty, Source starts with this table and Qualifie prefixes bare column names
        /// with it; when empty, Source falls back to SqlAddTable.
        /// </summary>
        public string Table { get; set; } = "";
        /// <summary>Colonne cherchée (celle du texte).</summary>
        public string Champ { get; set; } = "";
        /// <summary>Clé de la fiche (« table.no_table »).</summary>
        public string RefInterne { get; set; } = "";
        public string SQLAddJointure { get; set; } = "";
        public string SqlAddTable { get; set; } = "";
        public string SqlChampDeReference { get; set; } = "";
        public bool SqlUseDistinct { get; set; }
        public bool Distinct { get; set; }
        public string Titre { get; set; } = "";
        public string IgnoreRef { get; set; } = "";
        public Size FormSize { get; set; }
        /// <summary>Un texte qui ne correspond à aucune fiche est gardé (fiche à créer).</summary>
        public bool ModeCreation { get; set; }
        public bool PreActiveRechereche { get; set; }
        /// <summary>Fenêtre de gestion de la table (nom de type).</summary>
        public string BaseModifier { get; set; } = "";
        public string GuildBrowse { get; set; } = "";
        /// <summary>
        /// Alias sharing the GuildBrowse storage; setting either changes both.
        /// </summary>
        public string GuidBrowse { get { return GuildBrowse; } set { GuildBrowse = value; } }

        /// <summary>Colonnes de la liste de recherche.</summary>
        public List<BColumnHeader> Columns
        {
            get { return _Columns; }
        }

        /// <summary>Une recherche est en cours.</summary>
        public bool Executing { get; private set; }

        /// <summary>Clé de la fiche retenue ("" si aucune).</summary>
        public string Choix
        {
            get { return _Choix; }
            // Null is stored as "", so the comparisons against "" elsewhere always hold for "no
            // record".
            set { _Choix = value ?? ""; }
        }

        /// <summary>Clé de la fiche retenue en nombre (null si aucune).</summary>
        public long? NextGenChoix
        {
            get
            {
                long n;
                // Non-numeric keys give null, e.g. "42" gives 42 and "A12" gives null.
                return long.TryParse(_Choix, out n) ? n : (long?)null;
            }
            // Invariant culture keeps the stored key free of locale-specific formatting.
            set { _Choix = value.HasValue ? value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : ""; }
        }

        private string Cle
        {
            // RefInterne takes priority; SqlChampDeReference is used only when RefInterne is
            // empty.
            get { return RefInterne != "" ? RefInterne : SqlChampDeReference; }
        }

        private string Source
        {
            // Example: Table "article" and SQLAddJointure "JOIN x ON ..." give "article JOIN x ON
            // ..."; with Table empty the joins are ignored and SqlAddTable is used as is.
            get { return Table != "" ? Table + (SQLAddJointure == "" ? "" : " " + SQLAddJointure) : SqlAddTable; }
        }

        /// <summary>Cherche la fiche dont Champ vaut Texte ; retient sa clé (vide si aucune).</summary>
        public void RechercheInformation(string Texte)
        {
            // A null or empty argument keeps the current Text, which is how OnValidated and
            // CheckMustExist re-resolve what was typed.
            if (Texte != null && Texte != "") Text = Texte;
            string ancien = _Choix;
            // The key is cleared first, so blank text, a missing Champ/Cle/Source, or no matching
            // row all leave the choice empty.
            _Choix = "";
            if (Text.Trim() != "" && Champ != "" && Cle != "" && Source != "")
            {
                // Executing stays true only while the query runs and is reset in finally even if
                // the query throws.
                Executing = true;
                try
                {
                    IDbConnection c = LienSGBDM.SGBDM.ListeConnexions.GetConnection();
                    try
                    {
                        using (IDbCommand cmd = c.CreateCommand())
                        {
                            // The key is compared as text so a string IgnoreRef can exclude a
                            // numeric key; LIMIT 1 keeps only the first matching row.
                            cmd.CommandText = "SELECT " + Cle + " FROM " + Source + " WHERE " + Qualifie(Champ) + " = @t"
                                + (IgnoreRef == "" ? "" : " AND " + Cle + "::text <> @i") + " LIMIT 1";
                            Param(cmd, "@t", Text.Trim());
                            if (IgnoreRef != "") Param(cmd, "@i", IgnoreRef);
                            object v = cmd.ExecuteScalar();
                            if (v != null && !(v is DBNull)) _Choix = Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    finally
                    {
                        LienSGBDM.SGBDM.ListeConnexions.ReleaseConnection(c);
                    }
                }
                finally
                {
                    Executing = false;
                }
            }
            // Compared against the key held before the call, so re-resolving the same record
            // raises nothing.
            if (ancien != _Choix && DataValidated != null) DataValidated(this, EventArgs.Empty);
        }

        private string Qualifie(string Colonne)
        {
            // Example: with Table "article", "code" becomes "article.code", while "m.code" is kept
            // because it already has a qualifier.
            return Colonne.Contains(".") || Table == "" ? Colonne : Table + "." + Colonne;
        }

        private static void Param(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }

        /// <summary>
        /// Vrai si le texte est celui d'une fiche (ou vide quand MustExist est faux, ou gardé en
        /// ModeCreation) ; sinon une bulle le signale.
        /// </summary>
        public bool CheckMustExist(bool MustExist)
        {
            // Blank text clears the key without querying; only a mandatory field then shows the
            // "required" bubble.
            if (Text.Trim() == "")
            {
                _Choix = "";
                if (!MustExist) return true;
                new AvForm.VCtrlHotSpot(this, LoadPack.Translate("Champ obligatoire"));
                return false;
            }
            RechercheInformation("");
            // In ModeCreation unknown text is accepted, but the key stays "" because no row was
            // found.
            if (_Choix != "" || ModeCreation) return true;
            new AvForm.VCtrlHotSpot(this, LoadPack.Translate("Valeur inconnue") + " : " + Text);
            return false;
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            // base.OnValidated raises Validated before this lookup, so Validated handlers still
            // see the previous Choix.
            RechercheInformation("");
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F4)
            {
                OuvrirListe();
                e.Handled = true;
            }
        }

        /// <summary>Ouvre la liste des fiches dont le texte commence comme la saisie ; la fiche choisie est retenue.</summary>
        public void OuvrirListe()
        {
            // The list prefers SqlAddTable and SqlChampDeReference, which is the reverse of the
            // priority used by Cle and Source.
            string table = SqlAddTable != "" ? SqlAddTable : Source;
            string cle = SqlChampDeReference != "" ? SqlChampDeReference : Cle;
            if (table == "" || cle == "") return;
            List<string> cols = new List<string>();
            // Only columns with a SQL name are listed; Champ serves as the single column when none
            // has one, and with neither the list does not open.
            foreach (BColumnHeader c in _Columns) if (!string.IsNullOrEmpty(c.ChampSQL)) cols.Add(c.ChampSQL);
            if (cols.Count == 0 && Champ != "") cols.Add(Champ);
            if (cols.Count == 0) return;
            using (Form f = new Form())
            {
                f.Text = Titre == "" ? LoadPack.Translate("Recherche") : Titre;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowInTaskbar = false;
                f.Size = FormSize.Width > 0 && FormSize.Height > 0 ? FormSize : new Size(420, 320);
                ListView l = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
                for (int i = 0; i < cols.Count; i++)
                    l.Columns.Add(i < _Columns.Count ? _Columns[i].Text : cols[i], 150);
                IDbConnection c = LienSGBDM.SGBDM.ListeConnexions.GetConnection();
                try
                {
                    using (IDbCommand cmd = c.CreateCommand())
                    {
                        // The key is result column 0, so ORDER BY 2 sorts on the first displayed
                        // column; the filter is a case-insensitive prefix match on that column,
                        // capped at 500 rows.
                        cmd.CommandText = "SELECT " + (SqlUseDistinct || Distinct ? "DISTINCT " : "") + cle + ", " + string.Join(", ", cols.ToArray())
                            + " FROM " + table + (Text.Trim() == "" ? "" : " WHERE (" + cols[0] + ")::text ILIKE @t") + " ORDER BY 2 LIMIT 500";
                        // The parameter is added even when the WHERE clause is omitted; the "%"
                        // suffix makes it a prefix pattern.
                        Param(cmd, "@t", Text.Trim() + "%");
                        using (IDataReader rd = cmd.ExecuteReader())
                        {
                            while (rd.Read())
                            {
                                string[] t = new string[cols.Count];
                                for (int i = 0; i < t.Length; i++) t[i] = Convert.ToString(rd.GetValue(i + 1));
                                // The Tag keeps the key and the first column's text, for use when
                                // the dialog closes with OK.
                                l.Items.Add(new ListViewItem(t) { Tag = new object[] { Convert.ToString(rd.GetValue(0)), t[0] } });
                            }
                        }
                    }
                }
                finally
                {
                    LienSGBDM.SGBDM.ListeConnexions.ReleaseConnection(c);
                }
                l.DoubleClick += delegate { if (l.SelectedItems.Count > 0) f.DialogResult = DialogResult.OK; };
                f.Controls.Add(l);
                if (f.ShowDialog(FindForm()) == DialogResult.OK && l.SelectedItems.Count > 0)
                {
                    object[] choix = (object[])l.SelectedItems[0].Tag;
                    string ancien = _Choix;
                    // Text and key are taken straight from the chosen row, with no further lookup
                    // by RechercheInformation.
                    Text = (string)choix[1];
                    _Choix = (string)choix[0];
                    if (ancien != _Choix && DataValidated != null) DataValidated(this, EventArgs.Empty);
                }
            }
        }
    }
}
