/*
 * Trade history is shaped for display as events holding runners, and runners holding their
 * individual trades plus back, lay and net totals. Every price, size, fee and time arrives as
 * finished text with companion flags, so these classes do no formatting or arithmetic. Only the
 * runner is observable, so a view can toggle its expanded state.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public sealed class HistoryTradeViewModel
{
    public required bool IsBack { get; init; }
    public required bool IsMaker { get; init; }
    public required bool HasRole { get; init; }
    public required bool HasFee { get; init; }
    public required string TimeText { get; init; }
    public required string PriceText { get; init; }
    public required string SizeText { get; init; }
    public required string TypeText { get; init; }
    public required string FeeText { get; init; }
}

public sealed partial class HistoryRunnerViewModel : ObservableObject
{
    /// <summary>
    /// The generated IsExpanded property raises change notifications, so a bound view can expand or
    /// collapse this runner's trade list.
    /// </summary>
    [ObservableProperty] private bool _isExpanded;
    public required string MarketId { get; init; }
    public required string RunnerId { get; init; }
    public required string RunnerTitle { get; init; }
    public required string MarketTitle { get; init; }
    public required bool CanOpen { get; init; }

    /// <summary>
    /// Unlike the init-only members, this can be set after construction, but it raises no change
    /// notification.
    /// </summary>
    public bool IsFirst { get; set; }

    public required long LastAt { get; init; }
    public required IReadOnlyList<HistoryTradeViewModel> Trades { get; init; }

    public required string WinText { get; init; }
    public required bool WinUp { get; init; }
    public required string LoseText { get; init; }
    public required bool LoseUp { get; init; }

    public required bool HasBack { get; init; }
    public required string BackPriceText { get; init; }
    public required string BackSizeText { get; init; }
    public required string BackFeeText { get; init; }

    public required bool HasLay { get; init; }
    public required string LayPriceText { get; init; }
    public required string LaySizeText { get; init; }
    public required string LayFeeText { get; init; }

    public required bool IsLocked { get; init; }
    public required bool IsTotalBack { get; init; }
    public required string TotalPriceText { get; init; }
    public required string TotalSizeText { get; init; }
    public required bool TotalUp { get; init; }
    public required string TotalFeeText { get; init; }

    /// <summary>
    /// True only when neither IsLocked nor IsTotalBack is set. For example, IsLocked false and
    /// IsTotalBack false gives true, while IsLocked true gives false.
    /// </summary>
    public bool IsTotalLay => !IsLocked && !IsTotalBack;
    public int TradeCount => Trades.Count;
    /// <summary>
    /// Joins the two ids with a bar. For example, market "1.2" and runner "47" give "1.2|47".
    /// </summary>
    public string Key => MarketId + "|" + RunnerId;
}

public sealed class HistoryEventViewModel
{
    public required string Title { get; init; }
    public required string TimeText { get; init; }
    public required long LastAt { get; init; }
    public required IReadOnlyList<HistoryRunnerViewModel> Runners { get; init; }
}
