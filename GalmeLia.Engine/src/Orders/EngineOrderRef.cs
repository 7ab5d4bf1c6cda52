namespace GalmeLia.Engine.Orders;

/// <summary>
/// The HFT marker — a bet's owner, tagged into its <c>customOrderId</c> so an
/// order caught mid-call recovers its owner by listing the runner's
/// unsettled orders: the worker brands the bet, the executor is resolved
/// afterwards by bet id.
/// </summary>
/// <remarks>
/// Wire form: <c>{version}-{workerId}-{taskId}</c>, documented on
/// <see cref="CurrentVersion"/>.
/// </remarks>
public readonly struct EngineOrderRef
{
    /// <summary>The current reference version.</summary>
    /// <remarks>
    /// Defines the wire format:
    /// version + <c>-</c> + worker id + <c>-</c> + task id.
    /// </remarks>
    public const byte CurrentVersion = 3;

    /// <summary>Encodes the current form.</summary>
    public string Encode() => $"{CurrentVersion}-{WorkerId}-{TaskId}";

    /// <summary>
    /// The customer reference for an order: the version plus both ids, nothing
    /// more.
    /// </summary>
    public static string For(long workerId, long taskId)
    {
        // For example, For(42, 7) gives "3-42-7".
        return new EngineOrderRef(workerId, taskId).Encode();
    }

    /// <summary>
    /// Decodes a customer reference, accepting versions 1 through
    /// <see cref="CurrentVersion"/> — superseded versions stay decodable.
    /// </summary>
    public static bool TryDecode(string? reference, out EngineOrderRef result)
    {
        result = default;

        if (string.IsNullOrEmpty(reference))
        {
            return false;
        }

        ReadOnlySpan<char> span = reference.AsSpan();

        // The version is the text before the first dash. It must parse as a byte from 1 to
        // CurrentVersion, so "0-…" and "4-…" are refused.
        int dash = span.IndexOf('-');
        if (dash < 0
            || !byte.TryParse(span[..dash], out byte version)
            || version < 1 || version > CurrentVersion)
        {
            return false;
        }

        // Parts in the constructor's positional order — worker id then task id
        span = span[(dash + 1)..];
        dash = span.IndexOf('-');
        // The worker id must be followed by a dash, so "3-42" fails.
        if (dash < 0 || !long.TryParse(span[..dash], out long workerId))
        {
            return false;
        }

        span = span[(dash + 1)..];
        dash = span.IndexOf('-');
        // The task id runs to the next dash or the end. Anything after a third dash is ignored, so
        // "3-42-7-x" decodes to task 7.
        if (!long.TryParse(dash >= 0 ? span[..dash] : span, out long taskId))
        {
            return false;
        }

        // The decoded version is kept as read and not raised to the current one.
        result = new EngineOrderRef(workerId, taskId, version);

        return true;
    }

    public EngineOrderRef(long workerId, long taskId, byte version = CurrentVersion)
    {
        Version = version;

        WorkerId = workerId;

        TaskId = taskId;
    }

    public byte Version { get; }

    public long WorkerId { get; }

    public long TaskId { get; }
}
