using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using GalmeLia.App.Hosting;

namespace GalmeLia.App.Updates;

/// <summary>
/// What the update feed says about this build: the newest version, whether the running version is
/// still supported or switched off, and where the package for this platform lies.
/// </summary>
public sealed class UpdateInfo
{
    public string Version { get; set; } = "";
    /// <summary>False when the running version is below the feed's minimum: the update is mandatory.</summary>
    public bool Supported { get; set; } = true;
    /// <summary>True when the running version is switched off: the window offers only Close.</summary>
    public bool Disabled { get; set; }
    public string Url { get; set; } = "";
    public string Sha256 { get; set; } = "";
}

/// <summary>A package that failed its hash or signature check.</summary>
public sealed class UpdateException(string message) : Exception(message);

/// <summary>
/// Reads the update feed, downloads the package, checks its SHA-256 and the platform's signature
/// check, then hands it to the platform to install.
/// </summary>
public sealed class UpdateService : IUpdateService
{
    private const string Endpoint = "https://updates.example/api/v1/update";

    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromMinutes(10) };

    private readonly ILogger _logger;
    private readonly IUpdatePlatform _platform;

    public UpdateService(ILogger logger)
    {
        _logger = logger;
        _platform = UpdatePlatform.Create(logger);
    }

    /// <summary>
    /// Null when the running version is the newest, supported and not switched off, and also when
    /// the feed cannot be read: a failed check never blocks the program.
    /// </summary>
    public async Task<UpdateInfo?> CheckAsync(CancellationToken ct)
    {
        try
        {
            var url = $"{Endpoint}?platform={Uri.EscapeDataString(_platform.Slug)}&version={Uri.EscapeDataString(AppInfo.Version)}";
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            cts.CancelAfter(TimeSpan.FromSeconds(20));
            var json = await Http.GetStringAsync(url, cts.Token);
            var info = JsonSerializer.Deserialize(json, UpdateJsonContext.Default.UpdateInfo);
            if (info is null || !System.Version.TryParse(info.Version, out var latest))
                return null;

            var newer = latest > System.Version.Parse(AppInfo.Version);
            _logger.Info($"[UPS][CheckAsync] Feed: {info.Version} (running {AppInfo.Version}, supported {info.Supported}, disabled {info.Disabled})");
            return newer || !info.Supported || info.Disabled ? info : null;
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            throw;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "[UPS][CheckAsync] The update feed could not be read.");
            return null;
        }
    }

    public async Task<string> DownloadAsync(UpdateInfo info, IProgress<double> progress, CancellationToken ct)
    {
        var path = Path.Combine(Path.GetTempPath(), $"GalmeLia-{info.Version}{_platform.Extension}");
        using (var response = await Http.GetAsync(info.Url, HttpCompletionOption.ResponseHeadersRead, ct))
        {
            response.EnsureSuccessStatusCode();
            var total = response.Content.Headers.ContentLength;
            await using var source = await response.Content.ReadAsStreamAsync(ct);
            await using var target = File.Create(path);
            var buffer = new byte[81920];
            long done = 0;
            int read;
            while ((read = await source.ReadAsync(buffer, ct)) > 0)
            {
                await target.WriteAsync(buffer.AsMemory(0, read), ct);
                done += read;
                if (total > 0)
                    progress?.Report((double)done / total.Value);
            }
        }

        string hash;
        await using (var file = File.OpenRead(path))
            hash = Convert.ToHexString(await SHA256.HashDataAsync(file, ct));

        if (!string.Equals(hash, info.Sha256, StringComparison.OrdinalIgnoreCase))
        {
            File.Delete(path);
            throw new UpdateException("The downloaded package does not match the published hash.");
        }

        _platform.Verify(path);
        return path;
    }

    public void Install(string installerPath) => _platform.Install(installerPath);
}

/// <summary>Authenticode check of a downloaded Windows package.</summary>
internal static class PackageVerifier
{
    public static void EnsureTrusted(string path)
    {
        var start = new System.Diagnostics.ProcessStartInfo("powershell")
        {
            RedirectStandardOutput = true,
            UseShellExecute = false,
            CreateNoWindow = true,
        };
        start.ArgumentList.Add("-NoProfile");
        start.ArgumentList.Add("-Command");
        start.ArgumentList.Add($"(Get-AuthenticodeSignature -LiteralPath '{path.Replace("'", "''")}').Status");

        using var process = System.Diagnostics.Process.Start(start)
            ?? throw new UpdateException("The package signature could not be checked.");
        var status = process.StandardOutput.ReadToEnd().Trim();
        process.WaitForExit();
        if (status != "Valid")
            throw new UpdateException($"The package signature is not valid ({status}).");
    }
}

[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase)]
[JsonSerializable(typeof(UpdateInfo))]
internal partial class UpdateJsonContext : JsonSerializerContext;
