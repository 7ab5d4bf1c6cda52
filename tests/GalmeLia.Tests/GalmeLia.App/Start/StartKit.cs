using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Threading;
using Xunit;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Hosting;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Windows.ConnectionWindows;
using GalmeLia.App.Windows.TermsWindows;
using GalmeLia.App.Windows.TermsWindows.TermsViews;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Start;

/// <summary>The start tests change the program's services and settings folder, so they run alone.</summary>
[CollectionDefinition(nameof(StartCollection), DisableParallelization = true)]
public sealed class StartCollection;

/// <summary>
/// One start of the program as Program → App → AppServices → AppLifetime makes it, with its settings in a
/// folder of its own (XDG_CONFIG_HOME) and a desktop lifetime that records what the start asks of it.
/// Disposing closes its windows and gives the shared services back.
/// </summary>
internal sealed class StartRun : IDisposable
{
    public static readonly HttpClient Http = new();

    private readonly IServiceProvider _previous = AppHost.Services;
    private readonly string? _previousHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

    public StartRun(string? home = null)
    {
        Home = home ?? Directory.CreateTempSubdirectory("galmelia-start-").FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        Services = new AppServices().Build();
        AppHost.Services = Services;
    }

    public string Home { get; }
    public IServiceProvider Services { get; }
    public FakeDesktop Desktop { get; } = FakeDesktop.Create();
    public Task? Started { get; private set; }

    public string SettingsFile(string section) => Path.Combine(Home, "GalmeLia.App", "settings", section + ".json");

    /// <summary>Starts the program; the terms gate is then up or already passed.</summary>
    public ConnectionWindow Start()
    {
        Started = Services.GetRequiredService<AppLifetime>().StartAsync(Desktop.Lifetime);
        Dispatcher.UIThread.RunJobs();
        return (ConnectionWindow)Desktop.MainWindow!;
    }

    /// <summary>The terms window over the connection window once its terms are shown.</summary>
    public async Task<TermsViewModel> TermsAsync(ConnectionWindow connection)
    {
        await Until(() => connection.OwnedWindows.OfType<TermsWindow>().FirstOrDefault()?.DataContext is TermsViewModel { Busy: false, Text.Length: > 0 });
        return (TermsViewModel)connection.OwnedWindows.OfType<TermsWindow>().First().DataContext!;
    }

    public static async Task Until(Func<bool> done, int seconds = 30)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("the program did not get there in time");
            Dispatcher.UIThread.RunJobs();
            await Task.Delay(25);
        }
    }

    public static async Task<JsonNode> GetJsonAsync(string url) =>
        JsonNode.Parse(await Http.GetStringAsync(url, TestContext.Current.CancellationToken))!;

    public void Dispose()
    {
        Services.GetRequiredService<IWindowManager>().CloseAll();
        Dispatcher.UIThread.RunJobs();
        AppHost.Services = _previous;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _previousHome);
    }
}

/// <summary>
/// A classic desktop lifetime that only records the main window, the shutdown mode and a shutdown (the
/// interface is not implementable in code, so it is a proxy). Nothing of it touches the test UI thread.
/// </summary>
public class FakeDesktop : System.Reflection.DispatchProxy
{
    public bool ShutDown { get; private set; }
    public ShutdownMode ShutdownMode { get; private set; }
    public Window? MainWindow { get; private set; }

    public IClassicDesktopStyleApplicationLifetime Lifetime { get; private set; } = null!;

    public static FakeDesktop Create()
    {
        var lifetime = Create<IClassicDesktopStyleApplicationLifetime, FakeDesktop>();
        var fake = (FakeDesktop)(object)lifetime;
        fake.Lifetime = lifetime;
        return fake;
    }

    protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args)
    {
        switch (method!.Name)
        {
            case "set_ShutdownMode": ShutdownMode = (ShutdownMode)args![0]!; return null;
            case "get_ShutdownMode": return ShutdownMode;
            case "set_MainWindow": MainWindow = (Window?)args![0]; return null;
            case "get_MainWindow": return MainWindow;
            case "get_Windows": return MainWindow is null ? Array.Empty<Window>() : new[] { MainWindow };
            case "get_Args": return Array.Empty<string>();
            case "Shutdown": ShutDown = true; return null;
            case "TryShutdown": ShutDown = true; return true;
            default: return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
