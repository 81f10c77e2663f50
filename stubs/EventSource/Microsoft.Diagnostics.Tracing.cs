// Stand-in for the Microsoft.Diagnostics.Tracing.EventSource package, which NuGet does not serve
// here. The event sources' `using Microsoft.Diagnostics.Tracing;` finds this empty namespace, and
// the global using hands every EventSource type on to the framework's System.Diagnostics.Tracing.
global using System.Diagnostics.Tracing;

namespace Microsoft.Diagnostics.Tracing { }
