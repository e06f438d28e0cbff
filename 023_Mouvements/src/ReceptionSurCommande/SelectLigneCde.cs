/*
 * A modal dialog that lists the lines of one purchase order, or of every order in one multi-order
 * group, and returns the chosen line's code and store. EntCdeMvt must be set before the dialog is
 * shown, because its setter builds the row filter and generates the list. A double-click or OK
 * calls Choisir, which closes with OK only when a row is selected. Annuler, or closing the window,
 * leaves the initial Cancel result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Browse;
using Listes;
using VegaControl.Templates;

namespace Mouvements.ReceptionSurCommande
{
    /// <summary>
    /// Choix d'une ligne de la commande à recevoir (borne de la plage de lignes de RecepCommande).
    /// </summary>
    internal class SelectLigneCde : AvForm.VForm
    {
        private readonly Browse.Browse browseLigCde = new Browse.Browse();
        private readonly VButtonTemplate vSelect = new VButtonTemplate();
        private readonly VButtonTemplate vBAnnule = new VButtonTemplate();
        private TEntCdeMvt _EntCdeMvt;

        /// <summary>Le code de la ligne choisie.</summary>
        public long Code_Ligne;
        /// <summary>Le magasin de la commande de la ligne choisie.</summary>
        public string No_Magasin = "";

        public SelectLigneCde()
        {
            // Every path except Choisir closes with this result, so callers treat anything other
            // than OK as no choice.
            DialogResult = DialogResult.Cancel;
            Text = LoadResources.LoadPack.Translate("Choix d'une ligne de commande");
            ClientSize = new Size(520, 320);
            browseLigCde.Location = new Point(8, 8);
            browseLigCde.Size = new Size(504, 270);
            browseLigCde.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The model and its criterion are LEFT JOINed, so a line with no criterion still
            // appears with empty model columns.
            browseLigCde.SqlAddTable = "ligcde AS l JOIN entcde AS e ON (e.no_entcde = l.no_entcde) LEFT JOIN magasin AS mag ON (mag.no_magasin = e.no_magasin) "
                + "LEFT JOIN critmod AS c ON (c.no_critmod = l.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)";
            // Choisir reads these two extra values back by position: 0 is code_ligne and 1 is
            // no_magasin. Reordering them swaps what Code_Ligne and No_Magasin receive.
            browseLigCde.SqlAddColSelect = "l.code_ligne, e.no_magasin";
            browseLigCde.SqlChampDeReference = "l.no_ligcde";
            // The remaining quantity is computed in SQL as ordered minus delivered minus
            // cancelled, for example 10 - 4 - 1 = 5.
            browseLigCde.Columns.AddRange(new BColumnHeader[]
            {
                Colonne("Ligne", "l.code_ligne", 60),
                Colonne("Magasin", "mag.nom", 120),
                Colonne("Modèle", "m.code_modele", 100),
                Colonne("Libellé", "m.libelle", 140),
                Colonne("Qté restante", "l.qt_cde - l.qt_liv - l.qt_ann", 70)
            });
            browseLigCde.DoubleClick += delegate { Choisir(); };
            vSelect.ButtonTemplate = VButtonTemplateType.Ok;
            vSelect.Location = new Point(356, 286);
            vSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vSelect.Click += delegate { Choisir(); };
            vBAnnule.ButtonTemplate = VButtonTemplateType.Annuler;
            vBAnnule.Location = new Point(437, 286);
            vBAnnule.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            vBAnnule.Click += delegate { Close(); };
            Controls.Add(browseLigCde);
            Controls.Add(vSelect);
            Controls.Add(vBAnnule);
        }

        private BrowseColumnHeader Colonne(string Titre, string Champ, int Largeur)
        {
            BrowseColumnHeader c = new BrowseColumnHeader();
            c.Text = Titre;
            c.ChampSQL = Champ;
            c.Width = Largeur;
            c.ListView = browseLigCde;
            return c;
        }

        /// <summary>La réception dont la commande fournit les lignes ; la liste en est reconstruite.</summary>
        public TEntCdeMvt EntCdeMvt
        {
            get { return _EntCdeMvt; }
            set
            {
                _EntCdeMvt = value;
                long no;
                // Cancelled orders are always excluded. With store priority set and a numeric
                // EntMultiCde, every order of that group is listed. Otherwise only No_EntCde is
                // listed, and 0 is used when No_EntCde does not parse as a number.
                browseLigCde.SqlAddWhere = "e.annulation = false AND " + (_EntCdeMvt.AllMagasin == RepCommon.TSaisieRecCde.PriorisationMagasin && long.TryParse(_EntCdeMvt.EntMultiCde, out no)
                    ? "e.entmulti = " + no
                    : "e.no_entcde = " + (long.TryParse(_EntCdeMvt.No_EntCde, out no) ? no : 0));
                browseLigCde.GeneListe();
            }
        }

        private void Choisir()
        {
            // With no valid selection the dialog stays open and both public fields keep their
            // values.
            if (!browseLigCde.SelectValide()) return;
            Code_Ligne = Convert.ToInt64(browseLigCde.GetCustomData(0));
            No_Magasin = Convert.ToString(browseLigCde.GetCustomData(1));
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
