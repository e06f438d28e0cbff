/*
 * Declares what a traitment exposes: an identifier and whether users may cancel it.
 */
using LoadResources;

namespace logger
{
    public interface ILoggableTraitment
    {
        string ID { get; }
        bool CanUserCancel { get; }
    }
}
