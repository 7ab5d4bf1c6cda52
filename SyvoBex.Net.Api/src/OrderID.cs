using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An object that contains an order ID
/// </summary>
public class OrderID : OrderIDResult
{
    /// <summary>
    /// Order identifier
    /// </summary>
    [JsonPropertyName("id")]
    public string? Id { get; set; }
}
