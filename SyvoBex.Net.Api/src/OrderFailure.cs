using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// An object that contains the details for why an order failed to process
/// </summary>
public class OrderFailure : OrderIDResult
{
    /// <summary>
    /// Error code for why the order action failed. For more details, send a message to support
    /// </summary>
    [JsonPropertyName("errorCode")]
    public string? ErrorCode { get; set; }

    /// <summary>
    /// Message in English explaining the error
    /// </summary>
    [JsonPropertyName("errorMessage")]
    public string? ErrorMessage { get; set; }
}
