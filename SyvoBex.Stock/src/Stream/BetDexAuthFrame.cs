using System.Text.Json.Serialization;

namespace SyvoBex.Stock.Stream;

// Carried over from BetDexSubscribeFrame.cs, which is left out of the build because its subscribe frame repeats
// the one in BetDexStreamMessages.cs.
public sealed class BetDexAuthFrame
{
    /// <summary>
    /// Sent once per connection from AfterConnected, before any subscription frame.
    /// </summary>
    [JsonPropertyName("action")]      public string Action      { get; set; } = "authenticate";
    [JsonPropertyName("accessToken")] public string AccessToken { get; set; } = string.Empty;
}
