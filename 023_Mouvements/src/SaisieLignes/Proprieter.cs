/*
 * Builds one labelled input row for a property configured per user: the constructor reads the
 * property's type, label and choice list from the current user's parameters for a given level, and
 * picks a matching WinForms control. GetValue then turns what was entered into culture-independent
 * text. GetNiveau and GetTypePropriete tell the caller which property that text belongs to.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using norteRo.Metier.Mouvement;
using TemplateObjet.ParamsControl;

namespace TelleLio
{
    /// <summary>
    /// Saisie d'une propriété N d'un modèle (Modele vrai) ou d'un article, selon les réglages de
    /// l'utilisateur (ParamsModNameProprieteN, ParamsModTypeProprieteN, ParamsModFormuleProprieteN) :
    /// un libellé et sa zone (texte, nombre, case, date, liste).
    /// </summary>
    public class Proprieter : UserControl
    {
        private readonly bool _Modele;
        private readonly int _Niveau;
        private readonly LocalComportement.TypePropriete _Type;
        /// <summary>
        /// The label keeps a fixed width of 110 on the left, so the zone gets whatever width is
        /// left.
        /// </summary>
        private readonly Label _Libelle = new Label { Dock = DockStyle.Left, Width = 110, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly Control _Zone;

        /// <summary>Le modèle dont la propriété se saisit.</summary>
        public MetierModele MetierModele { get; set; }

        public Proprieter(bool Modele, byte Niveau)
        {
            _Modele = Modele;
            _Niveau = Niveau;
            // The key is built from a prefix, a field name and the level. For example, Modele true
            // and Niveau 3 read "ParamsModTypePropriete3"; Modele false reads
            // "ParamsCritTypePropriete3".
            string prefixe = "Params" + (Modele ? "Mod" : "Crit");
            IParamsValues p = Parametre.CurrentUser.Params;
            // The stored integer is cast without a check, so a value matching none of the cases
            // below falls to the default text box.
            _Type = (LocalComportement.TypePropriete)p.GetInt32(prefixe + "TypePropriete" + Niveau);
            _Libelle.Text = p.GetString(prefixe + "NamePropriete" + Niveau);
            switch (_Type)
            {
                case LocalComportement.TypePropriete.Booleen:
                    _Zone = new CheckBox();
                    break;
                case LocalComportement.TypePropriete.Date:
                    _Zone = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
                    break;
                case LocalComportement.TypePropriete.Numerique:
                case LocalComportement.TypePropriete.Reel:
                    // Numeric and Reel share one control; only Reel shows 2 decimals, and both are
                    // bounded to plus or minus 100000000.
                    _Zone = new NumericUpDown { Minimum = -100000000, Maximum = 100000000, DecimalPlaces = _Type == LocalComportement.TypePropriete.Reel ? 2 : 0 };
                    break;
                case LocalComportement.TypePropriete.Combo:
                    ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                    // Choices are separated by '|', so "A|B" gives two items; an empty formula
                    // string still yields one empty item.
                    foreach (string choix in p.GetString(prefixe + "FormulePropriete" + Niveau).Split('|'))
                        combo.Items.Add(choix);
                    _Zone = combo;
                    break;
                default:
                    _Zone = new TextBox();
                    break;
            }
            // The zone is added before the label because the control added later docks first. The
            // label takes its left strip, and the Fill zone then takes the rest.
            _Zone.Dock = DockStyle.Fill;
            Controls.Add(_Zone);
            Controls.Add(_Libelle);
            Height = 23;
        }

        /// <summary>Le numéro de la propriété.</summary>
        public int GetNiveau()
        {
            return _Niveau;
        }

        public LocalComportement.TypePropriete GetTypePropriete()
        {
            return _Type;
        }

        /// <summary>La valeur saisie en texte ("1"/"0" pour une case, date invariante, "" sans valeur).</summary>
        public string GetValue()
        {
            if (_Zone is CheckBox)
                return ((CheckBox)_Zone).Checked ? "1" : "0";
            if (_Zone is DateTimePicker)
                return ((DateTimePicker)_Zone).Checked ? ((DateTimePicker)_Zone).Value.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";
            if (_Zone is NumericUpDown)
                return ((NumericUpDown)_Zone).Value.ToString(CultureInfo.InvariantCulture);
            if (_Zone is ComboBox)
                return Convert.ToString(((ComboBox)_Zone).SelectedItem) ?? "";
            return _Zone.Text.Trim();
        }
    }
}
