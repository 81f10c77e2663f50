/*
 * Reports news window start, exit and group membership through EventSource. The [NonEvent] public
 * methods set a numeric EventType, plus an ActionType string for group changes, and forward to two
 * private events: 100 for start and exit, 101 for group join and leave. Both events are Verbose,
 * keyword RTAEvent, channel Analytic, the same combination that IsEnabledRTA tests.
 */
using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;
#region Imports
#endregion
namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// Sessions subscribe to this provider under this name.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-News")]
    public sealed class NewsEventSource : BaseEventSource<NewsEventSource>
    {
        /// <summary>
        /// Event source name and manifest version. Should be incrimented when any contracts changes occur.
        /// </summary>
        private const int EventManifestVersion = 1;

        #region S All Custom Event Areas
        /// <summary>
        /// EventSource reads these nested classes by their names when it generates the manifest.
        /// RTAEvent is 4 and MessageDumper is 2, two distinct bits a session can enable
        /// independently.
        /// </summary>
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
        private NewsEventSource() { }

        /// <summary>
        /// should only be enabled when IsEnabled() and IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic) evaluate to true
        /// </summary>
        public bool IsEnabledRTA()
        {
            // This tests the Analytic channel, on which the events here are declared.
            return this.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic);
        }

        /// <summary>
        /// Without [NonEvent], EventSource would treat this public method as an event in its own
        /// right.
        /// </summary>
        [NonEvent]
        public void ApplicationStart(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            const int EventType = 2; // Marks the start of the application
            // WorkspaceID is moved to the last argument and WindowID becomes ID, following the
            // event 100 parameter order.
            TraceStartStop(EventType, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationExit(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            const int EventType = 3; // Marks the end of the application
            // Start and exit write the same event 100; consumers separate them by EventType, 2 for
            // start and 3 for exit.
            TraceStartStop(EventType, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationJoinGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupJoin";
            const int EventType = 4; // Reserved Group Event
            // Both group wrappers send EventType 4; ActionType "GroupJoin" or "GroupLeave" marks
            // the direction.
            this.TraceGroupStateChange(EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }

        [NonEvent]
        public void ApplicationLeaveGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupLeave";
            const int EventType = 4; // Reserved Group Event
            this.TraceGroupStateChange(EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }

        #region Start & Stop
        /// <summary>
        /// Message placeholders {0} to {7} refer to the parameters in declaration order, so
        /// reordering parameters changes both the text and the payload layout.
        /// </summary>
        [Event(100, Message = "NewsApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceStartStop(int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            // The 100 here must match the Event attribute's ID, and the argument order must match
            // the parameters, for the written event to fit its manifest description.
            this.WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }
        #endregion
        #region Group Events

        [Event(101, Message = "NewsApplicationGroupEvent - [EventType {0}], WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceGroupStateChange(int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            this.WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }
        #endregion
    }
}
