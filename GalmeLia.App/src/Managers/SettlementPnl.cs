namespace GalmeLia.App.Managers;

/// <summary>
///  What the chosen result pays when every match decides it.
/// </summary>
/// <param name="Win">Credited when the result takes it.</param>
/// <param name="Lose">Debited when another result takes it.</param>
public readonly record struct SettlementPnl(decimal Win, decimal Lose);
