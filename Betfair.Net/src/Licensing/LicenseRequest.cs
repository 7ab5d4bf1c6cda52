/*
 * Request body carrying a single required vendor id, serialized under the key vendorId.
 */
using System.Text.Json.Serialization;

namespace Betfair.Net.Licensing;

public sealed class LicenseRequest
{
    [JsonPropertyName("vendorId")]
    public required string VendorId { get; init; }
}
