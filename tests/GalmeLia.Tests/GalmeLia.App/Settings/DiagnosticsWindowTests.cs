/*
 * Feeds the diagnostics sources directly and opens their windows headless: the REST calls, socket
 * event and connect attempt recorded through ApiMeter must show in the statistics window's rows,
 * and an exception logged through NLog after LogSetup.Apply must show in the exceptions window
 * until cleared.
 */
using Avalonia.Headless.XUnit;
using GalmeLia.App.Diagnostics;
using GalmeLia.App.Logging;
using GalmeLia.App.Windows.DiagnosticsWindows;
using GalmeLia.Net.Diagnostics;
using Xunit;

namespace GalmeLia.Tests.SettingsWindows;

public class DiagnosticsWindowTests
{
    [AvaloniaFact]
    public void Api_statistics_show_the_rest_and_socket_counts()
    {
        ApiMeter.RecordRest("Stats test", "GET", "/markets", RestOutcome.Ok, 12);
        ApiMeter.RecordRest("Stats test", "GET", "/markets", RestOutcome.HttpError, 30);
        ApiMeter.RecordSocketEvent("Stats test", "market", "book");
        ApiMeter.Link("Stats test socket").ConnectAttempt();

        var window = new ApiStatsWindow();
        window.Show();
        var vm = Assert.IsType<ApiStatsViewModel>(window.DataContext);

        // ApiMeter is static and may hold counts from other tests, so rows are picked by the API
        // name; both calls share method and path and fold into one row: Total 2, Errors 1 from the
        // HttpError outcome, MaxMs 30 as the larger of 12 and 30.
        var rest = Assert.Single(vm.RestStats, r => r.Api == "Stats test");
        Assert.Equal("GET /markets", rest.QueryName);
        Assert.Equal(2, rest.Total);
        Assert.Equal(1, rest.Errors);
        Assert.Equal(30, rest.MaxMs);
        Assert.Equal(1, Assert.Single(vm.SocketStats, s => s.Stock == "Stats test").Total);
        Assert.Equal(1, Assert.Single(vm.SocketLinks, l => l.Socket == "Stats test socket").Tries);
        window.Close();
    }

    [AvaloniaFact]
    public void A_logged_exception_shows_in_the_list_until_cleared()
    {
        LogSetup.Apply(false);
        NLog.LogManager.GetLogger("Test").Error(new InvalidOperationException("exceptions window test"), "[EXT][Run] It failed.");

        var window = new ExceptionsWindow();
        window.Show();
        var vm = Assert.IsType<ExceptionsViewModel>(window.DataContext);
        var entry = Assert.Single(vm.Exceptions, e => e.Details.Contains("exceptions window test"));
        Assert.Equal("EXT", entry.Source);
        Assert.False(ExceptionFeed.Instance.HasUnseen);

        vm.ClearExceptionsCommand.Execute(null);
        Assert.DoesNotContain(vm.Exceptions, e => e.Details.Contains("exceptions window test"));
        window.Close();
    }
}
