using System;

namespace upgrade_db
{
    public static class OsVersionHelper
    {
        /// <summary>Vrai si le système est en 64 bits (même pour un programme 32 bits).</summary>
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
