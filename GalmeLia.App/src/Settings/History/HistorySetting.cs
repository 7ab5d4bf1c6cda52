/*
 * Stores a trade depth, defaulting to 500, under the History setting type.
 */
namespace GalmeLia.App.Settings.History;

public sealed class HistorySetting : SettingBase
{
    public int TradeDepth { get; set; } = 500;

    public override AppSettingType Type => AppSettingType.History;
}
