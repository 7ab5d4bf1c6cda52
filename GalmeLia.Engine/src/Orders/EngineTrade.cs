/*
 * Holds one trade recorded against an order: its trade id, time, size and price.
 */
using System;

namespace GalmeLia.Engine.Orders
{
    public sealed record EngineTrade
    {
        public long Id { get; set; }
        public long OrderId { get; set; }
        public System.String TradeId { get; init; } = String.Empty;
        public System.Int64 Time { get; init; }

        public Decimal Size { get; init; }
        public Decimal Price { get; init; }
    }
}
