namespace ralrifen_Referencier.Common
{
    /// <summary>
    /// Un paramètre du référenceur tel que l'éditent ses contrôles : sa valeur.
    /// </summary>
    public class InfoParam
    {
        public object Donnee;
    }
}
