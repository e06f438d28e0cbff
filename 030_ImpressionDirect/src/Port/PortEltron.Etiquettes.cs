using System.Globalization;
using System.Text;
using EditionsSpec.Etiquettes;
using ImpressionDirect.Eltron;
using LienSGBDM;
using RepGestionSQL;

namespace ImpressionDirect
{
    public partial class PortEltron
    {
        /// <summary>
        /// Imprime en EPL2 une étiquette par article d'Options.Articles() (Ligne, ou les pièces des lignes de bons), dans l'ordre
        /// demandé : modèle, code modèle et taille, code barres du n° d'article, prix de vente ;
        /// Qte exemplaires de chacune (0 : un), précédées d'une intercalaire portant le format si demandé.
        /// </summary>
        public void PrintEtiquetteBon(OptionBons Options, DesignProgress.Traitment Source)
        {
            if (Options.Ligne == null || Options.Ligne.Count == 0)
                return;
            StringBuilder epl = new StringBuilder();
            if (Options.Intercalaire)
                epl.Append("\nN\nA20,40,0,4,1,1,R,\"" + Echappe(Options.No_Etiquette) + "\"\nP1\n");
            int copies = Options.Qte > 0 ? Options.Qte : 1;
            foreach (EtiquetteArticle a in PlancheEtiquettes.LireArticles((ISqlConnectionsPool)SGBDM.ListeConnexions, Options.Articles(), Options.SortingEtiquettesStock))
            {
                epl.Append("\nN\n");
                epl.Append("A20,10,0,3,1,1,N,\"" + Echappe(a.Libelle) + "\"\n");
                epl.Append("A20,40,0,2,1,1,N,\"" + Echappe((a.Code_Modele + " " + a.Taille).Trim()) + "\"\n");
                epl.Append("B20,70,0,1,2,4,60,B,\"" + a.No_Article + "\"\n");
                epl.Append("A20,160,0,4,1,1,N,\"" + a.Prix.ToString("0.00", CultureInfo.InvariantCulture) + "\"\n");
                epl.Append("P" + copies + "\n");
            }
            Envoyer(Encoding.GetEncoding("iso-8859-1").GetBytes(epl.ToString()));
        }

        private static string Echappe(string Texte)
        {
            return (Texte ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
