using GalmeLia.Stock.Account;

namespace GalmeLia.App.Services.Balances
{
    public sealed class BalanceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Null on the first read, which makes every delta zero.
        /// </summary>
        public required StockBalance? Previous { get; init; }

        public required StockBalance Current { get; init; }

        // Open positions at the balance's own read time. Both zero off
        // POLYMARKET - a Betfair wallet does not mark them.
        public required decimal PreviousPositions { get; init; }
        /// <summary>
        /// E.g. cash 100 then 90, with positions 0 then 10: CashDelta is -10 and TotalDelta is 0,
        /// so Gained is false.
        /// </summary>
        public required decimal CurrentPositions { get; init; }

        /// <summary>
        /// Only Available counts here. E.g. Available 100 then 80 gives -20; with no previous
        /// balance it gives 0.
        /// </summary>
        public decimal Delta => Current.Available - (Previous?.Available ?? Current.Available);

        public bool IsFirst => Previous is null;

        /// <summary>
        /// Increased and Decreased follow Available, while Gained follows Total and positions.
        /// </summary>
        public bool Increased => Delta > 0m;

        public bool Decreased => Delta < 0m;

        // The money in total, spent in a trade or not.
        public decimal CashDelta => Current.Total - (Previous?.Total ?? Current.Total);

        // The cash step plus what the positions added or gave up between the
        // two reads.
        public decimal TotalDelta => CashDelta + (CurrentPositions - PreviousPositions);

        // Up in cash AND up in total: a trade that bought at the price it was
        // sold at moves the cash either way, but not the total - so that one is
        // not counted here.
        public bool Gained => CashDelta > 0m && TotalDelta > 0m;
    }
}
