/*
 * Declares an obsolete interface whose only member exposes a LogWriter.
 */
using System;

namespace RepGestionBase.Utilitaire
{
    [Obsolete]
    public interface InstLog
    {
        LogWriter LogWriter { get; }
    }
}
