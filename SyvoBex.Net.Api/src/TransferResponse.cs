namespace SyvoBex.Net.Api;

// Carried over from ApiTypes.cs, which is left out of the build as a divergent copy.
public sealed class TransferResponse
{
    public string? Id { get; set; }
    public DateTimeOffset? CreatedAt { get; set; }
    public OrderResponse? Maker { get; set; }
    public OrderResponse? Taker { get; set; }
    public TradeResponse? Trade { get; set; }
}
