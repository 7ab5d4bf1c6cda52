using System.Diagnostics.CodeAnalysis;

namespace GalmeLia.Stock;

/// <summary>Where an order stands</summary>
public enum StockOrderStatus
{
  /// <summary>
  /// IsLive counts Pending, Unmatched and PartiallyMatched; Resting also needs a positive
  /// SizeRemaining.
  /// </summary>
  Pending,
  Unmatched,
  PartiallyMatched,
  Matched,
  Cancelled,
  Failed,
  /// <summary>
  /// Won and Lost count as completed along with Matched; Voided counts as finished, like Cancelled
  /// and Failed.
  /// </summary>
  Won,
  Lost,
  Voided,
}

/// <summary>
/// Only the three predicates below hang off the enum; a status is live, finished or completed, with
/// none in two groups.
/// </summary>
[ExcludeFromCodeCoverage]
public static class StockOrderStatusExtensions
{
  /// <summary>Whether the order can still give exposure</summary>
  public static bool IsLive (this StockOrderStatus s) =>
    s is StockOrderStatus.Pending or StockOrderStatus.Unmatched
                              or StockOrderStatus.PartiallyMatched;

  /// <summary>Whether the order ended without standing as a bet</summary>
  public static bool IsFinished (this StockOrderStatus s) =>
    s is StockOrderStatus.Cancelled or StockOrderStatus.Failed
                              or StockOrderStatus.Voided;

  /// <summary>Whether the order is fully matched, settled or not</summary>
  public static bool IsCompleted (this StockOrderStatus s) =>
    s is StockOrderStatus.Matched or StockOrderStatus.Won or StockOrderStatus.Lost;
}
