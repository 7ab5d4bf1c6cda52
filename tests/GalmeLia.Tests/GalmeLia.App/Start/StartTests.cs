/*
 * Drives full application starts in a headless Avalonia session through StartRun, checking the
 * terms gate, the connection window, saved settings, telemetry delivery and the update check. Each
 * run opens the connection window and then waits for the terms view model. Accepting lets
 * run.Started finish with the app kept open until its last window closes, while declining shuts it
 * down. Settings, the terms revision and telemetry batches are written under the run's home
 * folder, so a second StartRun given the same home sees what the first one saved. Tests that
 * change the remote update feed or the telemetry outage put it back in a finally block.
 */
using System.Net.Http.Json;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless.XUnit;
using Avalonia.Styling;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.Api;
using GalmeLia.App.Hosting;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.General;
using GalmeLia.App.Telemetry;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews;
using GalmeLia.App.Windows.TermsWindows;
using GalmeLia.App.Windows.UpdateWindows;
using GalmeLia.Stock;
using Xunit;

namespace GalmeLia.Tests.Start;

/// <summary>
/// Shares an xUnit collection with the update feed tests so they never run in parallel, since both
/// change the same remote feed.
/// </summary>
[Collection(nameof(StartCollection))]
public class StartTests
{
    /// <summary>
    /// Name of the stock tab radio button for each stock type. The first test looks up every
    /// StockCatalog.Available entry here, so a stock missing from this map throws
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<StockType, string> Tabs = new()
    {
        [StockType.Betfair] = "BetfairTab", [StockType.Polymarket] = "PolymarketTab",
        [StockType.BetSx] = "BetSxTab", [StockType.BetDex] = "BetDexTab",
    };

    [AvaloniaFact]
    public async Task Terms_from_the_stand_in_then_accept_opens_the_connection_window_and_the_next_start_passes_by_the_saved_revision()
    {
        // Reads the terms JSON directly so its text and revision can be compared with what the
        // window shows and what gets saved.
        var served = await StartRun.GetJsonAsync("https://terms.example/api/v1/terms");
        // Kept outside the using block so the second run below can reopen the same home folder.
        string home;
        using (var run = new StartRun())
        {
            home = run.Home;
            var connection = run.Start();
            var terms = await run.TermsAsync(connection);
            Assert.Equal((string)served["text"]!, terms.Text);
            // Start cannot finish while the terms window is still waiting for an answer.
            Assert.False(run.Started!.IsCompleted);

            terms.ReachedEnd = true;
            terms.Accepted = true;
            terms.AcceptCommand.Execute(null);
            await run.Started;

            // After acceptance the app stays alive until its last window closes, unlike the
            // decline path, which switches to explicit shutdown.
            Assert.Equal(ShutdownMode.OnLastWindowClose, run.Desktop.ShutdownMode);
            Assert.False(run.Desktop.ShutDown);
            Assert.True(connection.IsVisible);
            Assert.Empty(connection.OwnedWindows.OfType<TermsWindow>());
            // Pins the available stocks at four, so the loop below checks four visible tabs.
            Assert.Equal(4, StockCatalog.Available.Count);
            var tabs = connection.GetVisualDescendants().OfType<RadioButton>().Where(r => r.GroupName == "Stock").ToList();
            foreach (var venue in StockCatalog.Available)
                Assert.True(tabs.Single(t => t.Name == Tabs[venue]).IsVisible, venue.ToString());
            // The accepted revision is written to the terms settings file, which is what lets the
            // second start skip the window.
            Assert.Contains((string)served["revision"]!, File.ReadAllText(run.SettingsFile("terms")));

            // The feed offers the running version: the status says so and no update window opens.
            var model = (ConnectionViewModel)connection.GetVisualDescendants().OfType<ConnectionView>().Single().DataContext!;
            // The status is filled in asynchronously after start, so the test waits for it rather
            // than reading it once.
            await StartRun.Until(() => model.VersionStatus == "You are on the latest version");
            Assert.Empty(connection.OwnedWindows);
        }

        // Same home as above: the saved revision matches, so Started must complete within 30
        // seconds without any terms window.
        using (var again = new StartRun(home))
        {
            var connection = again.Start();
            await again.Started!.WaitAsync(TimeSpan.FromSeconds(30), TestContext.Current.CancellationToken);
            Assert.Empty(connection.OwnedWindows.OfType<TermsWindow>());
            Assert.Equal(ShutdownMode.OnLastWindowClose, again.Desktop.ShutdownMode);
        }
    }

    [AvaloniaFact]
    public async Task Declining_the_terms_ends_the_program()
    {
        using var run = new StartRun();
        var terms = await run.TermsAsync(run.Start());

        terms.DeclineCommand.Execute(null);
        await StartRun.Until(() => run.Started!.IsCompleted);

        // Declining asks for an explicit shutdown, the lifetime's Ready task never completes, and
        // no terms file is written.
        Assert.True(run.Desktop.ShutDown);
        Assert.Equal(ShutdownMode.OnExplicitShutdown, run.Desktop.ShutdownMode);
        Assert.False(run.Services.GetRequiredService<AppLifetime>().Ready.IsCompleted);
        Assert.False(File.Exists(run.SettingsFile("terms")));
    }

    [AvaloniaFact]
    public async Task Theme_and_language_picked_on_the_connection_window_are_kept_in_the_settings_files()
    {
        using var run = new StartRun();
        var connection = run.Start();
        (await run.TermsAsync(connection)).DeclineCommand.Execute(null);
        // Declining only closes the terms window; the connection window is still used below, and
        // the finally block restores the shared state.
        try
        {
            // The first ToggleSwitch on the window is the theme switch; flipping it works from
            // whichever theme is current.
            var theme = connection.GetVisualDescendants().OfType<ToggleSwitch>().First();
            var flags = connection.GetVisualDescendants().OfType<RadioButton>().Where(r => r.GroupName == "Language").ToList();

            theme.IsChecked = !theme.IsChecked;
            // The third language radio button, which the assertions below expect to select
            // Italian.
            flags[2].IsChecked = true;

            var expected = theme.IsChecked == true ? AppTheme.Dark : AppTheme.Light;
            Assert.Equal(expected == AppTheme.Dark ? ThemeVariant.Dark : ThemeVariant.Light, Application.Current!.RequestedThemeVariant);
            Assert.Equal(AppLanguage.Italian, Loc.Instance.Language);
            // A new SettingManager reads the files back, so this checks the saved values and not
            // only the ones held in memory.
            var saved = new SettingManager().Settings.General;
            Assert.Equal(expected, saved.Theme);
            Assert.Equal(AppLanguage.Italian, saved.Language);
            Assert.Contains("\"Italian\"", File.ReadAllText(run.SettingsFile("general")));
        }
        finally
        {
            // Loc.Instance and Application.Current are shared by every test in the process, so
            // language and theme are put back to English and Dark.
            Loc.Instance.Language = AppLanguage.English;
            Application.Current!.RequestedThemeVariant = ThemeVariant.Dark;
        }
    }

    [AvaloniaFact]
    public void Settings_saved_under_a_fresh_home_without_its_config_folder_are_read_back()
    {
        // The run's home is a .config path inside a new temporary folder, and that path does not
        // exist yet, so saving has to create it before writing.
        var home = Directory.CreateTempSubdirectory("galmelia-home-").FullName;
        using var run = new StartRun(Path.Combine(home, ".config"));
        var manager = run.Services.GetRequiredService<ISettingManager>();

        manager.Settings.General.Language = AppLanguage.Italian;
        manager.Save(AppSettingType.General);

        Assert.True(File.Exists(run.SettingsFile("general")));
        // A separate SettingManager must find the same file to read Italian back.
        Assert.Equal(AppLanguage.Italian, new SettingManager().Settings.General.Language);
    }

    [AvaloniaFact]
    public async Task The_start_event_reaches_the_stand_in_and_a_refused_batch_is_sent_by_a_later_flush()
    {
        using var run = new StartRun();
        run.Start();
        var telemetry = run.Services.GetRequiredService<ITelemetry>();
        // Asks the receiver for the events it got for this run's install id.
        var received = $"https://telemetry.example/standin/received?install={telemetry.Install}";
        // Polls up to 100 times with a 100 ms pause, letting pending work run through Until on
        // each pass, until a start event is listed.
        for (var tries = 0; !(await KindsAsync(received)).Contains("start"); tries++)
        {
            Assert.True(tries < 100, "the start event did not arrive");
            await StartRun.Until(() => true);
            await Task.Delay(100, TestContext.Current.CancellationToken);
        }

        var ct = TestContext.Current.CancellationToken;
        // For the next 60 seconds the receiver refuses batches, so the flush below does not
        // deliver the login event.
        await StartRun.Http.PostAsync("https://telemetry.example/standin/outage?seconds=60", null, ct);
        try
        {
            telemetry.Track(TelemetryKind.Login);
            await telemetry.FlushAsync(TimeSpan.FromSeconds(10));
            Assert.DoesNotContain("login", await KindsAsync(received));
        }
        finally
        {
            // Ends the outage even if an assertion fails, so later flushes and tests are not
            // refused.
            await StartRun.Http.PostAsync("https://telemetry.example/standin/outage?seconds=0", null, ct);
        }

        // Nothing new is queued: this flush sends the batch kept on disk.
        await telemetry.FlushAsync(TimeSpan.FromSeconds(10));
        Assert.Contains("login", await KindsAsync(received));
    }

    [AvaloniaFact]
    public async Task A_newer_version_in_the_feed_opens_the_update_window_once_the_terms_are_accepted()
    {
        var ct = TestContext.Current.CancellationToken;
        // Publishes a feed whose latest version, 9.9.9, is above the running one, so the check
        // reports an update.
        await StartRun.Http.PostAsync("https://updates.example/standin/feed?latest=9.9.9&minimum=1.0.0", null, ct);
        try
        {
            using var run = new StartRun();
            var connection = run.Start();
            var terms = await run.TermsAsync(connection);
            // No update window may open before the terms are answered.
            Assert.Empty(connection.OwnedWindows.OfType<UpdateWindow>());

            // Only Accepted is set here, without ReachedEnd, and the test still expects the accept
            // to take effect.
            terms.Accepted = true;
            terms.AcceptCommand.Execute(null);

            await StartRun.Until(() => connection.OwnedWindows.OfType<UpdateWindow>().Any());
            var model = (ConnectionViewModel)connection.GetVisualDescendants().OfType<ConnectionView>().Single().DataContext!;
            Assert.Equal("Update available: 9.9.9", model.VersionStatus);
            connection.OwnedWindows.OfType<UpdateWindow>().Single().Close();
        }
        finally
        {
            // Puts the feed back to 1.0.0 for both latest and minimum, even when an assertion
            // fails, since the feed is shared by later tests.
            await StartRun.Http.PostAsync("https://updates.example/standin/feed?latest=1.0.0&minimum=1.0.0", null, ct);
        }
    }

    /// <summary>
    /// Flattens every batch the receiver reports into one list of event kind names, in the order
    /// returned.
    /// </summary>
    private static async Task<List<string>> KindsAsync(string url) =>
        (await StartRun.GetJsonAsync(url)).AsArray()
            .SelectMany(b => b!["events"]!.AsArray()).Select(e => (string)e!["kind"]!).ToList();
}
