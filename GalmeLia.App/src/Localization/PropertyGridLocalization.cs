/*
 * Bridges the app's localization into the PropertyGrid. The indexer tries the key directly, then
 * with a "Grid_" prefix, and otherwise returns the key itself. A language change re-raises
 * OnCultureChanged and refreshes the grid's default service. Culture data is borrowed from that
 * default service, while culture listing, selection and extra services do nothing.
 */
using System;
using Avalonia.PropertyGrid.Localization;
using PropertyModels.ComponentModel;
using PropertyModels.Localization;

namespace GalmeLia.App.Localization;

/// <summary>
/// Adapts <see cref="ILocalization"/> to the PropertyGrid <see cref="ILocalizationService"/>.
/// </summary>
public sealed class PropertyGridLocalization : MiniReactiveObject, ILocalizationService
{
    /// <summary>
    /// Keeps grid-specific translations under separate keys, so "Name" falls back to "Grid_Name".
    /// </summary>
    private const string GridPrefix = "Grid_";

    private readonly ILocalization _loc;

    public PropertyGridLocalization(ILocalization loc)
    {
        _loc = loc;
        // Forwards the app's language switches to the grid through OnLanguageChanged.
        _loc.LanguageChanged += OnLanguageChanged;
    }

    public event EventHandler? OnCultureChanged;

    public ICultureData CultureData => Avalonia.PropertyGrid.Services.LocalizationService.Default.CultureData;

    public string this[string key]
    {
        get
        {
            var value = _loc[key];
            // A result equal to the key is treated as a missing translation.
            if (value != key)
                return value;

            var gridKey = GridPrefix + key;
            var gridValue = _loc[gridKey];
            // If neither key resolves, the raw key is shown.
            return gridValue != gridKey ? gridValue : key;
        }
    }

    public ILocalizationService[] GetExtraServices() => [];

    public void AddExtraService(ILocalizationService service) { }

    public void RemoveExtraService(ILocalizationService service) { }

    public ICultureData[] GetCultures() => [];

    public void SelectCulture(string cultureName) { }

    private void OnLanguageChanged()
    {
        // Listeners are notified first, then the default grid service is refreshed, but only when
        // it is the JSON asset type.
        OnCultureChanged?.Invoke(this, EventArgs.Empty);

        (Avalonia.PropertyGrid.Services.LocalizationService.Default as AssemblyJsonAssetLocalizationService)?.Refresh();
    }
}
