namespace sydaZo.GestionCdes
{
    /// <summary>
    /// Ligne d'une commande client, à laquelle une réservation de la caisse est rattachée.
    /// </summary>
    public class LigneCommandeClient
    {
    }
}
