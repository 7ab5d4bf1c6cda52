/*
 * Checks how the REST client handles sessions. A refused login reports the venue's error code and
 * a message joining its title and details, and leaves no session to renew. If a started session's
 * access token is replaced by one the venue rejects, the client refreshes the session, retries the
 * request and announces the new token.
 */
using Microsoft.Extensions.Logging.Abstractions;
using SyvoBex.Net;
using SyvoBex.Net.Api;
using Xunit;

namespace GalmeLia.Tests.SyvoBexNetApi;

/// <summary>
/// BetDexRestClient's session handling against the BetDEX stand-in (stubs/standin) on prod.api.btdx.io.
/// </summary>
public sealed class BetDexRestClientTests
{
    /// <summary>
    /// Each test builds its own client and HttpClient, so no session or token carries over from one
    /// test to the next.
    /// </summary>
    private static BetDexRestClient Client() => new(new HttpClient(), BetDexRestClient.ProdUri, NullLogger.Instance);

    private static CreateSessionRequest Login(string apiKey = "standin-api-key") =>
        new() { AppId = "standin-app", ApiKey = apiKey, WalletId = "w-standin" };

    [Fact]
    public async Task Refused_login_surfaces_the_title_and_details_and_holds_no_session()
    {
        var client = Client();

        var session = await client.StartSessionAsync(Login("wrong-key"), TestContext.Current.CancellationToken);

        Assert.False(session.IsSuccess);
        Assert.Equal("Unauthorized", session.ErrorCode);
        Assert.Equal("Unauthorized: Unknown app id, API key or wallet id", session.Error);
        // Renewing after a refused login returns false rather than throwing, because no refresh
        // token was ever stored.
        Assert.False(await client.RenewSessionAsync(TestContext.Current.CancellationToken));
    }

    [Fact]
    public async Task A_refused_token_is_refreshed_and_the_request_sent_again()
    {
        var client = Client();
        var ct = TestContext.Current.CancellationToken;
        var session = await client.StartSessionAsync(Login(), ct);
        Assert.True(session.IsSuccess);
        string? handedOn = null;
        // The handler keeps the last token the client hands on, which shows that the refresh
        // announced its replacement.
        client.AccessTokenChanged += t => handedOn = t;

        // A token the venue does not know gets a 401; the client refreshes the session and retries.
        client.UseAccessToken("revoked-token");
        var wallet = await client.FetchWalletAsync("w-standin", ct);

        Assert.True(wallet.IsSuccess, wallet.Error);
        Assert.Equal("USDT", Assert.Single(wallet.Data!.Balances!).CurrencyId);
        Assert.NotEqual(session.Data!.RefreshToken, client.RefreshToken);
        Assert.False(string.IsNullOrEmpty(handedOn));
        Assert.NotEqual("revoked-token", handedOn);
    }
}
