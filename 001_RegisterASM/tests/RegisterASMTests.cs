/*
 * These tests copy this test assembly, which holds a COM-visible class, into a folder and file
 * name that contain spaces. They launch RegisterASM.exe from the test output folder with quoted
 * arguments, then check its exit code and standard output. xunit makes a new instance for each
 * test, so each test gets its own temporary folder, created in the constructor and deleted in
 * Dispose. Expected exit codes pass through ExitCode so that negative codes also match on Unix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace RegisterASM.Tests
{
    /// <summary>A class that COM sees, so registering this assembly lists it.</summary>
    [ComVisible(true)]
    public class ComServer
    {
    }

    /// <summary>
    /// Runs RegisterASM.exe as a user does, with RegAsm.exe installed in the runtime's folder
    /// (the README's setup).
    /// </summary>
    public class RegisterASMTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form (32 hex digits, no dashes) keeps each instance's folder apart, and
        /// the space in the name makes every copied path contain a space.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "RegisterASM tests " + Guid.NewGuid().ToString("N"));

        public RegisterASMTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the copied DLL and any file a test wrote, which a
            // plain delete of a non-empty folder would refuse.
            Directory.Delete(_folder, true);
        }

        // A process's exit code reaches its parent as one byte on Linux, so -1 arrives as 255.
        private static int ExitCode(int code)
        {
            // Example: -2 & 0xFF is 254, and -1 & 0xFF is 255.
            return Environment.OSVersion.Platform == PlatformID.Unix ? code & 0xFF : code;
        }

        private static (int ExitCode, string Output) Run(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterASM.exe");
            // Each argument is wrapped in double quotes and joined with spaces, so a path such as
            // ".../RegisterASM tests x/Com Server.dll" reaches the program as one argument and not
            // several.
            var info = new ProcessStartInfo(exe, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                // Redirecting standard output requires UseShellExecute to be false.
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(info))
            {
                // Reading all output before WaitForExit stops the child from blocking on a full
                // output pipe while the parent waits for it to exit.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output);
            }
        }

        private string CopyOfThisAssembly()
        {
            var copy = Path.Combine(_folder, "Com Server.dll");
            // Copying the assembly that holds ComServer means the registered file has at least one
            // COM-visible type, under a name that contains a space.
            File.Copy(typeof(ComServer).Assembly.Location, copy);
            return copy;
        }

        [Fact]
        public void True_registers_the_assembly_whose_path_holds_a_space()
        {
            var result = Run(CopyOfThisAssembly(), "true");

            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Registered " + typeof(ComServer).FullName, result.Output);
        }

        [Fact]
        public void False_unregisters_the_assembly()
        {
            // The upper-case "FALSE" expects the second argument to be read without regard to
            // case.
            var result = Run(CopyOfThisAssembly(), "FALSE");

            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Unregistered " + typeof(ComServer).FullName, result.Output);
        }

        [Fact]
        public void Fewer_than_two_arguments_exit_minus_one()
        {
            var result = Run(CopyOfThisAssembly());

            Assert.Equal(ExitCode(-1), result.ExitCode);
            // Trim drops the line break that follows the message.
            Assert.Equal("Insufficient arguments", result.Output.Trim());
        }

        [Fact]
        public void A_second_argument_other_than_true_or_false_prints_the_exception_and_exits_minus_two()
        {
            var result = Run(CopyOfThisAssembly(), "yes");

            Assert.Equal(ExitCode(-2), result.ExitCode);
            Assert.Contains("System.FormatException", result.Output);
            // "Registered" must be absent because the failed parse should stop the program before
            // any registration.
            Assert.DoesNotContain("Registered", result.Output);
        }

        [Fact]
        public void A_file_that_is_not_an_assembly_passes_on_RegAsm_exit_code()
        {
            var notAnAssembly = Path.Combine(_folder, "not an assembly.dll");
            File.WriteAllText(notAnAssembly, "plain text");

            var result = Run(notAnAssembly, "true");

            // RegAsm's own exit code of 100 is expected to come back unchanged, with the offending
            // path named in the output.
            Assert.Equal(100, result.ExitCode);
            Assert.Contains(notAnAssembly, result.Output);
        }
    }
}
