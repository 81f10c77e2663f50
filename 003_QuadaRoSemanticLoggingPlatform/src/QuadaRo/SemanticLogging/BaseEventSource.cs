using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Diagnostics.Tracing;

namespace QuadaRo.SemanticLogging
{
    /// <summary>
    /// Base class for an EventSource that is used as as singleton.
    /// The type of the derived type must be used as the parameter, T.
    /// This provides a static Log property accessor and protects against recursion in the constructor.
    /// </summary>
    /// <typeparam name="T">The type of the derived class</typeparam>
    public abstract class BaseEventSource<T> : BaseEventSource where T : class
    {
        /// <summary>
        /// Sources reuse this single high bit as their Exception keyword, so their own keyword
        /// values must stay clear of it.
        /// </summary>
        public const EventKeywords ExceptionMask = (EventKeywords)0x0000080000000000;
        /// <summary>
        /// The Lazy wrapper builds the single instance on first read of Log and is thread-safe by
        /// default, so concurrent first callers share one source.
        /// </summary>
        private static readonly Lazy<T> Instance = new Lazy<T>(() => CreateInstanceOfT());

        public static void Register() { BaseEventSource.Register(typeof(T)); }

        public static void UnRegister() { BaseEventSource.UnRegister(typeof(T)); }

        private static T CreateInstanceOfT()
        {
            // nonPublic is required because every derived source hides its constructor; a
            // public-only lookup would throw MissingMethodException.
            return Activator.CreateInstance(typeof(T), nonPublic: true) as T;
        }

        public static T Log { get { return Instance.Value; } }

        protected BaseEventSource() { }
    }

    /// <summary>
    /// The non-generic base of every source. Register and UnRegister install and remove a
    /// source's manifest with the system's event log tool, wevtutil, which the Admin, Analytic and
    /// Debug channels that the sources declare need on Windows.
    /// </summary>
    public abstract class BaseEventSource : EventSource
    {
        /// <summary>
        /// Writes the source's manifest to a .man file beside its assembly and installs it with
        /// "wevtutil im". A failing wevtutil throws with its exit code and output.
        /// </summary>
        public static void Register(Type eventSourceType)
        {
            var assemblyPath = eventSourceType.Assembly.Location;
            var manifestPath = ManifestPath(eventSourceType);
            File.WriteAllText(manifestPath, GenerateManifest(eventSourceType, assemblyPath));
            RunWevtutil(string.Format("im \"{0}\" /rf:\"{1}\" /mf:\"{1}\"", manifestPath, assemblyPath));
        }

        /// <summary>
        /// Uninstalls the manifest that Register wrote, with "wevtutil um".
        /// </summary>
        public static void UnRegister(Type eventSourceType)
        {
            RunWevtutil(string.Format("um \"{0}\"", ManifestPath(eventSourceType)));
        }

        private static string ManifestPath(Type eventSourceType)
        {
            return Path.Combine(Path.GetDirectoryName(eventSourceType.Assembly.Location), GetName(eventSourceType) + ".man");
        }

        private static void RunWevtutil(string arguments)
        {
            var startInfo = new ProcessStartInfo("wevtutil", arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(string.Format("wevtutil {0} failed with exit code {1}: {2}", arguments, process.ExitCode, output.Trim()));
                }
            }
        }
    }
}
