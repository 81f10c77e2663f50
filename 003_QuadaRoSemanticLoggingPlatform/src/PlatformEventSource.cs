using System;
using System.Diagnostics;
using Microsoft.Diagnostics.Tracing;
#region Imports
#endregion
namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// Provider name that listeners subscribe to. Renaming it detaches existing sessions.
    /// </summary>
    [EventSource(Name = "QuadaRo-Platform")]
    public sealed class PlatformEventSource : BaseEventSource<PlatformEventSource>
    {
        /// <summary>
        /// Event source name and manifest version. Should be incrimented when any contracts changes occur.
        /// </summary>
        private const int EventManifestVersion = 2;

        #region S All Custom Event Areas
        public class Keywords
        {
            public const EventKeywords MessageDumper = (EventKeywords)(1L << 1);
            public const EventKeywords Exception = ExceptionMask;
            /// <summary>
            /// RTAEvent is 4, which is bit 2, so it is separate from MessageDumper (bit 1) and
            /// Exception (bit 43).
            /// </summary>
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
        private PlatformEventSource() { }

        /// <summary>
        /// should only be enabled when IsEnabled() and IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Debug) evaluate to true
        /// </summary>
        public bool IsEnabledRTA()
        {
            // This tests Verbose RTA events on the Debug channel. The source defines no events of
            // its own, so this check is all it offers.
            return this.IsEnabled(EventLevel.Verbose, Keywords.RTAEvent, EventChannel.Debug);
        }


    }
}
