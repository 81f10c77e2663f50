/*
 * Holds the fixed values for semantic log records: nested classes of string action subtypes and
 * integer event type codes, all compile-time constants that callers reference by name.
 */
namespace QuadaRo.SemanticLogging.Platform.Data {
    internal static class RTAConstants {
        public static class ActionSubtype {
            /// <summary>
            /// Every string here matches its field name except OptimizationRequest, so renaming a
            /// field leaves the value it stands for unchanged.
            /// </summary>
            public const string InternalWindowOpened = "InternalWindowOpened";
            public const string InternalWindowClosed = "InternalWindowClosed";
            public const string PropertyAdded = "PropertyAdded";
            public const string PropertyRemoved = "PropertyRemoved";
            public const string PropertyChanged = "PropertyChanged";
            public const string PropertyInitialized = "PropertyInitialized";
            public const string PropertyTerminated = "PropertyTerminated";
            public const string ConfigurationChanged = "ConfigurationChanged";
            public const string ControlBarConfigurationChanged = "ControlBarConfigurationChanged";
            public const string Interaction = "Interaction";
            /// <summary>
            /// The stored text is "Optimization", not the field name, so any code comparing subtype
            /// strings must match "Optimization".
            /// </summary>
            public const string OptimizationRequest = "Optimization";
            public const string UICommand = "UICommand";
            public const string ObjectCreated = "ObjectCreated";
            public const string ObjectDestroyed = "ObjectDestroyed";
        }

        public static class RTAEventType {
            /// <summary>
            /// The codes run 1 to 5 with no duplicates, and 0 is not assigned.
            /// </summary>
            public const int Change = 1;
            public const int Start = 2;
            public const int Stop = 3;
            public const int Action = 4;
            public const int Error = 5;
        }
    }
}
