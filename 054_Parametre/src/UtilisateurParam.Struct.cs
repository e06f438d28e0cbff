namespace Parametre
{
    /// <summary>Lecture et écriture des réglages de confort par valeur (booléen, entier, énumération ...).</summary>
    public static class UtilisateurParamStruct
    {
        /// <summary>Le réglage Cle de la fonction, converti au type de Defaut, ou Defaut s'il n'a pas été gardé.</summary>
        public static object GetParamStruct(this UtilisateurParam Params, string Fonction, string Cle, object Defaut)
        {
            return Params.GetParam<object>(Fonction, Cle, Defaut);
        }

        /// <summary>Garde le réglage Cle de la fonction.</summary>
        public static void SetParamStruct(this UtilisateurParam Params, string Fonction, string Cle, object Valeur)
        {
            Params.SetParam(Fonction, Cle, Valeur);
        }
    }
}
