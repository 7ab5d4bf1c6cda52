/*
 * Defines the JSON shapes of the outgoing subscribe and authenticate frames. The Action defaults
 * mark which kind of frame it is, so callers set only the type and ids, or the token.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Stock.Stream;

public sealed class BetDexSubscribeFrame
{
    [JsonPropertyName("action")]           public string Action           { get; set; } = "subscribe";
    [JsonPropertyName("subscriptionType")] public string SubscriptionType { get; set; } = string.Empty;
    [JsonPropertyName("subscriptionIds")]  public IReadOnlyList<string> SubscriptionIds { get; set; } = [];
}

public sealed class BetDexAuthFrame
{
    [JsonPropertyName("action")]      public string Action      { get; set; } = "authenticate";
    [JsonPropertyName("accessToken")] public string AccessToken { get; set; } = string.Empty;
}
