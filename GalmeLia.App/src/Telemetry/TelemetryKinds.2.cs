namespace GalmeLia.App.Telemetry;

/// <summary>
/// The wire names of the lifecycle events — the only strings the events service and its database agree on.
/// </summary>
internal static class TelemetryKinds
{
    /// <summary>
    /// Changing a returned string breaks agreement with the service; add new names instead.
    /// </summary>
    public static string Name(TelemetryKind kind) => kind switch
    {
        TelemetryKind.Start => "start",
        TelemetryKind.Login => "login",
        TelemetryKind.Exit => "exit",
        _ => ""
    };
}
