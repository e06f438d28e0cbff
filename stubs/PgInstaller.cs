// STAND-IN for the EnterpriseDB PostgreSQL installer (postgresql-<version>-windows[-x64].exe) and its uninstaller
// (uninstall-postgresql.exe) on machines without Windows: a launcher that Mono runs for the .exe, which hands its
// own path and its options to the script stubs/bin/pg-install (found on PATH) and returns its exit code.
// stubs/setup.sh compiles it (mcs) into the installer files.
using System;
using System.Diagnostics;
using System.Reflection;

static class PgInstaller
{
    static int Main(string[] args)
    {
        string self = Assembly.GetEntryAssembly().Location;
        ProcessStartInfo psi = new ProcessStartInfo("pg-install", "\"" + self + "\"");
        foreach (string a in args)
            psi.Arguments += " \"" + a.Replace("\"", "\\\"") + "\"";
        psi.UseShellExecute = false;
        using (Process p = Process.Start(psi))
        {
            p.WaitForExit();
            return p.ExitCode;
        }
    }
}
