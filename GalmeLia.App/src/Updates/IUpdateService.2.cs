namespace GalmeLia.App.Updates;

/// <summary>Platform-specific asset handling. Add one implementation per OS.</summary>
public interface IUpdatePlatform
{
    /// <summary>
    /// False on a platform with no implementation, so update checks and installs are skipped there.
    /// </summary>
    bool IsSupported { get; }

    /// <summary>
    /// Slug and Extension together pick the release asset that matches this platform.
    /// </summary>
    string Slug { get; }

    string Extension { get; }

    /// <summary>
    /// Authenticode-checks a downloaded package (no-op off Windows).
    /// Throws <see cref="UpdateException"/> on a bad or missing signature.
    /// </summary>
    void Verify(string packagePath);

    /// <summary>
    /// Takes the path only after Verify has passed; the installer then takes over the process.
    /// </summary>
    void Install(string packagePath);
}

public interface IUpdateService
{
    /// <summary>Fetches the latest release and checks it against the running assembly version.</summary>
    Task<UpdateInfo> CheckAsync(CancellationToken ct);

    /// <summary>
    /// Downloads the installer (reported 0–1) and verifies its SHA-256
    /// against the manifest's published hash before returning its path.
    /// </summary>
    Task<string> DownloadAsync(UpdateInfo info, IProgress<double>? progress, CancellationToken ct);

    /// <summary>
    /// Hands the verified installer over (the installer takes over the
    /// process — the app exits). Callers exit promptly afterwards.
    /// </summary>
    void Install(string installerPath);
}
