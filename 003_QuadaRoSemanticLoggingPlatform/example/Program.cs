/*
 * A ConsoleListener enables at Verbose, with all keywords, every source whose name starts with
 * "QuadaRo-Platform-" and prints each event it receives. Inside the using block the example writes
 * a few events from the charting and Portfolio Maestro sources. It then registers and unregisters
 * the charting source. Events written after the listener is disposed would not be printed.
 */
using System;
using System.Diagnostics.Tracing;
using QuadaRo.SemanticLogging.Platform;

namespace Example
{
    /// <summary>Prints every event that the QuadaRo-Platform-* sources write.</summary>
    internal sealed class ConsoleListener : EventListener
    {
        protected override void OnEventSourceCreated(EventSource eventSource)
        {
            // The base class calls this for sources that already exist when the listener is built
            // and for sources created later, so sources first touched inside the using block are
            // still enabled.
            if (eventSource.Name.StartsWith("QuadaRo-Platform-"))
            {
                EnableEvents(eventSource, EventLevel.Verbose, EventKeywords.All);
            }
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            // The payload values are joined with ", ", so an event with no payload prints nothing
            // after the colon.
            Console.WriteLine("{0} event {1} ({2}): {3}", e.EventSource.Name, e.EventId, e.EventName, string.Join(", ", e.Payload));
        }
    }

    internal static class Program
    {
        private static void Main()
        {
            using (new ConsoleListener())
            {
                ChartingEventSource.Log.ApplicationStart(1, "Workspace1", 10, 20, 800, 600, "Chart - MSFT");
                ChartingEventSource.Log.StudyCreated(1, "Workspace1", "RSI", "14");
                ChartingEventSource.Log.ApplicationExit(1, "Workspace1", 10, 20, 800, 600, "Chart - MSFT");
                PortfolioMaestroEventSource.Log.WindowCreated(2, "Portfolio Maestro", 0, 0, 1024, 768);
                PortfolioMaestroEventSource.Log.BacktestFinished(5, 42, "Completed");
            }

            // Registration goes through wevtutil; WEVTUTIL_STORE names the stand-in's folder.
            ChartingEventSource.Register();
            // A failing Register throws, so this line is printed only after registration has gone
            // through.
            Console.WriteLine("Registered QuadaRo-Platform-Charting");
            ChartingEventSource.UnRegister();
            Console.WriteLine("Unregistered QuadaRo-Platform-Charting");
        }
    }
}
