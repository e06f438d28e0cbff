using System;
using System.Diagnostics;
using LoadResources;

namespace logger
{
    /// <summary>
    /// Process log in the USubLogs
    /// </summary>
    public class LogProcess
        : IDisposable
    {
        //internals properties
        internal bool _Disposed = false;
        internal ULog _Logs;

        /// <summary>
        /// Provides the acces to the ULog associated with this process
        /// </summary>
        public ULog Log
        {
            get
            {
                return _Logs;
            }
        }

        /// <summary>
        /// Name of the process
        /// </summary>
        public string Name;

        /// <summary>
        /// All arguments that was send to the process
        /// </summary>
        public object Args;

        /// <summary>
        /// Is the current step of the process
        /// </summary>
        public string Step;

        /// <summary>
        /// All arguments that was send to the current step
        /// </summary>
        public object StepArgs;

        /// <summary>
        /// When the process is starting
        /// </summary>
        public long StartTime;


        internal LogProcess() { }

        /// <summary>
        /// Retrieve the elapsed time in ticks since the process starts
        /// </summary>
        public long ChronoTicks()
        {
            DateTime dtEnd = DateTime.UtcNow;

            // StartTime must hold UTC ticks; a local-time value would skew the result by the UTC
            // offset.
            return dtEnd.Ticks - StartTime;
        }

        /// <summary>
        /// Retrieve the elapsed time in ms since the process starts
        /// </summary>
        public long ChronoMS()
        {
            // StartTime is read as UTC ticks, matching DateTime.UtcNow below; a value out of
            // DateTime's tick range throws here.
            DateTime dtStart = new DateTime(this.StartTime,DateTimeKind.Utc);

            DateTime dtEnd = DateTime.UtcNow;

            TimeSpan dtTS = dtEnd - dtStart;

            // Truncates toward zero, so 1999.9 ms reports 1999.
            return (long)dtTS.TotalMilliseconds;
        }


        /// <summary>
        /// Retrieve the elapsed time in s since the process starts
        /// </summary>
        public long ChronoS()
        {
            DateTime dtStart = new DateTime(this.StartTime, DateTimeKind.Utc);

            DateTime dtEnd = DateTime.UtcNow;

            TimeSpan dtTS = dtEnd - dtStart;

            // Truncates, so 59.9 s reports 59; a value under one second gives 0.
            return (long)dtTS.TotalSeconds;
        }

        /// <summary>
        /// Automatically Dispose and End the process. 
        /// </summary>
        public void Dispose()
        {
            // The flag makes a second Dispose a no-op, so EndDo runs at most once.
            if (!_Disposed)
            {
                // Set before EndDo so a re-entrant Dispose from inside EndDo does not end the
                // process twice.
                _Disposed = true;
                _Logs.EndDo(this);

            }
        }
    }
}
