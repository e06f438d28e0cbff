namespace RepCommon
{
    /// <summary>
    /// Comportement d'une table ou d'une colonne: lue, écrite, système ou en cache.
    /// READ et ecriture sont d'autres orthographes de Read et Write.
    /// </summary>
    public enum TypeRW
    {
        /// <summary>Ni lue ni écrite.</summary>
        None = 0,
        /// <summary>Lue seulement.</summary>
        Read = 1,
        READ = Read,
        /// <summary>Lue et écrite.</summary>
        Write = 2,
        ecriture = Write,
        /// <summary>Lue et écrite sans préférence.</summary>
        ReadWrite = 3,
        INDIF = ReadWrite,
        /// <summary>Tenue par le système: lue, jamais écrite par l'utilisateur.</summary>
        Systeme = 4,
        /// <summary>Lue une fois et gardée en cache.</summary>
        Cached = 5
    }
}
