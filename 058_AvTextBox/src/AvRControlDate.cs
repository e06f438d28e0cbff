/*
 * Edits a date in a list cell through a short-format DateTimePicker with a check box. The check
 * box state stands for whether the cell holds a date at all.
 */
using System;
using System.Windows.Forms;
using Listes;

namespace AvTextBox
{
    /// <summary>Saisie d'une date dans une case de liste (sans date : aujourd'hui proposé, null rendu si vidée).</summary>
    public class AvRControlDate : ControlSaisie
    {
        public AvRControlDate()
            : base(new DateTimePicker())
        {
            Picker.Format = DateTimePickerFormat.Short;
            Picker.ShowCheckBox = true;
        }

        /// <summary>La zone de saisie.</summary>
        public DateTimePicker Picker
        {
            get { return (DateTimePicker)Control; }
        }

        public override object Donnee
        {
            // Only the date part is returned, without the time of day; an unchecked picker gives
            // null.
            get { return Picker.Checked ? (object)Picker.Value.Date : null; }
            set
            {
                object o = value is object[] && ((object[])value).Length > 0 ? ((object[])value)[0] : value;
                if (o is DateTime)
                {
                    Picker.Value = (DateTime)o;
                    Picker.Checked = true;
                }
                else
                {
                    // A picker always holds some date, so today is shown while the unchecked box
                    // marks the cell as empty.
                    Picker.Value = DateTime.Today;
                    Picker.Checked = false;
                }
            }
        }
    }
}
