/*
 * Publishes OptionStation window lifecycle events and exceptions through EventSource.
 * WindowCreated and WindowDestroyed first check IsEnabledRTA, then pass an RTAWindowEvents value
 * as an int to event 2, which is Informational, tagged RTAEvent and sent to the Analytic channel.
 * Exception(Exception) checks the Error level on the Admin channel, flattens the exception into
 * strings and hands them to the public string overload, which writes event 1.
 */
using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;
#region Imports
#endregion
namespace QuadaRo.SemanticLogging.Platform
{
    [EventSource(Name = "QuadaRo-Platform-OptionStation")]
    public sealed class OptionStationEventSource : BaseEventSource<OptionStationEventSource>
    {
        /// <summary>
        /// Event source name and manifest version. Should be incrimented when any contracts changes occur.
        /// </summary>
        private const int EventManifestVersion = 1;

        #region S All Custom Event Areas
        public class Keywords
        {
            public const EventKeywords MessageDumper = (EventKeywords)(1L << 1);
            public const EventKeywords Exception = ExceptionMask;
            public const EventKeywords RTAEvent = (EventKeywords)4;
        }

        public class Tasks
        {
            public const EventTask DumpMessage = (EventTask)1;
        }

        public class Opcodes
        {
            public const EventOpcode Failure = (EventOpcode)16;
        }
        #endregion E All Custom Event Areas

        // MUST inherit EventSource AND have NO OTHER CONSTRUCTORS defined
        private OptionStationEventSource() { }

        /// <summary>
        /// should only be enabled when IsEnabled() and IsEnabled(EventLevel.Informational, Keywords.RTAEvent, EventChannel.Analytic) evaluate to true
        /// </summary>
        public bool IsEnabledRTA()
        {
            // A session enabled at Informational, or at the more detailed Verbose level, passes
            // this check, which matches the Informational level declared on event 2.
            return this.IsEnabled(EventLevel.Informational, Keywords.RTAEvent, EventChannel.Analytic);
        }

        #region RTA Window events

        [NonEvent]
        public void WindowCreated(int ID, string Caption, int PositionTop, int PositionLeft, int Width, int Height)
        {
            // The early return skips the event call when no session listens for RTA on the Analytic
            // channel.
            if (!this.IsEnabledRTA()) { return; }

            // The enum value is cast to int because the event payload declares an int;
            // WINDOW_CREATED and WINDOW_DESTROYED are the only codes these wrappers send.
            this.RTATraceWindowEvent((int)RTAWindowEvents.WINDOW_CREATED, ID, Caption, PositionTop, PositionLeft, Width, Height);
        }

        [NonEvent]
        public void WindowDestroyed(int ID, string Caption, int PositionTop, int PositionLeft, int Width, int Height)
        {
            if (!this.IsEnabledRTA()) { return; }

            this.RTATraceWindowEvent((int)RTAWindowEvents.WINDOW_DESTROYED, ID, Caption, PositionTop, PositionLeft, Width, Height);
        }
        #endregion
        #region Error Events

        /// <summary>
        /// Use this method to log internal exceptions.
        /// </summary>
        [NonEvent]
        public void Exception(Exception e)
        {
            // This check uses the Error level, the Exception keyword and the Admin channel,
            // separate from the RTA wrappers' settings; once it passes, a null e throws at
            // e.GetType().
            if (!this.IsEnabled(EventLevel.Error, OptionStationEventSource.Keywords.Exception, EventChannel.Admin)) { return; }

            // ToString() is sent alongside the separate fields, so the message, stack trace and
            // any inner exceptions also arrive as one formatted text.
            this.Exception(e.GetType().FullName, e.Message, e.StackTrace, e.Source, e.ToString());
        }

        /// <summary>
        /// This overload is public and lacks [NonEvent], so it is an event method itself and adds
        /// no enabled check of its own before writing.
        /// </summary>
        public void Exception(string ExceptionType, string Message, string StackTrace, string Source, string FormattedException)
        {
            this.WriteEvent(1, ExceptionType, Message, StackTrace, Source, FormattedException);
        }
        #endregion
        #region Private RTA Event
        [Event(2, Message = "OsPRO reported event type {0} window ID {1} caption {2} at PositionTop={3}, PositionLeft={4}, Width={5}, Height={6}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Informational, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void RTATraceWindowEvent(int EventType, int ID, string Caption, int PositionTop, int PositionLeft, int Width, int Height)
        {
            this.WriteEvent(2, EventType, ID, Caption, PositionTop, PositionLeft, Width, Height);
        }
        #endregion
    }
}
