using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace EmbeddedHttpServer.Utils
{
    /// <summary>
    /// A generic manager for some derived class of VirtualSession
    /// that holds a thread-safe concurrent dictionary holding all sessions
    /// </summary>
    public class VirtualSessionsManager<T> : IVirtualSessionsManager where T : VirtualSession, new()
    {
        /// <summary>
        /// Selector predicate type for session search method
        /// </summary>
        /// <param name="session">The session obj to be tested in selection</param>
        /// <returns>True if specified session is selected and False if it is not selected</returns>
        public delegate bool SessionsSelector(T session);

        private readonly ConcurrentDictionary<string, T> _Sessions = new ConcurrentDictionary<string, T>();

        /// <summary>
        /// Same lookup as Fetch, but typed as the base class for callers using
        /// IVirtualSessionsManager.
        /// </summary>
        public VirtualSession _Fetch(string sessionId)
        {
            // A null key would make TryGetValue throw, and an empty ID is treated as no session.
            if (sessionId == null || sessionId == "")
                return null;
            T session = null;

            _Sessions.TryGetValue(sessionId, out session);

            return session;
        }

        public T Fetch(string sessionId)
        {
            if (sessionId == null || sessionId == "")
                return null;
            T session = null;

            _Sessions.TryGetValue(sessionId, out session);

            return session;
        }

        /// <summary>
        /// Search and select a bunch of specified VirtualSession objects
        /// </summary>
        /// <param name="predicate">A predicate to select proper VirtualSession objects</param>
        /// <returns>The selected VirtualSession objects set</returns>
        public T[] Search(SessionsSelector predicate)
        {

            var selected = new List<T>();

            // Values is a snapshot taken at the time of the call, so sessions added or removed
            // while the predicate runs do not break the loop.
            foreach (var session in _Sessions.Values)
            {
                if (predicate(session))
                {
                    selected.Add(session);
                }
            }

            return selected.ToArray();
        }

        /// <summary>
        /// Create new session
        /// </summary>
        /// <returns>The created session object</returns>
        public T CreateSession()
        {

            T session = new T();
            // If the ID is already present, TryAdd returns false and the session is returned
            // without being registered, so Fetch and DestroySession will not find it.
            _Sessions.TryAdd(session.ID, session);

            return session;
        }

        /// <summary>
        /// Destroy the specified VirtualSession obj
        /// </summary>
        /// <param name="session">The VirtualSession to be destroyed</param>
        public void DestroySession(T session)
        {

            if (session == null)
                return;

            T temp = null;

            // Removal goes by ID, so a different instance stored under the same ID is removed and
            // disposed.
            _Sessions.TryRemove(session.ID, out temp);

            // Only the caller whose TryRemove took the entry gets a non-null value, so concurrent
            // destroys of one session dispose it at most once.
            if (temp != null)
                temp.Dispose();
        }

        /// <summary>
        /// Destroy the specified VirtualSession obj
        /// </summary>
        /// <param name="sessionId">ID of the VirtualSession to be destroyed</param>
        public void DestroySession(string sessionId)
        {

            if (sessionId == null || sessionId == "")
                return;

            T session = null;

            _Sessions.TryRemove(sessionId, out session);

            if (session != null)
                session.Dispose();
        }
    }
}
