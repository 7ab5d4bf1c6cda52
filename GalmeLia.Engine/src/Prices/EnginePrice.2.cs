using GalmeLia.Engine.Markets;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Prices;

namespace GalmeLia.Engine.Prices
{
    /// <summary>
    /// Holds one market's top-of-book and ladder; every accessor reads the current snapshot
    /// reference once, so readers on other threads never see a half-applied book.
    /// </summary>
    public sealed class EnginePrice
    {
        /// <summary>
        /// Volatile so a snapshot swapped in by the update thread is visible to readers without a
        /// lock; snapshots are replaced whole, never mutated.
        /// </summary>
        private volatile Snapshot _book;
        private volatile StockLadder _ladder;

        public EngineMarketStatus Status => _book.Status;
        public int BetDelay => _book.BetDelay;
        public decimal BackPrice => _book.B0.Price;
        public decimal LayPrice => _book.L0.Price;
        public decimal BackSize => _book.B0.Size;
        public decimal LaySize => _book.L0.Size;
        public decimal Ltp => _book.Ltp;

        public StockLadder Ladder => _ladder;

        /// <summary>
        /// Set the market's price ladder.
        /// </summary>
        public void SetLadder(StockLadder ladder)
        {
            _ladder = ladder;
        }

        public decimal GetPrice(StockSide side)
        {
            return side == StockSide.Back ? BackPrice : LayPrice;
        }

        /// <summary>
        /// One depth level of the top three; empty past the book's depth.
        /// </summary>
        public EngineBookLevel GetLevel(StockSide side, int level)
        {
            Snapshot book = _book;
            return side == StockSide.Back
                ? level == 0 ? book.B0 : level == 1 ? book.B1 : book.B2
                : level == 0 ? book.L0 : level == 1 ? book.L1 : book.L2;
        }

        /// <summary>
        /// Move along the market's price ladder by whole steps; null without a ladder.
        /// </summary>
        public decimal? Step(decimal price, int steps)
        {
            // Read once so a concurrent SetLadder cannot change the ladder between the lookup and
            // the step.
            StockLadder ladder = _ladder;
            if (ladder is null || ladder.Count <= 0)
            {
                return null;
            }

            int index = ladder.IndexOf(price);
            // An off-ladder price counts the snap as the first step, so Step(p, 1) lands on the
            // next ladder price above p rather than two ticks away.
            if (index < 0)
            {
                // Snapping toward the direction of travel: a downward move snaps down (Lay), an
                // upward move snaps up (Back).
                index = ladder.IndexOf(ladder.Snap(price, steps < 0 ? StockSide.Lay : StockSide.Back));
                steps -= Math.Sign(steps);
            }

            return ladder.At(index + steps);
        }

        public bool Crosses(StockSide side, decimal price)
        {
            Snapshot book = _book;
            return side == StockSide.Back
                ? !book.L0.IsEmpty && price <= book.L0.Price
                : !book.B0.IsEmpty && price >= book.B0.Price;
        }

        public bool IsBest(StockSide side, decimal price)
        {
            Snapshot book = _book;
            return side == StockSide.Back
                ? book.B0.IsEmpty || price <= book.B0.Price
                : book.L0.IsEmpty || price >= book.L0.Price;
        }

        /// <summary>
        /// The best price a maker bet can reasonably sit at: improve the best resting price by
        /// one tick, unless that would cross and take — then stand at that price instead. Null
        /// when nothing rests on either side.
        /// </summary>
        public decimal? MakerPrice(StockSide side)
        {
            Snapshot book = _book;
            EngineBookLevel best = side == StockSide.Back ? book.B0 : book.L0;
            EngineBookLevel opposite = side == StockSide.Back ? book.L0 : book.B0;
            // Improving a back means a lower price (one step down); improving a lay means a higher
            // one.
            int tick = side == StockSide.Back ? -1 : 1;

            if (best.IsEmpty)
            {
                // With our side empty, stand one tick short of the opposite best so the bet rests
                // instead of matching.
                return opposite.IsEmpty ? null : Step(opposite.Price, -tick);
            }

            decimal? improved = Step(best.Price, tick);
            // If stepping off the ladder end or the improved price would take the opposite side,
            // fall back to joining the current best.
            return improved != null && !Crosses(side, improved.Value) ? improved : best.Price;
        }

        /// <summary>
        /// The book's spread measured in ladder steps between the top prices; null before a
        /// book arrives.
        /// </summary>
        public int? SpreadTicks()
        {
            Snapshot book = _book;
            StockLadder ladder = _ladder;
            if (ladder is null || book.B0.IsEmpty || book.L0.IsEmpty)
            {
                return null;
            }

            int back = ladder.IndexOf(book.B0.Price);
            int lay = ladder.IndexOf(book.L0.Price);
            // Positive when the best back sits above the best lay in ladder order; null if either
            // price is off the ladder.
            return back >= 0 && lay >= 0 ? back - lay : null;
        }

        /// <summary>
        /// Apply this snapshot when it carries something new.
        /// </summary>
        public bool Update(EnginePrice priceUpdate)
        {
            // Keeps an existing ladder; only adopts the incoming one when none is set yet.
            _ladder ??= priceUpdate._ladder;
            return Apply(priceUpdate._book);
        }

        /// <summary>
        /// Apply a price event: keep the book and ltp, take the fresh market state.
        /// </summary>
        public bool Update(EngineMarketStatus status, int betDelay)
        {
            // `with` copies the current book and ltp, so only status and bet delay change.
            return Apply(_book with
            {
                Status = status,
                BetDelay = betDelay
            });
        }

        /// <summary>
        /// Decode the full book and apply it.
        /// </summary>
        public bool Update(StockBook book, decimal ltp)
        {
            EngineBookLevel[] back = Levels(book, StockSide.Back);
            EngineBookLevel[] lay = Levels(book, StockSide.Lay);

            return Apply(_book with
            {
                B0 = back[0],
                B1 = back[1],
                B2 = back[2],
                L0 = lay[0],
                L1 = lay[1],
                L2 = lay[2],
                Ltp = ltp
            });
        }

        /// <summary>
        /// The top three levels of one side; the lay side is read in reverse.
        /// </summary>
        private static EngineBookLevel[] Levels(StockBook book, StockSide side)
        {
            // The lay side is reversed so its first three entries are the best lay prices,
            // matching the back side's best-first order.
            IEnumerable<KeyValuePair<decimal, decimal>> source = side == StockSide.Back
                ? book.Back
                : Enumerable.Reverse<KeyValuePair<decimal, decimal>>(book.Lay);

            // Levels the book does not fill stay default, which GetLevel reports as empty.
            var levels = new EngineBookLevel[3];
            int count = 0;
            foreach ((decimal price, decimal size) in source)
            {
                if (count == 3)
                {
                    break;
                }

                levels[count++] = new EngineBookLevel(price, size);
            }

            return levels;
        }

        private bool Apply(Snapshot next)
        {
            // Record value equality compares every level, status and ltp, so an identical snapshot
            // returns false and triggers no downstream work.
            if (_book == next)
            {
                return false;
            }

            _book = next;
            return true;
        }

        public EnginePrice()
        {
            // Starts Open with empty levels and zero ltp, so accessors answer before the first
            // book arrives.
            _book = new Snapshot(EngineMarketStatus.Open, 0, default, default, default, default, default, default, 0);
        }

        /// <summary>
        /// The whole top-three book, swapped atomically. Every public accessor reads the field once, so its answer
        /// cannot mix two books.
        /// </summary>
        private sealed record Snapshot(
            EngineMarketStatus Status,
            int BetDelay,
            EngineBookLevel B0,
            EngineBookLevel B1,
            EngineBookLevel B2,
            EngineBookLevel L0,
            EngineBookLevel L1,
            EngineBookLevel L2,
            decimal Ltp);
    }
}
