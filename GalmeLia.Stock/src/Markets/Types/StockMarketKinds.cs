/*
 * Maps each market kind to a display title, showing any kind not listed as "Other".
 */
namespace GalmeLia.Stock.Markets.Types;

public static class StockMarketKinds
{
  public static string Title(StockMarketKind kind) => kind switch
  {
    StockMarketKind.MatchOdds => "Match Odds",
    StockMarketKind.Handicap => "Handicap",
    StockMarketKind.Totals => "Over-Under",
    StockMarketKind.Winner => "Winner",
    _ => "Other"
  };
}
