using System.Collections.Generic;
using EditionsSpec.Etiquettes;
using LienSGBDM;
using RepCommon;
using RepGestionSQL;

namespace ImpressionDirect.Eltron
{
    public partial class OptionBons
    {
        /// <summary>Type des bons quand Ligne tient des n° de lignes (no_lig) ; null : des n° d'articles.</summary>
        public TypeBon? TypeBon;

        /// <summary>Marque seule retenue ("" : toutes).</summary>
        public string NoFiltreMarque = "";

        /// <summary>Les options Eltron d'une planche : son tri, ses intercalaires, son format, son type de bons.</summary>
        public static OptionBons CreateFromConfigurationPlanche(ConfigurationPlanche Configuration)
        {
            OptionBons o = new OptionBons();
            o.SortingEtiquettesStock = Configuration.SortingStock;
            o.Intercalaire = (Configuration.CalculOptions & PlancheEtiquettesOptions.EtiquettesIntercalaires) != 0;
            o.No_Etiquette = Configuration.NoEtiquette;
            switch (Configuration.Table)
            {
                case "cde": o.TypeBon = RepCommon.TypeBon.Commande; break;
                case "mvt": o.TypeBon = RepCommon.TypeBon.Mouvement; break;
                case "tra": o.TypeBon = RepCommon.TypeBon.Transfert; break;
            }
            return o;
        }

        /// <summary>
        /// Les n° d'articles à imprimer, un par étiquette : Ligne, ou les pièces des lignes de bons de
        /// Ligne (de la marque NoFiltreMarque), une fois chaque article quand Qte force le nombre.
        /// </summary>
        public List<string> Articles()
        {
            if (TypeBon == null)
                return Ligne;
            ConfigurationPlanche c = new ConfigurationPlanche();
            c.Table = ConfigurationPlanche.TableDuType(TypeBon.Value);
            c.Lignes = new List<string>(Ligne);
            if (NoFiltreMarque != "")
                c.Filtre.Include("Marque", NoFiltreMarque);
            List<string> a = c.LireArticles((ISqlConnectionsPool)SGBDM.ListeConnexions);
            return Qte > 0 ? new List<string>(new HashSet<string>(a)) : a;
        }
    }
}
