using System;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api.Enums;

/// <summary>
/// Marks an enum as a SharpX exchange-validation enum, optionally with a
/// <see cref="Doc"/> URL.
/// </summary>
[AttributeUsage(AttributeTargets.Enum, Inherited = false)]
public sealed class SharpXValidatedEnumAttribute(string? doc = null) : Attribute
{
    /// <summary>
    /// Null when the attribute is applied without a URL.
    /// </summary>
    public string? Doc { get; } = doc;
}

/// <summary>Terminal envelope / call outcome.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxEnvelopeStatus>))]
public enum SxEnvelopeStatus
{
    /// <summary>
    /// Members travel by name, not number; reordering changes only the underlying integers, which
    /// the converter still accepts when reading.
    /// </summary>
    Ok,
    Error,
    Fill,
    UnconditionalCancel
}

/// <summary>Execution state of a single fill record.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxFillStatus>))]
public enum SxFillStatus
{
    Pending,
    Matched,
    Expired,
    Retrying,
    Confirmed,
    Settled,
    Failed
}

/// <summary>Why an order / market / outcome became inactive.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxInactiveReason>))]
public enum SxInactiveReason
{
    MarketMoved,
    Cnc,
    ApiCancel
}

/// <summary>Market lifecycle status.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxMarketStatus>))]
public enum SxMarketStatus
{
    /// <summary>
    /// The string converter reads and writes these member names as the JSON text, so renaming S, A
    /// or C changes what is sent and accepted.
    /// </summary>
    S,
    A,
    C
}

/// <summary>Order lifecycle status.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxOrderStatus>))]
public enum SxOrderStatus
{
    Open,
    Partial,
    Filled,
    Canceled,
    Expired
}

/// <summary>Outcome lifecycle state.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxOutcomeState>))]
public enum SxOutcomeState
{
    Active,
    Inactive
}

/// <summary>Per-order outcome of a submit batch.</summary>
[SharpXValidatedEnum]
[JsonConverter(typeof(JsonStringEnumConverter<SxSubmitStatus>))]
public enum SxSubmitStatus
{
    Placed,
    Filled,
    Error
}
