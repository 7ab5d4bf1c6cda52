using GalmeLia.Engine.Scores;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Takes what comes in about the market it is subscribed to; keyed by Id.
/// </summary>
public interface IMarketListener
{
    long Id { get; }

    void OnMarketUpdated(StockMarket market);

    void OnPriceUpdated(StockPriceUpdate update);

    void OnOrderUpdated(StockOrder order);

    void OnScoreUpdated(EngineScore score);
}
