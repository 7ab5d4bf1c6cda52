/*
 * One-click starts off, while traded display, stake-as-liability, stake presets, spread pinning
 * and the order panel all start on; orders height defaults to 216 and weight depth to 3.
 */
namespace GalmeLia.App.Settings.Ladder;

// Remembers how the ladder panel was set up last time.
public sealed class LadderSetting : SettingBase
{
    public bool OneClick { get; set; }
    public double OrdersHeight { get; set; } = 216.0;
    public int WeightDepth { get; set; } = 3;
    public bool ShowTraded { get; set; } = true;
    public bool StakeAsLiability { get; set; } = true;
    public bool ShowStakePresets { get; set; } = true;
    public bool PinSpread { get; set; } = true;
    public bool ShowOrderPanel { get; set; } = true;

    public override AppSettingType Type => AppSettingType.Ladder;
}
