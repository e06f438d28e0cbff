using System;
using System.Runtime.InteropServices;

namespace upgrade_db
{
    /// <summary>
    /// Cache et remontre la fenêtre console du programme (Windows ; ailleurs la console n'a pas de fenêtre propre).
    /// </summary>
    public static class ConsoleHelper
    {
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private static void _Show(int Command)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            IntPtr window = GetConsoleWindow();
            if (window != IntPtr.Zero)
                ShowWindow(window, Command);
        }

        public static void HideConsoleWindow()
        {
            _Show(0); // SW_HIDE
        }

        public static void ShowConsoleWindow()
        {
            _Show(5); // SW_SHOW
        }
    }
}
