using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Listes;

namespace AvTextBox
{
    /// <summary>
    /// Liste des valeurs d'une énumération (Enumeration : nom qualifié du type), une par ligne, avec
    /// son libellé ; Filter n'en garde que certaines, IFilter en retire (la première reste choisie si le choix
    /// disparaît) ; un double clic clique DoubleClic.
    /// </summary>
    public class AvListEnum : BListView
    {
        private readonly BColumnHeader _Colonne = new BColumnHeader();
        private string _Enumeration = "";
        private Type _Type;
        private List<object> _Garder;
        private List<object> _Retirer;

        public AvListEnum()
        {
            HeaderVisible = false;
            _Colonne.Width = 400;
            Columns.Add(_Colonne);
        }

        /// <summary>Nom qualifié par l'assembly du type de l'énumération.</summary>
        public string Enumeration
        {
            get { return _Enumeration; }
            set
            {
                _Enumeration = value ?? "";
                _Type = Trouve(_Enumeration);
                Remplit();
            }
        }

        /// <summary>Bouton cliqué par un double clic sur une ligne.</summary>
        public Control DoubleClic { get; set; }

        /// <summary>La valeur de la ligne sélectionnée (null sans sélection).</summary>
        public object SelectedItem
        {
            get { return SelectValide() ? Items[Selected].data[Columns.Count].donnee : null; }
            set
            {
                for (int i = 0; i < Items.Count; i++)
                    if (Equals(Items[i].data[Columns.Count].donnee, value)) { Selected = i; return; }
                if (value == null && Items.Count > 0) Selected = -1;
            }
        }

        /// <summary>Ne garde que ces valeurs.</summary>
        public void Filter(params object[] Valeurs)
        {
            _Garder = Valeurs == null ? null : new List<object>(Valeurs);
            Remplit();
        }

        /// <summary>Retire ces valeurs.</summary>
        public void IFilter(params object[] Valeurs)
        {
            _Retirer = Valeurs == null ? null : new List<object>(Valeurs);
            Remplit();
        }

        private static Type Trouve(string Nom)
        {
            if (Nom == "") return null;
            Type t = Type.GetType(Nom, false);
            if (t != null) return t;
            string nomType = Nom.Split(',')[0].Trim();
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(nomType, false);
                if (t != null) return t;
            }
            return null;
        }

        private void Remplit()
        {
            object choix = SelectedItem;
            BListViewItemCollection lignes = new BListViewItemCollection();
            if (_Type != null && _Type.IsEnum)
            {
                foreach (object v in Enum.GetValues(_Type))
                {
                    if (_Garder != null && !_Garder.Contains(v)) continue;
                    if (_Retirer != null && _Retirer.Contains(v)) continue;
                    BListViewItem l = new BListViewItem(Columns.Count + 1);
                    l.data[0].donnee = VegaControl.AvComboBoxEnum.Libelle(v);
                    l.data[Columns.Count].donnee = v;
                    lignes.Add(l);
                }
            }
            BListViewItem choisie = lignes.Count > 0 ? lignes[0] : null;
            foreach (BListViewItem l in lignes)
                if (Equals(l.data[Columns.Count].donnee, choix)) choisie = l;
            RemplaceItems(lignes, choisie);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            IButtonControl b = DoubleClic as IButtonControl;
            if (b != null && SelectValide()) b.PerformClick();
        }
    }
}
