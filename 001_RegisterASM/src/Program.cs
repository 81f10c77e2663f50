/*
 * Runs RegAsm.exe from the current runtime directory on the assembly path in the first argument,
 * registering or unregistering per the boolean second argument, and returns its nonzero exit code,
 * -1 for too few arguments, -2 on any exception, else 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;

namespace RegisterASM
{
	class Program
	{
		private const string Asmexe = "RegAsm.exe";

		static int Main(string[] args)
		{
		    if (args.Length < 2)
		    {
		        Console.WriteLine("Insufficient arguments");
                return -1;
		    }
			try
			{
				// Non-boolean text throws FormatException, ending in -2.
				var unreg = bool.Parse(args[1]) ? string.Empty : " /unregister";
				var runtime = RuntimeEnvironment.GetRuntimeDirectory();
				var regasm = Path.Combine(runtime, Asmexe);

				var startInfo = new ProcessStartInfo();
				// Quotes are stripped, then the whole path is rewrapped so spaces survive.
				startInfo.Arguments = "\"" + args[0].Replace("\"", string.Empty) + "\"" + unreg;
				startInfo.FileName = regasm;
				startInfo.WindowStyle = ProcessWindowStyle.Hidden;
				startInfo.CreateNoWindow = true;
				startInfo.UseShellExecute = false;

				using (Process p = Process.Start(startInfo))
				{
					p.WaitForExit();
                    var exitCode = p.ExitCode;
                    if (exitCode != 0)
					    return exitCode;
				}
			}
			catch (Exception exc)
			{
				Console.WriteLine(exc);
                return -2;
			}
            return 0;
		}
	}
}
