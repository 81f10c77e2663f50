using System;
using System.IO;

namespace LorviTro.Tests
{
    /// <summary>
    /// Points Windows Installer (the stand-in) and Mono's registry at a copy of the installed
    /// product of stubs/LorviTro, before anything reads the registry, and sends the desktop log
    /// to a folder of the tests'.
    /// </summary>
    internal static class Installed
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Desktop = Path.Combine(Path.GetTempPath(), "LorviTro desktop " + Guid.NewGuid().ToString("N"));
        public const string ProductCode = "{5B6E1A3C-9D2F-4C8E-A7B1-2F3D4E5A6B7C}";

        static Installed()
        {
            Environment.SetEnvironmentVariable("INSTALLER_CACHE", Path.Combine(Folder, "installed", "cache"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "installed", "registry"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
        }

        /// <summary>Touch this before the code under test runs.</summary>
        public static void Ensure()
        {
        }
    }
}
