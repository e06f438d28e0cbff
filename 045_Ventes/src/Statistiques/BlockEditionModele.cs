/*
 * Lays out three rows of options: a checkbox for editing the labels, an hour range, and a
 * debit-number range. Their values are exposed as read-only properties, except EditLibelle, which
 * can also be set. The constructor builds the rows through Ligne, which moves y down so the
 * control's height fits them. Check should run before the ranges are read, because it puts any
 * reversed range back in order on the controls themselves.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;

namespace Ventes.Statistiques
{
    /// <summary>
    /// Options de l'édition des ventes par modèle : libellés, tranche horaire (FiltreH) et tranche de
    /// numéros de débit (FiltreD).
    /// </summary>
    public class BlockEditionModele : UserControl
    {
        private readonly CheckBox _Libelle = new CheckBox();
        private readonly CheckBox _FiltreH = new CheckBox();
        private readonly DateTimePicker _HeureDeb = new DateTimePicker();
        private readonly DateTimePicker _HeureFin = new DateTimePicker();
        private readonly CheckBox _FiltreD = new CheckBox();
        private readonly NumericUpDown _DebitDeb = new NumericUpDown();
        private readonly NumericUpDown _DebitFin = new NumericUpDown();

        public BlockEditionModele()
        {
            _Libelle.Text = LoadPack.Translate("Editer les libellés");
            _FiltreH.Text = LoadPack.Translate("Entre les heures");
            _FiltreD.Text = LoadPack.Translate("Entre les débits");
            // Both pickers show only a time with a spinner. Check then compares only their
            // TimeOfDay.
            foreach (DateTimePicker h in new[] { _HeureDeb, _HeureFin })
            {
                h.Format = DateTimePickerFormat.Time;
                h.ShowUpDown = true;
            }
            _HeureDeb.Value = DateTime.Today;
            // By default the range runs from 00:00:00 to 23:59:59 today, so it covers the whole
            // day.
            _HeureFin.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            _DebitDeb.Maximum = _DebitFin.Maximum = decimal.MaxValue;
            // y is the top of the next row. After three rows it is 3 + 3 × 26 = 81, which becomes
            // the control's height.
            int y = 3;
            Ligne(ref y, _Libelle);
            Ligne(ref y, _FiltreH, _HeureDeb, _HeureFin);
            Ligne(ref y, _FiltreD, _DebitDeb, _DebitFin);
            Size = new Size(380, y);
        }

        /// <summary>
        /// Places the controls left to right on row y with 6 px gaps. A row is checkbox at x=3 (150
        /// wide), then x=159 (100 wide), then x=265.
        /// </summary>
        private void Ligne(ref int y, params Control[] Saisies)
        {
            int x = 3;
            foreach (Control c in Saisies)
            {
                c.Location = new Point(x, y);
                // x is 3 only for a row's first control, which gets the wider 150 px.
                c.Width = x == 3 ? 150 : 100;
                x += c.Width + 6;
                Controls.Add(c);
            }
            y += 26;
        }

        public bool EditLibelle
        {
            get { return _Libelle.Checked; }
            set { _Libelle.Checked = value; }
        }

        public bool FiltreH
        {
            get { return _FiltreH.Checked; }
        }

        public DateTime HeureDeb
        {
            get { return _HeureDeb.Value; }
        }

        public DateTime HeureFin
        {
            get { return _HeureFin.Value; }
        }

        public bool FiltreD
        {
            get { return _FiltreD.Checked; }
        }

        public long DebitDeb
        {
            get { return (long)_DebitDeb.Value; }
        }

        public long DebitFin
        {
            get { return (long)_DebitFin.Value; }
        }

        /// <summary>Vrai si les tranches choisies vont de leur début à leur fin ; sinon les remet dans l'ordre.</summary>
        public bool Check()
        {
            bool ok = true;
            // A range is checked only when its filter is ticked. For example, 22:00 to 06:00
            // becomes 06:00 to 22:00.
            if (FiltreH && _HeureDeb.Value.TimeOfDay > _HeureFin.Value.TimeOfDay)
            {
                DateTime h = _HeureDeb.Value;
                _HeureDeb.Value = _HeureFin.Value;
                _HeureFin.Value = h;
                ok = false;
            }
            if (FiltreD && _DebitDeb.Value > _DebitFin.Value)
            {
                decimal d = _DebitDeb.Value;
                _DebitDeb.Value = _DebitFin.Value;
                _DebitFin.Value = d;
                ok = false;
            }
            // False means at least one range was swapped, and the controls now hold the corrected
            // values.
            return ok;
        }
    }
}
