/*
 * Gives the analysis rows of a list their background colours through the list's cell styles.
 * InitList must run first. It appends one BStyle per InfoCouleur, in enum order, to the end of
 * StyleCase. It also records where that block starts and which columns it covers. AffectCouleur
 * then turns a colour into a cell Apparence by offsetting its enum value from that start, and
 * writes it into the covered cells of a row or into a single cell. Before InitList has run,
 * AffectCouleur does nothing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Listes
{
    /// <summary>
    /// Couleurs des lignes d'analyse (commandes, livraisons, ventes, stock ...) d'une liste :
    /// InitList ajoute un style par couleur à la liste, AffectCouleur les pose sur les cases.
    /// </summary>
    public class CouleurAnalyse
    {
        public enum InfoCouleur
        {
            Normal,
            Image,
            Saisissable,
            NonSaisissable,
            Analyse,
            AnalyseTraParClique,
            Cde,
            Cde2,
            CdeClient,
            Qci,
            Liv,
            Vente,
            VentesMagasin,
            PerfVentes,
            StocMagasin,
            StockReste,
            StockApres,
            StockApresSansRetour,
            StockDisponible,
            StockSansQci,
            ManqueTailles,
            Z1Z2,
            Z3,
            Z4,
            BleuClair,
            VioletClair,
            Jaune,
            Orange
        }

        /// <summary>
        /// Every InfoCouleur member needs an entry here, or InitList throws KeyNotFoundException on
        /// the missing one; some colours share a shade (Z1Z2 and StockSansQci are both LightGreen).
        /// </summary>
        private static readonly Dictionary<InfoCouleur, Color> _Fonds = new Dictionary<InfoCouleur, Color>
        {
            { InfoCouleur.Normal, SystemColors.Window },
            { InfoCouleur.Image, Color.WhiteSmoke },
            { InfoCouleur.Saisissable, Color.White },
            { InfoCouleur.NonSaisissable, Color.Gainsboro },
            { InfoCouleur.Analyse, Color.AliceBlue },
            { InfoCouleur.AnalyseTraParClique, Color.LightCyan },
            { InfoCouleur.Cde, Color.LightSteelBlue },
            { InfoCouleur.Cde2, Color.LightBlue },
            { InfoCouleur.CdeClient, Color.Thistle },
            { InfoCouleur.Qci, Color.Lavender },
            { InfoCouleur.Liv, Color.Honeydew },
            { InfoCouleur.Vente, Color.MistyRose },
            { InfoCouleur.VentesMagasin, Color.LavenderBlush },
            { InfoCouleur.PerfVentes, Color.Pink },
            { InfoCouleur.StocMagasin, Color.Beige },
            { InfoCouleur.StockReste, Color.LemonChiffon },
            { InfoCouleur.StockApres, Color.PaleGoldenrod },
            { InfoCouleur.StockApresSansRetour, Color.Khaki },
            { InfoCouleur.StockDisponible, Color.PaleGreen },
            { InfoCouleur.StockSansQci, Color.LightGreen },
            { InfoCouleur.ManqueTailles, Color.LightCoral },
            { InfoCouleur.Z1Z2, Color.LightGreen },
            { InfoCouleur.Z3, Color.Gold },
            { InfoCouleur.Z4, Color.Salmon },
            { InfoCouleur.BleuClair, Color.LightBlue },
            { InfoCouleur.VioletClair, Color.Plum },
            { InfoCouleur.Jaune, Color.LightYellow },
            { InfoCouleur.Orange, Color.NavajoWhite },
        };

        private BListView _Liste;
        private int _Premiere;
        private int _Nombre;
        private int _PremierStyle;

        /// <summary>Les couleurs couvrent Nombre colonnes de Liste depuis PremiereColonne.</summary>
        public void InitList(BListView Liste, int PremiereColonne, int Nombre)
        {
            _Liste = Liste;
            _Premiere = PremiereColonne;
            _Nombre = Nombre;
            // Rank in StyleCase of the first style added below, so styles already in the list keep
            // their rank; with 3 existing styles, Normal lands at index 3.
            _PremierStyle = Liste.StyleCase.Count;
            // Enum.GetValues returns the members sorted by value (0, 1, 2...), so each style's
            // rank is _PremierStyle plus the colour's value.
            foreach (InfoCouleur c in System.Enum.GetValues(typeof(InfoCouleur)))
            {
                BStyle s = new BStyle();
                s.BackColor = _Fonds[c];
                // Set to false, or the style keeps the row's background and BackColor never shows.
                s.ColorStyleBackDefaut = false;
                Liste.StyleCase.Add(s);
            }
        }

        /// <summary>Apparence (n° de style + 2) d'une couleur.</summary>
        private int Apparence(InfoCouleur Couleur)
        {
            // Apparence 0 and 1 are reserved (column style, disabled row), so style n is reached
            // with n + 2; with _PremierStyle 3 and Cde (value 6), this gives 3 + 6 + 2 = 11, which
            // selects StyleCase[9].
            return _PremierStyle + (int)Couleur + 2;
        }

        /// <summary>Colore les cases de la ligne.</summary>
        public void AffectCouleur(BListViewItem Ligne, InfoCouleur Couleur)
        {
            if (_Liste == null) return;
            // Clamped to the row's cell count, so a short row only colours the cells it has; with
            // first column 2, 5 columns and a 4-cell row, only cells 2 and 3 are coloured.
            int fin = System.Math.Min(Ligne.data.Length, _Premiere + _Nombre);
            for (int i = _Premiere; i < fin; i++)
            {
                // Empty cells have no module to carry an Apparence and are skipped.
                if (Ligne.data[i] != null) Ligne.data[i].Apparence = Apparence(Couleur);
            }
        }

        /// <summary>Colore la case de la colonne.</summary>
        public void AffectCouleur(BListViewItem Ligne, BColumnHeader Colonne, InfoCouleur Couleur)
        {
            // A column past the row's cells or a missing cell leaves the row as it is instead of
            // throwing.
            if (_Liste == null || Colonne.Index >= Ligne.data.Length || Ligne.data[Colonne.Index] == null) return;
            Ligne.data[Colonne.Index].Apparence = Apparence(Couleur);
        }
    }
}
