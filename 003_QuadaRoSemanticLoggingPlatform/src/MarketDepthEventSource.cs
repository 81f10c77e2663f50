/*
 * Publishes market depth window lifecycle events through EventSource. Public [NonEvent] wrappers
 * pick a fixed EventType code and forward to private event methods. Start and exit both write
 * event 100, and group join and leave both write event 101. Every event here is Verbose, tagged
 * RTAEvent and sent to the Analytic channel, so a session sees nothing unless it enables that
 * keyword at Verbose.
 */
using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;
#region Imports
#endregion
namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// Tracing sessions find and enable this provider by this name.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-MarketDepth")]
    public sealed class MarketDepthEventSource : BaseEventSource<MarketDepthEventSource>
    {
        /// <summary>
        /// Event source name and manifest version. Should be incrimented when any contracts changes occur.
        /// </summary>
        private const int EventManifestVersion = 1;

        #region S All Custom Event Areas
        /// <summary>
        /// EventSource looks for nested classes named Keywords, Tasks and Opcodes when it builds
        /// its manifest. MessageDumper is bit value 2 and RTAEvent is bit value 4, so a session can
        /// turn on either one alone.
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
        private MarketDepthEventSource() { }

        /// <summary>
        /// should only be enabled when IsEnabled() and IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic) evaluate to true
        /// </summary>
        public bool IsEnabledRTA()
        {
            // This asks about the Analytic channel, on which the events below are declared.
            return this.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic);
        }

        /// <summary>
        /// [NonEvent] keeps this public method out of the manifest; without it, EventSource would
        /// treat the method as an event of its own.
        /// </summary>
        [NonEvent]
        public void ApplicationStart(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            const int EventType = 2; // Marks the start of the application
            // WindowID goes in as the ID parameter, and WorkspaceID moves from second place to
            // last to match the order of the event's payload.
            TraceStartStop(EventType, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationExit(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            const int EventType = 3; // Marks the end of the application
            // Exit shares event 100 with start, so only the EventType payload, 3 here against 2,
            // tells a consumer which one happened.
            TraceStartStop(EventType, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationJoinGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupJoin";
            const int EventType = 4; // Reserved Group Event
            // Join and leave both send EventType 4, so the ActionType string is the only field
            // that separates them.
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
        [Event(100, Message = "MarketDepthApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceStartStop(int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            // The ID passed here has to equal the attribute's ID, 100, and the arguments must
            // follow the parameter order, because EventSource builds the manifest from the
            // attribute and the method signature.
            this.WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }
        #endregion
        #region Group Events

        [Event(101, Message = "MarketDepthApplicationGroupEvent - [EventType {0}], WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceGroupStateChange(int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            this.WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }
        #endregion
    }
}
