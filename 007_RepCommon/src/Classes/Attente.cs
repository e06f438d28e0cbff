namespace RepCommon.Classes
{
    /// <summary>
    /// Codes d'attente d'une saisie client; CARTE: une carte est à générer.
    /// </summary>
    public enum Attente
    {
        CARTE = 1
    }
}
