namespace GalmeLia.Stock;

/// <summary>Which way an order backs or lays its outcome</summary>
public enum StockSide
{
  /// <summary>
  /// Back is the default side, so an unset side reads as a back.
  /// </summary>
  Back,
  Lay,
}
