/*
 * Holds one public, writable static flag shared process-wide, starting true.
 */
namespace Mouvements.Utilitaires
{
    class StaticDatas
    {
        public static bool UseFirstCurrency = true;
    }
}
