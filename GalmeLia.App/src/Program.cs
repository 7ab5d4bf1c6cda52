using Avalonia;
using GalmeLia.App.Diagnostics;
using GalmeLia.App.Logging;
using NLogLogger = NLog.Logger;

namespace GalmeLia.App;

sealed class Program
{
    public static readonly NLogLogger Logger =
        NLog.LogManager.GetCurrentClassLogger();

    // Initialization code. Don't use any Avalonia, third-party APIs or any
    // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
    // yet and stuff might break.
    [STAThread]
    public static void Main(string[] args)
    {
        // Set default culture early, before any UI or parsing occurs
        var culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
        // Default cultures apply only to threads created later; the running thread already exists,
        // so it is also set directly below.
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture;
        System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        System.Threading.Thread.CurrentThread.CurrentUICulture = culture;

        LogSetup.Apply(false);
        CrashGuard.Install();

        try
        {
            Logger.Info("[PRG][Main] Application starting.");
            // Blocks until the desktop lifetime ends, so the lines after it run only at shutdown.
            BuildAvaloniaApp()
                .StartWithClassicDesktopLifetime(args);

            Logger.Info("[PRG][Main] Application save setting...");

            Logger.Info("[PRG][Main] Application exiting normally.");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "[PRG][Main] Unhandled exception occurred.");
        }
        finally
        {
            // Flushes and closes the log targets, including after a startup exception, so the
            // error line above gets written.
            NLog.LogManager.Shutdown();
        }
    }

    // Avalonia configuration, don't remove; also used by visual designer.
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .LogToTrace();
}
