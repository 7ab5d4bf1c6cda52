using System.ComponentModel;

using GalmeLia.Stock.Orders;

namespace GalmeLia.Engine.Tasks;

/// <summary>
/// Task setting for a single passive limit order.
/// </summary>
public sealed class LimitTaskSetting : EngineTaskSetting
{
    /// <summary>
    /// Event the target market belongs to.
    /// </summary>
    [Category("Setting_Category_Market")]
    [DisplayName("Setting_EventId")]
    [ReadOnly(true)]
    public string EventId { get; set; } = string.Empty;

    /// <summary>
    /// Target market identifier.
    /// </summary>
    [Category("Setting_Category_Market")]
    [DisplayName("Setting_MarketId")]
    [ReadOnly(true)]
    public string MarketId { get; set; } = string.Empty;

    /// <summary>
    /// Target runner identifier.
    /// </summary>
    [Category("Setting_Category_Market")]
    [DisplayName("Setting_RunnerId")]
    [ReadOnly(true)]
    public string RunnerId { get; set; } = string.Empty;

    /// <summary>
    /// Order side.
    /// </summary>
    [Category("Setting_Category_Order")]
    [DisplayName("Setting_Side")]
    public StockSide Side { get; set; }

    /// <summary>
    /// Limit price.
    /// </summary>
    [Category("Setting_Category_Order")]
    [DisplayName("Setting_Price")]
    public decimal Price { get; set; }

    /// <summary>
    /// Order size.
    /// </summary>
    [Category("Setting_Category_Order")]
    [DisplayName("Setting_Size")]
    public decimal Size { get; set; }

    /// <summary>
    /// True to allow the order to remain in a live market.
    /// </summary>
    [Category("Setting_Category_Order")]
    [DisplayName("Setting_KeepInPlay")]
    public bool KeepInPlay { get; set; }
}
