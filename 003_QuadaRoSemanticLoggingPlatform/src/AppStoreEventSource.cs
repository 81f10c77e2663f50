/*
 * Traces app store window start, exit and group membership as verbose events on the Analytic
 * channel, under the RTAEvent keyword. Callers check IsEnabledRTA first, then call the public
 * NonEvent wrappers. Each wrapper adds an RTAEventType code and forwards to a private Event method
 * that calls WriteEvent. Log in BaseEventSource creates the single instance through the private
 * constructor, and Register there installs the manifest that the channel needs.
 */
using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;

namespace QuadaRo.SemanticLogging.Platform
{
    [EventSource(Name = "QuadaRo-Platform-AppStore")]
    public sealed class AppStoreEventSource : BaseEventSource<AppStoreEventSource>
    {
        /// <summary>
        /// EventSource reads nested classes named Keywords, Tasks and Opcodes when it builds the
        /// manifest. Keywords are bit flags, so each needs a bit of its own: 2, 4, and bit 43 from
        /// ExceptionMask.
        /// </summary>
        public class Keywords
        {
            public const EventKeywords MessageDumper = (EventKeywords)2;
            public const EventKeywords Exception = ExceptionMask;
            public const EventKeywords RTAEvent = (EventKeywords)4;
        }

        public class Tasks
        {
            public const EventTask DumpMessage = (EventTask)0x1;
        }

        public class Opcodes
        {
            /// <summary>
            /// Custom opcodes start above 10, because values up to 10 are reserved for the
            /// predefined opcodes.
            /// </summary>
            public const EventOpcode Failure = (EventOpcode)16;
        }

        /// <summary>
        /// The code travels as the first payload field, EventType. That lets a consumer tell Start
        /// (2), Stop (3) and Action (4) records apart when they share event 100 or 101.
        /// </summary>
        private class RTAEventType
        {
            public const int Change = 1;                    // A property or setting changed
            public const int Start = 2;                     // A start of an object or process
            public const int Stop = 3;                      // A stop of an object or process
            public const int Action = 4;                    // A general informational action. Started, sent etc
            public const int Error = 5;                     // An error, something bad happened
        }
        private const int EventManifestVersion = 1;
        private AppStoreEventSource() { }

        // Use this to check if RTA Events are enabled.  Then use the Non-Event Methods to write the events out.
        public bool IsEnabledRTA()
        {
            return base.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic);
        }

        #region General Methods

        /// <summary>
        /// NonEvent keeps this public wrapper out of the manifest. Without it, EventSource would
        /// treat the wrapper as an event and give it an ID of its own.
        /// </summary>
        [NonEvent]
        public void ApplicationStart( long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption )
        {
            TraceStartStop( RTAEventType.Start, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID );
        }

        [NonEvent]
        public void ApplicationExit( long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption )
        {
            TraceStartStop( RTAEventType.Stop, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID );
        }

        [NonEvent]
        public void ApplicationJoinGroup( long WindowID, string WorkspaceID, string GroupName )
        {
            string ActionType = "GroupJoin";
            TraceGroupStateChange( RTAEventType.Action, WindowID, WorkspaceID, GroupName, ActionType );
        }

        [NonEvent]
        public void ApplicationLeaveGroup( long WindowID, string WorkspaceID, string GroupName )
        {
            string ActionType = "GroupLeave";
            TraceGroupStateChange( RTAEventType.Action, WindowID, WorkspaceID, GroupName, ActionType );
        }

        /// <summary>
        /// The ID in the attribute must equal the one passed to WriteEvent. Payload fields follow
        /// parameter order, so Caption is {6} and WorkspaceID is {7}, although the wrappers take
        /// WorkspaceID second.
        /// </summary>
        [Event(100, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "AppStoreApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}")]
        private void TraceStartStop( int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [Event(101, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "AppStoreApplicationGroupEvent - EventType {0}, WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}")]
        private void TraceGroupStateChange( int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType );
        }
        #endregion General Methods
	}
}
