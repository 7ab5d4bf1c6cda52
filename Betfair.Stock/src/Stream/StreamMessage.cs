using GalmeLia.Net.Json;
using Betfair.Stock.Stream.Enums;
using System.Text.Json.Serialization;

namespace Betfair.Stock.Stream;

/// <summary>A decoded stream message; outbound
/// messages carry the <c>op</c>, inbound ones the other populated fields.</summary>
public sealed class StreamMessage
{
    public string? Op { get; set; }

    public int? Id { get; set; }

    /// <summary>
    /// Status, error code and message are all nullable; a push without them leaves each null.
    /// </summary>
    [JsonConverter(typeof(LooseEnumConverter<BetfairStreamStatusCode>))]
    public BetfairStreamStatusCode? StatusCode { get; set; }

    public string? ErrorCode { get; set; }

    public string? ErrorMessage { get; set; }

    public bool? ConnectionClosed { get; set; }

    public string? ConnectionId { get; set; }

    /// <summary>Free connection slots on the connect response.</summary>
    public int? ConnectionsAvailable { get; set; }

    /// <summary>Change type of the push.</summary>
    public string? Ct { get; set; }

    /// <summary>
    /// Clk and InitialClk are opaque strings; nothing here parses or compares them.
    /// </summary>
    public string? Clk { get; set; }

    /// <summary>Initial clock.</summary>
    public string? InitialClk { get; set; }

    /// <summary>Publish timestamp (epoch millis).</summary>
    public long? Pt { get; set; }

    /// <summary>Market change batch (market stream).</summary>
    public List<MarketChange>? Mc { get; set; }

    /// <summary>Order change batch (order stream).</summary>
    public List<OrderMarketChange>? Oc { get; set; }
}
