/*
 * Checks the link banner of the main window. It stays hidden while the venue's stream is
 * connected, shows when the link drops, and hides once the link is back. The first test breaks the
 * link by restarting the servers with a script found through Repo, so it runs only as root. The
 * second counts book snapshots on a Polymarket market and expects the banner to be gone after the
 * first one.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using GalmeLia.App.Views.LinkViews;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;
using GalmeLia.App.Services.Markets;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.Tests.PolyStock;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Main;

[Collection(nameof(MainCollection))]
public class LinkBannerTests
{
    /// <summary>
    /// CallerFilePath supplies this source file's path; four directories up from its folder is
    /// taken as the repository root. The root is found this way regardless of the working
    /// directory.
    /// </summary>
    private static string Repo([CallerFilePath] string here = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(here)!, "../../../.."));

    [AvaloniaFact]
    public async Task The_banner_shows_while_the_venue_link_is_down_and_goes_when_it_is_back()
    {
        Assert.SkipUnless(Environment.UserName == "root", "restarting the stand-ins needs root");
        var card = ConnectTests.Card<BetDexView>("BetDexTab");
        var vm = Assert.IsType<BetDexViewModel>(card.DataContext);
        card.Find<TextBox>(t => t.Name == "AppIdBox").Text = "standin-app";
        card.Find<TextBox>(t => t.Name == "WalletIdBox").Text = "w-standin";
        card.Find<TextBox>(t => t.Name == "ApiKeyBox").Text = "standin-api-key";
        await vm.LoginCommand.ExecuteAsync(null);
        await Ui.Until(() => Ui.Main is not null);
        var main = Ui.Main!;
        // An open market keeps the venue's stream open; its link is the one the banner watches.
        Assert.True(await AppHost.Services.GetRequiredService<IMarketOpener>().OpenByIdAsync("mk-tennis-1", ladder: true));
        var banner = main.Find<LinkBanner>().Find<Border>(b => b.Name == "Root");
        // The banner must be hidden before the link is broken, so its later showing comes from the
        // restart.
        await Ui.Until(() => !banner.IsVisible);

        // Restarting the stand-ins drops every connection to them, as a venue outage does.
        using var restart = Process.Start(new ProcessStartInfo("bash", $"{Repo()}/stubs/standin") { RedirectStandardOutput = true })!;
        var seen = false;
        // seen |= latches true once the banner has shown, even if it hides again before the script
        // exits. The wait ends only when it has been seen and the script has exited.
        await Ui.Until(() => (seen |= banner.IsVisible) && restart.HasExited, 120);
        Assert.True(seen);
        // The restart script must exit with code 0.
        Assert.Equal(0, restart.ExitCode);
        // After the restart, the banner must hide again once the link recovers.
        await Ui.Until(() => !banner.IsVisible, 60);
        Ui.NoBindingErrors();
        Ui.Leave();
    }

    [AvaloniaFact]
    public async Task The_banner_goes_once_the_Polymarket_market_stream_is_up()
    {
        var main = await Ui.PolymarketMain();
        var books = 0;
        // Interlocked.Increment is used because PriceUpdated may fire on another thread while
        // Ui.Until reads the count.
        AppHost.Services.GetRequiredService<IStockSession>().Current!.PriceUpdated += u => { if (u.IsSnapshot) Interlocked.Increment(ref books); };
        Assert.True(await AppHost.Services.GetRequiredService<IMarketOpener>().OpenByIdAsync(PolyKit.Arsenal, ladder: true));
        // A book over the market socket means the socket is connected: the banner has gone.
        await Ui.Until(() => books > 0);
        Assert.False(main.Find<LinkBanner>().Find<Border>(b => b.Name == "Root").IsVisible);
        Ui.Leave();
    }
}
