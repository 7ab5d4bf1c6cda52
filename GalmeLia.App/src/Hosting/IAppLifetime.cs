namespace GalmeLia.App.Hosting;

/// <summary>
/// Desktop-side lifetime hook handed to the engine through DI.
/// <list type="bullet">
/// <item><see cref="Ready"/> completes once the main window has shown, so the
/// engine's startup sync stays off the window's own streaming traffic.</item>
/// <item><see cref="Exit"/> asks the Avalonia desktop lifetime to shut down,
/// which runs the host's full graceful exit.</item>
/// </list>
/// </summary>
public interface IAppLifetime
{
    /// <summary>Completes when the main window is visible.</summary>
    Task Ready { get; }

    /// <summary>Requests application shutdown.</summary>
    void Exit();
}
