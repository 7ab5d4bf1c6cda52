using System.Text.Json.Serialization;

namespace Betfair.Net.Api.Enums;

public enum BetfairPersistence
{
    /// <summary>
    /// Zero is the default for an unset field, so it reads as Unknown and never as a real
    /// persistence type.
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Equivalent to Betfair's <c>LAPSE</c>.
    /// </summary>
    Lapse = 1,

    /// <summary>
    /// Equivalent to Betfair's <c>PERSIST</c>.
    /// </summary>
    Persist = 2,

    /// <summary>
    /// The wire name is set here because it has underscores that the member name lacks.
    /// </summary>
    [JsonStringEnumMemberName("MARKET_ON_CLOSE")]
    MarketOnClose = 3
}
