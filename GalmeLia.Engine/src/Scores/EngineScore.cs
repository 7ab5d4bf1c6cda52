/*
 * Holds a match score for a market at one time: sets, games, points and the serving team.
 */
using GalmeLia.Stock.Games;

namespace GalmeLia.Engine.Scores;

public sealed record EngineScore(
    string MarketId,
    string HomeRunnerId,
    long Time,
    int HomeSets,
    int AwaySets,
    int HomeGames,
    int AwayGames,
    int HomePoints,
    int AwayPoints,
    StockGameTeam Server
);
