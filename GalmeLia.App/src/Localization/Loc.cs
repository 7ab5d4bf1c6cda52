/*
 * Serves UI text by key from JSON string files bundled as app assets. The English table is read
 * once at construction and stays as the fallback, while the active table is swapped whenever
 * Language changes. After each swap the setter raises change notifications so bound text and
 * LanguageChanged listeners re-read the indexer. A key missing from the active table comes from
 * English, and a key missing from both comes back as itself. A file that fails to read is logged
 * and treated as absent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.Json;
using Avalonia.Platform;

namespace GalmeLia.App.Localization;

public sealed partial class Loc : ILocalization, INotifyPropertyChanged
{
    public static readonly Loc Instance = new();

    /// <summary>
    /// Never replaced after construction; it backs missing keys and any language file that fails to
    /// load.
    /// </summary>
    private readonly Dictionary<string, string> _english;

    private Dictionary<string, string> _strings;
    private AppLanguage _language;

    private Loc()
    {
        // If en.json itself can't be read, the table is empty and every lookup returns its key
        // unchanged.
        _english = Read("en") ?? new Dictionary<string, string>();
        _strings = _english;
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    public event Action? LanguageChanged;

    public AppLanguage Language
    {
        get => _language;
        set
        {
            if (_language == value)
                return;

            _language = value;
            Load(value);

            // "Item[]" is the property name bindings use for the indexer, and an empty name tells
            // listeners that every property may have changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Language)));
            LanguageChanged?.Invoke();
        }
    }

    /// <summary>
    /// Example: a key present only in en.json returns the English text, and a key absent from both
    /// files returns the key text itself.
    /// </summary>
    public string this[string key] => _strings.TryGetValue(key, out var value) ? value : _english.TryGetValue(key, out var fallback) ? fallback : key;

    public static string T(string key) => Instance[key];

    /// <summary>
    /// Formats with the current culture; string.Format throws FormatException when the looked-up
    /// text has a placeholder index beyond the supplied args.
    /// </summary>
    public static string T(string key, params object[] args) => string.Format(CultureInfo.CurrentCulture, Instance[key], args);

    private void Load(AppLanguage language)
    {
        if (language == AppLanguage.English)
        {
            _strings = _english;
            return;
        }

        // Unlisted languages map to "en", which reads the English file again into a separate
        // table.
        var file = language switch
        {
            AppLanguage.PortugueseBrazil => "pt-BR",
            AppLanguage.Italian => "it",
            AppLanguage.Spanish => "es",
            _ => "en"
        };

        // A failed read leaves the English table active for this language.
        _strings = Read(file) ?? _english;
    }

    private static Dictionary<string, string>? Read(string file)
    {
        try
        {
            using var stream = AssetLoader.Open(new Uri("avares://GalmeLia.App/Localization/Strings/" + file + ".json"));
            return JsonSerializer.Deserialize(stream, LocalizationJsonContext.Default.DictionaryStringString);
        }
        catch (Exception ex)
        {
            Program.Logger.Error(ex, "[LOC][Read] Failed to read the " + file + " string file.");
            return null;
        }
    }
}
