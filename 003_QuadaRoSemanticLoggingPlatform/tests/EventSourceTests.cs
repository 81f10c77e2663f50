/*
 * Each test builds a Listener for one source, makes one logging call and checks that exactly one
 * event arrives with the expected id and payload. Theories name a source by its type and fetch the
 * singleton through its static Log property. They call its methods through dynamic because the
 * sources share method names but not one declared type. Further tests cover the level gate on
 * window events, how exceptions are written, the IsEnabled helpers under keyword filters, and
 * Register/UnRegister with a store folder set for each test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using QuadaRo.SemanticLogging.Platform;
using Xunit;

// Event sources and listeners are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuadaRo.SemanticLogging.Platform.Tests
{
    /// <summary>Collects what one source writes, at the given level (every level unless told) and keywords.</summary>
    internal sealed class Listener : EventListener
    {
        private readonly EventSource _source;
        /// <summary>
        /// Events is filled from the source's write calls, so it is read only after the write under
        /// test has returned.
        /// </summary>
        public readonly List<EventWrittenEventArgs> Events = new List<EventWrittenEventArgs>();

        public Listener(EventSource source, EventKeywords keywords = EventKeywords.All, EventLevel level = EventLevel.Verbose)
        {
            _source = source;
            // The source is enabled at the given level and keywords as soon as the listener is
            // built; disposing the listener disables it again.
            EnableEvents(source, level, keywords);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            // Only events from the one source this listener was built for are kept.
            if (e.EventSource == _source)
            {
                Events.Add(e);
            }
        }
    }

    public class EventSourceTests
    {
        /// <summary>
        /// Each call builds and disposes its own listener, so the next call starts with nothing
        /// collected. Assert.Single fails on zero or on several events. The payload comparison also
        /// checks boxed types: 7L and 7 differ, so expected values use L exactly where the event
        /// field is a long.
        /// </summary>
        private static void AssertWrites(EventSource source, Action write, int id, params object[] payload)
        {
            using (var listener = new Listener(source))
            {
                write();
                var e = Assert.Single(listener.Events);
                Assert.Equal(id, e.EventId);
                Assert.Equal(payload, e.Payload.ToArray());
            }
        }

        // xunit disposes the theory arguments that it can, so rows name a source by its type and
        // the test takes the source as a caller does, through BaseEventSource<T>.Log.
        private static EventSource LogOf(Type sourceType)
        {
            // FlattenHierarchy is needed because Log is a static member inherited from
            // BaseEventSource<T>, not declared on the source type itself.
            return (EventSource)sourceType.GetProperty("Log", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy).GetValue(null);
        }

        // Each window source with the ids of its start/stop and its group event.
        public static IEnumerable<object[]> WindowSources()
        {
            yield return new object[] { typeof(AppStoreEventSource), 100, 101 };
            yield return new object[] { typeof(BasketOrderEventSource), 100, 101 };
            yield return new object[] { typeof(BrowserEventSource), 100, 101 };
            // Charting's start/stop id is 101 and its group id 102, because its id 100 goes to
            // StudyCreated.
            yield return new object[] { typeof(ChartingEventSource), 101, 102 };
            yield return new object[] { typeof(HotlistEventSource), 100, 101 };
            yield return new object[] { typeof(MarketDepthEventSource), 100, 101 };
            yield return new object[] { typeof(MatrixEventSource), 100, 101 };
            yield return new object[] { typeof(NewsEventSource), 100, 101 };
            yield return new object[] { typeof(QTBEventSource), 100, 101 };
        }

        [Theory]
        [MemberData(nameof(WindowSources))]
        public void Window_sources_write_start_exit_and_group_join_leave(Type sourceType, int startStopId, int groupId)
        {
            var source = LogOf(sourceType);
            // dynamic binds each call at run time to the method of the concrete source type.
            dynamic log = source;

            // The window payload begins with the event type (2 for start, 3 for exit, matching
            // RTAWindowEvents), then the id and geometry as longs, then the caption, and the
            // workspace comes last even though it is passed second.
            AssertWrites(source, () => log.ApplicationStart(7L, "WS", 10L, 20L, 300L, 200L, "Caption"), startStopId, 2, 7L, 10L, 20L, 300L, 200L, "Caption", "WS");
            AssertWrites(source, () => log.ApplicationExit(7L, "WS", 10L, 20L, 300L, 200L, "Caption"), startStopId, 3, 7L, 10L, 20L, 300L, 200L, "Caption", "WS");
            // Join and leave share one event id with type 4, told apart only by the trailing
            // "GroupJoin" or "GroupLeave".
            AssertWrites(source, () => log.ApplicationJoinGroup(7L, "WS", "Red"), groupId, 4, 7L, "WS", "Red", "GroupJoin");
            AssertWrites(source, () => log.ApplicationLeaveGroup(7L, "WS", "Red"), groupId, 4, 7L, "WS", "Red", "GroupLeave");
        }

        [Fact]
        public void Charting_writes_property_object_context_optimization_and_command_events()
        {
            var log = ChartingEventSource.Log;

            // Field order differs from event to event: StudyCreated puts id and workspace before
            // type 4, the int id comes back as 7L, and ApplicationPropertyChanged takes old then
            // new but writes "NEW" before "OLD".
            AssertWrites(log, () => log.StudyCreated(7, "WS", "RSI", "14"), 100, 7L, "WS", 4, "PropertyAdded", "RSI", "14");
            AssertWrites(log, () => log.ApplicationPropertyChanged(7, "WS", "Symbol", "OLD", "NEW"), 104, 4, "PropertyChanged", 7L, "WS", "Symbol", "NEW", "OLD");
            // The bool argument is written as the string "True", and the property name appears
            // twice.
            AssertWrites(log, () => log.SubgraphVisibilityInitialized(7, "WS", true, "MSFT"), 108, 4, "PropertyInitialized", 7L, "WS", "Chart.SubgraphVisibility", "Chart.SubgraphVisibility", "True", "MSFT");
            AssertWrites(log, () => log.ObjectDestroyed(7, "WS", "Line", "Drawing", 9), 107, 4, "ObjectDestroyed", 7L, "WS", "Line", "Drawing", 9);
            AssertWrites(log, () => log.ApplicationContextChanged(7, "WS", "Symbol", "A", "B"), 103, 4, "PropertyChanged", 7L, "WS", "Symbol", "A", "B");
            AssertWrites(log, () => log.OptimizationRequest(7, "WS", "Strategy", "Genetic", "Basic"), 105, 4, "Optimization", 7L, "WS", "Strategy", "Genetic", "Basic");
            // UICmdInvoked writes its first value as a long and the other two as ints.
            AssertWrites(log, () => log.UICmdInvoked(5, 6, 1), 106, 4, "UICommand", 5L, 6, 1);
        }

        [Fact]
        public void DesktopContainer_writes_desktop_and_control_bar_events()
        {
            var log = DesktopContainerEventSource.Log;

            // Desktop open and close share id 100 with types 2 and 3, and all four coordinates and
            // the last flag are longs.
            AssertWrites(log, () => log.DesktopOpen("Main", "C1", 1, 2, 3, 4, 1), 100, 2, "Main", "C1", 1L, 2L, 3L, 4L, 1L);
            AssertWrites(log, () => log.DesktopClose("Main", "C1", 1, 2, 3, 4, 0), 100, 3, "Main", "C1", 1L, 2L, 3L, 4L, 0L);
            // Control bar events keep their first two values as ints, unlike the desktop events.
            AssertWrites(log, () => log.ControlBarPropertyChanged(1, 2, "Bar", "Dock", "Top"), 101, 4, "ControlBarConfigurationChanged", 1, 2, "Bar", "Dock", "Top");
            AssertWrites(log, () => log.ControlBarAction(1, 2, "Bar", "Click", "x"), 102, 4, "Interaction", 1, 2, "Bar", "Click", "x");
            AssertWrites(log, () => log.UICmdInvoked(5, 6, 1), 103, 4, "UICommand", 5L, 6, 1);
        }

        [Fact]
        public void PortfolioMaestro_writes_window_document_object_backtest_view_and_strategy_events()
        {
            var log = PortfolioMaestroEventSource.Log;

            // Portfolio Maestro writes ids and geometry as ints (1, not 1L), with the event type
            // first.
            AssertWrites(log, () => log.WindowCreated(1, "PM", 2, 3, 4, 5), 1, 2, 1, "PM", 2, 3, 4, 5);
            AssertWrites(log, () => log.WindowDestroyed(1, "PM", 2, 3, 4, 5), 1, 3, 1, "PM", 2, 3, 4, 5);
            AssertWrites(log, () => log.ExportPDFDocument("Report"), 2, 4, "ExportPDF", "Report");
            AssertWrites(log, () => log.Help(), 4, 4, "Help");
            AssertWrites(log, () => log.StrategyGroupCreated(8, "G", "Momentum"), 5, 4, "ObjectCreated", 8, "G", "StrategyGroup", "Momentum");
            AssertWrites(log, () => log.PortfolioCurrencyChanged(8, "P", "USD", "EUR"), 6, 4, "PropertyChanged", 8, "P", "Portfolio", "Currency", "USD", "EUR");
            AssertWrites(log, () => log.PortfolioStopAdded(8, "P", "Trail"), 7, 4, "PropertyAdded", 8, "P", "Portfolio", "PortfolioStop", "Trail");
            // BacktestExecuted writes its event under the name "BacktestStarted".
            AssertWrites(log, () => log.BacktestExecuted(3, 10, 1, 2, 4, 365, 1000L, 100000L, "USD", "Full", "MM", "Rank"), 8,
                4, "BacktestStarted", 3, 10, 1, 2, 4, 365, 1000L, 100000L, "USD", "Full", "MM", "Rank");
            AssertWrites(log, () => log.BacktestFinished(3, 60L, "OK"), 9, 4, "BacktestFinished", 3, 60L, "OK");
            AssertWrites(log, () => log.ViewActivated("Summary"), 10, 4, "ViewActivated", "Summary");
            AssertWrites(log, () => log.StrategyGroupIntervalSet(8, "Daily", 1440, 0), 11, 4, "StrategyGroupIntervalChanged", 8, "Daily", 1440, 0);
            AssertWrites(log, () => log.RankingStrategySet(8, "G", "Top10"), 12, 4, "RankingStrategySet", 8, "G", "Top10");
        }

        [Fact]
        public void OptionStation_writes_window_created_and_destroyed()
        {
            var log = OptionStationEventSource.Log;

            // The cast shows that the enum's WINDOW_CREATED value is the 2 expected here;
            // destroyed writes 3.
            AssertWrites(log, () => log.WindowCreated(1, "OS", 2, 3, 4, 5), 2, (int)RTAWindowEvents.WINDOW_CREATED, 1, "OS", 2, 3, 4, 5);
            AssertWrites(log, () => log.WindowDestroyed(1, "OS", 2, 3, 4, 5), 2, 3, 1, "OS", 2, 3, 4, 5);
        }

        // These sources declare their window events Informational, so a session at that level
        // takes them through the IsEnabledRTA gate.
        [Theory]
        [InlineData(typeof(OptionStationEventSource), 2)]
        [InlineData(typeof(PortfolioMaestroEventSource), 1)]
        public void An_Informational_session_takes_the_window_events(Type sourceType, int id)
        {
            var source = LogOf(sourceType);
            dynamic log = source;

            // At Informational, an event declared Verbose would not arrive, so a single event here
            // shows that the window events are declared Informational or more severe.
            using (var listener = new Listener(source, level: EventLevel.Informational))
            {
                log.WindowCreated(1, "W", 2, 3, 4, 5);
                Assert.Equal(id, Assert.Single(listener.Events).EventId);
            }
        }

        [Fact]
        public void AnalysisEngine_writes_settings_and_object_events()
        {
            var log = AnalysisEngineEventSource.Log;

            // Analysis Engine payloads hold only the arguments, with no event type or name field.
            AssertWrites(log, () => log.GeneralSettingsChanged(1, 2, 3, 4), 1, 1, 2, 3, 4);
            AssertWrites(log, () => log.ObjectCreated(1, "Strategy", "Signal", 5), 2, 1, "Strategy", "Signal", 5);
            AssertWrites(log, () => log.ObjectDestroyed(1, "Strategy", "Signal", 5), 3, 1, "Strategy", "Signal", 5);
        }

        [Fact]
        public void Browser_writes_document_loaded()
        {
            var log = BrowserEventSource.Log;

            // Browser writes the event type first and "DocumentLoaded" last, with the negative int
            // and the URL unchanged between them.
            AssertWrites(log, () => log.ApplicationDocumentLoaded(7, "WS", -2, "http://localhost/"), 102, 4, 7L, "WS", -2, "http://localhost/", "DocumentLoaded");
        }

        public static IEnumerable<object[]> ExceptionSources()
        {
            // Each row pairs a source with the id of its Exception event, which differs per
            // source.
            yield return new object[] { typeof(ChartingEventSource), 2 };
            yield return new object[] { typeof(OptionStationEventSource), 1 };
            yield return new object[] { typeof(PortfolioMaestroEventSource), 3 };
        }

        [Theory]
        [MemberData(nameof(ExceptionSources))]
        public void Exception_is_flattened_into_its_event(Type sourceType, int id)
        {
            var source = LogOf(sourceType);
            dynamic log = source;
            Exception thrown;
            try
            {
                // Throwing and catching gives the exception a StackTrace and a Source; an
                // exception that was only constructed would have a null StackTrace.
                throw new InvalidOperationException("boom");
            }
            catch (InvalidOperationException e)
            {
                thrown = e;
            }

            // The exception is flattened into its full type name, message, stack trace, source and
            // ToString text, in that order.
            AssertWrites(source, () => log.Exception(thrown), id,
                typeof(InvalidOperationException).FullName, "boom", thrown.StackTrace, thrown.Source, thrown.ToString());
        }

        [Fact]
        public void IsEnabled_checks_follow_the_listener_and_its_keywords()
        {
            var log = ChartingEventSource.Log;

            using (new Listener(log))
            {
                // With all keywords both helpers report true. With only MessageDumper, RTA turns
                // false. Once both listeners are disposed, both helpers report false.
                Assert.True(log.IsEnabledRTA());
                Assert.True(log.IsEnabledDumpMessage());
            }
            using (new Listener(log, ChartingEventSource.Keywords.MessageDumper))
            {
                Assert.False(log.IsEnabledRTA());
                Assert.True(log.IsEnabledDumpMessage());
            }
            Assert.False(log.IsEnabledRTA());
            Assert.False(log.IsEnabledDumpMessage());
        }
    }

    /// <summary>Register and UnRegister through wevtutil (the stand-in in stubs/ here).</summary>
    public class RegistrationTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own store folder, so one test's records cannot affect
        /// another.
        /// </summary>
        private readonly string _store = Path.Combine(Path.GetTempPath(), "wevtutil-" + Guid.NewGuid().ToString("N"));

        public RegistrationTests()
        {
            // The environment variable is process-wide; the assembly-level setting that runs tests
            // one at a time keeps it from changing under another test.
            Environment.SetEnvironmentVariable("WEVTUTIL_STORE", _store);
        }

        public void Dispose()
        {
            // The refusing test never creates the store, and Directory.Delete throws on a missing
            // folder.
            if (Directory.Exists(_store))
            {
                Directory.Delete(_store, true);
            }
        }

        [Fact]
        public void Register_installs_the_source_manifest_and_UnRegister_removes_it()
        {
            // wevtutil keeps one record file per source, named after the source.
            var record = Path.Combine(_store, "QuadaRo-Platform-Charting");

            ChartingEventSource.Register();
            var recorded = File.ReadAllText(record);
            ChartingEventSource.UnRegister();

            // The record must hold the GUID that EventSource gives this type, in braces, and the
            // Analytic channel named after the source.
            Assert.Contains("guid={" + EventSource.GetGuid(typeof(ChartingEventSource)) + "}", recorded);
            Assert.Contains("channel=QuadaRo-Platform-Charting/Analytic Analytic", recorded);
            // UnRegister must delete the record that Register wrote.
            Assert.False(File.Exists(record));
        }

        [Fact]
        public void A_refusing_wevtutil_throws_with_its_exit_code()
        {
            // News was never registered, so no manifest lies beside the assembly to uninstall.
            var e = Assert.Throws<InvalidOperationException>(() => NewsEventSource.UnRegister());

            // The message must carry wevtutil's exit code and the name of the manifest it could
            // not find.
            Assert.Contains("exit code 2", e.Message);
            Assert.Contains("QuadaRo-Platform-News.man", e.Message);
        }
    }
}
