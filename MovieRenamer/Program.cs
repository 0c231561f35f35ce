using System.Globalization;
using System.Reflection;
using MovieRenamer.Core;
using MovieRenamer.Core.Configuration;
using MovieRenamer.Core.Helpers;

namespace MovieRenamer
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            // The folder must exist before the timestamped log file is named and logging starts.
            Directory.CreateDirectory(Utilities.logFolder);
            Utilities.logFilePath = Path.Combine(Utilities.logFolder, $"MovieRenamer_{DateTime.Now:yyyyMMdd_HHmmss}.log");
            Utilities.InitializeLogging();
            // Must precede Load_License, which reads and writes licence data through it.
            Cryptography.Initialize(Utilities.licenseDataPath);

            var settingsManager = new SettingsManager(Utilities.settingsPath);
            settingsManager.Load();
            // Messages logged before this line use the level set by InitializeLogging.
            Utilities.SetLoggingLevel(settingsManager.Settings.DebugLevel);
            // Three parts only, e.g. 1.4.2, without the revision.
            Utilities.appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
            Load_License();
            Utilities.Send_Queued_Mail();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new ApplicationController(new RenamerForm(settingsManager)).Run(args);
        }

        // With no licence data the app runs as the trial: its licence data counts the renames (Licensing).
        internal static void Load_License()
        {
            List<string> license = Cryptography.Get_LicenseData();
            if (license is null)
            {
                // The trial record never expires: its expiry is DateTime.MaxValue, written as
                // 9999-12-31, with a count of 0.
                Cryptography.Save_LicenseData("Trial", "Trial", DateTime.MaxValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), 0);
                Cryptography.Save_UserData("N/A", Utilities.UserName, "Trial User");
                license = Cryptography.Get_LicenseData();
                Utilities.trialGranted = true;
            }

            Utilities.licenseType = license[1];
            Utilities.licenseExpiryDate = license[2];
            Utilities.licensedUser = Licensing.IsLicensed(license);
            Utilities.licenseStatus = Utilities.IsLicenseExpired(DateTime.Parse(license[2], CultureInfo.InvariantCulture)) ? "Expired" : "Active";
        }
    }
}
