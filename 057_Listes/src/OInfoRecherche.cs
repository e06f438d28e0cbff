using System.Collections.Generic;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// Un niveau de l'arbre d'une liste (TreeColumn) : format de sa valeur et sens de son tri.
    /// </summary>
    public class OInfoRecherche
    {
        public ColumnCasing ColumnCasing { get; set; }
        public bool OrdreCroissant { get; set; } = true;

        /// <summary>Compare deux valeurs du niveau dans son sens de tri.</summary>
        public int Compare(object A, object B)
        {
            int c = BListView.CompareValeurs(A, B);
            return OrdreCroissant ? c : -c;
        }
    }

    /// <summary>Case à cocher d'une liste (bascule de l'affichage en arbre ...).</summary>
    public class CheckBoxList : VegaControl.VCheckBox
    {
    }

    public partial class BListView
    {
        private readonly List<OInfoRecherche> _OInfoRecherches = new List<OInfoRecherche>();

        /// <summary>Les niveaux de l'arbre, dans l'ordre des valeurs de TreeColumn.</summary>
        [System.ComponentModel.Browsable(false)]
        public List<OInfoRecherche> OInfoRecherches
        {
            get { return _OInfoRecherches; }
        }
    }
}
