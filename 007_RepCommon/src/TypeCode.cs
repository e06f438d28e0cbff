namespace RepCommon
{
    /// <summary>
    /// Type d'un code d'article (colonne code.type) : le code propre au magasin ou l'EAN13 (voir TInstruction.TTypeDeCode).
    /// </summary>
    public enum TypeCode
    {
        /// <summary>Code personnel (interne au magasin).</summary>
        PERSO = 0,
        /// <summary>Code EAN13.</summary>
        EAN13 = 1
    }
}
