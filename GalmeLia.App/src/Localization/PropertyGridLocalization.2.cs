using Avalonia.PropertyGrid.Localization;
using Avalonia.PropertyGrid.Services;
using PropertyModels.Localization;

namespace GalmeLia.App.Localization;

/// <summary>
/// A <see cref="ILocalizationService"/> for the property grid that delegates to the application's own
/// localization store, so the grid follows the active language without its own translation files.
/// </summary>
/// <remarks>
/// <para>
/// The property grid names its controls with localization keys - every <c>IntegerUpDown</c> defaults
/// to "Grid_control_IntegerUpDown_Title" and its button to "Grid_control_button_ButtonTitle" - and its
/// bundled <c>Grid_*.json</c> only supply those keys for English and French. Every other language
/// therefore fell back to showing the raw keys as literal text. The bundled extra service only
/// extends the FirstLanguage service, which is English, so it could not change the active culture
/// either.
/// </para>
/// <para>
/// What it has to get right is the lookup order. Control keys such as "Grid_description_Title_*" are
/// absent from the application's own files and fall through to their "Grid_"-prefixed copies in the
/// grid's JSON, which still translate them.
/// </para>
/// </remarks>
public sealed class PropertyGridLocalization : PropertyModels.ComponentModel.MiniReactiveObject, ILocalizationService
{
    private const string GridPrefix = "Grid_";

    private readonly Loc _loc;

    /// <summary>
    /// Private, so instances are only made by Attach, bound to Loc.Instance.
    /// </summary>
    private PropertyGridLocalization(Loc loc)
    {
        _loc = loc;
        _loc.LanguageChanged += OnLanguageChanged;
    }

    public event EventHandler? OnCultureChanged;

    /// <summary>
    /// Nothing reads this: the grid asks its own FirstLanguage service for a culture. The language is
    /// not driven through that service at all, the application publishes it as a resource dictionary -
    /// see <see cref="Loc.AttachResources"/> - which is what makes even the grid's hardcoded English
    /// text follow the language.
    /// </summary>
    public ICultureData CultureData => LocalizationService.Default.CultureData;

    /// <inheritdoc />
    /// <remarks>
    /// A key that resolves to nothing already returns the key itself (see <see cref="Loc"/>), which is
    /// what the grid treats as "no translation" and then falls back to its own service.
    /// </remarks>
    public string this[string key]
    {
        get
        {
            // Loc hands back the key itself when it knows nothing for it, so any other value is a
            // translation. A translation that spells exactly the key counts as missing.
            var value = _loc[key];
            if (value != key)
                return value;

            // Second attempt with the key behind "Grid_", so "X" is retried as "Grid_X".
            var prefixed = _loc[GridPrefix + key];
            // When neither form resolves, this returns the original key rather than the prefixed
            // one. The grid reads an unchanged key as "no translation" and falls back to its own
            // service.
            return prefixed == GridPrefix + key ? key : prefixed;
        }
    }

    /// <summary>
    /// Adds this service to the grid's default translation service. The call is static on purpose:
    /// <c>LocalizationService.Default</c> is a static singleton.
    /// </summary>
    public static void Attach() =>
        LocalizationService.Default.AddExtraService(new PropertyGridLocalization(Loc.Instance));

    /// <inheritdoc />
    public ILocalizationService[] GetExtraServices() => [];

    /// <inheritdoc />
    public void AddExtraService(ILocalizationService service)
    {
        // The built-in JSON service lets its extra services each extend it, so extending this one
        // again here would both double-translate and never be asked in the first place.
    }

    /// <inheritdoc />
    public void RemoveExtraService(ILocalizationService service)
    {
        // Never extended, see above.
    }

    /// <inheritdoc />
    public ICultureData[] GetCultures() => [];

    /// <inheritdoc />
    public void SelectCulture(string cultureName)
    {
        // The language is driven by the application - see CultureData above.
    }

    /// <summary>
    /// Raised on the UI thread ahead of the application's own properties, so the values a rebound
    /// control re-reads already translate in the new language.
    /// </summary>
    private void OnLanguageChanged()
    {
        // The event goes out before the grid's JSON cache is dropped.
        OnCultureChanged?.Invoke(this, EventArgs.Empty);

        // Dropping the grid's cached JSON is what makes its still-bound controls start following the
        // language now, instead of at the next restart.
        (LocalizationService.Default as AssemblyJsonAssetLocalizationService)?.Refresh();
    }
}
