/*
 * Keeps a separate stack of log processes for each thread, opened through the wrapped ULog. Enter
 * pushes a new process, ChangeStep records a step on the newest one, and Exit pops and disposes
 * it, so Enter and Exit calls pair up on the same thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace logger
{
    public class ActiveInformationLogger
    {
        private readonly ULog _ULog;
        
        /// <summary>
        /// Each thread's nesting stays separate, so Exit on one thread never closes a process
        /// entered on another.
        /// </summary>
        private readonly ThreadLocal<Stack<LogProcess>> _LpPerThread = new ThreadLocal<Stack<LogProcess>>();

        private Stack<LogProcess> _Lp
        {
            get { return _LpPerThread.Value; }
            set { _LpPerThread.Value = value; }
        }

        [Obsolete]
        public ActiveInformationLogger(ULog mainLog)
        {
            _ULog = mainLog;
        }

        public void ChangeStep(string msg, params object[] args)
        {
            var logProcess = _Lp.Peek();
            logProcess?.Log.DoStep(msg, args);
        }

        public void Enter(bool bl, string msg, params object[] args)
        {
            LogProcess lp = null;
            if (bl)
            {
                lp = _ULog.DoAndLog(msg, args);
            }
            else
            {
                lp = _ULog.Do(msg, args);
            }

            // The stack is created lazily on a thread's first Enter.
            if (_Lp == null)
            {
                _Lp = new Stack<LogProcess>();
            }
            
            _Lp.Push(lp);
        }

        public void Exit()
        {
            if (_Lp != null && _Lp.Count > 0)
            {
                // Exit with nothing entered does nothing.
                _Lp.Pop().Dispose();
            }
        }
    }
}
