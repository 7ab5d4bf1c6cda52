using GalmeLia.Engine.Tasks;
using System.ComponentModel;

namespace Polymarket.Engine.TennisPoint;

/// <summary>Persisted task setting for <see cref="TennisPointTask" />.</summary>
public sealed class TennisPointTaskSetting : EngineTaskSetting
{
    /// <summary>
    /// The three ids are fixed when the task is created. EventId and MarketId resolve the market at
    /// launch. RunnerId is compared ordinally with the score's home runner id, and a runner that
    /// does not match it is traded as the away side.
    /// </summary>
    [Category("Setting_Category_Market")]
    [DisplayName("Setting_EventId")]
    [ReadOnly(true)]
    public string EventId { get; set; } = string.Empty;

    [Category("Setting_Category_Market")]
    [DisplayName("Setting_MarketId")]
    [ReadOnly(true)]
    public string MarketId { get; set; } = string.Empty;

    [Category("Setting_Category_Market")]
    [DisplayName("Setting_RunnerId")]
    [ReadOnly(true)]
    public string RunnerId { get; set; } = string.Empty;

    /// <summary>Backer's stake per point.</summary>
    [Category("Setting_Category_Order")]
    [DisplayName("Setting_Size")]
    public decimal Size { get; set; } = 5m;

    /// <summary>Back at the best back price and leave it standing rather than take the best lay.</summary>
    [Category("Setting_Category_Order")]
    [DisplayName("Setting_AsMaker")]
    public bool AsMaker { get; set; }

    /// <summary>Take points only when the favourite is serving.</summary>
    [Category("Setting_Category_Entry")]
    [DisplayName("Setting_ServeOnly")]
    public bool ServeOnly { get; set; } = true;

    /// <summary>Lowest odds worth backing into.</summary>
    [Category("Setting_Category_Entry")]
    [DisplayName("Setting_MinOdds")]
    public decimal MinOdds { get; set; } = 1.15m;

    /// <summary>Highest odds worth backing into.</summary>
    [Category("Setting_Category_Entry")]
    [DisplayName("Setting_MaxOdds")]
    public decimal MaxOdds { get; set; } = 2.5m;

    /// <summary>Widest spread, in ticks, an entry accepts.</summary>
    [Category("Setting_Category_Entry")]
    [DisplayName("Setting_MaxSpreadTicks")]
    public int MaxSpreadTicks { get; set; } = 2;

    /// <summary>Fewest rungs between the entry and the lay the stake is closed at.</summary>
    [Category("Setting_Category_Entry")]
    [DisplayName("Setting_MinEdgeTicks")]
    public int MinEdgeTicks { get; set; } = 2;

    /// <summary>Rungs the lay is stepped from the model's price.</summary>
    [Category("Setting_Category_Exit")]
    [DisplayName("Setting_TargetOffsetTicks")]
    public int TargetOffsetTicks { get; set; } = 1;

    /// <summary>Server-wins probability at even quality, on (0, 1).</summary>
    [Category("Setting_Category_Model")]
    [DisplayName("Setting_ServeBase")]
    public double ServeBase { get; set; } = 0.62;

    /// <summary>Best of five rather than three.</summary>
    [Category("Setting_Category_Model")]
    [DisplayName("Setting_BestOfFive")]
    public bool BestOfFive { get; set; }
}
