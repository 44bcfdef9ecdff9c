/*
 * Runs the analysis server binary once with "/silent" followed by one registration switch,
 * optionally elevated, and waits for it to finish. It returns a success flag and a row message.
 * Exit code 0 counts as success. A failed start, a non-zero exit or any exception, such as a
 * declined elevation prompt, gives the failure message.
 */
using System;
using System.Diagnostics;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    internal static class VellelioAnalysisRegistrationHelper
    {
        public static (bool success, string message) RunVellelioAnalysisRegProcess(string vellelioAnalysisPath, bool runAsAdmin,
            string command, string commandLongText)
        {
            using (var p = new Process())
            {
                p.StartInfo.FileName = vellelioAnalysisPath;
                p.StartInfo.Arguments = "/silent " + command;
                // Shell execution is needed for the runas verb to request elevation.
                p.StartInfo.UseShellExecute = true;

                if (runAsAdmin)
                    p.StartInfo.Verb = "runas";

                try
                {
                    if (!p.Start())
                        return (false, "Registry clean up failed during " + commandLongText);
                    p.WaitForExit();
                    if (p.ExitCode == 0)
                        return (true, "Registry clean up for " + commandLongText + " successful.");
                    return (false, "Registry clean up failed during " + commandLongText);
                }
                catch (Exception)
                {
                    return (false, "Registry clean up failed during " + commandLongText);
                }
            }
        }
    }
}
