/*
 * Publishes chart-window telemetry through an event source named QuadaRo-Platform-Charting. The
 * public [NonEvent] methods are the call surface. Most of them first check IsEnabledRTA (Verbose
 * level, RTAEvent keyword, Analytic channel), then fix the event type and action subtype from
 * RTAConstants and forward to one of nine private event methods with IDs 100 to 108. Each of those
 * hands its arguments to WriteEvent under the same ID. Several public methods share one event:
 * every property initialize/terminate pair goes to 108 and differs only in subtype and property
 * name. DumpMessage and the Exception overloads write events 1 and 2 outside the RTA keyword.
 */
using System;
using Microsoft.Diagnostics.Tracing;
using QuadaRo.SemanticLogging.Platform.Data;
using System.Diagnostics;

namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// With no Guid set, EventSource derives the provider's Guid from this name, so renaming it
    /// changes the provider that trace sessions must enable.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-Charting")]
    public sealed class ChartingEventSource : BaseEventSource<ChartingEventSource>
    {
        /// <summary>
        /// Stamped as Version on every event attribute from 100 to 108; a consumer reading an event
        /// uses it to tell which parameter layout the payload carries.
        /// </summary>
        const int EventManifestVersion = 17;
        /// <summary>
        /// EventSource looks up nested classes named Keywords, Tasks and Opcodes by these names to
        /// label values in its manifest. MessageDumper and RTAEvent are distinct single bits, so
        /// they can be combined with |, as the Exception method does. Exception takes its bits from
        /// ExceptionMask on the base class.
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
			
			/// <summary>
			/// IsEnabledRTA tests this bit, and it is the Keywords value on every event from 100 to
			/// 108; a session that leaves it off receives none of them.
			/// </summary>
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

        /// <summary>
        /// Private, so no code outside the class can create another instance with new.
        /// </summary>
        private ChartingEventSource()
        {
        }

        /// <summary>
        /// Returns whether it is enabled.
        /// </summary>
        public bool IsEnabledDumpMessage()
        {
            // Same level and channel as the RTA gate but tests MessageDumper instead. DumpMessage
            // does not call this itself, so a caller that wants to skip building the two strings
            // checks it first.
            return this.IsEnabled(EventLevel.Verbose, ChartingEventSource.Keywords.MessageDumper, EventChannel.Analytic);
        }

        /// <summary>
        /// [NonEvent] keeps this bool helper out of the manifest. The public RTA methods call it
        /// and return before building any payload unless a session has RTAEvent on at Verbose on
        /// the Analytic channel. These are the same keyword, level and channel that events 100 to
        /// 108 declare.
        /// </summary>
        [NonEvent]
        public bool IsEnabledRTA()
        {
            return IsEnabled(EventLevel.Verbose, ChartingEventSource.Keywords.RTAEvent, EventChannel.Analytic);
        }

        /// <summary>
        /// Written as event 1 with the two strings in order. The ID passed to WriteEvent has to be
        /// the one EventSource gives this method, and the argument order has to follow the
        /// parameter list, or the payload is labelled wrongly.
        /// </summary>
        public void DumpMessage(String type, String message)
        {

            this.WriteEvent(1, type, message);
        }

        /// <summary>
        /// Splits a live exception into strings because an event payload holds only simple types
        /// such as strings and numbers. [NonEvent] keeps this overload out of the manifest so it
        /// does not clash with the string overload below.
        /// </summary>
        [NonEvent]
        public void Exception(System.Exception e)
        {
            // The two keywords are ORed into one mask, so this passes when a session has either
            // the Exception or the MessageDumper bit on the Admin channel at Error level or more
            // verbose.
            if (!this.IsEnabled(EventLevel.Error, ChartingEventSource.Keywords.Exception | ChartingEventSource.Keywords.MessageDumper, EventChannel.Admin))
        return;
            // StackTrace is null for an exception that was never thrown. e.ToString() repeats
            // type, message and stack trace as one text and also includes inner exceptions, which
            // the separate fields do not.
            this.Exception(e.GetType().FullName, e.Message, e.StackTrace, e.Source, e.ToString());
        }

        /// <summary>
        /// Event 2, taking the five strings in the order the overload above supplies them.
        /// </summary>
        public void Exception(string ExceptionType, string Message, string StackTrace, string Source, string FormattedException)
        {
            this.WriteEvent(2, ExceptionType, Message, StackTrace, Source, FormattedException);
        }


        /// <summary>
        /// Logged as an object event (100) with subtype PropertyAdded, not as the property event
        /// 108; the study is described only by the name and value strings passed in.
        /// </summary>
        [NonEvent]
        public void StudyCreated(long WindowID, string WorkspaceID, string PropertyName, string PropertyValue)
        {
            if (!IsEnabledRTA()) return;

            TraceObject(WindowID, WorkspaceID, RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyAdded, PropertyName, PropertyValue);
        }

        /// <summary>
        /// Same event 100 as StudyCreated, told apart only by the PropertyRemoved subtype.
        /// </summary>
        [NonEvent]
        public void StudyDestroyed(long WindowID, string WorkspaceID, string PropertyName, string PropertyValue)
        {
            if (!IsEnabledRTA()) return;

            TraceObject(WindowID, WorkspaceID, RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyRemoved, PropertyName, PropertyValue);
        }

        /// <summary>
        /// Goes to event 107 with subtype ObjectCreated; ObjectID stays an int in the payload.
        /// </summary>
        [NonEvent]
        public void ObjectCreated(long WindowID, string WorkspaceID, string ObjectName, string ObjectType, int ObjectID)
        {
            if (!IsEnabledRTA()) return;

            TraceAutomaticObject(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.ObjectCreated, WindowID, WorkspaceID, ObjectName, ObjectType, ObjectID);
        }

        /// <summary>
        /// Same event 107 as ObjectCreated, told apart only by the ObjectDestroyed subtype.
        /// </summary>
        [NonEvent]
        public void ObjectDestroyed(long WindowID, string WorkspaceID, string ObjectName, string ObjectType, int ObjectID)
        {
            if (!IsEnabledRTA()) return;

            TraceAutomaticObject(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.ObjectDestroyed, WindowID, WorkspaceID, ObjectName, ObjectType, ObjectID);
        }

        /// <summary>
        /// This and every Initialized/Terminated pair down to WatermarkVisibility share event 108.
        /// They differ in subtype (PropertyInitialized or PropertyTerminated) and in a fixed
        /// property name that is passed twice, as both PropertyName and PropertyType. SymbolContext
        /// becomes PropertyContext.
        /// </summary>
        [NonEvent]
        public void SessionTypeInitialized(long WindowID, string WorkspaceID, string SessionType, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.SessionType", "Chart.SessionType", SessionType, SymbolContext);
        }

        [NonEvent]
        public void SessionTypeTerminated(long WindowID, string WorkspaceID, string SessionType, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.SessionType", "Chart.SessionType", SessionType, SymbolContext);
        }

        /// <summary>
        /// The bool becomes text through Convert.ToString. For WindowID 7, workspace "w1", State
        /// true and context "c", the call is TracePropertyInit(Action, PropertyInitialized, 7,
        /// "w1", "Chart.SubgraphVisibility", "Chart.SubgraphVisibility", "True", "c").
        /// </summary>
        [NonEvent]
        public void SubgraphVisibilityInitialized(long WindowID, string WorkspaceID, bool State, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.SubgraphVisibility", "Chart.SubgraphVisibility", Convert.ToString(State), SymbolContext);
        }

        [NonEvent]
        public void SubgraphVisibilityTerminated(long WindowID, string WorkspaceID, bool State, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.SubgraphVisibility", "Chart.SubgraphVisibility", Convert.ToString(State), SymbolContext);
        }

        [NonEvent]
        public void BarIntervalInitialized(long WindowID, string WorkspaceID, string BarInterval, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.BarInterval", "Chart.BarInterval", BarInterval, SymbolContext);
        }

        [NonEvent]
        public void BarIntervalTerminated(long WindowID, string WorkspaceID, string BarInterval, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.BarInterval", "Chart.BarInterval", BarInterval, SymbolContext);
        }

        [NonEvent]
        public void ChartRangeInitialized(long WindowID, string WorkspaceID, string Range, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.Range", "Chart.Range", Range, SymbolContext);
        }

        [NonEvent]
        public void ChartRangeTerminated(long WindowID, string WorkspaceID, string Range, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.Range", "Chart.Range", Range, SymbolContext);
        }

        [NonEvent]
        public void BarStyleInitialized(long WindowID, string WorkspaceID, string BarStyle, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.BarStyle", "Chart.BarStyle", BarStyle, SymbolContext);
        }

        [NonEvent]
        public void BarStyleTerminated(long WindowID, string WorkspaceID, string BarStyle, string SymbolContext)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.BarStyle", "Chart.BarStyle", BarStyle, SymbolContext);
        }

        /// <summary>
        /// Takes no symbol context, so PropertyContext is always written as string.Empty; a false
        /// flag is written as "False".
        /// </summary>
        [NonEvent]
        public void StatusLineVisibilityInitialized(long WindowID, string WorkspaceID, bool StatusLineVisibility)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.StatusLineVisibility", "Chart.StatusLineVisibility", Convert.ToString(StatusLineVisibility), string.Empty);
        }

        [NonEvent]
        public void StatusLineVisibilityTerminated(long WindowID, string WorkspaceID, bool StatusLineVisibility)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.StatusLineVisibility", "Chart.StatusLineVisibility", Convert.ToString(StatusLineVisibility), string.Empty);
        }

        /// <summary>
        /// Like the status line pair, writes an empty PropertyContext and the flag as "True" or
        /// "False".
        /// </summary>
        [NonEvent]
        public void WatermarkVisibilityInitialized(long WindowID, string WorkspaceID, bool WatermarkVisibility)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyInitialized, WindowID, WorkspaceID, "Chart.WatermarkVisibility", "Chart.WatermarkVisibility", Convert.ToString(WatermarkVisibility), string.Empty);
        }

        [NonEvent]
        public void WatermarkVisibilityTerminated(long WindowID, string WorkspaceID, bool WatermarkVisibility)
        {
            if (!IsEnabledRTA()) return;

            TracePropertyInit(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyTerminated, WindowID, WorkspaceID, "Chart.WatermarkVisibility", "Chart.WatermarkVisibility", Convert.ToString(WatermarkVisibility), string.Empty);
        }


        /// <summary>
        /// Event 101 with the Start type. WorkspaceID, second in this signature, is passed last to
        /// TraceStartStop, after Caption, to match that event's parameter list.
        /// </summary>
        [NonEvent]
        public void ApplicationStart(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            if (!IsEnabledRTA()) return;

            TraceStartStop(RTAConstants.RTAEventType.Start, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        /// <summary>
        /// Same event 101 and argument order as ApplicationStart, with the Stop type.
        /// </summary>
        [NonEvent]
        public void ApplicationExit(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
        {
            if (!IsEnabledRTA()) return;

            TraceStartStop(RTAConstants.RTAEventType.Stop, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        /// <summary>
        /// Join and leave share event 102 with the Action type and are told apart only by the fixed
        /// "GroupJoin" or "GroupLeave" string.
        /// </summary>
        [NonEvent]
        public void ApplicationJoinGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupJoin";
            if (!IsEnabledRTA()) return;

            TraceGroupStateChange(RTAConstants.RTAEventType.Action, WindowID, WorkspaceID, GroupName, ActionType);
        }
        [NonEvent]
        public void ApplicationLeaveGroup(long WindowID, string WorkspaceID, string GroupName)
        {
            string ActionType = "GroupLeave";
            if (!IsEnabledRTA()) return;
            TraceGroupStateChange(RTAConstants.RTAEventType.Action, WindowID, WorkspaceID, GroupName, ActionType);
        }

        /// <summary>
        /// Goes straight to event 103 without the IsEnabledRTA check its neighbours make, so
        /// TraceAppContextChange is called even when IsEnabledRTA would return false.
        /// </summary>
        [NonEvent]
        public void ApplicationContextChanged(long WindowID, string WorkspaceID, string Context, string OldValue, string NewValue)
        {
            TraceAppContextChange(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyChanged, WindowID, WorkspaceID, Context, OldValue, NewValue);
        }

        [NonEvent]
        public void ApplicationPropertyChanged(long WindowID, string WorkspaceID, string Property, string OldValue, string NewValue)
        {
            if (!IsEnabledRTA()) return;
            // Arguments swap order on the way: NewValue goes to PropertyValue and OldValue to
            // PropertyOldValue. As a result, event 104 lists the new value before the old one,
            // unlike event 103.
            TraceAppPropertyChanged(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.PropertyChanged, WindowID, WorkspaceID, Property, NewValue, OldValue);
        }


        /// <summary>
        /// Event 105; the three strings pass through in order, with genericName becoming
        /// GenericName.
        /// </summary>
        [NonEvent]
        public void OptimizationRequest(long WindowID, string WorkspaceID, string genericName, string optimizationMethod, string optimizationType)
        {
            if (!IsEnabledRTA()) return;

            TraceOptimizationRequest(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.OptimizationRequest, WindowID, WorkspaceID, genericName, optimizationMethod, optimizationType);
        }

        /// <summary>
        /// Carries no window or workspace ID, only the control and command numbers; written as
        /// event 106.
        /// </summary>
        [NonEvent]
        public void UICmdInvoked(long ControlID, int CommandID, int CommandType)
        {
            if (!IsEnabledRTA()) return;

            TraceUICommandInvocation(RTAConstants.RTAEventType.Action, RTAConstants.ActionSubtype.UICommand, ControlID, CommandID, CommandType);
        }

        /// <summary>
        /// Private event methods like this one are in the manifest. The attribute fixes ID 100,
        /// channel, level, keyword and version, and WriteEvent below must get the same ID and the
        /// arguments in parameter order. Message placeholders count parameters from 0, so {3} is
        /// ActionType, while EventType {2} is in the payload but not in the text.
        /// </summary>
        [EventAttribute(100, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "Object Event: WindowID = {0}, WorkspaceID={1}, Action {3}, PropertyName={4}, PropertyValue={5}")]
        void TraceObject(long WindowID, string WorkspaceID, int EventType, string ActionType, string PropertyName,
            string PropertyValue)
        {
            this.WriteEvent(100, WindowID, WorkspaceID, EventType, ActionType, PropertyName, PropertyValue);
        }

        /// <summary>
        /// {1} here is ID, the window number; EventType {0} is in the payload but left out of the
        /// text.
        /// </summary>
        [EventAttribute(101, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "ChartApplicationStartStop - WindowID {1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6} WorkspaceID={7}")]
        void TraceStartStop(int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
        {
            this.WriteEvent(101, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
        }

        /// <summary>
        /// Unlike the other chart events, EventType {0} appears in the text as well as the payload.
        /// </summary>
        [EventAttribute(102, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "ChartApplicationGroupEvent - EventType {0}, WindowID {1}, WorkspaceID={2}, GroupName={3}, ActionType={4}")]
        void TraceGroupStateChange(int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
        {
            this.WriteEvent(102, EventType, WindowID, WorkspaceID, GroupName, ActionType);
        }

        /// <summary>
        /// ActionType={1} is the subtype string; the EventType integer {0} is only in the payload.
        /// </summary>
        [EventAttribute(103, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "ChartApplicationContextChange - ActionType={1}, WindowID {2}, WorkspaceID={3}, Context={4}, OldValue={5}, NewValue={6}")]
        void TraceAppContextChange(int EventType, string ActionType, long WindowID, string WorkspaceID, string Context, string OldValue, string NewValue)
        {
            this.WriteEvent(103, EventType, ActionType, WindowID, WorkspaceID, Context, OldValue, NewValue);
        }


        /// <summary>
        /// PropertyValue holds the new value and PropertyOldValue the old one, as
        /// ApplicationPropertyChanged passes them.
        /// </summary>
        [EventAttribute(104, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "ChartApplicationPropertyChanged - ActionType={1}, WindowID {2}, WorkspaceID={3}, PropertyName={4}, PropertyValue={5}, PropertyOldValue={6}")]
        void TraceAppPropertyChanged(int EventType, string ActionType, long WindowID, string WorkspaceID, string PropertyName, string PropertyValue, string PropertyOldValue)
        {
            this.WriteEvent(104, EventType, ActionType, WindowID, WorkspaceID, PropertyName, PropertyValue, PropertyOldValue);
        }

        [EventAttribute(105, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "Notification - Optimization Requested (Basic) - ActionType={1}, WindowID {2}, WorkspaceID={3}, Name={4}, Method={5}, Type={6}")]
        void TraceOptimizationRequest(int EventType, string ActionType, long WindowID, string WorkspaceID, string GenericName, string OptimizationMethod, string OptimizationType)
        {
            this.WriteEvent(105, EventType, ActionType, WindowID, WorkspaceID, GenericName, OptimizationMethod, OptimizationType);
        }

        /// <summary>
        /// The text starts at {2}, ControlID; EventType and ActionType are only in the payload.
        /// </summary>
        [EventAttribute(106, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "Notification - Chart - UICommand Invoked - ControlID {2}, CommandID={3}, CommandType={4}")]
        void TraceUICommandInvocation(int EventType, string ActionType, long ControlID, int CommandID, int CommandType)
        {
            this.WriteEvent(106, EventType, ActionType, ControlID, CommandID, CommandType);
        }

        [EventAttribute(107, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "EventType {0}, ActionType {1}, WindowID {2}, WorkspaceID {3}, ObjectName {4}, ObjectType {5}, ObjectID {6}")]
        void TraceAutomaticObject(int EventType, string ActionType, long WindowID, string WorkspaceID, string ObjectName, string ObjectType, int ObjectID)
        {
            this.WriteEvent(107, EventType, ActionType, WindowID, WorkspaceID, ObjectName, ObjectType, ObjectID);
        }

        /// <summary>
        /// Eight values, the widest payload in this source, shared by all fourteen
        /// initialize/terminate methods above.
        /// </summary>
        [EventAttribute(108, Channel = EventChannel.Analytic, Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Version = EventManifestVersion, Message = "EventType {0}, ActionType {1}, WindowID {2}, WorkspaceID {3}, PropertyName {4}, PropertyType {5}, PropertyValue {6}, PropertyContext {7}")]
        void TracePropertyInit(int EventType, string ActionType, long WindowID, string WorkspaceID, string PropertyName, string PropertyType, string PropertyValue, string PropertyContext)
        {
            this.WriteEvent(108, EventType, ActionType, WindowID, WorkspaceID, PropertyName, PropertyType, PropertyValue, PropertyContext);
        }
    }
}
