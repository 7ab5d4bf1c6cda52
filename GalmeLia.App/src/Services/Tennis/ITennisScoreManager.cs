/*
 * Fetches live tennis matches and a match's history as cloud replies. Callers subscribe to or
 * unsubscribe from an event, and score changes arrive through ScoreUpdated.
 */
using GalmeLia.App.Cloud;

namespace GalmeLia.App.Services.Tennis;

public interface ITennisScoreManager
{
	Task<CloudReply<CloudTennisLive>> GetMatchesAsync(CancellationToken ct = default);
	Task<CloudReply<CloudTennisHistory>> GetHistoryAsync(string stock, string marketId, string betfairEventId, CancellationToken ct = default);
	void Subscribe(string eventId);
	void Unsubscribe(string eventId);
	event EventHandler<TennisScoreEventArgs>? ScoreUpdated;
}
