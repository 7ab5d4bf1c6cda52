using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A paged wallet response object
/// </summary>
public class PagedWalletResponse
{
    /// <summary>
    /// Page metadata for the wallets.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// A list of wallet objects
    /// </summary>
    [JsonPropertyName("wallets")]
    public List<Wallet>? Wallets { get; set; }
}
