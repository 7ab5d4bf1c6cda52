namespace GalmeLia.Stock;

/// <summary>Reject codes an order may carry</summary>
public static class StockReject
{
  /// <summary>The gateway gave no reason the order could be matched to</summary>
  public const string Unknown = "UNKNOWN";
}
