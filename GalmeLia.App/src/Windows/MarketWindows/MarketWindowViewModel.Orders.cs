using Avalonia.Controls.Notifications;
using GalmeLia.App.Localization;
using GalmeLia.App.Views.TradeViews;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;

namespace GalmeLia.App.Windows.MarketWindows;

public abstract partial class MarketWindowViewModel
{
    /// <summary>
    /// Moves a working order: cancels it and sends what was unmatched again at the new price,
    /// side and size (each kept when null). Sets <see cref="LastPlacedOrderId"/> to the new order.
    /// </summary>
    public async Task<bool> ReplaceOrderAsync(string runnerId, string orderId, decimal newPrice, StockSide? newSide, decimal? newSize)
    {
        // _moving covers only the cancel step, so overlapping moves of one window are refused.
        if (_stock is null || _moving)
        {
            return false;
        }

        var order = WorkingOrder(runnerId, orderId);
        if (order is null)
        {
            _logger?.Debug($"[MWV][ReplaceOrderAsync] {orderId} skipped: not working");
            return false;
        }

        var side = newSide ?? order.Side;
        // Without a new size only the unmatched rest is sent again: 10 with 4 matched comes back as 6.
        var size = newSize ?? order.Size - order.Matched;
        var price = SnapToStockTick(newPrice, side);
        if (price <= 1 || (price == order.Price && side == order.Side && size == order.Size - order.Matched))
        {
            return false;
        }

        var title = Outcomes.FirstOrDefault(o => o.Id == runnerId)?.Title ?? runnerId;
        _moving = true;
        try
        {
            var cancelled = await _smartManager!.CancelAsync(orderId);
            // A refused cancel, or an order that matched meanwhile, is not placed again. A venue
            // that answers a cancel without the order's state leaves it to its stream.
            if (cancelled.Reason is not null || cancelled.Order is { Status: not StockOrderStatus.Cancelled })
            {
                _view?.Show(NotificationType.Warning, Loc.T("Order_MoveFailed_Title"), Loc.T("Order_MoveFailed_Body"));
                return false;
            }
        }
        catch (Exception e)
        {
            _logger?.Error(e, "[MWV][ReplaceOrderAsync] Failed to cancel order " + orderId + " while moving it");
            _view?.Show(NotificationType.Error, "Move failed", e.Message);
            return false;
        }
        finally
        {
            _moving = false;
        }

        var outcome = await SendOrderAsync(runnerId, title, side, price, size, keepInPlay: false);
        if (outcome == SendOutcome.Rejected)
        {
            _view?.Show(NotificationType.Warning, Loc.T("Order_NotMoved_Title"), Loc.T("Order_NotMoved_Body"));
        }

        return outcome == SendOutcome.Placed;
    }

    /// <summary>The trade card of one of this window's fills.</summary>
    public TradeViewModel TradeView(StockRunner runner, StockTrade trade) =>
        new()
        {
            TradeId = trade.TradeId,
            OrderId = trade.OrderId,
            RunnerId = runner.Id,
            OutcomeTitle = runner.Title ?? runner.Id,
            Side = trade.Side,
            Price = trade.Price,
            Size = trade.Size,
            Fee = trade.Fee ?? 0m,
            FeeKnown = trade.Fee is not null,
            IsMaker = trade.IsMaker,
            MatchedAt = DateTimeOffset.FromUnixTimeMilliseconds(trade.MatchedAt),
        };
}
