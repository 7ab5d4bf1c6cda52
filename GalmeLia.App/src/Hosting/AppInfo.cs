/*
 * Derives the app version from the assembly version: Version is Major.Minor.Build text, and Number
 * packs it into one integer, so 2.3.4 gives 20304. A negative Build counts as 0, and a missing
 * version gives the defaults.
 */
using System;

namespace GalmeLia.App.Hosting
{
    public static class AppInfo
    {
        public static string Version { get; } = Resolve();
        public static int Number { get; } = ResolveNumber();

        private static string Resolve()
        {
            System.Version version = typeof(AppInfo).Assembly.GetName().Version;

            return version is null ? "1.0.0" : $"{version.Major}.{version.Minor}.{version.Build}";
        }

        private static int ResolveNumber()
        {
            System.Version version = typeof(AppInfo).Assembly.GetName().Version;

            return version is null ? 10000 : version.Major * 10000 + version.Minor * 100 + Math.Max(version.Build, 0);
        }
    }
}
