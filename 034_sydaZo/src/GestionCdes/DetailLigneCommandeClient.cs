namespace sydaZo.GestionCdes
{
    /// <summary>
    /// Détail (taille, quantité) d'une ligne de commande client, auquel une réservation de la
    /// caisse est rattachée.
    /// </summary>
    public class DetailLigneCommandeClient
    {
    }
}
