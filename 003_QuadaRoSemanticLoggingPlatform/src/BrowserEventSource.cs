/*
 * Reports browser windows as verbose Analytic-channel events under the RTAEvent keyword. It covers
 * start and exit (event 100), group join and leave (event 101) and document loads (event 102).
 * Callers test IsEnabledRTA, then call a public NonEvent method. That method picks an RTAEventType
 * code, and for group and document events an ActionType string, and hands everything to a private
 * Event method that calls WriteEvent with a matching ID. The one instance is created by Log in
 * BaseEventSource through the private constructor. Register there writes and installs the manifest
 * that these channel declarations need.
 */
using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;

namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    ///   The class for Browser Trace RTA events.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-Browser")]
    public sealed class BrowserEventSource : BaseEventSource<BrowserEventSource>
    {
        /// <summary>
        /// Keyword values are bit flags. A session enabling mask 4 receives the RTAEvent events
        /// below, while 2 and the ExceptionMask bit select separate categories.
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
            /// Sixteen is the first opcode value outside the predefined range, which runs up to 10.
            /// </summary>
            public const EventOpcode Failure = (EventOpcode)16;
        }

        /// <summary>
        /// Only Start, Stop and Action are passed by the methods below. The chosen code becomes
        /// payload field {0}.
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
        private BrowserEventSource() { }

        // Use this to check if RTA Events are enabled.  Then use the Non-Event Methods to write the events out.
        public bool IsEnabledRTA()
        {
            // The check uses the Analytic channel that the events declare, so callers gate on
            // this before building arguments.
            return base.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic);
        }

        #region General Methods

        /// <summary>
        /// Maps to EventType 2 in event 100. ApplicationExit below writes the same event with 3, so
        /// start and exit records differ only in that field.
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
        /// The hr argument is written unchanged as the StatusCode field, which the event message
        /// labels ResultCode. ActionType is always "DocumentLoaded", and EventType is Action (4).
        /// </summary>
        [NonEvent]
        public void ApplicationDocumentLoaded( long WindowID, string WorkspaceID, int hr, string theUrl )
        {
            string ActionType = "DocumentLoaded";
            TraceDocumentLoaded( RTAEventType.Action, WindowID, WorkspaceID, hr, theUrl, ActionType );
        }

        /// <summary>
        /// The payload order here, with Caption before WorkspaceID at the end, is what the manifest
        /// records. Callers of ApplicationStart pass the same values in a different order.
        /// </summary>
        [Event(100, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "BrowserApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}")]
        private void TraceStartStop( int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [Event(101, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "BrowserApplicationGroupEvent - EventType {0}, WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}")]
        private void TraceGroupStateChange( int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType );
        }

        /// <summary>
        /// The ID 102 must match the WriteEvent call below. The six parameters map to placeholders
        /// {0} through {5} in order, so StatusCode appears as ResultCode={3}.
        /// </summary>
        [Event(102, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "BrowserApplicationDocumentLoaded - EventType {0}, WindowID {1}, WorkspaceID={2}, ResultCode={3}, the URL={4}, ActionType={5}")]
        private void TraceDocumentLoaded( int EventType, long WindowID, string WorkspaceID, int StatusCode, string theUrl, string ActionType )
        {
            WriteEvent(102, EventType, WindowID, WorkspaceID, StatusCode, theUrl, ActionType);
        }
        #endregion General Methods
	}
}
