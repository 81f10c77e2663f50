using System;
using System.IO;

namespace LorviTro
{
    /// <summary>
    /// Reads a Windows .ini file in managed code, answering as GetPrivateProfileString and
    /// GetPrivateProfileInt do: sections and keys match without regard to case, and where the
    /// file, section or key is absent GetString gives "" and GetInt 0.
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        public string GetString(string section, string key)
        {
            if (!File.Exists(_path))
            {
                return string.Empty;
            }

            string currentSection = null;
            foreach (var rawLine in File.ReadAllLines(_path))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    currentSection = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }

                // The first matching key in the section wins, as with the Windows call.
                var equals = line.IndexOf('=');
                if (equals > 0
                    && string.Equals(currentSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(equals + 1).Trim();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The leading digits of the value; 0 where there are none.
        /// </summary>
        public int GetInt(string section, string key)
        {
            var value = GetString(section, key);
            var digits = 0;
            while (digits < value.Length && value[digits] >= '0' && value[digits] <= '9')
            {
                digits++;
            }
            int result;
            return int.TryParse(value.Substring(0, digits), out result) ? result : 0;
        }
    }
}
