/*
 * List of log lines held by a LogWriter, kept in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace RepGestionBase.Utilitaire
{
    /// <summary>
    /// OBSOLETE
    /// </summary>
    [Obsolete]
    public class LigneWriters : List<LigneWriter>
    {
        public LigneWriters()
        {
        }
    }
}
