using System;
using RepGestionBase;
using RepCommon;
using RepCommon.Classes;
using RepGestionSQL;
using RepMetier;
using Filters;
using RepCommon.Formats;

namespace torbeZo
{
    /// <summary>
    /// DefOption du client, appelée au démarrage de ralrifen-Systeme
    /// </summary>
    public class OptionClient
    {
        /// <summary>
        /// Every setting here is a public static field, so an instance carries no state and none is
        /// needed to read them. A value assigned at run time applies to the whole process and to
        /// every customer created or updated afterwards, not just one screen. The initial values
        /// are set once, when the type is first used. CarteDefaut therefore takes the integer value
        /// of Attente.CARTE at that point, as a decimal string. SaisieCodeBarre only works together
        /// with CarteDefaut set to "0".
        /// </summary>
        public OptionClient()
        {
        }
        /// <summary>
        /// Indicatif des client par defaut
        /// </summary>
        public static String IdentDefaut = "";
        /// <summary>
        /// Civilité par defaut en saisie d'un client, merci appel systématique à clsClient.Civilite(OptionClient.SexeDefaut)
        /// </summary>
        public static RepCommon.Sexe SexeDefaut = Sexe.Mme;
        /// <summary>
        /// TypeMembre par defaut, utilisé dans fnEnregistrer pour alimenter colonne Colint01RefClient
        /// lors de la mise à jour des données d'un client
        /// </summary>
        public static RepCommon.Formats.TypeMembre TypeMembre = RepCommon.Formats.TypeMembre.NonConcerne;
        /// <summary>
        /// TypeClient par defaut lors de l'ajout d'un client
        /// </summary>
        public static RepCommon.TypeClient TypeClient = TypeClient.plafacturedetail;
        /// <summary>
        /// TypeCompte par defaut lors de l'ajout d'un client
        /// </summary>
        public static RepCommon.TypeCompte TypeCompte = TypeCompte.Rabais;
        /// <summary>
        /// Code de la carte à générer automatiquement en création de client merci appel systématique via NumeroCarte()
        /// </summary>
        public static string CarteDefaut = ((int)Attente.CARTE).ToString();
        /// <summary>
        /// Entre crochets Rabais-Client-SousCategorie
        /// </summary>
        public static string TypeCode = "299999";
        /// <summary>
        /// False par defaut, si true, affiche le champ code-barre en saisie client foctionne avec CarteDefaut à 0
        /// </summary>
        public static bool SaisieCodeBarre = false;
        /// <summary>
        /// Force la saisie du code postale sans ville, eg client étrangé non liés à une ville
        /// </summary>
        public static bool ForceCpVille = false;
    }
}
