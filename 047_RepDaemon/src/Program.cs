using System;
using System.Threading;

namespace RepDaemon
{
    /// <summary>The scheduling service's start: runs until stopped.</summary>
    static class Program
    {
        static readonly ManualResetEvent Stop = new ManualResetEvent(false);

        static int Main(string[] args)
        {
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; Stop.Set(); };
            Console.WriteLine("RepDaemon started");
            while (!Stop.WaitOne(TimeSpan.FromSeconds(30)))
            {
            }
            Console.WriteLine("RepDaemon stopped");
            return 0;
        }
    }
}
