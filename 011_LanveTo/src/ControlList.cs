/*
 * Shows values as checkable entries, each labelled by its DescriptionAttribute when it has one.
 * Optional up and down buttons let the user reorder the entries. There is no separate model: the
 * order, the check marks and the values all live in the list box items. Order reads or writes the
 * whole ordered list with its checks. RawValue clears every check and then passes the given values
 * to Order as checked, which moves them to the top. Value converts between this and text joined
 * with ";".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace LanveTo
{
    /// <summary>
    /// Liste de valeurs à cocher (leur description pour texte), rangées par l'utilisateur après ActiveSorting :
    /// RawValue donne les valeurs cochées dans leur ordre.
    /// </summary>
    public class ControlList : UserControl
    {
        private readonly Label _Titre = new Label();
        private readonly CheckedListBox _Liste = new CheckedListBox();
        private readonly Button _Monter = new Button();
        private readonly Button _Descendre = new Button();

        /// <summary>
        /// Une valeur de la liste, affichée par sa description.
        /// </summary>
        private class Element
        {
            public readonly object Valeur;

            public Element(object Valeur)
            {
                this.Valeur = Valeur;
            }

            public override string ToString()
            {
                // For an enum value, ToString gives the member name, so GetField finds that member
                // and its Description. When no public field matches, the text falls back to
                // Convert.ToString.
                FieldInfo f = Valeur == null ? null : Valeur.GetType().GetField(Valeur.ToString());
                DescriptionAttribute d = f == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));
                return d != null ? d.Description : Convert.ToString(Valeur);
            }
        }

        public ControlList()
        {
            _Titre.Dock = DockStyle.Top;
            _Titre.Height = 18;
            _Liste.Dock = DockStyle.Fill;
            _Liste.CheckOnClick = true;
            Panel boutons = new Panel { Dock = DockStyle.Right, Width = 32 };
            _Monter.Text = "▲";
            _Monter.SetBounds(2, 2, 28, 28);
            _Descendre.Text = "▼";
            _Descendre.SetBounds(2, 32, 28, 28);
            _Monter.Click += delegate { Deplacer(-1); };
            _Descendre.Click += delegate { Deplacer(1); };
            boutons.Controls.Add(_Monter);
            boutons.Controls.Add(_Descendre);
            // The buttons stay hidden until ActiveSorting is called.
            boutons.Visible = false;
            // Docking is applied from the last added control backward. The title therefore takes
            // the top, the buttons take the right side below it, and the list fills the rest.
            Controls.Add(_Liste);
            Controls.Add(boutons);
            Controls.Add(_Titre);
        }

        [DefaultValue("")]
        public string Title
        {
            get { return _Titre.Text; }
            set { _Titre.Text = value ?? ""; }
        }

        /// <summary>
        /// Les valeurs offertes, aucune cochée.
        /// </summary>
        public void SetDatas(IEnumerable Valeurs)
        {
            // Replaces every entry, so all earlier checks and orderings are lost.
            _Liste.Items.Clear();
            foreach (object v in Valeurs)
                _Liste.Items.Add(new Element(v), false);
        }

        /// <summary>
        /// Montre les boutons qui montent et descendent la valeur choisie.
        /// </summary>
        public void ActiveSorting()
        {
            // The buttons' parent is the panel built in the constructor, so both buttons become
            // visible together.
            _Monter.Parent.Visible = true;
        }

        private void Deplacer(int Sens)
        {
            int i = _Liste.SelectedIndex;
            int j = i + Sens;
            // No selection, or moving past either end, does nothing.
            if (i < 0 || j < 0 || j >= _Liste.Items.Count)
                return;
            object e = _Liste.Items[i];
            // The check state is read before removal because the reinserted entry is not checked
            // until SetItemChecked restores it.
            bool coche = _Liste.GetItemChecked(i);
            _Liste.Items.RemoveAt(i);
            _Liste.Items.Insert(j, e);
            _Liste.SetItemChecked(j, coche);
            _Liste.SelectedIndex = j;
        }

        /// <summary>
        /// Toutes les valeurs dans leur ordre, avec leur état coché ; une valeur inconnue est ajoutée.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<KeyValuePair<object, bool>> Order
        {
            get
            {
                List<KeyValuePair<object, bool>> res = new List<KeyValuePair<object, bool>>();
                for (int i = 0; i < _Liste.Items.Count; i++)
                    res.Add(new KeyValuePair<object, bool>(((Element)_Liste.Items[i]).Valeur, _Liste.GetItemChecked(i)));
                return res;
            }
            set
            {
                // Null leaves the list unchanged.
                if (value == null)
                    return;
                // Each given value is moved to position pos in turn, and values not given keep
                // their relative order after them. Example: [A, B, C] with [(C, true), (A, false)]
                // gives [C, A, B]; C is checked, A is unchecked, and B keeps its check.
                int pos = 0;
                foreach (KeyValuePair<object, bool> kv in value)
                {
                    int i = Index(kv.Key);
                    // A value not in the list is wrapped in a new Element and inserted.
                    object e = i >= 0 ? _Liste.Items[i] : new Element(kv.Key);
                    if (i >= 0)
                        _Liste.Items.RemoveAt(i);
                    _Liste.Items.Insert(pos, e);
                    _Liste.SetItemChecked(pos, kv.Value);
                    pos++;
                }
            }
        }

        /// <summary>
        /// Les valeurs cochées dans leur ordre ; les valeurs données sont cochées et mises en tête dans leur ordre.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable RawValue
        {
            get
            {
                // Returns only the checked values, in displayed order.
                List<object> res = new List<object>();
                for (int i = 0; i < _Liste.Items.Count; i++)
                    if (_Liste.GetItemChecked(i))
                        res.Add(((Element)_Liste.Items[i]).Valeur);
                return res.ToArray();
            }
            set
            {
                List<KeyValuePair<object, bool>> ordre = new List<KeyValuePair<object, bool>>();
                if (value != null)
                    foreach (object v in value)
                        ordre.Add(new KeyValuePair<object, bool>(v, true));
                // All entries are unchecked first, so values not given end up unchecked.
                for (int i = 0; i < _Liste.Items.Count; i++)
                    _Liste.SetItemChecked(i, false);
                // Example: [A checked, B, C] with RawValue = [C] gives [C, A, B] with only C
                // checked.
                Order = ordre;
            }
        }

        /// <summary>
        /// Les valeurs cochées en texte, séparées par des « ; ».
        /// </summary>
        [DefaultValue("")]
        public string Value
        {
            get
            {
                List<string> res = new List<string>();
                foreach (object v in RawValue)
                    res.Add(Convert.ToString(v));
                // Joined with ";" and no spaces.
                return string.Join(";", res.ToArray());
            }
            set
            {
                List<object> valeurs = new List<object>();
                // Empty pieces are skipped and each piece is trimmed. A piece is matched against
                // the text of every entry's value, so text that matches no entry is ignored and,
                // unlike Order, adds nothing. Example: "B; C" selects B then C.
                foreach (string s in (value ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    for (int i = 0; i < _Liste.Items.Count; i++)
                        if (Convert.ToString(((Element)_Liste.Items[i]).Valeur) == s.Trim())
                            valeurs.Add(((Element)_Liste.Items[i]).Valeur);
                RawValue = valeurs;
            }
        }

        private int Index(object Valeur)
        {
            for (int i = 0; i < _Liste.Items.Count; i++)
                if (Equals(((Element)_Liste.Items[i]).Valeur, Valeur))
                    return i;
            return -1;
        }
    }
}
