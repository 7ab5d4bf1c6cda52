namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions;

/// <summary>
/// One exposure line under a BetDex position, e.g. "If Djokovic wins: +$24.00".
/// </summary>
public sealed class BetDexExposureRow
{
	/// <summary>The condition exactly as BetDex words it, e.g. "If Djokovic wins".</summary>
	public required string Title { get; init; }

	/// <summary>Net balance at stake for that outcome; >= 0 profit, &lt; 0 loss.</summary>
	public required decimal Amount { get; init; }

	/// <summary>The amount with its sign, e.g. "+$24.00" or "-$11.00".</summary>
	public string AmountText => Amount >= 0m ? $"+${Amount:0.00}" : $"-${System.Math.Abs(Amount):0.00}";

	/// <summary>True when the staked balance is a profit.</summary>
	public bool IsUp => Amount >= 0m;
}
