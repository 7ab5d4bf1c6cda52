using GalmeLia.Net.Json;
using Betfair.Stock.Stream.Enums;
using System.Text.Json.Serialization;

namespace Betfair.Stock.Stream;

/// <summary>An order on an order change. Only the fields set on the push are populated.</summary>
public sealed class UnmatchedOrder
{
    /// <summary>
    /// P and S are not nullable, so a push that omits them reads as 0, unlike the nullable fields
    /// below.
    /// </summary>
    public string? Id { get; set; }

    /// <summary>Placed price.</summary>
    public decimal P { get; set; }

    /// <summary>Original placed size (GBP).</summary>
    public decimal S { get; set; }

    [JsonConverter(typeof(LooseEnumConverter<BetfairStreamSide>))]
    public BetfairStreamSide? Side { get; set; }

    [JsonConverter(typeof(LooseEnumConverter<BetfairStreamOrderStatus>))]
    public BetfairStreamOrderStatus? Status { get; set; }

    /// <summary>
    /// An enum here, unlike StreamMessage.Pt, which is the publish timestamp.
    /// </summary>
    [JsonConverter(typeof(LooseEnumConverter<BetfairStreamPersistence>))]
    public BetfairStreamPersistence? Pt { get; set; }

    /// <summary>
    /// Pd, Md, Cd and Ld stay null when the push omits them.
    /// </summary>
    public long? Pd { get; set; }

    public long? Md { get; set; }

    public long? Cd { get; set; }

    public long? Ld { get; set; }

    /// <summary>Average matched price.</summary>
    public decimal? Avp { get; set; }

    /// <summary>Matched.</summary>
    public decimal? Sm { get; set; }

    /// <summary>Remaining size.</summary>
    public decimal? Sr { get; set; }

    /// <summary>Lapsed size.</summary>
    public decimal? Sl { get; set; }

    /// <summary>Cancelled size.</summary>
    public decimal? Sc { get; set; }

    /// <summary>Voided size.</summary>
    public decimal? Sv { get; set; }

    /// <summary>Customer order reference echoed back.</summary>
    public string? Rfo { get; set; }
}
