/*
 * Pairs an app language with a display title and flag image name.
 */
using System;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.GeneralViews;

public sealed record LanguageOption(Localization.AppLanguage Value, string Title, string Flag)
{
    public string FlagPath => $"avares://GalmeLia.App/Assets/Flags/{Flag}.svg";
}
