using System;
using System.Windows.Forms;

namespace Listes
{
    public partial class BListView
    {
#pragma warning disable 67
        /// <summary>La barre de défilement horizontale apparaît ou disparaît (la liste n'en a pas : jamais levé).</summary>
        public event EventHandler ChangeVisibleHScrollbar;
#pragma warning restore 67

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

        /// <summary>La liste n'a pas de barre horizontale : les colonnes au-delà de la largeur sont coupées.</summary>
        public bool IsHScrollVisible()
        {
            return false;
        }
    }
}
