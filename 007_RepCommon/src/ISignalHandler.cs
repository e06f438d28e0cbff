using System.Threading;

namespace RepCommon
{
    /// <summary>
    /// Turns the system's stop signals into a call of OnStop (019_UnixSpecs.HandlePosixSignals under Unix).
    /// </summary>
    public interface ISignalHandler
    {
        void Start(ThreadStart OnStop);
        void Stop();
    }
}
