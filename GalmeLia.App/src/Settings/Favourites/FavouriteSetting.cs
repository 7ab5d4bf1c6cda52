using System.Collections.Generic;

namespace GalmeLia.App.Settings.Favourites;

// Per-list favourite market ids, keyed by list name.
public sealed class FavouriteSetting : SettingBase
{
    /// <summary>
    /// Starts empty, so a list name has no entry until one is added.
    /// </summary>
    public Dictionary<string, List<string>> Lists { get; set; } = new();

    public override AppSettingType Type => AppSettingType.Favourites;
}
