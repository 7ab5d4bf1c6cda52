/*
 * A side and size pair, as a record with value equality.
 */
using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Markets;

public sealed record StockGreenStake(StockSide Side, decimal Size);
