/*
 * Builds related tag groups from per-tag tallies and trims the ones that add no events of their
 * own. Related keeps the ids that have a tally, in the order given, and Collapse then drops the
 * nested groups.
 */
namespace Polymarket.Stock.Browse;

internal static class PolyGroups
{
    public static List<(string Id, string Name, int Count)> Related(List<string> related, Dictionary<string, TagTally> counts)
    {
        return related.Where(counts.ContainsKey).Select(id => (id, counts[id].Label, counts[id].Count)).ToList();
    }

    // Largest first; a group whose events all sit inside one already kept is dropped.
    public static List<(string Id, string Name, int Count)> Collapse(
        List<(string Id, string Name, int Count)> groups, Dictionary<string, TagTally> counts)
    {
        var kept = new List<(string Id, string Name, int Count)>();

        foreach (var group in groups.OrderByDescending(g => g.Count))
        {
            // Every kept id passed this lookup, so counts[k.Id] below always finds it.
            if (!counts.TryGetValue(group.Id, out var tally)) continue;

            // With A={1,2,3} kept, B={2,3} is dropped but C={3,4} stays; when two sets are equal,
            // the one sorted later is dropped, and ties keep input order because OrderByDescending
            // is stable.
            if (!kept.Any(k => tally.Events.IsSubsetOf(counts[k.Id].Events))) kept.Add(group);
        }

        return kept;
    }
}
