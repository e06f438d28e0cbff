/*
 * Describes one sortable level: a display label, an SQL field, a reference field and a hidden
 * flag. Each item also owns a list line, created in the constructor, whose data is the item
 * itself; the form's formatter reads it back to show Libelle. Hidden and the line's check box move
 * together: setting Hidden sets the box, and the form's check box handler sets Hidden.
 */
using System.ComponentModel;
using System.Windows.Forms;

using TemplateObjet;
using System.Drawing.Design;
using Listes;

namespace LanveTo
{
    public class SorterItem : Component
    {
        private string _Field = "";
        private string _Libelle = "";
        private string _NoRef = "";
        private bool _Hidden = false;

        internal CollectionSorterItem _Parent = null;
        public CollectionSorterItem Parent
        {
            get
            {
                return _Parent;
            }
        }

        [Browsable(true)]
        [DefaultValue("")]
        [Description("Obtient ou définit le champ de réference de la branche de l'arbre")]
        [Category("Données")]
        public string NoRef
        {
            set
            {
                // Repaints only on a real change, and only when the item sits in a collection that
                // has a form as parent.
                if (_NoRef != value)
                {
                    _NoRef = value;
                    // The item may not be in a collection yet, and a collection built without a
                    // form (as in AvTreeSorter) has no parent to repaint.
                    if (_Parent != null)
                        if (_Parent._Parent != null)
                            _Parent._Parent.Invalidate();
                }
            }
            get
            {
                return _NoRef;
            }
        }

        [Description("Obtient ou définit le nom de la branche de l'arbre à afficher dans le browse")]
        [Category("Données")]
        [Browsable(true)]
        [DefaultValue("")]
        public string Libelle
        {
            set
            {
                if (_Libelle != value)
                {
                    _Libelle = value;
                    if (_Parent != null)
                        if (_Parent._Parent != null)
                            _Parent._Parent.Invalidate();
                }
            }
            get
            {
                return _Libelle;
            }
        }

        [Description("Obtient ou définit le champ SQL associé à la branche de l'arbre")]
        [DefaultValue("")]
        [Browsable(true)]
        [Category("Données")]
        public string Field
        {
            set
            {
                if (_Field != value)
                {
                    _Field = value;
                    if (_Parent != null)
                        if (_Parent._Parent != null)
                            _Parent._Parent.Invalidate();
                }
            }
            get
            {
                return _Field;
            }
        }

        [Description("Obtient ou définit si la branche doit être cachée ou non")]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Données")]
        public bool Hidden
        {
            set
            {
                if (_Hidden != value)
                {
                    _Hidden = value;
                    // Hidden maps to Unchecked and visible to Checked. Because the setter skips
                    // equal values, the check box handler writing the same state back causes no
                    // extra work.
                    if (_Hidden)
                        _Line.data[0].Check = CheckState.Unchecked;
                    else
                        _Line.data[0].Check = CheckState.Checked;
                }
            }
            get
            {
                return _Hidden;
            }
        }

        internal BListViewItem _Line = null;

        public object Tag;

        public SorterItem()
        {
            // The line's single data slot holds this item, which FormatSorterItem casts back to
            // SorterItem for display.
            _Line = new BListViewItem(new BListViewModule(new object[] { this }));
            // _Hidden still holds its initial false here, so each new line starts checked.
            if (_Hidden)
                _Line.data[0].Check = CheckState.Unchecked;
            else
                _Line.data[0].Check = CheckState.Checked;
        }
        public SorterItem(string libelle, string field, string NoRef)
            : this()
        {
            // Fields are assigned directly, bypassing the setters, so no repaint happens; a new
            // item has no collection yet anyway.
            _Libelle = libelle;
            _Field = field;
            _NoRef = NoRef;
        }
    }
}
