/*
 * Kinds of run fault; the zero default is Error.
 */
namespace Betfair.Net.Telemetry;

public enum RunFaultKind
{
    Error = 0,
    Unhandled = 1,
    Crash = 2,
}
