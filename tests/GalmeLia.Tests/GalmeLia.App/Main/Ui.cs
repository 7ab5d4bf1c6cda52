using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Logging;
using Avalonia.Threading;
using Avalonia.VisualTree;
using Microsoft.Extensions.DependencyInjection;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Windows;
using GalmeLia.App.Windows.ConnectionWindows;
using GalmeLia.App.Windows.MainWindows;
using AppHost = GalmeLia.App.App;

namespace GalmeLia.Tests.Main;

/// <summary>What the tests of the connection and main windows share: the program's services and a wait.</summary>
internal static class Ui
{
    private static readonly BindingLog Log = new();

    /// <summary>Every window the program opened since the tests began, newest last.</summary>
    public static readonly List<Window> Opened = [];

    static Ui()
    {
        Logger.Sink = Log;
        Window.WindowOpenedEvent.AddClassHandler<Window>((w, _) => Opened.Add(w));
    }

    /// <summary>Fails with every binding to a member that does not exist logged since the last call.</summary>
    public static void NoBindingErrors()
    {
        List<string> taken;
        lock (Log.Lines) { taken = Log.Lines.ToList(); Log.Lines.Clear(); }
        if (taken.Count > 0) Xunit.Assert.Fail(string.Join("\n", taken));
    }

    public static IWindowManager Windows => AppHost.Services.GetRequiredService<IWindowManager>();

    /// <summary>The connection window, as the start opens it.</summary>
    public static ConnectionWindow Connection() => Windows.OpenConnection();

    /// <summary>The main window once a login has shown it; null while the connection window is in front.</summary>
    public static MainWindow? Main => Windows.DialogOwner() as MainWindow;

    /// <summary>A control under root, once the layout has drawn what was just shown.</summary>
    public static T Find<T>(this Visual root, Func<T, bool>? match = null) where T : class
    {
        Dispatcher.UIThread.RunJobs();
        (TopLevel.GetTopLevel(root) ?? root as Layoutable)?.UpdateLayout();
        return root.GetVisualDescendants().OfType<T>().First(c => match?.Invoke(c) ?? true);
    }

    /// <summary>The texts of the text blocks under root.</summary>
    public static IEnumerable<string?> Texts(this Visual root)
        => root.GetVisualDescendants().OfType<TextBlock>().Select(t => t.Text);

    /// <summary>Runs the UI until the condition holds; the stand-ins answer over the network.</summary>
    public static async Task Until(Func<bool> done, int seconds = 30, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(done))] string what = "")
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!done())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("the UI did not get to " + what);
            Dispatcher.UIThread.RunJobs();
            await Task.Delay(25);
        }
    }

    /// <summary>Logs in to Polymarket from its card and returns the main window it opens.</summary>
    public static async Task<MainWindow> PolymarketMain()
    {
        var card = ConnectTests.Card<GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.PolymarketView>("PolymarketTab");
        var vm = (GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.PolymarketViewModel)card.DataContext!;
        card.Find<TextBox>(t => t.PasswordChar != default).Text = ConnectTests.PolymarketKey;
        await Until(() => vm.Verified || vm.IsStored);
        await vm.LoginCommand.ExecuteAsync(null);
        await Until(() => Main is not null);
        return Main!;
    }

    /// <summary>Back to the connection window with no session, so the next test starts where the program does.</summary>
    public static void Leave()
    {
        if (Main is not null) AppHost.Services.GetRequiredService<ITradingSession>().ReturnToConnection();
        Dispatcher.UIThread.RunJobs();
    }
}

/// <summary>Keeps the binding failures the UI logs, so a test can tell a bound name that does not exist.</summary>
internal sealed class BindingLog : ILogSink
{
    public readonly List<string> Lines = [];
    public bool IsEnabled(LogEventLevel level, string area) => area == LogArea.Binding && level >= LogEventLevel.Warning;
    public void Log(LogEventLevel level, string area, object? source, string messageTemplate) => Log(level, area, source, messageTemplate, []);
    public void Log(LogEventLevel level, string area, object? source, string messageTemplate, params object?[] propertyValues)
    {
        // Only a bound name that no member answers to counts; a value still null or not convertible does not.
        if (!IsEnabled(level, area) || propertyValues.LastOrDefault() is not string m || !m.Contains("Could not find")) return;
        lock (Lines) Lines.Add($"{source?.GetType().FullName}: {string.Format(messageTemplate.Replace("{", "{{").Replace("}", "}}"))} {string.Join(" | ", propertyValues)}");
    }
}

/// <summary>The connection and main window tests share one program session, so they run one at a time and alone.</summary>
[Xunit.CollectionDefinition(nameof(MainCollection), DisableParallelization = true)]
public sealed class MainCollection;
