/*
 * Maps each TelemetryKind to the lowercase name sent as an event's Kind, otherwise empty.
 */
namespace GalmeLia.App.Telemetry;

internal static class TelemetryKinds
{
    public static string Name(TelemetryKind kind)
        => kind switch
        {
            TelemetryKind.Start => "start",
            TelemetryKind.Login => "login",
            TelemetryKind.Exit => "exit",
            _ => "",
        };
}
