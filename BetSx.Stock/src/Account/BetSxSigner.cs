using System.Text.Json;
namespace BetSx.Stock.Account;
/// <summary>Why the signer refuses to sign a request.</summary>
public enum BetSxRefusal
{
    /// <summary>No refusal.</summary>
    None,
    ApiKeyRefused,
    NoWallet,
    ApiKeyAccepted,
    WrongPrivateKey,
}
/// <summary>A JWT's subject, read without verifying the token.</summary>
internal static class SxJwt
{
    public static string? Subject(string jwt)
    {
        var parts = jwt.Split('.');
        if (parts.Length < 2) return null;
        // base64url without its padding.
        var payload = parts[1].Replace('-', '+').Replace('_', '/');
        // Padding brings the length to a multiple of four: a 22-character payload gets two '='
        // signs, and a 24-character one gets none.
        var pad = (4 - payload.Length % 4) % 4;
        payload += new string('=', pad);
        try
        {
            using var doc = JsonDocument.Parse(Convert.FromBase64String(payload));
            if (doc.RootElement.TryGetProperty("sub", out var sub) && sub.ValueKind == JsonValueKind.String)
                return sub.GetString();
        }
        catch (FormatException) { }
        catch (JsonException) { }
        // Bad base64, bad JSON, or a missing or non-string "sub" all return null instead of
        // throwing.
        return null;
    }
}
