using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace evleNex
{
    /// <summary>
    /// Arguments de la tâche d'importation des ventes Ralvemex EC.
    /// </summary>
    public class CronArgsRalvemexImportVente : SerializableXml<CronArgsRalvemexImportVente>
    {
        /// <summary>Serveur FTP des fichiers ventes ; sans hôte, le chemin est un dossier local.</summary>
        public VNWURL URL = new VNWURL();
        /// <summary>Le type des cartes des ventes importées.</summary>
        public string No_Type_Carte = "";
        /// <summary>Le vendeur des ventes importées.</summary>
        public string No_Vendeur = "";
    }
}
