/*
 * Holds display names for a market: its event, the sport id and name, an optional start time, and
 * runner pairs of a number and a name.
 */
using System;
using System.Collections.Generic;

namespace Betfair.Stock.Orders
{
    public sealed record BetfairMarketNames(string Market, string Event, string SportId, string SportName, DateTimeOffset? StartAt, IReadOnlyList<(long, string)> Runners);
}
