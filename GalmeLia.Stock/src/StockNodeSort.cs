namespace GalmeLia.Stock;

/// <summary>How a page of the market tree is ordered</summary>
public enum StockNodeSort
{
  /// <summary>
  /// Volume is the default sort.
  /// </summary>
  Volume,
  StartTime,
}
