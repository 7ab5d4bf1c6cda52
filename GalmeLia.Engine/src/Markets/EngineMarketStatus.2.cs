using GalmeLia.Stock.Markets;

namespace GalmeLia.Engine.Markets;

/// <summary>
/// Market values retained for work decisions and stored statistics.
/// </summary>
public enum EngineMarketStatus : byte
{
	/// <summary>
	/// No price has identified the market state.
	/// </summary>
	Unknown = 0,

	/// <summary>
	/// Matching closed.
	/// </summary>
	Closed = 1,

	/// <summary>
	/// Open before the scheduled start was observed.
	/// </summary>
	Open = 2,

	/// <summary>
	/// Scheduled start was observed.
	/// </summary>
	Live = 3,

	/// <summary>
	/// Temporarily not matching.
	/// </summary>
	Suspended = 4
}

/// <summary>
/// States used to decide whether prices or orders are needed.
/// </summary>
public static class EngineMarketStatusExtensions
{
	/// <summary>
	/// Strategy may take a position.
	/// </summary>
	public static bool IsOpen(this EngineMarketStatus status) => status is EngineMarketStatus.Open or EngineMarketStatus.Live;

	/// <summary>Price or order work may need market data.</summary>
	public static bool IsActive(this EngineMarketStatus status) => status is EngineMarketStatus.Open or EngineMarketStatus.Live or EngineMarketStatus.Suspended;

	/// <summary>
	/// Market is suspended.
	/// </summary>
	/// <param name="status">Value to test.</param>
	/// <returns><see langword="true"/> when <paramref name="status"/> is <see cref="EngineMarketStatus.Suspended"/>.</returns>
	public static bool IsSuspended(this EngineMarketStatus status) => status is EngineMarketStatus.Suspended;

	/// <summary>Market is closed.</summary>
	/// <param name="status">Value to test.</param>
	/// <returns><see langword="true"/> when <paramref name="status"/> is <see cref="EngineMarketStatus.Closed"/>.</returns>
	public static bool IsClosed(this EngineMarketStatus status) => status is EngineMarketStatus.Closed;

	/// <summary>
	/// Maps an exchange state.
	/// </summary>
	/// <param name="state">Value from the exchange.</param>
	/// <param name="inPlay">Current in-play flag.</param>
	/// <returns>Open, live, suspended or closed.</returns>
	public static EngineMarketStatus ToStatus(this StockMarketState state, bool inPlay) => state switch
	{
		StockMarketState.Open => inPlay ? EngineMarketStatus.Live : EngineMarketStatus.Open,
		StockMarketState.Suspended => EngineMarketStatus.Suspended,
		StockMarketState.Closed => EngineMarketStatus.Closed,
		_ => EngineMarketStatus.Unknown
	};
}
