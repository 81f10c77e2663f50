/*
 * Publishes hotlist window start, exit and group-membership events under the provider name
 * QuadaRo-Platform-Hotlist. The four public [NonEvent] methods pick the event type (Start, Stop or
 * Action) and, for groups, a fixed action string. They then call one of two private event methods,
 * IDs 100 and 101, which write through WriteEvent under the same ID. None of these four methods
 * checks IsEnabledRTA, so a caller that wants to skip the work tests it first.
 */
using System;
using Microsoft.Diagnostics.Tracing;
using QuadaRo.SemanticLogging.Platform.Data;
using System.Diagnostics;

namespace QuadaRo.SemanticLogging.Platform
{
    [EventSource(Name = "QuadaRo-Platform-Hotlist")]
    public sealed class HotlistEventSource : BaseEventSource<HotlistEventSource>
    {
        /// <summary>
        /// Version stamped on both events in this provider.
        /// </summary>
        const int EventManifestVersion = 1;

        public class Keywords
        {
            /// <summary>
            /// Key word for message dumping
            /// </summary>
            public const EventKeywords MessageDumper = (EventKeywords)0x0002;
            /// <summary>
            /// A keyword for categorizing exception events
            /// </summary>
            public const EventKeywords Exception = ExceptionMask;
            public const EventKeywords RTAEvent = (EventKeywords)0x0004;
        }

        public class Tasks
        {
            public const EventTask DumpMessage = (EventTask)0x0001;
        }
        public class Opcodes
        {
            public const EventOpcode Failure = (EventOpcode)0x0010;
        }

        private HotlistEventSource()
        {
        }

        /// <summary>
        /// Checks the Analytic channel, on which the events themselves are declared.
        /// </summary>
        public bool IsEnabledRTA()
        {
            return base.IsEnabled(EventLevel.Verbose, HotlistEventSource.Keywords.RTAEvent, EventChannel.Analytic);
        }

        /// <summary>
        /// Event 100 with the Start type; WorkspaceID is moved after Caption to match
        /// TraceStartStop's parameters.
        /// </summary>
        [NonEvent]
        public void ApplicationStart(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            TraceStartStop(RTAConstants.RTAEventType.Start, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        /// <summary>
        /// Same event 100 and argument order as ApplicationStart, with the Stop type.
        /// </summary>
        [NonEvent]
        public void ApplicationExit(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            TraceStartStop(RTAConstants.RTAEventType.Stop, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [NonEvent]
        public void ApplicationJoinGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            // Join and leave both write event 101 with the Action type, told apart only by this
            // string.
            string ActionType = "GroupJoin";
            TraceGroupStateChange(RTAConstants.RTAEventType.Action, WindowID, WorkspaceID, GroupName, ActionType);
        }

        [NonEvent]
        public void ApplicationLeaveGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupLeave";
            TraceGroupStateChange(RTAConstants.RTAEventType.Action, WindowID, WorkspaceID, GroupName, ActionType);
        }

        /// <summary>
        /// Unlike the chart version, Type={0} is in the text. IDs here are 100 and 101, where the
        /// chart source uses 101 and 102 for the same shapes.
        /// </summary>
        [EventAttribute(100, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "HotlistApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}")]
        void TraceStartStop(int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            this.WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        [EventAttribute(101, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "HotlistApplicationGroupEvent - EventType {0}, WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}")]
        void TraceGroupStateChange(int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            this.WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }
    }
}
