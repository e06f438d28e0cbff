/*
 * Shows a modal list of the lines of one transfer, optionally narrowed by a caller-supplied SQL
 * condition. On OK or double-click, it stores the chosen line's code and issuing store in public
 * fields and closes with DialogResult.OK; Annuler closes with Cancel. The query is loaded when the
 * form loads.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Browse;
using LoadResources;
using VegaControl;

namespace Mouvements
{
    /// <summary>
    /// Choix d'une ligne d'un transfert (borne d'une plage de lignes de MAJTransfert) : la liste des
    /// lignes du transfert, filtrée par la condition donnée ; OK rend son code et son magasin émetteur.
    /// </summary>
    public class SelectLigneTra : AvForm.VForm
    {
        /// <summary>
        /// The grid is built entirely in the constructor from joined ligtra and magasin rows; its
        /// first column feeds Code_Ligne.
        /// </summary>
        private readonly Browse.Browse browseLignes = new Browse.Browse();
        private readonly BrowseColumnHeader bColCode = new BrowseColumnHeader();
        private readonly BrowseColumnHeader bColMagE = new BrowseColumnHeader();
        private readonly BrowseColumnHeader bColMagR = new BrowseColumnHeader();
        private readonly BrowseColumnHeader bColModele = new BrowseColumnHeader();
        private readonly BrowseColumnHeader bColQte = new BrowseColumnHeader();
        private readonly VButton vButtonOk = new VButton();
        private readonly VButton vButtonAnnuler = new VButton();

        /// <summary>
        /// Code de la ligne choisie.
        /// </summary>
        public long Code_Ligne;

        /// <summary>
        /// Magasin émetteur de la ligne choisie.
        /// </summary>
        public string No_Magasin = "";

        /// <summary>
        /// No_EntTra must parse as a long. Condition is appended as raw SQL and can use the aliases
        /// l, md, mc, c and mod declared below.
        /// </summary>
        public SelectLigneTra(string No_EntTra, string Condition)
        {
            Text = LoadPack.Translate("Choix d'une ligne de transfert");
            Size = new Size(560, 400);
            bColCode.Text = LoadPack.Translate("Ligne");
            bColCode.ChampSQL = "l.code_ligne";
            bColMagE.Text = LoadPack.Translate("Magasin émetteur");
            bColMagE.ChampSQL = "md.nom";
            bColMagR.Text = LoadPack.Translate("Magasin récepteur");
            bColMagR.ChampSQL = "mc.nom";
            bColModele.Text = LoadPack.Translate("Modèle");
            bColModele.ChampSQL = "mod.code_modele";
            bColQte.Text = LoadPack.Translate("Qté demandée");
            bColQte.ChampSQL = "l.qt_d";
            // Column order matters: bColCode is first, and Valider reads data[0] as the line code.
            browseLignes.Columns.AddRange(new Listes.BColumnHeader[] { bColCode, bColMagE, bColMagR, bColModele, bColQte });
            // The joins are all LEFT, so a line with no store or model is still listed with empty
            // cells.
            browseLignes.SqlAddTable = "ligtra AS l LEFT JOIN magasin AS md ON (md.no_magasin = l.no_magasind) LEFT JOIN magasin AS mc ON (mc.no_magasin = l.no_magasinc)"
                + " LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) LEFT JOIN modele AS mod ON (mod.no_modele = c.no_modele)";
            // For example, "12" with Condition "l.qt_d > 0" gives "l.no_enttra = 12 AND l.qt_d >
            // 0"; an empty or null condition keeps only the first part. A non-numeric number
            // throws FormatException in the constructor.
            browseLignes.SqlAddWhere = "l.no_enttra = " + long.Parse(No_EntTra, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)
                + (string.IsNullOrEmpty(Condition) ? "" : " AND " + Condition);
            browseLignes.SqlChampDeReference = "l.no_ligtra";
            // This extra column holds the issuing store number and is read back by
            // GetCustomData(0) in Valider.
            browseLignes.SqlAddColSelect = "l.no_magasind";
            browseLignes.SqlAddOrder = "l.code_ligne";
            browseLignes.Location = new Point(4, 4);
            browseLignes.Size = new Size(536, 320);
            browseLignes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Double-click and OK both go through Valider, so both need a valid selection.
            browseLignes.DoubleClick += delegate { Valider(); };
            vButtonOk.Text = LoadPack.Translate("&Ok");
            vButtonOk.Location = new Point(380, 330);
            vButtonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vButtonOk.Click += delegate { Valider(); };
            vButtonAnnuler.Text = LoadPack.Translate("&Annuler");
            vButtonAnnuler.Location = new Point(462, 330);
            vButtonAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Cancel leaves Code_Ligne and No_Magasin at their previous values (0 and "" if
            // nothing was chosen).
            vButtonAnnuler.Click += delegate { DialogResult = DialogResult.Cancel; Close(); };
            Controls.Add(browseLignes);
            Controls.Add(vButtonOk);
            Controls.Add(vButtonAnnuler);
            // The list is queried when the form loads, not in the constructor, so the SQL built
            // above runs only once the dialog is shown.
            Load += delegate { browseLignes.GeneListe(); };
        }

        private void Valider()
        {
            // Without a valid selection the dialog stays open and nothing is set.
            if (!browseLignes.SelectValide())
                return;
            // A null code cell gives 0 rather than throwing.
            Code_Ligne = Convert.ToInt64(browseLignes.Items[browseLignes.Selected].data[0].donnee ?? 0L, CultureInfo.InvariantCulture);
            No_Magasin = Convert.ToString(browseLignes.GetCustomData(0), CultureInfo.InvariantCulture);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
