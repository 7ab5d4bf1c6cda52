using System.Collections.Concurrent;
using System.Net.Http;
using System.Security.Cryptography;
using Avalonia.Media.Imaging;
using NLog;

namespace GalmeLia.App.Icons;

/// <summary>
/// Downloads small web icons, decodes them to at most <see cref="MaxPixels"/>, and caches
/// both the raw file (AppData) and the decoded bitmap (memory). A failed download resolves
/// to null (the caller shows nothing).
/// </summary>
public sealed class IconCache : IIconCache
{
    private const int MaxPixels = 64;
    private const int MaxNameLength = 64;

    private readonly HttpClient _http;
    private readonly ILogger _logger;
    private readonly ConcurrentDictionary<string, Task<Bitmap?>> _cache = new();
    private readonly string _dir;

    public IconCache(ILogger logger)
    {
        _logger = logger;
        _http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        _dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
            "GalmeLia.App", "icons");
    }

    /// <summary>The (possibly still-loading) shared bitmap for <paramref name="url"/>, or null.</summary>
    public Task<Bitmap?> GetAsync(string? url)
    {
        // Relative URLs are rejected here because FileName builds a Uri that must be absolute.
        if (string.IsNullOrEmpty(url) || !Uri.IsWellFormedUriString(url, UriKind.Absolute))
            return Task.FromResult<Bitmap?>(null);
        // The task itself is cached, so later calls for the same URL reuse it, including a null
        // result.
        return _cache.GetOrAdd(url, LoadAsync);
    }

    private async Task<Bitmap?> LoadAsync(string url)
    {
        var file = Path.Combine(_dir, FileName(url));

        if (File.Exists(file))
        {
            try
            {
                // Decode catches its own errors, so a cached file that fails to decode yields null
                // with no fresh download; only read errors fall through.
                return Decode(await File.ReadAllBytesAsync(file));
            }
            catch (Exception ex)
            {
                _logger.Debug(ex, $"[ICC][LoadAsync] Failed to read cached icon {file}");
            }
        }

        byte[] bytes;
        try
        {
            bytes = await _http.GetByteArrayAsync(url);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, $"[ICC][LoadAsync] Failed to load icon {url}");
            return null;
        }

        // Save never throws, and it runs before decoding, so bytes that fail to decode still reach
        // disk.
        Save(file, bytes);
        return Decode(bytes);
    }

    private Bitmap? Decode(byte[] bytes)
    {
        try
        {
            using var ms = new MemoryStream(bytes);
            return Bitmap.DecodeToWidth(ms, MaxPixels, Avalonia.Media.Imaging.BitmapInterpolationMode.HighQuality);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[ICC][Decode] Failed to decode icon");
            return null;
        }
    }

    private void Save(string file, byte[] bytes)
    {
        try
        {
            Directory.CreateDirectory(_dir);
            // Writing to a .part file and then moving it keeps a half-written file from appearing
            // under the final name.
            var part = file + ".part";
            File.WriteAllBytes(part, bytes);
            File.Move(part, file, true);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, $"[ICC][Save] Failed to cache icon {file}");
        }
    }

    /// <summary>The cache file name for an icon URL: a short hash of the URL followed by the plain
    /// file name when it is safe, otherwise the short hash (keeping the extension).</summary>
    private static string FileName(string url)
    {
        var name = Path.GetFileName(new Uri(url).AbsolutePath);
        var hash = Convert.ToHexString(SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(url)))[..32];

        if (name.Length > 0 && name.Length <= MaxNameLength && IsPlain(name))
            return hash + "_" + name;
        // Other names become the first 32 hex characters of the URL's SHA-256 plus the original
        // extension, such as 32 hex characters followed by ".png".
        return hash + Path.GetExtension(name);
    }

    private static bool IsPlain(string name)
    {
        foreach (var c in name)
            if (!char.IsAsciiLetterOrDigit(c) && c != '.' && c != '-' && c != '_')
                return false;
        return true;
    }
}
