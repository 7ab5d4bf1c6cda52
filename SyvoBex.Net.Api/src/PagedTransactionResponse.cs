using System.Text.Json.Serialization;

namespace SyvoBex.Net.Api;

/// <summary>
/// A paged transaction response object
/// </summary>
public class PagedTransactionResponse
{
    /// <summary>
    /// Page metadata for the transactions.
    /// </summary>
    [JsonPropertyName("_meta")]
    public Meta? Meta { get; set; }

    /// <summary>
    /// A list of transaction objects
    /// </summary>
    [JsonPropertyName("transactions")]
    public List<Transaction>? Transactions { get; set; }
}
