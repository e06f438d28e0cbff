/*
 * Shows each rounding step of each price range as one grid row. After every user edit or deletion,
 * the range list of the shared Arrondi object is rebuilt from all rows. The setter fills the rows
 * while _Remplissage is raised, so filling does not start a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Parametrage.Controls
{
    /// <summary>
    /// Saisie des règles d'arrondi des prix : une ligne par règle (tranche à partir de sa borne
    /// inférieure, sens de l'arrondi, position du chiffre, chiffre de fin, règle active). Les
    /// modifications vont dans l'objet Arrondi donné.
    /// </summary>
    public partial class ControlArrondi : UserControl
    {
        private readonly DataGridView _Grille = new DataGridView();
        /// <summary>
        /// Never null, because the setter replaces null with an empty Arrondi.
        /// </summary>
        private Arrondi _Arrondi = new Arrondi();
        /// <summary>
        /// True only while the setter fills the grid, so that the CellValueChanged events raised
        /// during filling are ignored.
        /// </summary>
        private bool _Remplissage;

        public ControlArrondi()
        {
            _Grille.Dock = DockStyle.Fill;
            _Grille.AllowUserToAddRows = true;
            _Grille.AllowUserToDeleteRows = true;
            // Relit reads cells by index 0 to 4, so the order in which the columns are added here
            // matters.
            _Grille.Columns.Add(new DataGridViewTextBoxColumn { Name = "Borne", HeaderText = LoadResources.LoadPack.Translate("A partir de"), ValueType = typeof(decimal) });
            DataGridViewComboBoxColumn sens = new DataGridViewComboBoxColumn { Name = "Sens", HeaderText = LoadResources.LoadPack.Translate("Arrondi"), ValueType = typeof(BorneArrondi.TypeArrondi) };
            sens.DataSource = Enum.GetValues(typeof(BorneArrondi.TypeArrondi));
            _Grille.Columns.Add(sens);
            _Grille.Columns.Add(new DataGridViewTextBoxColumn { Name = "Position", HeaderText = LoadResources.LoadPack.Translate("Position"), ValueType = typeof(decimal) });
            _Grille.Columns.Add(new DataGridViewTextBoxColumn { Name = "Fin", HeaderText = LoadResources.LoadPack.Translate("Finir par"), ValueType = typeof(decimal) });
            _Grille.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Active", HeaderText = LoadResources.LoadPack.Translate("Active") });
            _Grille.CellValueChanged += delegate { if (!_Remplissage) Relit(); };
            _Grille.UserDeletedRow += delegate { Relit(); };
            // A cell value that does not fit its column type raises no exception here.
            _Grille.DataError += delegate(object sender, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };
            Controls.Add(_Grille);
        }

        /// <summary>Les règles montrées ; la grille écrit dans cet objet.</summary>
        public Arrondi Arrondi
        {
            get { return _Arrondi; }
            set
            {
                _Arrondi = value ?? new Arrondi();
                _Remplissage = true;
                _Grille.Rows.Clear();
                foreach (BorneArrondi b in _Arrondi.BorneArrondis)
                {
                    // A range without steps still gets one row with zeros, marked inactive. After
                    // the next rebuild, that range therefore holds one step of zeros.
                    if (b.ArrondireAs.Count == 0) _Grille.Rows.Add(b.BorneInferieur, b.TArrondi, 0m, 0m, false);
                    // Each step gets its own row, with the range bound and direction repeated on
                    // it.
                    foreach (ArrondireA a in b.ArrondireAs)
                        _Grille.Rows.Add(b.BorneInferieur, b.TArrondi, a.PositionVirgule, a.FinirPar, a.Terminer);
                }
                _Remplissage = false;
            }
        }

        private static decimal Dec(object v)
        {
            decimal d;
            // Null or unparsable values become 0; for example an empty cell gives 0m.
            return v != null && decimal.TryParse(Convert.ToString(v), out d) ? d : 0m;
        }

        /// <summary>Refait les tranches de l'objet Arrondi à partir des lignes (une tranche par borne).</summary>
        private void Relit()
        {
            // Rows are keyed by bound, so rows with the same bound merge into one range.
            Dictionary<decimal, BorneArrondi> bornes = new Dictionary<decimal, BorneArrondi>();
            foreach (DataGridViewRow r in _Grille.Rows)
            {
                // The blank row at the bottom for adding entries is skipped.
                if (r.IsNewRow) continue;
                decimal borne = Dec(r.Cells[0].Value);
                BorneArrondi b;
                if (!bornes.TryGetValue(borne, out b))
                {
                    b = new BorneArrondi { BorneInferieur = borne };
                    // The direction comes from the first row with this bound. For example, rows
                    // (10, up) and (10, down) give one range 10 rounded up, with two steps.
                    if (r.Cells[1].Value is BorneArrondi.TypeArrondi) b.TArrondi = (BorneArrondi.TypeArrondi)r.Cells[1].Value;
                    bornes[borne] = b;
                }
                // Each row adds one step, and a check cell that holds no bool counts as false.
                b.ArrondireAs.Add(new ArrondireA { PositionVirgule = Dec(r.Cells[2].Value), FinirPar = Dec(r.Cells[3].Value), Terminer = r.Cells[4].Value is bool && (bool)r.Cells[4].Value });
            }
            // The list is replaced, sorted by ascending bound, inside the same Arrondi object, so
            // anyone holding that object sees the change.
            _Arrondi.BorneArrondis = bornes.Values.OrderBy(b => b.BorneInferieur).ToList();
        }
    }
}
