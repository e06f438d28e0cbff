namespace Ventes
{
    /// <summary>
    /// Saisie de la quantité d'une ligne du débit (liste des lignes de la fenêtre de vente) : au
    /// mètre, en mètres pour des morceaux de la taille en vente de l'article.
    /// </summary>
    public class EditBoxQte : Listes.AvRControlQte
    {
    }
}
