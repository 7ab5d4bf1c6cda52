using System.Security.Cryptography;
using Avalonia.Headless.XUnit;
using GalmeLia.App.Automation;
using GalmeLia.App.Localization;
using GalmeLia.App.Windows.TennisWindows;
using GalmeLia.Engine.Actions;
using GalmeLia.Stock;
using GalmeLia.Stock.Orders;
using Xunit;
using static GalmeLia.Tests.Markets.MarketKit;

namespace GalmeLia.Tests.Markets;

/// <summary>
/// The tennis window on the Polymarket stand-in's live "ATP: Sinner vs Alcaraz", linked to the cloud
/// stand-in's live Betfair match of the same players.
/// </summary>
[Collection("Markets")]
public sealed class TennisWindowTests
{
    private const string SinnerAlcaraz = "0xc1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1c1";

    [AvaloniaFact]
    public async Task Tennis_window_follows_score_chart_points_and_trades_and_runs_the_bot()
    {
        Stakes(StockType.Polymarket, 5m, 5m);
        // A fresh wallet: the Polymarket stand-in opens every new account with a balance.
        var session = await LoginAsync(StockType.Polymarket, string.Empty, "0x" + Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32)), string.Empty);
        var automation = Get<IAutomationService>();
        await Until(() => automation.Host is not null, "the engine");
        var market = await MarketAsync(session, SinnerAlcaraz);
        var window = new TennisWindow(market);
        window.Show();
        var tennis = (TennisWindowViewModel)window.DataContext!;
        try
        {
            // The Betfair match is found by the players' names; its score fills the board, chart and points.
            await Until(() => tennis.Betfair.Linked is not null, "the Betfair link", () => tennis.Betfair.Status);
            await Until(() => tennis.Board.HasScore && tennis.Chart?.Scores.Count > 0 && tennis.Points.Rows.Count > 0,
                "the score on the board, the chart and the points");
            Assert.Equal("Betfair", tennis.ScoreSource);

            // A back on the favourite at the best lay price takes it at once: it is in the runner's trades
            // and the market's traded volume.
            var column = tennis.SelectedColumn!;
            await Until(() => market.Runner(column.RunnerId)!.Book.BestLay is not null, "the favourite's book");
            var price = market.Runner(column.RunnerId)!.Book.BestLay!.Value;
            var traded = column.TotalTraded;
            column.OneClick = true;
            column.BackAtCommand.Execute(column.ByPrice[price]);
            await Until(() => column.Trades.Any(t => t.Side == StockSide.Back), "the trade");
            await Until(() => column.TotalTraded > traded, "the traded volume");

            // The bot starts with its settings (any server, spread and edge: it enters on the next point), places
            // an order and stops: the status line says so, and the Orders panel has one row per bot order with the
            // engine's last status for it.
            tennis.BotSetting.Size = 5m;
            tennis.BotSetting.ServeOnly = false;
            tennis.BotSetting.MinEdgeTicks = -100;
            tennis.BotSetting.MaxSpreadTicks = 100;
            await tennis.StartBotCommand.ExecuteAsync(null);
            Assert.True(tennis.BotRunning, tennis.BotStatus);
            await Until(() => tennis.Log.Orders.Any(o => o.BetId is not null), "the bot's order");
            await tennis.StopBotCommand.ExecuteAsync(null);
            await Until(() => !tennis.BotRunning && tennis.BotStatus.StartsWith(Loc.T("Bot_Status_Cancelled")), "the stopped bot", () => tennis.BotStatus);
            string Rows() => string.Join(", ", tennis.Log.Orders.Where(o => o.OrderId.StartsWith("bot:", StringComparison.Ordinal)).Select(o => o.Status).Order());
            string Last() => string.Join(", ", automation.Journal.Snapshot().Where(e => e.Kind == EngineJournalKind.Order)
                .GroupBy(e => e.ExecutorId).Select(g => g.Last().Status).Order());
            await Until(() => Rows() == Last(), "one row per bot order with its last status", () => Rows() + " / " + Last());
        }
        finally
        {
            window.Close();
        }
    }
}
