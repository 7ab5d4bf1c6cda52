/*
 * Stores a single grid depth, defaulting to 5, under the Grid setting type.
 */
namespace GalmeLia.App.Settings.Grid;

public sealed class GridSetting : SettingBase
{
    public int Depth { get; set; } = 5;
    public override AppSettingType Type => AppSettingType.Grid;
}
