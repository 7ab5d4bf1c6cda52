using SyvoBex.Net.Api;
using GalmeLia.Stock.Account;

namespace SyvoBex.Stock.Account;

/// <summary>A trade row decorated with the sport resolved from its market's own reference ids. P/L carried straight off the realised-surplus field, which is absent (not zero) for a trade with nothing realised yet.</summary>
public sealed class BetDexTrade : StockTrade
{
    /// <summary>Realised surplus in stake currency, absent while the position is still open.</summary>
    public decimal? ProfitLoss { get; init; }
    public string SportId { get; init; }
    public string SportName { get; init; }
}

// Resolves a set of markets' own reference ids to the sport each one belongs
// to, walking from market to event, event group and subcategory - the sport
// isn't put directly on the market itself.
internal static class BetDexTradeSports
{
    /// <summary>Market id to its sport id and name; a market whose chain can't be resolved (missing reference, no lookup entry) is still listed, with the unresolved parts null, rather than throwing.</summary>
    public static Dictionary<string, (string SportId, string SportName)> ByMarket(
        List<MarketSummary> markets,
        List<EventSummary> eventList,
        List<EventGroupSummary> groupList,
        List<SubcategorySummary> subcategoryList)
    {
        // Lookup 1: event id to the id of its event group.
        var eventToGroup = new Dictionary<string, string>();
        if (eventList is not null)
        {
            foreach (var evt in eventList)
            {
                if (evt.Id is not null)
                {
                    // Only the first group reference is used. A duplicate event id keeps the last
                    // entry.
                    eventToGroup[evt.Id] = evt.EventGroup?.Ids?.FirstOrDefault();
                }
            }
        }

        // Lookup 2: event group id to its subcategory id, the sport's id.
        var groupToSport = new Dictionary<string, string>();
        if (groupList is not null)
        {
            foreach (var group in groupList)
            {
                if (group.Id is not null)
                {
                    groupToSport[group.Id] = group.Subcategory?.Ids?.FirstOrDefault();
                }
            }
        }

        // Lookup 3: subcategory id to its human name.
        var sportNames = new Dictionary<string, string>();
        if (subcategoryList is not null)
        {
            foreach (var subcat in subcategoryList)
            {
                if (subcat.Id is not null)
                {
                    sportNames[subcat.Id] = subcat.Name;
                }
            }
        }

        var result = new Dictionary<string, (string SportId, string SportName)>();
        // With no markets, the lookups built above go unused and the result is empty.
        if (markets is null)
        {
            return result;
        }

        foreach (var market in markets)
        {
            // A market without an id can't be keyed, so it's left out of the result.
            if (market.Id is null)
            {
                continue;
            }

            // Despite their names, eventId ends up holding a group id, groupId a subcategory id,
            // and sportId a subcategory name.
            string eventId = null, groupId = null, sportId = null;
            if (market.Event?.Ids?.FirstOrDefault() is { } ev)
            {
                eventId = eventToGroup.GetValueOrDefault(ev);
            }

            if (eventId is not null)
            {
                groupId = groupToSport.GetValueOrDefault(eventId);
            }

            if (groupId is not null)
            {
                sportId = sportNames.GetValueOrDefault(groupId);
            }

            // The subcategory id becomes SportId and its name becomes SportName. Either is null
            // where the chain breaks earlier.
            result[market.Id] = (groupId, sportId);
        }

        return result;
    }
}
