/*
 * Publishes desktop-container telemetry under the provider name
 * QuadaRo-Platform-Container-Desktop. Each public [NonEvent] method checks IsEnabledRTA and
 * supplies the event type and, for control bar and command events, an action subtype from
 * RTAConstants. It then calls one of four private event methods, IDs 100 to 103, which pass the
 * values to WriteEvent under the same ID. Open and close share event 100 and differ only by Start
 * or Stop. A property change and an action on a control bar go to separate events, 101 and 102.
 */
using System;
using Microsoft.Diagnostics.Tracing;
using QuadaRo.SemanticLogging.Platform.Data;
using System.Diagnostics;

namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// The RTA events here are declared on the Analytic channel, and IsEnabledRTA checks that
    /// channel, so the gate and the events test the same channel.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-Container-Desktop")]
    public sealed class DesktopContainerEventSource : BaseEventSource<DesktopContainerEventSource>
    {
        /// <summary>
        /// Version on all four events here; each source has its own manifest, so this number is
        /// separate from the chart source's.
        /// </summary>
        const int EventManifestVersion = 1;


        /// <summary>
        /// Same bit values as the chart source, but each source is its own provider, so a session
        /// enables them per provider.
        /// </summary>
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

        private DesktopContainerEventSource()
        {
        }

        /// <summary>
        /// Returns true only when a session has RTAEvent on at Verbose on the Analytic channel, the
        /// settings all four events declare.
        /// </summary>
        public bool IsEnabledRTA()
        {
            return IsEnabled(EventLevel.Verbose, DesktopContainerEventSource.Keywords.RTAEvent, EventChannel.Analytic);
        }
		
        /// <summary>
        /// Event 100 with the Start type; Interactive is passed through unchanged as a long.
        /// </summary>
        [NonEvent]
        public void DesktopOpen(string DesktopName, string ComponentID, long PositionTop, long PositionLeft, long Width, long Height, long Interactive)
        {
            if (!IsEnabledRTA()) return;

            TraceDesktopEvent(RTAConstants.RTAEventType.Start, DesktopName, ComponentID, PositionTop, PositionLeft, Width, Height, Interactive);
        }

        /// <summary>
        /// Same event 100 and argument order as DesktopOpen, with the Stop type.
        /// </summary>
        [NonEvent]
        public void DesktopClose(string DesktopName, string ComponentID, long PositionTop, long PositionLeft, long Width, long Height, long Interactive)
        {
            if (!IsEnabledRTA()) return;

            TraceDesktopEvent(RTAConstants.RTAEventType.Stop, DesktopName, ComponentID, PositionTop, PositionLeft, Width, Height, Interactive);
        }

        /// <summary>
        /// Control bar property changes carry the ControlBarConfigurationChanged subtype; DesktopID
        /// and ControlBarID stay ints in the payload.
        /// </summary>
        [NonEvent]
        public void ControlBarPropertyChanged(int DesktopID, int ControlBarID, string ControlBarName, string PropertyName, string PropertyValue)
        {
            if (!IsEnabledRTA()) return;

            TraceControlBarEvent(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.ControlBarConfigurationChanged, DesktopID, ControlBarID, ControlBarName, PropertyName, PropertyValue);
        }

        /// <summary>
        /// Actions go to event 102 with the Interaction subtype; Parameters is one string, written
        /// as given.
        /// </summary>
        [NonEvent]
        public void ControlBarAction(int DesktopID, int ControlBarID, string ControlBarName, string ActionName, string Parameters)
        {
            if (!IsEnabledRTA()) return;

            TraceControlBarAction(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.Interaction, DesktopID, ControlBarID, ControlBarName, ActionName, Parameters);
        }

        [NonEvent]
        public void UICmdInvoked(long ControlID, int CommandID, int CommandType)
        {
            if (!IsEnabledRTA()) return;

            TraceUICommandInvocation(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.UICommand, ControlID, CommandID, CommandType);
        }

        /// <summary>
        /// DesktopName {1} is quoted in the text; EventType {0} is only in the payload.
        /// </summary>
        [EventAttribute(100, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "DesktopStartStop - DesktopName \"{1}\", ComponentID={2}, PositionTop={3}, PositionLeft={4}, Width={5}, Height={6}, Interactive={7}")]
        void TraceDesktopEvent(int EventType, string DesktopName, string ComponentID, long PositionTop, long PositionLeft, long Width, long Height, long Interactive)
        {
            this.WriteEvent(100, EventType, DesktopName, ComponentID, PositionTop, PositionLeft, Width, Height, Interactive);
        }


        /// <summary>
        /// DesktopID {2} is put in quotes in the text even though it is an int.
        /// </summary>
        [EventAttribute(101, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "ControlBarEvent - ActionType={1}, DesktopID=\"{2}\", ControlBarID={3}, ControlBarName={4}, PropertyName={5}, PropertyValue={6}")]
        void TraceControlBarEvent(int EventType, string ActionType, int DesktopID, int ControlBarID, string ControlBarName, string PropertyName, string PropertyValue)
        {
            this.WriteEvent(101, EventType, ActionType, DesktopID, ControlBarID, ControlBarName, PropertyName, PropertyValue);
        }

        [EventAttribute(102, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "ControlBarActionEvent - ActionType={1}, DesktopID=\"{2}\", ControlBarID={3}, ControlBarName={4}, ActionName={5}, Parameters={6}")]
        void TraceControlBarAction(int EventType, string ActionType, int DesktopID, int ControlBarID, string ControlBarName, string ActionName, string Parameters)
        {
            this.WriteEvent(102, EventType, ActionType, DesktopID, ControlBarID, ControlBarName, ActionName, Parameters);
        }

        /// <summary>
        /// Same shape as the chart source's command event, but ID 103 in this provider.
        /// </summary>
        [EventAttribute(103, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "Notification - Desktop - UICommand Invoked - ControlID {2}, CommandID={3}, CommandType={4}")]
        void TraceUICommandInvocation(int EventType, string ActionType, long ControlID, int CommandID, int CommandType)
        {
            this.WriteEvent(103, EventType, ActionType, ControlID, CommandID, CommandType);
        }
    }
}
