/*
 * Shows the open orders held in the portfolio service's shared snapshot as rows, with a page
 * search over them. OnAttached subscribes to the service's Changed event, builds rows at once and
 * asks for a manual refresh when the snapshot holds no orders, while OnDetached unsubscribes.
 * Build turns every order into a row in _all, then Apply copies the rows matching Search into
 * Items, the bound collection. Market titles arrive later through Hydrate, and a cancelled order
 * is followed by a reload of the open orders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Notifications;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Services.Portfolio;
using GalmeLia.Stock.Stream;
using NLog;
using Avalonia.Controls.Notifications;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews;

public partial class OpenOrdersViewModel : ObservableObject
{
	private readonly IStockSession _session;
	private readonly SmartManager _smartManager;
	private readonly IMarketOpener _opener;
	private readonly ILogger _logger;
	private readonly INotificationShow? _view;
	private readonly IPortfolioService _portfolio;

	public ObservableCollection<OpenOrderRowViewModel> Items { get; } = [];
	/// <summary>
	/// Every built row, unfiltered; Items holds only the subset matching Search, so clearing the
	/// search restores all rows without reloading.
	/// </summary>
	private readonly List<OpenOrderRowViewModel> _all = [];

	[ObservableProperty] private bool _isLoading;
	[ObservableProperty] private bool _showSearch;
	[ObservableProperty] private string _search = string.Empty;

	/// <summary>
	/// This constructor leaves every service field unset, so the commands and attach methods rely
	/// on the other constructor.
	/// </summary>
	public OpenOrdersViewModel()
	{
	}

	public OpenOrdersViewModel(
		IStockSession session,
		SmartManager smartManager,
		IPortfolioService portfolio,
		IMarketOpener opener,
		ILogger logger,
		INotificationShow? view = null)
	{
		_session = session;
		_smartManager = smartManager;
		_portfolio = portfolio;
		_opener = opener;
		_logger = logger;
		_view = view;
	}

	// Rows are rebuilt once loading ends; the loading ring only follows a manual refresh.
	private void OnPortfolioChanged(object? sender, PortfolioChangedEventArgs e)
	{
		// Changes to other portfolio parts are ignored.
		if (e.Part != PortfolioPart.OpenOrders)
		{
			return;
		}

		if (e.Manual)
		{
			IsLoading = e.IsLoading;
		}

		// Errors from automatic refreshes end here silently; only manual ones are logged and
		// shown.
		if (e.Error is { } error)
		{
			if (e.Manual)
			{
				_logger.Error(error, "[OOV][OnPortfolioChanged] Failed to load open orders");
				_view?.Show(NotificationType.Error, Loc.T("Orders_LoadFailed_Title"), error.Message);
			}

			return;
		}

		if (!e.IsLoading)
		{
			Build();
		}
	}

	public bool IsEmpty
	{
		get
		{
			// While loading, the list is not reported empty even when Items has no rows;
			// OnIsLoadingChanged raises the change for this property.
			return !IsLoading && Items.Count == 0;
		}
	}

	partial void OnIsLoadingChanged(bool value)
	{
		OnPropertyChanged(nameof(IsEmpty));
	}

	partial void OnShowSearchChanged(bool value)
	{
		if (!value)
		{
			// Hiding the search clears the query, which through OnSearchChanged refills Items with
			// every row.
			Search = string.Empty;
		}
	}

	partial void OnSearchChanged(string value)
	{
		Apply();
	}

	// Page search — filters the loaded rows in place.
	private void Apply()
	{
		Items.Clear();
		// The query is trimmed, so "  ab " matches titles containing "ab", and a query of only
		// spaces matches every row.
		var query = Search.Trim();
		foreach (var row in _all.Where(row =>
			         query.Length == 0 || (row.Title ?? string.Empty).Contains(query, StringComparison.OrdinalIgnoreCase)))
		{
			Items.Add(row);
		}

		OnPropertyChanged(nameof(IsEmpty));
	}

	public Task OnAttached()
	{
		// Removing before adding keeps a single subscription when OnAttached runs again without
		// OnDetached.
		_portfolio.Changed -= OnPortfolioChanged;
		_portfolio.Changed += OnPortfolioChanged;
		Build();
		// Only an empty snapshot triggers a fetch; a non-empty one is shown as it is.
		return _portfolio.OpenOrders.Count == 0
			? _portfolio.RefreshAsync(PortfolioPart.OpenOrders, manual: true)
			: Task.CompletedTask;
	}

	public void OnDetached()
	{
		_portfolio.Changed -= OnPortfolioChanged;
	}

	[RelayCommand]
	private Task Reload()
	{
		return _portfolio.RefreshAsync(PortfolioPart.OpenOrders, manual: true);
	}

	// Publish rows from the shared snapshot; the title/outcome come from the resolved market.
	private void Build()
	{
		_all.Clear();
		foreach (var order in _portfolio.OpenOrders)
		{
			var row = CreateRow(order);
			// The market id serves as the title until Hydrate replaces it.
			row.Title = order.MarketId;
			_all.Add(row);
			// Not awaited: each row is published with its market id as title, and its titles
			// change whenever that market's fetch completes.
			Hydrate(row);
		}

		Apply();
	}

	private OpenOrderRowViewModel CreateRow(StockOrderUpdate order)
	{
		DateTimeOffset? placedAt = null;
		if (order.PlacedAt is { } placedAtValue)
		{
			// PlacedAt is read as Unix milliseconds, so 0 becomes 1970-01-01T00:00Z.
			placedAt = DateTimeOffset.FromUnixTimeMilliseconds(placedAtValue);
		}

		return new OpenOrderRowViewModel
		{
			OrderId = order.OrderId,
			MarketId = order.MarketId,
			RunnerId = order.RunnerId,
			Side = order.Side,
			Price = order.Price,
			Size = order.Size,
			PlacedAt = placedAt
		};
	}

	private async Task Hydrate(OpenOrderRowViewModel row)
	{
		if (row.MarketId.Length == 0)
		{
			return;
		}

		Stock.Markets.StockMarket? mkt;
		try
		{
			mkt = await _opener.FetchAsync(row.MarketId);
		}
		catch (Exception e)
		{
			// After a failed fetch the row keeps its market id as title.
			_logger.Warn(e, $"[OOV][Hydrate] market {row.MarketId} not read");
			return;
		}

		if (mkt is null)
		{
			return;
		}

		// The event name is preferred, then the market name, then the market id.
		row.Title = mkt.Event.Name ?? mkt.Name ?? mkt.Id;
		// The market title is left empty when it equals the event name, so the same text is not
		// shown twice.
		row.MarketTitle = mkt.Name == mkt.Event.Name ? string.Empty : mkt.Name ?? string.Empty;

		var runnerId = row.RunnerId;
		if (runnerId is not null)
		{
			row.OutcomeTitle = mkt.Runner(runnerId)?.Title;
		}
	}

	public Task Open(OpenOrderRowViewModel row, bool ladder)
	{
		return _opener.OpenByIdAsync(row.MarketId, ladder, _view);
	}

	[RelayCommand]
	private async Task OpenMarket(OpenOrderRowViewModel? row)
	{
		if (row is null)
		{
			return;
		}

		// The market is always opened with ladder set to true.
		await Open(row, true);
	}

	[RelayCommand]
	private async Task Cancel(OpenOrderRowViewModel? row)
	{
		// Without a current session nothing is cancelled and no message is shown.
		if (row is null || _session.Current is null)
		{
			return;
		}

		try
		{
			await _smartManager.CancelAsync(row.OrderId);
			// Reload runs only after a successful cancel; a failure in either step is logged and
			// shown as the same cancel-failed notification.
			await Reload();
		}
		catch (Exception e)
		{
			_logger.Error(e, $"[OOV][Cancel] Failed to cancel order {row.OrderId}");
			_view?.Show(NotificationType.Error, Loc.T("Orders_CancelFailed_Title"), e.Message);
		}
	}
}
