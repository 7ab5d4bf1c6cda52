using Avalonia.PropertyGrid.Services;

namespace GalmeLia.App.Localization;

/// <summary>
/// Hooks the property grid's texts to the app's localization once at start, so the bot settings
/// grids follow the chosen language.
/// </summary>
public sealed class PropertyGridSetup
{
    private readonly ILocalization _localization;
    private bool _applied;

    public PropertyGridSetup(ILocalization localization) => _localization = localization;

    public void Apply()
    {
        if (_applied)
            return;
        _applied = true;
        LocalizationService.Default.AddExtraService(new PropertyGridLocalization(_localization));
    }
}
