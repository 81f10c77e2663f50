/*
 * These tests write INI text into a temporary file made for each test instance and read it back
 * through IniFile, checking case-insensitive matching, trimming, leading-digit parsing and the
 * empty-string and zero answers. Dispose deletes the file after each test.
 */
using System;
using System.IO;
using Xunit;

namespace LorviTro.Tests
{
    public class IniFileTests : IDisposable
    {
        private readonly string _path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void Sections_and_keys_match_without_regard_to_case()
        {
            // The same key first appears under another section, so a match ignoring the section
            // would return 1. The spaces around " BuildNumber = ... " must be trimmed, and
            // "1041abc" yields 1041 from its leading digits.
            File.WriteAllText(_path, "[Other]\nbuildnumber=1\n\n[VersionInfo]\n BuildNumber = 9.0.2100.12 \nlangid=1041abc\n");
            var ini = new IniFile(_path);

            Assert.Equal("9.0.2100.12", ini.GetString("versioninfo", "buildnumber"));
            Assert.Equal(1041, ini.GetInt("VERSIONINFO", "LANGID"));
        }

        [Fact]
        public void An_absent_file_section_or_key_gives_empty_and_zero()
        {
            // "none" has no leading digits, so GetInt gives 0 even though the key exists.
            File.WriteAllText(_path, "[versioninfo]\nupdate=12\nlangid=none\n");
            var ini = new IniFile(_path);
            // This path is never created, so it exercises the absent-file case.
            var missing = new IniFile(_path + ".missing");

            Assert.Equal(string.Empty, ini.GetString("versioninfo", "buildnumber"));
            Assert.Equal(string.Empty, ini.GetString("other", "update"));
            Assert.Equal(0, ini.GetInt("versioninfo", "langid"));
            Assert.Equal(string.Empty, missing.GetString("versioninfo", "update"));
            Assert.Equal(0, missing.GetInt("versioninfo", "update"));
        }
    }
}
