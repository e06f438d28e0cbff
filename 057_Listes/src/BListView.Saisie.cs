using System;
using System.Windows.Forms;

namespace Listes
{
    public partial class BListView
    {
        /// <summary>La barre de défilement horizontale (BHScrollBar) apparaît ou disparaît.</summary>
        public event EventHandler ChangeVisibleHScrollbar;

        /// <summary>Entrée sur la liste (hors saisie d'une case) agit sur la ligne sélectionnée.</summary>
        public bool ActionEnter { get; set; } = true;

        /// <summary>Épaisseur du bord de la liste, en pixels.</summary>
        public int DistanceAvecleBord
        {
            get
            {
                switch (BorderStyle)
                {
                    case BorderStyle.None: return 0;
                    case BorderStyle.Fixed3D: return SystemInformation.Border3DSize.Height;
                    default: return SystemInformation.BorderSize.Height;
                }
            }
        }

        /// <summary>Hauteur d'une barre de défilement horizontale.</summary>
        public int HauteurScrollBarH
        {
            get { return SystemInformation.HorizontalScrollBarHeight; }
        }

        /// <summary>La barre horizontale est montrée (colonnes plus larges que la liste).</summary>
        public bool IsHScrollVisible()
        {
            return _HScroll.Visible;
        }
    }
}
