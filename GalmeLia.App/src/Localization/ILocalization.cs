using System.ComponentModel;

namespace GalmeLia.App.Localization;

/// <summary>The display languages. Only English actually ships; the rest are placeholders.</summary>
public enum AppLanguage
{
    /// <summary>
    /// English takes value 0, so default(AppLanguage) and any unset field resolve to it.
    /// </summary>
    English,
    /// <summary>
    /// Values are implicit, so inserting or reordering members renumbers every later one.
    /// </summary>
    PortugueseBrazil,
    Italian,
    Spanish,
}

/// <summary>
/// The app's strings. Views bind <c>[Key]</c> (indexer with PropertyChanged) through
/// the <c>L</c> markup extension, so switching <see cref="Language"/> re-renders live.
/// </summary>
public interface ILocalization : INotifyPropertyChanged
{
    /// <summary>The selected display language.</summary>
    AppLanguage Language { get; set; }

    /// <summary>The current-language string for a key; <c>"!key"</c> when unknown.</summary>
    string this[string key] { get; }

    /// <summary>Raised after the language changes (and resources are rebuilt).</summary>
    event Action? LanguageChanged;
}
