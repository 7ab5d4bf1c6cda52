namespace GalmeLia.Stock;

/// Where an account stands on each outcome: the matched and resting legs held
/// for it, and what they are worth settled either way.
/// </summary>
public class StockPositionBook
{
  /// <summary>
  /// Store the matched legs for an outcome, keeping them as given.
  /// </summary>
  /// <remarks>
  /// Deliberately not a netted value per outcome: legs can net to nothing, and
  /// dropping them would discard what they meant.
  /// </remarks>
  public void SetMatched (string outcomeId, IReadOnlyList<StockPositionLeg> legs) =>
    Store (_matched, outcomeId, legs);

  /// <summary>
  /// Store the resting remainders for an outcome, keeping them as given.
  /// </summary>
  public void SetResting (string outcomeId, IReadOnlyList<StockPositionLeg> legs) =>
    Store (_resting, outcomeId, legs);

  /// drop everything the book holds, e.g. when the market closes and the
  /// venue stops reporting it
  /// </summary>
  public void Clear ()
  {
    _matched.Clear ();
    _resting.Clear ();
  }

  /// whether any matched money is held for the outcome, whatever it nets to
  /// </summary>
  public bool HasMatched (string outcomeId) => Legs (_matched, outcomeId).Count > 0;

  /// whether any resting remainder is held for the outcome
  /// </summary>
  public bool HasResting (string outcomeId) => Legs (_resting, outcomeId).Count > 0;

  /// what the outcome's matched legs are worth settled either way
  /// </summary>
  public StockPnl Held (string outcomeId) =>
    Fold (Legs (_matched, outcomeId));

  /// <summary>What the outcome is worth counting its matched and resting legs
  /// and one staged leg, if any</summary>
  public StockPnl Expected (string outcomeId, StockPositionLeg? staged = null) =>
    Expected (outcomeId, staged is null ? [] : [staged]);

  /// <summary>
  /// What the outcome is worth counting the matched legs, the resting
  /// remainders and the staged legs together.
  /// </summary>
  public StockPnl Expected (
    string outcomeId, IReadOnlyList<StockPositionLeg> staged)
  {
    // Order matters only for readability; each fold seeds the next, so matched, resting and staged
    // sum together.
    var pnl = Fold (Legs (_matched, outcomeId));
    pnl = Fold (Legs (_resting, outcomeId), seed: pnl);
    return Fold (staged, seed: pnl);
  }

  /// <summary>
  /// What the position is worth closed at the price: levelled so it pays the
  /// same either way, less the fee levelling it would pay.
  /// </summary>
  public decimal Level (StockPnl position, decimal odds)
  {
    // At 1.0 or below nothing can match, so the exit is what the position pays if the outcome
    // loses.
    if (odds <= 1m)   // closed or unpriced: nothing left to match
      return position.IfLose;

    // Example: IfWin 50, IfLose -10 gives win 60; at odds 3 the level is -10 + 60/3 = 10 either
    // way, less the fee.
    var win = position.IfWin - position.IfLose;
    return position.IfLose + (win / odds) - Fee (win, odds);
  }

  /// <summary>
  /// What it takes to level the position at the price: which way to back or lay
  /// the outcome, and how much.
  /// </summary>
  public (StockSide Side, decimal Size) Hedge (StockPnl position, decimal odds)
  {
    // A positive spread means the position gains if the outcome wins, so it is laid off; otherwise
    // backed.
    var win = position.IfWin - position.IfLose;
    // Example: spread 60 at odds 3 means a lay of 20. Odds of 1 or less give a size of 0 but a
    // side still.
    var size = odds > 1m ? Math.Abs (win) / odds : 0m;
    return (win > 0m ? StockSide.Lay : StockSide.Back, size);
  }

  /// <summary>
  /// Fee levelling at these odds would cost
  /// </summary>
  /// <remarks>
  /// Zero by default; a venue that charges a fee on levelling overrides it.
  /// </remarks>
  public virtual decimal Fee (decimal shares, decimal odds) => 0m;

  /// P&L the legs add up to either way, on top of a seed
  static StockPnl Fold (IReadOnlyList<StockPositionLeg> legs,
                        StockPositionLeg? extra = null,
                        StockPnl seed = default)
  {
    var win = seed.IfWin;
    var lose = seed.IfLose;

    foreach (var leg in legs)
      Add (leg, ref win, ref lose);

    if (extra != null)
      Add (extra, ref win, ref lose);

    return new StockPnl (win, lose);
  }

  /// fold a leg into the P&L either way - what it is worth settled at each
  /// result, less its fee
  /// </summary>
  static void Add (StockPositionLeg leg, ref decimal win, ref decimal lose)
  {
    // Empty legs and prices of 1.0 or less add nothing, not even their fee.
    if (leg.Size <= 0m || leg.Price <= 1m)
      return;

    if (leg.Side == StockSide.Back)
    {
      // A back of 10 at 4.0 adds 30 if it wins and takes 10 if it loses; a lay of the same
      // reverses both.
      win += leg.Size * (leg.Price - 1m);   // profit if it wins
      lose -= leg.Size;                     // stake if it loses
    }
    else
    {
      win -= leg.Size * (leg.Price - 1m);   // liability if it wins
      lose += leg.Size;                     // profit if it loses
    }

    // The fee comes off both results, since it is paid whatever happens.
    win -= leg.Fee;
    lose -= leg.Fee;
  }

  /// store a leg list for an outcome, or drop the slot once it empties, so
  /// an outcome with nothing left holds no money by accident
  /// </summary>
  static void Store (
    Dictionary<string, List<StockPositionLeg>> into, string outcomeId,
    IReadOnlyList<StockPositionLeg> legs)
  {
    // An empty list removes the slot rather than storing nothing, so HasMatched and HasResting
    // report false.
    if (legs.Count == 0)
    {
      into.Remove (outcomeId);
      return;
    }

    into [outcomeId] = [.. legs];
  }

  /// <summary>
  /// A missing outcome reads as no legs, never null.
  /// </summary>
  static IReadOnlyList<StockPositionLeg> Legs (
    Dictionary<string, List<StockPositionLeg>> from, string outcomeId) =>
    from.TryGetValue (outcomeId, out var legs) ? legs : [];

  /// <summary>
  /// Legs are copied in by Store, so later changes to the caller's list do not reach the book.
  /// </summary>
  readonly Dictionary<string, List<StockPositionLeg>> _matched = [];
  readonly Dictionary<string, List<StockPositionLeg>> _resting = [];
}

/// A contribution to what a market is worth, for `StockPositionBook`
/// </summary>
public sealed class StockPositionLeg
{
  /// <summary>Which way the order backs or lays its outcome</summary>
  public required StockSide Side { get; init; }

  /// <summary>Decimal price the order is offered at</summary>
  public required decimal Price { get; init; }

  /// <summary>How much the order risks</summary>
  public required decimal Size { get; init; }

  /// <summary>What the leg costs in fees, taken off either way</summary>
  public decimal Fee { get; init; }
}
