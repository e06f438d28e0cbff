using System;

namespace Listes
{
    public partial class BListView
    {
        private int _Suspensions;

        /// <summary>Suspend le dessin de la liste jusqu'à EndUpdate (les appels s'emboîtent).</summary>
        public void BeginUpdate()
        {
            _Suspensions++;
        }

        /// <summary>Reprend le dessin suspendu par BeginUpdate et redessine la liste.</summary>
        public void EndUpdate()
        {
            if (_Suspensions > 0) _Suspensions--;
            if (_Suspensions == 0) Invalidate();
        }

        /// <summary>Le dessin est suspendu (BeginUpdate).</summary>
        protected bool DessinSuspendu
        {
            get { return _Suspensions > 0; }
        }
    }

    public partial class ListeAvecBouton
    {
        private VegaControl.VMenuItem _MenuSauve;

        /// <summary>Le menu contextuel (MBrowse) propose de garder la largeur des colonnes.</summary>
        public bool MenuSauve { get; set; } = true;

        /// <summary>À l'ouverture du menu : l'entrée qui garde les colonnes, selon MenuSauve.</summary>
        private void MBrowse_PopupSauve(object sender, EventArgs e)
        {
            if (_MenuSauve == null)
            {
                _MenuSauve = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Garder la largeur des colonnes"));
                _MenuSauve.Click += delegate
                {
                    AvForm.VForm f = FindForm() as AvForm.VForm;
                    if (f != null) SauveColonnes(f.UserConfort);
                };
            }
            if (MenuSauve && !MBrowse.MenuItems.Contains(_MenuSauve)) MBrowse.MenuItems.Add(_MenuSauve);
            else if (!MenuSauve && MBrowse.MenuItems.Contains(_MenuSauve)) MBrowse.MenuItems.Remove(_MenuSauve);
        }
    }
}
