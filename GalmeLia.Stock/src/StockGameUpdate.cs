namespace GalmeLia.Stock;

/// <summary>
/// A refresh of one game's state.
/// </summary>
public sealed class StockGameUpdate
{
  /// the gateway's game ID
  /// </summary>
  public required string GameId { get; init; }

  /// the league or competition, when the gateway reports one
  /// </summary>
  public string? League { get; init; }

  /// the home team, where the game has one
  /// </summary>
  public string? HomeTeam { get; init; }

  /// the away team, where the game has one
  /// </summary>
  public string? AwayTeam { get; init; }

  /// the home team's parsed score, where the gateway's rendering could be read
  /// as numbers; null otherwise
  /// </summary>
  public int? HomeScore { get; init; }

  /// the away team's parsed score
  /// </summary>
  public int? AwayScore { get; init; }

  /// the gateway's rendering of the score
  /// </summary>
  public string? Score { get; init; }

  /// the sport the game is played in, as the gateway names it
  /// </summary>
  public string? Sport { get; init; }

  /// the period being played
  /// </summary>
  public string? Period { get; init; }

  /// the time display for the period - a clock or a count-up, whatever the
  /// sport uses
  /// </summary>
  public string? Elapsed { get; init; }

  /// true while the game is in play
  /// </summary>
  public bool IsLive { get; init; }

  /// true once play has ended for good
  /// </summary>
  public bool HasEnded { get; init; }

  /// when a game that has ended for good stopped
  /// </summary>
  public DateTimeOffset? FinishedAt { get; init; }
}
