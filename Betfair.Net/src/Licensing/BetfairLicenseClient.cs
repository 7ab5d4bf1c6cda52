using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;

namespace Betfair.Net.Licensing;

/// <summary>
/// Client for the vendor licence service: a code sent to the account's email, its confirmation,
/// then a subscription token for the vendor client. A failure of any kind comes back as a
/// refusal, never as a throw.
/// </summary>
public sealed class BetfairLicenseClient : RestClientBase
{
    /// <summary>Base URL of the licence service.</summary>
    public const string Uri = "https://licence.galmelia.example/api/";

    /// <summary>The refusal given when the service could not be asked or gave no answer.</summary>
    private const string Unreachable = "Unreachable";

    public BetfairLicenseClient(HttpClient http, ILogger logger, TimeSpan? timeout = null)
        : base(http, Uri, logger, timeout)
    {
    }

    /// <inheritdoc/>
    protected override IJsonTypeInfoResolver TypeInfoResolver => LicenseJsonContext.Default;

    /// <inheritdoc/>
    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // The vendor id in the body names the client; no header is needed.
    }

    public async Task<CodeResponse> RequestCodeAsync(string vendorId, string email, CancellationToken ct = default)
        => Code(await SendAsync<CodeResponse>(HttpMethod.Post, "code/request",
            new CodeRequest { VendorId = vendorId, Email = email }, ct: ct));

    public async Task<CodeResponse> ConfirmCodeAsync(string vendorId, string email, string code, CancellationToken ct = default)
        => Code(await SendAsync<CodeResponse>(HttpMethod.Post, "code/confirm",
            new CodeConfirmation { VendorId = vendorId, Email = email, Code = code }, ct: ct));

    public async Task<LicenseResponse> IssueAsync(string vendorId, CancellationToken ct = default)
    {
        ApiResponse<LicenseResponse> reply = await SendAsync<LicenseResponse>(HttpMethod.Post, "license/issue",
            new LicenseRequest { VendorId = vendorId }, ct: ct);
        return reply.IsSuccess
            ? reply.Data!
            : new LicenseResponse { Refusal = Unreachable, Error = reply.Error };
    }

    private static CodeResponse Code(ApiResponse<CodeResponse> reply)
        => reply.IsSuccess
            ? reply.Data!
            : new CodeResponse { Refusal = Unreachable, Error = reply.Error };
}
