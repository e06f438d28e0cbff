/*
 * Keeps a per-session map, stored under "threads", of running progress operations. The map is
 * created and saved the first time it is needed, and entries are removed when the operation is
 * disposed. A request without a session registers nothing.
 */
using EmbeddedHttpServer.Core;
using System.Collections.Concurrent;
using TemplateObjet;

namespace WebServiceCore
{
    public class OwnedTraitment : ProgressTraitment
    {
        private ConcurrentDictionary<string, ProgressTraitment> _Threads;
        public OwnedTraitment(HttpRequest request, ProgressTraitment traitmentTOOwn = null) : base(request.Logs)
        {
            if (request.Session != null)
            {
                _Threads = request.Session.GetData<ConcurrentDictionary<string, ProgressTraitment>>("threads", null);
                if (_Threads == null)
                {
                    _Threads = new ConcurrentDictionary<string, ProgressTraitment>();
                    request.Session.SetData<ConcurrentDictionary<string, ProgressTraitment>>("threads", _Threads);
                }

                if (traitmentTOOwn == null)
                {
                    // With no traitment passed in, the instance registers itself.
                    traitmentTOOwn = this;
                }

                // Keyed by ToString(). TryAdd leaves any existing entry with the same key in
                // place.
                _Threads.TryAdd(traitmentTOOwn.ToString(), traitmentTOOwn);
            }
        }
        public override void Dispose()
        {
            // _Threads is still null when the request had no session, so the removal is skipped.
            if (_Threads != null)
            {
                _Threads.TryRemove(this.ToString(), out ProgressTraitment progressTraitment);
            }
            base.Dispose();
        }
    }
}
