namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// Genre d'une ligne detlog écrite par une instruction InstInsToLog (colonne detlog.type).
    /// </summary>
    public enum TypeLogLog : byte
    {
        Applicatif = 0
    }

    /// <summary>
    /// Forme du message d'une ligne detlog écrite par une instruction InstInsToLog (colonne
    /// detlog.typemessage) : HTML, un message MsgSerialliseur en XML.
    /// </summary>
    public enum TypeMessageLog : byte
    {
        Texte = 0,
        HTML = 2
    }
}
