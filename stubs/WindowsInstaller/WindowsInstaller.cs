// Stand-in for Microsoft.Deployment.WindowsInstaller (WiX's DTF), which wraps msi.dll, Windows
// Installer itself; no machine here has it. It holds only what LorviTro calls. Its packages
// (.msi, .msp) are plain text files of tables: a "[Table]" line, then "Key=Value" rows. A product
// counts as installed where its cached package, named <ProductCode>.msi, lies in the folder that
// the INSTALLER_CACHE environment variable names. ApplyPatch only opens the patch and writes the
// log that EnableLog asked for; it changes nothing. It is a stand-in, not Windows Installer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    public enum InstallUIOptions
    {
        Silent,
    }

    public enum InstallLogModes
    {
        Verbose,
    }

    public enum DatabaseOpenMode
    {
        ReadOnly,
    }

    public class InstallerException : Exception
    {
        public InstallerException(string message) : base(message) { }
    }

    public class InstallCanceledException : InstallerException
    {
        public InstallCanceledException(string message) : base(message) { }
    }

    public static class Installer
    {
        private static string _logFile;

        // No UI is ever shown here, so every level is silent.
        public static void SetInternalUI(InstallUIOptions uiOptions)
        {
        }

        public static void EnableLog(InstallLogModes logModes, string logFile)
        {
            _logFile = logFile;
        }

        public static bool RebootRequired
        {
            get { return false; }
        }

        public static void ApplyPatch(string patchPackage, string commandLine)
        {
            new Database(patchPackage, DatabaseOpenMode.ReadOnly).Dispose();
            if (!string.IsNullOrEmpty(_logFile))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_logFile));
                File.AppendAllText(_logFile, string.Format("=== Verbose logging started: {0} ===\r\nApplying patch: {1}\r\nCommand line: {2}\r\n", DateTime.Now, patchPackage, commandLine));
            }
        }
    }

    public class ProductInstallation
    {
        public ProductInstallation(string productCode)
        {
            var cache = Environment.GetEnvironmentVariable("INSTALLER_CACHE");
            var package = string.IsNullOrEmpty(cache) ? null : Path.Combine(cache, productCode + ".msi");
            LocalPackage = package != null && File.Exists(package) ? package : null;
        }

        public bool IsInstalled
        {
            get { return LocalPackage != null; }
        }

        public string LocalPackage { get; private set; }
    }

    public class Record
    {
        private readonly object[] _fields;

        public Record(params object[] fields)
        {
            _fields = fields;
        }

        /// <summary>Fields count from 1, as in Windows Installer.</summary>
        internal object this[int field]
        {
            get { return _fields[field - 1]; }
        }
    }

    /// <summary>
    /// Opens a package of text tables and answers the one query form LorviTro runs:
    /// SELECT `Value` FROM `Table` WHERE `Key` = ? with the key in the record's first field.
    /// </summary>
    public class Database : IDisposable
    {
        private static readonly Regex Query = new Regex(@"^SELECT\s+`?Value`?\s+FROM\s+`?(\w+)`?\s+WHERE\s+`?\w+`?\s*=\s*\?$", RegexOptions.IgnoreCase);
        private readonly Dictionary<string, Dictionary<string, string>> _tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public Database(string filePath, DatabaseOpenMode mode)
        {
            if (!File.Exists(filePath))
            {
                throw new InstallerException("This installation package could not be opened: " + filePath);
            }
            Dictionary<string, string> table = null;
            foreach (var line in File.ReadAllLines(filePath))
            {
                var text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    _tables[text.Substring(1, text.Length - 2)] = table = new Dictionary<string, string>();
                }
                else if (text.Length > 0)
                {
                    var equals = text.IndexOf('=');
                    if (table == null || equals <= 0)
                    {
                        throw new InstallerException("This installation package is not a valid package: " + filePath);
                    }
                    table[text.Substring(0, equals)] = text.Substring(equals + 1);
                }
            }
            if (_tables.Count == 0)
            {
                throw new InstallerException("This installation package holds no tables: " + filePath);
            }
        }

        public object ExecuteScalar(string sql, Record record)
        {
            var match = Query.Match(sql.Trim());
            if (!match.Success)
            {
                throw new InstallerException("This stand-in does not run the query: " + sql);
            }
            Dictionary<string, string> table;
            string value;
            if (!_tables.TryGetValue(match.Groups[1].Value, out table))
            {
                throw new InstallerException("No table " + match.Groups[1].Value);
            }
            return table.TryGetValue(Convert.ToString(record[1]), out value) ? value : null;
        }

        public void Dispose()
        {
        }
    }
}
