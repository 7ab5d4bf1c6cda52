using System.Text.RegularExpressions;

namespace GalmeLia.Net.RestClients;

/// <summary>
/// Redacts credential fields from raw HTTP request/response bodies before
/// they are logged or shown. Every "&lt;key&gt;":"value" pair whose key is a
/// known credential name has its value replaced, whatever the JSON shape.
/// </summary>
public static partial class RawSecrets
{
    /// <summary>
    /// Only quoted string values match, and key names match in any letter case.
    /// </summary>
    [GeneratedRegex("\"(apiKey|secret|passphrase|accessToken|refreshToken|privateKey)\"\\s*:\\s*\"[^\"]*\"", RegexOptions.IgnoreCase)]
    private static partial Regex SecretField();

    /// <summary>
    /// Null also yields empty text, and masked pairs lose any spacing around the colon.
    /// </summary>
    public static string Mask(string body) =>
        string.IsNullOrEmpty(body) ? string.Empty : SecretField().Replace(body, "\"$1\":\"***\"");
}
