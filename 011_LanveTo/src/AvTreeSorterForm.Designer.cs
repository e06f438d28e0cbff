using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Listes;
using VegaControl;
using RepCommon;
using Browse;

namespace LanveTo
{
    /// <summary>  
    /// Gestion et génération du TreeSorter  
    /// </summary>  
    public class AvTreeSorterForm : VUserControl
    {
        private BColumnHeader bColumnHeader1;
        private VButton vButtonUp;
        private VButton vButtonDown;
        internal BListView bListView1;
        private Listes.DragDroppers.ListDragDropper listDragDropper1;

        public AvTreeSorter TreeSorterParent
        {
            get
            {
                return _TreeSorterParent;
            }
            set
            {
                _TreeSorterParent = value;
            }
        }

        [Browsable(false)]
        public string ToutesDonnees
        {
            get
            {
                return _ToutesDonnees;
            }
            set
            {
                _ToutesDonnees = value;
            }
        }

        [Browsable(false)]
        public BrowseColumnHeader Column
        {
            get
            {
                return _Column;
            }
            set
            {
                _Column = value;
            }
        }

        [Browsable(false)]
        public Browse.Browse Browse
        {
            get
            {
                return _Browse;
            }
            set
            {
                _Browse = value;
            }
        }

        [Browsable(false)]
        [Category("Données")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Retourne la liste des libellés à afficher dans le TreeSorter et les champs SQL qui y correspondent")]
        public CollectionSorterItem SorterItems
        {
            get
            {
                return _SorterItems;
            }
            set
            {
                value._Parent = this;
                _SorterItems = value;
                ConstructList();
            }
        }

        public int HeaderHeight
        {
            get
            {
                return bListView1.TailleHeader;
            }
        }

        public int LineHeight
        {
            get
            {
                return bListView1.Tailleligne;
            }
        }

        private AvTreeSorter _TreeSorterParent = null;
        private CollectionSorterItem _SorterItems = null;
        private BrowseColumnHeader _Column = null;
        private Browse.Browse _Browse = null;
        private string _ToutesDonnees = null;
        private System.ComponentModel.IContainer components = null;

        ///// <summary>  
        ///// Constructeur  
        ///// </summary>  
        public AvTreeSorterForm()
        {
            _SorterItems = new CollectionSorterItem(this);

            InitializeComponent();

            //Mise en forme
            bColumnHeader1.procStyle = new ProcedureFormatage.PTransform(FormatSorterItem);

            bColumnHeader1.AddControl(vButtonDown);
            bColumnHeader1.AddControl(vButtonUp);
            bColumnHeader1.MargeColumn = new Rectangle(0, 0, -vButtonDown.Width - vButtonUp.Width - 6, 0);

            Control_Resize(bColumnHeader1, EventArgs.Empty);
            bColumnHeader1.Control.Resize += new EventHandler(Control_Resize);
        }

        void Control_Resize(object sender, EventArgs e)
        {
            vButtonDown.Size = new Size(bListView1.TailleHeader - 5, bListView1.TailleHeader - 5);
            vButtonDown.Location = new Point(bColumnHeader1.Width - vButtonDown.Width - 4, 1);
            vButtonUp.Size = new Size(bListView1.TailleHeader - 5, bListView1.TailleHeader - 5);
            vButtonUp.Location = new Point(vButtonDown.Location.X - vButtonUp.Width - 6, 1);
        }

        private string FormatSorterItem(TemplateObjet.ParamsControl.IParamsValues UserParam, IDonneeTransform IDonneeTransform, object[] data)
        {
            return (data[0] as SorterItem).Libelle;
        }

        /// <summary>  
        /// Fonction d'ajout des branches dans la liste  
        /// </summary>  
        internal void ConstructList()
        {
            try
            {
                bListView1.SuspendLayout();
                bListView1.Items.Clear();
                foreach (SorterItem si in _SorterItems)
                {
                    bListView1.Items.Add(si._Line);
                }
            }
            finally
            {
                bListView1.ResumeLayout();
            }
        }

        internal void Clear()
        {
            bListView1.Items.Clear();
            Invalidate();
        }

        internal void AddItem(SorterItem si)
        {
            bListView1.Items.Add(si._Line);
            Invalidate();
        }

        internal void RemoveItem(SorterItem si)
        {
            bListView1.Items.Remove(si._Line);
            Invalidate();
        }

        private void vButtonUp_Click(object sender, EventArgs e)
        {
            if (bListView1.Selected > 0)
            {
                int i = bListView1.Selected - 1;

                _SorterItems.SwapItems(i, i + 1);
                bListView1.Items.Reverse(i, 2);
                bListView1.Selected--;

                _TreeSorterParent.ApplyModifications();
                _Browse.GeneListe();

                Invalidate();
            }
        }

        private void vButtonDown_Click(object sender, EventArgs e)
        {
            if (bListView1.Selected < bListView1.Items.Count - 1 && bListView1.Selected > -1)
            {
                int i = bListView1.Selected;
                _SorterItems.SwapItems(i, i + 1);
                bListView1.Items.Reverse(i, 2);
                bListView1.Selected++;

                _TreeSorterParent.ApplyModifications();
                _Browse.GeneListe();

                Invalidate();
            }
        }

        ///// <summary>  
        ///// A chaque fois qu'une CheckBox est modifiée, le Browse est remis à jour  
        ///// </summary>  
        private void bListView1_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            foreach (BListViewItem i in e.Items)
            {
                if (i.data[0].Check == CheckState.Checked)
                    _SorterItems[bListView1.Items.IndexOf(i)].Hidden = false;
                else if (i.data[0].Check == CheckState.Unchecked)
                    _SorterItems[bListView1.Items.IndexOf(i)].Hidden = true;
            }

            _TreeSorterParent.ApplyModifications();
            _Browse.GeneListe();
            Invalidate();
        }

        private void bListView1_SizeChanged(object sender, EventArgs e)
        {
            Height = bListView1.TailleHeader + bListView1.Items.Count * bListView1.Tailleligne + 6;
        }

        private void listDragDropper1_EvAvantSwap(object sender, Listes.DragDroppers.SwapEventArgs e)
        {
            object[] obj = (object[])e.Item.data[0].Donnees;
            SorterItem si = (SorterItem)obj[0];

            int i = _SorterItems.IndexOf(si);
            _SorterItems.SwapItems(e.Index, i);
            _TreeSorterParent.ApplyModifications();
            _Browse.GeneListe();

            Invalidate();
        }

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
            this.bListView1 = new Listes.BListView();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.vButtonUp = new VegaControl.VButton();
            this.vButtonDown = new VegaControl.VButton();
            this.listDragDropper1 = new Listes.DragDroppers.ListDragDropper();
            this.SuspendLayout();
            // 
            // bListView1
            // 
            this.bListView1.AllowDrop = true;
            this.bListView1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
            this.bListView1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.bListView1.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.bListView1.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.bListView1.ColorGrille = System.Drawing.Color.LightGray;
            this.bListView1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
            this.bListView1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.bListView1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
            this.bListView1.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.bListView1.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader1});
            this.bListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bListView1.FenetrePop = false;
            this.bListView1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.bListView1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.bListView1.Location = new System.Drawing.Point(0, 0);
            this.bListView1.Metro = false;
            this.bListView1.Name = "bListView1";
            this.bListView1.Size = new System.Drawing.Size(179, 145);
            this.bListView1.TabIndex = 0;
            this.bListView1.TailleHeader = 20;
            this.bListView1.Tailleligne = 18;
            this.bListView1.TailleSupHeader = 20;
            this.bListView1.Text = "bListView1";
            this.bListView1.TreeColumn = null;
            this.bListView1.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.bListView1_EvCheckBoxChange);
            this.bListView1.SizeChanged += new System.EventHandler(this.bListView1_SizeChanged);
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.CheckBox = true;
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.FormatChamp = RepCommon.ColumnCasing.None;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.InfoToolTip = "Changer l\'ordre des éléments ci-dessous pour trier la liste à votre convenance";
            this.bColumnHeader1.ListView = this.bListView1;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Organisation";
            this.bColumnHeader1.Width = 174;
            // 
            // vButtonUp
            // 
            this.vButtonUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonUp.IconSize = 32;
            this.vButtonUp.ImageFromIconPack = "sqlpc_previous";
            this.vButtonUp.Location = new System.Drawing.Point(158, 0);
            this.vButtonUp.MultiLineLabel = true;
            this.vButtonUp.Name = "vButtonUp";
            this.vButtonUp.Size = new System.Drawing.Size(21, 21);
            this.vButtonUp.TabIndex = 1;
            this.vButtonUp.UseVisualStyleBackColor = true;
            this.vButtonUp.Click += new System.EventHandler(this.vButtonUp_Click);
            // 
            // vButtonDown
            // 
            this.vButtonDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.vButtonDown.IconSize = 32;
            this.vButtonDown.ImageFromIconPack = "sqlpc_next";
            this.vButtonDown.Location = new System.Drawing.Point(158, 27);
            this.vButtonDown.MultiLineLabel = true;
            this.vButtonDown.Name = "vButtonDown";
            this.vButtonDown.Size = new System.Drawing.Size(21, 21);
            this.vButtonDown.TabIndex = 2;
            this.vButtonDown.UseVisualStyleBackColor = true;
            this.vButtonDown.Click += new System.EventHandler(this.vButtonDown_Click);
            // 
            // listDragDropper1
            // 
            this.listDragDropper1.ParentListView = this.bListView1;
            this.listDragDropper1.Restriction = Listes.DragDroppers.ListDragDropper.RestrictMode.On;
            this.listDragDropper1.EvAvantSwap += new System.EventHandler<Listes.DragDroppers.SwapEventArgs>(this.listDragDropper1_EvAvantSwap);
            // 
            // AvTreeSorterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vButtonDown);
            this.Controls.Add(this.vButtonUp);
            this.Controls.Add(this.bListView1);
            this.Name = "AvTreeSorterForm";
            this.Size = new System.Drawing.Size(179, 145);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
