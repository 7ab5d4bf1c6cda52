using GalmeLia.Stock.Markets;

namespace GalmeLia.Engine.Markets;

public enum EngineMarketStatus
{
    /// <summary>
    /// Unknown is the default value, and none of the checks below is true for it.
    /// </summary>
    Unknown = 0,
    Open = 1,
    Suspended = 2,
    Closed = 3,
    Live = 4,
}

public static class EngineMarketStatusExtensions
{
    public static Boolean IsOpen(this EngineMarketStatus status)
    {
        return status is EngineMarketStatus.Open or EngineMarketStatus.Live;
    }

    public static Boolean IsActive(this EngineMarketStatus status)
    {
        return status is EngineMarketStatus.Open or EngineMarketStatus.Live or EngineMarketStatus.Suspended;
    }

    public static Boolean IsSuspended(this EngineMarketStatus status)
    {
        return status is EngineMarketStatus.Suspended;
    }

    public static Boolean IsClosed(this EngineMarketStatus status)
    {
        return status is EngineMarketStatus.Closed;
    }

    /// <summary>
    /// Only Open looks at inPlay: Open with inPlay true gives Live, otherwise Open. Any state other
    /// than Open, Suspended or Closed gives Unknown.
    /// </summary>
    public static EngineMarketStatus ToStatus(this StockMarketState state, bool inPlay)
    {
        return state switch
        {
            StockMarketState.Open => inPlay ? EngineMarketStatus.Live : EngineMarketStatus.Open,
            StockMarketState.Suspended => EngineMarketStatus.Suspended,
            StockMarketState.Closed => EngineMarketStatus.Closed,
            _ => EngineMarketStatus.Unknown,
        };
    }
}
