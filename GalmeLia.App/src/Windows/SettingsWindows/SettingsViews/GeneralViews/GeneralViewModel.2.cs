/*
 * Builds the language picker from a fixed pair of locale codes and preselects the one matching the
 * stored language. After that, each new pick saves the code to settings and loads that locale's
 * JSON resource into the shared localizer. LanguageOption carries the title, code, resource path
 * and a flag image path derived from the code.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Localization;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.GeneralViews;

public partial class GeneralViewModel : ObservableObject
{
    public GeneralViewModel()
    {
        // The current language is read before the list is built so LoadLanguages can preselect it.
        var current = Bot.Core.State.Cloud?.Language;
        LoadLanguages(current);
    }

    public IReadOnlyList<LanguageOption> Languages { get; private set; } = [];

    [ObservableProperty]
    public partial LanguageOption? SelectedLanguage { get; set; }

    #region LANGUAGE CONTROLS

    private void LoadLanguages(string? current)
    {
        var list = new List<LanguageOption>();
        LanguageOption? match = null;

        // Only English + Simplified Chinese are wired up; the other shipped
        // locale files are kept on disk as a template.
        foreach (var code in new[] { "en-GB", "zh-CN" })
        {
            var asset = $"/Localization/{code}.json";
            // If the lookup returns the literal text "Language.*" or an empty string, the raw code
            // becomes the title.
            var title = Loc.Instance.Format("Language." + code) is "Language.*" or ""
                ? code
                : Loc.Instance.Format("Language." + code);
            var option = new LanguageOption(title, code, asset);
            list.Add(option);

            // The comparison ignores case: "EN-gb" matches exactly and "en-GB-x" matches by
            // prefix, while a bare "en" matches nothing.
            if (current != null &&
                (string.Equals(option.Code, current, StringComparison.OrdinalIgnoreCase)
                 || (option.Code != null && current.StartsWith(option.Code + "-", StringComparison.OrdinalIgnoreCase))))
            {
                match = option;
            }
        }

        // With no match, en-GB is chosen; the list always has two entries, so this is never null.
        match ??= list.FirstOrDefault(x => x.Code == "en-GB") ?? list.FirstOrDefault();

        Languages = list;
        SelectedLanguage = match;

        // Subscribing after the initial selection means the preselection neither saves nor
        // reloads; removing before adding keeps a single handler if this runs again.
        PropertyChanged -= OnLanguagePropertyChanged;
        PropertyChanged += OnLanguagePropertyChanged;
    }

    private void OnLanguagePropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(SelectedLanguage))
            return;

        var option = SelectedLanguage;
        if (option == null || option.Code == null)
            return;

        // Persist the user's choice into the settings file so Launch() loads
        // the right JSON next time the app starts.
        SettingsManagement.Instance.State.Cloud ??= new Bot.Core.StateCloud();
        SettingsManagement.Instance.State.Cloud.Language = option.Code;
        SettingsManagement.Instance.State.Save();

        // If loading from the asset path throws, one retry uses the path built from the code; a
        // second failure is swallowed and the current strings stay.
        try
        {
            var sp = option.AssetPath != null
                ? option.AssetPath
                : $"/Localization/{option.Code}.json";

            Loc.Instance.Load(new Uri($"avares://GalmeLia.App{sp}", UriKind.Absolute), false);
        }
        catch
        {
            try
            {
                Loc.Instance.Load(new Uri($"avares://GalmeLia.App/Localization/{option.Code}.json", UriKind.Absolute), false);
            }
            catch
            {
                // ignore – resources will fall back to defaults
            }
        }
    }

    #endregion
}

public class LanguageOption
{
    public LanguageOption(string? title, string? code, string assetPath)
    {
        Title = title;
        Code = code;
        AssetPath = assetPath;
        FlagPath = GetFlagPath(code);
    }

    public string? Title { get; set; }
    public string? Code { get; set; }
    public string AssetPath { get; }
    public string FlagPath { get; }

    private static string GetFlagPath(string code)
    {
        // The flag uses the last hyphen segment, so "zh-CN" gives "/Assets/CountryFlag/CN.svg",
        // and a code with no hyphen is used whole.
        var codes = code.Split('-');
        var countryCode = codes[codes.Length - 1];
        return $"/Assets/CountryFlag/{countryCode}.svg";
    }

    public override string ToString()
    {
        // The display text prefers the title, then the code, then the asset path.
        return Title ?? Code ?? AssetPath ?? base.ToString()!;
    }
}
