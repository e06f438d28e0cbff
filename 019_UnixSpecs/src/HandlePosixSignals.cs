/*
 * Watches for SIGUSR1 on a background thread and starts the stop callback on a new thread each
 * time the signal arrives; Start replaces any running watcher, and Stop ends the loop and waits
 * for it.
 */
using System.Linq;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace UnixSpecs
{
    public class HandlePosixSignals : RepCommon.ISignalHandler
    {
        private Thread _SignalThread;

        public void Start(ThreadStart OnStop)
        {
            // Generate termination event, suports console application and service applications.

            Stop();

            UnixSignal[] handledSignals = new UnixSignal[] { new UnixSignal(Signum.SIGUSR1) };

            _SignalThread = new Thread(delegate()
            {
                while (_SignalThread != null)
                {
                    // The one-second timeout lets the loop recheck _SignalThread, so Stop takes
                    // effect within about a second.
                    int id = UnixSignal.WaitAny(handledSignals, 1 * 1000);
                    switch (id)
                    {
                        case 0:
                            // Index 0 is SIGUSR1; OnStop gets its own thread so this loop keeps
                            // polling meanwhile.
                            if (OnStop != null) new Thread(OnStop) { Name = "POSIXSSTOP" }.Start();
                            break;
                        default:
                            break;
                    }
                }

                return;
            });

            _SignalThread.Name = "POSIXSHDLR";
            _SignalThread.Start();
        }

        public void Stop()
        {
            if (_SignalThread != null)
            {
                Thread s = _SignalThread;
                // Clearing the field is what ends the loop; Join then waits for it to exit.
                _SignalThread = null;
                s.Join();
            }
        }
    }
}
