namespace GestionBase.ClassWrite
{
    using GestionBase.ClassWrite.StuctureTable;
    using RepGestionSQL;

    /// <summary>
    /// Un modèle (table modele) lu par un de ses articles.
    /// </summary>
    public partial class TModele : AModele
    {
        /// <summary>Lit le modèle de l'article (critmod) No_CritMod.</summary>
        public static TModele CreateModeleOnCritmod(string No_CritMod, SQLDirectReader Source)
        {
            long no;
            long.TryParse(No_CritMod, out no);
            TModele modele = new TModele();
            modele.Traitment = Source;
            modele.Read("modele.no_modele = (SELECT c.no_modele FROM critmod AS c WHERE c.no_critmod = " + no + ")");
            return modele;
        }
    }
}
