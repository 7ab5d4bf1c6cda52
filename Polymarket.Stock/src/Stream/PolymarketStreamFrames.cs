/*
 * These are plain JSON shapes for outgoing socket frames: an initial market subscription, a later
 * subscribe operation and a user authentication body. Their defaults give an empty asset list,
 * type "market" and operation "subscribe", so only the ids need to be set.
 */
using System;
using System.Collections.Generic;
using Polymarket.Net.Api;
using System.Text.Json.Serialization;

namespace Polymarket.Stock.Stream;

public sealed class PolyMarketInitFrame
{
    /// <summary>
    /// The JSON key is "assets_ids" with a plural "assets", not "asset_ids".
    /// </summary>
    [JsonPropertyName("assets_ids")]
    public IReadOnlyList<string> AssetsIds { get; set; } = Array.Empty<string>();

    [JsonPropertyName("type")]
    public string Type { get; set; } = "market";
}

public sealed class PolyMarketSubscribeFrame
{
    [JsonPropertyName("operation")]
    public string Operation { get; set; } = "subscribe";

    [JsonPropertyName("assets_ids")]
    public IReadOnlyList<string> AssetsIds { get; set; } = Array.Empty<string>();
}

public sealed class PolyUserAuthBody
{
    /// <summary>
    /// Each credential defaults to an empty string, so an unset value is sent as "" rather than
    /// omitted.
    /// </summary>
    [JsonPropertyName("apiKey")]
    public string ApiKey { get; set; } = string.Empty;

    [JsonPropertyName("secret")]
    public string Secret { get; set; } = string.Empty;

    [JsonPropertyName("passphrase")]
    public string Passphrase { get; set; } = string.Empty;
}
