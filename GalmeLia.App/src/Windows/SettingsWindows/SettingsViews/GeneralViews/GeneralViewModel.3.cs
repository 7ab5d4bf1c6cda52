/*
 * Backs the general settings page's language picker by offering a fixed list of four languages and
 * preselecting the one stored in settings. When the user picks another language, the choice is
 * written to settings, saved, and pushed to the localization service.
 */
using GalmeLia.App.Localization;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Settings;
using System.Collections.Generic;
using System.Linq;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.GeneralViews;

public partial class GeneralViewModel : ObservableObject
{
    private readonly ISettingManager _settings;
    private readonly ILocalization _localization;
    /// <summary>
    /// While true, OnSelectedLanguageChanged returns without acting; both constructors set it
    /// around their initial selection.
    /// </summary>
    private bool _loading;

    public IReadOnlyList<LanguageOption> Languages { get; } =
    [
        new(AppLanguage.English,          "English",   "gb"),
        new(AppLanguage.PortugueseBrazil, "Português", "br"),
        new(AppLanguage.Italian,          "Italiano",  "it"),
        new(AppLanguage.Spanish,          "Español",   "es"),
    ];

    [ObservableProperty]
    private LanguageOption _selectedLanguage;

    /// <summary>Design-time / parameterless constructor.</summary>
    public GeneralViewModel()
    {
        _loading         = true;
        _selectedLanguage = Languages[0];
        _loading          = false;
    }

    public GeneralViewModel(ISettingManager settings, ILocalization localization)
    {
        _settings    = settings;
        _localization = localization;
        _loading     = true;

        // A saved language that matches no option falls back to the first entry, English.
        _selectedLanguage = Languages
            .FirstOrDefault(l => l.Value == settings.Settings.Language)
            ?? Languages[0];

        _loading = false;
    }

    partial void OnSelectedLanguageChanged(LanguageOption value)
    {
        // The parameterless constructor leaves _settings null, so changes there are never
        // persisted or applied.
        if (_loading || _settings == null) return;
        // The language is saved to settings before the localization service switches to it.
        _settings.Settings.Language = value.Value;
        _settings.Save();
        _localization.Language = value.Value;
    }
}
