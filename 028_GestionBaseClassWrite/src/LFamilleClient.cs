/*
 * Concrete customer family that keeps AFamilleClient's columns and write rules unchanged.
 */
using GestionBase.ClassWrite.StuctureTable;

namespace GestionBase.ClassWrite
{
    public class LFamilleClient : AFamilleClient
    {
    }
}
