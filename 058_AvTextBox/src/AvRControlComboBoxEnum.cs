/*
 * Edits an enumeration value in a list cell through an AvComboBoxEnum held by the ControlSaisie
 * base. The Type constructor hands the enumeration's assembly-qualified name to that combo.
 */
using System;
using Listes;
using VegaControl;

namespace AvTextBox
{
    /// <summary>
    /// Saisie d'une valeur d'énumération dans une case de liste : Donnee est { valeur }.
    /// </summary>
    public class AvRControlComboBoxEnum : ControlSaisie
    {
        public AvRControlComboBoxEnum()
            : base(new AvComboBoxEnum())
        {
            ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        }

        public AvRControlComboBoxEnum(Type Enum)
            : this()
        {
            ComboBox.Enumeration = Enum.AssemblyQualifiedName;
        }

        /// <summary>La liste déroulante.</summary>
        public AvComboBoxEnum ComboBox
        {
            get { return (AvComboBoxEnum)Control; }
        }

        public override object Donnee
        {
            // The value is wrapped in a one-element array, so no selection gives { null }.
            get { return new object[] { ComboBox.SelectedItem }; }
            set
            {
                // A non-empty array gives its first element; anything else is used as it stands.
                object v = value is object[] && ((object[])value).Length > 0 ? ((object[])value)[0] : value;
                ComboBox.SelectedItem = v;
            }
        }
    }
}
