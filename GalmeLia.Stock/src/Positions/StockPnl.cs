namespace GalmeLia.Stock.Positions
{
	/// <summary>
	/// P&amp;L on each side of a runner: what the account gains or loses when that runner
	/// wins the market, against when it loses.
	/// </summary>
	public readonly record struct StockPnl(decimal IfWin, decimal IfLose)
	{
		/// <summary>A runner with no position at all.</summary>
		public static readonly StockPnl Flat = new StockPnl(0, 0);

		/// <summary>Whether there is any position, on either side.</summary>
		public bool IsOpen => IfWin != 0 || IfLose != 0;
	}
}
