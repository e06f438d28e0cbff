namespace Mouvements
{
    internal partial class DatasCdeRec
    {
        /// <summary>La saison par défaut (numéro et libellé) des articles du modèle créé dans la saisie des lignes.</summary>
        public long? _No_Saison;
        public string _DefSeasonName = "";
    }
}
