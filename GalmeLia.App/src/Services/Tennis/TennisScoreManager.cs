/*
 * Fetches tennis match lists, per-match score trails and live scores from the cloud client.
 * Subscribe and Unsubscribe keep a per-event reference count under a lock: the first subscription
 * starts a one-second poll loop, and removing the last event cancels it. Each pass snapshots the
 * subscribed ids, asks the cloud for their scores in one request, and posts a ScoreUpdated per
 * returned match to the UI thread. Reply errors are logged only when the error text changes, while
 * thrown failures are logged on every pass.
 */
using Avalonia.Threading;
using NLog;
using GalmeLia.App.Cloud;

namespace GalmeLia.App.Services.Tennis
{
    public sealed class TennisScoreManager : ITennisScoreManager
    {
        public event EventHandler<TennisScoreEventArgs>? ScoreUpdated;

        private static readonly TimeSpan ScoresEvery = TimeSpan.FromSeconds(1);

        private readonly ICloudConnectClient _cloud;
        private readonly ILogger _logger;

        /// <summary>
        /// Non-null exactly while at least one event is subscribed; it is only set or cleared under
        /// _lock.
        /// </summary>
        private CancellationTokenSource? _polling;
        /// <summary>
        /// The last reply error that was logged, or null once scores flow again.
        /// </summary>
        private string? _lastError;
        private readonly Lock _lock = new();

        private readonly Dictionary<string, int> _subscriptions = new(StringComparer.Ordinal);

        public TennisScoreManager(ICloudConnectClient cloud, ILogger logger)
        {
            _cloud = cloud;
            _logger = logger;
        }

        /// <summary>
        /// Today's matches of the T1 stock, with every score already formatted.
        /// </summary>
        public Task<CloudReply<CloudTennisLive>> GetMatchesAsync(CancellationToken ct = default)
        {
            return _cloud.GetTennisMatchesAsync(new CloudTennisLiveRequest(null), ct);
        }

        /// <summary>
        /// One match's point / game / set trail, newest first, on its own timeline.
        /// </summary>
        public Task<CloudReply<CloudTennisHistory>> GetHistoryAsync(string stock,
                string marketId, string betfairEventId, CancellationToken ct = default)
        {
            return _cloud.GetTennisHistoryAsync(new CloudTennisHistoryRequest(stock, marketId, betfairEventId), ct);
        }

        /// <summary>
        /// The scores of every subscribed event, once a second. The
        /// references count once per open ladder: the first subscriber starts
        /// the loop and the last one stops it.
        /// </summary>
        public void Subscribe(string eventId)
        {
            using (_lock.EnterScope())
            {
                // A missing key leaves count at 0, so a new event starts at 1.
                _subscriptions.TryGetValue(eventId, out int count);
                _subscriptions[eventId] = count + 1;

                if (_polling is null)
                {
                    _polling = new();
                    // Not awaited; the loop runs until this token is cancelled.
                    _ = PollAsync(_polling.Token);
                }
            }

            _logger.Info($"[TSM][Subscribe] {eventId}");
        }

        public void Unsubscribe(string eventId)
        {
            using (_lock.EnterScope())
            {
                if (!_subscriptions.TryGetValue(eventId, out int count))
                {
                    // An unknown id is ignored, so an extra Unsubscribe cannot push a count below
                    // zero.
                    return;
                }

                if (count > 1)
                {
                    _subscriptions[eventId] = count - 1;
                }
                else
                {
                    _subscriptions.Remove(eventId);
                }

                if (_subscriptions.Count == 0 && _polling is not null)
                {
                    // A later Subscribe then starts a new loop with a fresh token.
                    _polling.Cancel();
                    _polling.Dispose();
                    _polling = null;
                }
            }

            _logger.Info($"[TSM][Unsubscribe] {eventId}");
        }

        private async Task PollAsync(CancellationToken ct)
        {
            using var timer = new PeriodicTimer(ScoresEvery);

            try
            {
                // The do/while reads once at once, before the first tick.
                do
                {
                    try
                    {
                        await ReadAsync(ct);
                    }
                    catch (OperationCanceledException) when (ct.IsCancellationRequested)
                    {
                        // Only cancellation of this loop's own token stops it; any other
                        // OperationCanceledException is logged below and polling goes on.
                        break;
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn(ex, "[TSM][Poll] failed");
                    }
                } while (await WaitAsync(timer, ct));
            }
            catch (OperationCanceledException)
            {
                // Stopped.
            }
        }

        private async Task ReadAsync(CancellationToken ct)
        {
            List<string> ids;
            using (_lock.EnterScope())
            {
                // Copied under the lock, so the request uses a snapshot while Subscribe and
                // Unsubscribe carry on.
                ids = _subscriptions.Keys.ToList();
            }

            // A pass that runs after the last event has left sends nothing.
            if (ids.Count == 0)
            {
                return;
            }

            CloudReply<CloudTennisLive> reply = await _cloud.GetTennisScoresAsync(
                new CloudTennisLiveRequest(ids), ct);

            CloudTennisLive? body = reply.Value;
            if (body is null)
            {
                // A reply with no body counts as an error, and its text goes to Report.
                Report(reply.Error);
                return;
            }

            Report(null);

            foreach (CloudTennisMatch match in body.Matches)
            {
                TennisScoreEventArgs args = new(match);

                // Args are made per match, so each posted handler sees its own match.
                Dispatcher.UIThread.Post(() => ScoreUpdated?.Invoke(this, args));
            }
        }

        private void Report(string? error)
        {
            // The same error as last time, or still no error, logs nothing, so a steady failure is
            // not logged every second.
            if (error == _lastError) { return; }

            _lastError = error;

            if (error is null) { _logger.Info("[TSM][Read] scores flow again"); }
            else { _logger.Warn($"[TSM][Read] {error}"); }
        }

        private static async Task<bool> WaitAsync(PeriodicTimer timer, CancellationToken ct)
        {
            try
            {
                return await timer.WaitForNextTickAsync(ct);
            }
            catch (OperationCanceledException)
            {
                // Cancellation during the wait ends the loop as false instead of throwing.
                return false;
            }
        }
    }
}
