/*
 * Exposes the running assembly's version as a display string and as one sortable integer, each
 * computed once when the type initializes.
 */
namespace GalmeLia.App;

public static class AppInfo
{
    public static string Version { get; } = Resolve();
    public static int Number { get; } = ResolveNumber();

    private static string Resolve()
    {
        var version = typeof(AppInfo).Assembly.GetName().Version;
        if (version != null)
            return $"{version.Major}.{version.Minor}.{version.Build}";
        return "1.0.0";
    }

    private static int ResolveNumber()
    {
        var version = typeof(AppInfo).Assembly.GetName().Version;
        if (version != null)
            return version.Major * 10000 + version.Minor * 100 + Math.Max(version.Build, 0);
        return 10000;
    }
}
