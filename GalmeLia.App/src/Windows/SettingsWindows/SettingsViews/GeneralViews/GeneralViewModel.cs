/*
 * Backs the general settings language picker: it offers a fixed list of languages, selects the one
 * stored in settings at construction, and when the selection changes it writes the new language to
 * settings, saves the general section and switches the active localization.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;
using System.Collections.Generic;
using System.Linq;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.GeneralViews;

public partial class GeneralViewModel : ObservableObject
{
    public IReadOnlyList<LanguageOption> Languages { get; } =
    [
        new LanguageOption(AppLanguage.English, "English", "gb"),
        new LanguageOption(AppLanguage.PortugueseBrazil, "Português", "br"),
        new LanguageOption(AppLanguage.Italian, "Italiano", "it"),
        new LanguageOption(AppLanguage.Spanish, "Español", "es"),
    ];
    
    private readonly ISettingManager? _settings;
    private readonly ILocalization? _localization;
    private bool _loading;
    
    [ObservableProperty]
    private LanguageOption _selectedLanguage;
    
    public GeneralViewModel()
    {
        _loading = true;
        _selectedLanguage = Languages[0];
        _loading = false;
    }
    
    public GeneralViewModel(ISettingManager settings, ILocalization localization)
    {
        _settings = settings;
        _localization = localization;
        _loading = true;
        // Falls back to the first entry, English, when the stored language matches no option.
        _selectedLanguage = Languages.FirstOrDefault(l => l.Value == settings.Settings.General.Language) ?? Languages[0];
        _loading = false;
    }
    
    partial void OnSelectedLanguageChanged(LanguageOption value)
    {
        // With the parameterless constructor no settings manager exists, so a change only updates
        // the property.
        if (_loading || _settings == null) return;
        _settings.Settings.General.Language = value.Value;
        _settings.Save(Settings.AppSettingType.General);
        // The null-forgiving operator relies on the two-argument constructor setting both fields
        // together.
        _localization!.Language = value.Value;
    }
}
