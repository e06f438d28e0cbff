using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>Ordre des valeurs d'un AvComboBoxEnum.</summary>
    public enum TypeTriEnum
    {
        /// <summary>
        /// Keeps the order of Enum.GetValues, which is by underlying value.
        /// </summary>
        PasDeTri,
        Alphabetique,
        /// <summary>
        /// Ascending, ignoring case.
        /// </summary>
        AlphaCroissantSansInsensible,
        Descending
    }

    /// <summary>
    /// Liste déroulante des valeurs d'une énumération nommée par Enumeration ("Type, Assembly") ;
    /// SelectedItem est la valeur de l'énumération, le texte est sa Description si elle en a une.
    /// Filter restreint la liste à certaines valeurs ; les lignes alternent deux couleurs.
    /// </summary>
    public class AvComboBoxEnum : ComboBox
    {
        private string _Enumeration = "";
        private TypeTriEnum _SortMode = TypeTriEnum.PasDeTri;
        private Type _Type;
        private List<object> _Filtre;

        public AvComboBoxEnum()
        {
            FormattingEnabled = true;
        }

        public Color BackColor_ligne1 { get; set; } = SystemColors.Window;
        public Color BackColor_ligne2 { get; set; } = SystemColors.Window;
        public Color ForeColor_ligne1 { get; set; } = SystemColors.WindowText;
        public Color ForeColor_ligne2 { get; set; } = SystemColors.WindowText;

        /// <summary>Nom qualifié du type de l'énumération.</summary>
        public string Enumeration
        {
            get { return _Enumeration; }
            set
            {
                // The filter is dropped because its values belonged to the previous type.
                _Enumeration = value ?? "";
                _Type = TrouveType(_Enumeration);
                _Filtre = null;
                Remplir();
            }
        }

        public TypeTriEnum SortMode
        {
            get { return _SortMode; }
            set { _SortMode = value; Remplir(); }
        }

        /// <summary>
        /// Ne garde que les valeurs données (valeurs seules, tableaux ou listes de valeurs).
        /// </summary>
        public void Filter(params object[] valeurs)
        {
            if (valeurs == null)
                _Filtre = null;
            else
            {
                _Filtre = new List<object>();
                foreach (object v in valeurs)
                {
                    // Strings are enumerable, so they are excluded here to count as one value.
                    // Null values are dropped. Filter(null) removes the filter, while Filter()
                    // with no argument empties the list.
                    if (v is IEnumerable && !(v is string))
                        foreach (object o in (IEnumerable)v)
                            _Filtre.Add(o);
                    else if (v != null)
                        _Filtre.Add(v);
                }
            }
            Remplir();
        }

        /// <summary>Texte affiché pour une valeur : sa Description, sinon son nom.</summary>
        public static string Libelle(object valeur)
        {
            if (valeur == null)
                return "";
            // Combined flags or undefined values have no field of that name, so their name is
            // shown.
            FieldInfo fi = valeur.GetType().GetField(valeur.ToString());
            if (fi != null)
            {
                var desc = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if (desc != null)
                    return desc.Description;
            }
            return valeur.ToString();
        }

        internal static Type TrouveType(string nom)
        {
            if (string.IsNullOrEmpty(nom))
                return null;
            Type t = Type.GetType(nom, false);
            if (t != null)
                return t;
            // L'assemblée nommée peut avoir changé de nom : le type est cherché par son nom complet.
            string nomType = nom.Split(',')[0].Trim();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(nomType, false);
                if (t != null)
                    return t;
            }
            return null;
        }

        private void Remplir()
        {
            // Saved before Items.Clear so the selection can be restored.
            object selection = SelectedItem;
            BeginUpdate();
            try
            {
                Items.Clear();
                // The return still runs EndUpdate, and leaves the list empty with no selection.
                if (_Type == null || !_Type.IsEnum)
                    return;
                // Aliases of the same value are equal once boxed, so each value is listed once.
                IEnumerable<object> valeurs = Enum.GetValues(_Type).Cast<object>().Distinct();
                if (_Filtre != null)
                    valeurs = valeurs.Where(v => _Filtre.Any(f => f.GetType() == _Type ? f.Equals(v) : Convert.ToInt64(f) == Convert.ToInt64(v)));
                switch (_SortMode)
                {
                    case TypeTriEnum.Alphabetique:
                        valeurs = valeurs.OrderBy(v => Libelle(v), StringComparer.CurrentCulture);
                        break;
                    case TypeTriEnum.AlphaCroissantSansInsensible:
                        valeurs = valeurs.OrderBy(v => Libelle(v), StringComparer.CurrentCultureIgnoreCase);
                        break;
                    case TypeTriEnum.Descending:
                        valeurs = valeurs.OrderByDescending(v => Libelle(v), StringComparer.CurrentCulture);
                        break;
                }
                Items.AddRange(valeurs.ToArray());
            }
            finally
            {
                EndUpdate();
            }
            // The previous value is kept if it is still listed, otherwise the first item is
            // selected. An empty list selects nothing.
            if (selection != null && Items.Contains(selection))
                SelectedItem = selection;
            else if (Items.Count > 0)
                SelectedIndex = 0;
        }

        protected override void OnFormat(ListControlConvertEventArgs e)
        {
            // Enum items show their Description, the same text used for sorting.
            if (e.ListItem != null && e.ListItem.GetType().IsEnum)
                e.Value = Libelle(e.ListItem);
            else
                base.OnFormat(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1, with no item to draw, is left to the base control.
            if (e.Index < 0)
            {
                base.OnDrawItem(e);
                return;
            }
            bool selection = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // Only called when DrawMode is owner-draw. Even rows use the ligne1 colours, odd rows
            // ligne2, and the selected row the system highlight.
            Color fond = selection ? SystemColors.Highlight : (e.Index % 2 == 0 ? BackColor_ligne1 : BackColor_ligne2);
            Color texte = selection ? SystemColors.HighlightText : (e.Index % 2 == 0 ? ForeColor_ligne1 : ForeColor_ligne2);
            using (Brush b = new SolidBrush(fond))
                e.Graphics.FillRectangle(b, e.Bounds);
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, texte,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
