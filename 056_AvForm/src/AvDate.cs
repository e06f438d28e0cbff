using System;
using System.Drawing;
using System.Windows.Forms;

namespace AvForm
{
    /// <summary>
    /// Saisie d'une date. Les bornes : jamais avant la date de DateMin (une autre AvDate) ;
    /// avec LimiteDate, jamais après aujourd'hui ; avec LimiteMois, jamais plus d'un mois
    /// après DateMin. Une date hors bornes est ramenée à la borne, ou refusée avec LimiteDateEx
    /// (la date précédente reste). DataChanged suit chaque changement.
    /// </summary>
    public class AvDate : UserControl
    {
        private readonly DateTimePicker _Picker;
        private AvDate _DateMin;
        private bool _LimiteDate;
        private bool _LimiteDateEx;
        private bool _LimiteMois;
        private DateTime _Date = DateTime.Today;
        private bool _Maj;

        public event EventHandler DataChanged;

        public AvDate()
        {
            _Picker = new DateTimePicker();
            _Picker.Format = DateTimePickerFormat.Short;
            _Picker.Dock = DockStyle.Fill;
            _Picker.Value = _Date;
            _Picker.ValueChanged += Picker_ValueChanged;
            Controls.Add(_Picker);
            Size = new Size(110, 22);
        }

        /// <summary>La date saisie (sans heure).</summary>
        public DateTime Date
        {
            get { return _Date; }
            set { Appliquer(value.Date); }
        }

        /// <summary>La date ne peut pas être avant celle de ce contrôle.</summary>
        public AvDate DateMin
        {
            get { return _DateMin; }
            set
            {
                if (_DateMin != null && _DateMin != this)
                    _DateMin.DataChanged -= DateMin_DataChanged;
                _DateMin = value;
                if (_DateMin != null && _DateMin != this)
                    _DateMin.DataChanged += DateMin_DataChanged;
                Appliquer(_Date);
            }
        }

        /// <summary>La date ne peut pas être après aujourd'hui.</summary>
        public bool LimiteDate
        {
            get { return _LimiteDate; }
            set { _LimiteDate = value; Appliquer(_Date); }
        }

        /// <summary>Une date hors bornes est refusée au lieu d'être ramenée à la borne.</summary>
        public bool LimiteDateEx
        {
            get { return _LimiteDateEx; }
            set { _LimiteDateEx = value; }
        }

        /// <summary>La date ne peut pas être plus d'un mois après DateMin.</summary>
        public bool LimiteMois
        {
            get { return _LimiteMois; }
            set { _LimiteMois = value; Appliquer(_Date); }
        }

        /// <summary>La plus petite date permise, ou DateTime.MinValue.</summary>
        public DateTime Minimum
        {
            get { return _DateMin != null && _DateMin != this ? _DateMin.Date : DateTime.MinValue; }
        }

        /// <summary>La plus grande date permise, ou DateTime.MaxValue.</summary>
        public DateTime Maximum
        {
            get
            {
                DateTime max = _LimiteDate ? DateTime.Today : DateTime.MaxValue.Date;
                if (_LimiteMois && _DateMin != null && _DateMin != this && _DateMin.Date.AddMonths(1) < max)
                    max = _DateMin.Date.AddMonths(1);
                return max;
            }
        }

        private void Appliquer(DateTime valeur)
        {
            DateTime min = Minimum, max = Maximum;
            if (valeur < min || valeur > max)
            {
                if (_LimiteDateEx && _Date >= min && _Date <= max)
                    valeur = _Date;
                else
                    valeur = valeur < min ? min : max;
            }
            bool change = valeur != _Date;
            _Date = valeur;
            _Maj = true;
            try
            {
                if (valeur >= _Picker.MinDate && valeur <= _Picker.MaxDate)
                    _Picker.Value = valeur;
            }
            finally
            {
                _Maj = false;
            }
            if (change && DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        private void Picker_ValueChanged(object sender, EventArgs e)
        {
            if (!_Maj)
                Appliquer(_Picker.Value.Date);
        }

        private void DateMin_DataChanged(object sender, EventArgs e)
        {
            Appliquer(_Date);
        }
    }
}
