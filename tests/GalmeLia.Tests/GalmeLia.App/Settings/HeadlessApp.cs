using Avalonia;
using Avalonia.Headless;

// One per test assembly: the program's own App (its App.axaml, its services) on the headless platform.
[assembly: AvaloniaTestApplication(typeof(GalmeLia.Tests.SettingsWindows.HeadlessApp))]

namespace GalmeLia.Tests.SettingsWindows;

public static class HeadlessApp
{
    public static AppBuilder BuildAvaloniaApp()
        => AppBuilder.Configure<GalmeLia.App.App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());
}
