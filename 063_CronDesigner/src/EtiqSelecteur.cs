/*
 * Builds a stacked form for choosing which labels to print: every format or one typed format, the
 * rows and cells to skip on the sheet, one box per sheet option except None, and a checked list of
 * sort keys. The controls themselves hold all the state, and each property reads or writes one of
 * them. Any change, whether from the user or from a setter, raises DataChanged through Changement;
 * changes to the sort list go through BeginInvokeChangement. Check warns and returns false when
 * neither all formats nor a single format is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EditionsSpec.Etiquettes;
using LoadResources;

namespace CronDesigner
{
    /// <summary>
    /// Choix des étiquettes à éditer : tous les formats ou un seul (NoEtiquetteSpecial), le tri, les
    /// cases déjà utilisées de la planche et ses options ; DataChanged à chaque changement.
    /// </summary>
    public class EtiqSelecteur : UserControl
    {
        private readonly CheckBox _Toutes = new CheckBox();
        private readonly TextBox _NoEtiquette = new TextBox();
        private readonly NumericUpDown _Lignes = new NumericUpDown();
        private readonly NumericUpDown _Colonnes = new NumericUpDown();
        private readonly CheckedListBox _Tri = new CheckedListBox();
        /// <summary>
        /// One check box per option, keyed by its flag. PlancheOptions reads and writes the flags
        /// only through these boxes, so None never has an entry.
        /// </summary>
        private readonly Dictionary<PlancheEtiquettesOptions, CheckBox> _Options = new Dictionary<PlancheEtiquettesOptions, CheckBox>();

        public event EventHandler DataChanged;

        public EtiqSelecteur()
        {
            int y = 3;
            _Toutes.Text = LoadPack.Translate("Tous les formats d'étiquettes");
            // Checked is set before the CheckedChanged handler is attached further down, so
            // construction raises no DataChanged, and _NoEtiquette is disabled later to match this
            // starting state.
            _Toutes.Checked = true;
            Place(ref y, "", _Toutes);
            Place(ref y, "Format d'étiquettes", _NoEtiquette);
            Place(ref y, "Lignes à sauter", _Lignes);
            Place(ref y, "Cases à sauter", _Colonnes);
            foreach (PlancheEtiquettesOptions o in Enum.GetValues(typeof(PlancheEtiquettesOptions)))
                if (o != PlancheEtiquettesOptions.None)
                {
                    CheckBox c = new CheckBox { Text = LoadPack.Translate(o.ToString()) };
                    _Options[o] = c;
                    c.CheckedChanged += delegate { Changement(); };
                    Place(ref y, "", c);
                }
            foreach (SortEtiquettesStock s in Enum.GetValues(typeof(SortEtiquettesStock)))
                _Tri.Items.Add(s);
            _Tri.Height = 60;
            Place(ref y, "Tri", _Tri);
            Size = new Size(300, y);
            _NoEtiquette.Enabled = false;
            _Toutes.CheckedChanged += delegate { _NoEtiquette.Enabled = !_Toutes.Checked; Changement(); };
            _NoEtiquette.TextChanged += delegate { Changement(); };
            _Lignes.ValueChanged += delegate { Changement(); };
            _Colonnes.ValueChanged += delegate { Changement(); };
            // ItemCheck fires before the item's new state is applied, so DataChanged is deferred;
            // a handler that reads SortEtiquettes then sees the new state.
            _Tri.ItemCheck += delegate { BeginInvokeChangement(); };
        }

        /// <summary>
        /// Unlabelled controls take the whole row (x 3, width 290). Labelled ones sit at x 130 with
        /// width 160, after a label drawn 3 pixels lower so the text lines up. y then grows by the
        /// control's height plus a 4-pixel gap, and its final value becomes the control's height.
        /// </summary>
        private void Place(ref int y, string Libelle, Control Saisie)
        {
            if (Libelle != "")
                Controls.Add(new Label { Text = LoadPack.Translate(Libelle), Location = new Point(3, y + 3), AutoSize = true });
            Saisie.Location = new Point(Libelle == "" ? 3 : 130, y);
            Saisie.Width = Libelle == "" ? 290 : 160;
            Controls.Add(Saisie);
            y += Saisie.Height + 4;
        }

        /// <summary>
        /// BeginInvoke needs a window handle, so before the handle exists the event is raised at
        /// once.
        /// </summary>
        private void BeginInvokeChangement()
        {
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)Changement);
            else
                Changement();
        }

        private void Changement()
        {
            if (DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        public bool ToutesEtiquettes
        {
            get { return _Toutes.Checked; }
            set { _Toutes.Checked = value; }
        }

        public string NoEtiquetteSpecial
        {
            get { return _NoEtiquette.Text.Trim(); }
            set { _NoEtiquette.Text = value ?? ""; }
        }

        public int NbLignesASauter
        {
            get { return (int)_Lignes.Value; }
            // The value is clamped to the control's range before assignment, because NumericUpDown
            // rejects values outside Minimum..Maximum; with the default 0..100, 250 becomes 100
            // and -3 becomes 0.
            set { _Lignes.Value = Math.Max(_Lignes.Minimum, Math.Min(_Lignes.Maximum, value)); }
        }

        public int NbColonnesASauter
        {
            get { return (int)_Colonnes.Value; }
            set { _Colonnes.Value = Math.Max(_Colonnes.Minimum, Math.Min(_Colonnes.Maximum, value)); }
        }

        public PlancheEtiquettesOptions PlancheOptions
        {
            get
            {
                PlancheEtiquettesOptions r = PlancheEtiquettesOptions.None;
                foreach (KeyValuePair<PlancheEtiquettesOptions, CheckBox> o in _Options)
                    if (o.Value.Checked)
                        r |= o.Key;
                return r;
            }
            set
            {
                // A box is checked when its flag shares any bit with value and unchecked
                // otherwise, so every box is rewritten.
                foreach (KeyValuePair<PlancheEtiquettesOptions, CheckBox> o in _Options)
                    o.Value.Checked = (value & o.Key) != 0;
            }
        }

        /// <summary>Les clés de tri cochées (SortEtiquettesStock), dans l'ordre de la liste.</summary>
        public IEnumerable SortEtiquettes
        {
            get
            {
                List<SortEtiquettesStock> l = new List<SortEtiquettesStock>();
                // CheckedItems follows list order, not the order in which items were checked, and
                // a new array is returned on each read.
                foreach (object o in _Tri.CheckedItems)
                    l.Add((SortEtiquettesStock)o);
                return l.ToArray();
            }
            set
            {
                // Everything is unchecked first so the result matches value exactly. A null value
                // leaves all keys unchecked, and entries not in the list are skipped by the
                // IndexOf test.
                for (int i = 0; i < _Tri.Items.Count; i++)
                    _Tri.SetItemChecked(i, false);
                foreach (object o in value ?? new object[0])
                {
                    int i = _Tri.Items.IndexOf((SortEtiquettesStock)o);
                    if (i >= 0)
                        _Tri.SetItemChecked(i, true);
                }
            }
        }

        /// <summary>Vrai si le choix est complet : tous les formats, ou un format donné.</summary>
        public bool Check()
        {
            // NoEtiquetteSpecial is trimmed, so a format made only of spaces counts as empty and
            // fails the check.
            if (ToutesEtiquettes || NoEtiquetteSpecial != "")
                return true;
            MessageBox.Show(FindForm(), LoadPack.Translate("Choisissez un format d'étiquettes"), LoadPack.Translate("Etiquettes"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }
    }
}
