/*
 * Shows a small docked button that opens a popup for choosing the sort order of a Browse, and
 * turns the current order and visibility of sorter items into SQL settings on that Browse. On
 * click, the popup's AvTreeSorterForm receives the same collection, Browse, column and fallback
 * text as this control, so reordering or checking items in the popup changes this control's own
 * list. After each change, the popup calls ApplyModifications on this control and then regenerates
 * the Browse. Browse and Column must be set before ApplyModifications runs, because it writes to
 * both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;
using RepCommon;
using Browse;

namespace LanveTo
{
    /// <summary>  
    /// Cadre de sélection multi-niveaux  
    /// </summary>  
    public class AvTreeSorter : VUserControl
    {
        VButtonComboBox vButtonTree;
        utilitaires.PopupWindowHelper popupWindowHelper = new utilitaires.PopupWindowHelper();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created without a parent form; the popup form becomes its parent when the collection is
        /// assigned to that form's SorterItems.
        /// </summary>
        private CollectionSorterItem _SorterItems = new CollectionSorterItem();
        /// <summary>
        /// Content serialization lets the designer fill this get-only collection item by item
        /// rather than replace it.
        /// </summary>
        [Description("Retourne la liste des libellés à afficher dans le TreeSorter et les champs SQL qui y correspondent")]
        [Category("Données")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CollectionSorterItem SorterItems 
        {
            get
            {
                return _SorterItems;
            }
        }

        private BrowseColumnHeader _Column = null;
        [Browsable(true)]
        [Description("Obtient ou définit la colonne du Browse qui contient les données à trier")]
        [Category("Données")]
        public BrowseColumnHeader Column
        {
            set
            {
                _Column = value;
            }
            get
            {
                return _Column;
            }
        }

        private Browse.Browse _Browse = null;
        [Description("Obtient ou définit le Browse de la fenêtre à trier")]
        [Category("Données")]
        [Browsable(true)]
        public Browse.Browse Browse
        {
            set
            {
                _Browse = value;
            }
            get
            {
                return _Browse;
            }
        }

        private string _ToutesDonnees = null;
        [Browsable(true)]
        [Category("Données")]
        [Description("Obtient ou définit le texte à afficher dans le Browse lorsqu'un tri est impossible")]
        public string ToutesDonnees
        {
            set
            {
                _ToutesDonnees = value;
            }
            get
            {
                return _ToutesDonnees;
            }
        }

        public AvTreeSorter()
        {
            InitializeComponent();
        }

        ///// <summary>  
        ///// Ouvre un popup selectionnable  
        ///// </summary>  
        private void vButtonTree_Click(object sender, EventArgs e)
        {
            // A new popup is built on every click and receives this control as its constructor
            // argument.
            SelectTreeSorter t = new SelectTreeSorter(this);

            // Assigning the collection makes the popup form its parent and rebuilds the form's
            // list from it.
            t.avTreeSorterForm1.SorterItems = _SorterItems;
            t.avTreeSorterForm1.Browse = _Browse;
            t.avTreeSorterForm1.Column = _Column;
            t.avTreeSorterForm1.ToutesDonnees = _ToutesDonnees;

            // The button's left and bottom edges are in this control's client coordinates, so
            // converting them gives the screen point just under the button where the popup opens.
            Point pt = this.PointToScreen(new Point(vButtonTree.Left, vButtonTree.Bottom));

            popupWindowHelper.ShowPopup(this.FindForm(), t, pt);
        }

        ///// <summary>  
        ///// Allows you to flush the changes made so that they are taken into account in the list  
        ///// </summary>  
        public void ApplyModifications()
        {
            string addOrder = "";
            string champRef = "''";
            // Only items that are visible and have both a field and a reference take part.
            // Collection order sets the sort priority.
            foreach (SorterItem si in _SorterItems)
            {
                if (!si.Hidden && si.NoRef != "" && si.Field != "")
                {
                    addOrder += si.Field + ", ";
                    // Each item wraps the previous expression. For example, with items a/ra and
                    // b/rb, the result goes from '' to addstr(ra,'-','') and then to
                    // addstr(rb,'-',addstr(ra,'-','')).
                    champRef = string.Format("addstr({1},'-',{0})", champRef, si.NoRef);
                }
            }
            if (addOrder != "")
            {
                // Drops the trailing ", ", so "a, b, " becomes "a, b".
                addOrder = addOrder.Remove(addOrder.Length - 2);
                _Browse.SqlAddOrder = addOrder;
                _Browse.SqlChampDeReference = champRef;
            }
            else
            {
                // With no usable item, the column shows the fallback text as a quoted SQL literal.
                // Embedded quotes are doubled, and null gives ''.
                addOrder = "'" + (_ToutesDonnees ?? "").Replace("'", "''") + "'";
                _Browse.SqlAddOrder = "";
                _Browse.SqlChampDeReference = "'1'";
            }
            // The column receives either the joined field list or the quoted fallback text.
            _Column.ChampSQL = addOrder;
        }

        #region Code généré par le Concepteur de composants  

        /// <summary>   
        /// Nettoyage des ressources utilisées.  
        /// </summary>  
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants  

        /// <summary>  
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas  
        /// le contenu de cette méthode avec l'éditeur de code.  
        /// </summary>  
        private void InitializeComponent()
        {
            this.vButtonTree = new VegaControl.VButtonComboBox();
            this.SuspendLayout();
            //   
            // vButtonTree  
            //   
            this.vButtonTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vButtonTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vButtonTree.Location = new System.Drawing.Point(0, 0);
            this.vButtonTree.MultiLineLabel = true;
            this.vButtonTree.Name = "vButtonTree";
            this.vButtonTree.Size = new System.Drawing.Size(21, 21);
            this.vButtonTree.TabIndex = 3;
            this.vButtonTree.TabStop = false;
            this.vButtonTree.Click += new System.EventHandler(this.vButtonTree_Click);
            //   
            // AvTreeSorter  
            //   
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vButtonTree);
            this.Name = "AvTreeSorter";
            this.Size = new System.Drawing.Size(21, 21);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
