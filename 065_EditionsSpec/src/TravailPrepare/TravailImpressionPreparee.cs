using System.Collections.Generic;
using TemplateObjet;

namespace EditionsSpec.TravailPrepare
{
    /// <summary>
    /// Un travail d'impression préparé (prepaimpression.paramsxml) : les étiquettes calculées, case
    /// par case ("" : case laissée vide), la largeur de la planche, et les mêmes étiquettes pour
    /// l'imprimante Eltron (EPL2).
    /// </summary>
    public class TravailImpressionPreparee : SerializableXml<TravailImpressionPreparee>
    {
        public string Titre = "";
        public int Colonnes = 3;
        public List<string> Cases = new List<string>();
        public string EltronData = "";
    }
}
