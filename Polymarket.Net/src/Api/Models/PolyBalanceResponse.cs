using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models;

/// <summary>Collateral balance for the API key's funder account.</summary>
public sealed record PolyBalanceResponse
{
    /// <summary>Balance as a decimal string.</summary>
    [JsonPropertyName("balance")]
    public required string Balance { get; init; }

    /// <summary>Allowance map (contract → amount string).</summary>
    [JsonPropertyName("allowances")]
    public required Dictionary<string, string> Allowances { get; init; }
}
