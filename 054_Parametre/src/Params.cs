using System.ComponentModel;

namespace Parametre
{
    /// <summary>Réglages du programme.</summary>
    public static class Params
    {
        /// <summary>Vrai quand le code tourne dans un concepteur de fenêtres et non dans le programme.</summary>
        public static bool DesignMode
        {
            get { return LicenseManager.UsageMode == LicenseUsageMode.Designtime; }
        }
    }
}
