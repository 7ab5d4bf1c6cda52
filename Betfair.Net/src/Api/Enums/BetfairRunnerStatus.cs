using System.Text.Json.Serialization;

namespace Betfair.Net.Api.Enums;

public enum BetfairRunnerStatus
{
    /// <summary>
    /// Zero is the default, so an unset status reads as Unknown.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Equivalent to Betfair's <c>ACTIVE</c>.
    /// </summary>
    Active = 1,

    /// <summary>
    /// Equivalent to Betfair's <c>WINNER</c>.
    /// </summary>
    Winner = 2,

    /// <summary>
    /// Equivalent to Betfair's <c>LOSER</c>.
    /// </summary>
    Loser = 3,

    /// <summary>
    /// Equivalent to Betfair's <c>PLACED</c>.
    /// </summary>
    Placed = 4,

    /// <summary>
    /// The wire name is set explicitly because it contains an underscore.
    /// </summary>
    [JsonStringEnumMemberName("REMOVED_VACANT")]
    RemovedVacant = 5,

    /// <summary>
    /// Equivalent to Betfair's <c>REMOVED</c>.
    /// </summary>
    Removed = 6,

    Hidden = 7
}
