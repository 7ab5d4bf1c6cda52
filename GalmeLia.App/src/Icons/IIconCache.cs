namespace GalmeLia.App.Icons;

/// <summary>
/// The desktop's remote-image bitmap cache. Bitmaps are remote-only (team
/// badges, country flags, exchange logos) and loaded on a miss from the app's
/// local providers — the public amazonaws badge CDN and the exchange-hosted
/// logo/flag URLs — on top of the engine's memory → app-data → network
/// resolution. Amazon favicon stand-ins (1×1 filler) are discarded so views
/// keep their placeholder. Cached bitmaps are shared — never dispose them.
/// </summary>
public interface IIconCache
{
    /// <summary>The bitmap for a remote URL: from cache, else fetched (memory → app-data → network, network preferred) and cached; <c>null</c> on any failure — or when it resolves to an amazonaws favicon (the 1×1 filler).</summary>
    Task<Avalonia.Media.Imaging.Bitmap?> GetAsync(string url);
}
