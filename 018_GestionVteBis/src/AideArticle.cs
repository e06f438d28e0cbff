/*
 * A search dialog that lists the articles of one store whose model code or model label contains
 * the typed text, with their code, size, price and stock. A search runs one parameterised query
 * through SQLDirectReader and gathers the rows in a local list, which then fills the ListView.
 * Picking a row by double-click or OK copies its first column into Ret and closes with
 * DialogResult.OK. The list starts empty until a search is run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using RepGestionSQL;

namespace GestionVteBis
{
    /// <summary>
    /// Aide à la recherche d'un article (F7 de la saisie des ventes) : les articles du magasin dont
    /// le modèle (code ou libellé) contient le texte cherché, avec leur code, taille, prix et stock.
    /// OK rend le code de l'article choisi dans Ret.
    /// </summary>
    public class AideArticle : VForm
    {
        private readonly string _No_Magasin;
        private readonly TextBox vTexte = new TextBox();
        private readonly ListView vListe = new ListView();
        private string _Ret = "";

        public AideArticle(string ListeDesMagasin, int LigneCommande, int LigneDateCommande, int LigneVente, DateTime Date_Vte, string No_Monnaies, string No_Magasin)
        {
            _No_Magasin = No_Magasin;
            Text = LoadPack.Translate("Recherche d'un article");
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterParent;
            vTexte.SetBounds(10, 10, 520, 22);
            // This button is also the AcceptButton (set below), so Enter in the text box runs a
            // search instead of validating a row.
            Button chercher = new Button() { Text = LoadPack.Translate("Chercher"), Bounds = new Rectangle(540, 9, 90, 24) };
            chercher.Click += delegate { Chercher(vTexte.Text); };
            vListe.SetBounds(10, 40, 620, 340);
            vListe.View = View.Details;
            vListe.FullRowSelect = true;
            vListe.MultiSelect = false;
            // The comparison uses the untranslated title, so only the label column gets 200
            // pixels, whatever the language.
            foreach (string titre in new string[] { "Code", "Modèle", "Libellé", "Taille", "Prix", "Stock" })
                vListe.Columns.Add(LoadPack.Translate(titre), titre == "Libellé" ? 200 : 80);
            vListe.DoubleClick += delegate { Valider(); };
            Button ok = new Button() { Text = LoadPack.Translate("OK"), Bounds = new Rectangle(450, 388, 85, 25) };
            ok.Click += delegate { Valider(); };
            Button annuler = new Button() { Text = LoadPack.Translate("Annuler"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(545, 388, 85, 25) };
            annuler.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { vTexte, chercher, vListe, ok, annuler });
            AcceptButton = chercher;
            CancelButton = annuler;
        }

        /// <summary>Le code de l'article choisi ("" si aucun).</summary>
        public string Ret { get { return _Ret; } }

        private void Valider()
        {
            // With nothing selected, OK and double-click do nothing and the dialog stays open.
            if (vListe.SelectedItems.Count == 0) return;
            // Ret takes the first column, the code from MIN(c.code). It is "" when the article has
            // no linked code, because null cells become empty strings.
            _Ret = vListe.SelectedItems[0].Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Remplit la liste avec les articles du magasin dont le code ou le libellé du modèle
        /// contient Texte (200 au plus).
        /// </summary>
        public void Chercher(string Texte)
        {
            vListe.Items.Clear();
            List<string[]> lignes = new List<string[]>();
            SQLDirectReader reader = new SQLDirectReader(SqlConnectionsPool.Default);
            reader.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    // MIN(c.code) grouped by a.no_article keeps one row per article even when
                    // critcode links several codes. ILIKE matches without regard to case, and
                    // LIMIT keeps at most 200 rows, ordered by model code.
                    cmd.CommandText = "SELECT MIN(c.code), m.code_modele, m.libelle, lt.libelle, a.pva, a.stock FROM article AS a "
                        + "LEFT JOIN critmod AS cm ON (cm.no_critmod = a.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = cm.no_modele) "
                        + "LEFT JOIN libtaille AS lt ON (lt.no_libtaille = a.no_libtaille) "
                        + "LEFT JOIN critcode AS cc ON (cc.no_critmod = a.no_critmod AND cc.no_libtaille = a.no_libtaille) LEFT JOIN code AS c ON (c.no_code = cc.no_code) "
                        + "WHERE a.no_magasin = CAST(@mag AS bigint) AND (m.code_modele ILIKE @t OR m.libelle ILIKE @t) "
                        + "GROUP BY a.no_article, m.code_modele, m.libelle, lt.libelle, a.pva, a.stock ORDER BY m.code_modele LIMIT 200";
                    IDbDataParameter mag = cmd.CreateParameter();
                    mag.ParameterName = "mag";
                    mag.Value = _No_Magasin ?? "0";
                    cmd.Parameters.Add(mag);
                    IDbDataParameter t = cmd.CreateParameter();
                    t.ParameterName = "t";
                    // The text is trimmed and wrapped in %, so "  ab " searches for %ab%. An empty
                    // text gives %% and lists every article whose model has a code or a label, up
                    // to the limit.
                    t.Value = "%" + (Texte ?? "").Trim() + "%";
                    cmd.Parameters.Add(t);
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            string[] l = new string[6];
                            // Each of the six columns becomes trimmed text, with null cells as "",
                            // to match the six ListView columns.
                            for (int i = 0; i < 6; i++) l[i] = dr.IsDBNull(i) ? "" : Convert.ToString(dr.GetValue(i)).Trim();
                            lignes.Add(l);
                        }
                    }
                }
            };
            reader.Execute(null);
            // Rows reach the ListView only here, after Execute, and not from inside the reader
            // callback.
            foreach (string[] l in lignes)
                vListe.Items.Add(new ListViewItem(l));
        }
    }
}
