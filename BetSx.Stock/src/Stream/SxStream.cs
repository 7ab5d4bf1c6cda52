using System.Text.Json.Serialization;

namespace BetSx.Stock.Stream;

/// <summary>The authentication frame the web socket sends to sign the connection in.</summary>
public sealed class SxConnectFrame
{
    /// <summary>The frame identifier.</summary>
    [JsonPropertyName("id")]
    public int Id { get; set; }

    /// <summary>The authentication request.</summary>
    [JsonPropertyName("connect")]
    public SxConnectBody Connect { get; set; } = new();
}

/// <summary>The authentication request a connect frame carries.</summary>
public sealed class SxConnectBody
{
    /// <summary>The connection token.</summary>
    [JsonPropertyName("token")]
    public string Token { get; set; } = string.Empty;
}

/// <summary>The subscribe frame the web socket sends for one channel.</summary>
public sealed class SxSubscribeFrame
{
    /// <summary>The frame identifier.</summary>
    [JsonPropertyName("id")]
    public int Id { get; set; }

    /// <summary>The subscription request.</summary>
    [JsonPropertyName("subscribe")]
    public SxSubscribeBody Subscribe { get; set; } = new();
}

/// <summary>The subscription request a subscribe frame carries.</summary>
public sealed class SxSubscribeBody
{
    /// <summary>The channel name to receive publications on.</summary>
    [JsonPropertyName("channel")]
    public string Channel { get; set; } = string.Empty;
}

/// <summary>The frames the web socket writes.</summary>
[JsonSerializable(typeof(SxConnectFrame))]
[JsonSerializable(typeof(SxSubscribeFrame))]
internal partial class BetSxSocketJsonContext : JsonSerializerContext;
