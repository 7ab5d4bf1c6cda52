using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels
{
    /// <summary>
    /// The tabbed ladder host of one event — one ticking `LadderViewModel` per market, with
    /// the selected tab hosted in the window.
    /// </summary>
    public partial class EventLadderViewModel : ObservableObject
    {
        /// <summary>
        /// Null on the blank-tab path, so OpenAsync never adds tabs there.
        /// </summary>
        private readonly Func<StockMarket, LadderViewModel>? _create;
        private readonly Func<StockMarket, LadderChartModel>? _createChart;
        private readonly Dictionary<string, LadderChartModel> _charts = new(StringComparer.Ordinal);

        [ObservableProperty]
        private LadderViewModel? _selected;

        [ObservableProperty]
        private bool _chartShown;

        /// <summary>
        /// The board itself; collapsed for a chart-only viewing mode.
        /// </summary>
        [ObservableProperty]
        private bool _boardShown = true;

        /// <summary>
        /// The live chart for the selected tab, attached only while the chart area is shown.
        /// </summary>
        [ObservableProperty]
        private LadderChartModel? _chart;

        /// <summary>
        /// The event id the tabs belong to.
        /// </summary>
        public string EventId { get; } = string.Empty;

        public string Title { get; } = string.Empty;

        public ObservableCollection<LadderViewModel> Tabs { get; } = [];

        /// <summary>
        /// The single blank tab of the no-event path.
        /// </summary>
        public EventLadderViewModel()
        {
            Tabs.Add(new LadderViewModel());
            // Setting the field directly skips OnSelectedChanged, so SyncChart does not run during
            // construction.
            _selected = Tabs[0];
        }

        public EventLadderViewModel(StockMarket market, Func<StockMarket, LadderViewModel> create,
            Func<StockMarket, LadderChartModel>? createChart)
        {
            _create = create;
            _createChart = createChart;
            EventId = market.Event.Id;
            Title = market.Event.Name ?? market.Name ?? market.Id;
        }

        public bool CanCloseTab => Tabs.Count > 1;

        private void SyncChart()
        {
            // The previous chart is only hidden here. It stays cached in _charts until its tab
            // closes.
            Chart?.Hide();
            if (!ChartShown || Selected == null || _createChart == null)
            {
                Chart = null;
                return;
            }

            // one chart per market, cached so switching tabs keeps it.
            if (!_charts.TryGetValue(Selected.MarketId, out var chart))
            {
                chart = _createChart(Selected.ShownMarket);
                _charts[Selected.MarketId] = chart;
            }

            chart.Show();
            Chart = chart;
        }

        private void DropChart(string marketId)
        {
            if (!_charts.Remove(marketId, out var chart))
            {
                return;
            }

            if (Chart == chart)
            {
                Chart = null;
            }

            chart.Dispose();
        }

        /// <summary>
        /// Selects the tab of a market, adding and opening one when it is not here yet.
        /// </summary>
        public async Task OpenAsync(StockMarket market, StockLadder? ladder = null)
        {
            // Opening a market that already has a tab just selects that tab. No duplicate is
            // created.
            var existing = Tabs.FirstOrDefault(t => t.MarketId == market.Id);
            if (existing != null)
            {
                Selected = existing;
                return;
            }
            if (_create == null)
            {
                return;
            }

            var tab = _create(market);
            // The supplied ladder, which may be null, is handed over before the tab enters Tabs or
            // becomes Selected.
            tab.Preload(ladder);
            Tabs.Add(tab);
            Selected = tab;
            // CanCloseTab is derived from Tabs.Count, so it is raised by hand after every add or
            // remove.
            OnPropertyChanged(nameof(CanCloseTab));
            await tab.OnAttached();
        }

        [RelayCommand]
        private void CloseTab(LadderViewModel? tab)
        {
            // The last tab is never closed. A tab that is not in Tabs is ignored.
            if (tab == null || Tabs.Count <= 1 || !Tabs.Remove(tab))
            {
                return;
            }

            tab.Close();
            // DropChart runs before Selected changes. It clears Chart first, so SyncChart does not
            // hide a disposed chart.
            DropChart(tab.MarketId);

            // Removal left at least one tab, so this finds a replacement whenever the selection
            // must move.
            if (Selected == tab || Selected == null)
            {
                Selected = Tabs.FirstOrDefault();
            }
            OnPropertyChanged(nameof(CanCloseTab));
        }

        /// <summary>
        /// Stops every tab's stream when the window closes.
        /// </summary>
        public void CloseAll()
        {
            // Chart is cleared before the cached charts are disposed, so the binding never holds a
            // disposed one.
            Chart = null;
            foreach (var chart in _charts.Values)
            {
                chart.Dispose();
            }
            _charts.Clear();

            foreach (var tab in Tabs)
            {
                tab.Close();
            }
        }

        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Review fires generated observable-property partial-method declarations.")]
        partial void OnSelectedChanged(LadderViewModel? value)
        {
            SyncChart();
        }

        [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Review fires generated observable-property partial-method declarations.")]
        partial void OnChartShownChanged(bool value)
        {
            SyncChart();
        }
    }
}
