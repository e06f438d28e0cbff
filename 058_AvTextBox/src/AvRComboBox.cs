/*
 * Edits a list cell through a drop-down-only ComboBox given to the ControlSaisie base, which Combo
 * casts back. Clear and Add fill the choices, and Donnee reads the selected text, or "" when
 * nothing is selected.
 */
using System;
using System.Windows.Forms;
using Listes;

namespace AvTextBox
{
    /// <summary>Saisie d'une case par une liste de choix (le texte choisi).</summary>
    public class AvRComboBox : ControlSaisie
    {
        public AvRComboBox()
            : base(new ComboBox())
        {
            Combo.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>La zone de saisie.</summary>
        public ComboBox Combo
        {
            get { return (ComboBox)Control; }
        }

        public void Clear()
        {
            Combo.Items.Clear();
        }

        public void Add(string Choix)
        {
            Combo.Items.Add(Choix ?? "");
        }

        public override object Donnee
        {
            get { return Combo.SelectedItem == null ? "" : Convert.ToString(Combo.SelectedItem); }
            set
            {
                object o = value is object[] && ((object[])value).Length > 0 ? ((object[])value)[0] : value;
                string s = (o == null || o is DBNull) ? "" : Convert.ToString(o);
                int i = Combo.Items.IndexOf(s);
                // Text not yet in the list is appended so it can be shown. Empty text keeps index
                // -1, which clears the selection.
                if (i < 0 && s != "") i = Combo.Items.Add(s);
                Combo.SelectedIndex = i;
            }
        }
    }
}
