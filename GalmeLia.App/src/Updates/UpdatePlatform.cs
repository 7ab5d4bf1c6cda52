/*
 * Picks the update platform for the running OS: Windows is checked first, then macOS, and any
 * other OS gets the unsupported platform; only the macOS platform receives the logger.
 */
using NLog;

namespace GalmeLia.App.Updates;

public static class UpdatePlatform
{
    public static IUpdatePlatform Create(ILogger logger)
    {
        if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            return new WindowsUpdatePlatform();

        if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            return new MacUpdatePlatform(logger);

        // Reached on every OS that is neither Windows nor macOS, Linux included.
        return new UnsupportedUpdatePlatform();
    }
}
