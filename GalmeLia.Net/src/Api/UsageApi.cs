namespace GalmeLia.Net.Api;

/// <summary>
/// The opt-in switch of the anonymous API usage report; the app's Diagnostics tab sets it from the
/// same telemetry consent.
/// </summary>
public sealed class UsageApi
{
    public static UsageApi Instance { get; } = new();

    private volatile bool _enabled;

    public bool Enabled => _enabled;

    public void SetEnabled(bool enabled) => _enabled = enabled;
}
