/*
 * Reads facts from Gamma teams. Home picks the team ordered home, else the first. Country turns a
 * flag logo url into a lower-case two-letter region code, using a table built once, on first use,
 * from the regions of .NET's specific cultures.
 */
using System.Globalization;
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Browse;

internal static class GammaTeamExtensions
{
    private const string FlagFolder = "/country-flags/";
    private const string HomeOrdering = "home";

    // Three-letter ISO code -> two-letter ISO code (lower case)
    private static readonly Lazy<Dictionary<string, string>> TwoLetterCodes = new(ReadTwoLetterCodes);

    // Home team; falls back to first
    public static GammaTeam Home(this List<GammaTeam> teams) => teams == null || teams.Count == 0
        ? null
        : teams.FirstOrDefault(t => t.Ordering == HomeOrdering) ?? teams[0];

    // For football and other sports with national teams parse the flag codes from Logo urls
    public static string Country(this GammaTeam team)
    {
        var logo = team.Logo;
        if (logo == null)
        {
            return null;
        }

        // Example: a logo ending "/country-flags/abc.svg" yields "abc", which is cut at the first
        // dot and upper-cased to "ABC" for lookup; unknown codes give null.
        var index = logo.IndexOf(FlagFolder, StringComparison.Ordinal);
        if (index < 0)
        {
            return null;
        }

        var code = logo[(index + FlagFolder.Length)..];
        var dot = code.IndexOf('.');
        if (dot >= 0)
        {
            code = code[..dot];
        }
        return TwoLetterCodes.Value.GetValueOrDefault(code.ToUpperInvariant());
    }

    /// <summary>
    /// Cultures whose name makes no RegionInfo are skipped. Only regions with a letter-led
    /// two-letter code and a three-letter code are kept, and a later culture of the same region
    /// overwrites the earlier entry.
    /// </summary>
    private static Dictionary<string, string> ReadTwoLetterCodes()
    {
        var codes = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
        {
            RegionInfo region;
            try {
                region = new RegionInfo(culture.Name);
            } catch (ArgumentException) {
                continue;
            }

            var iso2 = region.TwoLetterISORegionName;
            var iso3 = region.ThreeLetterISORegionName;
            if (iso2.Length == 2 && char.IsLetter(iso2[0]) && iso3.Length == 3)
            {
                codes[iso3] = iso2.ToLowerInvariant();
            }
        }
        return codes;
    }
}
