using Polymarket.Net.Api;
using GalmeLia.Stock;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Polymarket.Stock
{
    public sealed partial class PolymarketStock : BetStock
    {
        /// <summary>The country an event's league tag is pinned to —
        /// <c>null</c> when its league names none
        /// or when the event carries no league tag the registry holds.
        /// Uses the in-memory map built from the league list.</summary>
        string? CountryOfEvent(GammaEvent e)
        {
            // Before the sports registry has been read, every event answers null here; this method
            // never triggers the read itself.
            if (_registry is not (_, var leagues)) return null;
            foreach (var tag in e.Tags ?? [])
                if (tag.Id is {} id && leagues.TryGetValue(id, out var league) && league.Country is {} country)
                    return country;
            return null;
        }

        /// <summary>The league a tag is filed under in the registry, or <c>null</c> when the registry is not
        /// read yet or holds no such tag.</summary>
        League? LeagueOf(string tagId) =>
            _registry is (_, var leagues) && leagues.TryGetValue(tagId, out var league) ? league : null;

        /// <summary>The icon enough of the events under the tag carry to serve as the run's icon, or <c>null</c>:
        /// the top icon must appear on the icons' share of those events, and there must be at least five of them.</summary>
        static string? SharedIcon(List<GammaEvent> subset, string tagId)
        {
            var shares = new Dictionary<string, int>(StringComparer.Ordinal);
            int runs = 0;
            foreach (var e in subset)
                if (!(e.Tags ?? []).All(t => t.Id != tagId))
                {
                    runs++;
                    if (e.Icon is { Length: > 0 } icon) shares[icon] = shares.GetValueOrDefault(icon) + 1;
                }
            // Fewer than five events under the tag, or none of them with an icon, gives no shared
            // icon at all.
            if (runs < 5 || shares.Count == 0) return null;
            var best = shares.MaxBy(i => i.Value);
            // Integer percent check: with 8 events and an IconShare of 60, the top icon needs
            // 8*60=480 ≤ count*100, so at least 5 events.
            return best.Value * 100 >= runs * IconShare ? best.Key : null;
        }

        /// <summary>Drop the cached window — the browse query changed, and gamma may have
        /// refreshed since.</summary>
        public void InvalidateBrowse() => _window = null;

        /// <summary>The events the browse fetch returns, finished ones dropped and filtered to its date window;
        /// cached per query so the icon, the tag cloud and the first markets page share one pass of fetches.</summary>
        async Task<List<GammaEvent>> WindowAsync(string slug, StockMarketFilter filter, PolyBrowse browse,
            CancellationToken ct)
        {
            // Every browse setting that changes the fetched set is part of the key; a change in
            // any of them refetches instead of reusing the cached window.
            var key = string.Join('|',
                slug, browse.Sort, browse.Scope, browse.Dates, browse.Pages, filter.IncludeClosed);
            if (_window is (var cachedKey, var cachedEvents) && cachedKey == key) return cachedEvents;

            var direct = await FetchEventsAsync(filter, slug, browse, 0, ct);
            // An empty first page skips the scan, so an empty feed costs one fetch.
            var wanted = direct.Count == 0 ? direct : await ScanEventsAsync(filter, slug, browse, direct, ct);

            // Finished events go before the date filters, so the Live and start-time checks only
            // see events still open.
            var events = wanted.Where(e => !IsFinished(e)).ToList();

            if (browse.Dates == PolyDates.Live) events = events.Where(IsLive).ToList();

            if (PolyDateWindows.LocalFrom(browse.Dates) is {} from)
                events = events.Where(e => EventStart(e) is {} s && s >= from).ToList();

            // The default Dates setting keeps the feed's own order; only a chosen window re-sorts
            // by start.
            if (browse.Dates != default)
                // When the event starts, oldest first; events with no start go last.
                events = events.OrderBy(e => EventStart(e) ?? DateTimeOffset.MaxValue).ToList();

            _window = (key, events);
            return events;
        }

        /// <summary>Run <paramref name="steps"/> — the view's leaf tag followed by any refinements — over
        /// <paramref name="window"/>, each step narrowing to the events under the step's tag. A <c>!</c> step
        /// narrows to what no group offered for the steps before it covers.</summary>
        async Task<List<GammaEvent>> NarrowAsync(List<GammaEvent> window, string[] steps, CancellationToken ct)
        {
            var subset = window;
            // Starts at 1 because steps[0] is the view's leaf tag, which the window is assumed to
            // hold already.
            for (int i = 1; i < steps.Length; i++)
            {
                if (steps[i] == "!")
                    subset = Uncovered(subset, await GroupsAsync(subset, steps[..i], ct));
                else
                {
                    var tag = steps[i];
                    subset = subset.Where(e => (e.Tags ?? []).Any(t => t.Id == tag)).ToList();
                }
            }
            return subset;
        }

        /// <summary>The events no tag group covers.</summary>
        static List<GammaEvent> Uncovered(List<GammaEvent> events, List<(string, string, int)> groups)
        {
            var covered = groups.Select(g => g.Item1).ToHashSet();
            // Tags with no id never count as covered, so an event whose tags all lack ids always
            // stays loose.
            return events.Where(e => (e.Tags ?? []).All(t => t.Id == null || !covered.Contains(t.Id))).ToList();
        }

        /// <summary>The meaningful tag groups covering a narrowed run —
        /// the sports registry's leagues under Sports,
        /// else the category's related tags — followed,
        /// when enough of the run is left uncovered, by the node's own mining of what's left.</summary>
        async Task<List<(string Slug, string Label, int Count)>> GroupsAsync(
            List<GammaEvent> subset, string[] steps, CancellationToken ct)
        {
            if (subset.Count == 0) return [];
            // The leaf at steps[0] is kept in the counts; only refinements already taken are
            // skipped so they are not offered again.
            var used = steps.Skip(1).ToHashSet(StringComparer.Ordinal);
            var counts = TagCounts(subset, used);

            // A run under Sports takes its groups from the sports registry; any other run from its category's
            // related tags, read only at the category's own level.
            List<(string, string, int)> groups = steps[0] == "sports"
                ? await RegistryGroupsAsync(steps, counts, ct)
                : RelatedGroups(
                        steps.Length == 1 ? await CategoryGroupsAsync(steps[0], ct) : [], counts);

            var loose = Uncovered(subset, groups);

            // Integer share test: with 40 events and a TailShareToMine of 25, mining starts once
            // 10 or more are left uncovered.
            if (loose.Count * 100 >= TailShareToMine * subset.Count)
            {
                // Mine the leftover's own published tags, skipping the navigation tags and those on too many events.
                var nav = await NavTagIdsAsync(ct);
                var covered = groups.Select(g => g.Item1).ToHashSet();
                groups.AddRange(TagCounts(loose, used)
                    .Where(c => c.Value.Published && !covered.Contains(c.Key) && !nav.Contains(c.Key)
                                                   && c.Value.Count >= 3
                                                   && c.Value.Count <= loose.Count * UniversalTagShare)
                    .OrderByDescending(c => c.Value.Count)
                    .Take(MaxMinedGroups)
                    .Select(c => (c.Key, c.Value.Label, c.Value.Count)));
            }

            // Collapse runs after mining, so a mined group the same as or inside a bigger group is
            // dropped as well.
            groups = Collapse(groups, counts);

            // Alphabetical by label, so the mined tail groups slot in by name.
            groups.Sort((a, b) => string.Compare(a.Item2, b.Item2, StringComparison.OrdinalIgnoreCase));
            return groups;
        }

        /// <summary>The related tags read as groups, in the order they are listed, keeping only those the run
        /// carries.</summary>
        static List<(string, string, int)> RelatedGroups(List<string> related,
            Dictionary<string, TagTally> counts) =>
            related.Where(counts.ContainsKey).Select(id => (id, counts[id].Label, counts[id].Count)).ToList();

        /// <summary>A run under Sports as groups from the sports registry: at the top level every navigation
        /// tag, under a navigation tag every league, and nothing deeper. A league's group takes the league's
        /// name.</summary>
        async Task<List<(string, string, int)>> RegistryGroupsAsync(string[] steps,
            Dictionary<string, TagTally> counts, CancellationToken ct)
        {
            var (known, leagues) = await SportsRegistryAsync(ct);

            // Only a leaf or a navigation tag yields groups; under a league or an unknown tag the
            // registry offers none and mining takes over.
            List<string> ids = steps.Length == 1
                ? [.. known]
                : known.Contains(steps[^1])
                    ? [.. leagues.Keys]
                    : [];

            return ids.Where(counts.ContainsKey)
                .Select(id => (id, leagues.TryGetValue(id, out var league) ? league.Name : counts[id].Label,
                    counts[id].Count))
                .ToList();
        }

        /// <summary>Polymarket's sports registry, read once from the sports list: the navigation tags that
        /// three or more lines share, and every other tag of a line mapped to its league — the line's name,
        /// its most shared navigation tag, its country and its image.</summary>
        async Task<(HashSet<string> Known, Dictionary<string, League> Leagues)> SportsRegistryAsync(
            CancellationToken ct)
        {
            // The registry is built once per instance; later calls reuse it even if gamma's sports
            // list changes.
            if (_registry is (var known, var leagues)) return (known, leagues);
            var rows = ((await _gamma.FetchSportsAsync(ct)).Data ?? [])
                .Where(row => row.PrimaryTagId.HasValue && row.Name is { Length: > 0 })
                .Select(row => (row.Name, CountryOf(row.Resolution), row.Image,
                    (row.Tags ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                        .Where(t => t is not ("1" or "100639")).ToList()))
                .Where(row => row.Item4.Count > 0).ToList();

            // A tag carried by three or more lines is sport navigation, not a league.
            var seen = new Dictionary<string, int>();
            foreach (var (_, _, _, tags) in rows)
            foreach (var t in tags) seen[t] = seen.GetValueOrDefault(t) + 1;
            // Example: a tag on three lines is navigation; one on two lines is filed as a league
            // of each line, the later line overwriting.
            known = seen.Where(t => t.Value >= 3).Select(t => t.Key).ToHashSet();
            leagues = new();
            foreach (var (sport, country, icon, tags) in rows)
            {
                // A line's leagues sit under its most shared navigation tag; a line with none makes its own
                // tags navigation.
                string? primary = tags.Where(known.Contains).OrderByDescending(t => seen[t]).FirstOrDefault();
                var members = tags.Where(t => t != primary).ToList();
                // A line with no shared tag promotes all its tags to navigation and also files
                // each as a league with an empty parent.
                if (primary is null)
                {
                    foreach (string t in members)
                    {
                        known.Add(t);
                        leagues[t] = new(sport, string.Empty, country, icon);
                    }
                }
                else
                    foreach (string t in members) leagues[t] = new(sport, primary, country, icon);
            }
            _registry = (known, leagues);
            return (known, leagues);
        }

        /// <summary>The two-letter country the top-level domain of a line's resolution link names, or
        /// <c>null</c> for a generic domain; «uk» reads as «gb».</summary>
        static string? CountryOf(string resolution)
        {
            if (!Uri.TryCreate(resolution, UriKind.Absolute, out var uri)) return null;
            var host = uri.Host.Split('.');
            // Only the last host label is read, so "example.co.uk" gives "uk" and then "gb".
            var country = host[^1].ToLowerInvariant();
            if (country.Length != 2 || GenericDomains.Contains(country))
                return null;
            return country is "uk" ? "gb" : country;
        }

        static Dictionary<string, TagTally> TagCounts(List<GammaEvent> events, HashSet<string> skip)
        {
            var counts = new Dictionary<string, TagTally>();
            foreach (var e in events)
            {
                // Events without an id are left out of every tally, so they never add to a group's
                // count.
                if (e.Id is not { } eventId) continue;
                foreach (var tag in e.Tags ?? [])
                {
                    // Tag 100639 is never offered as a group, matching its removal from the
                    // registry and related tags.
                    if (tag.Id is not { } id || id == "100639" || skip.Contains(id)) continue;
                    var label = tag.Label ?? tag.Slug ?? id;

                    // Deprecated tags stay on the feed; their label's prefix names them.
                    if (label.StartsWith("deprec", StringComparison.OrdinalIgnoreCase)) continue;
                    if (!counts.TryGetValue(id, out var tally))
                        counts[id] = tally = new(TitleCase(label), !string.IsNullOrEmpty(tag.PublishedAt), new(StringComparer.Ordinal));
                    // Events is a set, so the same event listing a tag twice counts once.
                    tally.Events.Add(eventId);
                }
            }
            return counts;
        }

        /// <summary>Drop a group when every event it covers is also under a larger group already kept.</summary>
        static List<(string Slug, string Label, int Count)> Collapse(
            List<(string Slug, string Label, int Count)> groups, Dictionary<string, TagTally> counts)
        {
            var kept = new List<(string, string, int)>();

            // Run largest-first, so a subset meets its superset already kept.
            foreach (var g in groups.OrderByDescending(g => g.Item3))
                if (counts.TryGetValue(g.Item1, out var tally)
                    && !kept.Any(k => tally.Events.IsSubsetOf(counts[k.Item1].Events)))
                {
                    kept.Add(g);
                }
            return kept;
        }

        /// <summary>Gamma's global navigation tag ids, read once from the categories.</summary>
        async Task<HashSet<string>> NavTagIdsAsync(CancellationToken ct)
            => _navTagIds ??= (await GetCategoriesAsync(ct)).Select(c => c.Id).ToHashSet();

        async Task<List<string>> CategoryGroupsAsync(string slug, CancellationToken ct)
        {
            // Related tags are cached per slug with no expiry; InvalidateBrowse does not clear
            // them.
            if (_relatedTags.TryGetValue(slug, out var cached)) return cached;
            var result = await _gamma.FetchRelatedTagsAsync(slug, ct);
            var ids = new List<string>();
            foreach (var t in result.Data ?? [])
                if (t.Id is { } id && id != "100639" && !ids.Contains(id)) ids.Add(id);
            return _relatedTags[slug] = ids;
        }

        /// <summary>The label with its first letter upper-cased when it starts lower-case.</summary>
        static string TitleCase(string label)
        {
            if (label.Length == 0 || !char.IsLower(label[0])) return label;
            // Only the first character changes; "nBA" becomes "NBA" and the rest stays as given.
            return char.ToUpperInvariant(label[0]) + label[1..];
        }
    }
}
