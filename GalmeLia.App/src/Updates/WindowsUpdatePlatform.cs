using System.Runtime.Versioning;

namespace GalmeLia.App.Updates;

/// <summary>
/// What "install" means on Windows: hand the verified MSIX to the shell, which opens it
/// with the system's package installer.
/// </summary>
[SupportedOSPlatform("windows")]
internal sealed class WindowsUpdatePlatform : IUpdatePlatform
{
    public bool IsSupported => true;
    public string Slug => "win-x64";
    public string Extension => ".msix";

    public void Verify(string packagePath)
        => PackageVerifier.EnsureTrusted(packagePath);

    /// <summary>
    /// UseShellExecute lets the shell open the package with its registered handler; the returned
    /// process is discarded, so nothing waits for installation.
    /// </summary>
    public void Install(string packagePath)
        => System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
        {
            FileName = packagePath,
            UseShellExecute = true
        });
}
