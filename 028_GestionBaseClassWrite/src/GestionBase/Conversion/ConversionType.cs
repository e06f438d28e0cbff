/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
namespace GestionBase.Conversion
{
    using RepGestionBase.Replication;

    public class ConversionType
    {
        public ConversionType()
        {
        }
    }
}
