/*
 * Declares an event source for analysis-engine settings changes and for the creation and
 * destruction of engine objects. It is reached through the lazily built Log singleton from
 * BaseEventSource. Each public method writes one event, and that event's payload is the method's
 * parameters in order.
 */
using Microsoft.Diagnostics.Tracing;

namespace QuadaRo.SemanticLogging.Platform
{
    [EventSource(Name = "QuadaRo-Platform-AnalysisEngine")]
    public sealed class AnalysisEngineEventSource : BaseEventSource<AnalysisEngineEventSource>
    {
        public class Keywords
        {
            public const EventKeywords RTAEvent = (EventKeywords)1;
        }

        public class Tasks
        {
            public const EventTask Settings           = (EventTask)0x1;
            public const EventTask EngineObject       = (EventTask)0x2;
        }

        public class Opcodes
        {
            public const EventOpcode Changed = (EventOpcode)16;
            public const EventOpcode Created = (EventOpcode)32;
            public const EventOpcode Destroyed = (EventOpcode)33;
        }

        private AnalysisEngineEventSource() { }

        /// <summary>
        /// None of these methods has an Event attribute, so EventSource numbers them 1, 2 and 3 in
        /// declaration order. The ID each one passes to WriteEvent must keep matching that position
        /// if methods are added or reordered.
        /// </summary>
        public void GeneralSettingsChanged( int ApplicationType, int LookInsideBar, int MaxBarsbackReference, int PendingDataWaitOption )
        {
            WriteEvent(1, ApplicationType, LookInsideBar, MaxBarsbackReference, PendingDataWaitOption);
        }

        public void ObjectCreated( int ApplicationType, string ObjectName, string ObjectType, int ObjectID )
        {
            WriteEvent(2, ApplicationType, ObjectName, ObjectType, ObjectID);
        }

        public void ObjectDestroyed( int ApplicationType, string ObjectName, string ObjectType, int ObjectID )
        {
            WriteEvent(3, ApplicationType, ObjectName, ObjectType, ObjectID);
        }
    }
}
