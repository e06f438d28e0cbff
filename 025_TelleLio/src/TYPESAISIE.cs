namespace TelleLio
{
    /// <summary>
    /// Zones de saisie de la grille des prix des lignes (BColumnHeader.TypeSaisie, à partir de 1 :
    /// le rang de la zone dans ses ControlSaisies plus un ; 0 : pas de saisie).
    /// </summary>
    public enum TYPESAISIE
    {
        TYPEAUCUN = 0,
        TYPEPRIXACHAT = 1,
        TYPECOEF = 2,
        TYPEPRIXVENTE = 3,
        TYPEGRATUIT = 4
    }
}
