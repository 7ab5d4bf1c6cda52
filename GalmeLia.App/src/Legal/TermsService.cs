using System.Net.Http.Json;

namespace GalmeLia.App.Legal;

/// <summary>The current revision and text of the connection terms, as read from the server.</summary>
public sealed class TermsInfo
{
    public string Revision { get; set; } = "";
    public string Text { get; set; } = "";
}

/// <summary>Reads the current connection terms and revision from the website - no login needed.</summary>
public sealed class TermsService : ITermsService
{
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(20) };
    private const string Endpoint = "https://terms.example/api/v1/terms";

    public async Task<TermsInfo> LoadAsync(CancellationToken ct)
    {
        // The static client is shared by every call, and a request running past 20 seconds fails.
        using var resp = await Http.GetAsync(Endpoint, ct);
        resp.EnsureSuccessStatusCode();
        await using var stream = await resp.Content.ReadAsStreamAsync(ct);
        var info = await System.Text.Json.JsonSerializer.DeserializeAsync(
            stream, TermsJsonContext.Default.TermsInfo, ct);
        // Both Revision and Text must be non-blank; a null body or a blank field throws rather
        // than returning an empty TermsInfo.
        if (info == null || string.IsNullOrWhiteSpace(info.Revision) || string.IsNullOrWhiteSpace(info.Text))
            throw new InvalidOperationException("The terms answer was empty.");
        return info;
    }
}
