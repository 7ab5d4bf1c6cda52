using System.Text.RegularExpressions;

namespace GalmeLia.Net.RestClients;

/// <summary>
///     Redacts secret-bearing JSON fields before a raw body is returned to a caller.
/// </summary>
public static partial class RawSecrets
{
    /// <summary>
    /// Field names match in any case, and only quoted string values are masked.
    /// </summary>
    [GeneratedRegex("\"(apiKey|secret|passphrase|accessToken|refreshToken|privateKey|token)\"\\s*:\\s*\"[^\"]*\"",
        RegexOptions.IgnoreCase)]
    private static partial Regex SecretField();

    /// <summary>
    ///     Masks the value of every secret-bearing JSON field, so a raw Client never leaks a credential.
    /// </summary>
    public static string Mask(string? body)
    {
        // Null or empty input returns an empty string; $1 keeps each field name as sent.
        return string.IsNullOrEmpty(body) ? string.Empty : SecretField().Replace(body, "\"$1\":\"***\"");
    }
}
