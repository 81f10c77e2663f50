namespace QuadaRo.SemanticLogging.Platform
{
    /// <summary>
    /// The EventType that a window event carries, with the values that the other window sources
    /// give a window created and destroyed (RTAConstants.RTAEventType's Start and Stop).
    /// </summary>
    public enum RTAWindowEvents
    {
        WINDOW_CREATED = 2,
        WINDOW_DESTROYED = 3
    }
}
