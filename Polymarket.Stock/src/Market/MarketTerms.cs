using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Market;

/// <summary>
/// What the venue charges on one market: the fee rate from the fee schedule,
/// plus who pays - the maker's rebate share, and whether only the taker side
/// is charged - together with the event the market belongs to.
/// </summary>
public readonly record struct MarketTerms(decimal FeeRate, bool TakerOnly, decimal RebateRate, bool IsKnown, string? EventId = null)
{
    /// <summary>A schedule the venue did not state.</summary>
    public static readonly MarketTerms Unknown = new(0m, true, 0m, false);

    /// <summary>
    /// Always returns IsKnown true, even without a schedule. Only Unknown carries false.
    /// </summary>
    public static MarketTerms From(GammaMarket m)
    {
        // The rate is zeroed unless fees are enabled. TakerOnly and RebateRate below still read
        // the schedule either way.
        var rate = m.FeesEnabled == true ? m.FeeSchedule?.Rate ?? 0m : 0m;

        // No schedule means "assume taker-only, no rebate", which is the
        // conservative reading.
        var schedule = m.FeeSchedule;
        // A schedule whose TakerOnly is null also counts as taker-only.
        var takerOnly = schedule is null || schedule.TakerOnly != false;

        // EventId comes from the first listed event only, and is null when there is none.
        return new MarketTerms(
            FeeRate: rate,
            TakerOnly: takerOnly,
            RebateRate: schedule?.RebateRate ?? 0m,
            IsKnown: true,
            EventId: m.Events?.FirstOrDefault()?.Id);
    }
}
