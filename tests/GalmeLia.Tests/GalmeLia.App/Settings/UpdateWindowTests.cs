/*
 * Opens the update window over an UpdateInfo and finds its Later button by the bound command. One
 * test raises the update feed's latest version with an HTTP post, checks the service reports it,
 * tries an install and postpones; the other builds an unsupported version directly and checks it
 * cannot be postponed and forces exit.
 */
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Localization;
using GalmeLia.App.Updates;
using GalmeLia.App.Windows.UpdateWindows;
using GalmeLia.App.Windows.UpdateWindows.UpdateViews;
using Xunit;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.SettingsWindows;

public class UpdateWindowTests
{
    private static IUpdateService Updates => AppHost.Services.GetRequiredService<IUpdateService>();

    private static (UpdateWindow, UpdateViewModel, Button later) Open(UpdateInfo info)
    {
        var window = new UpdateWindow(info, Updates);
        window.Show();
        var vm = Assert.IsType<UpdateViewModel>(window.DataContext);
        var later = window.GetVisualDescendants().OfType<Button>().Single(b => b.Command == vm.LaterCommand);
        return (window, vm, later);
    }

    [AvaloniaFact]
    public async Task The_feed_offers_a_newer_version_that_can_be_postponed()
    {
        var ct = TestContext.Current.CancellationToken;
        using var http = new HttpClient();
        // The minimum stays at 1.0.0, so the newer version is offered as optional and Later stays
        // available.
        await http.PostAsync("https://updates.example/standin/feed?latest=9.0.0&minimum=1.0.0", null, ct);
        try
        {
            var info = await Updates.CheckAsync(ct);
            Assert.NotNull(info);
            var (window, vm, later) = Open(info);
            Assert.Equal(Loc.T("Update_Available", "9.0.0"), vm.Version);

            // the package downloads and passes its hash; this machine's platform has no update path, and the window says so
            await vm.InstallCommand.ExecuteAsync(null);
            Assert.Contains("No update path on this OS.", vm.Status);

            Assert.True(later.IsVisible);
            vm.LaterCommand.Execute(null);
            Assert.False(window.IsVisible);
            Assert.False(window.MustExit);
        }
        finally
        {
            // The feed goes back to latest 1.0.0 in finally so later tests see no newer version,
            // even when an assertion fails.
            await http.PostAsync("https://updates.example/standin/feed?latest=1.0.0&minimum=1.0.0", null, ct);
        }
    }

    [AvaloniaFact]
    public void A_mandatory_update_cannot_be_postponed()
    {
        // Supported = false makes the update mandatory: the Later button is hidden and MustExit is
        // set.
        var (window, vm, later) = Open(new UpdateInfo { Version = "99.0.0", Supported = false });
        Assert.Equal(Loc.T("Update_Required", "99.0.0"), vm.Version);
        Assert.False(later.IsVisible);
        Assert.True(window.MustExit);
        window.Close();
    }
}
