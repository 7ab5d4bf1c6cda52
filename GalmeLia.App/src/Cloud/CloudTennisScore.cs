using System.Collections.Generic;

namespace GalmeLia.App.Cloud;

/// <summary>
/// The live tennis score. Fields stay nullable (no defaults) so an unknown one stays unset
/// rather than invented.
/// </summary>
public sealed record CloudTennisScore(
    long Ms,
    string? Phase,
    int? Set,
    int? HomeSets,
    int? AwaySets,
    int? HomeGames,
    int? AwayGames,
    string? HomePoints,
    string? AwayPoints,
    string? Serve,
    CloudTennisSide? Home,
    CloudTennisSide? Away);

/// <summary>One side's set/game detail off the score.</summary>
public sealed record CloudTennisSide(
    IReadOnlyList<int>? SetGames,
    int? Aces,
    int? DoubleFaults,
    int? Breaks);
