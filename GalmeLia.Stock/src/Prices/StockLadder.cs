using GalmeLia.Stock.Orders;

namespace GalmeLia.Stock.Prices;

/// <summary>
/// The sorted set of valid prices of a market, with lookups by price and index.
/// </summary>
public sealed class StockLadder {
    private const int MaxDecimals = 6;
    private const int PriceDecimalsCap = 2;

    private readonly decimal[] _prices;
    private readonly Dictionary<decimal, int> _index;

    public StockLadder(string marketId, IEnumerable<decimal> prices) {
        MarketId = marketId;
        // Duplicate prices stay in the array, and _index keeps the last position of each. Decimal
        // keys compare by value, so 1.0 and 1.00 find the same entry.
        _prices = prices.OrderBy(p => p).ToArray();
        _index = new Dictionary<decimal, int>(_prices.Length);
        for (int i = 0; i < _prices.Length; i++) {
            _index[_prices[i]] = i;
        }
    }

    public string MarketId { get; }

    public IReadOnlyList<decimal> Prices => _prices;

    public int Count => _prices.Length;

    /// <summary>The position of an exact ladder price, or -1 when it is not on the ladder.</summary>
    public int IndexOf(decimal price) {
        return _index.TryGetValue(price, out int index) ? index : -1;
    }

    /// <summary>The ladder price closest to <paramref name="price"/>; on a tie the higher one.</summary>
    public decimal? Nearest(decimal price) {
        if (_prices.Length == 0) {
            return null;
        }
        if (_index.ContainsKey(price)) {
            return price;
        }

        // Finds the first price at or above the value, or the last price when every price is below
        // it.
        int low = 0;
        int high = _prices.Length - 1;
        while (low < high) {
            int mid = (low + high) / 2;
            if (_prices[mid] < price) {
                low = mid + 1;
            } else {
                high = mid;
            }
        }

        decimal above = _prices[low];
        // With no lower neighbour, both candidates are the first price, so values below the ladder
        // return it.
        decimal below = low > 0 ? _prices[low - 1] : above;
        // Ties go up. On a ladder of 1.00 and 1.01, the value 1.005 gives 1.01.
        return Math.Abs(above - price) <= Math.Abs(price - below) ? above : below;
    }

    /// <summary>The number of ladder steps between the nearest prices of two values.</summary>
    public int? Ticks(decimal from, decimal to) {
        decimal? nearestFrom = Nearest(from);
        decimal? nearestTo = Nearest(to);
        if (nearestFrom is not decimal fromPrice || nearestTo is not decimal toPrice) {
            return null;
        }
        // Null only on an empty ladder. Off-ladder values count from their nearest prices.
        return Math.Abs(IndexOf(fromPrice) - IndexOf(toPrice));
    }

    public decimal? At(int index) {
        if (index < 0 || index >= _prices.Length) {
            return null;
        }
        return _prices[index];
    }

    /// <summary>The price <paramref name="steps"/> ladder steps away from an exact ladder price.</summary>
    public decimal? GetNext(decimal price, int steps) {
        int index = IndexOf(price);
        if (index < 0) {
            return null;
        }
        // Negative steps move down the ladder.
        int target = index + steps;
        if (target < 0 || target >= _prices.Length) {
            return null;
        }
        return _prices[target];
    }

    /// <summary>
    /// Moves a price onto the ladder: up to the next ladder price for a back,
    /// down to the previous one otherwise, clamped to the ladder's ends.
    /// </summary>
    public decimal Snap(decimal price, StockSide side) {
        if (_prices.Length == 0) {
            return price;
        }
        // Linear scans. Values past either end clamp to that end.
        if (side == StockSide.Back) {
            foreach (decimal ladderPrice in _prices) {
                if (ladderPrice >= price) {
                    return ladderPrice;
                }
            }
            return _prices[_prices.Length - 1];
        }
        for (int i = _prices.Length - 1; i >= 0; i--) {
            if (_prices[i] <= price) {
                return _prices[i];
            }
        }
        return _prices[0];
    }

    /// <summary>The number of decimals needed to display the price at <paramref name="index"/>.</summary>
    public int DecimalsAt(int index) {
        if (index < 0 || index >= _prices.Length) {
            return PriceDecimalsCap;
        }

        // A one-price ladder keeps MaxValue, so its step needs 0 decimals.
        decimal gap = decimal.MaxValue;
        if (index > 0) {
            gap = _prices[index] - _prices[index - 1];
        }
        if (index + 1 < _prices.Length) {
            decimal nextGap = _prices[index + 1] - _prices[index];
            if (nextGap < gap) {
                gap = nextGap;
            }
        }
        // For a gap of 0.005 and a price of 1.125, the step needs 3 and the price is capped at 2,
        // so the result is 3.
        return Math.Max(StepDecimals(gap), Math.Min(PriceDecimals(_prices[index]), PriceDecimalsCap));
    }

    /// <summary>
    /// The fewest decimals d with gap ≥ 10^-d, at most 6. For example, 0.25 gives 1.
    /// </summary>
    private static int StepDecimals(decimal gap) {
        decimal unit = decimal.One;
        for (int decimals = 0; decimals < MaxDecimals; decimals++) {
            if (gap >= unit) {
                return decimals;
            }
            unit /= 10m;
        }
        return MaxDecimals;
    }

    private static int PriceDecimals(decimal price) {
        for (int decimals = 0; decimals < MaxDecimals; decimals++) {
            // Equality is by value, so trailing zeros don't count. For example, 2.50 gives 1.
            if (decimal.Round(price, decimals) == price) {
                return decimals;
            }
        }
        return MaxDecimals;
    }
}
