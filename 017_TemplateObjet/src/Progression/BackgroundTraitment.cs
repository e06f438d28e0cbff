/*
 * Processes queued work on one background thread that is created on demand. WorkOn hands each item
 * to the subclass under a lock and starts the thread if none is running. The thread calls DoWork
 * repeatedly until HasFinished, checked under the same lock, returns true, then clears the field
 * so a later WorkOn starts a fresh thread.
 */
using System;
using System.Threading;

namespace TemplateObjet.Progression
{
    public abstract class BackgroundTraitment<T>
    {
        /// <summary>
        /// Shared by adding work and the finish check, so an add cannot interleave with the check
        /// and the reset of the thread field.
        /// </summary>
        private readonly object _ProcessSyncObj = new object();
        private Thread _Process = null;

        protected abstract string GetTitle();
        protected abstract void OnAddWork(T Work);
        /// <summary>
        /// Called with the lock held; returning true ends the thread.
        /// </summary>
        protected abstract bool HasFinished();
        protected abstract void DoWork();
        protected abstract void OnError(Exception Error, bool Critical);

        protected virtual void ALogsEnterMain() { }
        protected virtual void AlogsExitMain() { }

        public void WorkOn(T Work)
        {
            lock (_ProcessSyncObj)
            {
                OnAddWork(Work);
                if (_Process == null)
                {
                    // démarrage du processus
                    _Process = new Thread(new ThreadStart(_ProcessProc));
                    _Process.Name = GetTitle();
                    _Process.Start();
                }
            }
        }

        private void _ProcessProc()
        {
            ALogsEnterMain();

            try
            {
                while (true)
                {
                    try
                    {
                        DoWork();
                    }
                    catch (Exception error)
                    {
                        // DoWork failures are reported as non-critical and the loop continues;
                        // exceptions from the handler itself are swallowed.
                        try { OnError(error, false); }
                        catch { }
                    }

                    try
                    {
                        lock (_ProcessSyncObj)
                        {
                            // on ne sort que si le travail est terminé !!
                            if (HasFinished())
                            {
                                _Process = null;
                                return;
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        try
                        {
                            // si on passe ici, c'est grave !!
                            OnError(error, true);
                        }
                        catch { }
                        // Cleared without the lock here, so the next WorkOn starts a new thread.
                        _Process = null;
                        return;
                    }
                }
            }
            finally
            {
                // Runs on every exit, including the critical-error return.
                AlogsExitMain();
            }
        }
    }
}
