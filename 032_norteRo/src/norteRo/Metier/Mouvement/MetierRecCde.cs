using System.Collections.Generic;
using System.Linq;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Réception sur commande : la partie des commandes à recevoir.
    /// </summary>
    public static partial class MetierRecCde
    {
        /// <summary>
        /// La condition SQL (alias d, l, e, m de detcde, ligcde, entcde, magasin) des lignes de
        /// commande à recevoir : toute la commande (0), les lignes Debut à Fin du magasin
        /// No_MagasinCde (1), ou les lignes Lignes (2) ; de la commande multi-magasins EntMulti ou
        /// de la commande No_EntCde. Les commandes annulées n'en sont pas.
        /// </summary>
        public static string ReceptionAutoWhere(int OptionDeSaisie, long? EntMulti, long? No_EntCde, List<long> Lignes, long? No_MagasinCde, long Debut, long Fin)
        {
            List<string> c = new List<string> { "e.annulation = false" };
            if (EntMulti.HasValue) c.Add("e.entmulti = " + EntMulti.Value);
            else if (No_EntCde.HasValue) c.Add("e.no_entcde = " + No_EntCde.Value);
            switch (OptionDeSaisie)
            {
                case 1:
                    if (No_MagasinCde.HasValue) c.Add("e.no_magasin = " + No_MagasinCde.Value);
                    c.Add("l.code_ligne BETWEEN " + Debut + " AND " + Fin);
                    break;
                case 2:
                    c.Add(Lignes == null || Lignes.Count == 0 ? "false" : "l.no_ligcde IN (" + string.Join(", ", Lignes.Select(n => n.ToString()).ToArray()) + ")");
                    break;
            }
            return string.Join(" AND ", c.ToArray());
        }
    }
}
