namespace GalmeLia.Stock;

/// <summary>Which level of the market tree a node sits at</summary>
public enum StockNodeLevel
{
  /// <summary>
  /// Type is the default level.
  /// </summary>
  Type,
  Event,
  Market,
}
