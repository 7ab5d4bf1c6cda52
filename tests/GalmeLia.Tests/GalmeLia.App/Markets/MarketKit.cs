using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Managers.Orders;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Stakes;
using GalmeLia.App.Windows.LadderWindows.LadderViews.ViewModels;
using GalmeLia.Stock;
using GalmeLia.Stock.Markets;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Markets;

/// <summary>
/// The program's own services (App.Services) logged in to a venue stand-in (stubs/standin) the way the
/// connection window does it: login, activate, and the trading session's Smart Order manager started.
/// </summary>
internal static class MarketKit
{
    public static T Get<T>() where T : notnull => AppHost.Services.GetRequiredService<T>();

    public static CancellationToken Ct => TestContext.Current.CancellationToken;

    /// <summary>Logs in to the venue and makes it the session's current one.</summary>
    public static async Task<IStockSession> LoginAsync(StockType type, string appId, string apiKey, string walletId)
    {
        var session = Get<IStockSession>();
        var stock = await session.LoginAsync(type, appId, apiKey, walletId);
        Assert.NotNull(stock);
        Assert.True(session.Activate(type));
        var smart = Get<SmartManager>();
        smart.Stop();
        smart.Start(stock, session.Markets);
        return session;
    }

    /// <summary>The BetDEX stand-in's account (stubs/StandIn/BetDex/seed.json).</summary>
    public static Task<IStockSession> BetDexAsync() => LoginAsync(StockType.BetDex, "standin-app", "standin-api-key", "w-standin");

    /// <summary>Orders an earlier run left working on the venue are cancelled, so each test starts flat.</summary>
    public static async Task CancelOpenOrdersAsync(IStockSession session)
    {
        foreach (var order in await session.Current!.GetOpenOrdersAsync(Ct))
            await session.Current.CancelOrderAsync(order.OrderId, Ct);
    }

    /// <summary>Stake presets and default stake of a venue, as the settings window saves them.</summary>
    public static void Stakes(StockType type, decimal stake, params decimal[] presets)
    {
        var settings = Get<ISettingManager>();
        settings.Settings.Stakes.Stocks[type] = new StakeOption { DefaultStake = stake, Presets = [.. presets] };
        settings.Settings.Ladder.OneClick = false;
        settings.Save(AppSettingType.Stakes);
    }

    public static async Task<StockMarket> MarketAsync(IStockSession session, string marketId) =>
        await session.Markets!.GetMarketAsync(marketId, Ct) ?? throw new InvalidOperationException("no market " + marketId);

    /// <summary>A cell of the ladder ("Back", "Lay" or "Green") at a price, its row scrolled into view.</summary>
    public static Control Cell(Window window, RunnerLadderColumn column, decimal price, string cell)
    {
        var table = window.GetVisualDescendants().OfType<TableView>().First(t => t.DataContext == column);
        table.ScrollIntoView(column.ByPrice[price]);
        window.UpdateLayout();
        return table.GetVisualDescendants().OfType<Border>().First(b => b.Tag as string == cell && b.DataContext == column.ByPrice[price]);
    }

    /// <summary>
    /// A point on the control (its middle unless given), once the frame drawn shows the control there: the
    /// window's input hit-tests the frame last drawn, so frames are drawn until a press there would reach it.
    /// </summary>
    public static async Task<Point> PointAsync(TopLevel window, Func<Control> find, Point? within = null)
    {
        var at = default(Point);
        Control? control = null;
        Visual? hit = null;
        await Until(() =>
        {
            AvaloniaHeadlessPlatform.ForceRenderTimerTick();
            control = find();
            at = control.TranslatePoint(within ?? new Point(control.Bounds.Width / 2, control.Bounds.Height / 2), window)!.Value;
            hit = window.InputHitTest(at) as Visual;
            return hit is not null && (hit == control || control.IsVisualAncestorOf(hit));
        }, "the pointer over the control", () => $"{hit} at {at}, window {window.Bounds}, control {control?.Bounds} visible {control?.IsEffectivelyVisible}");
        return at;
    }

    /// <summary>A left press and release at the point, through the window's input.</summary>
    public static void Click(TopLevel window, Point at)
    {
        window.MouseDown(at, MouseButton.Left);
        window.MouseUp(at, MouseButton.Left);
    }

    /// <summary>The arrow of a box that runs the command.</summary>
    public static RepeatButton Spin(Window window, ICommand command) =>
        window.GetVisualDescendants().OfType<RepeatButton>().Single(b => b.Command == command);

    /// <summary>A click into the box, its text selected and the text typed over it.</summary>
    public static async Task TypeAsync(Window window, TextBox box, string text)
    {
        Click(window, await PointAsync(window, () => box));
        window.KeyPress(Key.A, RawInputModifiers.Control, PhysicalKey.A, "a");
        window.KeyTextInput(text);
    }

    /// <summary>Runs the UI until the condition holds, or fails after 20 seconds.</summary>
    public static async Task Until(Func<bool> condition, string what, Func<string>? state = null)
    {
        for (var end = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < end;)
        {
            Dispatcher.UIThread.RunJobs();
            if (condition())
                return;
            await Task.Delay(50, Ct);
        }

        Assert.Fail("timed out waiting for " + what + (state is null ? string.Empty : ": " + state()));
    }
}
