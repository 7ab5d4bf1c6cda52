namespace GalmeLia.App.Telemetry
{
    /// <summary>
    /// The kinds of event the telemetry counts.
    /// </summary>
    public enum TelemetryKind
    {
        /// <summary>
        /// Values run from 0 in this order; default(TelemetryKind) is Start.
        /// </summary>
        Start,
        Login,
        Exit,
    }
}
