namespace GalmeLia.Replay.Records;

/// <summary>
/// One archived market, as a replay reads it from disk — the recorded feed's view of a market, without
/// pulling the trading SDK into the offline projects.
/// </summary>
public sealed record RecordedMarket
{
    /// <summary>The Betfair market id.</summary>
    public required string Market { get; init; }

    /// <summary>The replay key the archive files it under.</summary>
    public string Key { get; init; } = string.Empty;

    /// <summary>The code the favourite was recorded under.</summary>
    public string Favourite { get; init; } = string.Empty;

    /// <summary>The stock the strategy traded.</summary>
    public string Stock { get; init; } = string.Empty;

    /// <summary>The game between the two sides.</summary>
    public string Game { get; init; } = string.Empty;

    /// <summary>The competition the market belongs to.</summary>
    public string Competition { get; init; } = string.Empty;

    /// <summary>The market's name.</summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>The series the market belongs to.</summary>
    public string Series { get; init; } = string.Empty;

    /// <summary>When the match starts.</summary>
    public DateTimeOffset Start { get; init; }

    /// <summary>The end of the recorded window.</summary>
    public DateTimeOffset End { get; init; }

    /// <summary>The selections, with the friendly titles the ladders are keyed by.</summary>
    public IReadOnlyList<RecordedRunner> Runners { get; init; } = [];

    /// <summary>The winning selection, once settled.</summary>
    public string? Winner { get; init; }

    /// <summary>The winning selection's friendly title, once settled.</summary>
    public string? WinnerTitle { get; init; }

    /// <summary>When the settlement was observed.</summary>
    public DateTimeOffset SettledAt { get; init; }

    /// <summary>
    /// <see cref="Start"/> as exchange time. Archives from before this field read as <c>0</c>.
    /// </summary>
    public long StartMs { get; init; }

    /// <summary>
    /// <see cref="End"/> as exchange time.
    /// </summary>
    public long EndMs { get; init; }

    /// <summary>
    /// <see cref="SettledAt"/> as exchange time, when the result was observed; <c>null</c> in archives
    /// from before this field.
    /// </summary>
    public long? SettledMs { get; init; }

    /// <summary>Finds a selection by its friendly title.</summary>
    public RecordedRunner? Runner(string title) =>
        Runners.FirstOrDefault(r => string.Equals(r.Title, title, StringComparison.OrdinalIgnoreCase));
}

/// <summary>
/// One selection on an archived market — the Betfair selection id along with the friendly title the
/// ladders are keyed by.
/// </summary>
/// <param name="Id">The Betfair selection (<c>RunnerId</c>) id.</param>
/// <param name="Title">The friendly title, e.g. "Home to win 0:0 HT: Under 1.5".</param>
public sealed record RecordedRunner(string Id, string Title);
