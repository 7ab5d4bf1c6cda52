namespace GalmeLia.Engine.Orders;

/// <summary>
/// The reference sent with every order and cancellation.
/// It lets a bot see its own orders among those on an account.
/// </summary>
public readonly struct EngineOrderRef
{
	/// <summary>
	/// Format written by this assembly.
	/// </summary>
	public const byte CurrentVersion = 3;

	/// <summary>
	/// Creates a reference.
	/// </summary>
	public EngineOrderRef(long workerId, long taskId, byte version = CurrentVersion)
	{
		Version = version;
		WorkerId = workerId;
		TaskId = taskId;
	}

	/// <summary>Format version.</summary>
	public byte Version { get; }

	/// <summary>Database worker that placed the order.</summary>
	public long WorkerId { get; }

	/// <summary>Executor that placed the order.</summary>
	public long TaskId { get; }

	/// <summary>
	/// Encodes <c>&lt;currentVersion&gt;-&lt;workerId&gt;-&lt;taskId&gt;</c>.
	/// </summary>
	public string Encode() => $"{CurrentVersion}-{WorkerId}-{TaskId}";

	/// <summary>
	/// Creates the current version.
	/// </summary>
	public static string For(long workerId, long taskId)
		=> new EngineOrderRef(workerId, taskId).Encode();

	/// <summary>Reads a reference.</summary>
	public static bool TryDecode(string? reference, out EngineOrderRef result)
	{
		// On every failed parse the caller gets the default value, with zero version, worker and
		// task.
		result = default;
		if (string.IsNullOrEmpty(reference))
			return false;

		ReadOnlySpan<char> rest = reference.AsSpan();
		int dash = rest.IndexOf('-');
		// Versions 1 to 3 are accepted, so references from earlier formats still decode.
		if (dash < 0 || !byte.TryParse(rest[..dash], out byte version) || version is < 1 or > 3)
			return false;

		rest = rest[(dash + 1)..];
		dash = rest.IndexOf('-');
		if (dash < 0 || !long.TryParse(rest[..dash], out long workerId))
			return false;

		rest = rest[(dash + 1)..];
		int next = rest.IndexOf('-');
		// Anything after the task id is ignored. For example, "3-12-40-x" decodes as worker 12 and
		// task 40.
		if (!long.TryParse(next < 0 ? rest : rest[..next], out long taskId))
			return false;

		// The version read from the text is kept, not replaced with the current one.
		result = new EngineOrderRef(workerId, taskId, version);
		return true;
	}
}
