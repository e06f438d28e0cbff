using IOLicence;

using norroZo;
using GestionBase;


using System.Data.SqlClient;
using LoadResources;
using System.Security.Cryptography;
using NetworkLayer.Utilitaires;


namespace melbeRia
{
    /// <summary>
    /// Paramètres de l'exécution serveur de l'import clients
    /// </summary>
    public class CronArgsImportClient : TemplateObjet.SerializableXml<CronArgsImportClient>
    {
        /// <summary>
        /// URL du fichier centralisée sur le FTP
        /// </summary>

        public VNWURL URL = new VNWURL();
        /// <summary>
        /// Empty by default, so a scheduled import has no recipient or subject until they are set.
        /// </summary>
        public string EmailAddress = "";
        public string EmailSubject = "";
    }
    /// <summary>
    /// Classe d'initialisation du plug-in clients privatisé
    /// </summary>
    public class PlugInfos : PlugIns.Plugin
    {

        /// <summary>
        /// Retourne le nom du plug-in
        ///</summary>
        protected override string GetName()
        {
            return "piu-Private";
        }

        /// <summary>
        /// Retourne le besoin spécifique du plug-in
        ///</summary>
        protected override string GetSpecificsNeed()
        {
            // Returned as the specific need this plug-in depends on.
            return "Private";
        }

        /// <summary>
        /// Retourne la liste des entrées du plugin 
        ///</summary>
        protected override PlugIns.PluginEntry[] GetEntries()
        {
            // Both tasks share the same menu group and the ModificationClientVisible right. The
            // third argument names each task's argument type as a type-name string, so renaming
            // that type breaks the entry silently.
            return new PlugIns.PluginEntry[] {
             new PlugIns.PluginCronTache(LoadResources.LoadPack.Translate("Private importation clients"), typeof(TacheImportClient), "Private.ArgsImportClient, Private", LoadResources.LoadPack.Translate("Import - Export/Private"), CSTRights.ModificationClientVisible)

               ,new PlugIns.PluginCronTache(LoadResources.LoadPack.Translate("Private export clients"), typeof(TacheExportClient), "Private.ArgsExportClient, Private", LoadResources.LoadPack.Translate("Import - Export/Private"), CSTRights.ModificationClientVisible)



            };
        }
    }






    /// <summary>
    /// Structure de la tache ImportClient.
    /// Les colonnes doivent être ajoutées à la fin.
    /// SURTOUT PAS AU DEBUT!!!!!! 
    /// </summary>
    public enum Post
    {
        /// <summary>
        /// Each member's position is its column index in the import file, counting from zero (ident
        /// = 0, nom = 1, datemaj = 38). Inserting or reordering members shifts every later index,
        /// so new columns go only at the end.
        /// </summary>
        ident,
        nom,
        prenom,
        tel1,
        tel2,
        sex,
        jj1,
        jj2,
        jj3,
        mm1,
        mm2,
        mm3,
        aa1,
        aa2,
        aa3,
        crit1,
        crit2,
        crit3,
        mail,
        motdepasse,
        typemailingmembre,
        adresse1,
        adresse2,
        adresse3,
        codepostal,
        ville,
        tel3,
        Fax,
        pays,
        datecreateclient,
        Md5,
        sizephoto,
        photo,
        datevalidite,
        datecreation,
        p100,
        code,
        nbcode,
        datemaj

    }
}
