namespace TelleLio.Lieur
{
    /// <summary>
    /// Une fiche qui ouvre une liste liée (la fiche de stock d'un modèle) : l'appelant peut y
    /// ajouter des jointures (AddTable) et une condition (AddConditionWhere) avant l'ouverture.
    /// </summary>
    public interface IFormLierFiche
    {
        string AddTable { get; set; }
        string AddConditionWhere { get; set; }
    }
}
