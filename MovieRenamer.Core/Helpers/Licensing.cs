using System;
using System.Collections.Generic;
using System.Globalization;

namespace MovieRenamer.Core.Helpers
{
    // The trial's count of renames, kept in the licence data (key, type, expiry, operation count).
    public static class Licensing
    {
        public static bool IsLicensed(List<string> license)
        {
            return license is not null && license[1] != "Trial"
                && DateTime.Parse(license[2], CultureInfo.InvariantCulture).Date > DateTime.Today;
        }

        public static int TrialOperationsUsed()
        {
            List<string> license = Cryptography.Get_LicenseData();
            return license is null ? 0 : int.Parse(license[3]);
        }

        public static void RecordTrialOperation()
        {
            List<string> license = Cryptography.Get_LicenseData();
            if (license is null || IsLicensed(license))
            {
                return;
            }

            Cryptography.Save_LicenseData(license[0], license[1], license[2], int.Parse(license[3]) + 1);
        }
    }
}
