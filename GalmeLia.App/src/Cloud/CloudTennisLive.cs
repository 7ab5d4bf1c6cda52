using System.Collections.Generic;

namespace GalmeLia.App.Cloud;

/// <summary>Reply of a live tennis query: the matches plus a timestamp in milliseconds.</summary>
public sealed record CloudTennisLive(IReadOnlyList<CloudTennisMatch> Matches, long Ms);
