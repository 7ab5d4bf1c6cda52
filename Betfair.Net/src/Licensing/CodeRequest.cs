using System.Text.Json.Serialization;

namespace Betfair.Net.Licensing;

/// <summary>
/// Asks the licence service to send a verification code to the account's email.
/// </summary>
public sealed class CodeRequest
{
    [JsonPropertyName("vendorId")]
    public required string VendorId { get; init; }

    [JsonPropertyName("email")]
    public required string Email { get; init; }
}

/// <summary>
/// Hands back the code the email carried, for the same vendor client and address.
/// </summary>
public sealed class CodeConfirmation
{
    [JsonPropertyName("vendorId")]
    public required string VendorId { get; init; }

    [JsonPropertyName("email")]
    public required string Email { get; init; }

    [JsonPropertyName("code")]
    public required string Code { get; init; }
}
