/*
 * Publishes lifecycle, group and context-change events for a matrix window through EventSource.
 * Each public [NonEvent] wrapper fixes an EventType code, and the group and context wrappers also
 * fix an ActionType string, before calling one private event method. Start and exit go to event
 * 100, group join and leave to event 101, and context changes to event 102. All three events are
 * declared Verbose with the RTAEvent keyword on the Analytic channel, and IsEnabledRTA asks
 * exactly that question.
 */
using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;
#region Imports
#endregion
namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// This name is the provider identity that sessions use to enable these events.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-Matrix")]
    public sealed class MatrixEventSource : BaseEventSource<MatrixEventSource>
    {
        /// <summary>
        /// Event source name and manifest version. Should be incrimented when any contracts changes occur.
        /// </summary>
        private const int EventManifestVersion = 1;

        #region S All Custom Event Areas
        /// <summary>
        /// Keywords, Tasks and Opcodes are picked up by EventSource by these class names. RTAEvent
        /// has the value 4, a bit separate from MessageDumper's 2, and it is the only keyword the
        /// events in this class use.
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
        private MatrixEventSource() { }

        /// <summary>
        /// should only be enabled when IsEnabled() and IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic) evaluate to true
        /// </summary>
        public bool IsEnabledRTA()
        {
            // This checks the Analytic channel, on which every event in this source is declared.
            return this.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic);
        }

        /// <summary>
        /// Marked [NonEvent] so this public wrapper does not become a manifest event; it passes its
        /// arguments straight on with no enabled check of its own.
        /// </summary>
        [NonEvent]
        public void ApplicationStart(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            const int EventType = 2; // Marks the start of the application
            // The argument order differs from this method's own: Caption comes before WorkspaceID,
            // as the event 100 signature requires.
            TraceStartStop(EventType, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationExit(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            const int EventType = 3; // Marks the end of the application
            // Type 3 against start's 2 is the only thing in event 100 that separates exit from
            // start.
            TraceStartStop(EventType, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationJoinGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupJoin";
            const int EventType = 4; // Reserved Group Event
            // ActionType "GroupJoin" against "GroupLeave" is what tells the two group wrappers
            // apart, since both use EventType 4.
            this.TraceGroupStateChange(EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }

        [NonEvent]
        public void ApplicationLeaveGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupLeave";
            const int EventType = 4; // Reserved Group Event
            this.TraceGroupStateChange(EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }

        [NonEvent]
        public void ApplicationContextChanged(long WindowID, string WorkspaceID, string Context, string OldValue, string NewValue)
        {
            string ActionType = "PropertyChanged";
            const int EventType = 4; // Log Events are Type 4
            // This also sends EventType 4, so it shares the code with the group events; the event
            // ID 102 and the ActionType "PropertyChanged" are what set it apart.
            this.TraceAppContextChange(EventType, ActionType, WindowID, WorkspaceID, Context, OldValue, NewValue);
        }

        #region Start & Stop
        [Event(100, Message = "MatrixApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceStartStop(int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            // WriteEvent's first argument must stay equal to the attribute's ID 100, and the
            // remaining arguments must keep the parameter order.
            this.WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }
        #endregion
        #region Group Events

        [Event(101, Message = "MatrixApplicationGroupEvent - [EventType {0}], WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceGroupStateChange(int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            this.WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }
        #endregion
        #region Context Properties

        /// <summary>
        /// Unlike event 101, ActionType is the second payload field here, ahead of WindowID.
        /// Context, OldValue and NewValue are carried as plain strings, so callers must format any
        /// other value type themselves.
        /// </summary>
        [Event(102, Message = "MatrixApplicationContextChange - [EventType {0}], ActionType {1}, WindowID {2}, WorkspaceID={3}, Context={4}, OldValue={5}, NewValue={6}",
            Keywords = Keywords.RTAEvent, Level = EventLevel.Verbose, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
        private void TraceAppContextChange(int EventType, string ActionType, long WindowID, string WorkspaceID, string Context, string OldValue, string NewValue)
        {
            // ID 102 and this argument order match the attribute and the signature above, which
            // EventSource uses to describe the payload.
            this.WriteEvent(102, EventType, ActionType, WindowID, WorkspaceID, Context, OldValue, NewValue);
        }
        #endregion
    }
}
