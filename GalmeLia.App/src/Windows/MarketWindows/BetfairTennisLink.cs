/*
 * Keeps a market window's list of live Betfair tennis matches and the one match linked to it, and
 * forwards that match's score updates. Start hooks the score manager's event and loads the match
 * list. Refresh merges the feed into Matches and links the first match whose players match the two
 * runners, but only while nothing is linked and no pick was made by hand. Setting Linked moves the
 * score subscription from the old event to the new one and raises LinkChanged. Dispose cancels
 * pending loads and drops the subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Cloud;
using GalmeLia.App.Services.Tennis;
using GalmeLia.Stock.Markets;

namespace GalmeLia.App.Windows.MarketWindows;

/*
 * Links a market window to a live Betfair tennis match and passes on that match's
 * score updates. The match is guessed from the runner names unless one was picked
 * by hand; after a pick by hand no further guess is made.
 */
public sealed partial class BetfairTennisLink : ObservableObject, IDisposable
{
    /// <summary>
    /// Shortest word that Tokens keeps; shorter parts of a name are dropped before names are
    /// compared.
    /// </summary>
    private const int MinNameToken = 3;

    /// <summary>
    /// Generated Linked property; each change runs both OnLinkedChanged partials, which move the
    /// Betfair subscription and raise the events.
    /// </summary>
    [ObservableProperty]
    private CloudTennisMatch? _linked;
    private readonly StockMarket _market;
    private readonly ITennisScoreManager _betfair;
    private readonly ILogger _logger;
    private readonly CancellationTokenSource _life = new();

    /// <summary>
    /// Set by Clear or by any change of Linked made outside a guess; nothing shown resets it, so
    /// once set this window is never linked automatically again.
    /// </summary>
    private bool _pickedByHand;
    /// <summary>
    /// True only while Refresh assigns a guessed match, so OnLinkedChanged can tell a guess from a
    /// pick by hand.
    /// </summary>
    private bool _guessing;

    /// <summary>
    /// Matches on offer, merged in place by Refresh so an instance already listed keeps its
    /// position.
    /// </summary>
    public ObservableCollection<CloudTennisMatch> Matches { get; } = [];

    [ObservableProperty]
    private string _status = string.Empty;

    public BetfairTennisLink(StockMarket market, ITennisScoreManager betfair, ILogger logger)
    {
        _market = market;
        _betfair = betfair;
        _logger = logger;
    }

    public event Action<CloudTennisMatch?>? LinkChanged;
    public event Action<CloudTennisMatch>? ScoreChanged;

    /// <summary>
    /// Hooks the score event before the first load; LoadAsync is not awaited, so a failure shows
    /// only in the log or in Status.
    /// </summary>
    public void Start()
    {
        _betfair.ScoreUpdated += OnBetfairScore;
        LoadAsync();
    }

    public async Task LoadAsync()
    {
        if (_life.IsCancellationRequested)
            return;

        // The token is taken once, so a Dispose during the request can be detected after the
        // await.
        var ct = _life.Token;

        CloudReply<CloudTennisLive> reply;
        try
        {
            reply = await _betfair.GetMatchesAsync(ct);
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"[BTL][LoadAsync] {_market.Id} failed");
            return;
        }

        // Dispose may have cancelled while the request ran without it throwing; the list is then
        // left untouched.
        if (ct.IsCancellationRequested)
            return;

        if (reply.Value is not { } live)
        {
            // A reply with no value shows its error, or clears Status when there is none, and
            // keeps the current list.
            Status = reply.Error ?? string.Empty;
            return;
        }

        Refresh(live.Matches);
    }

    /* Counts as picked by hand, so no automatic link is chosen for this window. */
    public void Clear()
    {
        // Set directly because the generated setter skips its change callbacks when Linked is
        // already null.
        _pickedByHand = true;
        Linked = null;
    }

    /// <summary>
    /// Finds which runner is the linked match's home player by shared name tokens. Runner 0 is
    /// tried first, so it wins when both share a token. Returns null with no link, no home name, or
    /// a market without exactly two runners.
    /// </summary>
    public string? HomeRunnerId()
    {
        var home = Linked?.Home;

        if (_market.Runners.Count != 2 || string.IsNullOrWhiteSpace(home))
            return null;

        var name = Tokens(home);

        if (Tokens(_market.Runners[0].Title).Overlaps(name))
            return _market.Runners[0].Id;

        if (Tokens(_market.Runners[1].Title).Overlaps(name))
            return _market.Runners[1].Id;

        return null;
    }

    public void Dispose()
    {
        // Cancelled first so a load still awaiting its reply returns without touching the list.
        _life.Cancel();
        _betfair.ScoreUpdated -= OnBetfairScore;

        // Releases the subscription the link holds, since disposing does not go through the Linked
        // setter.
        if (Linked is not null)
            _betfair.Unsubscribe(Linked.EventId);

        _life.Dispose();
    }

    partial void OnLinkedChanged(CloudTennisMatch? value)
    {
        if (!_guessing)
            _pickedByHand = true;

        if (value is not null)
            _logger.Info($"[BTL][OnLinkedChanged] {_market.Id} linked to Betfair {value.EventId} {value.Home} v {value.Away}");

        LinkChanged?.Invoke(value);

        // A newly linked match that already carries a score is pushed at once instead of waiting
        // for the next update.
        if (value?.Score is not null)
            ScoreChanged?.Invoke(value);
    }

    partial void OnLinkedChanged(CloudTennisMatch? oldValue, CloudTennisMatch? newValue)
    {
        // Keeps at most one live subscription: the previous event's is dropped before the new one
        // is taken.
        if (oldValue is not null)
            _betfair.Unsubscribe(oldValue.EventId);

        if (newValue is not null)
            _betfair.Subscribe(newValue.EventId);
    }

    private void OnBetfairScore(object? sender, TennisScoreEventArgs e)
    {
        // Forwards the update's own match object, not Linked, so listeners see the newest score;
        // updates for other events are ignored.
        if (Linked is { } linked && linked.EventId == e.Match.EventId)
            ScoreChanged?.Invoke(e.Match);
    }

    private void Refresh(IReadOnlyList<CloudTennisMatch> matches)
    {
        // Remembered before the list changes so the linked match survives the removal below.
        var kept = Linked?.EventId;
        var byEvent = new Dictionary<string, CloudTennisMatch>(StringComparer.Ordinal);

        // A later entry with the same EventId replaces an earlier one.
        foreach (var candidate in matches)
            byEvent[candidate.EventId] = candidate;

        // Walks backwards so RemoveAt does not shift entries still to be checked.
        for (var i = Matches.Count - 1; i >= 0; i--)
        {
            /* The linked match stays in the list even when the feed no longer has it. */
            if (!byEvent.ContainsKey(Matches[i].EventId) && Matches[i].EventId != kept)
                Matches.RemoveAt(i);
        }

        var existing = new HashSet<string>(StringComparer.Ordinal);

        foreach (var match in Matches)
            existing.Add(match.EventId);

        // Only events not already listed are appended; listed ones keep their old instance.
        foreach (var candidate in matches)
        {
            if (existing.Add(candidate.EventId))
                Matches.Add(candidate);
        }

        // The feed's current copy of the linked match, or null when the feed no longer lists it.
        var keptMatch = kept is null ? null :
            byEvent.TryGetValue(kept, out var refreshed) ? refreshed : null;

        Status = matches.Count == 0 ? Loc.T("Tennis_BetfairNoMatches") : string.Empty;

        // The link keeps its old instance; only the score event carries the refreshed one.
        if (keptMatch is not null)
        {
            if (keptMatch.Score is not null)
                ScoreChanged?.Invoke(keptMatch);

            return;
        }

        // A guess never replaces an existing link or overrides a pick by hand.
        if (_pickedByHand || Linked is not null)
            return;

        var guess = Guess(matches);

        if (guess is not null)
        {
            /* Link the instance already shown in the list when there is one. */
            _guessing = true;
            // The finally block resets the flag even if a LinkChanged or ScoreChanged handler
            // throws.
            try
            {
                Linked = FindShown(guess.EventId) ?? guess;
            }
            finally
            {
                _guessing = false;
            }
        }
    }

    private CloudTennisMatch? FindShown(string eventId)
    {
        foreach (var match in Matches)
        {
            if (match.EventId == eventId)
                return match;
        }

        return null;
    }

    /// <summary>
    /// Returns the first feed match in which each runner shares a name token with a different
    /// player, in either order. Runners "Carlos Alcaraz" and "J. Sinner" give {carlos, alcaraz} and
    /// {sinner}. The match "Sinner J." v "Alcaraz C." gives {sinner} and {alcaraz}, which meet them
    /// swapped, so it is returned.
    /// </summary>
    private CloudTennisMatch? Guess(IReadOnlyList<CloudTennisMatch> matches)
    {
        if (_market.Runners.Count != 2)
            return null;

        var first = Tokens(_market.Runners[0].Title);
        var second = Tokens(_market.Runners[1].Title);

        foreach (var match in matches)
        {
            var home = Tokens(match.Home);
            var away = Tokens(match.Away);

            var direct = first.Overlaps(home) && second.Overlaps(away);
            var swapped = first.Overlaps(away) && second.Overlaps(home);

            if (direct || swapped)
                return match;
        }

        return null;
    }

    /// <summary>
    /// Lowercased name words with accents removed. FormD splits letters from their marks, the marks
    /// are skipped, and every non-letter becomes a break. "J. Müller (W)" gives {muller}; null or
    /// empty gives an empty set, which overlaps nothing.
    /// </summary>
    private static HashSet<string> Tokens(string? name)
    {
        var chars = new StringBuilder();

        if (!string.IsNullOrEmpty(name))
        {
            var decomposed = name.Normalize(NormalizationForm.FormD);

            for (var i = 0; i < decomposed.Length; i++)
            {
                var ch = decomposed[i];

                if (CharUnicodeInfo.GetUnicodeCategory(ch) == UnicodeCategory.NonSpacingMark)
                    continue;

                chars.Append(char.IsLetter(ch) ? char.ToLowerInvariant(ch) : ' ');
            }
        }

        var tokens = new HashSet<string>(StringComparer.Ordinal);

        foreach (var part in chars.ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            /* Initials and short qualifiers such as "P." or "(W)" would match
               unrelated players, so only longer tokens count. */
            if (part.Length >= MinNameToken)
                tokens.Add(part);
        }

        return tokens;
    }
}
