/*
 * Turns matched trades into per-runner profit and loss for one market. Trades are grouped by
 * runner and run through a position book, and each runner's win total adds every other held
 * runner's lose result. The lookups then give the result if a runner wins or loses, and the worst
 * case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalmeLia.Stock.Positions;
using GalmeLia.Stock.Orders;
namespace GalmeLia.App.Windows.MainWindows.OrdersViews;
public sealed class MarketOutcomes
{
    private readonly decimal _loseAll;
    private readonly bool _unheldCanWin; // an unheld outside runner could still win
    private readonly Dictionary<string, decimal> _wins = new(StringComparer.Ordinal);
    public MarketOutcomes(IEnumerable<StockTrade> trades, int runnerCount)
    {
        var positions = new StockPositionBook();
        var pnls = new Dictionary<string, StockPnl>(StringComparer.Ordinal);
        foreach (var group in trades.GroupBy(t => t.RunnerId, StringComparer.Ordinal))
        {
            positions.SetMatched(group.Key, group
                .Select(t => new StockPositionLeg { Side = t.Side, Price = t.Price, Size = t.Size, Fee = t.Fee ?? 0m })
                .ToList());
            pnls[group.Key] = positions.Held(group.Key);
        }
        _loseAll = pnls.Values.Sum(p => p.IfLose);
        // Example: A has IfWin 10 and IfLose -4, and B has IfLose -6, so _loseAll is -10 and A
        // wins 10 + (-10 + 4) = 0.
        foreach (var (key, p) in pnls) _wins[key] = p.IfWin + (_loseAll - p.IfLose);
        // When true, Lose and Low also count a result where no held runner wins, worth _loseAll.
        _unheldCanWin = pnls.Count == 1 || runnerCount > pnls.Count;
    }
    public bool Holds(string runnerId) => _wins.ContainsKey(runnerId);
    /// <summary>
    /// If an unheld runner wins, every held position loses.
    /// </summary>
    public decimal Win(string runnerId) => _wins.TryGetValue(runnerId, out var w) ? w : _loseAll;
    public decimal Lose(string runnerId)
    {
        var holders = _wins.Where(w => w.Key != runnerId).Select(w => w.Value).ToList();
        if (_unheldCanWin) holders.Add(_loseAll);
        // If no other outcome is left, this falls back to _loseAll.
        return holders.Count > 0 ? holders.Min() : _loseAll;
    }
    public decimal Low
    {
        get
        {
            var outcomes = _wins.Values.ToList();
            if (_unheldCanWin) outcomes.Add(_loseAll);
            // With no trades and no unheld winner counted, the low is 0.
            return outcomes.Count > 0 ? outcomes.Min() : 0m;
        }
    }
}
