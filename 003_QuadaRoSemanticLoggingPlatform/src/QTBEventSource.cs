/*
 * Publishes QTB application window start and exit events and workspace group join and leave events
 * through an EventSource provider. Four NonEvent wrappers pass their arguments to two private
 * event methods, adding an event type and, for group changes, a fixed action string. The event
 * methods forward everything to WriteEvent under ids 100 and 101. None of the wrappers tests
 * IsEnabledRTA, so callers test it themselves or WriteEvent's own enabled check decides.
 */
using System;
using System.Linq;

using Microsoft.Diagnostics.Tracing;
using QuadaRo.SemanticLogging.Platform.Data;

namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// The provider name is what listeners subscribe to, and EventSource also derives the provider
    /// GUID from it.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform-QTB")]
    public sealed class QTBEventSource : BaseEventSource<QTBEventSource>
    {
        #region Constants
        private const int EventManifestVersion = 1;
        #endregion
        public class Keywords          // This is a bitvector
        {
            /// <summary>
            /// MessageDumper is bit 0x0002 and RTAEvent is bit 0x0004; both events below carry only
            /// RTAEvent.
            /// </summary>
            public const EventKeywords MessageDumper = (EventKeywords)0x0002;
            public const EventKeywords Exception = ExceptionMask;
            //Specific Event Types
            public const EventKeywords RTAEvent = (EventKeywords)0x0004;
        }

        public class Tasks
        {
            public const EventTask DumpMessage = (EventTask)1;
        }

        public class Opcodes
        {
            public const EventOpcode Failure = (EventOpcode)(0x10);
        };

        #region Private constructor only available from Provider derived class
        /// The QTB TDE is defined as an event source, the name of the source {QuadaRo-Platform-QTB}
        /// is assigned as an event provider in the manifest
        
        private QTBEventSource() { } //make it a singleton
        #endregion
        #region IsEnabled Methods.  
                                // Test before calling any of the RTA event methods.  
        public bool IsEnabledRTA()
        {
            // Verbose is the most detailed level, so any session that enables RTAEvent on the
            // Analytic channel passes this test; both events here are Verbose.
            return base.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Analytic);
        }
        #endregion

        #region Specific LoggingNonEvent Methods

        // The NonEvent attribute marks a method as not being an event definition method.  
        // Each of these methods calls an event method, which in turn calls WriteEvent().
        [NonEvent]
            public void ApplicationStart(long WindowID,string WorkspaceID, long PositionTop,long PositionLeft, long Width, long Height, string Caption) 
            {
                // Start and exit write the same event 100, distinguished only by EventType. The
                // wrapper's argument order differs from the event's: Caption and WorkspaceID move
                // to the end.
                TraceStartStop(RTAConstants.RTAEventType.Start, WindowID,PositionTop,PositionLeft,Width,Height,Caption,WorkspaceID);
            }
            [NonEvent]
            public void ApplicationExit(long WindowID, string WorkspaceID, long PositionTop, long PositionLeft, long Width, long Height, string Caption)
            {
                TraceStartStop(RTAConstants.RTAEventType.Stop, WindowID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
            }
            [NonEvent]
            public void ApplicationJoinGroup(long WindowID,string WorkspaceID, string GroupName)
            {
                // Join and leave share event 101; the fixed ActionType strings "GroupJoin" and
                // "GroupLeave" tell them apart.
                string ActionType = "GroupJoin";
                TraceGroupStateChange(RTAConstants.RTAEventType.Action, WindowID,WorkspaceID, GroupName, ActionType);
            }
            [NonEvent]
            public void ApplicationLeaveGroup(long WindowID, string WorkspaceID, string GroupName)
            {
                string ActionType = "GroupLeave";
                TraceGroupStateChange(RTAConstants.RTAEventType.Action, WindowID,WorkspaceID, GroupName, ActionType);
            }
            
        #endregion

            #region Event methods - each paired with a corresponding IsEnabled method.  For performance, call the IsEnabled method before attempting to log the event.
            
            // Attribute for each event method defines ID, Keywords, and Level
            #region window tracing
                #region QTBApplicationStart and Exit 
            [Event(100, Message = "QTBApplicationStartStop - Type={0}, WindowID={1}, PositionTop={2}, PositionLeft={3}, Width={4}, Height={5}, Caption={6}, WorkspaceID={7}",
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
            private void TraceStartStop(int EventType, long ID, long PositionTop, long PositionLeft, long Width, long Height, string Caption, string WorkspaceID)
            {
                // The id and argument order must match the Event attribute and the parameter list,
                // because EventSource builds the manifest from this signature.
                WriteEvent(100, EventType, ID, PositionTop, PositionLeft, Width, Height, Caption, WorkspaceID);
            }
            #endregion
                #region QTBApplicationGroupEvent
            [Event(101, Message = "QTBApplicationGroupEvent - Type {0}, WindowID {1}, WorkspaceID={2}, GroupName={3},  ActionType={4}",
            Level = EventLevel.Verbose, Keywords = Keywords.RTAEvent, Channel = EventChannel.Analytic, Version = EventManifestVersion)]
            private void TraceGroupStateChange(int EventType, long WindowID, string WorkspaceID, string GroupName, string ActionType)
            {
                // Here the argument order matches the wrapper's, and the payload is five fields:
                // type, window, workspace, group and action.
                WriteEvent(101, EventType, WindowID, WorkspaceID, GroupName, ActionType);
            }
            #endregion
            #endregion
        #endregion
    }
}
