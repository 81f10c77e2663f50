using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace LorviTro.Tests
{
    /// <summary>
    /// Form1 as Program creates it, against the installed product of stubs/LorviTro.
    /// </summary>
    public class Form1Tests
    {
        public Form1Tests()
        {
            Installed.Ensure();
        }

        // The log's name follows the language that the strings were last loaded in.
        private static string LogOf(string desktop, string text)
        {
            return Directory.Exists(desktop)
                ? Directory.GetFiles(desktop, "*.log").FirstOrDefault(log => File.ReadAllText(log).Contains(text))
                : null;
        }

        [Fact]
        public void Apply_Update_applies_the_patch_and_Finish_closes()
        {
            using (var form = new Form1(new string[0]))
            {
                form.Show();
                Assert.Equal(Strings.ApplyUpdate, form.btInstallUpdate.Text);

                form.btInstallUpdate.PerformClick();
                Assert.Equal(Strings.Finish, form.btInstallUpdate.Text);
                Assert.NotNull(LogOf(Installed.Desktop, Path.Combine(Installed.Folder, "Patch.msp")));

                form.btInstallUpdate.PerformClick();
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void A_langid_argument_shows_the_window_in_that_language()
        {
            using (var form = new Form1(new[] { "langid:1041" }))
            {
                form.Show();
                var shown = form.btInstallUpdate.Text;
                form.Close();

                Assert.Equal(1041, Thread.CurrentThread.CurrentUICulture.LCID);
                Assert.NotEqual("Apply Update", shown);
                Strings.LoadStrings(1041);
                Assert.Equal(Strings.ApplyUpdate, shown);
            }
        }

        // Quiet mode stays on for the rest of a process once an argument asks for it, so this
        // job runs LorviTro.exe in a process of its own, as a user starts it.
        [Fact]
        public void Quiet_applies_the_patch_and_closes_with_no_click()
        {
            var desktop = Path.Combine(Installed.Desktop, "quiet");
            var info = new ProcessStartInfo(Path.Combine(Installed.Folder, "LorviTro.exe"), "/quiet") { UseShellExecute = false };
            info.EnvironmentVariables["XDG_DESKTOP_DIR"] = desktop;
            using (var process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
            }
            Assert.NotNull(LogOf(desktop, Path.Combine(Installed.Folder, "Patch.msp")));
        }
    }
}
