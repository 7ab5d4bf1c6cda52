/*
 * Immutable record carrying the fields of an order and its signature as a JSON object with
 * camelCase keys. Amounts, token id, timestamp and expiration are strings, so their digits pass
 * through unchanged with no numeric conversion. Only Side uses a string-enum converter. Every
 * member except Metadata is required.
 */
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models;

public sealed record PolyOrderPayload
{
    [JsonPropertyName("salt")]
    public required long Salt { get; init; }
    [JsonPropertyName("maker")]
    public required string Maker { get; init; }
    [JsonPropertyName("signer")]
    public required string Signer { get; init; }
    [JsonPropertyName("tokenId")]
    public required string TokenId { get; init; }
    /// <summary>
    /// MakerAmount and TakerAmount are strings, so large integers keep all their digits instead of
    /// being limited by a numeric type.
    /// </summary>
    [JsonPropertyName("makerAmount")]
    public required string MakerAmount { get; init; }
    [JsonPropertyName("takerAmount")]
    public required string TakerAmount { get; init; }
    [JsonPropertyName("side"), JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
    public required PolySide Side { get; init; }
    /// <summary>
    /// SignatureType is written as a plain number, unlike Side, which is written as an enum name.
    /// </summary>
    [JsonPropertyName("signatureType")]
    public required int SignatureType { get; init; }
    [JsonPropertyName("timestamp")]
    public required string Timestamp { get; init; }
    /// <summary>
    /// A null Metadata is still written as a null key unless the serializer options are set to
    /// ignore nulls.
    /// </summary>
    [JsonPropertyName("metadata")]
    public string? Metadata { get; init; }
    [JsonPropertyName("builder")]
    public required string Builder { get; init; }
    [JsonPropertyName("expiration")]
    public required string Expiration { get; init; }
    [JsonPropertyName("signature")]
    public required string Signature { get; init; }
}
