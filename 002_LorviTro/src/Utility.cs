using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Win32;

namespace LorviTro
{
    /// <summary>
    /// What the installer looks up: the patch and the installed package through Windows
    /// Installer, the platform's settings and Windows' pending reboot in the registry, running
    /// programs and cultures.
    /// </summary>
    public static class Utility
    {
        //The platform's settings: the active configuration, and a key for each configuration.
        private const string PlatformKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\QuadaRo\Platform";
        //Windows sets this key while a reboot is pending.
        private const string RebootRequiredKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired";
        //The table name is fixed by the caller; the looked-up name goes in as a parameter.
        private const string ValueQuery = "SELECT `Value` FROM `{0}` WHERE `Property` = ?";

        /// <summary>
        /// A value of the MsiPatchMetadata table of Patch.msp, beside this executable.
        /// </summary>
        public static object GetPatchTableValue(string name)
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Patch.msp");
            return QueryValue(path, "MsiPatchMetadata", name);
        }

        /// <summary>
        /// A property of an installed package, from its Property table.
        /// </summary>
        public static object GetMSIProperty(string packagePath, string property)
        {
            return QueryValue(packagePath, "Property", property);
        }

        private static object QueryValue(string packagePath, string table, string name)
        {
            using (var database = new Database(packagePath, DatabaseOpenMode.ReadOnly))
            {
                return database.ExecuteScalar(string.Format(ValueQuery, table), new Record(name));
            }
        }

        public static ProductInstallation GetProductInstallation(string productCode)
        {
            return new ProductInstallation(productCode);
        }

        public static bool IsProductInstalled(ProductInstallation pi)
        {
            return pi.IsInstalled;
        }

        /// <summary>
        /// The platform's active configuration; null where none is set.
        /// </summary>
        public static string GetCurrentConfiguration()
        {
            return Registry.GetValue(PlatformKey, "CurrentConfiguration", null) as string;
        }

        public static int GetDefaultLanguageLCID(string activeVersion)
        {
            return Convert.ToInt32(Registry.GetValue(PlatformKey + "\\" + activeVersion, "DefaultLCID", 0));
        }

        public static string GetUpgradeVersion(string activeVersion)
        {
            return Convert.ToString(Registry.GetValue(PlatformKey + "\\" + activeVersion, "UpgradedFrom", string.Empty));
        }

        public static bool IsAppRunning(string processName)
        {
            return Process.GetProcessesByName(processName).Length > 0;
        }

        public static int ConvertCultureToLCID(string cultureName)
        {
            return new CultureInfo(cultureName).LCID;
        }

        public static bool RebootRequired()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(RebootRequiredKey))
            {
                return key != null;
            }
        }

        /// <summary>
        /// The text of the Ctrl+Alt+I box.
        /// </summary>
        public static string GetPatchInfo(int lcid, string upgradedFrom)
        {
            return string.Format("Patch version: {0}\r\nBase build: {1}\r\nBase culture: {2}\r\nPartner ID: {3}\r\nDefault LCID: {4}\r\nUpgraded from: {5}",
                GetPatchTableValue("VERSION"), GetPatchTableValue("BASEBUILD"), GetPatchTableValue("BASEBUILDCULTURE"),
                GetPatchTableValue("PARTNERID"), lcid, upgradedFrom);
        }
    }
}
