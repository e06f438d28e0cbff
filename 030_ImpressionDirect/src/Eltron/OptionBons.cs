using System.Collections.Generic;
using EditionsSpec.Etiquettes;

namespace ImpressionDirect.Eltron
{
    /// <summary>
    /// Ce que l'imprimante d'étiquettes Eltron doit imprimer.
    /// </summary>
    public partial class OptionBons
    {
        public enum Modes
        {
            /// <summary>Ligne contient des n° d'articles (une étiquette par entrée).</summary>
            No_Etiquette
        }

        public Modes Mode = Modes.No_Etiquette;

        /// <summary>Format d'étiquette (table etiquette).</summary>
        public string No_Etiquette = "";

        /// <summary>Les n° à imprimer.</summary>
        public List<string> Ligne = new List<string>();

        /// <summary>Ordre d'impression.</summary>
        public SortEtiquettesStock[] SortingEtiquettesStock = new SortEtiquettesStock[0];

        public SortEtiquettesStock[] SortEtiquettesStock
        {
            get { return SortingEtiquettesStock; }
            set { SortingEtiquettesStock = value; }
        }

        /// <summary>Étiquette intercalaire avant chaque série.</summary>
        public bool Intercalaire = false;

        /// <summary>Exemplaires par entrée (0 : un).</summary>
        public int Qte = 0;
    }
}
