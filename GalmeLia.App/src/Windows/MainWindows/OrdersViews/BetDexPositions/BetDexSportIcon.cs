/*
 * Resolves a sport's optional picture and icon name from the shared SportIcons lookups.
 */
using ObservableTypes = GalmeLia.App.Types.ObservableTypes;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetDexPositions
{
    public static class BetDexSportIcon
    {
        public static (string? Picture, string Icon) Resolve(string? sportId, string? sportName)
        {
            // Only the FOOTBALL id overrides the name; otherwise the given, possibly null, name is
            // used.
            var name = sportId == "FOOTBALL" ? "Soccer" : sportName;
            return (ObservableTypes.SportIcons.Picture(name), ObservableTypes.SportIcons.Resolve(name));
        }
    }
}
