namespace Betfair.Net.Telemetry;

/// <summary>Opens a run: which product and version is running.</summary>
public sealed class RunStart
{
    public required string Product { get; init; }
    public required string Version { get; init; }
}

/// <summary>The service's answer to a run start: the id every later step and fault carries.</summary>
public sealed class RunStarted
{
    public long RunId { get; init; }
}

/// <summary>One step of a run, with its outcome when it did not simply pass.</summary>
public sealed class RunStep
{
    public long RunId { get; init; }
    public RunStage Stage { get; init; }
    public string? Reason { get; init; }
    public string? VendorId { get; init; }
}

/// <summary>One fault of a run, scrubbed of addresses and secrets.</summary>
public sealed class RunFault
{
    public long RunId { get; init; }
    public RunFaultKind Kind { get; init; }
    public required string Type { get; init; }
    public string? Message { get; init; }
    public string? Stack { get; init; }
}
