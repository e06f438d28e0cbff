/*
 * A sealed concrete APays with an empty constructor; all its behaviour is inherited.
 */
using GestionBase.ClassWrite.StuctureTable;
using RepCommon.TInstruction;
using RepGestionSQL;
using RepGestionBase.Replication;
using RepCommon;

namespace GestionBase.ClassWrite
{
    public sealed class TPays : APays
    {
        public TPays()
        {
        }
    }
}
