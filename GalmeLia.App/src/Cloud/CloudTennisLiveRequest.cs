using System.Collections.Generic;

namespace GalmeLia.App.Cloud;

/// <summary>Query for the cloud's live tennis, optionally limited to the given event ids.</summary>
public sealed record CloudTennisLiveRequest(IReadOnlyList<string>? EventIds = null);
