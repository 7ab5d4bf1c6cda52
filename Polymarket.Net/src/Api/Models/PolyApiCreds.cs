namespace Polymarket.Net.Api.Models;

/// <summary>Credentials returned after L1 wallet authentication.</summary>
public sealed record PolyApiCreds(string ApiKey, string Secret, string Passphrase);
