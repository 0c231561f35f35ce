/*
 * Reports whether the process runs on Windows with an OS build number of 22000 or higher.
 */
using System.Runtime.Versioning;
using System;

namespace MovieRenamer.Core
{
    public static class Utilities
    {
        //Windows 11
        public static bool Check_Windows11()
        {
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }

            return Environment.OSVersion.Version.Build >= 22000;
        }
    }
}
