using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Sessions;

/// <summary>Session signers registered for a deposit wallet.</summary>
public sealed class PolySessionSignersResponse
{
    [JsonPropertyName("wallet")] public string? Wallet { get; set; }
    [JsonPropertyName("signers")] public List<PolySessionSigner>? Signers { get; set; }
}

/// <summary>Deposit-wallet batch parameters: wallet, deadline and calls.</summary>
public sealed class PolyWalletParams
{
    [JsonPropertyName("depositWallet")] public string DepositWallet { get; set; } = string.Empty;
    /// <summary>
    /// Carried as a string, so large deadline values pass through JSON without numeric conversion.
    /// </summary>
    [JsonPropertyName("deadline")] public string Deadline { get; set; } = string.Empty;
    /// <summary>
    /// Initialized empty, so serialization emits [] rather than null when no calls are added.
    /// </summary>
    [JsonPropertyName("calls")] public List<PolyWalletCall> Calls { get; set; } = new();
}
