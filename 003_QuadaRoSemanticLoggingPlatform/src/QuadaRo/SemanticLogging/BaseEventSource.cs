using System;
using Microsoft.Diagnostics.Tracing;

namespace QuadaRo.SemanticLogging
{
    /// <summary>
    /// Base class for an EventSource that is used as as singleton.
    /// The type of the derived type must be used as the parameter, T.
    /// This provides a static Log property accessor and protects against recursion in the constructor.
    /// </summary>
    /// <typeparam name="T">The type of the derived class</typeparam>
    public abstract class BaseEventSource<T> : BaseEventSource where T : class
    {
        /// <summary>
        /// Sources reuse this single high bit as their Exception keyword, so their own keyword
        /// values must stay clear of it.
        /// </summary>
        public const EventKeywords ExceptionMask = (EventKeywords)0x0000080000000000;
        /// <summary>
        /// The Lazy wrapper builds the single instance on first read of Log and is thread-safe by
        /// default, so concurrent first callers share one source.
        /// </summary>
        private static readonly Lazy<T> Instance = new Lazy<T>(() => CreateInstanceOfT());

        public static void Register() { BaseEventSource.Register(typeof(T)); }

        public static void UnRegister() { BaseEventSource.UnRegister(typeof(T)); }

        private static T CreateInstanceOfT()
        {
            // nonPublic is required because every derived source hides its constructor; a
            // public-only lookup would throw MissingMethodException.
            return Activator.CreateInstance(typeof(T), nonPublic: true) as T;
        }

        public static T Log { get { return Instance.Value; } }

        protected BaseEventSource() { }
    }
}
