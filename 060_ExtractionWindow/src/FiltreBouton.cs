using System;
using System.Windows.Forms;
using Filters;
using LoadResources;
using VegaControl;

namespace ExtractionWindow
{
    /// <summary>
    /// Bouton du filtre d'un écran : son menu vide le filtre ; SelectedFilter suit chaque
    /// changement du filtre.
    /// </summary>
    public class FiltreBouton : VButton
    {
        /// <summary>Présentation du bouton.</summary>
        public enum FilterButtonType
        {
            ButtonType1,
            Secondary,
            Condition
        }

        public FilterButtonType ButtonType { get; set; } = FilterButtonType.ButtonType1;

        /// <summary>Le filtre que le bouton règle.</summary>
        public FilterComponent FilterComponent { get; set; }

        /// <summary>Le filtre a changé.</summary>
        public event EventHandler SelectedFilter;

        public FiltreBouton()
        {
            Text = LoadPack.Translate("Filtre");
            ContextMenu = new ContextMenu();
            ContextMenu.MenuItems.Add(new MenuItem(LoadPack.Translate("Effacer le filtre"), delegate { Effacer(); }));
        }

        /// <summary>Vrai quand le filtre retient une partie des lignes.</summary>
        public bool IsFiltre
        {
            get { return FilterComponent != null && FilterComponent.XMLFilter != ""; }
        }

        /// <summary>Remet le filtre à tout retenir.</summary>
        public void Effacer()
        {
            if (FilterComponent == null) return;
            FilterComponent.ResetFilter();
            OnSelectedFilter();
        }

        protected void OnSelectedFilter()
        {
            Text = LoadPack.Translate(IsFiltre ? "Filtre actif" : "Filtre");
            if (SelectedFilter != null) SelectedFilter(this, EventArgs.Empty);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ContextMenu.Show(this, new System.Drawing.Point(0, Height));
        }
    }
}
