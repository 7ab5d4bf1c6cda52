/*
 * Holds the app theme, defaulting to dark, the language, and an optional last StockType that stays
 * null until assigned.
 */
using GalmeLia.App.Localization;
using GalmeLia.Stock;

namespace GalmeLia.App.Settings.General;

public sealed class GeneralSetting : SettingBase
{
    public AppTheme Theme { get; set; } = AppTheme.Dark;
    public AppLanguage Language { get; set; }

    public StockType? LastStock { get; set; }

    public override AppSettingType Type => AppSettingType.General;
}
