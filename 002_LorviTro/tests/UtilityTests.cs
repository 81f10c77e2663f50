/*
 * Each test checks one Utility lookup against the installed product: the patch file beside the
 * tests, the cached package, the registry reached through MONO_REGISTRY_PATH, running processes
 * and cultures. The constructor touches Installed first so its environment variables are set
 * before any lookup runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace LorviTro.Tests
{
    /// <summary>Utility's answers from the installed product of stubs/LorviTro.</summary>
    public class UtilityTests
    {
        public UtilityTests()
        {
            // Ensure has an empty body, but calling it runs Installed's static constructor, which
            // must run before anything reads the registry or the installer cache.
            Installed.Ensure();
        }

        [Fact]
        public void Patch_and_package_values_come_from_their_tables()
        {
            var pi = Utility.GetProductInstallation(Installed.ProductCode);

            Assert.Equal(Installed.ProductCode, Utility.GetPatchTableValue("BASEPRODUCTCODE"));
            Assert.Equal("en-US", Utility.GetPatchTableValue("BASEBUILDCULTURE"));
            // A name with no row in MsiPatchMetadata is expected to give null, not an empty
            // string.
            Assert.Null(Utility.GetPatchTableValue("NOSUCHPROPERTY"));
            // The cached package path from the installation feeds GetMSIProperty, and
            // Property-table values come back as strings, so "1033" and not 1033.
            Assert.Equal("1033", Utility.GetMSIProperty(pi.LocalPackage, "ProductLanguage"));
            Assert.Equal("9.0.2100.0", Utility.GetMSIProperty(pi.LocalPackage, "TS_PROP_THIS_VERSION"));
        }

        [Fact]
        public void A_product_is_installed_only_where_its_cached_package_lies()
        {
            var installed = Utility.GetProductInstallation(Installed.ProductCode);
            var other = Utility.GetProductInstallation("{00000000-0000-0000-0000-000000000000}");

            Assert.True(Utility.IsProductInstalled(installed));
            // The cached package is expected under installed/cache beside the tests, the folder
            // that INSTALLER_CACHE names, with the product code as its file name.
            Assert.Equal(Path.Combine(Installed.Folder, "installed", "cache", Installed.ProductCode + ".msi"), installed.LocalPackage);
            Assert.False(Utility.IsProductInstalled(other));
        }

        [Fact]
        public void Platform_settings_come_from_the_registry_for_the_active_configuration()
        {
            var configuration = Utility.GetCurrentConfiguration();

            Assert.Equal("9.0", configuration);
            Assert.Equal(1033, Utility.GetDefaultLanguageLCID(configuration));
            Assert.Equal("8.1", Utility.GetUpgradeVersion(configuration));
            // The "7.0" configuration has no subkey, and Convert turns the missing value into 0
            // and an empty string.
            Assert.Equal(0, Utility.GetDefaultLanguageLCID("7.0"));
            Assert.Equal(string.Empty, Utility.GetUpgradeVersion("7.0"));
        }

        [Fact]
        public void A_reboot_is_pending_while_Windows_key_stands()
        {
            const string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired";
            // The test expects the key to be absent at the start, and the finally block deletes it
            // so later runs start from the same state.
            Assert.False(Utility.RebootRequired());

            // Close releases the new key at once; only its existence matters to RebootRequired.
            Registry.LocalMachine.CreateSubKey(key).Close();
            try
            {
                Assert.True(Utility.RebootRequired());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKey(key);
            }
        }

        [Fact]
        public void A_program_counts_as_running_by_its_process_name()
        {
            // The current process always runs under its own name, so this check cannot depend on
            // other programs; "orplat" is expected not to be running.
            Assert.True(Utility.IsAppRunning(Process.GetCurrentProcess().ProcessName));
            Assert.False(Utility.IsAppRunning("orplat"));
        }

        [Fact]
        public void A_culture_name_gives_its_LCID()
        {
            Assert.Equal(1041, Utility.ConvertCultureToLCID("ja-JP"));
            // ThrowsAny accepts derived types, so a CultureNotFoundException, which derives from
            // ArgumentException, passes.
            Assert.ThrowsAny<ArgumentException>(() => Utility.ConvertCultureToLCID("xx-NOPE"));
        }

        [Fact]
        public void Patch_info_shows_the_patch_and_the_platform_values()
        {
            var info = Utility.GetPatchInfo(1041, "8.1");

            Assert.Contains("9.0.2100.12", info);
            // The verbatim string keeps both leading backslashes of the expected BASEBUILD value,
            // and "Partner ID: 0" expects PARTNERID to read as 0.
            Assert.Contains(@"\\builds\QuadaRo\9.0.2100.0", info);
            Assert.Contains("en-US", info);
            Assert.Contains("Partner ID: 0", info);
            Assert.Contains("1041", info);
            Assert.Contains("8.1", info);
        }
    }
}
