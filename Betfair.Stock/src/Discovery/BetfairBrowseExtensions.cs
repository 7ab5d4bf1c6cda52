using Betfair.Net;
using Betfair.Net.Api;

namespace Betfair.Stock.Discovery;

/// <summary>Translates browse requests into <c>Betfair.Net</c> market filters.</summary>
internal static class BetfairBrowseExtensions
{
  /// <summary>
  /// Translates a <see cref="BetfairBrowse"/> into a Betfair <see cref="MarketFilter"/>, narrowing
  /// the search to odds markets whose start time falls within the browse window.
  /// </summary>
  public static MarketFilter ToFilter(this BetfairBrowse browse) => new()
  {
    InPlayOnly = browse.InPlay,
    TurnInPlayEnabled = browse.TurnInPlay,
    MarketBettingTypes = ["ODDS"],
    MarketStartTime = new TimeRange
    {
      From = BetfairTimes.Whole(browse.From),
      To = BetfairTimes.Whole(browse.To)
    }
  };
}
