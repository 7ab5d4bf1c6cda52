/*
 * Order options built from a tick offset and a trailing option, both created on construction so
 * neither is null on a new OrderSetting.
 */
using GalmeLia.Smart.Behaviours;

namespace GalmeLia.App.Settings.Orders;

public sealed class TickOffsetOption
{
    public bool On { get; set; }

    /// <summary>
    /// The offset defaults to 5 ticks but stays off until On is set; trailing starts at 0 ticks.
    /// </summary>
    public int Ticks { get; set; } = 5;

    public SmartOffsetSize Size { get; set; }
}

public sealed class TrailingOption
{
    public bool On { get; set; }
    public int Ticks { get; set; }
}

public sealed class OrderSetting : SettingBase
{
    public TickOffsetOption TickOffset { get; set; } = new();
    public TrailingOption Trailing { get; set; } = new();
    public override AppSettingType Type => AppSettingType.Order;
}
