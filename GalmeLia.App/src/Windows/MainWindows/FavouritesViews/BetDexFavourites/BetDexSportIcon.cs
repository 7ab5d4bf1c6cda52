using GalmeLia.App.Icons;

namespace GalmeLia.App.Windows.MainWindows.FavouritesViews.BetDexFavourites;

/// <summary>
/// Resolves a BetDex sport to its glyph. BetDex labels football
/// "Football", which means something else in most of the world, so that
/// one sport is recognised by its id alone.
/// </summary>
public static class BetDexSportIcon
{
    /// <summary>
    /// The SVG glyph and the Lucide fallback for a BetDex sport.
    /// </summary>
    public static (string? Svg,
            string Lucide) Resolve(string? sportId,
                                   string? sportName)
    {
        // The id must equal "FOOTBALL" exactly, case included; any other id, or null, uses the
        // sport name, e.g. "FOOTBALL"/"Football" resolves as "Soccer".
        var name = sportId == "FOOTBALL" ? "Soccer" : sportName;
        return (SportIcons.Picture(name),
                SportIcons.Resolve(name));
    }
}
