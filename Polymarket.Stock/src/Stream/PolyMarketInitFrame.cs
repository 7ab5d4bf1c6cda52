using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Stock.Stream;

/// <summary>
/// The public market socket's connect frame, naming the assets to subscribe to.
/// </summary>
public sealed class PolyMarketInitFrame
{
	/// <summary>the channel: always "market"</summary>
	[JsonPropertyName("type")]
	public String Type { get; set; } = "market";

	/// <summary>
	/// Sent as true unless set otherwise.
	/// </summary>
	[JsonPropertyName("custom_feature_enabled")]
	public Boolean CustomFeatureEnabled { get; set; } = true;

	/// <summary>
	/// The JSON names are the wire field names; changing them changes the frame the server
	/// receives.
	/// </summary>
	[JsonPropertyName("assets_ids")]
	public IReadOnlyList<String> AssetsIds { get; set; } = [];
}
