/*
 * Derives a lowercase two-letter country code from the top-level domain of an absolute resolution
 * URL, and returns null when none can be read.
 */
namespace Polymarket.Stock.Browse;

internal static class PolyCountries
{
    private static readonly string[] GenericDomains =
    [
        "com", "org", "net", "tv", "io", "co", "info", "app", "gg", "me", "us", "int"
    ];

    public static string? FromResolution(string resolution)
    {
        if (!Uri.TryCreate(resolution, UriKind.Absolute, out var uri)) return null;

        var labels = uri.Host.Split('.');
        var tld = labels[^1].ToLowerInvariant();

        if (tld.Length != 2 || GenericDomains.Contains(tld)) return null;

        return tld == "uk" ? "gb" : tld;
    }
}
