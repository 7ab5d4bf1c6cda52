/*
 * Turns outgoing stream requests into JSON and incoming text into StreamMessage, using the
 * source-generated BetfairStreamJsonContext metadata.
 */
using Betfair.Net.Stream;
using System.Text.Json;

namespace Betfair.Stock.Stream;

public class BetfairStreamClient(StreamConfig config) : StreamClientBase(config)
{
    /// <summary>
    /// A new request type needs both a case here and a JsonSerializable registration on the
    /// context; unmatched types throw.
    /// </summary>
    protected override string EncodeMessage(object message) => message switch
    {
        AuthenticationRequest m=> JsonSerializer.Serialize(m, BetfairStreamJsonContext.Default.AuthenticationRequest),
        HeartbeatRequest m => JsonSerializer.Serialize(m, BetfairStreamJsonContext.Default.HeartbeatRequest),
        MarketSubscriptionRequest m => JsonSerializer.Serialize(m, BetfairStreamJsonContext.Default.MarketSubscriptionRequest),
        OrderSubscriptionRequest m => JsonSerializer.Serialize(m, BetfairStreamJsonContext.Default.OrderSubscriptionRequest),
        _ => throw new NotSupportedException($"Message type '{message.GetType()}' is not supported in '{nameof(BetfairStreamClient)}'")
    };

    /// <summary>
    /// Every incoming payload is read as StreamMessage; a JSON null literal yields null.
    /// </summary>
    protected override object DecodeMessage(string serialized) => JsonSerializer.Deserialize<StreamMessage>(serialized, BetfairStreamJsonContext.Default.StreamMessage);
}
