using System.Globalization;
using System.Text;
using EditionsSpec.Etiquettes;
using LienSGBDM;
using RepGestionSQL;

namespace ImpressionDirect.Eltron
{
    /// <summary>
    /// Les étiquettes d'un bon pour l'imprimante Eltron, préparées sans être envoyées.
    /// </summary>
    public static class EltronBon
    {
        /// <summary>
        /// Le texte EPL2 des étiquettes d'Options.Ligne (n° d'articles, une étiquette par entrée) dans
        /// l'ordre demandé, Qte exemplaires de chacune (0 : un), une intercalaire d'abord si demandée ;
        /// "" s'il n'y en a aucune.
        /// </summary>
        public static string LoadData(DesignProgress.Traitment Source, OptionBons Options)
        {
            if (Options.Ligne == null || Options.Ligne.Count == 0)
                return "";
            System.Collections.Generic.List<string> articles = Options.Articles();
            StringBuilder epl = new StringBuilder();
            if (Options.Intercalaire)
                epl.Append("\nN\nA20,40,0,4,1,1,R,\"" + Echappe(Options.No_Etiquette) + "\"\nP1\n");
            int copies = Options.Qte > 0 ? Options.Qte : 1;
            foreach (EtiquetteArticle a in PlancheEtiquettes.LireArticles((ISqlConnectionsPool)SGBDM.ListeConnexions, articles, Options.SortingEtiquettesStock))
            {
                if (Source != null)
                    Source.CancelCheck();
                epl.Append("\nN\n");
                epl.Append("A20,10,0,3,1,1,N,\"" + Echappe(a.Libelle) + "\"\n");
                epl.Append("A20,40,0,2,1,1,N,\"" + Echappe((a.Code_Modele + " " + a.Taille).Trim()) + "\"\n");
                epl.Append("B20,70,0,1,2,4,60,B,\"" + a.No_Article + "\"\n");
                epl.Append("A20,160,0,4,1,1,N,\"" + a.Prix.ToString("0.00", CultureInfo.InvariantCulture) + "\"\n");
                epl.Append("P" + copies + "\n");
            }
            return epl.ToString();
        }

        private static string Echappe(string Texte)
        {
            return (Texte ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
