/*
 * Edits gift quantities on a working copy. Setting Avant clones each TInfoCadeaux into Apres and
 * ties each list item to its clone through Tag. Selecting a row loads its quantity into vQte, and
 * changing vQte writes back to that clone, then redraws the row and the points label. OK checks
 * PointsUtilises against FPoint before closing. Cancel returns Cancel but leaves Apres as edited;
 * the form never changes the objects in Avant. Symbole must be set before Avant, because rows are
 * drawn when Avant is assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using GestionBase.ClassWrite;
using LoadResources;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Cadeaux d'une carte de fidélité (F10) : les cadeaux du débit (Avant) avec les points qu'ils
    /// coûtent ; on en change les quantités sans dépasser les points acquis (FPoint), on choisit
    /// entre cadeaux et chèque cadeau. OK rend les cadeaux choisis dans Apres.
    /// </summary>
    public class GestionCadeaux : VForm
    {
        private readonly ListView vListe = new ListView();
        private readonly NumericUpDown vQte = new NumericUpDown();
        private readonly CheckBox vCadeaux = new CheckBox();
        private readonly CheckBox vCheque = new CheckBox();
        private readonly Label vPoints = new Label();
        /// <summary>
        /// Keyed like the caller's dictionary; Apres keeps the same keys with copied values.
        /// </summary>
        private Dictionary<string, TLigVte.TInfoCadeaux> _Avant = new Dictionary<string, TLigVte.TInfoCadeaux>();
        private Dictionary<string, TLigVte.TInfoCadeaux> _Apres = new Dictionary<string, TLigVte.TInfoCadeaux>();
        private int _FPoint = 0;

        /// <summary>La carte du client.</summary>
        public LCarte Carte;
        /// <summary>Le magasin de la vente.</summary>
        public string No_Magasin = "";
        /// <summary>Le symbole monétaire affiché avec les montants.</summary>
        public string Symbole = "";

        public GestionCadeaux()
        {
            Text = LoadPack.Translate("Gestion des cadeaux");
            ClientSize = new Size(520, 340);
            StartPosition = FormStartPosition.CenterParent;
            vPoints.SetBounds(10, 10, 500, 20);
            vListe.SetBounds(10, 35, 500, 200);
            vListe.View = View.Details;
            vListe.FullRowSelect = true;
            vListe.MultiSelect = false;
            foreach (string titre in new string[] { "Cadeau", "Qté", "Points", "Montant" })
                vListe.Columns.Add(LoadPack.Translate(titre), titre == "Cadeau" ? 200 : 90);
            vListe.SelectedIndexChanged += delegate
            {
                // Setting vQte.Value raises ValueChanged, which writes the same quantity back to
                // the selected row, so loading a row changes nothing.
                if (vListe.SelectedItems.Count == 1) vQte.Value = ((TLigVte.TInfoCadeaux)vListe.SelectedItems[0].Tag).Qte;
            };
            Label lq = new Label() { Text = LoadPack.Translate("Quantité"), Bounds = new Rectangle(10, 247, 70, 20) };
            vQte.SetBounds(85, 244, 70, 22);
            // Minimum stays at its default of 0, so a quantity runs from 0 to 9999. A quantity of
            // 0 keeps the gift in Apres but costs no points.
            vQte.Maximum = 9999;
            vQte.ValueChanged += delegate { ChangeQte((int)vQte.Value); };
            vCadeaux.Text = LoadPack.Translate("Cadeaux");
            vCadeaux.SetBounds(180, 244, 120, 22);
            vCheque.Text = LoadPack.Translate("En chèque cadeau");
            vCheque.SetBounds(310, 244, 200, 22);
            Button ok = new Button() { Text = LoadPack.Translate("OK"), Bounds = new Rectangle(330, 300, 85, 25) };
            ok.Click += delegate
            {
                // Equal totals are accepted. Only exceeding the acquired points blocks OK and
                // keeps the form open.
                if (PointsUtilises > _FPoint)
                {
                    MessageBox.Show(this, LoadPack.Translate("Les cadeaux choisis dépassent les points acquis."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            };
            Button annuler = new Button() { Text = LoadPack.Translate("Annuler"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(425, 300, 85, 25) };
            annuler.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { vPoints, vListe, lq, vQte, vCadeaux, vCheque, ok, annuler });
            CancelButton = annuler;
        }

        /// <summary>Les points acquis sur le débit.</summary>
        public int FPoint
        {
            get { return _FPoint; }
            // Refreshing here keeps the label right whether FPoint is set before or after Avant.
            set { _FPoint = value; AffichePoints(); }
        }

        /// <summary>Les cadeaux du débit à l'ouverture ; la saisie se fait sur une copie (Apres).</summary>
        public Dictionary<string, TLigVte.TInfoCadeaux> Avant
        {
            get { return _Avant; }
            set
            {
                // A null dictionary is treated as no gifts. Each entry is copied field by field
                // into a new object, so edits reach Apres only.
                _Avant = value ?? new Dictionary<string, TLigVte.TInfoCadeaux>();
                _Apres = new Dictionary<string, TLigVte.TInfoCadeaux>();
                vListe.Items.Clear();
                foreach (KeyValuePair<string, TLigVte.TInfoCadeaux> kv in _Avant)
                {
                    TLigVte.TInfoCadeaux c = new TLigVte.TInfoCadeaux() { No_Article = kv.Value.No_Article, Qte = kv.Value.Qte, Point = kv.Value.Point, Montant = kv.Value.Montant };
                    _Apres.Add(kv.Key, c);
                    // A gift without an article number is labelled by its dictionary key.
                    ListViewItem it = new ListViewItem(new string[] { kv.Value.No_Article == "" ? kv.Key : kv.Value.No_Article, "", "", "" });
                    it.Tag = c;
                    vListe.Items.Add(it);
                    AfficheLigne(it);
                }
                AffichePoints();
            }
        }

        /// <summary>Les cadeaux choisis.</summary>
        public Dictionary<string, TLigVte.TInfoCadeaux> Apres { get { return _Apres; } }

        /// <summary>Les points sont rendus en cadeaux (sinon en remise).</summary>
        public bool Cadeaux
        {
            get { return vCadeaux.Checked; }
            set { vCadeaux.Checked = value; }
        }

        /// <summary>Seuls les cadeaux sont possibles (avantage commission) : le choix est figé.</summary>
        public bool SeulementCadeaux
        {
            get { return !vCadeaux.Enabled; }
            // Setting true checks and locks the box. Setting false only unlocks it and leaves the
            // check as it was.
            set { if (value) vCadeaux.Checked = true; vCadeaux.Enabled = !value; }
        }

        /// <summary>Les cadeaux sont rendus en chèque cadeau.</summary>
        public bool EnChequeCadeaux
        {
            get { return vCheque.Checked; }
            set { vCheque.Checked = value; }
        }

        /// <summary>Total des points des cadeaux choisis.</summary>
        public int PointsUtilises
        {
            get
            {
                int total = 0;
                // Points are counted per unit: two gifts of 50 points and one of 30 give 2 × 50 +
                // 1 × 30 = 130.
                foreach (TLigVte.TInfoCadeaux c in _Apres.Values) total += c.Point * c.Qte;
                return total;
            }
        }

        private void ChangeQte(int Qte)
        {
            // Without exactly one selected row the change is ignored; since MultiSelect is off,
            // this only skips the no-selection case. Tag holds the same object stored in Apres, so
            // setting Qte through it updates Apres directly.
            if (vListe.SelectedItems.Count != 1) return;
            ((TLigVte.TInfoCadeaux)vListe.SelectedItems[0].Tag).Qte = Qte;
            AfficheLigne(vListe.SelectedItems[0]);
            AffichePoints();
        }

        private void AfficheLigne(ListViewItem It)
        {
            TLigVte.TInfoCadeaux c = (TLigVte.TInfoCadeaux)It.Tag;
            It.SubItems[1].Text = c.Qte.ToString();
            It.SubItems[2].Text = (c.Point * c.Qte).ToString();
            // Amounts are also per unit: 3 gifts at 4.50 show 13.50 followed by Symbole.
            It.SubItems[3].Text = (c.Montant * c.Qte).ToString("N2") + " " + Symbole;
        }

        private void AffichePoints()
        {
            vPoints.Text = LoadPack.StringFormat("Points acquis : {0}  -  utilisés : {1}", _FPoint, PointsUtilises);
        }
    }
}
